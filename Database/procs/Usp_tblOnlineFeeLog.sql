DROP PROCEDURE IF EXISTS Usp_tblOnlineFeeLog;
DELIMITER //
-- The parents' online fee payments logged in tblOnlineFeeLog (Fees_OnlineFeeLog), chosen by Identity. Months / MonthIDs
-- are the month numbers paid for, comma separated.
--   GridBind  (FY, PageNumber, search (admission no., name, txnid or mihpayid), ReceiptDate (dd/MM/yyyy), Status
--             ('Pending': not SUCCESS, 'Success'; none: all), MonthsSearch (a month number)) ten payments a page,
--             newest first: ID, AdmissionNo, StudentName, Class, ReceiptDate, Months, Amount, txnid, mihpayid, status,
--             Paystatus, count (all matching)
--   Status    (ID) the payment: MerchantId, Mihpayid, Amount, EntryDateTime, Status, txnid, months, BranchID, Fy,
--             admissionid
--   Monthvalidationcheck (FY, AdmissionID (none: the payment's student), onlinemonths, ID) table 0: the student's
--             receipts of the year not cancelled that pay one of the months; table 1: the student's other successful
--             payments for one of the months; table 2: receipts already posted for the payment's txnid
CREATE PROCEDURE Usp_tblOnlineFeeLog(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN txnid VARCHAR(100),
    IN AdmissionNo VARCHAR(50),
    IN ReceiptDate VARCHAR(30),
    IN Status VARCHAR(20),
    IN MonthsSearch VARCHAR(10),
    IN AdmissionID INT,
    IN onlinemonths VARCHAR(500)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vAdm INT DEFAULT NULL;
    DECLARE vTxn VARCHAR(100) DEFAULT NULL;

    IF Identity = 'GridBind' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpOnlineLog;
        CREATE TEMPORARY TABLE tmpOnlineLog AS
        SELECT l.ID, a.AdmissionNo, a.StudentName, c.Class,
               DATE_FORMAT(COALESCE(l.ReceiptDate, l.EntryDate), '%d/%m/%Y') AS ReceiptDate, l.Months,
               COALESCE(NULLIF(l.amount, ''), l.PayableAmount) AS Amount, l.txnid, l.mihpayid, l.status, l.Paystatus
        FROM tblOnlineFeeLog l
        LEFT JOIN tblAdmission a ON a.ID = l.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE (NULLIF(FY, '') IS NULL OR COALESCE(l.FY, a.FY) = FY)
          AND (NULLIF(search, '') IS NULL OR a.AdmissionNo = search OR a.StudentName LIKE CONCAT('%', search, '%')
               OR l.txnid = search OR l.mihpayid = search)
          AND (NULLIF(ReceiptDate, '') IS NULL
               OR DATE(COALESCE(l.ReceiptDate, l.EntryDate)) = STR_TO_DATE(ReceiptDate, '%d/%m/%Y'))
          AND (NULLIF(Status, '') IS NULL
               OR (Status = 'Success' AND l.status = 'SUCCESS')
               OR (Status = 'Pending' AND COALESCE(l.status, '') <> 'SUCCESS'))
          AND (NULLIF(NULLIF(MonthsSearch, ''), '0') IS NULL
               OR FIND_IN_SET(MonthsSearch, REPLACE(COALESCE(NULLIF(l.MonthIDs, ''), l.Months), ' ', '')) > 0);
        SELECT t.*, (SELECT COUNT(*) FROM tmpOnlineLog) AS count
        FROM tmpOnlineLog t
        ORDER BY t.ID DESC
        LIMIT 10 OFFSET vOffset;
        DROP TEMPORARY TABLE IF EXISTS tmpOnlineLog;

    ELSEIF Identity = 'Status' THEN
        SELECT l.MerchantId, l.mihpayid AS Mihpayid, COALESCE(NULLIF(l.amount, ''), l.PayableAmount) AS Amount,
               l.EntryDate AS EntryDateTime, l.status AS Status, l.txnid,
               COALESCE(NULLIF(l.MonthIDs, ''), l.Months) AS months, l.BranchID, l.FY AS Fy, l.AdmissionID AS admissionid
        FROM tblOnlineFeeLog l
        WHERE l.ID = ID;

    ELSEIF Identity = 'Monthvalidationcheck' THEN
        SELECT COALESCE(NULLIF(AdmissionID, 0), l.AdmissionID), l.txnid INTO vAdm, vTxn
        FROM (SELECT 1) x LEFT JOIN tblOnlineFeeLog l ON l.ID = ID;
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.Months
        FROM tblFee f
        WHERE f.AdmissionID = vAdm AND f.FY = FY AND f.Cancel = FALSE AND f.FeeType = 'Regular'
          AND EXISTS (SELECT 1 FROM seq_1_to_12 m
                      WHERE FIND_IN_SET(m.seq, REPLACE(onlinemonths, ' ', '')) > 0
                        AND FIND_IN_SET(m.seq, REPLACE(COALESCE(NULLIF(f.FeeMonthIDs, ''), f.Months), ' ', '')) > 0);
        SELECT l.ID, l.txnid, l.Months
        FROM tblOnlineFeeLog l
        WHERE l.AdmissionID = vAdm AND l.FY = FY AND l.status = 'SUCCESS' AND NOT (l.ID <=> ID)
          AND EXISTS (SELECT 1 FROM seq_1_to_12 m
                      WHERE FIND_IN_SET(m.seq, REPLACE(onlinemonths, ' ', '')) > 0
                        AND FIND_IN_SET(m.seq, REPLACE(COALESCE(NULLIF(l.MonthIDs, ''), l.Months), ' ', '')) > 0);
        SELECT f.ID, f.ReceiptNo
        FROM tblFee f
        WHERE vTxn IS NOT NULL AND f.TxnId = vTxn AND f.Cancel = FALSE;
    END IF;
END //
DELIMITER ;
