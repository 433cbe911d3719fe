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
    KEY IX_tblHomeWork_Class (ClassID, SectionID)
);
