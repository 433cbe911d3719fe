-- Subjects of an exam group for a financial year (USP_mstExamClassSubject); Optional marks a subject only the
-- students assigned to it take (USP_mstExamStudentOptionalSubject).
CREATE TABLE mstExamClassSubject (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    ExamClassGroupID INT NOT NULL,
    SubjectID INT NOT NULL,
    Optional BOOLEAN NOT NULL DEFAULT FALSE,
    LangSub BOOLEAN NOT NULL DEFAULT FALSE,
    ReportCardOrderID INT NULL,
    GradeScaleID INT NULL,
    UNIQUE KEY UQ_mstExamClassSubject (FY, ExamClassGroupID, SubjectID)
);
