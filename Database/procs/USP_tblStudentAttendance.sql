DROP PROCEDURE IF EXISTS USP_tblStudentAttendance;
DELIMITER //
-- Students' daily attendance (tblStudentAttendance: one row a month, a column a day: 'P' present, 'A' absent,
-- 'L' late, 'H' holiday, 'S' Sunday), chosen by Identity:
--   BindAttSubject (FY, AdmissionID, MonthIDatt = months, comma separated) two tables: 0 the subjects taught to the
--                  student's class-section (mstExamTeacherSubject) with the student's days in those months:
--                  subjectid, SubjectName, Present, Absent, Total; 1 the totals: Present, Absent, Total, Per
--   BindMonth      the twelve months from April: ID (1-12), MonthName
--   AttendenceGenrate  this month's rows of the newest year's current students that have none, Sundays 'S', holidays 'H'
CREATE PROCEDURE USP_tblStudentAttendance(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN AdmissionID INT,
    IN ClassID VARCHAR(20),
    IN MonthIDatt VARCHAR(100),
    IN BranchID VARCHAR(20),
    IN AdmitClassID VARCHAR(20),
    IN AdmitSectionID VARCHAR(20),
    IN MonthID VARCHAR(10),
    IN LectureSubjectID VARCHAR(20),
    IN AttendanceLectureID VARCHAR(20),
    IN GroupID VARCHAR(20),
    IN EnterDate VARCHAR(30),
    IN OrderBy VARCHAR(20),
    IN UserID VARCHAR(20),
    IN TotalworkingDays VARCHAR(10),
    IN AttPerDay VARCHAR(10),
    IN `1` VARCHAR(5),
    IN `2` VARCHAR(5),
    IN `3` VARCHAR(5),
    IN `4` VARCHAR(5),
    IN `5` VARCHAR(5),
    IN `6` VARCHAR(5),
    IN `7` VARCHAR(5),
    IN `8` VARCHAR(5),
    IN `9` VARCHAR(5),
    IN `10` VARCHAR(5),
    IN `11` VARCHAR(5),
    IN `12` VARCHAR(5),
    IN `13` VARCHAR(5),
    IN `14` VARCHAR(5),
    IN `15` VARCHAR(5),
    IN `16` VARCHAR(5),
    IN `17` VARCHAR(5),
    IN `18` VARCHAR(5),
    IN `19` VARCHAR(5),
    IN `20` VARCHAR(5),
    IN `21` VARCHAR(5),
    IN `22` VARCHAR(5),
    IN `23` VARCHAR(5),
    IN `24` VARCHAR(5),
    IN `25` VARCHAR(5),
    IN `26` VARCHAR(5),
    IN `27` VARCHAR(5),
    IN `28` VARCHAR(5),
    IN `29` VARCHAR(5),
    IN `30` VARCHAR(5),
    IN `31` VARCHAR(5),
    IN Absent VARCHAR(10),
    IN Present VARCHAR(10),
    IN `Leave` VARCHAR(10),
    IN Percentage VARCHAR(10),
    IN Total VARCHAR(10),
    IN AdmissionNO VARCHAR(50)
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
    ELSEIF Identity = 'AttendenceGenrate' THEN
        -- (the transport attendance's "Generate") makes this month's attendance rows of the newest year's current
        -- students that have none yet, with Sundays marked 'S' and the year's holidays 'H'; the other days stay empty.
        BEGIN
            DECLARE vFirst DATE DEFAULT DATE_SUB(CURDATE(), INTERVAL DAY(CURDATE()) - 1 DAY);
            INSERT INTO tblStudentAttendance (FY, AdmissionID, MonthID, AdmitClassID, AdmitSectionID, `1`, `2`, `3`, `4`, `5`, `6`, `7`, `8`, `9`, `10`, `11`, `12`, `13`, `14`, `15`, `16`, `17`, `18`, `19`, `20`, `21`, `22`, `23`, `24`, `25`, `26`, `27`, `28`, `29`, `30`, `31`)
            SELECT a.FY, a.ID, MONTH(CURDATE()), a.AdmitClassID, a.AdmitSectionID,
               IF(1 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 0 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 0 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(2 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 1 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 1 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(3 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 2 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 2 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(4 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 3 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 3 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(5 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 4 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 4 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(6 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 5 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 5 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(7 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 6 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 6 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(8 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 7 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 7 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(9 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 8 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 8 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(10 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 9 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 9 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(11 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 10 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 10 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(12 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 11 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 11 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(13 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 12 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 12 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(14 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 13 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 13 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(15 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 14 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 14 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(16 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 15 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 15 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(17 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 16 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 16 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(18 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 17 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 17 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(19 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 18 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 18 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(20 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 19 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 19 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(21 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 20 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 20 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(22 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 21 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 21 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(23 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 22 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 22 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(24 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 23 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 23 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(25 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 24 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 24 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(26 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 25 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 25 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(27 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 26 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 26 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(28 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 27 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 27 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(29 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 28 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 28 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(30 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 29 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 29 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL))),
               IF(31 > DAY(LAST_DAY(CURDATE())), NULL, IF(DAYOFWEEK(DATE_ADD(vFirst, INTERVAL 30 DAY)) = 1, 'S', IF(EXISTS (SELECT 1 FROM mstAttHoliday h WHERE (h.FY IS NULL OR h.FY = a.FY) AND (h.BranchID IS NULL OR h.BranchID = a.BranchID) AND DATE_ADD(vFirst, INTERVAL 30 DAY) BETWEEN h.FromDate AND h.ToDate), 'H', NULL)))
            FROM tblAdmission a
            WHERE a.FY = (SELECT f.FY FROM mstFinancialYear f ORDER BY f.FY DESC LIMIT 1)
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
              AND NOT EXISTS (SELECT 1 FROM tblStudentAttendance t
                              WHERE t.FY = a.FY AND t.AdmissionID = a.ID AND t.MonthID = MONTH(CURDATE()));
        END;
    -- Student_StudentAttendance (the class's attendance; MonthID the calendar month, EnterDate dd/MM/yyyy,
    -- LectureSubjectID / AttendanceLectureID / GroupID '0' for a school) and Student_Admission (the student's history):
    --   GridBindHalf (BranchID, FY, AdmitClassID, AdmitSectionID, MonthID, LectureSubjectID, AttendanceLectureID, GroupID
    --                (a group: its students only), EnterDate, OrderBy 'RollNo'/'AdmnNo'/'StudentName') table 0 the
    --                class-section's current students with their mark of that day (Att, 'P' when none yet): AdmissionID,
    --                AdmissionNo, StudentName, RollNo, SMSALERT, TokenID, Att; table 1: Day (the day, e.g. 'Monday 14/12/2026')
    --   GridBindFull the same in one table
    --   GridBind     (the same) the class-section's month: AdmissionID, AdmissionNo, StudentName, RollNo, Class, Section,
    --                `1`..`31`, Total, Present, Absent, Leave, Percentage
    --   GridFull     (BranchID, FY, MonthID, OrderBy) the same for every current student of the branch
    --   Insert       (FY, MonthID, AdmissionID, LectureSubjectID, AttendanceLectureID, GroupID, the day columns `1`..`31`
    --                given, TotalworkingDays, AdmitClassID, AdmitSectionID, UserID) keeps the student's marks of the month
    --   Delete       (the same, the day's column given) clears that day's mark
    --   AttendenceGenrate (FY, BranchID, MonthID, LectureSubjectID, AttendanceLectureID, GroupID) marks every current
    --                student of the branch present on the month's days up to today that have no mark ('S' on Sundays,
    --                'H' on the year's holidays)
    --   GridAttendanceHistory (FY, BranchID, AdmissionNO) table 0 the student's months: MonthName, Present, Absent, Leave,
    --                WorkingDays; table 1: Gtotalworkingdays, tillnowpresent, tillnowpercentage
    ELSEIF Identity IN ('GridBindHalf', 'GridBindFull') THEN
        BEGIN
            DECLARE vDate DATE DEFAULT STR_TO_DATE(NULLIF(EnterDate, ''), '%d/%m/%Y');
            DECLARE vDay INT DEFAULT DAY(STR_TO_DATE(NULLIF(EnterDate, ''), '%d/%m/%Y'));
            SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName, a.RollNo, a.SMSALERT, COALESCE(a.TokenID, '') AS TokenID,
                   COALESCE(NULLIF(ELT(vDay, t.`1`, t.`2`, t.`3`, t.`4`, t.`5`, t.`6`, t.`7`, t.`8`, t.`9`, t.`10`, t.`11`, t.`12`, t.`13`, t.`14`, t.`15`, t.`16`, t.`17`, t.`18`, t.`19`, t.`20`, t.`21`, t.`22`, t.`23`, t.`24`, t.`25`, t.`26`, t.`27`, t.`28`, t.`29`, t.`30`, t.`31`), ''), 'P') AS Att
            FROM tblAdmission a
            LEFT JOIN tblStudentAttendance t ON t.AdmissionID = a.ID AND t.FY = a.FY AND t.MonthID = MonthID
                 AND t.LectureSubjectID = COALESCE(NULLIF(LectureSubjectID, ''), 0)
                 AND t.AttendanceLectureID = COALESCE(NULLIF(AttendanceLectureID, ''), 0)
                 AND t.GroupID = COALESCE(NULLIF(GroupID, ''), 0)
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE a.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
              AND a.AdmitClassID = AdmitClassID AND a.AdmitSectionID = AdmitSectionID
              AND (COALESCE(NULLIF(GroupID, ''), '0') = '0'
                   OR EXISTS (SELECT 1 FROM tblStudentGroup g WHERE g.FY = a.FY AND g.GroupID = GroupID AND g.AdmissionID = a.ID))
            ORDER BY CASE OrderBy WHEN 'AdmnNo' THEN a.AdmissionNo WHEN 'StudentName' THEN a.StudentName ELSE NULL END,
                     a.RollNo, a.StudentName;
            IF Identity = 'GridBindHalf' THEN
                SELECT DATE_FORMAT(vDate, '%W %d/%m/%Y') AS Day;
            END IF;
        END;

    ELSEIF Identity IN ('GridBind', 'GridFull') THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName, a.RollNo, c.Class, s.FullName AS Section, t.`1`, t.`2`, t.`3`, t.`4`, t.`5`, t.`6`, t.`7`, t.`8`, t.`9`, t.`10`, t.`11`, t.`12`, t.`13`, t.`14`, t.`15`, t.`16`, t.`17`, t.`18`, t.`19`, t.`20`, t.`21`, t.`22`, t.`23`, t.`24`, t.`25`, t.`26`, t.`27`, t.`28`, t.`29`, t.`30`, t.`31`,
                   (IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0)) AS Total, (IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) AS Present, (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) AS Absent, (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0)) AS `Leave`,
                   IF((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0)) = 0, 0, ROUND((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) * 100 / ((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))), 2)) AS Percentage
        FROM tblAdmission a
            LEFT JOIN tblStudentAttendance t ON t.AdmissionID = a.ID AND t.FY = a.FY AND t.MonthID = MonthID
                 AND t.LectureSubjectID = COALESCE(NULLIF(LectureSubjectID, ''), 0)
                 AND t.AttendanceLectureID = COALESCE(NULLIF(AttendanceLectureID, ''), 0)
                 AND t.GroupID = COALESCE(NULLIF(GroupID, ''), 0)
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE a.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (Identity = 'GridFull' OR (a.AdmitClassID = AdmitClassID AND a.AdmitSectionID = AdmitSectionID
               AND (COALESCE(NULLIF(GroupID, ''), '0') = '0'
                    OR EXISTS (SELECT 1 FROM tblStudentGroup g WHERE g.FY = a.FY AND g.GroupID = GroupID AND g.AdmissionID = a.ID))))
            ORDER BY CASE OrderBy WHEN 'AdmnNo' THEN a.AdmissionNo WHEN 'StudentName' THEN a.StudentName ELSE NULL END,
                     a.RollNo, a.StudentName;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblStudentAttendance (FY, AdmissionID, MonthID, LectureSubjectID, AttendanceLectureID, GroupID, AdmitClassID,
                                          AdmitSectionID, TotalworkingDays, UserID)
        SELECT FY, AdmissionID, MonthID, COALESCE(NULLIF(LectureSubjectID, ''), 0), COALESCE(NULLIF(AttendanceLectureID, ''), 0),
               COALESCE(NULLIF(GroupID, ''), 0), NULLIF(AdmitClassID, ''), NULLIF(AdmitSectionID, ''),
               NULLIF(TotalworkingDays, ''), NULLIF(UserID, '')
        FROM DUAL
        WHERE NULLIF(AdmissionID, 0) IS NOT NULL AND NULLIF(MonthID, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblStudentAttendance x
                          WHERE x.FY = FY AND x.AdmissionID = AdmissionID AND x.MonthID = MonthID
                            AND x.LectureSubjectID = COALESCE(NULLIF(LectureSubjectID, ''), 0)
                            AND x.AttendanceLectureID = COALESCE(NULLIF(AttendanceLectureID, ''), 0)
                            AND x.GroupID = COALESCE(NULLIF(GroupID, ''), 0));
        UPDATE tblStudentAttendance t
        SET t.`1` = COALESCE(`1`, t.`1`),
                t.`2` = COALESCE(`2`, t.`2`),
                t.`3` = COALESCE(`3`, t.`3`),
                t.`4` = COALESCE(`4`, t.`4`),
                t.`5` = COALESCE(`5`, t.`5`),
                t.`6` = COALESCE(`6`, t.`6`),
                t.`7` = COALESCE(`7`, t.`7`),
                t.`8` = COALESCE(`8`, t.`8`),
                t.`9` = COALESCE(`9`, t.`9`),
                t.`10` = COALESCE(`10`, t.`10`),
                t.`11` = COALESCE(`11`, t.`11`),
                t.`12` = COALESCE(`12`, t.`12`),
                t.`13` = COALESCE(`13`, t.`13`),
                t.`14` = COALESCE(`14`, t.`14`),
                t.`15` = COALESCE(`15`, t.`15`),
                t.`16` = COALESCE(`16`, t.`16`),
                t.`17` = COALESCE(`17`, t.`17`),
                t.`18` = COALESCE(`18`, t.`18`),
                t.`19` = COALESCE(`19`, t.`19`),
                t.`20` = COALESCE(`20`, t.`20`),
                t.`21` = COALESCE(`21`, t.`21`),
                t.`22` = COALESCE(`22`, t.`22`),
                t.`23` = COALESCE(`23`, t.`23`),
                t.`24` = COALESCE(`24`, t.`24`),
                t.`25` = COALESCE(`25`, t.`25`),
                t.`26` = COALESCE(`26`, t.`26`),
                t.`27` = COALESCE(`27`, t.`27`),
                t.`28` = COALESCE(`28`, t.`28`),
                t.`29` = COALESCE(`29`, t.`29`),
                t.`30` = COALESCE(`30`, t.`30`),
                t.`31` = COALESCE(`31`, t.`31`),
                t.AdmitClassID = COALESCE(NULLIF(AdmitClassID, ''), t.AdmitClassID),
                t.AdmitSectionID = COALESCE(NULLIF(AdmitSectionID, ''), t.AdmitSectionID),
                t.TotalworkingDays = COALESCE(NULLIF(TotalworkingDays, ''), t.TotalworkingDays),
                t.UserID = COALESCE(NULLIF(UserID, ''), t.UserID)
        WHERE t.FY = FY AND t.AdmissionID = AdmissionID AND t.MonthID = MonthID
          AND t.LectureSubjectID = COALESCE(NULLIF(LectureSubjectID, ''), 0)
          AND t.AttendanceLectureID = COALESCE(NULLIF(AttendanceLectureID, ''), 0)
          AND t.GroupID = COALESCE(NULLIF(GroupID, ''), 0);

    ELSEIF Identity = 'Delete' THEN
        UPDATE tblStudentAttendance t
        SET t.`1` = IF(`1` IS NOT NULL, NULL, t.`1`),
            t.`2` = IF(`2` IS NOT NULL, NULL, t.`2`),
            t.`3` = IF(`3` IS NOT NULL, NULL, t.`3`),
            t.`4` = IF(`4` IS NOT NULL, NULL, t.`4`),
            t.`5` = IF(`5` IS NOT NULL, NULL, t.`5`),
            t.`6` = IF(`6` IS NOT NULL, NULL, t.`6`),
            t.`7` = IF(`7` IS NOT NULL, NULL, t.`7`),
            t.`8` = IF(`8` IS NOT NULL, NULL, t.`8`),
            t.`9` = IF(`9` IS NOT NULL, NULL, t.`9`),
            t.`10` = IF(`10` IS NOT NULL, NULL, t.`10`),
            t.`11` = IF(`11` IS NOT NULL, NULL, t.`11`),
            t.`12` = IF(`12` IS NOT NULL, NULL, t.`12`),
            t.`13` = IF(`13` IS NOT NULL, NULL, t.`13`),
            t.`14` = IF(`14` IS NOT NULL, NULL, t.`14`),
            t.`15` = IF(`15` IS NOT NULL, NULL, t.`15`),
            t.`16` = IF(`16` IS NOT NULL, NULL, t.`16`),
            t.`17` = IF(`17` IS NOT NULL, NULL, t.`17`),
            t.`18` = IF(`18` IS NOT NULL, NULL, t.`18`),
            t.`19` = IF(`19` IS NOT NULL, NULL, t.`19`),
            t.`20` = IF(`20` IS NOT NULL, NULL, t.`20`),
            t.`21` = IF(`21` IS NOT NULL, NULL, t.`21`),
            t.`22` = IF(`22` IS NOT NULL, NULL, t.`22`),
            t.`23` = IF(`23` IS NOT NULL, NULL, t.`23`),
            t.`24` = IF(`24` IS NOT NULL, NULL, t.`24`),
            t.`25` = IF(`25` IS NOT NULL, NULL, t.`25`),
            t.`26` = IF(`26` IS NOT NULL, NULL, t.`26`),
            t.`27` = IF(`27` IS NOT NULL, NULL, t.`27`),
            t.`28` = IF(`28` IS NOT NULL, NULL, t.`28`),
            t.`29` = IF(`29` IS NOT NULL, NULL, t.`29`),
            t.`30` = IF(`30` IS NOT NULL, NULL, t.`30`),
            t.`31` = IF(`31` IS NOT NULL, NULL, t.`31`)
        WHERE t.FY = FY AND t.AdmissionID = AdmissionID AND t.MonthID = MonthID
          AND t.LectureSubjectID = COALESCE(NULLIF(LectureSubjectID, ''), 0)
          AND t.AttendanceLectureID = COALESCE(NULLIF(AttendanceLectureID, ''), 0)
          AND t.GroupID = COALESCE(NULLIF(GroupID, ''), 0);

    ELSEIF Identity = 'AttendenceGenrate' THEN
        BEGIN
            DECLARE vYear INT DEFAULT CAST(SUBSTRING_INDEX(FY, '-', 1) AS UNSIGNED) + IF(CAST(MonthID AS UNSIGNED) < 4, 1, 0);
            DECLARE vFirst DATE DEFAULT MAKEDATE(vYear, 1) + INTERVAL (CAST(MonthID AS UNSIGNED) - 1) MONTH;
            DECLARE vI INT DEFAULT 1;
            DECLARE vD DATE;
            DECLARE vMark VARCHAR(5);
            DECLARE vRows INT DEFAULT 0;
            INSERT INTO tblStudentAttendance (FY, AdmissionID, MonthID, LectureSubjectID, AttendanceLectureID, GroupID,
                                              AdmitClassID, AdmitSectionID)
            SELECT a.FY, a.ID, MonthID, COALESCE(NULLIF(LectureSubjectID, ''), 0), COALESCE(NULLIF(AttendanceLectureID, ''), 0),
                   COALESCE(NULLIF(GroupID, ''), 0), a.AdmitClassID, a.AdmitSectionID
            FROM tblAdmission a
            WHERE a.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
              AND NOT EXISTS (SELECT 1 FROM tblStudentAttendance x
                              WHERE x.FY = a.FY AND x.AdmissionID = a.ID AND x.MonthID = MonthID
                                AND x.LectureSubjectID = COALESCE(NULLIF(LectureSubjectID, ''), 0)
                                AND x.AttendanceLectureID = COALESCE(NULLIF(AttendanceLectureID, ''), 0)
                                AND x.GroupID = COALESCE(NULLIF(GroupID, ''), 0));
            WHILE vI <= DAY(LAST_DAY(vFirst)) AND vFirst + INTERVAL (vI - 1) DAY <= CURDATE() DO
                SET vD = vFirst + INTERVAL (vI - 1) DAY;
                SET vMark = IF(DAYOFWEEK(vD) = 1, 'S',
                               IF(EXISTS (SELECT 1 FROM mstAttHoliday h
                                          WHERE vD BETWEEN h.FromDate AND h.ToDate AND (h.FY IS NULL OR h.FY = FY)
                                            AND (h.BranchID IS NULL OR NULLIF(BranchID, '') IS NULL OR h.BranchID = BranchID)),
                                  'H', 'P'));
                SET @sql033 = CONCAT('UPDATE tblStudentAttendance t JOIN tblAdmission a ON a.ID = t.AdmissionID SET t.`', vI,
                                     '` = ? WHERE t.FY = ? AND t.MonthID = ? AND t.LectureSubjectID = ? AND t.AttendanceLectureID = ?',
                                     ' AND t.GroupID = ? AND COALESCE(t.`', vI, '`, '''') = '''' AND (? IS NULL OR a.BranchID = ?)',
                                     ' AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE');
                SET @m033 = vMark, @fy033 = FY, @mo033 = MonthID, @ls033 = COALESCE(NULLIF(LectureSubjectID, ''), 0),
                    @al033 = COALESCE(NULLIF(AttendanceLectureID, ''), 0), @g033 = COALESCE(NULLIF(GroupID, ''), 0),
                    @b033 = NULLIF(BranchID, '');
                PREPARE st033 FROM @sql033;
                EXECUTE st033 USING @m033, @fy033, @mo033, @ls033, @al033, @g033, @b033, @b033;
                SET vRows = vRows + ROW_COUNT();
                DEALLOCATE PREPARE st033;
                SET vI = vI + 1;
            END WHILE;
            UPDATE tblStudentAttendance t SET t.TotalworkingDays = t.TotalworkingDays
            WHERE vRows > 0 AND t.FY = FY AND t.MonthID = MonthID LIMIT 1;
        END;

    ELSEIF Identity = 'GridAttendanceHistory' THEN
        SELECT DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (t.MonthID - 1) MONTH, '%M') AS MonthName,
               SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0))) AS Present, SUM((IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0))) AS Absent, SUM((IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))) AS `Leave`,
               SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))) AS WorkingDays
        FROM tblAdmission a
        JOIN tblStudentAttendance t ON t.AdmissionID = a.ID AND t.FY = a.FY
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNO) AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
        GROUP BY t.MonthID
        ORDER BY (t.MonthID + 8) % 12;
        SELECT COALESCE(SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))), 0) AS Gtotalworkingdays, COALESCE(SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0))), 0) AS tillnowpresent,
               IF(COALESCE(SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))), 0) = 0, 0,
                  ROUND(SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0))) * 100 / SUM((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) + (IF(t.`1` = 'L', 1, 0) + IF(t.`2` = 'L', 1, 0) + IF(t.`3` = 'L', 1, 0) + IF(t.`4` = 'L', 1, 0) + IF(t.`5` = 'L', 1, 0) + IF(t.`6` = 'L', 1, 0) + IF(t.`7` = 'L', 1, 0) + IF(t.`8` = 'L', 1, 0) + IF(t.`9` = 'L', 1, 0) + IF(t.`10` = 'L', 1, 0) + IF(t.`11` = 'L', 1, 0) + IF(t.`12` = 'L', 1, 0) + IF(t.`13` = 'L', 1, 0) + IF(t.`14` = 'L', 1, 0) + IF(t.`15` = 'L', 1, 0) + IF(t.`16` = 'L', 1, 0) + IF(t.`17` = 'L', 1, 0) + IF(t.`18` = 'L', 1, 0) + IF(t.`19` = 'L', 1, 0) + IF(t.`20` = 'L', 1, 0) + IF(t.`21` = 'L', 1, 0) + IF(t.`22` = 'L', 1, 0) + IF(t.`23` = 'L', 1, 0) + IF(t.`24` = 'L', 1, 0) + IF(t.`25` = 'L', 1, 0) + IF(t.`26` = 'L', 1, 0) + IF(t.`27` = 'L', 1, 0) + IF(t.`28` = 'L', 1, 0) + IF(t.`29` = 'L', 1, 0) + IF(t.`30` = 'L', 1, 0) + IF(t.`31` = 'L', 1, 0))), 2)) AS tillnowpercentage
        FROM tblAdmission a
        JOIN tblStudentAttendance t ON t.AdmissionID = a.ID AND t.FY = a.FY
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNO) AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID);
    END IF;
END //
DELIMITER ;
