DROP PROCEDURE IF EXISTS USP_Parent;
DELIMITER //
-- The parent portal (tblAdmission: AdmissionNo, SPassword, SMSALERT ...), chosen by Identity:
--   GetDetails         (AdmissionNo, FY) the student of that year: ID, AdmissionNo, StudentName (also stdname, Sname),
--                      DOB (dd/MM/yyyy), FatherName, MotherName, SMSALERT, PAddress, SPhotoURl, FPhoto, MPhoto,
--                      Transportmode, classid, ClassInWords, sectionid, FullName (section), BranchID, BranchName,
--                      BRCode, Address1 (the branch's first print address), Logo
--   CheckStudentParent (AdmissionNo, FY) the student's ID, AdmissionNo and Spassword (empty: no password yet)
--   CheckParent        (AdmissionNo, Mobileno[, FY]) ID, AdmissionNo, SemesterID when Mobileno is the SMS mobile
--   CheckParentDtl     (AdmissionNo, Mobileno) the student's newest admission whose SMS mobile that is: ID, AdmissionNo
--   CheckStudentDtl    (AdmissionNo) the student's newest admission: AdmissionID, AdmissionNo (GrievanceForm.aspx)
--   CheckParentLogin   (AdmissionNo, Password[, FY]) ID, AdmissionNo, SemesterID when the password is the parents'
--                      (or, given Mobileno instead of Password, when it is the SMS mobile)
--   updatepaswrd       (AdmissionNo, Password) sets the parents' password on every year of the student
--   CheckIcardStudent  (AdmissionNo, FY) the student when admitted that year (the identity-card sign-in)
--   GetNoticeBoard     the notices of the notice board, newest first: ID, NoticeDate (dd/MM/yyyy), Subject, Description
--   LastReceiptDetail  (AdmissionID, FY, BranchID) the student's fee receipts of the year, newest first: ID, ReceiptNo,
--                      ReceiptDate (dd/MM/yyyy), FeeType, Months, PaidAmount, PayMode
--   GetFeeRemainingMonth (AdmissionID, FY, FeeType) the months of the year not yet paid (Months), BranchType,
--                      FeeType 'M' (monthly), PartialFee 0 (tblFee: Months the receipt pays)
--   GetFeeToPayMonth   (AdmissionID, FY, FeeType, PayMonth = n) PayMonth: the next n unpaid months from April, e.g. '7,8,9'
--   TempAmountSave / GetTempAmountSave (AdmissionID[, PayableAmount, txnid, Studentname]) the amount about to be paid
--   SaveLog            (the payment's fields, PrivateKey; no AdmissionID: the one logged for that mihpayid) logs it in tblOnlineFeeLog: ID;  LogStatus (AdmissionID, mihpayid, txnid): status
--   FeeSave            (the payment's fields, Paystatus 'SUCCESS') posts the receipt in tblFee: ID (0: nothing posted)
--   GetOnlineCredentials (FeeType) the school's payment gateway account (tblNoticeBoard)
--   GetData            (ID) a logged online payment and its months (Fees_OnlineFeeLog);  UpdateGetData (ID, onlinemonths)
--                      sets the months it is for. FeeSave takes ReceiptDate as dd/MM/yyyy or dd-MM-yyyy.
--   CheckLastYearFee   (AdmissionID) AllowLastYearFee of the student's branch and year (no row: not set)
--   GetAttendance      (AdmissionID, FY, subjectid) the subject (SubjectName, subjectid), then the marked days: Dates, AllDaysValues
--   UpdateDocument     (AdmissionID, D1url..D10url) keeps the uploaded documents;  image (AdmissionID) ten tables of DPhoto
--   DeleteUser         (SchoolCode, Mobileno, Pin) removes that user of the school's mobile app: Response (no row: none)
-- A student counts while not cancelled, dropped out or left.
CREATE PROCEDURE USP_Parent(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN AdmissionID INT,
    IN AdmissionNo VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID INT,
    IN Password VARCHAR(100),
    IN Mobileno VARCHAR(20),
    IN UserID INT,
    IN Username VARCHAR(100),
    IN Pin VARCHAR(20),
    IN SchoolCode VARCHAR(50),
    IN StudentName VARCHAR(200),
    IN subjectid INT,
    IN FeeType VARCHAR(50),
    IN PayMonth VARCHAR(50),
    IN MonthIDs VARCHAR(500),
    IN Months VARCHAR(500),
    IN onlinemonths VARCHAR(500),
    IN PayableAmount DECIMAL(12,2),
    IN amount VARCHAR(50),
    IN ReceiptDate VARCHAR(50),
    IN Paystatus VARCHAR(50),
    IN status VARCHAR(50),
    IN unmappedstatus VARCHAR(50),
    IN mode VARCHAR(50),
    IN mihpayid VARCHAR(100),
    IN txnid VARCHAR(100),
    IN bank_ref_num VARCHAR(100),
    IN bankcode VARCHAR(50),
    IN PG_TYPE VARCHAR(50),
    IN Error VARCHAR(1000),
    IN MerchantId VARCHAR(200),
    IN PrivateKey VARCHAR(500),
    IN D1url VARCHAR(500),
    IN D2url VARCHAR(500),
    IN D3url VARCHAR(500),
    IN D4url VARCHAR(500),
    IN D5url VARCHAR(500),
    IN D6url VARCHAR(500),
    IN D7url VARCHAR(500),
    IN D8url VARCHAR(500),
    IN D9url VARCHAR(500),
    IN D10url VARCHAR(500)
)
BEGIN
    IF Identity = 'GetDetails' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.StudentName AS stdname, a.StudentName AS Sname,
               DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB, a.FatherName, a.MotherName, a.SMSALERT, a.PAddress,
               a.SPhotoURl, a.FPhoto, a.MPhoto, a.Transportmode, a.SemesterID,
               a.AdmitClassID AS classid, c.ClassInWords, a.AdmitSectionID AS sectionid, s.FullName,
               a.BranchID, b.FullName AS BranchName, b.ShortCode AS BRCode, b.Logo,
               (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.ConcessionID) AS ConcCategory,
               COALESCE(fs.Rcvpp, 'NO') AS Rcvpp, COALESCE(fs.OnlineFee, 'NO') AS OnlineFee,
               COALESCE(fs.PrevPayment, 'NO') AS PrevPayment, fs.OnlineClassFeeMonthId AS Onlineclassfeemonthid,
               (SELECT p.Address1 FROM mstBranchPrintDetails p WHERE p.BranchID = a.BranchID ORDER BY p.ID LIMIT 1) AS Address1
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        LEFT JOIN mstBranchFYSetting fs ON fs.BranchID = a.BranchID AND fs.FY = a.FY
        WHERE a.AdmissionNo = AdmissionNo AND a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckStudentParent' THEN
        SELECT a.ID, a.AdmissionNo, IFNULL(a.SPassword, '') AS Spassword
        FROM tblAdmission a
        WHERE a.AdmissionNo = AdmissionNo AND a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckParent' THEN
        SELECT a.ID, a.AdmissionNo, a.SemesterID
        FROM tblAdmission a
        WHERE a.AdmissionNo = AdmissionNo AND a.SMSALERT = Mobileno
          AND (FY IS NULL OR a.FY = FY)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckParentDtl' THEN
        SELECT a.ID, a.AdmissionNo
        FROM tblAdmission a
        WHERE a.AdmissionNo = AdmissionNo AND a.SMSALERT = Mobileno
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.FY DESC, a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckStudentDtl' THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo
        FROM tblAdmission a
        WHERE a.AdmissionNo = AdmissionNo
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.FY DESC, a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckParentLogin' THEN
        SELECT a.ID, a.AdmissionNo, a.SemesterID
        FROM tblAdmission a
        WHERE a.AdmissionNo = AdmissionNo
          AND (CASE WHEN Password IS NULL THEN a.SMSALERT = Mobileno
                    ELSE a.SPassword = Password COLLATE utf8mb4_bin END)
          AND (FY IS NULL OR a.FY = FY)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'updatepaswrd' THEN
        UPDATE tblAdmission a SET a.SPassword = Password
        WHERE a.AdmissionNo = AdmissionNo;

    ELSEIF Identity = 'CheckIcardStudent' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName
        FROM tblAdmission a
        WHERE a.AdmissionNo = AdmissionNo AND a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE;

    ELSEIF Identity = 'GetNoticeBoard' THEN
        SELECT n.ID, DATE_FORMAT(n.NoticeDate, '%d/%m/%Y') AS NoticeDate, n.Subject, n.Description
        FROM tblNoticeBoard n
        WHERE n.Subject IS NOT NULL
        ORDER BY n.NoticeDate DESC, n.ID DESC;

    ELSEIF Identity = 'LastReceiptDetail' THEN
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.FeeType, f.Months,
               f.PaidAmount, f.PayMode
        FROM tblFee f
        WHERE f.AdmissionID = AdmissionID AND f.FY = FY
          AND (BranchID IS NULL OR f.BranchID = BranchID)
          AND f.Cancel = FALSE
        ORDER BY f.ReceiptDate DESC, f.ID DESC;

    ELSEIF Identity = 'GetFeeRemainingMonth' THEN
        -- Fees are collected month by month (FeeType 'M'); no partial fee is offered.
        SELECT 12 - (SELECT COUNT(*) FROM (SELECT 4 AS M UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9
                  UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12 UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) mm
                     WHERE EXISTS (SELECT 1 FROM tblFee f
                              WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
                                AND f.FeeType = (CASE WHEN FeeType = 'Transport' THEN 'Transport' ELSE 'Regular' END)
                                AND FIND_IN_SET(mm.M, REPLACE(f.Months, ' ', '')) > 0)) AS Months,
               b.BranchType, 'M' AS FeeType, 0 AS PartialFee
        FROM tblAdmission a
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        WHERE a.ID = AdmissionID;

    ELSEIF Identity = 'GetFeeToPayMonth' THEN
        SELECT COALESCE(GROUP_CONCAT(x.M ORDER BY x.rn SEPARATOR ','), '') AS PayMonth
        FROM (SELECT mm.M, ROW_NUMBER() OVER (ORDER BY (mm.M + 8) % 12) AS rn
              FROM (SELECT 4 AS M UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9
                  UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12 UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) mm
              WHERE NOT EXISTS (SELECT 1 FROM tblFee f
                              WHERE f.AdmissionID = AdmissionID AND f.FY = FY AND f.Cancel = FALSE
                                AND f.FeeType = (CASE WHEN FeeType = 'Transport' THEN 'Transport' ELSE 'Regular' END)
                                AND FIND_IN_SET(mm.M, REPLACE(f.Months, ' ', '')) > 0)) x
        WHERE PayMonth IS NULL OR x.rn <= CAST(PayMonth AS SIGNED);

    ELSEIF Identity = 'TempAmountSave' THEN
        INSERT INTO tblOnlineTempAmount (AdmissionID, Amount, txnid, Studentname)
        VALUES (AdmissionID, PayableAmount, txnid, StudentName);

    ELSEIF Identity = 'GetTempAmountSave' THEN
        SELECT t.Amount
        FROM tblOnlineTempAmount t
        WHERE t.AdmissionID = AdmissionID
        ORDER BY t.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'SaveLog' THEN
        -- The gateway's server call (AtomPay/CallbackHandler) names only the merchant transaction: its student is the
        -- one the transaction was logged for when the parent left for the gateway.
        SET AdmissionID = COALESCE(AdmissionID, (SELECT l.AdmissionID FROM tblOnlineFeeLog l WHERE l.mihpayid = mihpayid
                                                 ORDER BY l.ID LIMIT 1));
        INSERT INTO tblOnlineFeeLog (FY, BranchID, AdmissionID, ReceiptDate, PayableAmount, Months, MonthIDs, FeeType,
                                     mihpayid, mode, status, txnid, amount, Error, PG_TYPE, bank_ref_num,
                                     unmappedstatus, bankcode, Paystatus, MerchantId, PrivateKey)
        VALUES (FY, BranchID, AdmissionID, STR_TO_DATE(ReceiptDate, '%d/%m/%Y'), PayableAmount, Months, MonthIDs, FeeType,
                mihpayid, mode, status, txnid, amount, Error, PG_TYPE, bank_ref_num,
                unmappedstatus, bankcode, Paystatus, MerchantId, PrivateKey);
        SELECT LAST_INSERT_ID() AS ID;

    ELSEIF Identity = 'LogStatus' THEN
        SELECT l.status, l.Paystatus
        FROM tblOnlineFeeLog l
        WHERE l.AdmissionID = AdmissionID AND l.mihpayid = mihpayid
          AND (l.txnid = CONCAT('PP', txnid) OR l.txnid = txnid)
        ORDER BY l.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'FeeSave' THEN
        -- Posts the receipt of a successful online payment (nothing on any other status).
        INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, TotalAmount, PaidAmount,
                            PayMode, TxnId)
        SELECT FY, BranchID, AdmissionID,
               CONCAT('OL-', (SELECT COUNT(*) + 1 FROM tblFee f WHERE f.FY = FY AND f.PayMode = 'Online')),
               STR_TO_DATE(REPLACE(ReceiptDate, '-', '/'), '%d/%m/%Y'), FeeType, Months, PayableAmount, PayableAmount,
               'Online', txnid
        FROM DUAL
        WHERE Paystatus = 'SUCCESS';
        SELECT IF(ROW_COUNT() > 0, LAST_INSERT_ID(), 0) AS ID;

    ELSEIF Identity = 'GetData' THEN
        -- Fees_OnlineFeeLog: one logged online payment (ID): txnid, status, MerchantId, Mihpayid, PrivateKey, BranchiD,
        -- FY, Admissionid, Reciptdate (dd/MM/yyyy), Months, Amount; table 1: the twelve months from April (MonthID,
        -- MonthName) and whether the payment is for it (IsChecked).
        SELECT l.txnid, l.status, l.MerchantId, l.mihpayid AS Mihpayid, l.PrivateKey, l.BranchID AS BranchiD, l.FY,
               l.AdmissionID AS Admissionid, DATE_FORMAT(COALESCE(l.ReceiptDate, l.EntryDate), '%d/%m/%Y') AS Reciptdate,
               l.Months, COALESCE(NULLIF(l.amount, ''), l.PayableAmount) AS Amount
        FROM tblOnlineFeeLog l
        WHERE l.ID = ID;
        SELECT m.seq AS MonthID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName,
               COALESCE((SELECT FIND_IN_SET(m.seq, REPLACE(COALESCE(NULLIF(l.MonthIDs, ''), l.Months), ' ', '')) > 0
                         FROM tblOnlineFeeLog l WHERE l.ID = ID), FALSE) AS IsChecked
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;

    ELSEIF Identity = 'UpdateGetData' THEN
        -- Fees_OnlineFeeLog: the months (numbers, comma separated) a logged payment is for.
        UPDATE tblOnlineFeeLog l
        SET l.Months = onlinemonths, l.MonthIDs = onlinemonths
        WHERE l.ID = ID;

    ELSEIF Identity = 'GetOnlineCredentials' THEN
        -- The school's payment gateway account is kept on the notice board (Masters_UserCredentials).
        SELECT n.merchantid AS MerchantId, n.username AS Username, n.password AS Password, n.apikey AS APIkey,
               n.success_url AS SUCCESS_URL, n.OnlinePayActive, n.private_key AS Private_Key, n.PaymentGateWay
        FROM tblNoticeBoard n
        WHERE COALESCE(n.merchantid, '') <> ''
          AND (COALESCE(n.paymenttype, '') = '' OR n.paymenttype = FeeType)
        ORDER BY n.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckLastYearFee' THEN
        SELECT fs.AllowLastYearFee
        FROM tblAdmission a
        JOIN mstBranchFYSetting fs ON fs.BranchID = a.BranchID AND fs.FY = a.FY
        WHERE a.ID = AdmissionID AND fs.AllowLastYearFee IS NOT NULL;

    ELSEIF Identity = 'GetAttendance' THEN
        SELECT s.SubjectName, s.ID AS subjectid
        FROM mstExamSubject s
        WHERE s.ID = subjectid;
        SELECT d.Dates, d.AllDaysValues
        FROM (SELECT STR_TO_DATE(CONCAT(LEFT(u.FY, 4) + IF(u.MonthID < 4, 1, 0), '-', u.MonthID, '-', u.D), '%Y-%c-%e') AS Dates,
                     u.V AS AllDaysValues
              FROM (SELECT t.FY, t.MonthID, 1 AS D, t.`1` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 2 AS D, t.`2` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 3 AS D, t.`3` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 4 AS D, t.`4` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 5 AS D, t.`5` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 6 AS D, t.`6` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 7 AS D, t.`7` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 8 AS D, t.`8` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 9 AS D, t.`9` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 10 AS D, t.`10` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 11 AS D, t.`11` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 12 AS D, t.`12` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 13 AS D, t.`13` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 14 AS D, t.`14` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 15 AS D, t.`15` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 16 AS D, t.`16` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 17 AS D, t.`17` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 18 AS D, t.`18` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 19 AS D, t.`19` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 20 AS D, t.`20` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 21 AS D, t.`21` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 22 AS D, t.`22` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 23 AS D, t.`23` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 24 AS D, t.`24` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 25 AS D, t.`25` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 26 AS D, t.`26` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 27 AS D, t.`27` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 28 AS D, t.`28` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 29 AS D, t.`29` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 30 AS D, t.`30` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY
                    UNION ALL SELECT t.FY, t.MonthID, 31 AS D, t.`31` AS V FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID AND t.FY = FY) u
              WHERE COALESCE(u.V, '') <> '') d
        WHERE d.Dates IS NOT NULL
        ORDER BY d.Dates;

    ELSEIF Identity = 'UpdateDocument' THEN
        INSERT INTO tblAdmissionDocument (AdmissionID, DocNo, DPhoto)
        SELECT AdmissionID, x.DocNo, x.Url
        FROM (SELECT 1 AS DocNo, D1url AS Url UNION ALL SELECT 2, D2url UNION ALL SELECT 3, D3url
              UNION ALL SELECT 4, D4url UNION ALL SELECT 5, D5url UNION ALL SELECT 6, D6url UNION ALL SELECT 7, D7url
              UNION ALL SELECT 8, D8url UNION ALL SELECT 9, D9url UNION ALL SELECT 10, D10url) x
        WHERE x.Url IS NOT NULL
        ON DUPLICATE KEY UPDATE DPhoto = VALUES(DPhoto), EntryDate = NOW();

    ELSEIF Identity = 'image' THEN
        -- One table per document, Doc1 to Doc10 in order.
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 1;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 2;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 3;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 4;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 5;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 6;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 7;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 8;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 9;
        SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = AdmissionID AND d.DocNo = 10;

    ELSEIF Identity = 'DeleteUser' THEN
        -- (SchoolCode = the branch's short code, Mobileno (or Username), Pin) removes that user of the school's mobile
        -- app (tblGenerateAppPin, AppServices/UserDelete.aspx): Response; no row when no such user.
        SET @DeletedAppUsers = 0;
        DELETE p FROM tblGenerateAppPin p
        JOIN mstBranch b ON b.ID = p.BranchID
        WHERE p.MobileNo = COALESCE(Mobileno, Username) AND p.PIN = Pin COLLATE utf8mb4_bin AND b.ShortCode = SchoolCode;
        SET @DeletedAppUsers = ROW_COUNT();
        SELECT 'Your app account has been deleted.' AS Response
        FROM (SELECT 1 AS One) x
        WHERE @DeletedAppUsers > 0;
    END IF;
END //
DELIMITER ;
