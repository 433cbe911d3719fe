DROP PROCEDURE IF EXISTS USP_stkMstBookSet;
DELIMITER //
-- Book sets (stkMstBookSet), their items (stkMstBookSetDetails) and the item list of the inventory pages, chosen
-- by Identity:
--   GridBind           (PageNumber, 10 a page; Search = part of the name) ID, BookSetName, Items, count
--   Insert             (BookSetName)
--   update             (ID, BookSetName)
--   GetData            (ID) ID, BookSetName
--   Delete             (ID) the set and its item rows
--   BindBookSet        the sets: ID, BookSetName
--   BindItem           the items: ID, ItemName
--   BindPromotedItem   (BookSetID) the set's items: ItemID, ItemName, ItemCategory, SaleRate, SaleQty, Amount
--   InsertSetDetails   (BookSetID, ItemID, SaleQty) puts the item in the set with that quantity (or sets it anew)
--   DeleteBookDetails  (BookSetID, ItemID) takes the item out of the set
CREATE PROCEDURE USP_stkMstBookSet(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BookSetName VARCHAR(200),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN BookSetID INT,
    IN ItemID INT,
    IN SaleQty VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT b.ID, b.BookSetName,
               (SELECT COUNT(*) FROM stkMstBookSetDetails d WHERE d.BookSetID = b.ID) AS Items,
               COUNT(*) OVER () AS count
        FROM stkMstBookSet b
        WHERE NULLIF(Search, '') IS NULL OR b.BookSetName LIKE CONCAT('%', Search, '%')
        ORDER BY b.BookSetName, b.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO stkMstBookSet (BookSetName, EntryDate)
        VALUES (BookSetName, NOW());

    ELSEIF Identity = 'update' THEN
        UPDATE stkMstBookSet b
        SET b.BookSetName = BookSetName
        WHERE b.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT b.ID, b.BookSetName
        FROM stkMstBookSet b
        WHERE b.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE d FROM stkMstBookSetDetails d WHERE d.BookSetID = ID;
        DELETE b FROM stkMstBookSet b WHERE b.ID = ID;

    ELSEIF Identity = 'BindBookSet' THEN
        SELECT b.ID, b.BookSetName
        FROM stkMstBookSet b
        ORDER BY b.BookSetName, b.ID;

    ELSEIF Identity = 'BindItem' THEN
        SELECT i.ID, i.ItemName
        FROM stkMstItem i
        ORDER BY i.ItemName, i.ID;

    ELSEIF Identity = 'BindPromotedItem' THEN
        SELECT d.ItemID, i.ItemName, c.ItemCategory, i.SaleRate, d.SaleQty, d.SaleQty * i.SaleRate AS Amount
        FROM stkMstBookSetDetails d
        JOIN stkMstItem i ON i.ID = d.ItemID
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE d.BookSetID = BookSetID
        ORDER BY c.ItemCategory, i.ItemName, d.ID;

    ELSEIF Identity = 'InsertSetDetails' THEN
        INSERT INTO stkMstBookSetDetails (BookSetID, ItemID, SaleQty)
        SELECT BookSetID, ItemID, CAST(TRIM(SaleQty) AS INT) FROM DUAL
        WHERE TRIM(SaleQty) REGEXP '^[0-9]+$'
          AND EXISTS (SELECT 1 FROM stkMstBookSet b WHERE b.ID = BookSetID)
          AND EXISTS (SELECT 1 FROM stkMstItem i WHERE i.ID = ItemID)
        ON DUPLICATE KEY UPDATE SaleQty = VALUES(SaleQty);

    ELSEIF Identity = 'DeleteBookDetails' THEN
        DELETE d FROM stkMstBookSetDetails d
        WHERE d.BookSetID = BookSetID AND d.ItemID = ItemID;
    END IF;
END //
DELIMITER ;
