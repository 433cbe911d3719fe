DROP PROCEDURE IF EXISTS USP_stkMstItemCategory;
DELIMITER //
-- Inventory item categories (stkMstItemCategory), chosen by Identity:
--   GridBind  (PageNumber, 10 a page; Search = part of the name) ID, ItemCategory, count (all matching rows)
--   Insert    (ItemCategory)
--   Update    (ID, ItemCategory)
--   GetData   (ID) ID, ItemCategory
--   Delete    (ID)
CREATE PROCEDURE USP_stkMstItemCategory(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN ItemCategory VARCHAR(200),
    IN PageNumber INT,
    IN Search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT c.ID, c.ItemCategory, COUNT(*) OVER () AS count
        FROM stkMstItemCategory c
        WHERE NULLIF(Search, '') IS NULL OR c.ItemCategory LIKE CONCAT('%', Search, '%')
        ORDER BY c.ItemCategory, c.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO stkMstItemCategory (ItemCategory, EntryDate)
        VALUES (ItemCategory, NOW());

    ELSEIF Identity = 'Update' THEN
        UPDATE stkMstItemCategory c
        SET c.ItemCategory = ItemCategory
        WHERE c.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT c.ID, c.ItemCategory
        FROM stkMstItemCategory c
        WHERE c.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE c FROM stkMstItemCategory c
        WHERE c.ID = ID;
    END IF;
END //
DELIMITER ;
