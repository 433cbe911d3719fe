-- Cash deposited (to the bank) from a branch's fee collection (Fees_CashDeposit, USP_CashDeposit, UPS_Cashdeposite):
-- the day, the amount, who deposited it and the user who entered it.
CREATE TABLE tblCashDeposit (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    DepositDate DATE NULL,
    DepositAmount DECIMAL(12,2) NULL,
    DepositBy VARCHAR(200) NULL,
    Remarks VARCHAR(500) NULL,
    UserID INT NULL,
    EntryDate DATETIME NULL
);
