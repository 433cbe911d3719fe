DROP PROCEDURE IF EXISTS USP_OnlineCreateTestQuestion;
DELIMITER //
-- Questions of the online tests (tblOnlineTestQuestion; tests in tblOnlineTestTitle), chosen by Identity:
--   BindTitle  (ClassID, SubjectID) the class's online tests of the subject: titleid, titlename
CREATE PROCEDURE USP_OnlineCreateTestQuestion(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN ExamTitleID VARCHAR(20),
    IN ExamTitle VARCHAR(200),
    IN QuesType VARCHAR(50),
    IN QuestionDesc TEXT,
    IN Option1 VARCHAR(500),
    IN Option2 VARCHAR(500),
    IN Option3 VARCHAR(500),
    IN Option4 VARCHAR(500),
    IN CorrectAns VARCHAR(500),
    IN Marks VARCHAR(20),
    IN UserID VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    IF Identity = 'BindTitle' THEN
        SELECT t.ID AS titleid, t.ExamTitle AS titlename
        FROM tblOnlineTestTitle t
        WHERE t.ClassID = ClassID AND t.SubjectID = SubjectID
        ORDER BY t.ExamTitle, t.ID;
    END IF;
END //
DELIMITER ;
