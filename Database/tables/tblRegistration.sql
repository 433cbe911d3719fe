-- Students registered for admission in a year, before they are admitted (Usp_MasterBindData GetDataForSMS
-- Flag 'NewReg': the year's registrations a message can be sent to from Communication/sms.aspx).
CREATE TABLE tblRegistration (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    RegnNo VARCHAR(50) NULL,
    RegDate DATE NULL,
    StudentName VARCHAR(200) NOT NULL,
    FatherName VARCHAR(200) NULL,
    FMobileNo VARCHAR(20) NULL,
    MMobileNo VARCHAR(20) NULL,
    ClassID INT NULL,
    KEY IX_tblRegistration_FY (FY)
);
