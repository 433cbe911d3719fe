-- Every SMS a page sent (USP_TblMessageLog Insert): the student's admission number (or the staff code, or ''
-- for a typed number), the number it went to, its text, Type (the template's name, 'E' for staff, '-'), who
-- sent it from which machine, and when.
CREATE TABLE tblMessageLog (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    AdmissionNo VARCHAR(50) NULL,
    MobileNo VARCHAR(500) NULL,
    Message TEXT NULL,
    Type VARCHAR(200) NULL,
    UserID INT NULL,
    MacAddress VARCHAR(100) NULL,
    SendDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblMessageLog_AdmissionNo (AdmissionNo)
);
