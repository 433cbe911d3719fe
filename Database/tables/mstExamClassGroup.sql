-- Class-sections placed in an exam group for a financial year (USP_mstExamClassGroup); a class-section
-- belongs to one exam group of the year.
CREATE TABLE mstExamClassGroup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    BranchID INT NULL,
    ExamGroupID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    UNIQUE KEY UQ_mstExamClassGroup (FY, ClassID, SectionID)
);
