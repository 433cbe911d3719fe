-- Online registration fee payments (Student/OnlineAdm.aspx, USP_tblRegistration SaveLog): one row when the applicant
-- leaves for the payment gateway, under the merchant transaction id (Mihpayid) of the registration (RegID).
CREATE TABLE tblOnlineRegLog (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RegID INT NOT NULL,
    ReceiptDate DATE NULL,
    PayableAmount DECIMAL(12,2) NULL,
    Mihpayid VARCHAR(100) NULL,
    MerchantId VARCHAR(200) NULL,
    PrivateKey VARCHAR(500) NULL,
    Status VARCHAR(50) NULL,
    -- The gateway's answer (USP_tblRegistration UpdateLog, AtomPay/FundTransferSuccess): Status above is its f_code.
    mode VARCHAR(50) NULL,
    Txnid VARCHAR(100) NULL,
    Error VARCHAR(1000) NULL,
    PG_TYPE VARCHAR(50) NULL,
    bank_ref_num VARCHAR(100) NULL,
    bankcode VARCHAR(50) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblOnlineRegLog_Reg (RegID)
);
