-- Marking codes entered instead of marks ('AB' absent, 'ML' medical leave, 'NA' not applicable) and whether the
-- subject's maximum marks still count in the total (USP_mstExamABMLNA; MaxMarksInclude 'Yes' or 'No').
CREATE TABLE mstExamABMLNA (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Code VARCHAR(20) NOT NULL,
    Name VARCHAR(200) NOT NULL,
    MaxMarksInclude VARCHAR(10) NOT NULL DEFAULT 'Yes',
    UNIQUE KEY UQ_mstExamABMLNA_Code (Code)
);
