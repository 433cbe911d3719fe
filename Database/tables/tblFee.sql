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
    -- Fees_FeeCollection (Usp_tblfeesSave, USP_tblFee): the months paid (FeeMonthIDs: calendar month numbers, comma
    -- separated; Months holds their names), TotalAmount the amount payable, the due / advance / concession of the
    -- receipt, the cheque or draft (PayMode not 'Cash'), remarks, who took it and who cancelled it.
    FeeMonthIDs VARCHAR(200) NULL,
    DueAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdvAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    ConcessionAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    ChequeNo VARCHAR(50) NULL,
    BankID INT NULL,
    CheqDate DATE NULL,
    BankBranch VARCHAR(200) NULL,
    AnyFeeRemarks VARCHAR(500) NULL,
    ChequeBounce BOOLEAN NOT NULL DEFAULT FALSE,
    UserID INT NULL,
    CancelUserID INT NULL,
    CancelDate DATETIME NULL,
    -- Fees_ChequeClear (Usp_CheqClearDetails): when a cheque / draft receipt's payment cleared and the amount cleared
    -- (no date: pending).
    ChequeClearDate DATE NULL,
    ChequeClearAmount DECIMAL(12,2) NULL,
    KEY IX_tblFee_Admission (AdmissionID, FY)
);
