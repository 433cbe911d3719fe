-- Pictures uploaded for the gallery (SchoolOnline_Gallery's AjaxFileUpload; USP_tblStudentGatePass inserttemp /
-- tempdata / tempdelete): their FTP paths, kept until the gallery entry is saved.
CREATE TABLE tblTempUpload (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DocName VARCHAR(500) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
