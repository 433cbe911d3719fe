-- Items written off (USP_stkScrap; Inventory/Scrap.aspx); the quantity leaves stock. Status is the reason the
-- page offers ('Scrap', 'Damaged', 'Lost').
CREATE TABLE stkScrap (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ItemID INT NOT NULL,
    ScrapDate DATE NULL,
    Qty INT NOT NULL DEFAULT 0,
    Amount INT NOT NULL DEFAULT 0,
    Status VARCHAR(50) NULL,
    Remarks VARCHAR(500) NULL,
    UserID INT NULL,
    EntryDate DATETIME NULL
);
