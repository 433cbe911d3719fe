-- Weightage of a term in an exam group's final result for a financial year (USP_mstExamTermWeightage).
CREATE TABLE mstExamTermWeightage (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    ClassGroupID INT NOT NULL,
    TermID INT NOT NULL,
    Weightage DECIMAL(10,2) NOT NULL DEFAULT 0,
    UNIQUE KEY UQ_mstExamTermWeightage (FY, ClassGroupID, TermID)
);
