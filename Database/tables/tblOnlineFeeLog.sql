-- Online fee payments of the parent portal (USP_Parent SaveLog, LogStatus): one row when the parent leaves for the
-- gateway (mihpayid = the merchant transaction id, the gateway's fields '-') and one for the gateway's answer.
-- Months/MonthIDs: the months paid for (month numbers, comma separated).
CREATE TABLE tblOnlineFeeLog (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BranchID INT NULL,
    AdmissionID INT NOT NULL,
    ReceiptDate DATE NULL,
    PayableAmount DECIMAL(12,2) NULL,
    Months VARCHAR(500) NULL,
    MonthIDs VARCHAR(500) NULL,
    FeeType VARCHAR(50) NULL,
    mihpayid VARCHAR(100) NULL,
    mode VARCHAR(50) NULL,
    status VARCHAR(50) NULL,
    txnid VARCHAR(100) NULL,
    amount VARCHAR(50) NULL,
    Error VARCHAR(1000) NULL,
    PG_TYPE VARCHAR(50) NULL,
    bank_ref_num VARCHAR(100) NULL,
    unmappedstatus VARCHAR(50) NULL,
    bankcode VARCHAR(50) NULL,
    Paystatus VARCHAR(50) NULL,
    MerchantId VARCHAR(200) NULL,
    -- The merchant's key the gateway signs its answer with (AtomPay/FundTransferSuccess checks it: GetStudentDetail).
    PrivateKey VARCHAR(500) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblOnlineFeeLog_Adm (AdmissionID)
);
