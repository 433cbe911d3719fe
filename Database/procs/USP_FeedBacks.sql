DROP PROCEDURE IF EXISTS USP_FeedBacks;
DELIMITER //
-- Feedback questions and answers (mstFeedbackQuestion, tblFeedback, tblFeedbackDetails), chosen by Identity.
-- The parent portal's feedback form (Parent_Default):
--   BindFeedBackGroup   the feedback groups (mstMasters 'FeedBackGroup'): ID, FullName
--   Descriptive         (GroupID) the group's descriptive questions ('D'): ID, FeedbackQuestion, QuesOrder, count
--   Rate                (GroupID) its rating questions ('R'): ID, FeedbackQuestion, Option1..Option5, QuesOrder, count
--   YesNo               (GroupID) its yes/no questions ('T'): ID, FeedbackQuestion, QuesOrder, count
--   bindSubject         (FY, AID[, SemesterID]) the subjects taught in the student's class-section: ID, SubjectName
--   bindFeedbackTeacher (FY, AID, SubjectID[, SemesterID]) the teachers of that subject there: ID, Name
--   InsertFeedBackAns   (UserID, UserType, GroupID, SemesterID, SubjectID, TeacherID, UDT_FeedbackDetails = JSON rows
--                       of QuestionID, FeedBack, AdmidEmpID) saves one feedback with its answers unless the same user
--                       gave that group's feedback (for that teacher and subject) this year already: msg
-- The feedback questions page (Masters_Event, Masters/Event.aspx):
--   studentfeedback     (FY, ClassID, SectionID ('0' / '': all), PageNumber) ten questions a page, by group and order:
--                       ID, GroupName, FeedbackQuestion, QuestionType, QuesOrder, Responses (its answers given this
--                       year by the class-section's students), count
--   Insert              (Question, GroupID, Option1..Option5, Order, Type 'R'/'D'/'T', UserID) adds the question unless
--                       the group has it already (no row then)
--   Update              (ID and the same) unless another question of the group is the same
--   GetData             (ID) FeedbackQuestion, Option1..Option5, GroupID, QuesOrder, QuestionType
--   Delete              (ID) the question, unless it has been answered
--   feedbackdetail      (ID, FY) table 0: FeedbackID (the question); table 1: BranchID (the first branch)
CREATE PROCEDURE USP_FeedBacks(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN UserID VARCHAR(20),
    IN UserType VARCHAR(5),
    IN FY VARCHAR(20),
    IN AID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SemesterID VARCHAR(20),
    IN TeacherID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN GroupID VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN Question VARCHAR(1000),
    IN Option1 VARCHAR(200),
    IN Option2 VARCHAR(200),
    IN Option3 VARCHAR(200),
    IN Option4 VARCHAR(200),
    IN Option5 VARCHAR(200),
    IN `Order` VARCHAR(20),
    IN Type VARCHAR(5),
    IN UDT_FeedbackDetails LONGTEXT
)
BEGIN
    DECLARE vFY VARCHAR(20);
    DECLARE vBranchID INT;
    DECLARE vFeedbackID INT;
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'BindFeedBackGroup' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'FeedBackGroup'
        ORDER BY m.FullName;

    ELSEIF Identity IN ('Descriptive', 'Rate', 'YesNo') THEN
        SELECT q.ID, q.FeedbackQuestion, q.Option1, q.Option2, q.Option3, q.Option4, q.Option5, q.QuesOrder,
               COUNT(*) OVER () AS count
        FROM mstFeedbackQuestion q
        WHERE q.GroupID = NULLIF(GroupID, '')
          AND q.QuestionType = CASE Identity WHEN 'Descriptive' THEN 'D' WHEN 'Rate' THEN 'R' ELSE 'T' END
        ORDER BY q.QuesOrder, q.ID;

    ELSEIF Identity = 'bindSubject' THEN
        SELECT DISTINCT s.ID, s.SubjectName
        FROM tblAdmission a
        JOIN mstExamTeacherSubject t ON t.FY = a.FY AND t.ClassID = a.AdmitClassID AND t.SectionID = a.AdmitSectionID
        JOIN mstExamSubject s ON s.ID = t.SubjectID
        WHERE a.ID = NULLIF(AID, '') AND a.FY = FY
          AND (NULLIF(SemesterID, '') IS NULL OR t.SemesterID = SemesterID)
        ORDER BY s.SubjectName;

    ELSEIF Identity = 'bindFeedbackTeacher' THEN
        SELECT DISTINCT e.ID, e.EmpFullName AS Name
        FROM tblAdmission a
        JOIN mstExamTeacherSubject t ON t.FY = a.FY AND t.ClassID = a.AdmitClassID AND t.SectionID = a.AdmitSectionID
        JOIN mstEmployee e ON e.ID = t.EmpID
        WHERE a.ID = NULLIF(AID, '') AND a.FY = FY AND t.SubjectID = NULLIF(SubjectID, '')
          AND (NULLIF(SemesterID, '') IS NULL OR t.SemesterID = SemesterID)
        ORDER BY e.EmpFullName;

    ELSEIF Identity = 'InsertFeedBackAns' THEN
        SELECT a.FY, a.BranchID INTO vFY, vBranchID
        FROM tblAdmission a WHERE a.ID = NULLIF(UserID, '');
        IF EXISTS (SELECT 1 FROM tblFeedback f
                   WHERE f.UserID = UserID AND f.UserType = UserType AND f.GroupID = GroupID
                     AND f.FY <=> vFY
                     AND IFNULL(f.TeacherID, 0) = IFNULL(NULLIF(TeacherID, ''), 0)
                     AND IFNULL(f.SubjectID, 0) = IFNULL(NULLIF(SubjectID, ''), 0)) THEN
            SELECT 'Feedback already submitted..!' AS msg;
        ELSE
            INSERT INTO tblFeedback (FY, BranchID, UserID, UserType, GroupID, SemesterID, SubjectID, TeacherID, FeedbackDate)
            VALUES (vFY, vBranchID, UserID, UserType, GroupID, NULLIF(NULLIF(SemesterID, ''), '0'),
                    NULLIF(NULLIF(SubjectID, ''), '0'), NULLIF(NULLIF(TeacherID, ''), '0'), NOW());
            SET vFeedbackID = LAST_INSERT_ID();
            INSERT INTO tblFeedbackDetails (FeedbackID, QuestionID, FeedBack, AdmidEmpID)
            SELECT vFeedbackID, j.QuestionID, j.FeedBack, j.AdmidEmpID
            FROM JSON_TABLE(IFNULL(UDT_FeedbackDetails, '[]'), '$[*]' COLUMNS (
                QuestionID INT PATH '$.QuestionID',
                FeedBack TEXT PATH '$.FeedBack',
                AdmidEmpID INT PATH '$.AdmidEmpID')) j;
            SELECT 'Feedback submitted successfully..!' AS msg;
        END IF;

    ELSEIF Identity = 'studentfeedback' THEN
        SELECT q.ID, g.FullName AS GroupName, q.FeedbackQuestion, q.QuestionType, q.QuesOrder,
               (SELECT COUNT(*) FROM tblFeedbackDetails fd
                JOIN tblFeedback f ON f.ID = fd.FeedbackID
                LEFT JOIN tblAdmission a ON f.UserType = 'P' AND a.ID = f.UserID
                WHERE fd.QuestionID = q.ID AND f.FY <=> FY
                  AND (NULLIF(NULLIF(ClassID, ''), '0') IS NULL OR a.AdmitClassID = ClassID)
                  AND (NULLIF(NULLIF(SectionID, ''), '0') IS NULL OR a.AdmitSectionID = SectionID)) AS Responses,
               COUNT(*) OVER () AS count
        FROM mstFeedbackQuestion q
        LEFT JOIN mstMasters g ON g.ID = q.GroupID
        ORDER BY g.FullName, q.QuesOrder, q.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType, Option1, Option2, Option3, Option4,
                                         Option5, QuesOrder, UserID, CreatedDate)
        SELECT CAST(GroupID AS SIGNED), Question, COALESCE(NULLIF(Type, ''), 'T'), Option1, Option2, Option3, Option4,
               Option5, CAST(NULLIF(`Order`, '') AS SIGNED), CAST(NULLIF(UserID, '') AS SIGNED), NOW()
        FROM DUAL
        WHERE NULLIF(Question, '') IS NOT NULL
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = GroupID AND m.TableName = 'FeedBackGroup')
          AND NOT EXISTS (SELECT 1 FROM mstFeedbackQuestion q WHERE q.GroupID = GroupID AND q.FeedbackQuestion = Question);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeedbackQuestion q
        SET q.GroupID = CAST(GroupID AS SIGNED), q.FeedbackQuestion = Question, q.QuestionType = COALESCE(NULLIF(Type, ''), 'T'),
            q.Option1 = Option1, q.Option2 = Option2, q.Option3 = Option3, q.Option4 = Option4, q.Option5 = Option5,
            q.QuesOrder = CAST(NULLIF(`Order`, '') AS SIGNED)
        WHERE q.ID = ID AND NULLIF(Question, '') IS NOT NULL
          AND EXISTS (SELECT 1 FROM mstMasters m WHERE m.ID = GroupID AND m.TableName = 'FeedBackGroup')
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.GroupID, x.FeedbackQuestion FROM mstFeedbackQuestion x) o
                          WHERE o.GroupID = GroupID AND o.FeedbackQuestion = Question AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT q.FeedbackQuestion, q.Option1, q.Option2, q.Option3, q.Option4, q.Option5, q.GroupID, q.QuesOrder,
               q.QuestionType
        FROM mstFeedbackQuestion q
        WHERE q.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE q FROM mstFeedbackQuestion q
        WHERE q.ID = ID
          AND NOT EXISTS (SELECT 1 FROM tblFeedbackDetails fd WHERE fd.QuestionID = q.ID);

    ELSEIF Identity = 'feedbackdetail' THEN
        SELECT q.ID AS FeedbackID FROM mstFeedbackQuestion q WHERE q.ID = ID;
        SELECT b.ID AS BranchID FROM mstBranch b ORDER BY b.ID LIMIT 1;
    END IF;
END //
DELIMITER ;
