DROP PROCEDURE IF EXISTS ValidationCheckDefaulterUnpaid;
DELIMITER //
-- Before a parent pays online: the earlier years of the student (same admission number, branch) whose fee
-- structure (mstFeeStructure of the fee group) was not fully paid (tblFee, regular receipts not cancelled): Cnt.
CREATE PROCEDURE ValidationCheckDefaulterUnpaid(
    IN FY VARCHAR(20),
    IN BranchID INT,
    IN admissionno VARCHAR(50)
)
BEGIN
    SELECT COUNT(*) AS Cnt
    FROM tblAdmission a
    WHERE a.AdmissionNo = admissionno AND a.FY < FY AND (BranchID IS NULL OR a.BranchID = BranchID)
      AND a.Cancel = FALSE
      AND (SELECT COALESCE(SUM(s.FeeAmount), 0) FROM mstFeeStructure s
           WHERE s.FeeGroupID = a.FeeGroupID AND s.FY = a.FY AND (s.BranchID IS NULL OR s.BranchID = a.BranchID))
        > (SELECT COALESCE(SUM(f.PaidAmount), 0) FROM tblFee f
           WHERE f.AdmissionID = a.ID AND f.FY = a.FY AND f.Cancel = FALSE AND f.FeeType <> 'Transport');
END //
DELIMITER ;
