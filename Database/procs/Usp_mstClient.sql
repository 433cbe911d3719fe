DROP PROCEDURE IF EXISTS Usp_mstClient;
DELIMITER //
-- The schools served and the follow-ups with them (Student_ClientInfo; tables mstClient, tblClientFollowUp;
-- dates come and go as dd/MM/yyyy text), chosen by Identity:
--   GridBind       (PageNumber, ShowAlert '0' paid / '1' unpaid[, SchoolName = part of the name or code]) ten
--                  schools a page: ID, SchoolCode, SchoolName, DBName, ContactNo, Email, ExpiredOn, ShowAlertMsg,
--                  LastFollowUp, count (all matching rows)
--   Insert         (ClientCode, DBName, ClientName, Logo, ShowAlert, Message, BranchID, MerchantId .. User2contact)
--                  adds a school unless its code or database name is taken
--   Update         (ID, the same but DBName, ExpiredOn) unless the name is another school's
--   GetData        (ID) Id, SchoolCode, DBName, SchoolLogo, SchoolName, ExpiredOn, ShowAlertMsg, AlertMSg, Branchid,
--                  MerchantId .. User2Contact
--   InsertFollowUp (ClientID, Message = the feedback, Username = the module, User1 = the person, User1contact, Fy)
--                  a follow-up dated today
--   Delete         (ID) removes the school
CREATE PROCEDURE Usp_mstClient(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN ClientID INT,
    IN ClientCode VARCHAR(50),
    IN DBName VARCHAR(200),
    IN ClientName VARCHAR(200),
    IN Logo VARCHAR(500),
    IN ShowAlert VARCHAR(10),
    IN Message VARCHAR(2000),
    IN ExpiredOn VARCHAR(20),
    IN BranchID INT,
    IN MerchantId VARCHAR(200),
    IN Username VARCHAR(200),
    IN Password VARCHAR(200),
    IN APIkey VARCHAR(500),
    IN Private_Key VARCHAR(500),
    IN SUCCESS_URL VARCHAR(500),
    IN ContactNo VARCHAR(50),
    IN Email VARCHAR(200),
    IN OwnerName VARCHAR(200),
    IN OwnerContact VARCHAR(50),
    IN PrincipalName VARCHAR(200),
    IN PrincipalContact VARCHAR(50),
    IN AccountUser VARCHAR(200),
    IN AccountContact VARCHAR(50),
    IN User1 VARCHAR(200),
    IN User1contact VARCHAR(50),
    IN User2 VARCHAR(200),
    IN User2contact VARCHAR(50),
    IN Fy VARCHAR(20),
    IN PageNumber INT,
    IN SchoolName VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT c.ID, c.SchoolCode, c.SchoolName, c.DBName, c.ContactNo, c.Email,
               DATE_FORMAT(c.ExpiredOn, '%d/%m/%Y') AS ExpiredOn, c.ShowAlertMsg,
               (SELECT DATE_FORMAT(MAX(f.FollowDate), '%d/%m/%Y') FROM tblClientFollowUp f WHERE f.ClientID = c.ID)
                   AS LastFollowUp,
               COUNT(*) OVER () AS count
        FROM mstClient c
        WHERE COALESCE(c.ShowAlertMsg, '0') = COALESCE(ShowAlert, '0')
          AND (NULLIF(SchoolName, '') IS NULL OR c.SchoolName LIKE CONCAT('%', SchoolName, '%')
               OR c.SchoolCode LIKE CONCAT('%', SchoolName, '%'))
        ORDER BY c.SchoolName, c.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstClient (SchoolCode, DBName, SchoolName, SchoolLogo, ShowAlertMsg, AlertMsg, BranchID,
            MerchantId, Username, Password, APIkey, Private_Key, SUCCESS_URL, ContactNo, Email, OwnerName,
            OwnerContact, PrincipalName, PrincipalContact, AccountUser, AccountContact, User1, User1contact, User2,
            User2Contact, EntryDate)
        SELECT ClientCode, DBName, ClientName, Logo, ShowAlert, Message, BranchID,
            MerchantId, Username, Password, APIkey, Private_Key, SUCCESS_URL, ContactNo, Email, OwnerName,
            OwnerContact, PrincipalName, PrincipalContact, AccountUser, AccountContact, User1, User1contact, User2,
            User2contact, NOW()
        FROM DUAL
        WHERE NULLIF(TRIM(ClientCode), '') IS NOT NULL AND NULLIF(TRIM(ClientName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstClient x
                          WHERE x.SchoolCode = ClientCode OR (NULLIF(DBName, '') IS NOT NULL AND x.DBName = DBName));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstClient c
        SET c.SchoolCode = ClientCode, c.SchoolName = ClientName, c.SchoolLogo = Logo, c.ShowAlertMsg = ShowAlert,
            c.AlertMsg = Message, c.ExpiredOn = STR_TO_DATE(NULLIF(TRIM(ExpiredOn), ''), '%d/%m/%Y'),
            c.BranchID = BranchID, c.MerchantId = MerchantId, c.Username = Username, c.Password = Password,
            c.APIkey = APIkey, c.Private_Key = Private_Key, c.SUCCESS_URL = SUCCESS_URL, c.ContactNo = ContactNo,
            c.Email = Email, c.OwnerName = OwnerName, c.OwnerContact = OwnerContact, c.PrincipalName = PrincipalName,
            c.PrincipalContact = PrincipalContact, c.AccountUser = AccountUser, c.AccountContact = AccountContact,
            c.User1 = User1, c.User1contact = User1contact, c.User2 = User2, c.User2Contact = User2contact
        WHERE c.ID = ID
          AND NULLIF(TRIM(ClientName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.SchoolName FROM mstClient x) o
                          WHERE o.SchoolName = ClientName AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT c.ID AS Id, c.SchoolCode, c.DBName, c.SchoolLogo, c.SchoolName,
               DATE_FORMAT(c.ExpiredOn, '%d/%m/%Y') AS ExpiredOn, c.ShowAlertMsg, c.AlertMsg AS AlertMSg,
               c.BranchID AS Branchid, c.MerchantId, c.Username, c.Password, c.APIkey, c.Private_Key, c.SUCCESS_URL,
               c.ContactNo, c.Email, c.OwnerName, c.OwnerContact, c.PrincipalName, c.PrincipalContact,
               c.AccountUser, c.AccountContact, c.User1, c.User1contact, c.User2, c.User2Contact
        FROM mstClient c
        WHERE c.ID = ID;

    ELSEIF Identity = 'InsertFollowUp' THEN
        INSERT INTO tblClientFollowUp (ClientID, FY, FollowDate, Module, ContactPerson, ContactNo, Feedback)
        SELECT c.ID, Fy, CURDATE(), Username, User1, User1contact, Message
        FROM mstClient c
        WHERE c.ID = ClientID;

    ELSEIF Identity = 'Delete' THEN
        DELETE c FROM mstClient c
        WHERE c.ID = ID;
    END IF;
END //
DELIMITER ;
