-- Questions of the question bank, by chapter (Usp_ExamQuestionBank).
CREATE TABLE tblExamQuestionBank (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TitleID INT NOT NULL,
    QuesType VARCHAR(50) NULL,
    Question TEXT NOT NULL,
    Marks DECIMAL(10,2) NOT NULL DEFAULT 0
);
