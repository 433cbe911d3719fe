-- The items of an inventory sales bill (stkSale): quantity, rate and amount of each (the sale reports of
-- elsaTec/InventoryReportWizard.aspx, USP_GetReportsData SaleListDetail, SaleItemsList and the category filter).
CREATE TABLE stkSaleDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SaleID INT NOT NULL,
    ItemID INT NOT NULL,
    Qty INT NOT NULL DEFAULT 0,
    SaleRate INT NOT NULL DEFAULT 0,
    Amount INT NOT NULL DEFAULT 0,
    KEY IX_stkSaleDetails_Sale (SaleID)
);
