-- Exam terms ('TERM I', 'TERM II', ...) (USP_mstExamTerm BindTerm: ID, TermName; USP_tblExamIndicatorEntry BindTerm;
-- USP_mstExamTermResultPublish Bindterm).
CREATE TABLE mstExamTerm (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TermName VARCHAR(100) NOT NULL,
    OrderID INT NULL,
    -- Exam_Term (USP_mstExamTerm Insert/Update/GetData): rounding of marks and percentage, the month fees must be
    -- paid up to (1-12, 0 none) before results show, and the alert shown otherwise.
    Round VARCHAR(10) NULL,
    DecimalPoint VARCHAR(10) NULL,
    PercentageRound VARCHAR(10) NULL,
    FeePaiduptoMonth INT NULL,
    AlertMessage VARCHAR(500) NULL
);
