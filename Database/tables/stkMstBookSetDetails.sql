-- The items of a book set and the quantity of each in the set (USP_stkMstBookSet InsertSetDetails,
-- BindPromotedItem, DeleteBookDetails; Inventory/BookSetDetails.aspx).
CREATE TABLE stkMstBookSetDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BookSetID INT NOT NULL,
    ItemID INT NOT NULL,
    SaleQty INT NOT NULL DEFAULT 0,
    UNIQUE KEY UQ_stkMstBookSetDetails (BookSetID, ItemID)
);
