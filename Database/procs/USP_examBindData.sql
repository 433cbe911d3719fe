DROP PROCEDURE IF EXISTS USP_examBindData;
DELIMITER //
-- Lists for the exam-related pages, chosen by Identity:
--   BindSubjectTc  the subjects a leaving certificate can name (Student_StudentLeavi): the exam subjects
--                  (not indicators): ID, SubjectName
CREATE PROCEDURE USP_examBindData(
    IN Identity VARCHAR(50)
)
BEGIN
    IF Identity = 'BindSubjectTc' THEN
        SELECT s.ID, s.SubjectName
        FROM mstExamSubject s
        LEFT JOIN mstExamSubjectGroup g ON g.ID = s.SubjectGroupID
        WHERE COALESCE(g.SubjectOrIndicator, 'Subject') = 'Subject'
        ORDER BY s.OrderID, s.SubjectName;
    END IF;
END //
DELIMITER ;
