DROP PROCEDURE IF EXISTS UPS_Cashdeposite;
DELIMITER //
-- A cash deposit's change (tblCashDeposit; Fees_CashDeposit), chosen by Identity:
--   Update (ID[, Date dd/MM/yyyy, DepositAmount, DepositBy, Remarks, BranchID]) sets the fields given; those left
--          out keep their values; the count is the deposits found with that ID
CREATE PROCEDURE UPS_Cashdeposite(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN `Date` VARCHAR(20),
    IN DepositAmount VARCHAR(20),
    IN DepositBy VARCHAR(200),
    IN Remarks VARCHAR(500),
    IN BranchID VARCHAR(20)
)
BEGIN
    IF Identity = 'Update' THEN
        UPDATE tblCashDeposit c
        SET c.DepositDate = COALESCE(STR_TO_DATE(`Date`, '%d/%m/%Y'), c.DepositDate),
            c.DepositAmount = COALESCE(DepositAmount, c.DepositAmount),
            c.DepositBy = COALESCE(DepositBy, c.DepositBy),
            c.Remarks = COALESCE(Remarks, c.Remarks),
            c.BranchID = COALESCE(BranchID, c.BranchID)
        WHERE c.ID = ID;
    END IF;
END //
DELIMITER ;
