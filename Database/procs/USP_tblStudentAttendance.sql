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
    ELSEIF Identity = 'AttendenceGenrate' THEN
        -- (035_part transport attendance's "Generate") makes this month's attendance rows of the newest year's current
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
    END IF;
END //
DELIMITER ;
