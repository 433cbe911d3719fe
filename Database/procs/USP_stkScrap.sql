DROP PROCEDURE IF EXISTS USP_stkScrap;
DELIMITER //
-- Items written off (stkScrap); the quantity leaves the item's stock. Chosen by Identity (dates dd/MM/yyyy):
--   GridBind  (PageNumber, 10 a page; search = part of the item's name; Status, '' for all) ID, ItemID, ItemName,
--             ScrapDate, QTY, Amount, Status, Remarks, count (all matching)
--   Insert    (ItemID, ScrapDate, Qty, Amount, Status, Remarks, UserID)
--   Update    (ID, ItemID, ScrapDate, Qty, Amount, Status, Remarks, UserID) the stock follows the new item and quantity
--   GetData   (ID) ID, ItemID, ScrapDate, QTY, Amount, Status, Remarks
--   Delete    (ID) the quantity goes back into stock
--   GetRate   (ItemID) the item's SaleRate
CREATE PROCEDURE USP_stkScrap(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN Status VARCHAR(50),
    IN ItemID INT,
    IN ScrapDate VARCHAR(20),
    IN Qty INT,
    IN Amount INT,
    IN Remarks VARCHAR(500),
    IN UserID INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT s.ID, s.ItemID, i.ItemName, DATE_FORMAT(s.ScrapDate, '%d/%m/%Y') AS ScrapDate, s.Qty AS QTY, s.Amount,
               s.Status, s.Remarks, COUNT(*) OVER () AS count
        FROM stkScrap s
        LEFT JOIN stkMstItem i ON i.ID = s.ItemID
        WHERE (NULLIF(search, '') IS NULL OR i.ItemName LIKE CONCAT('%', search, '%'))
          AND (NULLIF(Status, '') IS NULL OR s.Status = Status)
        ORDER BY s.ScrapDate DESC, s.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        UPDATE stkMstItem i SET i.StockInHand = i.StockInHand - COALESCE(Qty, 0)
        WHERE i.ID = ItemID;
        INSERT INTO stkScrap (ItemID, ScrapDate, Qty, Amount, Status, Remarks, UserID, EntryDate)
        SELECT ItemID, STR_TO_DATE(ScrapDate, '%d/%m/%Y'), COALESCE(Qty, 0), COALESCE(Amount, 0), Status, Remarks, UserID, NOW()
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM stkMstItem i WHERE i.ID = ItemID);

    ELSEIF Identity = 'Update' THEN
        UPDATE stkMstItem i
        JOIN stkScrap s ON s.ItemID = i.ID AND s.ID = ID
        SET i.StockInHand = i.StockInHand + s.Qty;
        UPDATE stkMstItem i
        JOIN stkScrap s ON i.ID = COALESCE(ItemID, s.ItemID) AND s.ID = ID
        SET i.StockInHand = i.StockInHand - COALESCE(Qty, 0);
        UPDATE stkScrap s
        SET s.ItemID = COALESCE(ItemID, s.ItemID), s.ScrapDate = STR_TO_DATE(ScrapDate, '%d/%m/%Y'), s.Qty = COALESCE(Qty, 0), s.Amount = COALESCE(Amount, 0),
            s.Status = Status, s.Remarks = Remarks, s.UserID = UserID
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT s.ID, s.ItemID, DATE_FORMAT(s.ScrapDate, '%d/%m/%Y') AS ScrapDate, s.Qty AS QTY, s.Amount, s.Status, s.Remarks
        FROM stkScrap s
        WHERE s.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        UPDATE stkMstItem i
        JOIN stkScrap s ON s.ItemID = i.ID AND s.ID = ID
        SET i.StockInHand = i.StockInHand + s.Qty;
        DELETE s FROM stkScrap s WHERE s.ID = ID;

    ELSEIF Identity = 'GetRate' THEN
        SELECT i.SaleRate
        FROM stkMstItem i
        WHERE i.ID = ItemID;
    END IF;
END //
DELIMITER ;
