-- Pictures uploaded for the gallery (SchoolOnline_Gallery's AjaxFileUpload; USP_tblStudentGatePass inserttemp /
-- tempdata / tempdelete): their FTP paths, kept for the user who uploaded them until that user's gallery entry is saved.
CREATE TABLE tblTempUpload (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DocName VARCHAR(500) NULL,
    UserID INT NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
