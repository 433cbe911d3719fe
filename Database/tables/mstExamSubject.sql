-- Exam subjects and indicators (USP_mstExamSubject), each in a subject group; Display is 'YES' or 'NO'.
CREATE TABLE mstExamSubject (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SubjectGroupID INT NULL,
    SubjectName VARCHAR(200) NOT NULL,
    ReportCoverName VARCHAR(100) NULL,
    Display VARCHAR(5) NOT NULL DEFAULT 'YES',
    OrderID INT NULL
);
