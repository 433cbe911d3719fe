-- Fee receipts of a student for a financial year (USP_Parent LastReceiptDetail: the parent portal's paid fees;
-- USP_GetReportsData OnlineReceipt). Months names the months a receipt pays; Cancel marks a cancelled receipt.
CREATE TABLE tblFee (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    AdmissionID INT NOT NULL,
    ReceiptNo VARCHAR(50) NULL,
    ReceiptDate DATE NULL,
    FeeType VARCHAR(50) NULL,
    Months VARCHAR(500) NULL,
    TotalAmount DECIMAL(12,2) NULL,
    PaidAmount DECIMAL(12,2) NULL,
    PayMode VARCHAR(50) NULL,
    TxnId VARCHAR(100) NULL,
    Cancel BOOLEAN NOT NULL DEFAULT FALSE,
    KEY IX_tblFee_Admission (AdmissionID, FY)
);
