-- Indicator grade and description of a student in a subject for term I and term II of a financial year
-- (USP_tblExamIndicatorEntry).
CREATE TABLE tblExamIndicatorEntry (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    AdmissionID INT NOT NULL,
    SubjectID INT NOT NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    Term1Grade VARCHAR(20) NULL,
    Term1IndicatorDesc VARCHAR(2000) NULL,
    Term2Grade VARCHAR(20) NULL,
    Term2IndicatorDesc VARCHAR(2000) NULL,
    UserID INT NULL,
    UNIQUE KEY UQ_tblExamIndicatorEntry (FY, AdmissionID, SubjectID)
);
