-- Assessments of an exam group's term for a financial year (USP_mstExamAssesment_New); AssesmentName is the
-- assessment's field name ('FA1' ... 'FA12', 'SA1', 'SA2'), the rest how its marks are rounded and added up.
CREATE TABLE mstExamAssesment (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    ExamClassGroupID INT NOT NULL,
    TermID INT NOT NULL,
    AssesmentName VARCHAR(50) NOT NULL,
    ReportName VARCHAR(200) NULL,
    Round VARCHAR(10) NULL,
    RoundPlace VARCHAR(10) NULL,
    SubjectPassingPercent INT NULL,
    OrderID INT NULL,
    BestAvgSum VARCHAR(20) NULL,
    AddInTerm2 VARCHAR(10) NULL,
    AddInTerm3 VARCHAR(10) NULL,
    AnnualWtg VARCHAR(20) NULL,
    UNIQUE KEY UQ_mstExamAssesment (FY, ExamClassGroupID, AssesmentName)
);
