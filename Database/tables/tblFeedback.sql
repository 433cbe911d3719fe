-- A feedback given on the parent portal (USP_FeedBacks InsertFeedBackAns): who gave it (UserID = the student's
-- admission ID with UserType 'P'), its year and branch, its group and, for colleges, the semester, subject and teacher.
CREATE TABLE tblFeedback (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BranchID INT NULL,
    UserID INT NOT NULL,
    UserType VARCHAR(5) NOT NULL,
    GroupID INT NOT NULL,
    SemesterID INT NULL,
    SubjectID INT NULL,
    TeacherID INT NULL,
    FeedbackDate DATETIME NULL
);
