-- Subjects a teacher teaches in a class-section for a financial year (USP_mstExamTeacherSubject).
CREATE TABLE mstExamTeacherSubject (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    EmpID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    SubjectID INT NOT NULL,
    SemesterID INT NULL,
    KEY IX_mstExamTeacherSubject (FY, EmpID)
);
