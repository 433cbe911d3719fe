-- Payments made to the vendor against a purchase (USP_stkPurchase StkPayment, calc; the PurchasePayment and
-- particalpay prints of USP_GetReportsData). PaymentMode 'Cash' or 'Bank'; BankName holds the mstMasters 'Bank'
-- row's ID ('0' for none).
CREATE TABLE stkPurchasePayment (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    PurchaseID INT NOT NULL,
    PaymentDate DATE NULL,
    PaymentAmount INT NOT NULL DEFAULT 0,
    PaymentMode VARCHAR(20) NULL,
    BankName VARCHAR(50) NULL,
    ChequeDate DATE NULL,
    InstNo VARCHAR(50) NULL,
    Remarks VARCHAR(500) NULL,
    UserID INT NULL,
    EntryDate DATETIME NULL,
    KEY IX_stkPurchasePayment_Purchase (PurchaseID)
);
