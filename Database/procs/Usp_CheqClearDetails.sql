DROP PROCEDURE IF EXISTS Usp_CheqClearDetails;
DELIMITER //
-- Clearing of the fee receipts paid by cheque or draft (tblFee, PayMode not 'Cash', with a cheque no.; Fees_ChequeClear),
-- chosen by Identity. Dates are dd/MM/yyyy text.
--   AllGridBind (FY, BranchId, Status ('Clear': cleared, else pending), search / ChequeNo / AdmissionNo (the same
--               text: a name, a cheque no. or an admission no.), PageNumber) ten receipts a page: ID, ReceiptNo,
--               ReceiptDate, AdmissionNo, StudentName, Class, PaymentMode, ChequeNo, CheqDate, Bank, BankBranch,
--               Amount, ChequeClearAmount, ChequeClearDate, count (all matching); receipts cancelled or bounced left out
--   Update      (ID, ChequeClearDate, ChequeClearAmount (empty: ChequeAmount)) marks the cheque cleared
CREATE PROCEDURE Usp_CheqClearDetails(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchId VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN ChequeNo VARCHAR(50),
    IN AdmissionNo VARCHAR(50),
    IN Status VARCHAR(20),
    IN ChequeClearAmount VARCHAR(20),
    IN ChequeAmount VARCHAR(20),
    IN ChequeClearDate VARCHAR(30)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'AllGridBind' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpCheques;
        CREATE TEMPORARY TABLE tmpCheques AS
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, a.AdmissionNo, a.StudentName,
               c.Class, f.PayMode AS PaymentMode, f.ChequeNo, DATE_FORMAT(f.CheqDate, '%d/%m/%Y') AS CheqDate,
               bk.FullName AS Bank, f.BankBranch, CAST(f.PaidAmount AS SIGNED) AS Amount,
               CAST(f.ChequeClearAmount AS SIGNED) AS ChequeClearAmount,
               DATE_FORMAT(f.ChequeClearDate, '%d/%m/%Y') AS ChequeClearDate
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters bk ON bk.ID = f.BankID
        WHERE f.FY = FY AND f.Cancel = FALSE AND f.ChequeBounce = FALSE
          AND COALESCE(f.PayMode, 'Cash') <> 'Cash' AND NULLIF(f.ChequeNo, '') IS NOT NULL
          AND COALESCE(f.FeeType, '') <> 'Refund'
          AND (NULLIF(BranchId, '') IS NULL OR f.BranchID = BranchId)
          AND (CASE WHEN Status = 'Clear' THEN f.ChequeClearDate IS NOT NULL ELSE f.ChequeClearDate IS NULL END)
          AND (NULLIF(search, '') IS NULL OR a.StudentName LIKE CONCAT('%', search, '%')
               OR f.ChequeNo = ChequeNo OR a.AdmissionNo = AdmissionNo);
        SELECT t.*, (SELECT COUNT(*) FROM tmpCheques) AS count
        FROM tmpCheques t
        ORDER BY t.ID DESC
        LIMIT 10 OFFSET vOffset;
        DROP TEMPORARY TABLE IF EXISTS tmpCheques;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblFee f
        SET f.ChequeClearDate = STR_TO_DATE(ChequeClearDate, '%d/%m/%Y'),
            f.ChequeClearAmount = CAST(COALESCE(NULLIF(TRIM(ChequeClearAmount), ''), ChequeAmount) AS DECIMAL(12,2))
        WHERE f.ID = ID AND STR_TO_DATE(ChequeClearDate, '%d/%m/%Y') IS NOT NULL;
    END IF;
END //
DELIMITER ;
