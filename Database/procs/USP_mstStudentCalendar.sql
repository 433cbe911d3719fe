DROP PROCEDURE IF EXISTS USP_mstStudentCalendar;
DELIMITER //
-- The student calendar: holidays and other marked days of a branch's class-sections (Payroll_Holiday; tables
-- mstStudentCalendar and mstStudentCalendarClass; dates come and go as dd/MM/yyyy text), chosen by Identity:
--   GridBindCalendarClass (BranchID[, FY]) the branch's classes with each section (SectionID 0 for a class
--             without sections): ClassID, SectionID, Class, Section, IsChecked (false)
--   Insert    (FY, BranchID, SymbolID, HolidayName, FromDate, ToDate, UserID, UDTAble_ClassSection = JSON array
--             of {ClassID, SectionID}) adds the entry for those class-sections, unless the dates are not a range
--             or the branch has an entry of that name from that date in the year
--   Update    (ID and the same) changes the entry and its class-sections, on the same terms
--   GridBind  (FY, PageNumber[, Search = part of the name][, SymbolID, 0 for all][, BranchID]) ten entries a page,
--             newest first: ID, HolidayName, FromDate, ToDate, Days, Symbol, Classes, Count (all matching rows)
--   GetData   (ID) table 0: BranchID, HolidayName, FromDate, ToDate, SymbolID; table 1: the branch's
--             class-sections as in GridBindCalendarClass, IsChecked true for those of the entry
--   Delete    (ID) the entry and its class-sections
CREATE PROCEDURE USP_mstStudentCalendar(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID INT,
    IN SymbolID INT,
    IN HolidayName VARCHAR(200),
    IN FromDate VARCHAR(20),
    IN ToDate VARCHAR(20),
    IN UserID INT,
    IN UDTAble_ClassSection LONGTEXT,
    IN PageNumber INT,
    IN Search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vFrom DATE DEFAULT NULL;
    DECLARE vTo DATE DEFAULT NULL;
    DECLARE vID INT DEFAULT NULL;
    DECLARE vBranchID INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    SET vFrom = STR_TO_DATE(NULLIF(TRIM(FromDate), ''), '%d/%m/%Y');
    SET vTo = STR_TO_DATE(NULLIF(TRIM(ToDate), ''), '%d/%m/%Y');

    IF Identity = 'GridBindCalendarClass' THEN
        SELECT c.ID AS ClassID, COALESCE(s.ID, 0) AS SectionID, c.Class, s.FullName AS Section, FALSE AS IsChecked
        FROM mstClass c
        LEFT JOIN mstMasters s ON s.TableName = 'Section'
        WHERE c.BranchID = BranchID
        ORDER BY c.OrderID, c.ID, s.FullName;

    ELSEIF Identity = 'Insert' THEN
        IF vFrom IS NOT NULL AND vTo IS NOT NULL AND vTo >= vFrom
           AND NOT EXISTS (SELECT 1 FROM mstStudentCalendar x
                           WHERE x.FY = FY AND x.BranchID = BranchID AND x.HolidayName = HolidayName
                             AND x.FromDate = vFrom) THEN
            INSERT INTO mstStudentCalendar (FY, BranchID, SymbolID, HolidayName, FromDate, ToDate, UserID, EntryDate)
            VALUES (FY, BranchID, SymbolID, HolidayName, vFrom, vTo, UserID, NOW());
            SET vID = LAST_INSERT_ID();
            INSERT INTO mstStudentCalendarClass (CalendarID, ClassID, SectionID)
            SELECT vID, j.ClassID, COALESCE(j.SectionID, 0)
            FROM JSON_TABLE(COALESCE(UDTAble_ClassSection, '[]'), '$[*]'
                 COLUMNS (ClassID INT PATH '$.ClassID', SectionID INT PATH '$.SectionID')) j
            WHERE j.ClassID IS NOT NULL;
            UPDATE mstStudentCalendar c
            SET c.Classes = (SELECT COUNT(*) FROM mstStudentCalendarClass cc WHERE cc.CalendarID = vID)
            WHERE c.ID = vID;
        END IF;

    ELSEIF Identity = 'Update' THEN
        IF vFrom IS NOT NULL AND vTo IS NOT NULL AND vTo >= vFrom
           AND EXISTS (SELECT 1 FROM mstStudentCalendar x WHERE x.ID = ID)
           AND NOT EXISTS (SELECT 1 FROM mstStudentCalendar x
                           WHERE x.FY = FY AND x.BranchID = BranchID AND x.HolidayName = HolidayName
                             AND x.FromDate = vFrom AND x.ID <> ID) THEN
            DELETE cc FROM mstStudentCalendarClass cc WHERE cc.CalendarID = ID;
            INSERT INTO mstStudentCalendarClass (CalendarID, ClassID, SectionID)
            SELECT ID, j.ClassID, COALESCE(j.SectionID, 0)
            FROM JSON_TABLE(COALESCE(UDTAble_ClassSection, '[]'), '$[*]'
                 COLUMNS (ClassID INT PATH '$.ClassID', SectionID INT PATH '$.SectionID')) j
            WHERE j.ClassID IS NOT NULL;
            UPDATE mstStudentCalendar c
            SET c.BranchID = BranchID, c.SymbolID = SymbolID, c.HolidayName = HolidayName,
                c.FromDate = vFrom, c.ToDate = vTo, c.UserID = UserID,
                c.Classes = (SELECT COUNT(*) FROM mstStudentCalendarClass cc WHERE cc.CalendarID = ID)
            WHERE c.ID = ID;
        END IF;

    ELSEIF Identity = 'GridBind' THEN
        SELECT c.ID, c.HolidayName,
               DATE_FORMAT(c.FromDate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(c.ToDate, '%d/%m/%Y') AS ToDate,
               DATEDIFF(c.ToDate, c.FromDate) + 1 AS Days, sy.Code AS Symbol, c.Classes,
               COUNT(*) OVER () AS Count
        FROM mstStudentCalendar c
        LEFT JOIN mstAttSymbol sy ON sy.ID = c.SymbolID
        WHERE c.FY = FY
          AND (BranchID IS NULL OR c.BranchID = BranchID)
          AND (COALESCE(SymbolID, 0) = 0 OR c.SymbolID = SymbolID)
          AND (NULLIF(Search, '') IS NULL OR c.HolidayName LIKE CONCAT('%', Search, '%'))
        ORDER BY c.FromDate DESC, c.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT c.BranchID INTO vBranchID FROM mstStudentCalendar c WHERE c.ID = ID;
        SELECT c.BranchID, c.HolidayName,
               DATE_FORMAT(c.FromDate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(c.ToDate, '%d/%m/%Y') AS ToDate,
               c.SymbolID
        FROM mstStudentCalendar c
        WHERE c.ID = ID;
        SELECT cl.ID AS ClassID, COALESCE(s.ID, 0) AS SectionID, cl.Class, s.FullName AS Section,
               EXISTS (SELECT 1 FROM mstStudentCalendarClass cc
                       WHERE cc.CalendarID = ID AND cc.ClassID = cl.ID AND cc.SectionID = COALESCE(s.ID, 0))
                   AS IsChecked
        FROM mstClass cl
        LEFT JOIN mstMasters s ON s.TableName = 'Section'
        WHERE cl.BranchID = vBranchID
        ORDER BY cl.OrderID, cl.ID, s.FullName;

    ELSEIF Identity = 'Delete' THEN
        DELETE cc FROM mstStudentCalendarClass cc WHERE cc.CalendarID = ID;
        DELETE c FROM mstStudentCalendar c WHERE c.ID = ID;
    END IF;
END //
DELIMITER ;
