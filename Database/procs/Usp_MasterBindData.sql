DROP PROCEDURE IF EXISTS Usp_MasterBindData;
DELIMITER //
-- Lists and counts for the pages, chosen by Identity (FY is the year text, e.g. '2025-2026'):
--   AdmissioCount    (FY) table 0: StuCount, the admissions of the year; table 1: CSttuCount, its current students
--   ClassCount       (FY) class-wise current students: Class, Students
--   CurrentCount     (FY) today's admissions by class: Class, Admissions
--   CurrentAtt       (FY) today's attendance by class and section: Class, Section, Students, Present, Absent, Leave
--   GetBranchType    BranchType of the first branch ('School' or 'College')
--   SearchAllStudent (FY, Search = admission no. or name, SearchMob = mobile or father's name[, Userid])
--                    the year's students that match: ID, AdmissionNo, StudentName, FatherName, FMobileNo, Class, Section
-- A current student is one not cancelled, dropped out or left.
CREATE PROCEDURE Usp_MasterBindData(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN Search VARCHAR(200),
    IN SearchMob VARCHAR(200),
    IN Userid VARCHAR(20)
)
BEGIN
    IF Identity = 'AdmissioCount' THEN
        SELECT COUNT(*) AS StuCount
        FROM tblAdmission a
        WHERE a.FY = FY;
        SELECT COUNT(*) AS CSttuCount
        FROM tblAdmission a
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE;

    ELSEIF Identity = 'ClassCount' THEN
        SELECT c.Class, COUNT(*) AS Students
        FROM tblAdmission a
        JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        GROUP BY c.ID, c.Class, c.OrderID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'CurrentCount' THEN
        SELECT c.Class, COUNT(*) AS Admissions
        FROM tblAdmission a
        JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE a.FY = FY
          AND a.AdmissionDate = CURDATE()
          AND a.Cancel = FALSE
        GROUP BY c.ID, c.Class, c.OrderID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'CurrentAtt' THEN
        SELECT t.Class, t.Section, COUNT(*) AS Students,
               COUNT(CASE WHEN t.Mark = 'P' THEN 1 END) AS Present,
               COUNT(CASE WHEN t.Mark = 'A' THEN 1 END) AS Absent,
               COUNT(CASE WHEN t.Mark = 'L' THEN 1 END) AS `Leave`
        FROM (
            SELECT c.ID AS ClassID, c.OrderID, c.Class, s.FullName AS Section,
                   CASE DAY(CURDATE())
                       WHEN 1 THEN sa.`1` WHEN 2 THEN sa.`2` WHEN 3 THEN sa.`3`
                       WHEN 4 THEN sa.`4` WHEN 5 THEN sa.`5` WHEN 6 THEN sa.`6`
                       WHEN 7 THEN sa.`7` WHEN 8 THEN sa.`8` WHEN 9 THEN sa.`9`
                       WHEN 10 THEN sa.`10` WHEN 11 THEN sa.`11` WHEN 12 THEN sa.`12`
                       WHEN 13 THEN sa.`13` WHEN 14 THEN sa.`14` WHEN 15 THEN sa.`15`
                       WHEN 16 THEN sa.`16` WHEN 17 THEN sa.`17` WHEN 18 THEN sa.`18`
                       WHEN 19 THEN sa.`19` WHEN 20 THEN sa.`20` WHEN 21 THEN sa.`21`
                       WHEN 22 THEN sa.`22` WHEN 23 THEN sa.`23` WHEN 24 THEN sa.`24`
                       WHEN 25 THEN sa.`25` WHEN 26 THEN sa.`26` WHEN 27 THEN sa.`27`
                       WHEN 28 THEN sa.`28` WHEN 29 THEN sa.`29` WHEN 30 THEN sa.`30`
                       WHEN 31 THEN sa.`31`
                   END AS Mark
            FROM tblAdmission a
            JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN tblStudentAttendance sa
                   ON sa.AdmissionID = a.ID AND sa.FY = a.FY AND sa.MonthID = MONTH(CURDATE())
            WHERE a.FY = FY
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ) t
        GROUP BY t.ClassID, t.OrderID, t.Class, t.Section
        ORDER BY t.OrderID, t.ClassID, t.Section;

    ELSEIF Identity = 'GetBranchType' THEN
        SELECT b.BranchType
        FROM mstBranch b
        ORDER BY b.ID
        LIMIT 1;

    ELSEIF Identity = 'SearchAllStudent' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, a.FMobileNo, c.Class, s.FullName AS Section
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY
          AND (NULLIF(Search, '') IS NULL
               OR a.AdmissionNo LIKE CONCAT('%', Search, '%')
               OR a.StudentName LIKE CONCAT('%', Search, '%'))
          AND (NULLIF(SearchMob, '') IS NULL
               OR a.FMobileNo LIKE CONCAT('%', SearchMob, '%')
               OR a.FatherName LIKE CONCAT('%', SearchMob, '%'))
        ORDER BY a.StudentName, a.ID;
    END IF;
END //
DELIMITER ;
