DROP PROCEDURE IF EXISTS Usp_tblfeesGetPartial;
DELIMITER //
-- What is left to pay on a student's last receipt of the year (not cancelled): two tables,
--   0: one row per fee head the receipt left a due on: FeeHeaderID, FeeHeaderCode, FeeHeaderName, FeeMonths (the
--      receipt's months), PAdvance (0), PDue (the due), FeeAmount (0), ConcAmount (0), ToPayAmount, paid (the due),
--      Due (0), Adv (0)
--   1: their totals: PAdvance, PDue, FeeAmount, ConcAmount, ToPayAmount, paid, Adv, Due
CREATE PROCEDURE Usp_tblfeesGetPartial(
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN AdmissionID INT,
    IN FFeesRecepitDate VARCHAR(30)
)
BEGIN
    DECLARE vFeeID INT DEFAULT NULL;
    SELECT f.ID INTO vFeeID
    FROM tblFee f
    WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
    ORDER BY f.ID DESC
    LIMIT 1;

    SELECT d.FeeHeaderID, h.FeeHeaderCode, COALESCE(h.FeeHeaderName, 'Transport') AS FeeHeaderName, f.Months AS FeeMonths,
           0 AS PAdvance, d.Balance AS PDue, 0 AS FeeAmount, 0 AS ConcAmount, d.Balance AS ToPayAmount,
           d.Balance AS paid, 0 AS Due, 0 AS Adv
    FROM tblFeeDetails d
    JOIN tblFee f ON f.ID = d.FeeID
    LEFT JOIN mstFeeHeader h ON h.ID = d.FeeHeaderID
    WHERE d.FeeID = vFeeID AND d.Balance > 0
    ORDER BY h.OrderID, d.FeeHeaderID;

    SELECT 0 AS PAdvance, COALESCE(SUM(d.Balance), 0) AS PDue, 0 AS FeeAmount, 0 AS ConcAmount,
           COALESCE(SUM(d.Balance), 0) AS ToPayAmount, COALESCE(SUM(d.Balance), 0) AS paid, 0 AS Adv, 0 AS Due
    FROM tblFeeDetails d
    WHERE d.FeeID = vFeeID AND d.Balance > 0;
END //
DELIMITER ;
