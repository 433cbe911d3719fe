DROP PROCEDURE IF EXISTS USP_OnlineCreateTestQuestion;
DELIMITER //
-- Questions of the online tests (tblOnlineTestQuestion; tests in tblOnlineTestTitle), chosen by Identity:
--   BindTitle  (ClassID, SubjectID) the class's online tests of the subject: titleid, titlename
-- The question pages (SchoolOnline/SetQuestion, SchoolOnline/TitleQuestion):
--   BindExamTitle  (SubjectID, ClassID, SectionID) the online tests of the subject for the class-section ('0': any
--                  class / section): ID, ExamTitle, SubjectID
--   InsertQuestion (SubjectID, ClassID, SectionID, ExamTitleID, QuestionDesc, QuesType, Marks[, Option1..Option4,
--                  CorrectAns = the right option's number], UserID) adds the question to the test unless the test
--                  has that question already (no row then)
--   UpdateQuestion (ID and the same values) changes the question
--   GridBind       (PageNumber[, SubjectID, QuesType, ExamTitle = part of the test's title]) the questions, 10 a
--                  page: ID, ExamTitle, SubjectName, Class, Section, QuestionDesc, QuesType, Marks, count (all of them)
--   GetData        (ID) SubjectID, ExamTitleID, ClassID, SectionID, QuestionDesc, QuesType, Marks, Option1..Option4,
--                  CorrectAns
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

    ELSEIF Identity = 'BindExamTitle' THEN
        SELECT t.ID, t.ExamTitle, t.SubjectID
        FROM tblOnlineTestTitle t
        WHERE t.SubjectID = SubjectID
          AND (COALESCE(NULLIF(ClassID, ''), '0') = '0' OR t.ClassID = ClassID)
          AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR t.SectionID IS NULL OR t.SectionID = SectionID)
        ORDER BY t.ExamTitle, t.ID;

    ELSEIF Identity = 'InsertQuestion' THEN
        INSERT INTO tblOnlineTestQuestion (ExamTitleID, ClassID, SectionID, SubjectID, QuesType, QuestionDesc,
                                           Option1, Option2, Option3, Option4, CorrectAns, Marks, UserID)
        SELECT ExamTitleID, NULLIF(NULLIF(ClassID, ''), '0'), NULLIF(NULLIF(SectionID, ''), '0'),
               NULLIF(NULLIF(SubjectID, ''), '0'), QuesType, QuestionDesc, Option1, Option2, Option3, Option4,
               NULLIF(CorrectAns, ''), COALESCE(NULLIF(Marks, ''), 0), NULLIF(UserID, '')
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM tblOnlineTestQuestion q
                          WHERE q.ExamTitleID = ExamTitleID AND q.QuestionDesc = QuestionDesc);

    ELSEIF Identity = 'UpdateQuestion' THEN
        UPDATE tblOnlineTestQuestion q
        SET q.ExamTitleID = ExamTitleID, q.ClassID = NULLIF(NULLIF(ClassID, ''), '0'),
            q.SectionID = NULLIF(NULLIF(SectionID, ''), '0'), q.SubjectID = NULLIF(NULLIF(SubjectID, ''), '0'),
            q.QuesType = QuesType, q.QuestionDesc = QuestionDesc, q.Option1 = Option1, q.Option2 = Option2,
            q.Option3 = Option3, q.Option4 = Option4, q.CorrectAns = NULLIF(CorrectAns, ''),
            q.Marks = COALESCE(NULLIF(Marks, ''), 0), q.UserID = NULLIF(UserID, '')
        WHERE q.ID = ID;

    ELSEIF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT q.ID, t.ExamTitle, sb.SubjectName, c.Class, s.FullName AS Section, q.QuestionDesc, q.QuesType,
                   q.Marks, COUNT(*) OVER () AS count
            FROM tblOnlineTestQuestion q
            LEFT JOIN tblOnlineTestTitle t ON t.ID = q.ExamTitleID
            LEFT JOIN mstExamSubject sb ON sb.ID = q.SubjectID
            LEFT JOIN mstClass c ON c.ID = q.ClassID
            LEFT JOIN mstMasters s ON s.ID = q.SectionID
            WHERE (COALESCE(NULLIF(SubjectID, ''), '0') = '0' OR q.SubjectID = SubjectID)
              AND (NULLIF(QuesType, '') IS NULL OR q.QuesType = QuesType)
              AND (NULLIF(ExamTitle, '') IS NULL OR t.ExamTitle LIKE CONCAT('%', ExamTitle, '%'))
            ORDER BY q.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetData' THEN
        SELECT COALESCE(q.SubjectID, 0) AS SubjectID, q.ExamTitleID, q.ClassID, q.SectionID, q.QuestionDesc, q.QuesType,
               q.Marks, q.Option1, q.Option2, q.Option3, q.Option4, q.CorrectAns
        FROM tblOnlineTestQuestion q
        WHERE q.ID = ID;
    END IF;
END //
DELIMITER ;
