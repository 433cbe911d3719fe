-- Groups of exam subjects or of indicators (USP_mstExamSubjectGroup); SubjectOrIndicator is 'Subject' or 'Indicator'.
CREATE TABLE mstExamSubjectGroup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(200) NOT NULL,
    OrderID INT NULL,
    SubjectOrIndicator VARCHAR(20) NOT NULL DEFAULT 'Subject'
);
