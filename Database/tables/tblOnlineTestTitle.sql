-- Online tests (exam titles) set for a class-section and subject (USP_OnlineTest, USP_OnlineCreateTestQuestion).
CREATE TABLE tblOnlineTestTitle (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ExamTitle VARCHAR(200) NOT NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    SubjectID INT NULL,
    TimeLimit INT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT TRUE,
    CreatedID INT NULL,
    -- The day the test is held (USP_OnlineStudentTest TodayTestnotification).
    TestDate DATE NULL
);
