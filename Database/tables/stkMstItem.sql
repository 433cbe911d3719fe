-- Inventory items (USP_stkMstItem; Inventory/Item.aspx keeps them). OB is the opening balance, StockInHand the
-- quantity in stock now: purchases and returns add to it, scrap takes from it. SaleRate is in whole units, as the
-- pages reckon amounts with integers.
CREATE TABLE stkMstItem (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ItemCategoryID INT NULL,
    ItemName VARCHAR(200) NOT NULL,
    OB INT NOT NULL DEFAULT 0,
    StockInHand INT NOT NULL DEFAULT 0,
    SaleRate INT NOT NULL DEFAULT 0,
    Location VARCHAR(200) NULL,
    IsSaleable BOOLEAN NOT NULL DEFAULT FALSE,
    Consumable BOOLEAN NOT NULL DEFAULT FALSE,
    EntryDate DATETIME NULL,
    KEY IX_stkMstItem_Category (ItemCategoryID)
);
