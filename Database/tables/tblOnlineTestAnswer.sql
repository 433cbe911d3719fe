-- A student's answer to an online test question and the marks it was given (USP_OnlineCheckTestQuestion).
CREATE TABLE tblOnlineTestAnswer (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExamTitleID INT NOT NULL,
    QuestionID INT NOT NULL,
    AdmissionID INT NOT NULL,
    Answer TEXT NULL,
    Marks DECIMAL(10,2) NULL,
    AnsDate DATETIME NULL,
    KEY IX_tblOnlineTestAnswer (ExamTitleID, AdmissionID)
);
