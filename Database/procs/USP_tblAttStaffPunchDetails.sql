DROP PROCEDURE IF EXISTS USP_tblAttStaffPunchDetails;
DELIMITER //
-- Staff punches (tblAttStaffPunchDetails) and the monthly attendance made from them (tblAttStaffMonthly), chosen
-- by Identity. A month AttMonthID (1-12) of the financial year FY ('2025-2026') is in its first year from April
-- to December and in its second from January to March; its working days are the days that are neither Sundays
-- nor the year's holidays of the branch (mstAttHoliday).
--   BindMonth        the twelve months from April: ID (1-12), MonthName
--   GridBindMonthAtt (BranchID, AttMonthID, FY) the branch's staff with a column per day of the month, "1".."31"
--                    ('P' punched, 'A' absent, 'S' Sunday, 'H' holiday, empty for days to come): EmpID, EmpCode,
--                    EmployeeName, the days, WorkingDays, PresentDays, AbsentDays, Generated (when the month was
--                    last generated for the employee, dd/MM/yyyy HH:mm, or empty)
--   Generate         (EmpID, AttMonthID, FY) works out the employee's working, present and absent days of the
--                    month from the punches and keeps them (replacing what was generated before)
CREATE PROCEDURE USP_tblAttStaffPunchDetails(
    IN Identity VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN EmpID VARCHAR(20),
    IN DeptId VARCHAR(20),
    IN PunchType VARCHAR(10),
    IN OrderBy VARCHAR(20),
    IN AttendanceDate VARCHAR(20),
    IN PunchIn VARCHAR(20),
    IN PunchOut VARCHAR(20),
    IN ShiftID VARCHAR(20),
    IN AttMonthID VARCHAR(20),
    IN FY VARCHAR(20),
    IN UserID VARCHAR(20)
)
BEGIN
    DECLARE vStart DATE;
    DECLARE vBranch INT;
    DECLARE vWorking INT DEFAULT 0;
    DECLARE vPresent INT DEFAULT 0;
    DECLARE vAbsent INT DEFAULT 0;

    IF Identity = 'BindMonth' THEN
        SELECT m.ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.ID - 1) MONTH, '%M') AS MonthName
        FROM (SELECT 4 AS ID UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8
              UNION ALL SELECT 9 UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12 UNION ALL SELECT 1
              UNION ALL SELECT 2 UNION ALL SELECT 3) m
        ORDER BY (m.ID + 8) % 12;

    ELSEIF Identity IN ('GridBindMonthAtt', 'Generate') THEN
        SET vStart = MAKEDATE(CAST(LEFT(FY, 4) AS INT) + CASE WHEN CAST(AttMonthID AS INT) < 4 THEN 1 ELSE 0 END, 1)
                     + INTERVAL (CAST(AttMonthID AS INT) - 1) MONTH;
        IF Identity = 'Generate' THEN
            SELECT e.BranchID INTO vBranch FROM mstEmployee e WHERE e.ID = EmpID;
        ELSE
            SET vBranch = BranchID;
        END IF;

        -- The month's days: n, dt and Kind ('W' working day, 'S' Sunday, 'H' holiday).
        DROP TEMPORARY TABLE IF EXISTS tmpAttDays;
        CREATE TEMPORARY TABLE tmpAttDays (n INT NOT NULL PRIMARY KEY, dt DATE NOT NULL, Kind CHAR(1) NOT NULL);
        INSERT INTO tmpAttDays (n, dt, Kind)
        WITH RECURSIVE days (n) AS (SELECT 1 UNION ALL SELECT days.n + 1 FROM days WHERE days.n < 31)
        SELECT days.n, vStart + INTERVAL (days.n - 1) DAY,
               CASE WHEN DAYOFWEEK(vStart + INTERVAL (days.n - 1) DAY) = 1 THEN 'S'
                    WHEN EXISTS (SELECT 1 FROM mstAttHoliday h
                                 WHERE h.FY = FY AND (h.BranchID IS NULL OR h.BranchID = vBranch)
                                   AND vStart + INTERVAL (days.n - 1) DAY BETWEEN h.FromDate AND h.ToDate) THEN 'H'
                    ELSE 'W' END
        FROM days
        WHERE vStart IS NOT NULL AND days.n <= DAY(LAST_DAY(vStart));

        IF Identity = 'GridBindMonthAtt' THEN
            SELECT e.ID AS EmpID, e.EmpCode, e.EmpFullName AS EmployeeName,
               MAX(CASE WHEN d.n = 1 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "1",
               MAX(CASE WHEN d.n = 2 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "2",
               MAX(CASE WHEN d.n = 3 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "3",
               MAX(CASE WHEN d.n = 4 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "4",
               MAX(CASE WHEN d.n = 5 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "5",
               MAX(CASE WHEN d.n = 6 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "6",
               MAX(CASE WHEN d.n = 7 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "7",
               MAX(CASE WHEN d.n = 8 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "8",
               MAX(CASE WHEN d.n = 9 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "9",
               MAX(CASE WHEN d.n = 10 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "10",
               MAX(CASE WHEN d.n = 11 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "11",
               MAX(CASE WHEN d.n = 12 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "12",
               MAX(CASE WHEN d.n = 13 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "13",
               MAX(CASE WHEN d.n = 14 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "14",
               MAX(CASE WHEN d.n = 15 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "15",
               MAX(CASE WHEN d.n = 16 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "16",
               MAX(CASE WHEN d.n = 17 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "17",
               MAX(CASE WHEN d.n = 18 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "18",
               MAX(CASE WHEN d.n = 19 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "19",
               MAX(CASE WHEN d.n = 20 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "20",
               MAX(CASE WHEN d.n = 21 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "21",
               MAX(CASE WHEN d.n = 22 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "22",
               MAX(CASE WHEN d.n = 23 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "23",
               MAX(CASE WHEN d.n = 24 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "24",
               MAX(CASE WHEN d.n = 25 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "25",
               MAX(CASE WHEN d.n = 26 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "26",
               MAX(CASE WHEN d.n = 27 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "27",
               MAX(CASE WHEN d.n = 28 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "28",
               MAX(CASE WHEN d.n = 29 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "29",
               MAX(CASE WHEN d.n = 30 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "30",
               MAX(CASE WHEN d.n = 31 THEN CASE WHEN p.ID IS NOT NULL THEN 'P' WHEN d.Kind = 'W' AND d.dt > CURDATE() THEN '' WHEN d.Kind = 'W' THEN 'A' ELSE d.Kind END END) AS "31",
                   SUM(d.Kind = 'W') AS WorkingDays,
                   SUM(p.ID IS NOT NULL) AS PresentDays,
                   SUM(p.ID IS NULL AND d.Kind = 'W' AND d.dt <= CURDATE()) AS AbsentDays,
                   COALESCE(DATE_FORMAT(MAX(m.GeneratedOn), '%d/%m/%Y %H:%i'), '') AS Generated
            FROM mstEmployee e
            CROSS JOIN tmpAttDays d
            LEFT JOIN tblAttStaffPunchDetails p ON p.EmpID = e.ID AND p.AttendanceDate = d.dt
                 AND (p.PunchIn IS NOT NULL OR p.PunchOut IS NOT NULL)
            LEFT JOIN tblAttStaffMonthly m ON m.EmpID = e.ID AND m.AttMonthID = AttMonthID AND m.FY = FY
            WHERE e.BranchID = vBranch
            GROUP BY e.ID, e.EmpCode, e.EmpFullName
            ORDER BY e.EmpFullName, e.ID;
            DROP TEMPORARY TABLE IF EXISTS tmpAttDays;
        ELSE
            SELECT COALESCE(SUM(d.Kind = 'W'), 0),
                   COALESCE(SUM(p.ID IS NOT NULL), 0),
                   COALESCE(SUM(p.ID IS NULL AND d.Kind = 'W' AND d.dt <= CURDATE()), 0)
            INTO vWorking, vPresent, vAbsent
            FROM tmpAttDays d
            LEFT JOIN tblAttStaffPunchDetails p ON p.EmpID = EmpID AND p.AttendanceDate = d.dt
                 AND (p.PunchIn IS NOT NULL OR p.PunchOut IS NOT NULL);
            DROP TEMPORARY TABLE IF EXISTS tmpAttDays;
            DELETE m FROM tblAttStaffMonthly m WHERE m.EmpID = EmpID AND m.AttMonthID = AttMonthID AND m.FY = FY;
            INSERT INTO tblAttStaffMonthly (EmpID, AttMonthID, FY, WorkingDays, PresentDays, AbsentDays)
            SELECT EmpID, AttMonthID, FY, vWorking, vPresent, vAbsent
            FROM DUAL
            WHERE vStart IS NOT NULL AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID);
        END IF;
    ELSEIF Identity IN ('GridBindAttPunchDetails', 'GridBindAttEmpID', 'Insert', 'Delete') THEN
        -- Daily punches by hand (Exam/StaffPunchDetails; AttendanceDate dd/MM/yyyy, times HH:mm):
        --   GridBindAttPunchDetails (BranchID, DeptId ('0': all), AttendanceDate, PunchType 'All', 'BM' (a machine
        --       punch), 'M' (a punch by hand), 'MA' (a punch missing), OrderBy 'Code' / 'Name') the branch's current
        --       staff with the day's punches: EmpID, EmpCode, EmpName, PunchIn, PunchOut, InSource, OutSource
        --       (EmpID is not used: the date-wise list shows every employee)
        --   GridBindAttEmpID (BranchID, EmpID, AttendanceDate) the employee's days of that date's month: AttendanceDate,
        --       DayName, PunchIn, PunchOut, InSource, OutSource, ShiftID (the day's shift, else the employee's)
        --   Insert (EmpID, AttendanceDate, PunchIn, PunchOut[, ShiftID]) keeps the day's times (a time that changes
        --       becomes 'M', by hand); nothing is saved when neither time is sent
        --   Delete (EmpID, AttendanceDate) removes the day's punches
        BEGIN
            DECLARE vDate DATE DEFAULT STR_TO_DATE(NULLIF(TRIM(AttendanceDate), ''), '%d/%m/%Y');
            DECLARE vIn TIME DEFAULT CAST(NULLIF(TRIM(PunchIn), '') AS TIME);
            DECLARE vOut TIME DEFAULT CAST(NULLIF(TRIM(PunchOut), '') AS TIME);

            IF Identity = 'GridBindAttPunchDetails' THEN
                SELECT e.ID AS EmpID, e.EmpCode, e.EmpFullName AS EmpName, TIME_FORMAT(p.PunchIn, '%H:%i') AS PunchIn,
                       TIME_FORMAT(p.PunchOut, '%H:%i') AS PunchOut, COALESCE(p.InSource, '') AS InSource,
                       COALESCE(p.OutSource, '') AS OutSource
                FROM mstEmployee e
                LEFT JOIN tblAttStaffPunchDetails p ON p.EmpID = e.ID AND p.AttendanceDate = vDate
                WHERE e.BranchID = BranchID AND e.DateLeaving IS NULL AND vDate IS NOT NULL
                  AND (COALESCE(NULLIF(DeptId, ''), '0') = '0' OR e.DepartmentID = DeptId)
                  AND (COALESCE(PunchType, 'All') = 'All'
                       OR (PunchType = 'BM' AND (p.InSource = 'B' OR p.OutSource = 'B'))
                       OR (PunchType = 'M' AND (p.InSource = 'M' OR p.OutSource = 'M'))
                       OR (PunchType = 'MA' AND (p.PunchIn IS NULL OR p.PunchOut IS NULL)))
                ORDER BY CASE WHEN OrderBy = 'Code' THEN LPAD(e.EmpCode, 50, '0') ELSE e.EmpFullName END, e.ID;

            ELSEIF Identity = 'GridBindAttEmpID' THEN
                SELECT DATE_FORMAT(d.dt, '%d/%m/%Y') AS AttendanceDate, DAYNAME(d.dt) AS DayName,
                       TIME_FORMAT(p.PunchIn, '%H:%i') AS PunchIn, TIME_FORMAT(p.PunchOut, '%H:%i') AS PunchOut,
                       COALESCE(p.InSource, '') AS InSource, COALESCE(p.OutSource, '') AS OutSource,
                       COALESCE(p.ShiftID, e.ShiftID, 0) AS ShiftID
                FROM mstEmployee e
                JOIN (WITH RECURSIVE days (dt) AS (SELECT vDate - INTERVAL (DAY(vDate) - 1) DAY
                                                   UNION ALL SELECT days.dt + INTERVAL 1 DAY FROM days
                                                   WHERE days.dt < LAST_DAY(vDate))
                      SELECT days.dt FROM days) d
                LEFT JOIN tblAttStaffPunchDetails p ON p.EmpID = e.ID AND p.AttendanceDate = d.dt
                WHERE e.ID = EmpID AND e.BranchID = BranchID AND vDate IS NOT NULL
                ORDER BY d.dt;

            ELSEIF Identity = 'Insert' THEN
                IF vDate IS NOT NULL AND (vIn IS NOT NULL OR vOut IS NOT NULL)
                   AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID) THEN
                    IF EXISTS (SELECT 1 FROM tblAttStaffPunchDetails p WHERE p.EmpID = EmpID AND p.AttendanceDate = vDate) THEN
                        UPDATE tblAttStaffPunchDetails p
                        SET p.InSource = IF(p.PunchIn <=> vIn, p.InSource, IF(vIn IS NULL, NULL, 'M')),
                            p.OutSource = IF(p.PunchOut <=> vOut, p.OutSource, IF(vOut IS NULL, NULL, 'M')),
                            p.PunchIn = vIn, p.PunchOut = vOut,
                            p.ShiftID = COALESCE(NULLIF(NULLIF(ShiftID, ''), '0'), p.ShiftID)
                        WHERE p.EmpID = EmpID AND p.AttendanceDate = vDate;
                    ELSE
                        INSERT INTO tblAttStaffPunchDetails (EmpID, AttendanceDate, PunchIn, PunchOut, InSource, OutSource, ShiftID)
                        VALUES (EmpID, vDate, vIn, vOut, IF(vIn IS NULL, NULL, 'M'), IF(vOut IS NULL, NULL, 'M'),
                                NULLIF(NULLIF(ShiftID, ''), '0'));
                    END IF;
                END IF;

            ELSE
                DELETE p FROM tblAttStaffPunchDetails p
                WHERE p.EmpID = EmpID AND p.AttendanceDate = vDate;
            END IF;
        END;
    END IF;
END //
DELIMITER ;
