-- Exam plan: per exam group, unit and subject, how marks are entered (EnterMode 'M' marks or 'G' grade), the
-- conducted maximum marks and weightages (USP_mstExamPlan_New / USP_mstExamPlan; read by the marks entry pages).
CREATE TABLE mstExamPlan (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    ExamClassGroupID INT NOT NULL,
    UnitID INT NOT NULL,
    SubjectID INT NOT NULL,
    EnterMode VARCHAR(5) NOT NULL DEFAULT 'M',
    CTheoryMaxMarks DECIMAL(10,2) NOT NULL DEFAULT 0,
    CPracticalMaxMarks DECIMAL(10,2) NOT NULL DEFAULT 0,
    WTheoryPercent DECIMAL(10,2) NOT NULL DEFAULT 0,
    WPracticalPercent DECIMAL(10,2) NOT NULL DEFAULT 0,
    TFinalWeightage DECIMAL(10,2) NULL,
    PFinalWeightage DECIMAL(10,2) NULL,
    AddInTotal VARCHAR(10) NULL,
    UNIQUE KEY UQ_mstExamPlan (FY, ExamClassGroupID, UnitID, SubjectID)
);
