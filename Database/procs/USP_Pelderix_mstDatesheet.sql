DROP PROCEDURE IF EXISTS USP_Pelderix_mstDatesheet;
DELIMITER //
-- Exam date sheet (Pelderix_mstDatesheet), chosen by Identity (dates are dd/mm/yyyy text):
--   GridBind  (BranchID, PageNumber[, SubjectID (0 for all), Search = part of the exam's name]) ten a page:
--             ID, ExamName, SubjectName, Class, Section, FromDate, ToDate, DayName, Timing, count (all that match)
--   Insert    (FY, BranchID, SubjectID, ExamName, FromDate, ToDate, DayName, Timing, UserID, UDTAble_ClassSection = JSON array
--             of {ClassID, SectionID}) adds the exam for each class-section not having it already (no row without
--             a name or a valid date)
--   GetData   (ID) BranchID, ExamName, FromDate, ToDate
--   Update    (ID, HolidayName = the exam's name, FromDate, ToDate) changes them (no row without a name or a valid
--             from date)
--   Delete    (ID) removes it
CREATE PROCEDURE USP_Pelderix_mstDatesheet(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN ExamName VARCHAR(200),
    IN HolidayName VARCHAR(200),
    IN FromDate VARCHAR(30),
    IN ToDate VARCHAR(30),
    IN DayName VARCHAR(50),
    IN Timing VARCHAR(100),
    IN UserID VARCHAR(20),
    IN Search VARCHAR(200),
    IN PageNumber INT,
    IN UDTAble_ClassSection LONGTEXT
)
BEGIN
    DECLARE vFrom DATE DEFAULT NULL;
    DECLARE vTo DATE DEFAULT NULL;
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;
    IF DAYNAME(STR_TO_DATE(FromDate, '%d/%m/%Y')) IS NOT NULL THEN
        SET vFrom = STR_TO_DATE(FromDate, '%d/%m/%Y');
    END IF;
    IF DAYNAME(STR_TO_DATE(ToDate, '%d/%m/%Y')) IS NOT NULL THEN
        SET vTo = STR_TO_DATE(ToDate, '%d/%m/%Y');
    END IF;

    IF Identity = 'GridBind' THEN
        SELECT d.ID, d.ExamName, s.SubjectName, c.Class, sec.FullName AS Section,
               DATE_FORMAT(d.FromDate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(d.ToDate, '%d/%m/%Y') AS ToDate,
               d.DayName, d.Timing, COUNT(*) OVER () AS count
        FROM Pelderix_mstDatesheet d
        LEFT JOIN mstExamSubject s ON s.ID = d.SubjectID
        LEFT JOIN mstClass c ON c.ID = d.ClassID
        LEFT JOIN mstMasters sec ON sec.ID = d.SectionID
        WHERE (NULLIF(BranchID, '') IS NULL OR d.BranchID = BranchID)
          AND (COALESCE(NULLIF(SubjectID, ''), '0') = '0' OR d.SubjectID = SubjectID)
          AND (NULLIF(Search, '') IS NULL OR d.ExamName LIKE CONCAT('%', Search, '%'))
        ORDER BY d.FromDate DESC, d.ExamName, c.OrderID, c.ID, sec.FullName, d.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO Pelderix_mstDatesheet (FY, BranchID, ClassID, SectionID, SubjectID, ExamName, FromDate, ToDate, DayName,
                                           Timing, UserID)
        SELECT FY, NULLIF(BranchID, ''), j.ClassID, j.SectionID, NULLIF(NULLIF(SubjectID, ''), '0'), TRIM(ExamName),
               vFrom, vTo, DayName, Timing, NULLIF(UserID, '')
        FROM JSON_TABLE(COALESCE(UDTAble_ClassSection, '[]'), '$[*]'
                        COLUMNS (ClassID INT PATH '$.ClassID', SectionID INT PATH '$.SectionID')) j
        WHERE COALESCE(TRIM(ExamName), '') <> '' AND vFrom IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM Pelderix_mstDatesheet d
                          WHERE d.FY = FY AND d.ExamName = TRIM(ExamName)
                            AND d.SubjectID <=> NULLIF(NULLIF(SubjectID, ''), '0')
                            AND d.ClassID = j.ClassID AND d.SectionID = j.SectionID);

    ELSEIF Identity = 'GetData' THEN
        SELECT d.ID, d.BranchID, d.ExamName, DATE_FORMAT(d.FromDate, '%d/%m/%Y') AS FromDate,
               DATE_FORMAT(d.ToDate, '%d/%m/%Y') AS ToDate
        FROM Pelderix_mstDatesheet d
        WHERE d.ID = ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE Pelderix_mstDatesheet d
        SET d.ExamName = TRIM(HolidayName), d.FromDate = vFrom, d.ToDate = vTo
        WHERE d.ID = ID AND COALESCE(TRIM(HolidayName), '') <> '' AND vFrom IS NOT NULL;

    ELSEIF Identity = 'Delete' THEN
        DELETE d FROM Pelderix_mstDatesheet d
        WHERE d.ID = ID;
    END IF;
END //
DELIMITER ;
