-- Questions of an online test (USP_OnlineCreateTestQuestion); Marks is what a right answer earns.
CREATE TABLE tblOnlineTestQuestion (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExamTitleID INT NOT NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    SubjectID INT NULL,
    QuesType VARCHAR(50) NULL,
    QuestionDesc TEXT NOT NULL,
    Option1 VARCHAR(500) NULL,
    Option2 VARCHAR(500) NULL,
    Option3 VARCHAR(500) NULL,
    Option4 VARCHAR(500) NULL,
    CorrectAns VARCHAR(500) NULL,
    Marks DECIMAL(10,2) NOT NULL DEFAULT 0,
    UserID INT NULL
);
