-- The WhatsApp gateway support tickets are announced through (USP_tblSupport GetSupportSMSApi):
-- WhatsappType 'O' sends templates through URL with SENDERID as token, otherwise BalanceURL is called
-- with [mob] and [msg] filled in; GSSPLCONTACT is the support desk's number told of new complaints.
CREATE TABLE tblSupportSMSApi (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WhatsappType VARCHAR(10) NULL,
    URL VARCHAR(500) NULL,
    BalanceURL VARCHAR(500) NULL,
    SENDERID VARCHAR(200) NULL,
    CountryCode VARCHAR(10) NULL,
    GSSPLCONTACT VARCHAR(50) NULL
);
