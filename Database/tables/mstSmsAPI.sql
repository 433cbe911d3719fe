-- SMS/e-mail gateway settings entered on Masters/SMS_API.aspx (USP_SmsAPI); URL/BalanceURL are the gateway
-- addresses with [mob]/[msg] placeholders, the Yes/No columns say which events send a message.
CREATE TABLE mstSmsAPI (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    USERNAME VARCHAR(100) NULL,
    PASSWORD VARCHAR(100) NULL,
    SENDERID VARCHAR(500) NULL,
    MobCount INT NULL,
    URL VARCHAR(2000) NULL,
    BalanceURL VARCHAR(2000) NULL,
    NewAdmSMS VARCHAR(10) NULL,
    ChqBounceSMS VARCHAR(10) NULL,
    FeeReceiptSMS VARCHAR(10) NULL,
    MemoSMS VARCHAR(10) NULL,
    RegistrationSMS VARCHAR(10) NULL,
    SendEmail VARCHAR(10) NULL,
    EnquirySms VARCHAR(10) NULL,
    Active VARCHAR(10) NULL,
    Emailid VARCHAR(200) NULL,
    Emailpassword VARCHAR(200) NULL,
    EEnquirySms VARCHAR(10) NULL,
    EChqBounceSMS VARCHAR(10) NULL,
    ERegistrationSMS VARCHAR(10) NULL,
    EFeeReceiptSMS VARCHAR(10) NULL,
    ENewAdmSMS VARCHAR(10) NULL,
    EGatepass VARCHAR(10) NULL,
    ASBirthday VARCHAR(10) NULL,
    AEBirthday VARCHAR(10) NULL,
    AEAnniversary VARCHAR(10) NULL,
    AFeeDefaulter VARCHAR(10) NULL,
    WhatsappType VARCHAR(10) NULL,
    -- Prefix put before every mobile number the pages send to (e.g. '91'; '' for none) (USP_mstMessageTemplate GetAPI).
    CountryCode VARCHAR(10) NULL
);
