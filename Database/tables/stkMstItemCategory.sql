-- Inventory item categories (USP_stkMstItemCategory; Inventory/ItemCategory.aspx keeps them, the item, book-set
-- and report pages list them).
CREATE TABLE stkMstItemCategory (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ItemCategory VARCHAR(200) NOT NULL,
    EntryDate DATETIME NULL
);
