-- The licence of this installation (USP_Login GetFY table 0, USP_mstLicense GetAllData/Update).
CREATE TABLE mstLicense (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LicenceTo VARCHAR(200) NULL,
    LicenceAddress VARCHAR(500) NULL,
    ContactNo VARCHAR(50) NULL,
    Email VARCHAR(200) NULL,
    Website VARCHAR(200) NULL,
    Logo LONGBLOB NULL,
    OwnerName VARCHAR(200) NULL,
    OwnerContact VARCHAR(50) NULL,
    PrincipalName VARCHAR(200) NULL,
    PrincipalContact VARCHAR(50) NULL,
    AccountUser VARCHAR(200) NULL,
    AccountContact VARCHAR(50) NULL,
    User1 VARCHAR(200) NULL,
    User1contact VARCHAR(50) NULL,
    User2 VARCHAR(200) NULL,
    User2Contact VARCHAR(50) NULL,
    ResultUser VARCHAR(200) NULL,
    ResultContact VARCHAR(50) NULL,
    Modified_Date DATETIME NULL
);
