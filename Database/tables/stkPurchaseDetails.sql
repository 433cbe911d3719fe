-- The items of a purchase (USP_stkPurchase InsertPurchase with a PurchaseID, GetData).
CREATE TABLE stkPurchaseDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PurchaseID INT NOT NULL,
    ItemID INT NOT NULL,
    PurchaseQty INT NOT NULL DEFAULT 0,
    PurchaseRate INT NOT NULL DEFAULT 0,
    PurchaseAmount INT NOT NULL DEFAULT 0,
    KEY IX_stkPurchaseDetails_Purchase (PurchaseID)
);
