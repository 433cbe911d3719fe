-- Receipt and payment vouchers (USP_AccountData; Masters/FeeDueAdv.aspx receipts, Masters/PaymentVoucher.aspx
-- payments; the LedgerVoucher print of USP_GetReportsData). Type 'R' receipt / 'P' payment; VoucherNo counts
-- each type within the year; Vendorid is the mstMasters 'Ledger' row, Bankid the 'Bank' row ('0' for none);
-- StudentEmpID the student (tblAdmission) of a receipt or the employee (mstEmployee) of a payment.
CREATE TABLE tblVoucher (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    Type VARCHAR(5) NOT NULL,
    VoucherNo INT NOT NULL,
    Voucherdate DATE NULL,
    Amountgivento VARCHAR(200) NULL,
    Vendorid INT NULL,
    Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
    Description VARCHAR(500) NULL,
    StudentEmpID INT NULL,
    Paymentmode VARCHAR(50) NULL,
    Bankid INT NULL,
    Chequeno VARCHAR(50) NULL,
    Chequedate DATE NULL,
    Userid INT NULL,
    EntryDate DATETIME NULL,
    KEY IX_tblVoucher_FY_Type (FY, Type)
);
