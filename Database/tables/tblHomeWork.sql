-- Messages posted to the parents' app for a class-section on a date (USP_tblStudentGatePass InsertHomeWork):
-- Type is what it is ('Homework', 'Holiday', 'PTM', ...), HomeWork its text, Subject the subject ('All').
CREATE TABLE tblHomeWork (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    Date DATE NULL,
    HomeWork TEXT NULL,
    Type VARCHAR(50) NULL,
    Subject VARCHAR(200) NULL,
    UserID INT NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblHomeWork_Class (ClassID, SectionID),
    -- An assignment's attachment (FTP path), maximum marks, mode ('Online': answered on the parent portal) and the
    -- last day to submit (USP_tblStudentGatePass InsertHomeWork, BindAssignmentnew, GetImage).
    Att1 VARCHAR(500) NULL,
    MaxMarks VARCHAR(20) NULL,
    Mode VARCHAR(50) NULL,
    Submissiondate DATE NULL,
    -- The school's gallery (Type 'GALLERY', SchoolOnline_Gallery): the second to fifth pictures' FTP paths (Att1
    -- holds the first) and a video's path.
    IP2 VARCHAR(500) NULL,
    IP3 VARCHAR(500) NULL,
    IP4 VARCHAR(500) NULL,
    IP5 VARCHAR(500) NULL,
    VP1 VARCHAR(500) NULL
);
