DROP PROCEDURE IF EXISTS USP_viewSalaryDetails;
DELIMITER //
-- The pay heads of the month's salaries (tblSalaryDetails) of a branch's staff (Payroll_Salary's details):
-- (AttMonth = calendar month 1-12, FY, BranchID; 0 or empty: all) EmpCode, EmpName, PayCode, PayHead, PayType, Amount,
-- one row per employee and head, earnings first.
CREATE PROCEDURE USP_viewSalaryDetails(
    IN AttMonth VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20)
)
BEGIN
    SELECT e.EmpCode, e.EmpFullName AS EmpName, h.PayCode, h.PayDesc AS PayHead, d.PayType, d.Amount
    FROM tblSalaryDetails d
    JOIN mstEmployee e ON e.ID = d.EmpID
    JOIN mstPayHeads h ON h.ID = d.PayHeadID
    WHERE d.PayMonth = AttMonth AND d.FY = FY
      AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID)
    ORDER BY e.EmpFullName, e.ID, d.PayType = 'Deduction', h.PrintOrderInPaySlip, h.ID;
END //
DELIMITER ;
