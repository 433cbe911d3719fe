DROP PROCEDURE IF EXISTS Usp_ExamQuestionBank;
DELIMITER //
-- The question bank (tblExamQuestionBank, chapters in tblExamQBTitle), chosen by Identity:
--   BindQuestionWithTitles  (ChapterIDs = chapter IDs separated by commas) the chapters' questions:
--                           ID, TitleName, QuesType, Question, Marks (none without chapters)
CREATE PROCEDURE Usp_ExamQuestionBank(
    IN Identity VARCHAR(50),
    IN ChapterIDs VARCHAR(2000)
)
BEGIN
    IF Identity = 'BindQuestionWithTitles' THEN
        SELECT q.ID, t.TitleName, q.QuesType, q.Question,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(q.Marks AS CHAR))) AS Marks
        FROM tblExamQuestionBank q
        JOIN tblExamQBTitle t ON t.ID = q.TitleID
        WHERE FIND_IN_SET(q.TitleID, REPLACE(ChapterIDs, ' ', '')) > 0
        ORDER BY t.TitleName, q.ID;
    END IF;
END //
DELIMITER ;
