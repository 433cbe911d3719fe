DROP PROCEDURE IF EXISTS Usp_tblfeesGet;
DELIMITER //
-- The fee a student pays for the months asked (MonthIDs: month numbers, comma separated; none: nothing), by
-- FeeType: 'Regular' (or 'Partial') from the fee structure of the student's fee group (mstFeeStructure), 'Transport'
-- from the month amounts of the student's transport area (mstAreaMonthAmount). Two tables:
--   0: one row per fee head: FeeHeaderID, FeeHeaderName, Months, FeeAmount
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
                                        OrderID INT);
    IF FeeType = 'Transport' THEN
        INSERT INTO tmpFeeHeads
        SELECT 0, 'Transport', GROUP_CONCAT(am.MonthID ORDER BY (am.MonthID + 8) % 12), SUM(am.PickDropAmount), 0
        FROM tblAdmission a
        JOIN mstAreaMonthAmount am ON am.AreaID = a.AreaID AND (am.FY IS NULL OR am.FY = a.FY)
        WHERE a.ID = AdmissionID AND FIND_IN_SET(am.MonthID, REPLACE(COALESCE(MonthIDs, ''), ' ', '')) > 0
        HAVING COUNT(*) > 0;
    ELSE
        INSERT INTO tmpFeeHeads
        SELECT h.ID, h.FeeHeaderName, GROUP_CONCAT(s.MonthSemesterID ORDER BY (s.MonthSemesterID + 8) % 12),
               SUM(s.FeeAmount), MIN(h.OrderID)
        FROM tblAdmission a
        JOIN mstFeeStructure s ON s.FeeGroupID = a.FeeGroupID AND s.FY = a.FY
                              AND (s.BranchID IS NULL OR s.BranchID = a.BranchID)
        JOIN mstFeeHeader h ON h.ID = s.FeeHeaderID
        WHERE a.ID = AdmissionID AND FIND_IN_SET(s.MonthSemesterID, REPLACE(COALESCE(MonthIDs, ''), ' ', '')) > 0
        GROUP BY h.ID, h.FeeHeaderName;
    END IF;

    SELECT t.FeeHeaderID, t.FeeHeaderName, t.Months, t.FeeAmount
    FROM tmpFeeHeads t
    ORDER BY t.OrderID, t.FeeHeaderID;

    SELECT COALESCE(SUM(t.FeeAmount), 0) AS FeeAmount, 0 AS ConcAmount, 0 AS PAdvance, 0 AS PDue,
           COALESCE(SUM(t.FeeAmount), 0) AS ToPayAmount, 0 AS paid, 0 AS Adv, 0 AS Due
    FROM tmpFeeHeads t;
    DROP TEMPORARY TABLE IF EXISTS tmpFeeHeads;
END //
DELIMITER ;
