-- Class-sections of a branch whose result of a term is published, for a financial year (USP_mstExampublishdate).
CREATE TABLE mstExamPublishDate (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    TermID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    UNIQUE KEY UQ_mstExamPublishDate (FY, TermID, ClassID, SectionID)
);
