-- Feedback questions of a feedback group (mstMasters 'FeedBackGroup') asked on the parent portal's feedback form
-- (USP_FeedBacks): QuestionType 'D' descriptive (a written answer), 'R' rating (one of Option1..Option5),
-- 'T' yes/no (with a remark); QuesOrder orders them.
CREATE TABLE mstFeedbackQuestion (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    GroupID INT NOT NULL,
    FeedbackQuestion VARCHAR(1000) NOT NULL,
    QuestionType VARCHAR(5) NOT NULL,
    Option1 VARCHAR(200) NULL,
    Option2 VARCHAR(200) NULL,
    Option3 VARCHAR(200) NULL,
    Option4 VARCHAR(200) NULL,
    Option5 VARCHAR(200) NULL,
    QuesOrder INT NULL,
    UserID INT NULL,
    CreatedDate DATETIME NULL
);
