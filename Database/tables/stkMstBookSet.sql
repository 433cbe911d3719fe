-- Book sets: named bundles of inventory items sold together (USP_stkMstBookSet; Inventory/BookSet.aspx).
CREATE TABLE stkMstBookSet (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BookSetName VARCHAR(200) NOT NULL,
    EntryDate DATETIME NULL
);
