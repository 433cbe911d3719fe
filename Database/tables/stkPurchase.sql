-- Purchases of inventory items from a vendor (USP_stkPurchase; Inventory/Purchase.aspx). A vendor's bill number
-- is used once a financial year. Amounts are whole units.
CREATE TABLE stkPurchase (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    VendorID INT NULL,
    BillDate DATE NULL,
    BillNo INT NULL,
    RecdDate DATE NULL,
    PurchaseQty INT NOT NULL DEFAULT 0,
    TotalAmount INT NOT NULL DEFAULT 0,
    Remarks VARCHAR(500) NULL,
    UserID INT NULL,
    Cancel BOOLEAN NOT NULL DEFAULT FALSE,
    EntryDate DATETIME NULL,
    KEY IX_stkPurchase_FY (FY)
);
