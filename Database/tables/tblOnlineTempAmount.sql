-- The amount a parent is about to pay online, kept against the merchant transaction id before leaving for the
-- gateway (USP_Parent TempAmountSave) and read back when the gateway answers (GetTempAmountSave).
CREATE TABLE tblOnlineTempAmount (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AdmissionID INT NOT NULL,
    Amount DECIMAL(12,2) NULL,
    txnid VARCHAR(100) NULL,
    Studentname VARCHAR(300) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblOnlineTempAmount_Adm (AdmissionID)
);
