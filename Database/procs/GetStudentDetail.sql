DROP PROCEDURE IF EXISTS GetStudentDetail;
DELIMITER //
-- The online fee payment a merchant transaction id (Mihpayid) was logged for when the parent left for the gateway
-- (USP_Parent SaveLog: the transaction's first row in tblOnlineFeeLog), read back by AtomPay/FundTransferSuccess when
-- the gateway answers: PrivateKey (the key the answer is signed with), AdmissionNo, Admissionid, Fy, Branchid, Months,
-- ReciptDate (dd/MM/yyyy), FeeType, StudentName, smsalert (the SMS mobile) and amount (the amount to be paid).
CREATE PROCEDURE GetStudentDetail(
    IN Mihpayid VARCHAR(100)
)
BEGIN
    SELECT l.PrivateKey, a.AdmissionNo, l.AdmissionID AS Admissionid, l.FY AS Fy, l.BranchID AS Branchid, l.Months,
           DATE_FORMAT(l.ReceiptDate, '%d/%m/%Y') AS ReciptDate, l.FeeType, a.StudentName, a.SMSALERT AS smsalert,
           l.PayableAmount AS amount
    FROM tblOnlineFeeLog l
    JOIN tblAdmission a ON a.ID = l.AdmissionID
    WHERE l.mihpayid = Mihpayid
    ORDER BY l.ID
    LIMIT 1;
END //
DELIMITER ;
