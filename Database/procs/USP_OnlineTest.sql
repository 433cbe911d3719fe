DROP PROCEDURE IF EXISTS USP_OnlineTest;
DELIMITER //
-- Online tests (tblOnlineTestTitle) of SchoolOnline_OnlineTestSetQuestion, chosen by Identity:
--   Insert   (ExamTitle, ClassID, SectionID, SubjectID, TimeLimit (minutes), IsActive ('True'/'False'), CreatedID)
--            sets a test unless one of that title is already set for the class-section and subject (no row then);
--            with ID (the page's update sends Identity 'Insert' with the test's ID) it changes that test
--   GridBind (PageNumber[, EventDate (its day, dd/MM/yyyy), EventTitle (part of ExamTitle)]) the tests, newest first,
--            10 a page: ID, ExamTitle, Class, Section, SubjectName, TimeLimit, IsActive ('Active'/'Inactive'), count
--   GetData  (ID) TestDate (dd/MM/yyyy), TimeLimit, ExamTitle, IsActive, ClassID, SectionID, SubjectID (0 when none)
--   Delete   (ID)
CREATE PROCEDURE USP_OnlineTest(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN ExamTitle VARCHAR(200),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN TimeLimit VARCHAR(20),
    IN IsActive VARCHAR(10),
    IN CreatedID VARCHAR(20),
    IN PageNumber INT,
    IN EventDate VARCHAR(30),
    IN EventTitle VARCHAR(200)
)
BEGIN
    IF Identity = 'Insert' AND COALESCE(ID, 0) > 0 THEN
        UPDATE tblOnlineTestTitle t
        SET t.ExamTitle = ExamTitle, t.ClassID = NULLIF(ClassID, '0'), t.SectionID = NULLIF(SectionID, '0'),
            t.SubjectID = NULLIF(SubjectID, '0'), t.TimeLimit = CAST(NULLIF(TimeLimit, '') AS SIGNED),
            t.IsActive = COALESCE(NULLIF(IsActive, ''), 'True') IN ('True', '1')
        WHERE t.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblOnlineTestTitle (ExamTitle, ClassID, SectionID, SubjectID, TimeLimit, IsActive, CreatedID)
        SELECT ExamTitle, NULLIF(ClassID, '0'), NULLIF(SectionID, '0'), NULLIF(SubjectID, '0'),
               CAST(NULLIF(TimeLimit, '') AS SIGNED), COALESCE(NULLIF(IsActive, ''), 'True') IN ('True', '1'),
               NULLIF(CreatedID, '')
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM tblOnlineTestTitle t
                          WHERE t.ExamTitle = ExamTitle AND t.ClassID <=> NULLIF(ClassID, '0')
                            AND t.SectionID <=> NULLIF(SectionID, '0') AND t.SubjectID <=> NULLIF(SubjectID, '0'));

    ELSEIF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT t.ID, t.ExamTitle, c.Class, s.FullName AS Section, sb.SubjectName, t.TimeLimit,
                   IF(t.IsActive, 'Active', 'Inactive') AS IsActive, COUNT(*) OVER () AS count
            FROM tblOnlineTestTitle t
            LEFT JOIN mstClass c ON c.ID = t.ClassID
            LEFT JOIN mstMasters s ON s.ID = t.SectionID
            LEFT JOIN mstExamSubject sb ON sb.ID = t.SubjectID
            WHERE (NULLIF(EventDate, '') IS NULL OR t.TestDate = STR_TO_DATE(EventDate, '%d/%m/%Y'))
              AND (NULLIF(EventTitle, '') IS NULL OR t.ExamTitle LIKE CONCAT('%', EventTitle, '%'))
            ORDER BY t.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetData' THEN
        SELECT COALESCE(DATE_FORMAT(t.TestDate, '%d/%m/%Y'), '') AS TestDate, t.TimeLimit, t.ExamTitle,
               IF(t.IsActive, 'True', 'False') AS IsActive, COALESCE(t.ClassID, 0) AS ClassID,
               COALESCE(t.SectionID, 0) AS SectionID, COALESCE(t.SubjectID, 0) AS SubjectID
        FROM tblOnlineTestTitle t
        WHERE t.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM tblOnlineTestTitle WHERE tblOnlineTestTitle.ID = ID;
    END IF;
END //
DELIMITER ;
