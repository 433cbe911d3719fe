DROP PROCEDURE IF EXISTS USP_LiveClass;
DELIMITER //
-- Live classes, chosen by Identity:
--   GridBindClass (BranchID) every class of the branch with every section: ClassID, SectionID, Class, Section
--                 (SchoolOnline_LiveClass also sends a fixed classID 15; the list is of the whole branch, so a
--                 live class can be set for any of its class-sections)
-- SchoolOnline_LiveClass (tblLiveClass: the class title is kept as Topic, the link as MeetingLink, the teacher as EmpID):
--   Insert   (FY, BranchID, CreatedID = the teacher, ID = the user, FromDate 'yyyy-MM-dd HH:mm', QuickUrl = the
--            class title, LinkTitle = the link, SubjectName, ClassID, SectionID) sets the live class for the
--            class-section unless one of that subject is already set there at that time (no row then); returns
--            the parents' app tokens of the class-section's students: TokenID ('' when none has one), Tittle, Message
--   Update   (ID, FY, BranchID, CreatedID, FromDate 'yyyy-MM-ddTHH:mm', QuickUrl, LinkTitle, SubjectName, ClassID,
--            SectionID);  Delete (ID)
--   GridBind (FY, BranchID, PageNumber[, ClassID ('0': all), FromDate yyyy-MM-dd]) 10 a page, soonest last:
--            ID, ClassSection, SubjectName, QuickUrl, LinkTitle, FromDate (dd/MM/yyyy HH:mm), Teacher, count
--   GetData  (ID) FromDate ('yyyy-MM-ddTHH:mm'), QuickUrl, LinkTitle, SubjectName, CreatedID, classid,
--            ClassSection (Class-Section), ID
--   BindTeacher (BranchID) the branch's staff (all without a branch): ID, EmpFullName
CREATE PROCEDURE USP_LiveClass(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN FromDate VARCHAR(30),
    IN PageNumber INT,
    IN CreatedID VARCHAR(20),
    IN LinkTitle VARCHAR(500),
    IN QuickUrl VARCHAR(1000),
    IN SubjectName VARCHAR(200)
)
BEGIN
    IF Identity = 'GridBindClass' THEN
        SELECT c.ID AS ClassID, s.ID AS SectionID, c.Class, s.FullName AS Section
        FROM mstClass c
        CROSS JOIN mstMasters s
        WHERE s.TableName = 'Section'
          AND (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
        ORDER BY c.OrderID, c.ID, s.FullName, s.ID;

    ELSEIF Identity = 'Insert' THEN
        IF EXISTS (SELECT 1 FROM tblLiveClass l
                   WHERE l.ClassID = ClassID AND l.SectionID = SectionID AND l.SubjectName <=> SubjectName
                     AND l.LiveDate = DATE(REPLACE(FromDate, 'T', ' '))
                     AND l.LiveTime = DATE_FORMAT(REPLACE(FromDate, 'T', ' '), '%H:%i')) THEN
            SELECT '' AS TokenID, '' AS Tittle, '' AS Message FROM DUAL WHERE FALSE;
        ELSE
            INSERT INTO tblLiveClass (FY, BranchID, ClassID, SectionID, SubjectName, Topic, LiveDate, LiveTime,
                                      MeetingLink, EmpID, UserID)
            VALUES (FY, BranchID, ClassID, SectionID, SubjectName, QuickUrl, DATE(REPLACE(FromDate, 'T', ' ')),
                    DATE_FORMAT(REPLACE(FromDate, 'T', ' '), '%H:%i'), LinkTitle, NULLIF(CreatedID, '0'), ID);
            SELECT COALESCE(a.TokenID, '') AS TokenID, CONCAT('Live Class: ', COALESCE(SubjectName, '')) AS Tittle,
                   CONCAT(COALESCE(QuickUrl, ''), ' ', DATE_FORMAT(REPLACE(FromDate, 'T', ' '), '%d/%m/%Y %H:%i'), ' ',
                          COALESCE(LinkTitle, '')) AS Message
            FROM (SELECT 1 AS One) o
            LEFT JOIN tblAdmission a
                   ON a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
                  AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
                  AND COALESCE(a.TokenID, '') <> '';
        END IF;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblLiveClass l
        SET l.FY = COALESCE(FY, l.FY), l.BranchID = BranchID, l.ClassID = ClassID, l.SectionID = SectionID,
            l.SubjectName = SubjectName, l.Topic = QuickUrl, l.LiveDate = DATE(REPLACE(FromDate, 'T', ' ')),
            l.LiveTime = DATE_FORMAT(REPLACE(FromDate, 'T', ' '), '%H:%i'), l.MeetingLink = LinkTitle,
            l.EmpID = NULLIF(CreatedID, '0')
        WHERE l.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM tblLiveClass WHERE tblLiveClass.ID = ID;

    ELSEIF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT l.ID, CONCAT(c.Class, '-', s.FullName) AS ClassSection, l.SubjectName, l.Topic AS QuickUrl,
                   l.MeetingLink AS LinkTitle, CONCAT(DATE_FORMAT(l.LiveDate, '%d/%m/%Y'), ' ', COALESCE(l.LiveTime, '')) AS FromDate,
                   e.EmpFullName AS Teacher, COUNT(*) OVER () AS count
            FROM tblLiveClass l
            LEFT JOIN mstClass c ON c.ID = l.ClassID
            LEFT JOIN mstMasters s ON s.ID = l.SectionID
            LEFT JOIN mstEmployee e ON e.ID = l.EmpID
            WHERE (FY IS NULL OR l.FY IS NULL OR l.FY = FY)
              AND (NULLIF(BranchID, '') IS NULL OR l.BranchID IS NULL OR l.BranchID = BranchID)
              AND (COALESCE(NULLIF(ClassID, ''), '0') = '0' OR l.ClassID = ClassID)
              AND (NULLIF(FromDate, '') IS NULL OR l.LiveDate = DATE(FromDate))
            ORDER BY l.LiveDate DESC, l.LiveTime DESC, l.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetData' THEN
        SELECT CONCAT(DATE_FORMAT(l.LiveDate, '%Y-%m-%d'), 'T', COALESCE(l.LiveTime, '00:00')) AS FromDate,
               l.Topic AS QuickUrl, l.MeetingLink AS LinkTitle, l.SubjectName, COALESCE(l.EmpID, 0) AS CreatedID,
               l.ClassID AS classid, CONCAT(c.Class, '-', s.FullName) AS ClassSection, l.ID
        FROM tblLiveClass l
        LEFT JOIN mstClass c ON c.ID = l.ClassID
        LEFT JOIN mstMasters s ON s.ID = l.SectionID
        WHERE l.ID = ID;

    ELSEIF Identity = 'BindTeacher' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID
        ORDER BY e.EmpFullName, e.ID;
    END IF;
END //
DELIMITER ;
