DROP PROCEDURE IF EXISTS USP_SmsAPI;
DELIMITER //
-- SMS/e-mail gateway settings (mstSmsAPI), Masters/SMS_API.aspx:
--   GridBind  one page of 10 settings rows (PageNumber), newest first, with the total in count
--   GetData   the row ID
--   Insert    a new row from the page's fields (Registration -> RegistrationSMS)
--   Update    row ID from the page's fields
--   Delete    row ID
--   GetSmsOTPApi  the parent portal's OTP message (Parent/Login.aspx): table 0 the gateway in force (newest row): URL;
--                 table 1 the message template with ShortCode 'OTP': MessageMatter ([OTP] marks the code)
CREATE PROCEDURE USP_SmsAPI(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN USERNAME VARCHAR(100),
    IN PASSWORD VARCHAR(100),
    IN SENDERID VARCHAR(500),
    IN MobCount INT,
    IN BalanceURL VARCHAR(2000),
    IN URL VARCHAR(2000),
    IN NewAdmSMS VARCHAR(10),
    IN ChqBounceSMS VARCHAR(10),
    IN FeeReceiptSMS VARCHAR(10),
    IN MemoSMS VARCHAR(10),
    IN Registration VARCHAR(10),
    IN SendEmail VARCHAR(10),
    IN EnquirySms VARCHAR(10),
    IN Active VARCHAR(10),
    IN Emailid VARCHAR(200),
    IN Emailpassword VARCHAR(200),
    IN EEnquirySms VARCHAR(10),
    IN EChqBounceSMS VARCHAR(10),
    IN ERegistrationSMS VARCHAR(10),
    IN EFeeReceiptSMS VARCHAR(10),
    IN ENewAdmSMS VARCHAR(10),
    IN EGatepass VARCHAR(10),
    IN ASBirthday VARCHAR(10),
    IN AEBirthday VARCHAR(10),
    IN AEAnniversary VARCHAR(10),
    IN AFeeDefaulter VARCHAR(10)
)
BEGIN
    DECLARE skipRows INT;
    IF Identity = 'GridBind' THEN
        SET skipRows = (GREATEST(IFNULL(PageNumber, 1), 1) - 1) * 10;
        SELECT s.*, (SELECT COUNT(*) FROM mstSmsAPI) AS count
        FROM mstSmsAPI s
        ORDER BY s.ID DESC
        LIMIT skipRows, 10;
    ELSEIF Identity = 'GetData' THEN
        SELECT s.* FROM mstSmsAPI s WHERE s.ID = ID;
    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstSmsAPI (USERNAME, PASSWORD, SENDERID, MobCount, URL, BalanceURL, NewAdmSMS, ChqBounceSMS,
            FeeReceiptSMS, MemoSMS, RegistrationSMS, SendEmail, EnquirySms, Active, Emailid, Emailpassword,
            EEnquirySms, EChqBounceSMS, ERegistrationSMS, EFeeReceiptSMS, ENewAdmSMS, EGatepass,
            ASBirthday, AEBirthday, AEAnniversary, AFeeDefaulter)
        VALUES (USERNAME, PASSWORD, SENDERID, MobCount, URL, BalanceURL, NewAdmSMS, ChqBounceSMS,
            FeeReceiptSMS, MemoSMS, Registration, SendEmail, EnquirySms, Active, Emailid, Emailpassword,
            EEnquirySms, EChqBounceSMS, ERegistrationSMS, EFeeReceiptSMS, ENewAdmSMS, EGatepass,
            ASBirthday, AEBirthday, AEAnniversary, AFeeDefaulter);
    ELSEIF Identity = 'Update' THEN
        UPDATE mstSmsAPI s
        SET s.USERNAME = USERNAME, s.PASSWORD = PASSWORD, s.SENDERID = SENDERID, s.MobCount = MobCount,
            s.URL = URL, s.BalanceURL = BalanceURL, s.NewAdmSMS = NewAdmSMS, s.ChqBounceSMS = ChqBounceSMS,
            s.FeeReceiptSMS = FeeReceiptSMS, s.MemoSMS = MemoSMS, s.RegistrationSMS = Registration,
            s.SendEmail = SendEmail, s.EnquirySms = EnquirySms, s.Active = Active, s.Emailid = Emailid,
            s.Emailpassword = Emailpassword, s.EEnquirySms = EEnquirySms, s.EChqBounceSMS = EChqBounceSMS,
            s.ERegistrationSMS = ERegistrationSMS, s.EFeeReceiptSMS = EFeeReceiptSMS, s.ENewAdmSMS = ENewAdmSMS,
            s.EGatepass = EGatepass, s.ASBirthday = ASBirthday, s.AEBirthday = AEBirthday,
            s.AEAnniversary = AEAnniversary, s.AFeeDefaulter = AFeeDefaulter
        WHERE s.ID = ID;
    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstSmsAPI WHERE mstSmsAPI.ID = ID;
    ELSEIF Identity = 'GetSmsOTPApi' THEN
        SELECT s.URL FROM mstSmsAPI s ORDER BY s.ID DESC LIMIT 1;
        SELECT t.MessageMatter FROM mstMessageTemplate t WHERE t.ShortCode = 'OTP' ORDER BY t.ID DESC LIMIT 1;
    END IF;
END //
DELIMITER ;
