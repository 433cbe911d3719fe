DROP PROCEDURE IF EXISTS Usp_tblfeesGet;
DELIMITER //
-- The fee a student pays for the months asked (MonthIDs: month numbers, comma separated; none: nothing), by
-- FeeType: 'Regular' (or 'Partial') from the fee structure of the student's fee group (mstFeeStructure), 'Transport'
-- from the month amounts of the student's transport area (mstAreaMonthAmount; a month the area has none: the
-- branch's KM charge band of the area's distance, mstFeeTransportKMCharge), both ways, pick or drop as the student
-- travels (tblAdmission.TransportType), only for a student the school transport carries (Transportmode not 'Own').
-- Each head carries the due / advance the student's last receipt of the year left on it. Two tables:
--   0: one row per fee head: FeeHeaderID, FeeHeaderCode, FeeHeaderName, Months, PAdvance, PDue, FeeAmount,
--      ConcAmount, ToPayAmount (FeeAmount + PDue - PAdvance - ConcAmount), paid (= ToPayAmount), Due, Adv
--   1: the totals: FeeAmount, ConcAmount, PAdvance, PDue, ToPayAmount, paid, Adv, Due
-- (Type 'OnlineFee': the parent portal's online payment; the totals are the same for the fee desk.)
CREATE PROCEDURE Usp_tblfeesGet(
    IN FY VARCHAR(20),
    IN BranchID INT,
    IN FFeesRecepitDate VARCHAR(50),
    IN AdmissionID INT,
    IN Type VARCHAR(50),
    IN FeeType VARCHAR(50),
    IN MonthIDs VARCHAR(500)
)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmpFeeHeads;
    CREATE TEMPORARY TABLE tmpFeeHeads (FeeHeaderID INT, FeeHeaderName VARCHAR(200), Months VARCHAR(500), FeeAmount INT,
                                        OrderID INT, FeeHeaderCode VARCHAR(50), PAdvance INT NOT NULL DEFAULT 0,
                                        PDue INT NOT NULL DEFAULT 0);
    IF FeeType = 'Transport' THEN
        INSERT INTO tmpFeeHeads (FeeHeaderID, FeeHeaderName, Months, FeeAmount, OrderID, FeeHeaderCode)
        SELECT COALESCE((SELECT MIN(h.ID) FROM mstFeeHeader h WHERE h.FeeHeaderCode = 'TF'), 0),
               COALESCE((SELECT h.FeeHeaderName FROM mstFeeHeader h WHERE h.FeeHeaderCode = 'TF' ORDER BY h.ID LIMIT 1),
                        'Transport'),
               GROUP_CONCAT(m.seq ORDER BY (m.seq + 8) % 12),
               SUM(CASE COALESCE(a.TransportType, 'Both')
                       WHEN 'Pick' THEN COALESCE(am.PickAmount, k.PickAmount, 0)
                       WHEN 'Drop' THEN COALESCE(am.DropAmount, k.DropAmount, 0)
                       ELSE COALESCE(am.PickDropAmount, k.PickDropAmount, 0) END), 0, 'TF'
        FROM tblAdmission a
        JOIN seq_1_to_12 m ON FIND_IN_SET(m.seq, REPLACE(COALESCE(MonthIDs, ''), ' ', '')) > 0
                          AND (NULLIF(a.TransportMonthID, '') IS NULL OR FIND_IN_SET(m.seq, a.TransportMonthID) > 0)
        LEFT JOIN mstArea ar ON ar.ID = a.AreaID
        LEFT JOIN mstAreaMonthAmount am ON am.AreaID = a.AreaID AND am.MonthID = m.seq AND (am.FY IS NULL OR am.FY = a.FY)
        LEFT JOIN mstFeeTransportKMCharge k ON k.ID = (SELECT k2.ID FROM mstFeeTransportKMCharge k2
                                                       WHERE k2.FY = a.FY AND k2.BranchID = a.BranchID
                                                         AND ar.Distance BETWEEN k2.FromKM AND k2.ToKM
                                                       ORDER BY k2.FromKM LIMIT 1)
        WHERE a.ID = AdmissionID AND a.Transportmode IN ('School', 'Private')
          AND (am.ID IS NOT NULL OR k.ID IS NOT NULL)
        HAVING COUNT(*) > 0;
    ELSE
        INSERT INTO tmpFeeHeads (FeeHeaderID, FeeHeaderName, Months, FeeAmount, OrderID, FeeHeaderCode)
        SELECT h.ID, h.FeeHeaderName, GROUP_CONCAT(s.MonthSemesterID ORDER BY (s.MonthSemesterID + 8) % 12),
               SUM(s.FeeAmount), MIN(h.OrderID), MIN(h.FeeHeaderCode)
        FROM tblAdmission a
        JOIN mstFeeStructure s ON s.FeeGroupID = a.FeeGroupID AND s.FY = a.FY
                              AND (s.BranchID IS NULL OR s.BranchID = a.BranchID)
        JOIN mstFeeHeader h ON h.ID = s.FeeHeaderID
        WHERE a.ID = AdmissionID AND FIND_IN_SET(s.MonthSemesterID, REPLACE(COALESCE(MonthIDs, ''), ' ', '')) > 0
        GROUP BY h.ID, h.FeeHeaderName;
    END IF;

    -- The due and advance of each head on the student's last (not cancelled) receipt of the year that has it.
    UPDATE tmpFeeHeads t
    SET t.PDue = COALESCE((SELECT d.Balance FROM tblFeeDetails d JOIN tblFee f ON f.ID = d.FeeID
                           WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
                             AND d.FeeHeaderID = t.FeeHeaderID
                           ORDER BY f.ID DESC LIMIT 1), 0),
        t.PAdvance = COALESCE((SELECT d.Advance FROM tblFeeDetails d JOIN tblFee f ON f.ID = d.FeeID
                               WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
                                 AND d.FeeHeaderID = t.FeeHeaderID
                               ORDER BY f.ID DESC LIMIT 1), 0);

    SELECT t.FeeHeaderID, t.FeeHeaderCode, t.FeeHeaderName, t.Months, t.PAdvance, t.PDue, t.FeeAmount, 0 AS ConcAmount,
           t.FeeAmount + t.PDue - t.PAdvance AS ToPayAmount, t.FeeAmount + t.PDue - t.PAdvance AS paid,
           0 AS Due, 0 AS Adv
    FROM tmpFeeHeads t
    ORDER BY t.OrderID, t.FeeHeaderID;

    SELECT COALESCE(SUM(t.FeeAmount), 0) AS FeeAmount, 0 AS ConcAmount, COALESCE(SUM(t.PAdvance), 0) AS PAdvance,
           COALESCE(SUM(t.PDue), 0) AS PDue, COALESCE(SUM(t.FeeAmount + t.PDue - t.PAdvance), 0) AS ToPayAmount,
           COALESCE(SUM(t.FeeAmount + t.PDue - t.PAdvance), 0) AS paid, 0 AS Adv, 0 AS Due
    FROM tmpFeeHeads t;
    DROP TEMPORARY TABLE IF EXISTS tmpFeeHeads;
END //
DELIMITER ;
