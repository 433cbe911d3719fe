-- Exam units (tests, terms) of an exam group for a financial year (USP_mstExamUnit_New and USP_mstExamUnit).
CREATE TABLE mstExamUnit (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    ExamClassGroupID INT NOT NULL,
    UnitName VARCHAR(200) NOT NULL,
    TermID INT NULL,
    AssesmentID INT NULL,
    OrderID INT NULL,
    PublishDate DATE NULL,
    AddInTotal VARCHAR(10) NULL,
    Round VARCHAR(10) NULL,
    RoundPlace INT NULL,
    FeePaidUpToMonth INT NULL,
    KEY IX_mstExamUnit (FY, ExamClassGroupID)
);
