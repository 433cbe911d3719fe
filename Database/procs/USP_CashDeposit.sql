DROP PROCEDURE IF EXISTS USP_CashDeposit;
DELIMITER //
-- Cash deposits of a branch's fee collection (tblCashDeposit; Fees_CashDeposit), chosen by Identity:
--   GridBind    (FY, BranchID, PageNumber[, search = part of who deposited, the remarks or the date dd/MM/yyyy])
--               ten deposits a page, newest first: ID, Branch, DepositDate (dd/MM/yyyy), DepositAmount, DepositBy,
--               Remarks, count (all matching rows)
--   Insert      (FY, BranchID, Date dd/MM/yyyy, DepositAmount, DepositBy, Remarks, UserID) adds a deposit
--   GetData     (ID) the deposit to edit: BranchID, DepositDate (dd/MM/yyyy), DepositAmount, DepositBy, Remarks
--   CashRecived (FY, BranchID, Date dd/MM/yyyy) PaidAmount: the cash the branch's fee receipts (not cancelled)
--               took that day
CREATE PROCEDURE USP_CashDeposit(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN `Date` VARCHAR(20),
    IN DepositAmount VARCHAR(20),
    IN DepositBy VARCHAR(200),
    IN Remarks VARCHAR(500),
    IN UserID VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN ID INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT c.ID, b.ShortCode AS Branch, DATE_FORMAT(c.DepositDate, '%d/%m/%Y') AS DepositDate,
               c.DepositAmount, c.DepositBy, c.Remarks,
               (SELECT COUNT(*) FROM tblCashDeposit x
                WHERE x.FY = FY AND x.BranchID = BranchID
                  AND (NULLIF(search, '') IS NULL OR x.DepositBy LIKE CONCAT('%', search, '%')
                       OR x.Remarks LIKE CONCAT('%', search, '%')
                       OR DATE_FORMAT(x.DepositDate, '%d/%m/%Y') = search)) AS count
        FROM tblCashDeposit c
        LEFT JOIN mstBranch b ON b.ID = c.BranchID
        WHERE c.FY = FY AND c.BranchID = BranchID
          AND (NULLIF(search, '') IS NULL OR c.DepositBy LIKE CONCAT('%', search, '%')
               OR c.Remarks LIKE CONCAT('%', search, '%')
               OR DATE_FORMAT(c.DepositDate, '%d/%m/%Y') = search)
        ORDER BY c.DepositDate DESC, c.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblCashDeposit (FY, BranchID, DepositDate, DepositAmount, DepositBy, Remarks, UserID, EntryDate)
        VALUES (FY, BranchID, STR_TO_DATE(`Date`, '%d/%m/%Y'), DepositAmount, DepositBy, Remarks, UserID, NOW());

    ELSEIF Identity = 'GetData' THEN
        SELECT c.BranchID, DATE_FORMAT(c.DepositDate, '%d/%m/%Y') AS DepositDate, c.DepositAmount, c.DepositBy, c.Remarks
        FROM tblCashDeposit c
        WHERE c.ID = ID;

    ELSEIF Identity = 'CashRecived' THEN
        SELECT COALESCE(SUM(f.PaidAmount), 0) AS PaidAmount
        FROM tblFee f
        WHERE f.FY = FY AND f.BranchID = BranchID
          AND f.ReceiptDate = STR_TO_DATE(`Date`, '%d/%m/%Y')
          AND f.PayMode = 'Cash' AND f.Cancel = FALSE;
    END IF;
END //
DELIMITER ;
