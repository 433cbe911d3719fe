-- Exam date sheet: one row per exam, subject and class-section of a branch and financial year
-- (USP_Pelderix_mstDatesheet).
CREATE TABLE Pelderix_mstDatesheet (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    SubjectID INT NULL,
    ExamName VARCHAR(200) NOT NULL,
    FromDate DATE NOT NULL,
    ToDate DATE NULL,
    DayName VARCHAR(50) NULL,
    Timing VARCHAR(100) NULL,
    UserID INT NULL,
    UNIQUE KEY UQ_Pelderix_mstDatesheet (FY, ExamName, SubjectID, ClassID, SectionID)
);
