-- Optional subjects taken by a student in a financial year (USP_mstExamStudentOptionalSubject).
CREATE TABLE mstExamStudentOptionalSubject (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    AdmissionID INT NOT NULL,
    SubjectID INT NOT NULL,
    UNIQUE KEY UQ_mstExamStudentOptionalSubject (FY, AdmissionID, SubjectID)
);
