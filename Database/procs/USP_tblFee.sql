DROP PROCEDURE IF EXISTS USP_tblFee;
DELIMITER //
-- Fee receipts (tblFee, tblFeeDetails; Fees_FeeCollection), chosen by Identity. Dates are dd/MM/yyyy text;
-- amounts come back as whole numbers.
--   TRNSPRTGRDBND  (BranchID, FY, PaymentMode (empty: all), Cancel (1: the cancelled receipts, else the others),
--                  Searchdate, SearchName (admission no. or name), SearchReceiptNo (receipt or cheque no.), PageNumber)
--                  table 0: ten receipts a page: ID, ReceiptNo, ReceiptDate, AdmissionNo, StudentName, Class,
--                  FeeType, FeeMonths, PaidAmount, PaymentMode, ChequeNo, Status, count (all matching);
--                  table 1: their totals: Paid, Due, adv
--   trptLastRptDetail (FY, AdmissionID) the student's receipts of the year, newest first: ID, ReceiptNo,
--                  ReceiptDate, FeeType, FeeMonths, PaidAmount, DueAmount, AdvAmount
--   GetTRptCode    (BranchID) the receipt print-out: ShortName (the branch's code), CRPName (its report file)
--   validateDays   (ReceiptDate) 11 when the date is today or later, else 0
--   Update         (ID, ReceiptDate, PaymentMode, AnyFeeRemarks, ChequeNo, BankID, CheqDate, BankBranch)
--   LastFyDue      (FY, AdmissionNo) a row when the student's last receipt of an earlier year left a due: ID, DueAmount
--   getfeeid1      (ID) table 0: feeid, Admissionid, BranchID; table 1: ShortName, CRPName
--   LastReceiptDetail (FY, AdmissionID[, BranchID]) the student's receipts of the year (refunds too), newest first: ID,
--                  ReceiptNo, ReceiptDate, FeeType, FeeMonths, PaidAmount, PaymentMode (Fees_FeeRefund)
--   GetRptCode     (BranchID) ShortName, CRPName of the fee receipt print-out;  getfeeid (ID) as getfeeid1, for it
--   EditData       (ID) the receipt's heads with the receipt: FeeHeaderID, FeeHeaderCode, FeeHeaderName, PAdvance, PDue,
--                  FeeAmount, ConcAmount, ToPayAmount, paid, Due, Adv, ReceiptDate, ReceiptNo, FeeType, AdmissionNo,
--                  PaymentMode, ChequeNo, BankID, CheqDate, BankBranch, PayableAmount, PaidAmount, AdvAmount, DueAmount
--   Delete         (ID, CancelUserID) cancels the receipt when it is the student's last one of the year not cancelled
CREATE PROCEDURE USP_tblFee(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN UserID VARCHAR(20),
    IN ReceiptDate VARCHAR(30),
    IN PaymentMode VARCHAR(50),
    IN Cancel VARCHAR(5),
    IN PageNumber INT,
    IN SearchName VARCHAR(200),
    IN SearchReceiptNo VARCHAR(100),
    IN Searchdate VARCHAR(30),
    IN AnyFeeRemarks VARCHAR(500),
    IN ChequeNo VARCHAR(50),
    IN BankID VARCHAR(20),
    IN CheqDate VARCHAR(30),
    IN BankBranch VARCHAR(200),
    IN CancelUserID VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vLater INT DEFAULT 0;
    DECLARE vAdm INT DEFAULT NULL;
    DECLARE vFY VARCHAR(20) DEFAULT NULL;

    IF Identity = 'TRNSPRTGRDBND' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpReceipts;
        CREATE TEMPORARY TABLE tmpReceipts AS
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, a.AdmissionNo, a.StudentName,
               c.Class, f.FeeType, f.Months AS FeeMonths, CAST(f.PaidAmount AS SIGNED) AS PaidAmount,
               CAST(f.DueAmount AS SIGNED) AS DueAmount, CAST(f.AdvAmount AS SIGNED) AS AdvAmount,
               f.PayMode AS PaymentMode, f.ChequeNo, CASE WHEN f.Cancel THEN 'Cancelled' ELSE 'Paid' END AS Status
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE f.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR f.BranchID = BranchID)
          AND f.Cancel = (COALESCE(Cancel, '0') IN ('1', 'True'))
          AND (NULLIF(PaymentMode, '') IS NULL OR f.PayMode = PaymentMode)
          AND (NULLIF(Searchdate, '') IS NULL OR f.ReceiptDate = STR_TO_DATE(Searchdate, '%d/%m/%Y'))
          AND (NULLIF(SearchName, '') IS NULL OR a.AdmissionNo = SearchName
               OR a.StudentName LIKE CONCAT('%', SearchName, '%'))
          AND (NULLIF(SearchReceiptNo, '') IS NULL OR f.ReceiptNo = SearchReceiptNo OR f.ChequeNo = SearchReceiptNo);
        SELECT t.ID, t.ReceiptNo, t.ReceiptDate, t.AdmissionNo, t.StudentName, t.Class, t.FeeType, t.FeeMonths,
               t.PaidAmount, t.PaymentMode, t.ChequeNo, t.Status, (SELECT COUNT(*) FROM tmpReceipts) AS count
        FROM tmpReceipts t
        ORDER BY t.ID DESC
        LIMIT 10 OFFSET vOffset;
        SELECT COALESCE(SUM(t.PaidAmount), 0) AS Paid, COALESCE(SUM(t.DueAmount), 0) AS Due,
               COALESCE(SUM(t.AdvAmount), 0) AS adv
        FROM tmpReceipts t;
        DROP TEMPORARY TABLE IF EXISTS tmpReceipts;

    ELSEIF Identity = 'trptLastRptDetail' THEN
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.FeeType, f.Months AS FeeMonths,
               CAST(f.PaidAmount AS SIGNED) AS PaidAmount, CAST(f.DueAmount AS SIGNED) AS DueAmount,
               CAST(f.AdvAmount AS SIGNED) AS AdvAmount
        FROM tblFee f
        WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
        ORDER BY f.ID DESC;

    ELSEIF Identity = 'GetTRptCode' THEN
        SELECT b.ShortCode AS ShortName, 'TptFeeReceiptPrint.rpt' AS CRPName
        FROM mstBranch b
        WHERE b.ID = BranchID;

    ELSEIF Identity = 'validateDays' THEN
        SELECT CASE WHEN STR_TO_DATE(ReceiptDate, '%d/%m/%Y') >= CURDATE() THEN 11 ELSE 0 END AS Result;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblFee f
        SET f.ReceiptDate = STR_TO_DATE(ReceiptDate, '%d/%m/%Y'), f.PayMode = PaymentMode,
            f.AnyFeeRemarks = AnyFeeRemarks, f.ChequeNo = NULLIF(ChequeNo, ''),
            f.BankID = NULLIF(NULLIF(BankID, ''), '0'), f.CheqDate = STR_TO_DATE(NULLIF(CheqDate, ''), '%d/%m/%Y'),
            f.BankBranch = NULLIF(BankBranch, '')
        WHERE f.ID = ID;

    ELSEIF Identity = 'LastFyDue' THEN
        SELECT x.ID, CAST(x.DueAmount AS SIGNED) AS DueAmount
        FROM (SELECT f.ID, f.DueAmount
              FROM tblFee f
              JOIN tblAdmission a ON a.ID = f.AdmissionID
              WHERE a.AdmissionNo = TRIM(AdmissionNo) AND f.FY < FY AND f.Cancel = FALSE
              ORDER BY f.FY DESC, f.ID DESC
              LIMIT 1) x
        WHERE x.DueAmount > 0;

    ELSEIF Identity = 'LastReceiptDetail' THEN
        -- Fees_FeeRefund: the student's receipts and refunds of the year, newest first.
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.FeeType, f.Months AS FeeMonths,
               CAST(f.PaidAmount AS SIGNED) AS PaidAmount, f.PayMode AS PaymentMode
        FROM tblFee f
        WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR f.BranchID = BranchID)
        ORDER BY f.ID DESC;

    ELSEIF Identity = 'GetRptCode' THEN
        SELECT b.ShortCode AS ShortName, 'FeeReceiptPrint.rpt' AS CRPName
        FROM mstBranch b
        WHERE b.ID = BranchID;

    ELSEIF Identity IN ('getfeeid', 'getfeeid1') THEN
        SELECT f.ID AS feeid, f.AdmissionID AS Admissionid, f.BranchID
        FROM tblFee f
        WHERE f.ID = ID;
        SELECT b.ShortCode AS ShortName, IF(Identity = 'getfeeid', 'FeeReceiptPrint.rpt', 'TptFeeReceiptPrint.rpt') AS CRPName
        FROM tblFee f
        JOIN mstBranch b ON b.ID = f.BranchID
        WHERE f.ID = ID;

    ELSEIF Identity = 'EditData' THEN
        SELECT d.FeeHeaderID, h.FeeHeaderCode, COALESCE(h.FeeHeaderName, 'Transport') AS FeeHeaderName,
               d.PrevAdvance AS PAdvance, d.PrevBalance AS PDue, d.Fees AS FeeAmount, d.ConcessionAmount AS ConcAmount,
               d.FeeToPay AS ToPayAmount, d.FeePaid AS paid, d.Balance AS Due, d.Advance AS Adv,
               DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.ReceiptNo, f.FeeType, a.AdmissionNo,
               f.PayMode AS PaymentMode, f.ChequeNo, COALESCE(f.BankID, 0) AS BankID,
               DATE_FORMAT(f.CheqDate, '%d/%m/%Y') AS CheqDate, f.BankBranch,
               CAST(f.TotalAmount AS SIGNED) AS PayableAmount, CAST(f.PaidAmount AS SIGNED) AS PaidAmount,
               CAST(f.AdvAmount AS SIGNED) AS AdvAmount, CAST(f.DueAmount AS SIGNED) AS DueAmount
        FROM tblFee f
        JOIN tblFeeDetails d ON d.FeeID = f.ID
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstFeeHeader h ON h.ID = d.FeeHeaderID
        WHERE f.ID = ID
        ORDER BY d.ID;

    ELSEIF Identity = 'Delete' THEN
        SET vAdm = (SELECT f.AdmissionID FROM tblFee f WHERE f.ID = ID), vFY = (SELECT f.FY FROM tblFee f WHERE f.ID = ID);
        SET vLater = (SELECT COUNT(*)
        FROM tblFee f
        WHERE f.AdmissionID = vAdm AND f.FY = vFY AND f.Cancel = FALSE AND f.ID > ID);
        UPDATE tblFee f
        SET f.Cancel = TRUE, f.CancelUserID = NULLIF(CancelUserID, ''), f.CancelDate = NOW()
        WHERE f.ID = ID AND f.Cancel = FALSE AND vLater = 0;
    -- GridFeesHistory (FY, BranchID, AdmissionNo) the year's receipts of the admission of that number
    -- (Student_Admission's history): ReceiptNo, ReceiptDate (dd/MM/yyyy), FeeType, Months, TotalAmount, PaidAmount,
    -- DueAmount, PayMode
    ELSEIF Identity = 'GridFeesHistory' THEN
        SELECT f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.FeeType, f.Months,
               f.TotalAmount, f.PaidAmount, f.DueAmount, f.PayMode
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        WHERE f.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND f.Cancel = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
        ORDER BY f.ReceiptDate, f.ID;
    END IF;
END //
DELIMITER ;
