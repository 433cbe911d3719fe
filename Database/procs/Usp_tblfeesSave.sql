DROP PROCEDURE IF EXISTS Usp_tblfeesSave;
DELIMITER //
-- A fee receipt (Fees_FeeCollection): the next receipt number of the branch and year (FY, BranchID only: ReceiptNo),
-- or the receipt saved (tblFee) with its fee heads (UDT_FeeDetails: a JSON array of {FeeID, FY, FeeHeaderID,
-- PrevBalance, PrevAdvance, Fees, ConcessionAmount, FeeToPay, FeePaid, Balance, Advance}, into tblFeeDetails):
-- feeid, ReceiptNo. ReceiptDate / CheqDate are dd/MM/yyyy; FeeMonthIDs the month numbers paid (comma separated).
-- No row (nothing saved) when a month asked is already paid on a receipt of the same fee type of the year, or an
-- earlier month of the year (April first) that the student pays is not paid yet.
CREATE PROCEDURE Usp_tblfeesSave(
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN UserID VARCHAR(20),
    IN AdmissionID INT,
    IN ReceiptDate VARCHAR(30),
    IN PayableAmount DECIMAL(12,2),
    IN PaidAmount DECIMAL(12,2),
    IN DueAmount DECIMAL(12,2),
    IN AdvAmount DECIMAL(12,2),
    IN ConcessionAmount DECIMAL(12,2),
    IN PaymentMode VARCHAR(50),
    IN ChequeNo VARCHAR(50),
    IN BankID VARCHAR(20),
    IN CheqDate VARCHAR(30),
    IN BankBranch VARCHAR(200),
    IN FeeType VARCHAR(50),
    IN AnyFeeRemarks VARCHAR(500),
    IN ChequeBounce BOOLEAN,
    IN Cancel BOOLEAN,
    IN FeeMonthIDs VARCHAR(200),
    IN FeeMonths VARCHAR(500),
    IN UDT_FeeDetails LONGTEXT
)
BEGIN
    DECLARE vNo INT DEFAULT 0;
    DECLARE vID INT DEFAULT 0;
    DECLARE vFirst INT DEFAULT NULL;
    DECLARE vRefuse BOOLEAN DEFAULT FALSE;

    SELECT GREATEST(COALESCE(MAX(CAST(f.ReceiptNo AS UNSIGNED)), 0),
                    COALESCE((SELECT s.FeeRptStartNo - 1 FROM mstBranchFYSetting s
                              WHERE s.BranchID = BranchID AND s.FY = FY LIMIT 1), 0)) + 1
    INTO vNo
    FROM tblFee f
    WHERE f.FY = FY AND f.BranchID = BranchID AND f.ReceiptNo REGEXP '^[0-9]+$';

    IF AdmissionID IS NULL THEN
        SELECT vNo AS ReceiptNo;
    ELSE
        IF NULLIF(FeeMonthIDs, '') IS NOT NULL THEN
            -- a month asked that a receipt of this fee type already pays
            IF EXISTS (SELECT 1 FROM tblFee f JOIN seq_1_to_12 m ON FIND_IN_SET(m.seq, f.FeeMonthIDs) > 0
                       WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.FeeType = FeeType AND f.Cancel = FALSE
                         AND FIND_IN_SET(m.seq, FeeMonthIDs) > 0) THEN
                SET vRefuse = TRUE;
            END IF;
            -- an earlier month the student pays (transport: its transport months; else: its fee structure's months)
            -- not paid yet
            SELECT MIN((m.seq + 8) % 12) INTO vFirst FROM seq_1_to_12 m WHERE FIND_IN_SET(m.seq, FeeMonthIDs) > 0;
            IF EXISTS (SELECT 1 FROM seq_1_to_12 m JOIN tblAdmission a ON a.ID = AdmissionID
                       WHERE (m.seq + 8) % 12 < vFirst
                         AND ((FeeType = 'Transport'
                               AND (NULLIF(a.TransportMonthID, '') IS NULL OR FIND_IN_SET(m.seq, a.TransportMonthID) > 0))
                              OR (FeeType <> 'Transport'
                                  AND EXISTS (SELECT 1 FROM mstFeeStructure s
                                              WHERE s.FeeGroupID = a.FeeGroupID AND s.FY = a.FY
                                                AND s.MonthSemesterID = m.seq)))
                         AND NOT EXISTS (SELECT 1 FROM tblFee f
                                         WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.FeeType = FeeType
                                           AND f.Cancel = FALSE AND FIND_IN_SET(m.seq, f.FeeMonthIDs) > 0)) THEN
                SET vRefuse = TRUE;
            END IF;
        END IF;

        IF NOT vRefuse THEN
            INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, FeeMonthIDs,
                                TotalAmount, PaidAmount, DueAmount, AdvAmount, ConcessionAmount, PayMode, ChequeNo,
                                BankID, CheqDate, BankBranch, AnyFeeRemarks, ChequeBounce, Cancel, UserID)
            VALUES (FY, NULLIF(BranchID, ''), AdmissionID, CAST(vNo AS CHAR), STR_TO_DATE(ReceiptDate, '%d/%m/%Y'),
                    FeeType, FeeMonths, NULLIF(FeeMonthIDs, ''), COALESCE(PayableAmount, 0), COALESCE(PaidAmount, 0),
                    COALESCE(DueAmount, 0), COALESCE(AdvAmount, 0), COALESCE(ConcessionAmount, 0), PaymentMode,
                    NULLIF(ChequeNo, ''), NULLIF(NULLIF(BankID, ''), '0'), STR_TO_DATE(NULLIF(CheqDate, ''), '%d/%m/%Y'),
                    NULLIF(BankBranch, ''), AnyFeeRemarks, COALESCE(ChequeBounce, FALSE), COALESCE(Cancel, FALSE),
                    NULLIF(UserID, ''));
            SET vID = LAST_INSERT_ID();
            INSERT INTO tblFeeDetails (FeeID, FY, FeeHeaderID, PrevBalance, PrevAdvance, Fees, ConcessionAmount, FeeToPay,
                                       FeePaid, Balance, Advance)
            SELECT vID, COALESCE(j.FY, FY), j.FeeHeaderID, COALESCE(j.PrevBalance, 0), COALESCE(j.PrevAdvance, 0),
                   COALESCE(j.Fees, 0), COALESCE(j.ConcessionAmount, 0), COALESCE(j.FeeToPay, 0), COALESCE(j.FeePaid, 0),
                   COALESCE(j.Balance, 0), COALESCE(j.Advance, 0)
            FROM JSON_TABLE(COALESCE(UDT_FeeDetails, '[]'), '$[*]' COLUMNS (
                     FY VARCHAR(20) PATH '$.FY',
                     FeeHeaderID INT PATH '$.FeeHeaderID',
                     PrevBalance INT PATH '$.PrevBalance',
                     PrevAdvance INT PATH '$.PrevAdvance',
                     Fees INT PATH '$.Fees',
                     ConcessionAmount INT PATH '$.ConcessionAmount',
                     FeeToPay INT PATH '$.FeeToPay',
                     FeePaid INT PATH '$.FeePaid',
                     Balance INT PATH '$.Balance',
                     Advance INT PATH '$.Advance')) j;
            SELECT vID AS feeid, CAST(vNo AS CHAR) AS ReceiptNo;
        END IF;
    END IF;
END //
DELIMITER ;
