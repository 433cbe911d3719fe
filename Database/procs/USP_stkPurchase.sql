DROP PROCEDURE IF EXISTS USP_stkPurchase;
DELIMITER //
-- Purchases of inventory items (stkPurchase, stkPurchaseDetails) and the payments to the vendor
-- (stkPurchasePayment), chosen by Identity (dates come and go as dd/MM/yyyy):
--   BindVendor      the vendors: ID, VendorName
--   BindItem        the items: ID, ItemName
--   GridBind        (FY, PageNumber, 10 a page; Search = part of the vendor's name or the bill no.; SearchDate = the
--                   bill date) table 0: ID, BillNo, BillDate, RecdDate, VendorName, PurchaseQty, TotalAmount,
--                   paidAmount, Balance, count (all matching); table 1: TotalAmount, paidAmount of all matching
--   InsertPurchase  PurchaseID '0' and no ItemID: the bill (VendorID, BillDate, BillNo, RecdDate, PurchaseQty,
--                   TotalAmount, Remarks, UserID, FY); returns its new ID, or 0 when the vendor's bill no. is
--                   already in the year. With a PurchaseID and ItemID: one item of that bill (PurchaseQty,
--                   PurchaseRate, PurchaseAmount), which goes into stock; returns the row's ID
--   Update          (ID and the bill's values) the bill (its items stay)
--   Delete          (ID) the bill, its items (taken out of stock again) and its payments
--   GetData         (ID) table 0: the items: ID, ItemID, ItemName, PurchaseQty, PurchaseRate, PurchaseAmount;
--                   table 1: PurchaseID, VendorID, BillDate, BillNo, RecdDate, PurchaseQty, TotalAmount, Remarks
--   GetAmount       (ID) TotalAmount of the bill
--   calc            (ID) TotalAmount and paidAmount (paid so far)
--   StkPayment      (ID = the bill, FY, paymentDate, paymentAmount, PaymentMode, BankName, ChequeDate, InstNo,
--                   Remarks, UserID) records a payment
CREATE PROCEDURE USP_stkPurchase(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN SearchDate VARCHAR(20),
    IN PurchaseID VARCHAR(20),
    IN VendorID INT,
    IN BillDate VARCHAR(20),
    IN BillNo INT,
    IN RecdDate VARCHAR(20),
    IN PurchaseQty INT,
    IN TotalAmount INT,
    IN Remarks VARCHAR(500),
    IN UserID VARCHAR(20),
    IN Cancel VARCHAR(10),
    IN ItemID INT,
    IN PurchaseRate INT,
    IN PurchaseAmount INT,
    IN paymentDate VARCHAR(20),
    IN paymentAmount INT,
    IN PaymentMode VARCHAR(20),
    IN BankName VARCHAR(50),
    IN ChequeDate VARCHAR(20),
    IN InstNo VARCHAR(50)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vID INT DEFAULT NULL;
    DECLARE vPurchaseID INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    SET vID = CAST(NULLIF(TRIM(ID), '') AS INT);
    SET vPurchaseID = CAST(NULLIF(TRIM(PurchaseID), '') AS INT);

    IF Identity = 'BindVendor' THEN
        SELECT v.ID, v.VendorName
        FROM stkMstVendor v
        ORDER BY v.VendorName, v.ID;

    ELSEIF Identity = 'BindItem' THEN
        SELECT i.ID, i.ItemName
        FROM stkMstItem i
        ORDER BY i.ItemName, i.ID;

    ELSEIF Identity = 'GridBind' THEN
        SELECT t.*, COUNT(*) OVER () AS count
        FROM (
            SELECT p.ID, p.BillNo, DATE_FORMAT(p.BillDate, '%d/%m/%Y') AS BillDate,
                   DATE_FORMAT(p.RecdDate, '%d/%m/%Y') AS RecdDate, v.VendorName, p.PurchaseQty, p.TotalAmount,
                   COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS paidAmount,
                   p.TotalAmount - COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS Balance,
                   p.BillDate AS SortDate
            FROM stkPurchase p
            LEFT JOIN stkMstVendor v ON v.ID = p.VendorID
            WHERE p.FY = FY AND p.Cancel = FALSE
              AND (NULLIF(Search, '') IS NULL OR v.VendorName LIKE CONCAT('%', Search, '%') OR CAST(p.BillNo AS CHAR) = Search)
              AND (NULLIF(SearchDate, '') IS NULL OR p.BillDate = STR_TO_DATE(SearchDate, '%d/%m/%Y'))
        ) t
        ORDER BY t.SortDate DESC, t.ID DESC
        LIMIT 10 OFFSET vOffset;

        SELECT COALESCE(SUM(p.TotalAmount), 0) AS TotalAmount,
               COALESCE(SUM((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID)), 0) AS paidAmount
        FROM stkPurchase p
        LEFT JOIN stkMstVendor v ON v.ID = p.VendorID
        WHERE p.FY = FY AND p.Cancel = FALSE
          AND (NULLIF(Search, '') IS NULL OR v.VendorName LIKE CONCAT('%', Search, '%') OR CAST(p.BillNo AS CHAR) = Search)
          AND (NULLIF(SearchDate, '') IS NULL OR p.BillDate = STR_TO_DATE(SearchDate, '%d/%m/%Y'));

    ELSEIF Identity = 'InsertPurchase' AND ItemID IS NULL AND COALESCE(vPurchaseID, 0) = 0 THEN
        IF EXISTS (SELECT 1 FROM stkPurchase p
                   WHERE p.FY = FY AND p.VendorID = VendorID AND p.BillNo = BillNo AND p.Cancel = FALSE) THEN
            SELECT 0 AS ID;
        ELSE
            INSERT INTO stkPurchase (FY, VendorID, BillDate, BillNo, RecdDate, PurchaseQty, TotalAmount, Remarks, UserID,
                                     Cancel, EntryDate)
            VALUES (FY, VendorID, STR_TO_DATE(BillDate, '%d/%m/%Y'), BillNo, STR_TO_DATE(RecdDate, '%d/%m/%Y'),
                    COALESCE(PurchaseQty, 0), COALESCE(TotalAmount, 0), Remarks, CAST(NULLIF(UserID, '') AS INT),
                    COALESCE(Cancel, '0') = '1', NOW());
            SELECT LAST_INSERT_ID() AS ID;
        END IF;

    ELSEIF Identity = 'InsertPurchase' AND ItemID IS NOT NULL AND vPurchaseID > 0 THEN
        INSERT INTO stkPurchaseDetails (PurchaseID, ItemID, PurchaseQty, PurchaseRate, PurchaseAmount)
        SELECT vPurchaseID, ItemID, COALESCE(PurchaseQty, 0), COALESCE(PurchaseRate, 0), COALESCE(PurchaseAmount, 0)
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM stkPurchase p WHERE p.ID = vPurchaseID);
        SET vID = IF(ROW_COUNT() > 0, LAST_INSERT_ID(), 0);
        UPDATE stkMstItem i SET i.StockInHand = i.StockInHand + COALESCE(PurchaseQty, 0)
        WHERE i.ID = ItemID AND vID > 0;
        SELECT vID AS ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE stkPurchase p
        SET p.VendorID = VendorID, p.BillDate = STR_TO_DATE(BillDate, '%d/%m/%Y'), p.BillNo = BillNo,
            p.RecdDate = STR_TO_DATE(RecdDate, '%d/%m/%Y'), p.PurchaseQty = COALESCE(PurchaseQty, p.PurchaseQty),
            p.TotalAmount = COALESCE(TotalAmount, p.TotalAmount), p.Remarks = Remarks
        WHERE p.ID = vID;

    ELSEIF Identity = 'Delete' THEN
        UPDATE stkMstItem i
        JOIN (SELECT d.ItemID, SUM(d.PurchaseQty) AS Qty FROM stkPurchaseDetails d WHERE d.PurchaseID = vID GROUP BY d.ItemID) q
          ON q.ItemID = i.ID
        SET i.StockInHand = i.StockInHand - q.Qty;
        DELETE y FROM stkPurchasePayment y WHERE y.PurchaseID = vID;
        DELETE d FROM stkPurchaseDetails d WHERE d.PurchaseID = vID;
        DELETE p FROM stkPurchase p WHERE p.ID = vID;

    ELSEIF Identity = 'GetData' THEN
        SELECT d.ID, d.ItemID, i.ItemName, d.PurchaseQty, d.PurchaseRate, d.PurchaseAmount
        FROM stkPurchaseDetails d
        LEFT JOIN stkMstItem i ON i.ID = d.ItemID
        WHERE d.PurchaseID = vID
        ORDER BY d.ID;

        SELECT p.ID AS PurchaseID, COALESCE(p.VendorID, 0) AS VendorID, DATE_FORMAT(p.BillDate, '%d/%m/%Y') AS BillDate,
               p.BillNo, DATE_FORMAT(p.RecdDate, '%d/%m/%Y') AS RecdDate, p.PurchaseQty, p.TotalAmount, p.Remarks
        FROM stkPurchase p
        WHERE p.ID = vID;

    ELSEIF Identity = 'GetAmount' THEN
        SELECT p.TotalAmount
        FROM stkPurchase p
        WHERE p.ID = vID;

    ELSEIF Identity = 'calc' THEN
        SELECT p.TotalAmount,
               COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS paidAmount
        FROM stkPurchase p
        WHERE p.ID = vID;

    ELSEIF Identity = 'StkPayment' THEN
        INSERT INTO stkPurchasePayment (FY, PurchaseID, PaymentDate, PaymentAmount, PaymentMode, BankName, ChequeDate,
                                        InstNo, Remarks, UserID, EntryDate)
        SELECT FY, vID, STR_TO_DATE(paymentDate, '%d/%m/%Y'), paymentAmount, PaymentMode, BankName,
               STR_TO_DATE(NULLIF(ChequeDate, ''), '%d/%m/%Y'), InstNo, Remarks, CAST(NULLIF(UserID, '') AS INT), NOW()
        FROM DUAL
        WHERE paymentAmount > 0 AND EXISTS (SELECT 1 FROM stkPurchase p WHERE p.ID = vID);
    END IF;
END //
DELIMITER ;
