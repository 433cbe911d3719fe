DROP PROCEDURE IF EXISTS USP_tblEmpLeave;
DELIMITER //
-- Staff leave requests (tblEmpLeave) and leave allocations (mstLeaveAllocation), chosen by Identity. Leave types are
-- the masters 'LeaveType', departments the masters 'Department'; dates come and go as dd/MM/yyyy (yyyy-MM-dd taken).
-- A request counts against an allocation unless it was rejected.
--   GridBind        (FY, BranchID, Search = part of a code, name or leave type, Orderby 'From' (newest first) /
--                   'Code' / 'Name', PageNumber) the year's requests of the branch's staff: ID, EmpID, EmpCode,
--                   EmpFullName, LeaveType, FromDate, ToDate, LeaveDays, HalfDay, LeaveReason, Status ('Pending',
--                   'Approved', 'Rejected'), HrRemarks, count (all matching rows); a page of 10
--   TotalLeaveDay   (FromDate, ToDate, HalfDay 'FD' / 'FH' / 'HD') table 0: the days from FromDate to ToDate: LeaveDate,
--                   DayName, Counted (1, Sundays 0); table 1: TotalFullDay, the days counted (less half a day for a
--                   half-day leave)
--   Insert          (FY, EmpID, LeaveID, FromDate, ToDate, LeaveDays, HalfDay 'FD' / 'FH' / 'SH', LeaveReason) adds
--                   the request unless no employee or leave type is chosen, a date is not one, ToDate is before
--                   FromDate or the employee has a request on one of those days (then nothing is saved); LeaveDays
--                   empty: the days counted as TotalLeaveDay does
--   Update          (ID, LeaveID, FromDate, ToDate, LeaveDays, HalfDay, LeaveReason) changes a pending request (with the
--                   same rules); HalfDay 'FD' / 'FH' / 'SH' is kept when it is one day, else 'FD'
--   GetData         (ID) the request: ID, EmpID, LeaveID, FromDate, ToDate, LeaveDays, HalfDay, LeaveReason,
--                   HrApprove ('0' while pending), HrRemarks
--   Delete          (ID) removes the request unless it was approved
--   UpdateStatus    (ID, HrApprove 'Approved' / 'Rejected', HrRemarks, UserID) decides a pending request
--   BindLeaveType   (Empid, FromDate) the leave types allocated to the employee or the department on that date:
--                   ID, FullName (the type with the days left, e.g. 'Casual Leave (4.5)')
--   BindLeave       every leave type: ID, FullName
--   GridBindMstLeave    (DeptID; 0: all, PageNumber) the department allocations: ID, LeaveTypeID, LeaveType, DeptID,
--                   Department, FromDate, ToDate, Days, count; a page of 10
--   GridBindMstLeaveEmp (EmpID; 0: all, PageNumber) the employee allocations: ID, LeaveTypeID, LeaveType, EmpID,
--                   EmpCode, EmpFullName, FromDate, ToDate, Days, count; a page of 10
--   InsertLeaveDetails  (LeaveID, FromDate, ToDate, DeptID, Empid (one of them, the other '0'), Days, Userid) adds
--                   the allocation unless no leave type or no department / employee is chosen, a date is not one,
--                   ToDate is before FromDate, Days is not above 0 or the same type is allocated to the same
--                   department / employee for days of that period already (then nothing is saved)
--   UpdateLeaveDetails  (ID and the same; without LeaveID the type stays) changes the allocation, with the same rules
--   GetLeaveData    (ID) the allocation: ID, LeaveTypeID, DeptID, Empid, FromDate, ToDate, Days
--   DeleteLeave     (ID) removes the allocation
CREATE PROCEDURE USP_tblEmpLeave(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN EmpID VARCHAR(20),
    IN LeaveID VARCHAR(20),
    IN FromDate VARCHAR(30),
    IN ToDate VARCHAR(30),
    IN LeaveDays VARCHAR(20),
    IN HalfDay VARCHAR(10),
    IN LeaveReason VARCHAR(500),
    IN HrApprove VARCHAR(20),
    IN HrRemarks VARCHAR(500),
    IN UserID VARCHAR(20),
    IN PageNumber INT,
    IN BranchID VARCHAR(20),
    IN Search VARCHAR(200),
    IN Orderby VARCHAR(20),
    IN DeptID VARCHAR(20),
    IN Days VARCHAR(20)
)
BEGIN
    DECLARE vFrom DATE;
    DECLARE vTo DATE;
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vDays DECIMAL(6,1);
    SET vFrom = COALESCE(STR_TO_DATE(NULLIF(TRIM(FromDate), ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(TRIM(FromDate), ''), '%Y-%m-%d'));
    SET vTo = COALESCE(STR_TO_DATE(NULLIF(TRIM(ToDate), ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(TRIM(ToDate), ''), '%Y-%m-%d'));
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity IN ('TotalLeaveDay', 'Insert', 'Update') THEN
        -- The days counted from vFrom to vTo: the days that are not Sundays, less half a day for a half-day leave.
        SET vDays = (SELECT COUNT(*)
                     FROM seq_0_to_3660 s
                     WHERE vFrom + INTERVAL s.seq DAY <= vTo AND DAYOFWEEK(vFrom + INTERVAL s.seq DAY) <> 1);
        IF COALESCE(HalfDay, 'FD') IN ('FH', 'HD', 'SH') AND vDays > 0 THEN
            SET vDays = vDays - 0.5;
        END IF;
    END IF;

    IF Identity = 'GridBind' THEN
        SELECT l.ID, l.EmpID, e.EmpCode, e.EmpFullName, lt.FullName AS LeaveType,
               DATE_FORMAT(l.FromDate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(l.ToDate, '%d/%m/%Y') AS ToDate,
               l.LeaveDays, l.HalfDay, l.LeaveReason, COALESCE(l.HrApprove, 'Pending') AS Status, l.HrRemarks,
               COUNT(*) OVER () AS `count`
        FROM tblEmpLeave l
        JOIN mstEmployee e ON e.ID = l.EmpID
        LEFT JOIN mstMasters lt ON lt.ID = l.LeaveID
        WHERE (NULLIF(FY, '') IS NULL OR l.FY = FY)
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID)
          AND (NULLIF(Search, '') IS NULL OR e.EmpFullName LIKE CONCAT('%', Search, '%')
               OR e.EmpCode LIKE CONCAT('%', Search, '%') OR lt.FullName LIKE CONCAT('%', Search, '%'))
        ORDER BY CASE WHEN Orderby = 'Code' THEN e.EmpCode WHEN Orderby = 'Name' THEN e.EmpFullName END,
                 CASE WHEN COALESCE(Orderby, 'From') NOT IN ('Code', 'Name') THEN l.FromDate END DESC, l.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'TotalLeaveDay' THEN
        SELECT DATE_FORMAT(vFrom + INTERVAL s.seq DAY, '%d/%m/%Y') AS LeaveDate,
               DAYNAME(vFrom + INTERVAL s.seq DAY) AS DayName,
               CASE WHEN DAYOFWEEK(vFrom + INTERVAL s.seq DAY) = 1 THEN 0 ELSE 1 END AS Counted
        FROM seq_0_to_3660 s
        WHERE vFrom + INTERVAL s.seq DAY <= vTo
        ORDER BY s.seq;
        SELECT COALESCE(vDays, 0) AS TotalFullDay;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblEmpLeave (FY, EmpID, LeaveID, FromDate, ToDate, LeaveDays, HalfDay, LeaveReason)
        SELECT FY, EmpID, LeaveID, vFrom, vTo, COALESCE(NULLIF(TRIM(LeaveDays), ''), vDays),
               CASE WHEN HalfDay IN ('FH', 'SH') AND vFrom = vTo THEN HalfDay ELSE 'FD' END, LeaveReason
        FROM DUAL
        WHERE vFrom IS NOT NULL AND vTo IS NOT NULL AND vTo >= vFrom
          AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = LeaveID AND m.TableName = 'LeaveType')
          AND NOT EXISTS (SELECT 1 FROM tblEmpLeave o
                          WHERE o.EmpID = EmpID AND COALESCE(o.HrApprove, '') <> 'Rejected'
                            AND o.FromDate <= vTo AND o.ToDate >= vFrom);

    ELSEIF Identity = 'Update' THEN
        UPDATE tblEmpLeave l
        SET l.LeaveID = LeaveID, l.FromDate = vFrom, l.ToDate = vTo,
            l.LeaveDays = COALESCE(NULLIF(TRIM(LeaveDays), ''), vDays),
            l.HalfDay = CASE WHEN vFrom <> vTo THEN 'FD' WHEN HalfDay IN ('FD', 'FH', 'SH') THEN HalfDay ELSE l.HalfDay END,
            l.LeaveReason = LeaveReason
        WHERE l.ID = ID AND l.HrApprove IS NULL
          AND vFrom IS NOT NULL AND vTo IS NOT NULL AND vTo >= vFrom
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = LeaveID AND m.TableName = 'LeaveType')
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM tblEmpLeave) o
                          WHERE o.ID <> l.ID AND o.EmpID = l.EmpID AND COALESCE(o.HrApprove, '') <> 'Rejected'
                            AND o.FromDate <= vTo AND o.ToDate >= vFrom);

    ELSEIF Identity = 'GetData' THEN
        SELECT l.ID, l.EmpID, l.LeaveID, DATE_FORMAT(l.FromDate, '%d/%m/%Y') AS FromDate,
               DATE_FORMAT(l.ToDate, '%d/%m/%Y') AS ToDate, l.LeaveDays, l.HalfDay, l.LeaveReason,
               COALESCE(l.HrApprove, '0') AS HrApprove, l.HrRemarks
        FROM tblEmpLeave l
        WHERE l.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE l FROM tblEmpLeave l
        WHERE l.ID = ID AND COALESCE(l.HrApprove, '') <> 'Approved';

    ELSEIF Identity = 'UpdateStatus' THEN
        UPDATE tblEmpLeave l
        SET l.HrApprove = HrApprove, l.HrRemarks = HrRemarks, l.ApprovedBy = NULLIF(UserID, ''), l.ApprovedOn = NOW()
        WHERE l.ID = ID AND l.HrApprove IS NULL AND HrApprove IN ('Approved', 'Rejected');

    ELSEIF Identity = 'BindLeaveType' THEN
        SELECT m.ID,
               CONCAT(m.FullName, ' (',
                      TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(
                          SUM(a.Days) - COALESCE((SELECT SUM(o.LeaveDays) FROM tblEmpLeave o
                                                  WHERE o.EmpID = e.ID AND o.LeaveID = m.ID
                                                    AND COALESCE(o.HrApprove, '') <> 'Rejected'
                                                    AND o.FromDate <= MAX(a.ToDate) AND o.ToDate >= MIN(a.FromDate)), 0)
                          AS CHAR))), ')') AS FullName
        FROM mstEmployee e
        JOIN mstLeaveAllocation a ON (a.EmpID = e.ID OR (a.EmpID = 0 AND a.DeptID <> 0 AND a.DeptID = e.DepartmentID))
        JOIN mstMasters m ON m.ID = a.LeaveTypeID
        WHERE e.ID = EmpID AND vFrom BETWEEN a.FromDate AND a.ToDate
        GROUP BY m.ID, m.FullName, e.ID
        ORDER BY m.FullName;

    ELSEIF Identity = 'BindLeave' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'LeaveType'
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'GridBindMstLeave' THEN
        SELECT a.ID, a.LeaveTypeID, lt.FullName AS LeaveType, a.DeptID, d.FullName AS Department,
               DATE_FORMAT(a.FromDate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(a.ToDate, '%d/%m/%Y') AS ToDate, a.Days,
               COUNT(*) OVER () AS `count`
        FROM mstLeaveAllocation a
        LEFT JOIN mstMasters lt ON lt.ID = a.LeaveTypeID
        LEFT JOIN mstMasters d ON d.ID = a.DeptID
        WHERE a.EmpID = 0 AND (COALESCE(NULLIF(DeptID, ''), '0') = '0' OR a.DeptID = DeptID)
        ORDER BY d.FullName, lt.FullName, a.FromDate
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GridBindMstLeaveEmp' THEN
        SELECT a.ID, a.LeaveTypeID, lt.FullName AS LeaveType, a.EmpID, e.EmpCode, e.EmpFullName,
               DATE_FORMAT(a.FromDate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(a.ToDate, '%d/%m/%Y') AS ToDate, a.Days,
               COUNT(*) OVER () AS `count`
        FROM mstLeaveAllocation a
        JOIN mstEmployee e ON e.ID = a.EmpID
        LEFT JOIN mstMasters lt ON lt.ID = a.LeaveTypeID
        WHERE a.EmpID <> 0 AND (COALESCE(NULLIF(EmpID, ''), '0') = '0' OR a.EmpID = EmpID)
        ORDER BY e.EmpFullName, lt.FullName, a.FromDate
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'InsertLeaveDetails' THEN
        INSERT INTO mstLeaveAllocation (LeaveTypeID, DeptID, EmpID, FromDate, ToDate, Days, UserID)
        SELECT LeaveID, COALESCE(NULLIF(DeptID, ''), 0), COALESCE(NULLIF(EmpID, ''), 0), vFrom, vTo, CAST(Days AS DECIMAL(6,1)), NULLIF(UserID, '')
        FROM DUAL
        WHERE vFrom IS NOT NULL AND vTo IS NOT NULL AND vTo >= vFrom
          AND CAST(COALESCE(NULLIF(TRIM(Days), ''), '0') AS DECIMAL(6,1)) > 0
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = LeaveID AND m.TableName = 'LeaveType')
          AND ((COALESCE(NULLIF(EmpID, ''), '0') = '0'
                AND EXISTS (SELECT 1 FROM mstMasters d WHERE d.ID = DeptID AND d.TableName = 'Department'))
               OR (COALESCE(NULLIF(DeptID, ''), '0') = '0'
                   AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)))
          AND NOT EXISTS (SELECT 1 FROM mstLeaveAllocation o
                          WHERE o.LeaveTypeID = LeaveID AND o.DeptID = COALESCE(NULLIF(DeptID, ''), 0)
                            AND o.EmpID = COALESCE(NULLIF(EmpID, ''), 0) AND o.FromDate <= vTo AND o.ToDate >= vFrom);

    ELSEIF Identity = 'UpdateLeaveDetails' THEN
        UPDATE mstLeaveAllocation a
        SET a.LeaveTypeID = COALESCE(NULLIF(LeaveID, ''), a.LeaveTypeID), a.DeptID = COALESCE(NULLIF(DeptID, ''), 0), a.EmpID = COALESCE(NULLIF(EmpID, ''), 0),
            a.FromDate = vFrom, a.ToDate = vTo, a.Days = CAST(Days AS DECIMAL(6,1)), a.UserID = NULLIF(UserID, '')
        WHERE a.ID = ID
          AND vFrom IS NOT NULL AND vTo IS NOT NULL AND vTo >= vFrom
          AND CAST(COALESCE(NULLIF(TRIM(Days), ''), '0') AS DECIMAL(6,1)) > 0
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = COALESCE(NULLIF(LeaveID, ''), a.LeaveTypeID) AND m.TableName = 'LeaveType')
          AND ((COALESCE(NULLIF(EmpID, ''), '0') = '0'
                AND EXISTS (SELECT 1 FROM mstMasters d WHERE d.ID = DeptID AND d.TableName = 'Department'))
               OR (COALESCE(NULLIF(DeptID, ''), '0') = '0'
                   AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)))
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstLeaveAllocation) o
                          WHERE o.ID <> a.ID AND o.LeaveTypeID = COALESCE(NULLIF(LeaveID, ''), a.LeaveTypeID) AND o.DeptID = COALESCE(NULLIF(DeptID, ''), 0)
                            AND o.EmpID = COALESCE(NULLIF(EmpID, ''), 0) AND o.FromDate <= vTo AND o.ToDate >= vFrom);

    ELSEIF Identity = 'GetLeaveData' THEN
        SELECT a.ID, a.LeaveTypeID, a.DeptID, a.EmpID AS Empid, DATE_FORMAT(a.FromDate, '%d/%m/%Y') AS FromDate,
               DATE_FORMAT(a.ToDate, '%d/%m/%Y') AS ToDate, a.Days
        FROM mstLeaveAllocation a
        WHERE a.ID = ID;

    ELSEIF Identity = 'DeleteLeave' THEN
        DELETE a FROM mstLeaveAllocation a WHERE a.ID = ID;
    END IF;
END //
DELIMITER ;
