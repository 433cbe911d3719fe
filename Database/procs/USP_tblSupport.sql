DROP PROCEDURE IF EXISTS USP_tblSupport;
DELIMITER //
-- Support complaints:
--   GetNotification  (customerName) the counts of its OPEN and RE-OPEN complaints, as columns OPEN and RE-OPEN
--   GridBind         (FY, customerName, ComplaintStatus, PelderixResponsePerson, search, PageNumber) page of 10
--                    complaints with the whole count; table 1: counts OPEN, CLOSE, RE-OPEN
--   Insert           (FY, Module, customerName, Date dd/MM/yyyy HH:mm[:ss], ComplaintGivenBy, ComplaintContactNo,
--                    ComplaintDesc, PelderixResponsePerson, PelderixResponse, img1, img2) a new OPEN complaint; SupportID
--   Update           (ID, ..., ResponseDate, ComplaintStatus, ReopenReason) the answer and status of a complaint
--   GetData, GetImage (ID) one complaint / its two attachment paths
--   GetSupportSMSApi, GetSupportTemplate (ComplaintStatus) the WhatsApp gateway and the message for a status
--   mstBindDD        the payment modes: ID, FullName (Cash, Cheque, DD, Online)
CREATE PROCEDURE USP_tblSupport(
    IN Identity VARCHAR(50),
    IN customerName VARCHAR(200),
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN ComplaintStatus VARCHAR(20),
    IN PelderixResponsePerson VARCHAR(200),
    IN Module VARCHAR(100),
    IN ComplaintGivenBy VARCHAR(200),
    IN Date VARCHAR(30),
    IN ComplaintContactNo VARCHAR(50),
    IN ComplaintDesc TEXT,
    IN PelderixResponse TEXT,
    IN img1 VARCHAR(500),
    IN img2 VARCHAR(500),
    IN ID INT,
    IN ResponseDate VARCHAR(30),
    IN ReopenReason TEXT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;

    IF Identity = 'GetNotification' THEN
        SELECT COUNT(CASE WHEN s.ComplaintStatus = 'OPEN' THEN 1 END) AS `OPEN`,
               COUNT(CASE WHEN s.ComplaintStatus = 'RE-OPEN' THEN 1 END) AS `RE-OPEN`
        FROM tblSupport s
        WHERE s.customerName = customerName;

    ELSEIF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT s.ID, DATE_FORMAT(s.Date, '%d/%m/%Y %H:%i') AS Date, s.Module, s.customerName, s.ComplaintGivenBy,
               s.ComplaintContactNo, s.ComplaintDesc, s.PelderixResponsePerson, s.PelderixResponse,
               DATE_FORMAT(s.ResponseDate, '%d/%m/%Y %H:%i') AS ResponseDate, s.ComplaintStatus, s.ReopenDesc,
               COALESCE(NULLIF(s.img1, ''), 'NA') AS img1, COALESCE(NULLIF(s.img2, ''), 'NA') AS img2,
               COUNT(*) OVER () AS `count`
        FROM tblSupport s
        WHERE (FY IS NULL OR s.FY = FY)
          AND (customerName IS NULL OR customerName = '' OR s.customerName = customerName)
          AND (ComplaintStatus IS NULL OR ComplaintStatus = '' OR s.ComplaintStatus = ComplaintStatus)
          AND (PelderixResponsePerson IS NULL OR PelderixResponsePerson = '' OR s.PelderixResponsePerson = PelderixResponsePerson)
          AND (search IS NULL OR search = '' OR s.ComplaintGivenBy LIKE CONCAT('%', search, '%')
               OR s.ComplaintDesc LIKE CONCAT('%', search, '%') OR s.ComplaintContactNo LIKE CONCAT('%', search, '%')
               OR s.Module LIKE CONCAT('%', search, '%') OR CAST(s.ID AS CHAR) = search)
        ORDER BY s.ID DESC
        LIMIT 10 OFFSET vOffset;
        SELECT COUNT(CASE WHEN s.ComplaintStatus = 'OPEN' THEN 1 END) AS `OPEN`,
               COUNT(CASE WHEN s.ComplaintStatus = 'CLOSE' THEN 1 END) AS `CLOSE`,
               COUNT(CASE WHEN s.ComplaintStatus = 'RE-OPEN' THEN 1 END) AS `RE-OPEN`
        FROM tblSupport s
        WHERE (FY IS NULL OR s.FY = FY)
          AND (customerName IS NULL OR customerName = '' OR s.customerName = customerName);

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblSupport (FY, Module, customerName, Date, ComplaintGivenBy, ComplaintContactNo, ComplaintDesc,
                                PelderixResponsePerson, PelderixResponse, ComplaintStatus, img1, img2)
        VALUES (FY, Module, customerName, STR_TO_DATE(Date, '%d/%m/%Y %H:%i:%s'), ComplaintGivenBy, ComplaintContactNo,
                ComplaintDesc, NULLIF(PelderixResponsePerson, ''), PelderixResponse, 'OPEN', img1, img2);
        SELECT LAST_INSERT_ID() AS SupportID;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblSupport s
        SET s.ComplaintGivenBy = ComplaintGivenBy,
            s.ComplaintContactNo = ComplaintContactNo,
            s.ComplaintDesc = ComplaintDesc,
            s.PelderixResponsePerson = NULLIF(NULLIF(PelderixResponsePerson, 'Select'), ''),
            s.PelderixResponse = PelderixResponse,
            s.ResponseDate = STR_TO_DATE(ResponseDate, '%d/%m/%Y %H:%i:%s'),
            s.ComplaintStatus = COALESCE(NULLIF(ComplaintStatus, ''), s.ComplaintStatus),
            s.ReopenDesc = COALESCE(NULLIF(ReopenReason, ''), s.ReopenDesc)
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT s.ID, DATE_FORMAT(s.Date, '%d/%m/%Y %H:%i') AS Date, s.Module, s.customerName, s.ComplaintGivenBy,
               s.ComplaintContactNo, s.ComplaintDesc, s.PelderixResponsePerson, s.PelderixResponse, s.ComplaintStatus,
               DATE_FORMAT(s.ResponseDate, '%d/%m/%Y %H:%i') AS ResponseDate, s.ReopenDesc
        FROM tblSupport s
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetImage' THEN
        SELECT s.img1, s.img2
        FROM tblSupport s
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetSupportSMSApi' THEN
        SELECT a.WhatsappType, a.URL, a.BalanceURL, a.SENDERID, a.CountryCode
        FROM tblSupportSMSApi a
        ORDER BY a.ID
        LIMIT 1;

    ELSEIF Identity = 'mstBindDD' THEN
        -- The ways a fee is paid or paid back (Fees_FeeRefund's payment modes): ID, FullName.
        SELECT m.ID, m.FullName
        FROM (SELECT 1 AS ID, 'Cash' AS FullName UNION ALL SELECT 2, 'Cheque' UNION ALL SELECT 3, 'DD'
              UNION ALL SELECT 4, 'Online') m
        ORDER BY m.ID;

    ELSEIF Identity = 'GetSupportTemplate' THEN
        SELECT t.MessageMatter, t.ShortCode, t.MessageName, a.GSSPLCONTACT
        FROM tblSupportTemplate t
        LEFT JOIN tblSupportSMSApi a ON a.ID = (SELECT MIN(a2.ID) FROM tblSupportSMSApi a2)
        WHERE t.ComplaintStatus = ComplaintStatus
        ORDER BY t.ID
        LIMIT 1;
    END IF;
END //
DELIMITER ;
