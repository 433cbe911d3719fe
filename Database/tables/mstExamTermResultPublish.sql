-- Result publish date of a term for a class of a branch and financial year (USP_mstExamTermResultPublish).
CREATE TABLE mstExamTermResultPublish (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    ClassID INT NOT NULL,
    TermName VARCHAR(100) NOT NULL,
    ResultPublishDate DATE NULL
);
