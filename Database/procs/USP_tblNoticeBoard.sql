DROP PROCEDURE IF EXISTS USP_tblNoticeBoard;
DELIMITER //
-- The notice board (Masters_NoticeBoard, table tblNoticeBoard), chosen by Identity:
--   GridBind (PageNumber, search = part of the date dd/MM/yyyy or of the subject[, FY]) ten notices a page, newest
--            first: ID, NoticeDate (dd/MM/yyyy), Subject, Description, count (all matching rows)
--   Insert   (NoticeDate dd/MM/yyyy, Subject, Description)
--   Update   (ID, NoticeDate, Subject, Description)
--   GetData  (ID) id, NoticeDate (dd/MM/yyyy), Subject, Description
--   Delete   (ID)
-- Masters_UserCredentials keeps a school's app and payment credentials here with the same identities:
-- Insert/Update also take (and GetData/GridBind also return) schoolid, DBname, Schoolcode, schoollogo, SchoolName,
-- Status, tdate, merchantid, username, password, apikey, private_key, success_url, WifiIp, OnlinePayActive,
-- paymenttype, PaymentGateWay, IsAppActive, OnlineAppUrl; search also matches the school's name and code.
CREATE PROCEDURE USP_tblNoticeBoard(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN NoticeDate VARCHAR(20),
    IN Subject VARCHAR(500),
    IN Description TEXT,
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN schoolid VARCHAR(50),
    IN DBname VARCHAR(200),
    IN Schoolcode VARCHAR(50),
    IN schoollogo VARCHAR(500),
    IN SchoolName VARCHAR(200),
    IN Status VARCHAR(50),
    IN tdate VARCHAR(50),
    IN merchantid VARCHAR(200),
    IN username VARCHAR(200),
    IN password VARCHAR(200),
    IN apikey VARCHAR(500),
    IN private_key VARCHAR(500),
    IN success_url VARCHAR(500),
    IN WifiIp VARCHAR(100),
    IN OnlinePayActive VARCHAR(20),
    IN paymenttype VARCHAR(50),
    IN PaymentGateWay VARCHAR(100),
    IN IsAppActive VARCHAR(20),
    IN OnlineAppUrl VARCHAR(500)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT n.ID, DATE_FORMAT(n.NoticeDate, '%d/%m/%Y') AS NoticeDate, n.Subject, n.Description,
               n.schoolid, n.DBname, n.Schoolcode, n.SchoolName, n.Status,
               (SELECT COUNT(*) FROM tblNoticeBoard x
                WHERE NULLIF(search, '') IS NULL
                   OR DATE_FORMAT(x.NoticeDate, '%d/%m/%Y') LIKE CONCAT('%', search, '%')
                   OR x.Subject LIKE CONCAT('%', search, '%')
                   OR x.SchoolName LIKE CONCAT('%', search, '%')
                   OR x.Schoolcode LIKE CONCAT('%', search, '%')) AS count
        FROM tblNoticeBoard n
        WHERE NULLIF(search, '') IS NULL
           OR DATE_FORMAT(n.NoticeDate, '%d/%m/%Y') LIKE CONCAT('%', search, '%')
           OR n.Subject LIKE CONCAT('%', search, '%')
           OR n.SchoolName LIKE CONCAT('%', search, '%')
           OR n.Schoolcode LIKE CONCAT('%', search, '%')
        ORDER BY n.NoticeDate DESC, n.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblNoticeBoard (NoticeDate, Subject, Description,
            schoolid, DBname, Schoolcode, schoollogo, SchoolName, Status, tdate, merchantid, username, password,
            apikey, private_key, success_url, WifiIp, OnlinePayActive, paymenttype, PaymentGateWay, IsAppActive, OnlineAppUrl)
        VALUES (STR_TO_DATE(NoticeDate, '%d/%m/%Y'), Subject, Description,
            schoolid, DBname, Schoolcode, schoollogo, SchoolName, Status, tdate, merchantid, username, password,
            apikey, private_key, success_url, WifiIp, OnlinePayActive, paymenttype, PaymentGateWay, IsAppActive, OnlineAppUrl);

    ELSEIF Identity = 'Update' THEN
        UPDATE tblNoticeBoard n
        SET n.NoticeDate = STR_TO_DATE(NoticeDate, '%d/%m/%Y'),
            n.Subject = Subject,
            n.Description = Description,
            n.schoolid = schoolid,
            n.DBname = DBname,
            n.Schoolcode = Schoolcode,
            n.schoollogo = schoollogo,
            n.SchoolName = SchoolName,
            n.Status = Status,
            n.tdate = tdate,
            n.merchantid = merchantid,
            n.username = username,
            n.password = password,
            n.apikey = apikey,
            n.private_key = private_key,
            n.success_url = success_url,
            n.WifiIp = WifiIp,
            n.OnlinePayActive = OnlinePayActive,
            n.paymenttype = paymenttype,
            n.PaymentGateWay = PaymentGateWay,
            n.IsAppActive = IsAppActive,
            n.OnlineAppUrl = OnlineAppUrl
        WHERE n.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT n.ID AS id, DATE_FORMAT(n.NoticeDate, '%d/%m/%Y') AS NoticeDate, n.Subject, n.Description,
               n.schoolid, n.DBname, n.Schoolcode, n.schoollogo, n.SchoolName, n.Status, n.tdate, n.merchantid, n.username, n.password,
               n.apikey, n.private_key, n.success_url, n.WifiIp, n.OnlinePayActive, n.paymenttype, n.PaymentGateWay, n.IsAppActive, n.OnlineAppUrl
        FROM tblNoticeBoard n
        WHERE n.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM tblNoticeBoard
        WHERE tblNoticeBoard.ID = ID;
    END IF;
END //
DELIMITER ;
