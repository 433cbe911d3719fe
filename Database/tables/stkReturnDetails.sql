-- The items of a return; each goes back into stock (USP_stkReturn Insert with a ReturnID).
CREATE TABLE stkReturnDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ReturnID INT NOT NULL,
    ItemID INT NOT NULL,
    ReturnQty INT NOT NULL DEFAULT 0,
    ReturnRate INT NOT NULL DEFAULT 0,
    ReturnAmount INT NOT NULL DEFAULT 0,
    KEY IX_stkReturnDetails_Return (ReturnID)
);
