DROP PROCEDURE IF EXISTS USP_stkSale;
DELIMITER //
-- Inventory sales and the lists of the inventory / library report wizards, chosen by Identity:
--   BindBranch      (FY) the school branches: ID, ShortCode, FullName
--   mstBindClass    (BranchID; empty: all) the classes of that branch (and those of no branch): ID, Class
--   mstBindSection  (FY) the sections (mstMasters 'Section'): ID, Section
--   GridDueAmount   (FY, Search = part of the name or bill no., PageNumber, 10 a page) the year's bills with a due:
--                   ID, SaleBillNo, SaleDate, PersonName, SaleAmount, DueAmount, PaidAmount, Count (all matching)
--   GridAdvAmount   (the same) the year's bills holding an advance: ID, SaleBillNo, SaleDate, PersonName,
--                   SaleAmount, AdvAmount, AdvPaidAmount, Count
--   ShowDueAmount / ShowAdvAmount  (ID) PersonName, SaleBillNo, SaleDate, SaleAmount, DueAmount / AdvAmount
--   ReceiveInvDueAmount  (ID, DueAmount = the amount received, 1 up to the due) the due falls, PaidAmount grows
--   PayAdvAmount    (ID, AdvAmount = the amount paid back, 1 up to the advance) the advance falls, AdvPaidAmount grows
--   InvDueDelete / IndAdvDelete  (ID) writes the bill's due / advance off (to 0)
--   GetItemD        (ID = an item) the item's SaleRate, Qty 1 and its amount
CREATE PROCEDURE USP_stkSale(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ID INT,
    IN Search VARCHAR(200),
    IN PageNumber INT,
    IN DueAmount VARCHAR(20),
    IN AdvAmount VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode, b.FullName
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'mstBindClass' THEN
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID
        ORDER BY c.OrderID, c.Class, c.ID;

    ELSEIF Identity = 'mstBindSection' THEN
        SELECT s.ID, s.FullName AS Section
        FROM mstMasters s
        WHERE s.TableName = 'Section'
        ORDER BY s.FullName, s.ID;

    ELSEIF Identity IN ('GridDueAmount', 'GridAdvAmount') THEN
        SELECT s.ID, s.SaleBillNo, DATE_FORMAT(s.SaleDate, '%d/%m/%Y') AS SaleDate, s.PersonName, s.SaleAmount,
               s.DueAmount, s.PaidAmount, s.AdvAmount, s.AdvPaidAmount, COUNT(*) OVER () AS Count
        FROM stkSale s
        WHERE s.FY = FY AND s.Cancel = FALSE
          AND IF(Identity = 'GridDueAmount', s.DueAmount, s.AdvAmount) > 0
          AND (NULLIF(Search, '') IS NULL OR s.PersonName LIKE CONCAT('%', Search, '%') OR s.SaleBillNo = Search)
        ORDER BY s.SaleDate DESC, s.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity IN ('ShowDueAmount', 'ShowAdvAmount') THEN
        SELECT s.ID, s.PersonName, s.SaleBillNo, DATE_FORMAT(s.SaleDate, '%d/%m/%Y') AS SaleDate, s.SaleAmount,
               s.DueAmount, s.AdvAmount
        FROM stkSale s
        WHERE s.ID = ID;

    ELSEIF Identity = 'ReceiveInvDueAmount' THEN
        UPDATE stkSale s
        SET s.DueAmount = s.DueAmount - CAST(TRIM(DueAmount) AS INT),
            s.PaidAmount = s.PaidAmount + CAST(TRIM(DueAmount) AS INT)
        WHERE s.ID = ID AND TRIM(DueAmount) REGEXP '^[0-9]+$'
          AND CAST(TRIM(DueAmount) AS INT) BETWEEN 1 AND s.DueAmount;

    ELSEIF Identity = 'PayAdvAmount' THEN
        UPDATE stkSale s
        SET s.AdvAmount = s.AdvAmount - CAST(TRIM(AdvAmount) AS INT),
            s.AdvPaidAmount = s.AdvPaidAmount + CAST(TRIM(AdvAmount) AS INT)
        WHERE s.ID = ID AND TRIM(AdvAmount) REGEXP '^[0-9]+$'
          AND CAST(TRIM(AdvAmount) AS INT) BETWEEN 1 AND s.AdvAmount;

    ELSEIF Identity = 'InvDueDelete' THEN
        UPDATE stkSale s SET s.DueAmount = 0 WHERE s.ID = ID AND s.DueAmount <> 0;

    ELSEIF Identity = 'IndAdvDelete' THEN
        UPDATE stkSale s SET s.AdvAmount = 0 WHERE s.ID = ID AND s.AdvAmount <> 0;

    ELSEIF Identity = 'GetItemD' THEN
        SELECT i.ID, i.ItemName, i.SaleRate, 1 AS Qty, i.SaleRate AS amount
        FROM stkMstItem i
        WHERE i.ID = ID;
    END IF;
END //
DELIMITER ;
