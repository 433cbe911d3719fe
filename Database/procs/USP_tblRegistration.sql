DROP PROCEDURE IF EXISTS USP_tblRegistration;
DELIMITER //
-- Registrations for admission (tblRegistration) and their online fee payments (tblOnlineRegLog), chosen by Identity:
--   GetRegistrationID  (BranchID, fy = the year text, RegnNo) the registration's ID
--   SaveLog            (RegId, ReciptDate dd/MM/yyyy, PayableAmount, Mihpayid = the merchant transaction id, MerchantId,
--                      PrivateKey) logs the payment the applicant leaves for the gateway to make: the log's ID
--   GetLog             (Mihpayid) the key that payment's answer is signed with (PrivateKey)
--   UpdateLog          (Regid, Mihpayid, mode, Status = the gateway's f_code, Txnid, PayableAmount = the amount it
--                      names, Error, PG_TYPE, bank_ref_num, bankcode) keeps the gateway's answer on that payment's log
CREATE PROCEDURE USP_tblRegistration(
    IN Identity VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN RegnNo VARCHAR(50),
    IN FormNo VARCHAR(50),
    IN RegId INT,
    IN ReciptDate VARCHAR(20),
    IN PayableAmount DECIMAL(12,2),
    IN Mihpayid VARCHAR(100),
    IN PrivateKey VARCHAR(500),
    IN MerchantId VARCHAR(200),
    IN Txnid VARCHAR(100),
    IN Status VARCHAR(50),
    IN mode VARCHAR(50),
    IN Error VARCHAR(1000),
    IN PG_TYPE VARCHAR(50),
    IN bank_ref_num VARCHAR(100),
    IN bankcode VARCHAR(50)
)
BEGIN
    IF Identity = 'GetRegistrationID' THEN
        SELECT r.ID
        FROM tblRegistration r
        WHERE r.FY = FY AND r.RegnNo = RegnNo
          AND (NULLIF(BranchID, '') IS NULL OR r.BranchID = BranchID)
        ORDER BY r.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'SaveLog' THEN
        INSERT INTO tblOnlineRegLog (RegID, ReceiptDate, PayableAmount, Mihpayid, MerchantId, PrivateKey)
        VALUES (RegId, STR_TO_DATE(ReciptDate, '%d/%m/%Y'), PayableAmount, Mihpayid, MerchantId, PrivateKey);
        SELECT LAST_INSERT_ID() AS ID;

    ELSEIF Identity = 'GetLog' THEN
        SELECT l.PrivateKey FROM tblOnlineRegLog l WHERE l.Mihpayid = Mihpayid ORDER BY l.ID LIMIT 1;

    ELSEIF Identity = 'UpdateLog' THEN
        UPDATE tblOnlineRegLog l
        SET l.mode = mode, l.Status = Status, l.Txnid = Txnid, l.PayableAmount = COALESCE(PayableAmount, l.PayableAmount),
            l.Error = Error, l.PG_TYPE = PG_TYPE, l.bank_ref_num = bank_ref_num, l.bankcode = bankcode
        WHERE l.RegID = RegId AND l.Mihpayid = Mihpayid;
    END IF;
END //
DELIMITER ;
