-- The answers of a feedback (tblFeedback): one row per question (mstFeedbackQuestion) with the answer given.
CREATE TABLE tblFeedbackDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FeedbackID INT NOT NULL,
    QuestionID INT NOT NULL,
    FeedBack TEXT NULL,
    AdmidEmpID INT NULL,
    KEY IX_tblFeedbackDetails_Feedback (FeedbackID)
);
