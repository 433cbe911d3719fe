DROP PROCEDURE IF EXISTS USP_stkReturn;
DELIMITER //
-- Items buyers return (stkReturn, stkReturnDetails), chosen by Identity (dates come and go as dd/MM/yyyy):
--   GridBind  (FY, PageNumber, 10 a page; Search = part of the buyer's name or the bill no.) ID, BillNo, BillDate,
--             ReturnDate, CustName, ReturnQty, TotalAmount, AuthorisedBY, Remarks, count (all matching)
--   Insert    ReturnID '0' and no ItemID: the return (FY, BillDate, Billno, ReturnDate, CustName, ReturnQty,
--             TotalAmount, Remarks, AuthorisedBY, UserID, cancel); returns its new ID. With a ReturnID and ItemID:
--             one returned item (ReturnQty, ReturnRate, ReturnAmount), which goes back into stock; returns its ID
--   Update    (ID, BillDate, Billno, ReturnDate, CustName, TotalAmount, Remarks, AuthorisedBY) the return (its items stay)
--   GetData   (ID) one row an item: ID (the return's), ItemID, ItemName, ReturnQty, ReturnRate, ReturnAmount, and
--             the return's BillDate, BillNo, ReturnDate, CustName, TotalAmount, Remarks, AuthorisedBY
--   Delete    (ID) the return and its items (taken out of stock again)
CREATE PROCEDURE USP_stkReturn(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN ReturnID VARCHAR(20),
    IN BillDate VARCHAR(20),
    IN Billno INT,
    IN ReturnDate VARCHAR(20),
    IN CustName VARCHAR(200),
    IN ReturnQty INT,
    IN TotalAmount INT,
    IN Remarks VARCHAR(500),
    IN AuthorisedBY VARCHAR(200),
    IN UserID VARCHAR(20),
    IN cancel VARCHAR(10),
    IN ItemID INT,
    IN ReturnRate INT,
    IN ReturnAmount INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vID INT DEFAULT NULL;
    DECLARE vReturnID INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    SET vID = CAST(NULLIF(TRIM(ID), '') AS INT);
    SET vReturnID = CAST(NULLIF(TRIM(ReturnID), '') AS INT);

    IF Identity = 'GridBind' THEN
        SELECT r.ID, r.BillNo, DATE_FORMAT(r.BillDate, '%d/%m/%Y') AS BillDate,
               DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate, r.CustName, r.ReturnQty, r.TotalAmount,
               r.AuthorisedBY, r.Remarks, COUNT(*) OVER () AS count
        FROM stkReturn r
        WHERE r.FY = FY AND r.Cancel = FALSE
          AND (NULLIF(Search, '') IS NULL OR r.CustName LIKE CONCAT('%', Search, '%') OR CAST(r.BillNo AS CHAR) = Search)
        ORDER BY r.ReturnDate DESC, r.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' AND ItemID IS NULL AND COALESCE(vReturnID, 0) = 0 THEN
        INSERT INTO stkReturn (FY, BillDate, BillNo, ReturnDate, CustName, ReturnQty, TotalAmount, Remarks, AuthorisedBY,
                               UserID, Cancel, EntryDate)
        VALUES (FY, STR_TO_DATE(NULLIF(BillDate, ''), '%d/%m/%Y'), Billno, STR_TO_DATE(ReturnDate, '%d/%m/%Y'), CustName,
                COALESCE(ReturnQty, 0), COALESCE(TotalAmount, 0), Remarks, AuthorisedBY, CAST(NULLIF(UserID, '') AS INT),
                COALESCE(cancel, '0') = '1', NOW());
        SELECT LAST_INSERT_ID() AS ID;

    ELSEIF Identity = 'Insert' AND ItemID IS NOT NULL AND vReturnID > 0 THEN
        INSERT INTO stkReturnDetails (ReturnID, ItemID, ReturnQty, ReturnRate, ReturnAmount)
        SELECT vReturnID, ItemID, COALESCE(ReturnQty, 0), COALESCE(ReturnRate, 0), COALESCE(ReturnAmount, 0)
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM stkReturn r WHERE r.ID = vReturnID);
        SET vID = IF(ROW_COUNT() > 0, LAST_INSERT_ID(), 0);
        UPDATE stkMstItem i SET i.StockInHand = i.StockInHand + COALESCE(ReturnQty, 0)
        WHERE i.ID = ItemID AND vID > 0;
        SELECT vID AS ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE stkReturn r
        SET r.BillDate = STR_TO_DATE(NULLIF(BillDate, ''), '%d/%m/%Y'), r.BillNo = Billno,
            r.ReturnDate = STR_TO_DATE(ReturnDate, '%d/%m/%Y'), r.CustName = CustName,
            r.TotalAmount = COALESCE(TotalAmount, r.TotalAmount), r.Remarks = Remarks, r.AuthorisedBY = AuthorisedBY
        WHERE r.ID = vID;

    ELSEIF Identity = 'GetData' THEN
        SELECT r.ID, d.ItemID, i.ItemName, d.ReturnQty, d.ReturnRate, d.ReturnAmount,
               DATE_FORMAT(r.BillDate, '%d/%m/%Y') AS BillDate, r.BillNo, DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate,
               r.CustName, r.TotalAmount, r.Remarks, r.AuthorisedBY
        FROM stkReturn r
        LEFT JOIN stkReturnDetails d ON d.ReturnID = r.ID
        LEFT JOIN stkMstItem i ON i.ID = d.ItemID
        WHERE r.ID = vID
        ORDER BY d.ID;

    ELSEIF Identity = 'Delete' THEN
        UPDATE stkMstItem i
        JOIN (SELECT d.ItemID, SUM(d.ReturnQty) AS Qty FROM stkReturnDetails d WHERE d.ReturnID = vID GROUP BY d.ItemID) q
          ON q.ItemID = i.ID
        SET i.StockInHand = i.StockInHand - q.Qty;
        DELETE d FROM stkReturnDetails d WHERE d.ReturnID = vID;
        DELETE r FROM stkReturn r WHERE r.ID = vID;
    END IF;
END //
DELIMITER ;
