DROP PROCEDURE IF EXISTS USP_tblFeeRefund;
DELIMITER //
-- Fee refunds (Fees_FeeRefund): a refund is a tblFee row of FeeType 'Refund' (ReceiptNo 'RF1', 'RF2' ... a series of
-- its own for the branch and year; PaidAmount the amount paid back) with its heads in tblFeeDetails (FeePaid: the
-- head's amount paid back). Dates are dd/MM/yyyy text; amounts come back as whole numbers. Chosen by Identity:
--   GridBind   (FY, BranchID, PaymentMode ('All' or empty: all), Cancel (1: the cancelled refunds, else the others),
--              Searchdate, SearchName (admission no. or name), SearchReceiptNo (refund or cheque no.), PageNumber)
--              table 0: ten refunds a page: ID, ReceiptNo, ReceiptDate, AdmissionNo, StudentName, Class, PaymentMode,
--              ChequeNo, PayableAmount, PaidAmount, AnyFeeRemarks, count (all matching); table 1: their totals:
--              PayableAmount, Paid
--   GetPaidFee (FY, BranchID, AdmissionID) the student's fee heads with what is paid on them in the year (the receipts
--              not cancelled less the refunds not cancelled), those with something paid: FeeHeaderID, FeeHeaderCode,
--              FeeHeaderName, PAdvance, PDue, FeeAmount (paid), ConcAmount, ToPayAmount, paid (to pay back: all of it),
--              Due, Adv; table 1: the totals FeeAmount, paid
--   SaveRefund (FY, BranchID, UserID, AdmissionID, ReceiptDate, PayableAmount, PaidAmount, PaymentMode, ChequeNo, BankID,
--              CheqDate, BankBranch, AnyFeeRemarks, UDT_FeeDetails: a JSON array of {FeeHeaderID, Fees, FeePaid, ...})
--              the refund with its heads: feeid, ReceiptNo. No row (nothing saved) when nothing is paid back or a head
--              would be paid back more than is paid on it.
--   EditData   (ID) the refund's heads with the refund: FeeHeaderID, FeeHeaderCode, FeeHeaderName, PAdvance, PDue,
--              FeeAmount, ConcAmount, ToPayAmount, paid, Due, Adv, ReceiptDate, ReceiptNo, AdmissionNo, PaymentMode,
--              ChequeNo, BankID, CheqDate, BankBranch, PaidAmount, AnyFeeRemarks
CREATE PROCEDURE USP_tblFeeRefund(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN UserID VARCHAR(20),
    IN AdmissionID INT,
    IN ReceiptDate VARCHAR(30),
    IN PaymentMode VARCHAR(50),
    IN Cancel VARCHAR(5),
    IN PageNumber INT,
    IN SearchName VARCHAR(200),
    IN SearchReceiptNo VARCHAR(100),
    IN Searchdate VARCHAR(30),
    IN PayableAmount DECIMAL(12,2),
    IN PaidAmount DECIMAL(12,2),
    IN ChequeNo VARCHAR(50),
    IN BankID VARCHAR(20),
    IN CheqDate VARCHAR(30),
    IN BankBranch VARCHAR(200),
    IN AnyFeeRemarks VARCHAR(500),
    IN ChequeBounce BOOLEAN,
    IN UDT_FeeDetails LONGTEXT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vNo INT DEFAULT 0;
    DECLARE vID INT DEFAULT 0;

    IF Identity = 'GridBind' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpRefunds;
        CREATE TEMPORARY TABLE tmpRefunds AS
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, a.AdmissionNo, a.StudentName,
               c.Class, f.PayMode AS PaymentMode, f.ChequeNo, CAST(f.TotalAmount AS SIGNED) AS PayableAmount,
               CAST(f.PaidAmount AS SIGNED) AS PaidAmount, f.AnyFeeRemarks
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE f.FY = FY AND f.FeeType = 'Refund'
          AND (NULLIF(BranchID, '') IS NULL OR f.BranchID = BranchID)
          AND f.Cancel = (COALESCE(Cancel, '0') IN ('1', 'True'))
          AND (NULLIF(PaymentMode, '') IS NULL OR PaymentMode = 'All' OR f.PayMode = PaymentMode)
          AND (NULLIF(Searchdate, '') IS NULL OR f.ReceiptDate = STR_TO_DATE(Searchdate, '%d/%m/%Y'))
          AND (NULLIF(SearchName, '') IS NULL OR a.AdmissionNo = SearchName
               OR a.StudentName LIKE CONCAT('%', SearchName, '%'))
          AND (NULLIF(SearchReceiptNo, '') IS NULL OR f.ReceiptNo = SearchReceiptNo OR f.ChequeNo = SearchReceiptNo);
        SELECT t.*, (SELECT COUNT(*) FROM tmpRefunds) AS count
        FROM tmpRefunds t
        ORDER BY t.ID DESC
        LIMIT 10 OFFSET vOffset;
        SELECT COALESCE(SUM(t.PayableAmount), 0) AS PayableAmount, COALESCE(SUM(t.PaidAmount), 0) AS Paid
        FROM tmpRefunds t;
        DROP TEMPORARY TABLE IF EXISTS tmpRefunds;

    ELSEIF Identity = 'GetPaidFee' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpPaid;
        CREATE TEMPORARY TABLE tmpPaid AS
        SELECT d.FeeHeaderID, h.FeeHeaderCode, COALESCE(h.FeeHeaderName, 'Transport') AS FeeHeaderName,
               CAST(SUM(CASE WHEN f.FeeType = 'Refund' THEN -d.FeePaid ELSE d.FeePaid END) AS SIGNED) AS Paid,
               MIN(h.OrderID) AS OrderID
        FROM tblFee f
        JOIN tblFeeDetails d ON d.FeeID = f.ID
        LEFT JOIN mstFeeHeader h ON h.ID = d.FeeHeaderID
        WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
        GROUP BY d.FeeHeaderID, h.FeeHeaderCode, h.FeeHeaderName
        HAVING Paid > 0;
        SELECT t.FeeHeaderID, t.FeeHeaderCode, t.FeeHeaderName, 0 AS PAdvance, 0 AS PDue, t.Paid AS FeeAmount,
               0 AS ConcAmount, t.Paid AS ToPayAmount, t.Paid AS paid, 0 AS Due, 0 AS Adv
        FROM tmpPaid t
        ORDER BY t.OrderID, t.FeeHeaderName;
        SELECT COALESCE(SUM(t.Paid), 0) AS FeeAmount, COALESCE(SUM(t.Paid), 0) AS paid
        FROM tmpPaid t;
        DROP TEMPORARY TABLE IF EXISTS tmpPaid;

    ELSEIF Identity = 'SaveRefund' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpRefundHeads;
        CREATE TEMPORARY TABLE tmpRefundHeads AS
        SELECT j.FeeHeaderID, COALESCE(j.Fees, 0) AS Fees, COALESCE(j.FeePaid, 0) AS FeePaid,
               COALESCE((SELECT SUM(CASE WHEN f.FeeType = 'Refund' THEN -d.FeePaid ELSE d.FeePaid END)
                         FROM tblFee f JOIN tblFeeDetails d ON d.FeeID = f.ID
                         WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
                           AND d.FeeHeaderID = j.FeeHeaderID), 0) AS Paid
        FROM JSON_TABLE(COALESCE(UDT_FeeDetails, '[]'), '$[*]' COLUMNS (
                 FeeHeaderID INT PATH '$.FeeHeaderID',
                 Fees INT PATH '$.Fees',
                 FeePaid INT PATH '$.FeePaid')) j;
        IF EXISTS (SELECT 1 FROM tmpRefundHeads t WHERE t.FeePaid > 0)
           AND NOT EXISTS (SELECT 1 FROM tmpRefundHeads t WHERE t.FeePaid < 0 OR t.FeePaid > t.Paid) THEN
            SELECT COALESCE(MAX(CAST(SUBSTRING(f.ReceiptNo, 3) AS UNSIGNED)), 0) + 1 INTO vNo
            FROM tblFee f
            WHERE f.FY = FY AND f.FeeType = 'Refund' AND f.BranchID <=> NULLIF(BranchID, '') AND f.ReceiptNo LIKE 'RF%';
            INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, TotalAmount, PaidAmount,
                                PayMode, ChequeNo, BankID, CheqDate, BankBranch, AnyFeeRemarks, ChequeBounce, UserID)
            VALUES (FY, NULLIF(BranchID, ''), AdmissionID, CONCAT('RF', vNo), STR_TO_DATE(ReceiptDate, '%d/%m/%Y'),
                    'Refund', COALESCE(PayableAmount, 0), COALESCE(PaidAmount, 0), PaymentMode, NULLIF(ChequeNo, ''),
                    NULLIF(NULLIF(BankID, ''), '0'), STR_TO_DATE(NULLIF(CheqDate, ''), '%d/%m/%Y'),
                    NULLIF(BankBranch, ''), AnyFeeRemarks, COALESCE(ChequeBounce, FALSE), NULLIF(UserID, ''));
            SET vID = LAST_INSERT_ID();
            INSERT INTO tblFeeDetails (FeeID, FY, FeeHeaderID, Fees, FeeToPay, FeePaid)
            SELECT vID, FY, t.FeeHeaderID, t.Fees, t.Fees, t.FeePaid
            FROM tmpRefundHeads t
            WHERE t.FeePaid > 0;
            SELECT vID AS feeid, CONCAT('RF', vNo) AS ReceiptNo;
        END IF;
        DROP TEMPORARY TABLE IF EXISTS tmpRefundHeads;

    ELSEIF Identity = 'EditData' THEN
        SELECT d.FeeHeaderID, h.FeeHeaderCode, COALESCE(h.FeeHeaderName, 'Transport') AS FeeHeaderName,
               0 AS PAdvance, 0 AS PDue, d.Fees AS FeeAmount, 0 AS ConcAmount, d.FeeToPay AS ToPayAmount,
               d.FeePaid AS paid, 0 AS Due, 0 AS Adv,
               DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.ReceiptNo, a.AdmissionNo,
               f.PayMode AS PaymentMode, f.ChequeNo, COALESCE(f.BankID, 0) AS BankID,
               DATE_FORMAT(f.CheqDate, '%d/%m/%Y') AS CheqDate, f.BankBranch,
               CAST(f.PaidAmount AS SIGNED) AS PaidAmount, f.AnyFeeRemarks
        FROM tblFee f
        JOIN tblFeeDetails d ON d.FeeID = f.ID
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstFeeHeader h ON h.ID = d.FeeHeaderID
        WHERE f.ID = ID AND f.FeeType = 'Refund'
        ORDER BY d.ID;
    END IF;
END //
DELIMITER ;
