-- Notices kept on the notice board page (Masters_NoticeBoard, USP_tblNoticeBoard).
CREATE TABLE tblNoticeBoard (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NoticeDate DATE NULL,
    Subject VARCHAR(500) NULL,
    Description TEXT NULL,
    -- Masters_UserCredentials keeps a school's app and payment credentials on this board (same procedure).
    schoolid VARCHAR(50) NULL,
    DBname VARCHAR(200) NULL,
    Schoolcode VARCHAR(50) NULL,
    schoollogo VARCHAR(500) NULL,
    SchoolName VARCHAR(200) NULL,
    Status VARCHAR(50) NULL,
    tdate VARCHAR(50) NULL,
    merchantid VARCHAR(200) NULL,
    username VARCHAR(200) NULL,
    password VARCHAR(200) NULL,
    apikey VARCHAR(500) NULL,
    private_key VARCHAR(500) NULL,
    success_url VARCHAR(500) NULL,
    WifiIp VARCHAR(100) NULL,
    OnlinePayActive VARCHAR(20) NULL,
    paymenttype VARCHAR(50) NULL,
    PaymentGateWay VARCHAR(100) NULL,
    IsAppActive VARCHAR(20) NULL,
    OnlineAppUrl VARCHAR(500) NULL
);
