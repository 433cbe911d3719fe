DROP PROCEDURE IF EXISTS USP_tblStudentAttendance;
DELIMITER //
-- Students' daily attendance (tblStudentAttendance: one row a month, a column a day: 'P' present, 'A' absent,
-- 'L' late, 'H' holiday, 'S' Sunday), chosen by Identity:
--   BindAttSubject (FY, AdmissionID, MonthIDatt = months, comma separated) two tables: 0 the subjects taught to the
--                  student's class-section (mstExamTeacherSubject) with the student's days in those months:
--                  subjectid, SubjectName, Present, Absent, Total; 1 the totals: Present, Absent, Total, Per
--   BindMonth      the twelve months from April: ID (1-12), MonthName
CREATE PROCEDURE USP_tblStudentAttendance(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN AdmissionID INT,
    IN ClassID VARCHAR(20),
    IN MonthIDatt VARCHAR(100)
)
BEGIN
    IF Identity = 'BindAttSubject' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpAttTotal;
        CREATE TEMPORARY TABLE tmpAttTotal AS
        SELECT COALESCE(SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))), 0) AS Present,
               COALESCE(SUM((IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0))), 0) AS Absent
        FROM tblStudentAttendance t
        WHERE t.AdmissionID = AdmissionID AND t.FY = FY
          AND FIND_IN_SET(t.MonthID, REPLACE(COALESCE(MonthIDatt, ''), ' ', '')) > 0;

        SELECT DISTINCT s.ID AS subjectid, s.SubjectName, x.Present, x.Absent, x.Present + x.Absent AS Total
        FROM tblAdmission a
        JOIN mstExamTeacherSubject ts ON ts.FY = a.FY AND ts.ClassID = a.AdmitClassID AND ts.SectionID = a.AdmitSectionID
        JOIN mstExamSubject s ON s.ID = ts.SubjectID
        CROSS JOIN tmpAttTotal x
        WHERE a.ID = AdmissionID
        ORDER BY s.SubjectName;

        SELECT x.Present, x.Absent, x.Present + x.Absent AS Total,
               IF(x.Present + x.Absent = 0, 0, ROUND(x.Present * 100 / (x.Present + x.Absent), 2)) AS Per
        FROM tmpAttTotal x;
        DROP TEMPORARY TABLE IF EXISTS tmpAttTotal;
    ELSEIF Identity = 'BindMonth' THEN
        -- The twelve months from April: ID (calendar month 1-12), MonthName.
        SELECT m.seq AS ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;
    END IF;
END //
DELIMITER ;
