DROP PROCEDURE IF EXISTS USP_OnlineCheckTestQuestion;
DELIMITER //
-- Checking the answers of an online test (tblOnlineTestAnswer; questions in tblOnlineTestQuestion), chosen by
-- Identity:
--   GridBind               (BranchID, FY, ClassID, SectionID, ExamTitleID) the class-section's students who
--                          answered the test: AdmissionID, AdmissionNo, StudentName, Answered, TMarks (the
--                          marks their answers were given), PMarks (none), totmarks (the test's marks)
--   UserTestAnsRecordList  (AdmissionID, ExamTitleID) the student's answers: ID, QuestionDesc, CorrectAns,
--                          Answer, maxMarks (the question's), Marks (given), count (answers)
--   UpdateMarksRecords     (ID, Marks) gives an answer its marks ('' clears them)
CREATE PROCEDURE USP_OnlineCheckTestQuestion(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN Marks VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN ExamTitleID VARCHAR(20),
    IN AdmissionID VARCHAR(20)
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName, COUNT(ans.ID) AS Answered,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(COALESCE(SUM(ans.Marks), 0) AS CHAR))) AS TMarks,
               NULL AS PMarks,
               (SELECT TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(COALESCE(SUM(q.Marks), 0) AS CHAR)))
                FROM tblOnlineTestQuestion q WHERE q.ExamTitleID = ExamTitleID) AS totmarks
        FROM tblAdmission a
        JOIN tblOnlineTestAnswer ans ON ans.AdmissionID = a.ID AND ans.ExamTitleID = ExamTitleID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID
          AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR a.AdmitSectionID = SectionID)
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.Cancel = FALSE
        GROUP BY a.ID, a.AdmissionNo, a.StudentName
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'UserTestAnsRecordList' THEN
        SELECT ans.ID, q.QuestionDesc, q.CorrectAns, ans.Answer,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(q.Marks AS CHAR))) AS maxMarks,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(ans.Marks AS CHAR))) AS Marks,
               COUNT(*) OVER () AS count
        FROM tblOnlineTestAnswer ans
        JOIN tblOnlineTestQuestion q ON q.ID = ans.QuestionID
        WHERE ans.AdmissionID = AdmissionID AND ans.ExamTitleID = ExamTitleID
        ORDER BY q.ID;

    ELSEIF Identity = 'UpdateMarksRecords' THEN
        UPDATE tblOnlineTestAnswer ans
        SET ans.Marks = NULLIF(Marks, '')
        WHERE ans.ID = ID;
    END IF;
END //
DELIMITER ;
