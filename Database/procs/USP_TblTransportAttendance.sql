DROP PROCEDURE IF EXISTS USP_TblTransportAttendance;
DELIMITER //
-- Students' attendance in the school transport (tblTransportAttendance: a row a student, month and route of a year, a
-- mark a day in `1`..`31`; Student_StudentTransportAttendance), chosen by Identity (EnterDate dd/MM/yyyy,
-- MonthID the calendar month 1-12); a route's students are the year's current students whose pick route (droppick
-- 'PICK') or drop route ('DROP') it is:
--   GridBindHalf (FY, BranchID, RouteID, droppick, MonthID, EnterDate, OrderBy 'RollNo'/'AdmnNo'/'StudentName') the
--                route's students with the day's mark ('P' when none is kept yet): AdmissionID, RollNo, AdmissionNo,
--                StudentName, Class, Section, SMSAlert (the mobile the alerts go to), Attendance, PickTime (the day's
--                time kept, else the route's time at the student's stop)
--   GridBind     (FY, BranchID, RouteID, MonthID, OrderBy) the month's marks of the route's students (pick or drop):
--                AdmissionID, RollNo, AdmissionNo, StudentName, D1..D31, Present, Absent, Percentage
--   Insert       (FY, UserID, MonthID, RouteID, AdmissionID, TotalworkingDays, AttPerDay, the days' marks `1`..`31`
--                and DayNPickTime / DayNDropTime; a day left out keeps its mark) keeps the marks and counts the
--                month's Present, Absent and Percentage
CREATE PROCEDURE USP_TblTransportAttendance(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN RouteID VARCHAR(20),
    IN PickRouteID VARCHAR(20),
    IN DropRouteID VARCHAR(20),
    IN droppick VARCHAR(20),
    IN MonthID VARCHAR(10),
    IN EnterDate VARCHAR(20),
    IN OrderBy VARCHAR(20),
    IN UserID INT,
    IN AdmissionID INT,
    IN TotalworkingDays VARCHAR(10),
    IN AttPerDay VARCHAR(10),
    IN Present VARCHAR(10),
    IN Absent VARCHAR(10),
    IN Percentage VARCHAR(10),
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
    IN Day1PickTime VARCHAR(20),
    IN Day1DropTime VARCHAR(20),
    IN Day2PickTime VARCHAR(20),
    IN Day2DropTime VARCHAR(20),
    IN Day3PickTime VARCHAR(20),
    IN Day3DropTime VARCHAR(20),
    IN Day4PickTime VARCHAR(20),
    IN Day4DropTime VARCHAR(20),
    IN Day5PickTime VARCHAR(20),
    IN Day5DropTime VARCHAR(20),
    IN Day6PickTime VARCHAR(20),
    IN Day6DropTime VARCHAR(20),
    IN Day7PickTime VARCHAR(20),
    IN Day7DropTime VARCHAR(20),
    IN Day8PickTime VARCHAR(20),
    IN Day8DropTime VARCHAR(20),
    IN Day9PickTime VARCHAR(20),
    IN Day9DropTime VARCHAR(20),
    IN Day10PickTime VARCHAR(20),
    IN Day10DropTime VARCHAR(20),
    IN Day11PickTime VARCHAR(20),
    IN Day11DropTime VARCHAR(20),
    IN Day12PickTime VARCHAR(20),
    IN Day12DropTime VARCHAR(20),
    IN Day13PickTime VARCHAR(20),
    IN Day13DropTime VARCHAR(20),
    IN Day14PickTime VARCHAR(20),
    IN Day14DropTime VARCHAR(20),
    IN Day15PickTime VARCHAR(20),
    IN Day15DropTime VARCHAR(20),
    IN Day16PickTime VARCHAR(20),
    IN Day16DropTime VARCHAR(20),
    IN Day17PickTime VARCHAR(20),
    IN Day17DropTime VARCHAR(20),
    IN Day18PickTime VARCHAR(20),
    IN Day18DropTime VARCHAR(20),
    IN Day19PickTime VARCHAR(20),
    IN Day19DropTime VARCHAR(20),
    IN Day20PickTime VARCHAR(20),
    IN Day20DropTime VARCHAR(20),
    IN Day21PickTime VARCHAR(20),
    IN Day21DropTime VARCHAR(20),
    IN Day22PickTime VARCHAR(20),
    IN Day22DropTime VARCHAR(20),
    IN Day23PickTime VARCHAR(20),
    IN Day23DropTime VARCHAR(20),
    IN Day24PickTime VARCHAR(20),
    IN Day24DropTime VARCHAR(20),
    IN Day25PickTime VARCHAR(20),
    IN Day25DropTime VARCHAR(20),
    IN Day26PickTime VARCHAR(20),
    IN Day26DropTime VARCHAR(20),
    IN Day27PickTime VARCHAR(20),
    IN Day27DropTime VARCHAR(20),
    IN Day28PickTime VARCHAR(20),
    IN Day28DropTime VARCHAR(20),
    IN Day29PickTime VARCHAR(20),
    IN Day29DropTime VARCHAR(20),
    IN Day30PickTime VARCHAR(20),
    IN Day30DropTime VARCHAR(20),
    IN Day31PickTime VARCHAR(20),
    IN Day31DropTime VARCHAR(20)
)
BEGIN
    DECLARE vDay INT DEFAULT NULL;
    SET vDay = DAY(STR_TO_DATE(EnterDate, '%d/%m/%Y'));

    IF Identity = 'GridBindHalf' THEN
        SELECT a.ID AS AdmissionID, a.RollNo, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section,
               COALESCE(NULLIF(a.SMSALERT, ''), a.FMobileNo) AS SMSAlert,
               COALESCE(NULLIF(CASE vDay WHEN 1 THEN t.`1` WHEN 2 THEN t.`2` WHEN 3 THEN t.`3` WHEN 4 THEN t.`4` WHEN 5 THEN t.`5` WHEN 6 THEN t.`6` WHEN 7 THEN t.`7` WHEN 8 THEN t.`8` WHEN 9 THEN t.`9` WHEN 10 THEN t.`10` WHEN 11 THEN t.`11` WHEN 12 THEN t.`12` WHEN 13 THEN t.`13` WHEN 14 THEN t.`14` WHEN 15 THEN t.`15` WHEN 16 THEN t.`16` WHEN 17 THEN t.`17` WHEN 18 THEN t.`18` WHEN 19 THEN t.`19` WHEN 20 THEN t.`20` WHEN 21 THEN t.`21` WHEN 22 THEN t.`22` WHEN 23 THEN t.`23` WHEN 24 THEN t.`24` WHEN 25 THEN t.`25` WHEN 26 THEN t.`26` WHEN 27 THEN t.`27` WHEN 28 THEN t.`28` WHEN 29 THEN t.`29` WHEN 30 THEN t.`30` WHEN 31 THEN t.`31` END, ''), 'P') AS Attendance,
               COALESCE(NULLIF(CASE vDay WHEN 1 THEN t.Day1PickTime WHEN 2 THEN t.Day2PickTime WHEN 3 THEN t.Day3PickTime WHEN 4 THEN t.Day4PickTime WHEN 5 THEN t.Day5PickTime WHEN 6 THEN t.Day6PickTime WHEN 7 THEN t.Day7PickTime WHEN 8 THEN t.Day8PickTime WHEN 9 THEN t.Day9PickTime WHEN 10 THEN t.Day10PickTime WHEN 11 THEN t.Day11PickTime WHEN 12 THEN t.Day12PickTime WHEN 13 THEN t.Day13PickTime WHEN 14 THEN t.Day14PickTime WHEN 15 THEN t.Day15PickTime WHEN 16 THEN t.Day16PickTime WHEN 17 THEN t.Day17PickTime WHEN 18 THEN t.Day18PickTime WHEN 19 THEN t.Day19PickTime WHEN 20 THEN t.Day20PickTime WHEN 21 THEN t.Day21PickTime WHEN 22 THEN t.Day22PickTime WHEN 23 THEN t.Day23PickTime WHEN 24 THEN t.Day24PickTime WHEN 25 THEN t.Day25PickTime WHEN 26 THEN t.Day26PickTime WHEN 27 THEN t.Day27PickTime WHEN 28 THEN t.Day28PickTime WHEN 29 THEN t.Day29PickTime WHEN 30 THEN t.Day30PickTime WHEN 31 THEN t.Day31PickTime END, ''),
                        (SELECT rd.ArrivalTime FROM mstRouteDetails rd
                         WHERE rd.RouteID = RouteID AND rd.StandID = IF(droppick = 'DROP', a.DropStandID, a.PickStandID)
                           AND (rd.FY IS NULL OR rd.FY = FY) ORDER BY rd.ID LIMIT 1)) AS PickTime
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN tblTransportAttendance t ON t.FY = a.FY AND t.AdmissionID = a.ID AND t.MonthID = MonthID AND t.RouteID = RouteID
        WHERE a.FY = FY AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND IF(droppick = 'DROP', a.DropRouteID, a.PickRouteID) = RouteID
        ORDER BY CASE OrderBy WHEN 'AdmnNo' THEN a.AdmissionNo WHEN 'StudentName' THEN a.StudentName ELSE NULL END,
                 c.OrderID, a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity = 'GridBind' THEN
        SELECT a.ID AS AdmissionID, a.RollNo, a.AdmissionNo, a.StudentName, t.`1` AS D1, t.`2` AS D2, t.`3` AS D3, t.`4` AS D4, t.`5` AS D5, t.`6` AS D6, t.`7` AS D7, t.`8` AS D8, t.`9` AS D9, t.`10` AS D10, t.`11` AS D11, t.`12` AS D12, t.`13` AS D13, t.`14` AS D14, t.`15` AS D15, t.`16` AS D16, t.`17` AS D17, t.`18` AS D18, t.`19` AS D19, t.`20` AS D20, t.`21` AS D21, t.`22` AS D22, t.`23` AS D23, t.`24` AS D24, t.`25` AS D25, t.`26` AS D26, t.`27` AS D27, t.`28` AS D28, t.`29` AS D29, t.`30` AS D30, t.`31` AS D31,
               COALESCE(t.Present, 0) AS Present, COALESCE(t.Absent, 0) AS Absent, COALESCE(t.Percentage, 0) AS Percentage
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN tblTransportAttendance t ON t.FY = a.FY AND t.AdmissionID = a.ID AND t.MonthID = MonthID AND t.RouteID = RouteID
        WHERE a.FY = FY AND a.Cancel = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND (a.PickRouteID = RouteID OR a.DropRouteID = RouteID OR t.ID IS NOT NULL)
        ORDER BY CASE OrderBy WHEN 'AdmnNo' THEN a.AdmissionNo WHEN 'StudentName' THEN a.StudentName ELSE NULL END,
                 c.OrderID, a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity = 'Insert' THEN
        IF AdmissionID IS NOT NULL AND COALESCE(NULLIF(RouteID, ''), '0') <> '0' AND NULLIF(MonthID, '') IS NOT NULL THEN
            INSERT IGNORE INTO tblTransportAttendance (FY, AdmissionID, MonthID, RouteID, UserID)
            VALUES (FY, AdmissionID, MonthID, RouteID, UserID);
            UPDATE tblTransportAttendance t
            SET t.TotalworkingDays = COALESCE(NULLIF(TotalworkingDays, ''), t.TotalworkingDays),
                t.AttPerDay = COALESCE(NULLIF(AttPerDay, ''), t.AttPerDay), t.UserID = UserID,
            t.`1` = COALESCE(NULLIF(`1`, ''), t.`1`),
            t.`2` = COALESCE(NULLIF(`2`, ''), t.`2`),
            t.`3` = COALESCE(NULLIF(`3`, ''), t.`3`),
            t.`4` = COALESCE(NULLIF(`4`, ''), t.`4`),
            t.`5` = COALESCE(NULLIF(`5`, ''), t.`5`),
            t.`6` = COALESCE(NULLIF(`6`, ''), t.`6`),
            t.`7` = COALESCE(NULLIF(`7`, ''), t.`7`),
            t.`8` = COALESCE(NULLIF(`8`, ''), t.`8`),
            t.`9` = COALESCE(NULLIF(`9`, ''), t.`9`),
            t.`10` = COALESCE(NULLIF(`10`, ''), t.`10`),
            t.`11` = COALESCE(NULLIF(`11`, ''), t.`11`),
            t.`12` = COALESCE(NULLIF(`12`, ''), t.`12`),
            t.`13` = COALESCE(NULLIF(`13`, ''), t.`13`),
            t.`14` = COALESCE(NULLIF(`14`, ''), t.`14`),
            t.`15` = COALESCE(NULLIF(`15`, ''), t.`15`),
            t.`16` = COALESCE(NULLIF(`16`, ''), t.`16`),
            t.`17` = COALESCE(NULLIF(`17`, ''), t.`17`),
            t.`18` = COALESCE(NULLIF(`18`, ''), t.`18`),
            t.`19` = COALESCE(NULLIF(`19`, ''), t.`19`),
            t.`20` = COALESCE(NULLIF(`20`, ''), t.`20`),
            t.`21` = COALESCE(NULLIF(`21`, ''), t.`21`),
            t.`22` = COALESCE(NULLIF(`22`, ''), t.`22`),
            t.`23` = COALESCE(NULLIF(`23`, ''), t.`23`),
            t.`24` = COALESCE(NULLIF(`24`, ''), t.`24`),
            t.`25` = COALESCE(NULLIF(`25`, ''), t.`25`),
            t.`26` = COALESCE(NULLIF(`26`, ''), t.`26`),
            t.`27` = COALESCE(NULLIF(`27`, ''), t.`27`),
            t.`28` = COALESCE(NULLIF(`28`, ''), t.`28`),
            t.`29` = COALESCE(NULLIF(`29`, ''), t.`29`),
            t.`30` = COALESCE(NULLIF(`30`, ''), t.`30`),
            t.`31` = COALESCE(NULLIF(`31`, ''), t.`31`),
            t.Day1PickTime = COALESCE(NULLIF(Day1PickTime, ''), t.Day1PickTime), t.Day1DropTime = COALESCE(NULLIF(Day1DropTime, ''), t.Day1DropTime),
            t.Day2PickTime = COALESCE(NULLIF(Day2PickTime, ''), t.Day2PickTime), t.Day2DropTime = COALESCE(NULLIF(Day2DropTime, ''), t.Day2DropTime),
            t.Day3PickTime = COALESCE(NULLIF(Day3PickTime, ''), t.Day3PickTime), t.Day3DropTime = COALESCE(NULLIF(Day3DropTime, ''), t.Day3DropTime),
            t.Day4PickTime = COALESCE(NULLIF(Day4PickTime, ''), t.Day4PickTime), t.Day4DropTime = COALESCE(NULLIF(Day4DropTime, ''), t.Day4DropTime),
            t.Day5PickTime = COALESCE(NULLIF(Day5PickTime, ''), t.Day5PickTime), t.Day5DropTime = COALESCE(NULLIF(Day5DropTime, ''), t.Day5DropTime),
            t.Day6PickTime = COALESCE(NULLIF(Day6PickTime, ''), t.Day6PickTime), t.Day6DropTime = COALESCE(NULLIF(Day6DropTime, ''), t.Day6DropTime),
            t.Day7PickTime = COALESCE(NULLIF(Day7PickTime, ''), t.Day7PickTime), t.Day7DropTime = COALESCE(NULLIF(Day7DropTime, ''), t.Day7DropTime),
            t.Day8PickTime = COALESCE(NULLIF(Day8PickTime, ''), t.Day8PickTime), t.Day8DropTime = COALESCE(NULLIF(Day8DropTime, ''), t.Day8DropTime),
            t.Day9PickTime = COALESCE(NULLIF(Day9PickTime, ''), t.Day9PickTime), t.Day9DropTime = COALESCE(NULLIF(Day9DropTime, ''), t.Day9DropTime),
            t.Day10PickTime = COALESCE(NULLIF(Day10PickTime, ''), t.Day10PickTime), t.Day10DropTime = COALESCE(NULLIF(Day10DropTime, ''), t.Day10DropTime),
            t.Day11PickTime = COALESCE(NULLIF(Day11PickTime, ''), t.Day11PickTime), t.Day11DropTime = COALESCE(NULLIF(Day11DropTime, ''), t.Day11DropTime),
            t.Day12PickTime = COALESCE(NULLIF(Day12PickTime, ''), t.Day12PickTime), t.Day12DropTime = COALESCE(NULLIF(Day12DropTime, ''), t.Day12DropTime),
            t.Day13PickTime = COALESCE(NULLIF(Day13PickTime, ''), t.Day13PickTime), t.Day13DropTime = COALESCE(NULLIF(Day13DropTime, ''), t.Day13DropTime),
            t.Day14PickTime = COALESCE(NULLIF(Day14PickTime, ''), t.Day14PickTime), t.Day14DropTime = COALESCE(NULLIF(Day14DropTime, ''), t.Day14DropTime),
            t.Day15PickTime = COALESCE(NULLIF(Day15PickTime, ''), t.Day15PickTime), t.Day15DropTime = COALESCE(NULLIF(Day15DropTime, ''), t.Day15DropTime),
            t.Day16PickTime = COALESCE(NULLIF(Day16PickTime, ''), t.Day16PickTime), t.Day16DropTime = COALESCE(NULLIF(Day16DropTime, ''), t.Day16DropTime),
            t.Day17PickTime = COALESCE(NULLIF(Day17PickTime, ''), t.Day17PickTime), t.Day17DropTime = COALESCE(NULLIF(Day17DropTime, ''), t.Day17DropTime),
            t.Day18PickTime = COALESCE(NULLIF(Day18PickTime, ''), t.Day18PickTime), t.Day18DropTime = COALESCE(NULLIF(Day18DropTime, ''), t.Day18DropTime),
            t.Day19PickTime = COALESCE(NULLIF(Day19PickTime, ''), t.Day19PickTime), t.Day19DropTime = COALESCE(NULLIF(Day19DropTime, ''), t.Day19DropTime),
            t.Day20PickTime = COALESCE(NULLIF(Day20PickTime, ''), t.Day20PickTime), t.Day20DropTime = COALESCE(NULLIF(Day20DropTime, ''), t.Day20DropTime),
            t.Day21PickTime = COALESCE(NULLIF(Day21PickTime, ''), t.Day21PickTime), t.Day21DropTime = COALESCE(NULLIF(Day21DropTime, ''), t.Day21DropTime),
            t.Day22PickTime = COALESCE(NULLIF(Day22PickTime, ''), t.Day22PickTime), t.Day22DropTime = COALESCE(NULLIF(Day22DropTime, ''), t.Day22DropTime),
            t.Day23PickTime = COALESCE(NULLIF(Day23PickTime, ''), t.Day23PickTime), t.Day23DropTime = COALESCE(NULLIF(Day23DropTime, ''), t.Day23DropTime),
            t.Day24PickTime = COALESCE(NULLIF(Day24PickTime, ''), t.Day24PickTime), t.Day24DropTime = COALESCE(NULLIF(Day24DropTime, ''), t.Day24DropTime),
            t.Day25PickTime = COALESCE(NULLIF(Day25PickTime, ''), t.Day25PickTime), t.Day25DropTime = COALESCE(NULLIF(Day25DropTime, ''), t.Day25DropTime),
            t.Day26PickTime = COALESCE(NULLIF(Day26PickTime, ''), t.Day26PickTime), t.Day26DropTime = COALESCE(NULLIF(Day26DropTime, ''), t.Day26DropTime),
            t.Day27PickTime = COALESCE(NULLIF(Day27PickTime, ''), t.Day27PickTime), t.Day27DropTime = COALESCE(NULLIF(Day27DropTime, ''), t.Day27DropTime),
            t.Day28PickTime = COALESCE(NULLIF(Day28PickTime, ''), t.Day28PickTime), t.Day28DropTime = COALESCE(NULLIF(Day28DropTime, ''), t.Day28DropTime),
            t.Day29PickTime = COALESCE(NULLIF(Day29PickTime, ''), t.Day29PickTime), t.Day29DropTime = COALESCE(NULLIF(Day29DropTime, ''), t.Day29DropTime),
            t.Day30PickTime = COALESCE(NULLIF(Day30PickTime, ''), t.Day30PickTime), t.Day30DropTime = COALESCE(NULLIF(Day30DropTime, ''), t.Day30DropTime),
            t.Day31PickTime = COALESCE(NULLIF(Day31PickTime, ''), t.Day31PickTime), t.Day31DropTime = COALESCE(NULLIF(Day31DropTime, ''), t.Day31DropTime)
            WHERE t.FY = FY AND t.AdmissionID = AdmissionID AND t.MonthID = MonthID AND t.RouteID = RouteID;
            UPDATE tblTransportAttendance t
            SET t.Present = IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0),
                t.Absent = IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0),
                t.Percentage = IF((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0)) = 0, 0,
                                  ROUND((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) * 100 / ((IF(t.`1` = 'P', 1, 0) + IF(t.`2` = 'P', 1, 0) + IF(t.`3` = 'P', 1, 0) + IF(t.`4` = 'P', 1, 0) + IF(t.`5` = 'P', 1, 0) + IF(t.`6` = 'P', 1, 0) + IF(t.`7` = 'P', 1, 0) + IF(t.`8` = 'P', 1, 0) + IF(t.`9` = 'P', 1, 0) + IF(t.`10` = 'P', 1, 0) + IF(t.`11` = 'P', 1, 0) + IF(t.`12` = 'P', 1, 0) + IF(t.`13` = 'P', 1, 0) + IF(t.`14` = 'P', 1, 0) + IF(t.`15` = 'P', 1, 0) + IF(t.`16` = 'P', 1, 0) + IF(t.`17` = 'P', 1, 0) + IF(t.`18` = 'P', 1, 0) + IF(t.`19` = 'P', 1, 0) + IF(t.`20` = 'P', 1, 0) + IF(t.`21` = 'P', 1, 0) + IF(t.`22` = 'P', 1, 0) + IF(t.`23` = 'P', 1, 0) + IF(t.`24` = 'P', 1, 0) + IF(t.`25` = 'P', 1, 0) + IF(t.`26` = 'P', 1, 0) + IF(t.`27` = 'P', 1, 0) + IF(t.`28` = 'P', 1, 0) + IF(t.`29` = 'P', 1, 0) + IF(t.`30` = 'P', 1, 0) + IF(t.`31` = 'P', 1, 0)) + (IF(t.`1` = 'A', 1, 0) + IF(t.`2` = 'A', 1, 0) + IF(t.`3` = 'A', 1, 0) + IF(t.`4` = 'A', 1, 0) + IF(t.`5` = 'A', 1, 0) + IF(t.`6` = 'A', 1, 0) + IF(t.`7` = 'A', 1, 0) + IF(t.`8` = 'A', 1, 0) + IF(t.`9` = 'A', 1, 0) + IF(t.`10` = 'A', 1, 0) + IF(t.`11` = 'A', 1, 0) + IF(t.`12` = 'A', 1, 0) + IF(t.`13` = 'A', 1, 0) + IF(t.`14` = 'A', 1, 0) + IF(t.`15` = 'A', 1, 0) + IF(t.`16` = 'A', 1, 0) + IF(t.`17` = 'A', 1, 0) + IF(t.`18` = 'A', 1, 0) + IF(t.`19` = 'A', 1, 0) + IF(t.`20` = 'A', 1, 0) + IF(t.`21` = 'A', 1, 0) + IF(t.`22` = 'A', 1, 0) + IF(t.`23` = 'A', 1, 0) + IF(t.`24` = 'A', 1, 0) + IF(t.`25` = 'A', 1, 0) + IF(t.`26` = 'A', 1, 0) + IF(t.`27` = 'A', 1, 0) + IF(t.`28` = 'A', 1, 0) + IF(t.`29` = 'A', 1, 0) + IF(t.`30` = 'A', 1, 0) + IF(t.`31` = 'A', 1, 0))), 2))
            WHERE t.FY = FY AND t.AdmissionID = AdmissionID AND t.MonthID = MonthID AND t.RouteID = RouteID;
        END IF;
    END IF;
END //
DELIMITER ;
