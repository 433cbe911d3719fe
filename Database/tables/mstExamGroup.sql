-- Exam groups of classes (Usp_MstExamGroup, TableName 'ExamClassGroup'): one per branch and financial year;
-- their ID is the ExamGroupID / ExamClassGroupID the exam pages pass (class groups, units, plan, marks).
CREATE TABLE mstExamGroup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TableName VARCHAR(50) NOT NULL DEFAULT 'ExamClassGroup',
    BranchID INT NULL,
    ShortName VARCHAR(100) NULL,
    FullName VARCHAR(200) NOT NULL,
    FY VARCHAR(20) NOT NULL,
    KEY IX_mstExamGroup_FY (FY, BranchID)
);
