DROP PROCEDURE IF EXISTS USP_CheqBounceDetails;
DELIMITER //
-- Bounced cheques / drafts of fee receipts (tblChequeBounce; Fees_CheqBounceDetail), chosen by Identity. Dates are
-- dd/MM/yyyy text.
--   CheqGridBind (ChequeNo, BankID, FY) the year's receipts paid by that cheque of that bank, not cancelled nor bounced:
--                ID (the receipt), ReceiptNo, ReceiptDate, AdmissionID, AdmissionNo, StudentName, Class, Section,
--                SMSALERT (the number the school's SMS go to), ChequeNo, CheqDate, BankName, PaidAmount, FeeMonths
--   Insert       (FY, BranchID, UserID, FeeID, ReceiptNo, ChequeBounceReasonID, ChequeBounceDate) records the bounce and
--                marks the receipt bounced and cancelled; only a receipt paid by cheque / draft, not cancelled, the
--                student's last receipt of the year not cancelled, with a reason and a date
--   GetNextFeeDetails (FeeID, Fy) why Insert refused it: Errormsg
--   AllGridBind  (FY, PageNumber, search / ChequeNo / AdmissionNo (the same text: a name, a cheque no. or an admission
--                no.)) ten bounces a page: ID, ReceiptNo, ReceiptDate, AdmissionNo, StudentName, Class, ChequeNo,
--                BankName, PaidAmount, ChequeBounceDate, Reason, count (all matching)
--   Delete       (ID) takes a bounce back: the receipt counts as paid again
CREATE PROCEDURE USP_CheqBounceDetails(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN UserID VARCHAR(20),
    IN FeeID INT,
    IN ReceiptNo VARCHAR(50),
    IN ChequeBounceReasonID INT,
    IN ChequeBounceDate VARCHAR(30),
    IN ChequeNo VARCHAR(50),
    IN BankID INT,
    IN AdmissionNo VARCHAR(50),
    IN search VARCHAR(200),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vLater VARCHAR(50) DEFAULT NULL;
    DECLARE vFeeID INT DEFAULT NULL;

    IF Identity = 'CheqGridBind' THEN
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, a.ID AS AdmissionID, a.AdmissionNo,
               a.StudentName, c.Class, s.FullName AS Section, a.SMSALERT, f.ChequeNo,
               DATE_FORMAT(f.CheqDate, '%d/%m/%Y') AS CheqDate, bk.FullName AS BankName,
               CAST(f.PaidAmount AS SIGNED) AS PaidAmount, f.Months AS FeeMonths
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstMasters bk ON bk.ID = f.BankID
        WHERE f.FY = FY AND f.Cancel = FALSE AND f.ChequeBounce = FALSE
          AND f.ChequeNo = TRIM(ChequeNo) AND f.BankID = BankID
        ORDER BY f.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblChequeBounce (FY, BranchID, FeeID, ReceiptNo, ChequeBounceReasonID, ChequeBounceDate, UserID,
                                     EntryDate)
        SELECT f.FY, COALESCE(f.BranchID, NULLIF(BranchID, '')), f.ID, f.ReceiptNo, ChequeBounceReasonID,
               STR_TO_DATE(ChequeBounceDate, '%d/%m/%Y'), NULLIF(UserID, ''), NOW()
        FROM tblFee f
        WHERE f.ID = FeeID AND f.Cancel = FALSE AND f.ChequeBounce = FALSE
          AND COALESCE(f.PayMode, 'Cash') <> 'Cash' AND NULLIF(f.ChequeNo, '') IS NOT NULL
          AND COALESCE(ChequeBounceReasonID, 0) > 0 AND STR_TO_DATE(ChequeBounceDate, '%d/%m/%Y') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblFee n
                          WHERE n.AdmissionID = f.AdmissionID AND n.FY = f.FY AND n.Cancel = FALSE AND n.ID > f.ID);
        SET vFeeID = IF(ROW_COUNT() > 0, FeeID, NULL);
        UPDATE tblFee f
        SET f.ChequeBounce = TRUE, f.Cancel = TRUE, f.CancelUserID = NULLIF(UserID, ''), f.CancelDate = NOW()
        WHERE f.ID = vFeeID;

    ELSEIF Identity = 'GetNextFeeDetails' THEN
        SELECT n.ReceiptNo INTO vLater
        FROM tblFee f
        JOIN tblFee n ON n.AdmissionID = f.AdmissionID AND n.FY = f.FY AND n.Cancel = FALSE AND n.ID > f.ID
        WHERE f.ID = FeeID
        ORDER BY n.ID
        LIMIT 1;
        SELECT CASE
                 WHEN f.ID IS NULL THEN 'Receipt not found.'
                 WHEN f.ChequeBounce THEN CONCAT('Cheque of receipt no. ', f.ReceiptNo, ' is already bounced.')
                 WHEN f.Cancel THEN CONCAT('Receipt no. ', f.ReceiptNo, ' is cancelled.')
                 WHEN COALESCE(f.PayMode, 'Cash') = 'Cash' OR NULLIF(f.ChequeNo, '') IS NULL
                   THEN CONCAT('Receipt no. ', f.ReceiptNo, ' was not paid by cheque.')
                 WHEN vLater IS NOT NULL
                   THEN CONCAT('Receipt no. ', vLater, ' was taken after receipt no. ', f.ReceiptNo,
                               '; cancel it before the cheque bounce.')
                 ELSE 'Select the bounce reason and enter the bounce date (dd/MM/yyyy).'
               END AS Errormsg
        FROM (SELECT 1 AS x) d
        LEFT JOIN tblFee f ON f.ID = FeeID;

    ELSEIF Identity = 'AllGridBind' THEN
        SELECT b.ID, b.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, a.AdmissionNo, a.StudentName,
               c.Class, f.ChequeNo, bk.FullName AS BankName, CAST(f.PaidAmount AS SIGNED) AS PaidAmount,
               DATE_FORMAT(b.ChequeBounceDate, '%d/%m/%Y') AS ChequeBounceDate, r.FullName AS Reason,
               COUNT(*) OVER () AS count
        FROM tblChequeBounce b
        JOIN tblFee f ON f.ID = b.FeeID
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters bk ON bk.ID = f.BankID
        LEFT JOIN mstMasters r ON r.ID = b.ChequeBounceReasonID
        WHERE b.FY = FY
          AND (NULLIF(search, '') IS NULL OR a.StudentName LIKE CONCAT('%', search, '%')
               OR f.ChequeNo = ChequeNo OR a.AdmissionNo = AdmissionNo)
        ORDER BY b.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Delete' THEN
        SELECT b.FeeID INTO vFeeID FROM tblChequeBounce b WHERE b.ID = ID;
        UPDATE tblFee f
        SET f.ChequeBounce = FALSE, f.Cancel = FALSE, f.CancelUserID = NULL, f.CancelDate = NULL
        WHERE f.ID = vFeeID AND f.ChequeBounce = TRUE;
        DELETE b FROM tblChequeBounce b
        WHERE b.ID = ID;
    END IF;
END //
DELIMITER ;
