DROP PROCEDURE IF EXISTS USP_mstMessageTemplate;
DELIMITER //
-- SMS message templates (table mstMessageTemplate), chosen by Identity:
--   GridBind  (PageNumber[, Search = part of the code, name or text]) ten templates a page: ID, ShortCode,
--             MessageName, MessageMatter, PID, TID, count (all matching rows)
--   Insert    (ShortCode, MessageName, MessageMatter, PID, TID) adds a template unless its code is taken
--   Update    (ID, ShortCode, MessageName, MessageMatter, PID, TID) unless the code is another's
--   GetData   (ID) ShortCode, MessageName, MessageMatter, PID, TID
--   Delete    (ID)
--   GetDataForBindingOnSMS  every template for a drop-down: ShortCode, MessageName
--   GetTemplate (ShortCode) the template's MessageMatter, and its PID as peid, TID as templateid and
--             MessageName as TemplateName
--   GetAPI    ([Branchid]) the SMS gateway settings in force (mstSmsAPI, newest row): URL, BalanceURL, MobCount,
--             Active, USERNAME, PASSWORD, SENDERID, Emailid, Emailpassword, WhatsappType, CountryCode
--   GetDataForMessageSendingOnFeeEmail (ShortCode, FeeID, AdmissionID), GetAPIEmail, GetFeeUrl (FeeID, AdmissionID):
--             the fee receipt e-mail (Fees_FeeRefund), see their branches
--   GetDataForMessageSendingCB / GetDataForMessageSendingCBEmail (ShortCode, FeeID): the bounced cheque SMS / e-mail
--             (Fees_CheqBounceDetail), see their branch
CREATE PROCEDURE USP_mstMessageTemplate(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN ShortCode VARCHAR(100),
    IN MessageName VARCHAR(200),
    IN MessageMatter TEXT,
    IN PID VARCHAR(100),
    IN TID VARCHAR(100),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN Branchid VARCHAR(20),
    IN FeeID INT,
    IN AdmissionID INT,
    IN FY VARCHAR(20),
    IN RegID INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT t.ID, t.ShortCode, t.MessageName, t.MessageMatter, t.PID, t.TID,
               COUNT(*) OVER () AS count
        FROM mstMessageTemplate t
        WHERE NULLIF(Search, '') IS NULL
           OR t.ShortCode LIKE CONCAT('%', Search, '%')
           OR t.MessageName LIKE CONCAT('%', Search, '%')
           OR t.MessageMatter LIKE CONCAT('%', Search, '%')
        ORDER BY t.ShortCode, t.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter, PID, TID)
        SELECT ShortCode, MessageName, MessageMatter, PID, TID FROM DUAL
        WHERE NULLIF(TRIM(ShortCode), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstMessageTemplate x WHERE x.ShortCode = ShortCode);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstMessageTemplate t
        SET t.ShortCode = ShortCode, t.MessageName = MessageName, t.MessageMatter = MessageMatter,
            t.PID = PID, t.TID = TID
        WHERE t.ID = ID
          AND NULLIF(TRIM(ShortCode), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.ShortCode FROM mstMessageTemplate x) o
                          WHERE o.ShortCode = ShortCode AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT t.ID, t.ShortCode, t.MessageName, t.MessageMatter, t.PID, t.TID
        FROM mstMessageTemplate t
        WHERE t.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE t FROM mstMessageTemplate t
        WHERE t.ID = ID;

    ELSEIF Identity = 'GetDataForBindingOnSMS' THEN
        SELECT t.ShortCode, t.MessageName
        FROM mstMessageTemplate t
        ORDER BY t.MessageName, t.ID;

    ELSEIF Identity = 'GetTemplate' THEN
        SELECT t.MessageMatter, t.PID AS peid, t.TID AS templateid, t.MessageName AS TemplateName
        FROM mstMessageTemplate t
        WHERE t.ShortCode = ShortCode;

    ELSEIF Identity = 'GetAPI' THEN
        SELECT s.URL, s.BalanceURL, s.MobCount, s.Active, s.USERNAME, s.PASSWORD, s.SENDERID,
               s.Emailid, s.Emailpassword, s.WhatsappType, s.CountryCode
        FROM mstSmsAPI s
        ORDER BY s.ID DESC
        LIMIT 1;
    ELSEIF Identity = 'GetDataForMessageSendingOnFee' THEN
        -- (ShortCode) the template of the SMS sent when a fee is received: MessageMatter, and the gateway addresses in
        -- force (mstSmsAPI, newest row): URL (SMS) and WhatsappUrl (its BalanceURL, the WhatsApp address).
        -- Fees_FeeCollection also reads whether fee receipts send an SMS (FeeReceiptSMS 'Yes'), the template's PID as
        -- peid and TID as templateid, and (FeeID) a second table: the receipt's ReceiptNo, ChequeNo and the cheque's
        -- bank code (ShortName).
        SELECT t.MessageMatter,
               (SELECT s.URL FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) AS URL,
               (SELECT s.BalanceURL FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) AS WhatsappUrl,
               (SELECT s.FeeReceiptSMS FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) AS FeeReceiptSMS,
               t.PID AS peid, t.TID AS templateid,
               -- Fees_FeeRefund: the WhatsApp gateway's token, the mobile prefix and the kind of WhatsApp gateway
               (SELECT s.SENDERID FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) AS TokenID,
               (SELECT s.CountryCode FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) AS CountryCode,
               (SELECT s.WhatsappType FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) AS WhatsappType
        FROM mstMessageTemplate t
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
        IF FeeID IS NOT NULL THEN
            SELECT f.ReceiptNo, f.ChequeNo, bk.ShortName
            FROM tblFee f
            LEFT JOIN mstMasters bk ON bk.ID = f.BankID
            WHERE f.ID = FeeID;
        END IF;

    ELSEIF Identity = 'GetDataForMessageSendingOnFeeEmail' THEN
        -- (ShortCode, FeeID, AdmissionID) the fee receipt e-mail (Fees_FeeRefund): the template's MessageMatter, PID as
        -- peid, TID as templateid, whether receipts go by e-mail (EFeeReceiptSMS 'Yes') and the mail account
        -- (Emailid, Emailpassword) and SMS address (URL) in force (mstSmsAPI, newest row), the student's SEmailAddress;
        -- a second table: the receipt's ReceiptNo, ChequeNo and the cheque's bank code (ShortName).
        SELECT t.MessageMatter, t.PID AS peid, t.TID AS templateid, s.EFeeReceiptSMS, s.Emailid, s.Emailpassword, s.URL,
               (SELECT a.SEmailAddress FROM tblAdmission a WHERE a.ID = AdmissionID) AS SEmailAddress
        FROM mstMessageTemplate t
        JOIN (SELECT x.EFeeReceiptSMS, x.Emailid, x.Emailpassword, x.URL FROM mstSmsAPI x ORDER BY x.ID DESC LIMIT 1) s
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
        SELECT f.ReceiptNo, f.ChequeNo, bk.ShortName
        FROM tblFee f
        LEFT JOIN mstMasters bk ON bk.ID = f.BankID
        WHERE f.ID = FeeID;

    ELSEIF Identity IN ('GetDataForMessageSendingCB', 'GetDataForMessageSendingCBEmail') THEN
        -- (ShortCode, FeeID) the bounced cheque SMS / e-mail (Fees_CheqBounceDetail): table 0 the template's
        -- MessageMatter, PID as peid, TID as templateid and the gateway in force (mstSmsAPI, newest row): whether a
        -- bounce sends an SMS (ChqBounceSMS) / an e-mail (EChqBounceSMS) 'Yes', URL, WhatsappUrl (its BalanceURL), the
        -- mail account (Emailid, Emailpassword); table 1 the receipt's student's SEmailAddress; table 2 the student:
        -- StudentName, Class, Section, AdmissionNo.
        SELECT t.MessageMatter, t.PID AS peid, t.TID AS templateid, s.ChqBounceSMS, s.EChqBounceSMS, s.URL,
               s.BalanceURL AS WhatsappUrl, s.Emailid, s.Emailpassword
        FROM mstMessageTemplate t
        JOIN (SELECT x.ChqBounceSMS, x.EChqBounceSMS, x.URL, x.BalanceURL, x.Emailid, x.Emailpassword
              FROM mstSmsAPI x ORDER BY x.ID DESC LIMIT 1) s
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
        SELECT a.SEmailAddress
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        WHERE f.ID = FeeID;
        SELECT a.StudentName, c.Class, sc.FullName AS Section, a.AdmissionNo
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters sc ON sc.ID = a.AdmitSectionID
        WHERE f.ID = FeeID;

    ELSEIF Identity = 'GetAPIEmail' THEN
        -- The gateway settings in force (mstSmsAPI, newest row) with whether e-mails are sent (SendEmail).
        SELECT s.URL, s.BalanceURL, s.MobCount, s.Active, s.SendEmail, s.CountryCode, s.SENDERID, s.WhatsappType
        FROM mstSmsAPI s
        ORDER BY s.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'GetFeeUrl' THEN
        -- (FeeID, AdmissionID) the receipt when it is that student's (its print-out is asked of the school's web API).
        SELECT f.ID, f.ReceiptNo
        FROM tblFee f
        WHERE f.ID = FeeID AND f.AdmissionID = AdmissionID;

    ELSEIF Identity = 'GetOtp' THEN
        -- (ShortCode) the OTP template and the gateway in force (mstSmsAPI, newest row) it goes out through: MessageMatter
        -- (with [OTP]), BalanceURL (the gateway address with [mob]/[msg]); no row without both.
        SELECT t.MessageMatter, s.BalanceURL
        FROM mstMessageTemplate t
        JOIN (SELECT x.BalanceURL FROM mstSmsAPI x ORDER BY x.ID DESC LIMIT 1) s
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
    -- The front desk pages (gate passes, enquiries, the alumni form, transport attendance):
    --   GetDataForMessageSendingONGatepass (ShortCode = the note's kind, e.g. 'GATEPASS'; FY, AdmissionID) as
    --             GetDataForMessageSendingONAdmission (below; the page reads MessageMatter, NewAdmSMS and URL)
    --   GetDataForMessageSendingONGatepassEmail (ShortCode, FY, AdmissionID) EGatepass ('Yes': e-mailed), MessageMatter,
    --             Emailid, Emailpassword, the student's SEmailAddress
    --   GetDataForMessageSending (ShortCode[, FY, RegID]) table 0: MessageMatter, peid, templateid, URL, WhatsappUrl (the
    --             BalanceURL), EnquirySms, RegistrationSMS; table 1: the registration's RegnNo, Class (RegID)
    --   GetSMSTemplate (ShortCode) MessageMatter, peid, templateid, URL
    ELSEIF Identity = 'GetDataForMessageSendingONGatepassEmail' THEN
        SELECT x.EGatepass, t.MessageMatter, x.Emailid, x.Emailpassword,
               (SELECT a.SEmailAddress FROM tblAdmission a WHERE a.ID = AdmissionID) AS SEmailAddress
        FROM mstMessageTemplate t
        JOIN (SELECT a.EGatepass, a.Emailid, a.Emailpassword FROM mstSmsAPI a ORDER BY a.ID DESC LIMIT 1) x
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'GetDataForMessageSending' THEN
        SELECT t.MessageMatter, t.PID AS peid, t.TID AS templateid, x.URL, x.BalanceURL AS WhatsappUrl, x.EnquirySms,
               x.RegistrationSMS
        FROM mstMessageTemplate t
        JOIN (SELECT a.URL, a.BalanceURL, a.EnquirySms, a.RegistrationSMS FROM mstSmsAPI a ORDER BY a.ID DESC LIMIT 1) x
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
        SELECT r.RegnNo, c.Class
        FROM tblRegistration r
        LEFT JOIN mstClass c ON c.ID = r.ClassID
        WHERE r.ID = RegID;

    -- The online registration (Student/OnlineReg2.aspx, the registration e-mail):
    --   GetDataForMessageSendingRegEmail (ShortCode, FY, RegID = the registration number, BranchID) ERegistrationSMS
    --             ('Yes': e-mailed), the template's MessageMatter, the sender's Emailid, Emailpassword and the
    --             registration's SEmailAddreses
    --   GetRegUrl (BranchID, FY, RegID = the registration number) a row (ID, RegnNo) when that registration exists
    ELSEIF Identity = 'GetDataForMessageSendingRegEmail' THEN
        SELECT x.ERegistrationSMS, t.MessageMatter, x.Emailid, x.Emailpassword,
               (SELECT r.SEmailAddreses FROM tblRegistration r
                WHERE r.RegnNo = RegID AND r.FY = FY AND (NULLIF(Branchid, '') IS NULL OR r.BranchID = Branchid)
                ORDER BY r.ID DESC LIMIT 1) AS SEmailAddreses
        FROM mstMessageTemplate t
        JOIN (SELECT a.ERegistrationSMS, a.Emailid, a.Emailpassword FROM mstSmsAPI a ORDER BY a.ID DESC LIMIT 1) x
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'GetRegUrl' THEN
        SELECT r.ID, r.RegnNo
        FROM tblRegistration r
        WHERE r.RegnNo = RegID AND r.FY = FY AND (NULLIF(Branchid, '') IS NULL OR r.BranchID = Branchid)
        ORDER BY r.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'GetSMSTemplate' THEN
        SELECT t.MessageMatter, t.PID AS peid, t.TID AS templateid,
               (SELECT a.URL FROM mstSmsAPI a ORDER BY a.ID DESC LIMIT 1) AS URL
        FROM mstMessageTemplate t
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
    -- Student_Admission (the admission message; InsertSMS.GetStudentByID reads table 1 only):
    --   GetDataForMessageSendingONAdmission (ShortCode, AdmissionID) table 0 the template and the gateway in force
    --             (mstSmsAPI, newest row): MessageMatter, peid, templateid, TemplateName, NewAdmSMS, Url, WhatsappUrl (its
    --             BalanceURL), TokenID (SENDERID), CountryCode, WhatsappType; table 1 the admission: AdmnNo, Class
    --   GetDataForMessageSendingONAdmissionEmail (ShortCode, AdmissionID) table 0: ENewAdmSMS ('Yes': e-mailed),
    --             MessageMatter, Emailid, Emailpassword, TokenID, the student's SEmailAddress; table 1: AdmnNo, Class
    ELSEIF Identity IN ('GetDataForMessageSendingONAdmission', 'GetDataForMessageSendingONAdmissionEmail',
                        'GetDataForMessageSendingONGatepass') THEN
        SELECT t.MessageMatter, t.PID AS peid, t.TID AS templateid, t.MessageName AS TemplateName, x.NewAdmSMS,
               x.ENewAdmSMS, x.URL AS Url, x.BalanceURL AS WhatsappUrl, x.SENDERID AS TokenID, x.CountryCode,
               x.WhatsappType, x.Emailid, x.Emailpassword,
               (SELECT a.SEmailAddress FROM tblAdmission a WHERE a.ID = AdmissionID) AS SEmailAddress
        FROM mstMessageTemplate t
        JOIN (SELECT s.NewAdmSMS, s.ENewAdmSMS, s.URL, s.BalanceURL, s.SENDERID, s.CountryCode, s.WhatsappType, s.Emailid,
                     s.Emailpassword
              FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1) x
        WHERE t.ShortCode = ShortCode
        ORDER BY t.ID DESC
        LIMIT 1;
        SELECT a.AdmissionNo AS AdmnNo, c.Class
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE a.ID = AdmissionID;
    END IF;
END //
DELIMITER ;
