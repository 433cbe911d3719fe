-- Marks (or grades, 'AB' absent, 'ML' medical leave) of a student in a subject and exam unit
-- (USP_tblExamMarksEntry_New, USP_tblExamMarksEntry).
CREATE TABLE tblExamMarksEntry (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    AdmissionID INT NOT NULL,
    SubjectID INT NOT NULL,
    UnitID INT NOT NULL,
    TMarks VARCHAR(20) NULL,
    PMarks VARCHAR(20) NULL,
    UserID INT NULL,
    EntryDate DATETIME NULL,
    UNIQUE KEY UQ_tblExamMarksEntry (FY, AdmissionID, SubjectID, UnitID)
);
