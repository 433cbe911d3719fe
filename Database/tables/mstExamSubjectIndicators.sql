-- Descriptive indicators of an exam subject (USP_mstExamSubjectIndicators); Code is the grade an indicator
-- describes (USP_tblExamIndicatorEntry GetDescByGrade, BindGrid).
CREATE TABLE mstExamSubjectIndicators (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SubjectGroupID INT NULL,
    SubjectID INT NOT NULL,
    Code VARCHAR(50) NULL,
    IndicatorDescription VARCHAR(1000) NOT NULL,
    Weightage DECIMAL(10,2) NULL,
    -- Exam_SubjectIndicator (USP_mstExamSubjectIndicators): the financial year the indicator was entered in.
    FY VARCHAR(20) NULL
);
