DROP PROCEDURE IF EXISTS USP_stkMstItem;
DELIMITER //
-- Inventory items (stkMstItem) and the category lists the inventory pages bind, chosen by Identity:
--   BindCategory1     the item categories: ID, ItemCategory
--   BindCategory      the item categories for the report wizards: ID, ItemCategory, BookSetName (the category again)
--   GridBind          (PageNumber, 10 a page; Search = part of the item name; ItemCategoryID; Saleable, Consumable
--                     = 1/0, the items whose flags are exactly those) ID, ItemName, ItemCategoryID, ItemCategory, OB,
--                     StockInHand, SaleRate, Location, IsSaleable, Consumable, count (all matching rows)
--   Insert            (ItemCategoryID, ItemName, OB, StockInHand, SaleRate, Location, IsSaleable, Consumable)
--   Update            (ID and the same values)
--   GetData           (ID) ID, ItemName, ItemCategoryID, OB, StockInHand, SaleRate, Consumable, Location, IsSaleable
--   Delete            (ID)
--   BindItemCategory  (CategoryID = comma list of category IDs) their items, for a book set: ItemID, ItemName,
--                     ItemCategory, SaleRate, SaleQty (none yet), Amount (0)
CREATE PROCEDURE USP_stkMstItem(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN ItemCategoryID VARCHAR(20),
    IN Saleable VARCHAR(10),
    IN Consumable VARCHAR(10),
    IN ItemName VARCHAR(200),
    IN OB VARCHAR(20),
    IN StockInHand VARCHAR(20),
    IN SaleRate VARCHAR(20),
    IN Location VARCHAR(200),
    IN IsSaleable VARCHAR(10),
    IN CategoryID VARCHAR(1000),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'BindCategory1' THEN
        SELECT c.ID, c.ItemCategory
        FROM stkMstItemCategory c
        ORDER BY c.ItemCategory, c.ID;

    ELSEIF Identity = 'BindCategory' THEN
        SELECT c.ID, c.ItemCategory, c.ItemCategory AS BookSetName
        FROM stkMstItemCategory c
        ORDER BY c.ItemCategory, c.ID;

    ELSEIF Identity = 'GridBind' THEN
        SELECT i.ID, i.ItemName, i.ItemCategoryID, c.ItemCategory, i.OB, i.StockInHand, i.SaleRate, i.Location,
               i.IsSaleable, i.Consumable, COUNT(*) OVER () AS count
        FROM stkMstItem i
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE (NULLIF(Search, '') IS NULL OR i.ItemName LIKE CONCAT('%', Search, '%'))
          AND (NULLIF(ItemCategoryID, '') IS NULL OR i.ItemCategoryID = ItemCategoryID)
          AND i.IsSaleable = (COALESCE(Saleable, '0') = '1')
          AND i.Consumable = (COALESCE(Consumable, '0') = '1')
        ORDER BY i.ItemName, i.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO stkMstItem (ItemCategoryID, ItemName, OB, StockInHand, SaleRate, Location, IsSaleable, Consumable, EntryDate)
        VALUES (NULLIF(NULLIF(ItemCategoryID, ''), '0'), ItemName, COALESCE(CAST(NULLIF(TRIM(OB), '') AS INT), 0),
                COALESCE(CAST(NULLIF(TRIM(StockInHand), '') AS INT), 0), COALESCE(CAST(NULLIF(TRIM(SaleRate), '') AS INT), 0),
                Location, IsSaleable = '1', Consumable = '1', NOW());

    ELSEIF Identity = 'Update' THEN
        UPDATE stkMstItem i
        SET i.ItemCategoryID = NULLIF(NULLIF(ItemCategoryID, ''), '0'), i.ItemName = ItemName,
            i.OB = COALESCE(CAST(NULLIF(TRIM(OB), '') AS INT), i.OB),
            i.StockInHand = COALESCE(CAST(NULLIF(TRIM(StockInHand), '') AS INT), i.StockInHand),
            i.SaleRate = COALESCE(CAST(NULLIF(TRIM(SaleRate), '') AS INT), 0),
            i.Location = Location, i.IsSaleable = (IsSaleable = '1'), i.Consumable = (Consumable = '1')
        WHERE i.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT i.ID, i.ItemName, COALESCE(i.ItemCategoryID, 0) AS ItemCategoryID, i.OB, i.StockInHand, i.SaleRate,
               i.Consumable, i.Location, i.IsSaleable
        FROM stkMstItem i
        WHERE i.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE i FROM stkMstItem i
        WHERE i.ID = ID;

    ELSEIF Identity = 'BindItemCategory' THEN
        SELECT i.ID AS ItemID, i.ItemName, c.ItemCategory, i.SaleRate, NULL AS SaleQty, 0 AS Amount
        FROM stkMstItem i
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE FIND_IN_SET(i.ItemCategoryID, REPLACE(COALESCE(CategoryID, ''), ' ', '')) > 0
        ORDER BY c.ItemCategory, i.ItemName, i.ID;
    END IF;
END //
DELIMITER ;
