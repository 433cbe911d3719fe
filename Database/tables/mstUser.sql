-- Sign-in users (USP_Login Checkuser: EmpID, UserType 'Admin' or 'User'). Password compares case-sensitively.
CREATE TABLE mstUser (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NULL,
    UserName VARCHAR(100) NOT NULL,
    Password VARCHAR(100) COLLATE utf8mb4_bin NOT NULL,
    UserType VARCHAR(20) NOT NULL,
    RoleID INT NULL,
    Active BOOLEAN NOT NULL DEFAULT TRUE,
    UNIQUE KEY UQ_mstUser_UserName (UserName)
);
