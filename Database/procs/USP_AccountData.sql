DROP PROCEDURE IF EXISTS USP_AccountData;
DELIMITER //
-- Receipt ('R') and payment ('P') vouchers (tblVoucher), chosen by Identity (FY the year text; dates dd/MM/yyyy):
--   GridBind   (FY, Type, PageNumber, 10 a page; Search = part of the name, description, admission no. or the
--              voucher no.) table 0: ID, VoucherNo, Voucherdate, Amountgivento, AdmissionNo, Ledger, Amount,
--              Paymentmode, Bank, Chequeno, Chequedate, Description, count (all matching rows);
--              table 1: Total (their amount). 'gridbind' without Type: both types.
--   Voucherno  (Fy, Type) Voucheno: the next voucher no. of the type in the year
--   Insert     (FY, Type, Voucherdate, Amountgivento, AdmissionID = the student / employee, Vendorid, Amount,
--              Description, Paymentmode, Bankid, Chequeno, Chequedate, Userid) the new voucher's ID
--   Update     (ID and the same values)
--   Delete     (ID)
--   GetData    (ID) Vouchedate, Amountgivento, Amount, Chequeno, Chequedate, Description, StudentEmpID, class,
--              section (a receipt's student), Paymentmode, Vendorid, Bankid
--   AdmissionSearch (FY, AdmissionNo) the year's student of that number: admissionID, StudentName, class, section
--   BindEMP    the staff: ID, Empfullname
CREATE PROCEDURE USP_AccountData(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN Type VARCHAR(5),
    IN ID INT,
    IN Voucherdate VARCHAR(20),
    IN Amountgivento VARCHAR(200),
    IN AdmissionID VARCHAR(20),
    IN Vendorid VARCHAR(20),
    IN Amount DECIMAL(18,2),
    IN Description VARCHAR(500),
    IN Paymentmode VARCHAR(50),
    IN Bankid VARCHAR(20),
    IN Chequeno VARCHAR(50),
    IN Chequedate VARCHAR(20),
    IN Userid VARCHAR(20),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN AdmissionNo VARCHAR(50)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT v.ID, v.VoucherNo, DATE_FORMAT(v.Voucherdate, '%d/%m/%Y') AS Voucherdate, v.Amountgivento,
               a.AdmissionNo, l.FullName AS Ledger, v.Amount, v.Paymentmode, b.FullName AS Bank, v.Chequeno,
               DATE_FORMAT(v.Chequedate, '%d/%m/%Y') AS Chequedate, v.Description, COUNT(*) OVER () AS `count`
        FROM tblVoucher v
        LEFT JOIN tblAdmission a ON v.Type = 'R' AND a.ID = v.StudentEmpID
        LEFT JOIN mstMasters l ON l.ID = v.Vendorid
        LEFT JOIN mstMasters b ON b.ID = v.Bankid
        WHERE v.FY = FY
          AND (NULLIF(Type, '') IS NULL OR v.Type = Type)
          AND (NULLIF(Search, '') IS NULL
               OR v.Amountgivento LIKE CONCAT('%', Search, '%')
               OR v.Description LIKE CONCAT('%', Search, '%')
               OR a.AdmissionNo LIKE CONCAT('%', Search, '%')
               OR CAST(v.VoucherNo AS CHAR) = Search)
        ORDER BY v.Voucherdate DESC, v.VoucherNo DESC, v.ID DESC
        LIMIT 10 OFFSET vOffset;
        SELECT COALESCE(SUM(v.Amount), 0) AS Total
        FROM tblVoucher v
        LEFT JOIN tblAdmission a ON v.Type = 'R' AND a.ID = v.StudentEmpID
        WHERE v.FY = FY
          AND (NULLIF(Type, '') IS NULL OR v.Type = Type)
          AND (NULLIF(Search, '') IS NULL
               OR v.Amountgivento LIKE CONCAT('%', Search, '%')
               OR v.Description LIKE CONCAT('%', Search, '%')
               OR a.AdmissionNo LIKE CONCAT('%', Search, '%')
               OR CAST(v.VoucherNo AS CHAR) = Search);

    ELSEIF Identity = 'Voucherno' THEN
        SELECT COALESCE(MAX(v.VoucherNo), 0) + 1 AS Voucheno
        FROM tblVoucher v
        WHERE v.FY = FY AND v.Type = Type;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblVoucher (FY, Type, VoucherNo, Voucherdate, Amountgivento, Vendorid, Amount, Description,
                                StudentEmpID, Paymentmode, Bankid, Chequeno, Chequedate, Userid, EntryDate)
        SELECT FY, Type, COALESCE(MAX(x.VoucherNo), 0) + 1, STR_TO_DATE(NULLIF(Voucherdate, ''), '%d/%m/%Y'),
               Amountgivento, NULLIF(Vendorid, ''), COALESCE(Amount, 0), Description, NULLIF(AdmissionID, ''),
               Paymentmode, NULLIF(Bankid, ''), NULLIF(Chequeno, ''), STR_TO_DATE(NULLIF(Chequedate, ''), '%d/%m/%Y'),
               NULLIF(Userid, ''), NOW()
        FROM tblVoucher x
        WHERE x.FY = FY AND x.Type = Type;
        SELECT LAST_INSERT_ID() AS ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblVoucher v
        SET v.Voucherdate = STR_TO_DATE(NULLIF(Voucherdate, ''), '%d/%m/%Y'),
            v.Amountgivento = Amountgivento,
            v.Vendorid = NULLIF(Vendorid, ''),
            v.Amount = COALESCE(Amount, 0),
            v.Description = Description,
            v.StudentEmpID = NULLIF(AdmissionID, ''),
            v.Paymentmode = Paymentmode,
            v.Bankid = NULLIF(Bankid, ''),
            v.Chequeno = NULLIF(Chequeno, ''),
            v.Chequedate = STR_TO_DATE(NULLIF(Chequedate, ''), '%d/%m/%Y'),
            v.Userid = NULLIF(Userid, '')
        WHERE v.ID = ID AND (NULLIF(Type, '') IS NULL OR v.Type = Type);

    ELSEIF Identity = 'Delete' THEN
        DELETE v FROM tblVoucher v
        WHERE v.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT v.ID, DATE_FORMAT(v.Voucherdate, '%d/%m/%Y') AS Vouchedate, v.Amountgivento, v.Amount, v.Chequeno,
               DATE_FORMAT(v.Chequedate, '%d/%m/%Y') AS Chequedate, v.Description, v.StudentEmpID,
               c.Class AS class, s.FullName AS section, v.Paymentmode, v.Vendorid, v.Bankid
        FROM tblVoucher v
        LEFT JOIN tblAdmission a ON v.Type = 'R' AND a.ID = v.StudentEmpID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE v.ID = ID;

    ELSEIF Identity = 'AdmissionSearch' THEN
        SELECT a.ID AS admissionID, a.StudentName, c.Class AS class, s.FullName AS section
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY AND a.AdmissionNo = AdmissionNo AND a.Cancel = FALSE;

    ELSEIF Identity = 'BindEMP' THEN
        SELECT e.ID, e.EmpFullName AS Empfullname
        FROM mstEmployee e
        ORDER BY e.EmpFullName, e.ID;
    END IF;
END //
DELIMITER ;
