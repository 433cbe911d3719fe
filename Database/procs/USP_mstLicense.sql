DROP PROCEDURE IF EXISTS USP_mstLicense;
DELIMITER //
-- The installation's licence:
--   GetAllData  contacts of the licence row and Modified_Date (when they were last saved)
--   Update      (Email .. ResultContact) saves the contacts on the licence row and stamps Modified_Date;
--               changes nothing when there is no licence row
--   GetData     (Control/LincenseTo.aspx) the licence row's school details: ID, LicenceTo, LicenceAddress, ContactNo,
--               Email, Website, Logo
--   Insert      (LicenceTo, LicenceAddress, ContactNo, Email, Website, Logo) saves the school details on the licence
--               row (the first one), or adds the row when there is none; a Logo left out keeps the saved one
CREATE PROCEDURE USP_mstLicense(
    IN Identity VARCHAR(50),
    IN Email VARCHAR(200),
    IN ContactNo VARCHAR(50),
    IN OwnerName VARCHAR(200),
    IN OwnerContact VARCHAR(50),
    IN PrincipalName VARCHAR(200),
    IN PrincipalContact VARCHAR(50),
    IN AccountUser VARCHAR(200),
    IN AccountContact VARCHAR(50),
    IN User1 VARCHAR(200),
    IN User1contact VARCHAR(50),
    IN User2 VARCHAR(200),
    IN User2Contact VARCHAR(50),
    IN ResultUser VARCHAR(200),
    IN ResultContact VARCHAR(50),
    IN LicenceTo VARCHAR(200),
    IN LicenceAddress VARCHAR(500),
    IN Website VARCHAR(200),
    IN Logo LONGBLOB
)
BEGIN
    DECLARE vID INT DEFAULT NULL;

    IF Identity = 'GetAllData' THEN
        SELECT l.ID, l.LicenceTo, l.ContactNo, l.Email, l.OwnerName, l.OwnerContact, l.PrincipalName,
               l.PrincipalContact, l.AccountUser, l.AccountContact, l.User1, l.User1contact, l.User2,
               l.User2Contact, l.ResultUser, l.ResultContact, l.Modified_Date
        FROM mstLicense l
        ORDER BY l.ID
        LIMIT 1;

    ELSEIF Identity = 'Update' THEN
        SET vID = (SELECT MIN(l.ID) FROM mstLicense l);
        UPDATE mstLicense l
        SET l.Email = Email,
            l.ContactNo = ContactNo,
            l.OwnerName = OwnerName,
            l.OwnerContact = OwnerContact,
            l.PrincipalName = PrincipalName,
            l.PrincipalContact = PrincipalContact,
            l.AccountUser = AccountUser,
            l.AccountContact = AccountContact,
            l.User1 = User1,
            l.User1contact = User1contact,
            l.User2 = User2,
            l.User2Contact = User2Contact,
            l.ResultUser = ResultUser,
            l.ResultContact = ResultContact,
            l.Modified_Date = NOW()
        WHERE l.ID = vID;

    ELSEIF Identity = 'GetData' THEN
        SELECT l.ID, l.LicenceTo, l.LicenceAddress, l.ContactNo, l.Email, l.Website, l.Logo
        FROM mstLicense l
        ORDER BY l.ID
        LIMIT 1;

    ELSEIF Identity = 'Insert' THEN
        SET vID = (SELECT MIN(l.ID) FROM mstLicense l);
        IF vID IS NULL THEN
            INSERT INTO mstLicense (LicenceTo, LicenceAddress, ContactNo, Email, Website, Logo)
            VALUES (LicenceTo, LicenceAddress, ContactNo, Email, Website, Logo);
        ELSE
            UPDATE mstLicense l
            SET l.LicenceTo = LicenceTo,
                l.LicenceAddress = LicenceAddress,
                l.ContactNo = ContactNo,
                l.Email = Email,
                l.Website = Website,
                l.Logo = COALESCE(Logo, l.Logo)
            WHERE l.ID = vID;
        END IF;
    END IF;
END //
DELIMITER ;
