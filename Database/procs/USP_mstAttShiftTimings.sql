DROP PROCEDURE IF EXISTS USP_mstAttShiftTimings;
DELIMITER //
-- Shift timings of the branches (mstAttShiftTimings), chosen by Identity. Shifts are the masters 'Shift'; dates come
-- as dd/MM/yyyy (or yyyy-MM-dd), times as HH:mm.
--   BindShift     every shift: ID, FULLNAME
--   BindShiftNew  the shifts some branch has no timings for yet (the ones still to be timed): ID, FULLNAME
--   GridBindShift (BranchID, ShiftID; 0 or empty: all) the timings: ID, BranchID, Branch, ShiftID, Shift, DateFrom
--                 (dd/MM/yyyy), InTime, OutTime (HH:mm), GraceTime, WorkingDuration, FDelseHDduration,
--                 LateCountAbsent1, LateCutSalary1, LateCountAbsent2, LateCutSalary2
--   GetData       (ID) the timing, the same columns
--   Insert        (BranchId, ShiftID, DateFrom, InTime, OutTime and the rest) adds the timing unless the branch or
--                 shift is not one, a date or time is not one, or the shift has timings in the branch from that
--                 date already (then nothing is saved)
--   Update        (ID, DateFrom, InTime, OutTime and the rest) changes the timing (its branch and shift stay), with
--                 the same rules
--   Delete        (ID) removes the timing
CREATE PROCEDURE USP_mstAttShiftTimings(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ShiftID VARCHAR(20),
    IN DateFrom VARCHAR(30),
    IN InTime VARCHAR(20),
    IN OutTime VARCHAR(20),
    IN GraceTime VARCHAR(20),
    IN WorkingDuration VARCHAR(20),
    IN FDelseHDduration VARCHAR(20),
    IN LateCountAbsent1 VARCHAR(20),
    IN LateCountAbsent2 VARCHAR(20),
    IN LateCutSalary1 VARCHAR(20),
    IN LateCutSalary2 VARCHAR(20)
)
BEGIN
    DECLARE vDate DATE;
    DECLARE vIn TIME;
    DECLARE vOut TIME;
    SET vDate = COALESCE(STR_TO_DATE(NULLIF(TRIM(DateFrom), ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(TRIM(DateFrom), ''), '%Y-%m-%d'));
    SET vIn = CASE WHEN TRIM(InTime) REGEXP '^[0-9]{1,2}:[0-9]{2}(:[0-9]{2})?$' THEN CAST(TRIM(InTime) AS TIME) END;
    SET vOut = CASE WHEN TRIM(OutTime) REGEXP '^[0-9]{1,2}:[0-9]{2}(:[0-9]{2})?$' THEN CAST(TRIM(OutTime) AS TIME) END;

    IF Identity = 'BindShift' THEN
        SELECT m.ID, m.FullName AS FULLNAME
        FROM mstMasters m
        WHERE m.TableName = 'Shift'
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindShiftNew' THEN
        SELECT m.ID, m.FullName AS FULLNAME
        FROM mstMasters m
        WHERE m.TableName = 'Shift'
          AND EXISTS (SELECT 1 FROM mstBranch b
                      WHERE NOT EXISTS (SELECT 1 FROM mstAttShiftTimings t WHERE t.BranchID = b.ID AND t.ShiftID = m.ID))
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity IN ('GridBindShift', 'GetData') THEN
        SELECT t.ID, t.BranchID, b.ShortCode AS Branch, t.ShiftID, m.FullName AS Shift,
               DATE_FORMAT(t.DateFrom, '%d/%m/%Y') AS DateFrom, TIME_FORMAT(t.InTime, '%H:%i') AS InTime,
               TIME_FORMAT(t.OutTime, '%H:%i') AS OutTime, t.GraceTime, t.WorkingDuration, t.FDelseHDduration,
               t.LateCountAbsent1, t.LateCutSalary1, t.LateCountAbsent2, t.LateCutSalary2
        FROM mstAttShiftTimings t
        LEFT JOIN mstBranch b ON b.ID = t.BranchID
        LEFT JOIN mstMasters m ON m.ID = t.ShiftID
        WHERE (Identity = 'GetData' AND t.ID = ID)
           OR (Identity = 'GridBindShift'
               AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR t.BranchID = BranchID)
               AND (COALESCE(NULLIF(ShiftID, ''), '0') = '0' OR t.ShiftID = ShiftID))
        ORDER BY b.ShortCode, m.FullName, t.DateFrom;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstAttShiftTimings (BranchID, ShiftID, DateFrom, InTime, OutTime, GraceTime, WorkingDuration,
                                        FDelseHDduration, LateCountAbsent1, LateCountAbsent2, LateCutSalary1, LateCutSalary2)
        SELECT BranchID, ShiftID, vDate, vIn, vOut, COALESCE(NULLIF(GraceTime, ''), 0), COALESCE(NULLIF(WorkingDuration, ''), 0),
               COALESCE(NULLIF(FDelseHDduration, ''), 0), COALESCE(NULLIF(LateCountAbsent1, ''), 0),
               COALESCE(NULLIF(LateCountAbsent2, ''), 0), COALESCE(NULLIF(LateCutSalary1, ''), 0),
               COALESCE(NULLIF(LateCutSalary2, ''), 0)
        FROM DUAL
        WHERE vDate IS NOT NULL AND vIn IS NOT NULL AND vOut IS NOT NULL
          AND EXISTS (SELECT 1 FROM mstBranch b WHERE b.ID = BranchID)
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = ShiftID AND m.TableName = 'Shift')
          AND NOT EXISTS (SELECT 1 FROM mstAttShiftTimings t
                          WHERE t.BranchID = BranchID AND t.ShiftID = ShiftID AND t.DateFrom = vDate);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstAttShiftTimings t
        SET t.DateFrom = vDate, t.InTime = vIn, t.OutTime = vOut, t.GraceTime = COALESCE(NULLIF(GraceTime, ''), 0),
            t.WorkingDuration = COALESCE(NULLIF(WorkingDuration, ''), 0),
            t.FDelseHDduration = COALESCE(NULLIF(FDelseHDduration, ''), 0),
            t.LateCountAbsent1 = COALESCE(NULLIF(LateCountAbsent1, ''), 0),
            t.LateCountAbsent2 = COALESCE(NULLIF(LateCountAbsent2, ''), 0),
            t.LateCutSalary1 = COALESCE(NULLIF(LateCutSalary1, ''), 0),
            t.LateCutSalary2 = COALESCE(NULLIF(LateCutSalary2, ''), 0)
        WHERE t.ID = ID AND vDate IS NOT NULL AND vIn IS NOT NULL AND vOut IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstAttShiftTimings) o
                          WHERE o.ID <> t.ID AND o.BranchID = t.BranchID AND o.ShiftID = t.ShiftID AND o.DateFrom = vDate);

    ELSEIF Identity = 'Delete' THEN
        DELETE t FROM mstAttShiftTimings t WHERE t.ID = ID;
    END IF;
END //
DELIMITER ;
