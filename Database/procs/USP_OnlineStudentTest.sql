DROP PROCEDURE IF EXISTS USP_OnlineStudentTest;
DELIMITER //
-- Online tests a student takes from the parent portal (tblOnlineTestTitle, tblOnlineTestAnswer), chosen by Identity:
--   SelectActiveExamTitle  (ClassID, SectionID) the class-section's active tests: ID, TitleName, SubjectName, TimeLimit,
--                          Testdate (dd/MM/yyyy)
--   SelectActiveExamTitle1 (ClassID, SectionID) the newest of them: ID, TitleName
--   TestCount              (AdmissionID, ID) a row when the student has answered that test
--   TodayTestnotification  (ClassID) the class's active tests held today: Testdate, TitleName
--   UserTestAnsRecordList  (AdmissionID) the student's answers (Result.aspx): TitleName, QuestionDesc, Answer, CorrectAns,
--                          MaxMarks, Marks, AnsDate
--   ExamTimeLimit          (ExamTitleID) the test's TitleName and TimeLimit (minutes) (Parent/Exam/TimeOut.aspx)
--   BindPanel              (ID = the test) its number of questions: TotQues
--   BindTestQuestion       (ID = the test) its questions: ID, QuesType, QuestionDesc, Option1 .. Option4, Marks
--   InsertAnswer           (ExamTitleID, QuestionID, AdmissionID, Answer) stores the student's answer to a question
--                          (StudentTest.aspx), dated now; its marks are given on OnlineTestMarks
CREATE PROCEDURE USP_OnlineStudentTest(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN ClassID INT,
    IN SectionID INT,
    IN AdmissionID INT,
    IN ExamTitleID INT,
    IN QuestionID INT,
    IN Answer TEXT
)
BEGIN
    IF Identity IN ('SelectActiveExamTitle', 'SelectActiveExamTitle1') THEN
        SELECT t.ID, t.ExamTitle AS TitleName, s.SubjectName, t.TimeLimit, DATE_FORMAT(t.TestDate, '%d/%m/%Y') AS Testdate
        FROM tblOnlineTestTitle t
        LEFT JOIN mstExamSubject s ON s.ID = t.SubjectID
        WHERE t.IsActive = TRUE AND t.ClassID = ClassID AND (t.SectionID IS NULL OR t.SectionID = SectionID)
        ORDER BY t.ID DESC;

    ELSEIF Identity = 'TestCount' THEN
        SELECT COUNT(*) AS Answers
        FROM tblOnlineTestAnswer a
        WHERE a.ExamTitleID = ID AND a.AdmissionID = AdmissionID
        HAVING COUNT(*) > 0;

    ELSEIF Identity = 'TodayTestnotification' THEN
        SELECT DATE_FORMAT(t.TestDate, '%d/%m/%Y') AS Testdate, t.ExamTitle AS TitleName
        FROM tblOnlineTestTitle t
        WHERE t.IsActive = TRUE AND t.ClassID = ClassID AND t.TestDate = CURDATE()
        ORDER BY t.ID DESC;

    ELSEIF Identity = 'UserTestAnsRecordList' THEN
        SELECT t.ExamTitle AS TitleName, q.QuestionDesc, an.Answer, q.CorrectAns, q.Marks AS MaxMarks,
               COALESCE(an.Marks, 0) AS Marks, DATE_FORMAT(an.AnsDate, '%d/%m/%Y') AS AnsDate
        FROM tblOnlineTestAnswer an
        JOIN tblOnlineTestQuestion q ON q.ID = an.QuestionID
        JOIN tblOnlineTestTitle t ON t.ID = an.ExamTitleID
        WHERE an.AdmissionID = AdmissionID
        ORDER BY t.ID DESC, q.ID;

    ELSEIF Identity = 'ExamTimeLimit' THEN
        SELECT t.ExamTitle AS TitleName, t.TimeLimit
        FROM tblOnlineTestTitle t
        WHERE t.ID = ExamTitleID;

    ELSEIF Identity = 'BindPanel' THEN
        SELECT COUNT(*) AS TotQues
        FROM tblOnlineTestQuestion q
        WHERE q.ExamTitleID = ID;

    ELSEIF Identity = 'BindTestQuestion' THEN
        SELECT q.ID, q.QuesType, q.QuestionDesc, q.Option1, q.Option2, q.Option3, q.Option4, q.Marks
        FROM tblOnlineTestQuestion q
        WHERE q.ExamTitleID = ID
        ORDER BY q.ID;

    ELSEIF Identity = 'InsertAnswer' THEN
        INSERT INTO tblOnlineTestAnswer (ExamTitleID, QuestionID, AdmissionID, Answer, AnsDate)
        VALUES (ExamTitleID, QuestionID, AdmissionID, Answer, NOW());
    END IF;
END //
DELIMITER ;
