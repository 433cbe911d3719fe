DROP PROCEDURE IF EXISTS USP_MarkAttendance;
DELIMITER //
-- Staff attendance of a month as the salary takes it (tblMarkAttendance) and the month's salaries (tblSalary),
-- chosen by Identity. AttMonth / Month / PayMonth is the calendar month (1-12), FY the year text ('2025-2026').
--   GridBind   (Month, Year, FY, BranchID) the branch's staff with their month worked out: the month's days, Sundays,
--              weekly offs (none besides Sunday), holidays (mstAttHoliday of the year and branch), working days; from
--              the punches (tblAttStaffPunchDetails) and the shift timings (mstAttShiftTimings): the late days (in after
--              InTime + GraceTime), the days cut for them (LateCutSalary1 days for every LateCountAbsent1 late days, or
--              the second rule once LateCountAbsent2 is reached), the days come on a Sunday or holiday, half a day
--              short for a day worked less than FDelseHDduration hours; from the approved leave requests (tblEmpLeave)
--              the leave days and half days; AbsentAL the working days neither worked nor on leave, Absent = AbsentAL +
--              LateAb, PaidHoliday 0, Present = WorkingDays - Absent + PaidHoliday, PaidDays = MonthDays - Absent +
--              PaidHoliday. Columns: ID (empty), EmpID, EmpCode, EmpFullName, MonthDays, Sunday, WeekOff, HoliDay,
--              WorkingDays, Present, Absent, PaidHoliday, LateCount, LateAb, AbsentAL, Leaves, HalfDay, WeekOffCome,
--              PaidDays, count
--   select     (AttMonth, FY, BranchID) the attendance kept for the month of the branch's staff: ID, EmpID
--   GetData    (AttMonth, FY, BranchID, OrderBy 'Name' / 'Code') the attendance kept: the GridBind columns with ID
--   Insert     (EmpID, AttMonth, Year, FY, MonthDays, Sunday, WeekOff, WorkingDays, Present, Absent, PaidHoliday, Late,
--              LateAb, AbsentWL, PaidDays, WeekOffCome, Leaves, HalfDay, HoliDay, UserID) keeps the employee's month
--              unless it is kept already or the employee has no pay structure (then nothing is saved)
--   Update     (ID and the same) changes a month that is not locked
--   DeleteAttendance (AttMonth, FY, BranchID) removes the month's attendance of the branch's staff that is not locked
--   LockAtt    (AttMonth, FY) locks the month's attendance (0 rows when it is locked already)
--   GetDataSalary (AttMonth, FY, BranchID, Orderby 'Name' / 'Code') the month's salaries of the branch's staff: ID,
--              EmpID, EmpCode, EmpFullName, MonthDays, WorkingDays, Present, Absent, PaidHoliday, PaidDays, Earnings,
--              Deductions, NetPay, count
--   DeleteSalary  (PayMonth, FY) removes the month's salaries that are not locked (and their pay heads)
--   LockSalary    (PayMonth, FY) locks the month's salaries (0 rows when they are locked already)
CREATE PROCEDURE USP_MarkAttendance(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN EmpID VARCHAR(20),
    IN AttMonth VARCHAR(20),
    IN Month VARCHAR(20),
    IN Year VARCHAR(20),
    IN PayMonth VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN OrderBy VARCHAR(20),
    IN MonthDays VARCHAR(20),
    IN Sunday VARCHAR(20),
    IN WeekOff VARCHAR(20),
    IN WorkingDays VARCHAR(20),
    IN Present VARCHAR(20),
    IN Absent VARCHAR(20),
    IN PaidHoliday VARCHAR(20),
    IN Late VARCHAR(20),
    IN LateAb VARCHAR(20),
    IN AbsentWL VARCHAR(20),
    IN PaidDays VARCHAR(20),
    IN WeekOffCome VARCHAR(20),
    IN Leaves VARCHAR(20),
    IN HalfDay VARCHAR(20),
    IN HoliDay VARCHAR(20),
    IN UserID VARCHAR(20)
)
BEGIN
    DECLARE vStart DATE;

    IF Identity = 'GridBind' THEN
        SET vStart = MAKEDATE(CAST(Year AS INT), 1) + INTERVAL (CAST(Month AS INT) - 1) MONTH;

        -- The month's days: dt and Kind ('W' working day, 'S' Sunday, 'H' holiday).
        DROP TEMPORARY TABLE IF EXISTS tmpMarkDays;
        CREATE TEMPORARY TABLE tmpMarkDays (dt DATE NOT NULL PRIMARY KEY, Kind CHAR(1) NOT NULL);
        INSERT INTO tmpMarkDays (dt, Kind)
        SELECT vStart + INTERVAL s.seq DAY,
               CASE WHEN DAYOFWEEK(vStart + INTERVAL s.seq DAY) = 1 THEN 'S'
                    WHEN EXISTS (SELECT 1 FROM mstAttHoliday h
                                 WHERE h.FY = FY AND (h.BranchID IS NULL OR h.BranchID = BranchID)
                                   AND vStart + INTERVAL s.seq DAY BETWEEN h.FromDate AND h.ToDate) THEN 'H'
                    ELSE 'W' END
        FROM seq_0_to_30 s
        WHERE vStart IS NOT NULL AND vStart + INTERVAL s.seq DAY <= LAST_DAY(vStart);

        -- Each employee's days: what the punch and the leave give the day.
        DROP TEMPORARY TABLE IF EXISTS tmpMarkEmpDays;
        CREATE TEMPORARY TABLE tmpMarkEmpDays AS
        SELECT e.ID AS EmpID, d.dt, d.Kind,
               CASE WHEN p.ID IS NULL THEN 0
                    WHEN t.FDelseHDduration > 0 AND p.PunchIn IS NOT NULL AND p.PunchOut IS NOT NULL
                         AND TIME_TO_SEC(TIMEDIFF(p.PunchOut, p.PunchIn)) < t.FDelseHDduration * 3600 THEN 0.5
                    ELSE 1 END AS Worked,
               CASE WHEN p.PunchIn IS NOT NULL AND t.ID IS NOT NULL
                         AND p.PunchIn > ADDTIME(t.InTime, SEC_TO_TIME(t.GraceTime * 60)) THEN 1 ELSE 0 END AS Late,
               COALESCE((SELECT MAX(CASE WHEN l.HalfDay IN ('FH', 'SH') THEN 0.5 ELSE 1 END)
                         FROM tblEmpLeave l
                         WHERE l.EmpID = e.ID AND l.HrApprove = 'Approved' AND d.dt BETWEEN l.FromDate AND l.ToDate), 0) AS OnLeave
        FROM mstEmployee e
        CROSS JOIN tmpMarkDays d
        LEFT JOIN tblAttStaffPunchDetails p ON p.EmpID = e.ID AND p.AttendanceDate = d.dt
             AND (p.PunchIn IS NOT NULL OR p.PunchOut IS NOT NULL)
        LEFT JOIN mstAttShiftTimings t ON t.ID = (SELECT t2.ID FROM mstAttShiftTimings t2
                                                 WHERE t2.BranchID = e.BranchID AND t2.DateFrom <= d.dt
                                                   AND (p.ShiftID IS NULL OR t2.ShiftID = p.ShiftID)
                                                 ORDER BY t2.DateFrom DESC, t2.ShiftID
                                                 LIMIT 1)
        WHERE e.BranchID = BranchID;

        SELECT NULL AS ID, x.EmpID, x.EmpCode, x.EmpFullName, x.MonthDays, x.Sunday, 0 AS WeekOff, x.HoliDay,
               x.WorkingDays, x.WorkingDays - (x.AbsentAL + x.LateAb) AS Present, x.AbsentAL + x.LateAb AS Absent,
               0 AS PaidHoliday, x.LateCount, x.LateAb, x.AbsentAL, x.Leaves, x.HalfDay, x.WeekOffCome,
               x.MonthDays - (x.AbsentAL + x.LateAb) AS PaidDays, COUNT(*) OVER () AS `count`
        FROM (SELECT e.ID AS EmpID, e.EmpCode, e.EmpFullName,
                     COUNT(*) AS MonthDays, SUM(d.Kind = 'S') AS Sunday, SUM(d.Kind = 'H') AS HoliDay,
                     SUM(d.Kind = 'W') AS WorkingDays, SUM(d.Kind = 'W' AND d.Late = 1) AS LateCount,
                     (SUM(d.Kind = 'W') - SUM(CASE WHEN d.Kind = 'W' THEN LEAST(1, d.Worked + d.OnLeave) ELSE 0 END)) + 0e0 AS AbsentAL,
                     SUM(CASE WHEN d.Kind = 'W' THEN d.OnLeave ELSE 0 END) + 0e0 AS Leaves,
                     SUM(d.Kind = 'W' AND d.OnLeave = 0.5) AS HalfDay,
                     SUM(d.Kind <> 'W' AND d.Worked > 0) AS WeekOffCome,
                     COALESCE((SELECT CASE WHEN t.LateCountAbsent2 > 0 AND SUM(d.Kind = 'W' AND d.Late = 1) >= t.LateCountAbsent2
                                           THEN FLOOR(SUM(d.Kind = 'W' AND d.Late = 1) / t.LateCountAbsent2) * t.LateCutSalary2
                                           WHEN t.LateCountAbsent1 > 0
                                           THEN FLOOR(SUM(d.Kind = 'W' AND d.Late = 1) / t.LateCountAbsent1) * t.LateCutSalary1
                                           ELSE 0 END
                               FROM mstAttShiftTimings t
                               WHERE t.BranchID = e.BranchID AND t.DateFrom <= LAST_DAY(vStart)
                               ORDER BY t.DateFrom DESC, t.ShiftID
                               LIMIT 1), 0) + 0e0 AS LateAb
              FROM mstEmployee e
              JOIN tmpMarkEmpDays d ON d.EmpID = e.ID
              GROUP BY e.ID, e.EmpCode, e.EmpFullName, e.BranchID) x
        ORDER BY x.EmpFullName, x.EmpID;

        DROP TEMPORARY TABLE IF EXISTS tmpMarkEmpDays;
        DROP TEMPORARY TABLE IF EXISTS tmpMarkDays;

    ELSEIF Identity = 'select' THEN
        SELECT m.ID, m.EmpID
        FROM tblMarkAttendance m
        JOIN mstEmployee e ON e.ID = m.EmpID
        WHERE m.AttMonth = AttMonth AND m.FY = FY
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID);

    ELSEIF Identity = 'GetData' THEN
        SELECT m.ID, m.EmpID, e.EmpCode, e.EmpFullName, m.MonthDays + 0e0 AS MonthDays, m.Sunday + 0e0 AS Sunday,
               m.WeekOff + 0e0 AS WeekOff, m.HoliDay + 0e0 AS HoliDay, CAST(m.WorkingDays AS INT) AS WorkingDays,
               m.Present + 0e0 AS Present, m.Absent + 0e0 AS Absent, CAST(m.PaidHoliday AS INT) AS PaidHoliday,
               m.Late + 0e0 AS LateCount, m.LateAb + 0e0 AS LateAb, m.AbsentWL + 0e0 AS AbsentAL,
               m.Leaves + 0e0 AS Leaves, m.HalfDay + 0e0 AS HalfDay, m.WeekOffCome + 0e0 AS WeekOffCome,
               m.PaidDays + 0e0 AS PaidDays, m.Locked, COUNT(*) OVER () AS `count`
        FROM tblMarkAttendance m
        JOIN mstEmployee e ON e.ID = m.EmpID
        WHERE m.AttMonth = AttMonth AND m.FY = FY
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID)
        ORDER BY CASE WHEN OrderBy = 'Code' THEN e.EmpCode ELSE e.EmpFullName END, e.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblMarkAttendance (EmpID, AttMonth, Year, FY, MonthDays, Sunday, WeekOff, HoliDay, WorkingDays, Present,
                                       Absent, PaidHoliday, Late, LateAb, AbsentWL, Leaves, HalfDay, WeekOffCome, PaidDays, UserID)
        SELECT EmpID, AttMonth, NULLIF(Year, ''), FY, COALESCE(NULLIF(MonthDays, ''), 0), COALESCE(NULLIF(Sunday, ''), 0),
               COALESCE(NULLIF(WeekOff, ''), 0), COALESCE(NULLIF(HoliDay, ''), 0), COALESCE(NULLIF(WorkingDays, ''), 0),
               COALESCE(NULLIF(Present, ''), 0), COALESCE(NULLIF(Absent, ''), 0), COALESCE(NULLIF(PaidHoliday, ''), 0),
               COALESCE(NULLIF(Late, ''), 0), COALESCE(NULLIF(LateAb, ''), 0), COALESCE(NULLIF(AbsentWL, ''), 0),
               COALESCE(NULLIF(Leaves, ''), 0), COALESCE(NULLIF(HalfDay, ''), 0), COALESCE(NULLIF(WeekOffCome, ''), 0),
               COALESCE(NULLIF(PaidDays, ''), 0), NULLIF(UserID, '')
        FROM DUAL
        WHERE NULLIF(AttMonth, '') IS NOT NULL AND NULLIF(FY, '') IS NOT NULL
          AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)
          AND EXISTS (SELECT 1 FROM mstPayStructure s WHERE s.EmpID = EmpID AND s.Active)
          AND NOT EXISTS (SELECT 1 FROM tblMarkAttendance m WHERE m.EmpID = EmpID AND m.AttMonth = AttMonth AND m.FY = FY);

    ELSEIF Identity = 'Update' THEN
        UPDATE tblMarkAttendance m
        SET m.MonthDays = COALESCE(NULLIF(MonthDays, ''), 0), m.Sunday = COALESCE(NULLIF(Sunday, ''), 0),
            m.WeekOff = COALESCE(NULLIF(WeekOff, ''), 0), m.HoliDay = COALESCE(NULLIF(HoliDay, ''), 0),
            m.WorkingDays = COALESCE(NULLIF(WorkingDays, ''), 0), m.Present = COALESCE(NULLIF(Present, ''), 0),
            m.Absent = COALESCE(NULLIF(Absent, ''), 0), m.PaidHoliday = COALESCE(NULLIF(PaidHoliday, ''), 0),
            m.Late = COALESCE(NULLIF(Late, ''), 0), m.LateAb = COALESCE(NULLIF(LateAb, ''), 0),
            m.AbsentWL = COALESCE(NULLIF(AbsentWL, ''), 0), m.Leaves = COALESCE(NULLIF(Leaves, ''), 0),
            m.HalfDay = COALESCE(NULLIF(HalfDay, ''), 0), m.WeekOffCome = COALESCE(NULLIF(WeekOffCome, ''), 0),
            m.PaidDays = COALESCE(NULLIF(PaidDays, ''), 0)
        WHERE m.ID = ID AND NOT m.Locked;

    ELSEIF Identity = 'DeleteAttendance' THEN
        DELETE m FROM tblMarkAttendance m
        JOIN mstEmployee e ON e.ID = m.EmpID
        WHERE m.AttMonth = AttMonth AND m.FY = FY AND NOT m.Locked
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID);

    ELSEIF Identity = 'LockAtt' THEN
        UPDATE tblMarkAttendance m
        SET m.Locked = TRUE
        WHERE m.AttMonth = AttMonth AND m.FY = FY AND NOT m.Locked;

    ELSEIF Identity = 'GetDataSalary' THEN
        SELECT s.ID, s.EmpID, e.EmpCode, e.EmpFullName, s.MonthDays + 0e0 AS MonthDays,
               CAST(COALESCE(m.WorkingDays, 0) AS INT) AS WorkingDays, COALESCE(m.Present, 0) + 0e0 AS Present,
               COALESCE(m.Absent, 0) + 0e0 AS Absent, CAST(COALESCE(m.PaidHoliday, 0) AS INT) AS PaidHoliday,
               s.PaidDays + 0e0 AS PaidDays, s.Earnings, s.Deductions, s.NetPay, s.Locked, COUNT(*) OVER () AS `count`
        FROM tblSalary s
        JOIN mstEmployee e ON e.ID = s.EmpID
        LEFT JOIN tblMarkAttendance m ON m.EmpID = s.EmpID AND m.AttMonth = s.PayMonth AND m.FY = s.FY
        WHERE s.PayMonth = AttMonth AND s.FY = FY
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID)
        ORDER BY CASE WHEN OrderBy = 'Code' THEN e.EmpCode ELSE e.EmpFullName END, e.ID;

    ELSEIF Identity = 'DeleteSalary' THEN
        DELETE d FROM tblSalaryDetails d
        WHERE d.PayMonth = PayMonth AND d.FY = FY
          AND EXISTS (SELECT 1 FROM tblSalary s
                      WHERE s.EmpID = d.EmpID AND s.PayMonth = d.PayMonth AND s.FY = d.FY AND NOT s.Locked);
        DELETE s FROM tblSalary s
        WHERE s.PayMonth = PayMonth AND s.FY = FY AND NOT s.Locked;

    ELSEIF Identity = 'LockSalary' THEN
        UPDATE tblSalary s
        SET s.Locked = TRUE
        WHERE s.PayMonth = PayMonth AND s.FY = FY AND NOT s.Locked;
    END IF;
END //
DELIMITER ;
