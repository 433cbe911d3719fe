DROP PROCEDURE IF EXISTS USP_tblExamMarksEntry;
DELIMITER //
-- Marks of the students in an exam unit (tblExamMarksEntry), chosen by Identity:
--   BindClassMarkEntry (BranchID, FY, UserId = teacher's employee ID, 0 for every teacher) the class-sections the
--                      teacher teaches in the year (every class-section placed in an exam group for 0):
--                      ID ('ClassID-SectionID'), ClassSection ('Class-Section')
--   mstExamGroup       (ClassID, SectionID[, FY]) the exam groups the class-section is in: ID, FullName
--   BindSubject        (Fy, ClassID, SectionID, ExamClassGroupID, UnitID, UserId) the planned subjects of the
--                      unit (mstExamPlan) the teacher teaches there (all for UserId 0): SubjectID, SubjectName
--   BindTotal          (Fy, ExamClassGroupID, UnitID, SubjectID) the subject's plan: EnterMode, CTheoryMaxMarks,
--                      CPracticalMaxMarks, WTheoryPercent, WPracticalPercent
--   BindStudent        (BranchID, FY, ClassID, SectionID, SubjectID, UnitID) the class-section's current students
--                      with their marks: AdmissionID, AdmissionNo, StudentName, TMarks, PMarks
--   Insert             (FY, AdmissionID, SubjectID, UnitID, UserID, TMarks, PMarks) saves the student's marks
--   Delete             (FY, AdmissionID, SubjectID, UnitID) removes them
CREATE PROCEDURE USP_tblExamMarksEntry(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN UserId VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN UnitID VARCHAR(20),
    IN ExamClassGroupID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN TMarks VARCHAR(20),
    IN PMarks VARCHAR(20)
)
BEGIN
    IF Identity = 'BindClassMarkEntry' THEN
        SELECT DISTINCT CONCAT(t.ClassID, '-', t.SectionID) AS ID,
               CONCAT(c.Class, '-', s.FullName) AS ClassSection, c.OrderID, s.FullName
        FROM (
            SELECT ts.ClassID, ts.SectionID
            FROM mstExamTeacherSubject ts
            WHERE ts.FY = FY AND ts.EmpID = UserId
              AND (NULLIF(BranchID, '') IS NULL OR ts.BranchID IS NULL OR ts.BranchID = BranchID)
            UNION
            SELECT cg.ClassID, cg.SectionID
            FROM mstExamClassGroup cg
            WHERE cg.FY = FY AND COALESCE(NULLIF(UserId, ''), '0') = '0'
              AND (NULLIF(BranchID, '') IS NULL OR cg.BranchID IS NULL OR cg.BranchID = BranchID)
        ) t
        JOIN mstClass c ON c.ID = t.ClassID
        JOIN mstMasters s ON s.ID = t.SectionID
        ORDER BY c.OrderID, ClassSection;

    ELSEIF Identity = 'mstExamGroup' THEN
        SELECT g.ID, g.FullName
        FROM mstExamClassGroup cg
        JOIN mstExamGroup g ON g.ID = cg.ExamGroupID
        WHERE cg.ClassID = ClassID AND cg.SectionID = SectionID
          AND (NULLIF(FY, '') IS NULL OR cg.FY = FY)
        ORDER BY g.FullName, g.ID;

    ELSEIF Identity = 'BindSubject' THEN
        SELECT p.SubjectID, s.SubjectName
        FROM mstExamPlan p
        JOIN mstExamSubject s ON s.ID = p.SubjectID
        WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID
          AND (COALESCE(NULLIF(UserId, ''), '0') = '0'
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject ts
                          WHERE ts.FY = FY AND ts.EmpID = UserId AND ts.ClassID = ClassID
                            AND ts.SectionID = SectionID AND ts.SubjectID = p.SubjectID))
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'BindTotal' THEN
        SELECT p.EnterMode,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(p.CTheoryMaxMarks AS CHAR))) AS CTheoryMaxMarks,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(p.CPracticalMaxMarks AS CHAR))) AS CPracticalMaxMarks,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(p.WTheoryPercent AS CHAR))) AS WTheoryPercent,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(p.WPracticalPercent AS CHAR))) AS WPracticalPercent
        FROM mstExamPlan p
        WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID AND p.SubjectID = SubjectID;

    ELSEIF Identity = 'BindStudent' THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName, m.TMarks, m.PMarks
        FROM tblAdmission a
        LEFT JOIN tblExamMarksEntry m ON m.FY = a.FY AND m.AdmissionID = a.ID
                                      AND m.SubjectID = SubjectID AND m.UnitID = UnitID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblExamMarksEntry (FY, FYID, AdmissionID, SubjectID, UnitID, TMarks, PMarks, UserID, EntryDate)
        VALUES (FY, COALESCE(NULLIF(FYID, ''), (SELECT f.ID FROM mstFinancialYear f WHERE f.FY = FY)),
                AdmissionID, SubjectID, UnitID, TMarks, PMarks, NULLIF(UserId, ''), NOW())
        ON DUPLICATE KEY UPDATE TMarks = VALUES(TMarks), PMarks = VALUES(PMarks), UserID = VALUES(UserID),
                                EntryDate = VALUES(EntryDate);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM tblExamMarksEntry
        WHERE tblExamMarksEntry.FY = FY AND tblExamMarksEntry.AdmissionID = AdmissionID
          AND tblExamMarksEntry.SubjectID = SubjectID AND tblExamMarksEntry.UnitID = UnitID;
    -- Student_StudentAttendance (UserId = the signed-in user's EmpID; an Admin user gets every one):
    --   BindClassAtt (FY, BranchID, UserId) the branch's classes the user teaches (mstExamTeacherSubject): ID, Class
    --   BindSectionAtt (FY, BranchID, ClassID, UserId) the class's sections the user teaches: ID, Section
    --   BindAttSubject (Fy, ClassID, SectionID, UserId) the subjects the user teaches the class-section: SubjectID,
    --                SubjectName (an Admin: every subject taught to it)
    ELSEIF Identity = 'BindClassAtt' THEN
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
          AND (EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = UserId AND u.UserType = 'Admin')
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject ts WHERE ts.FY = FY AND ts.EmpID = UserId AND ts.ClassID = c.ID))
        ORDER BY c.OrderID, c.ID;
    ELSEIF Identity = 'BindSectionAtt' THEN
        SELECT s.ID, s.FullName AS Section
        FROM mstMasters s
        WHERE s.TableName = 'Section'
          AND (EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = UserId AND u.UserType = 'Admin')
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject ts
                          WHERE ts.FY = FY AND ts.EmpID = UserId AND ts.ClassID = ClassID AND ts.SectionID = s.ID))
        ORDER BY s.FullName, s.ID;
    ELSEIF Identity = 'BindAttSubject' THEN
        SELECT DISTINCT sb.ID AS SubjectID, sb.SubjectName
        FROM mstExamTeacherSubject ts
        JOIN mstExamSubject sb ON sb.ID = ts.SubjectID
        WHERE ts.FY = FY AND ts.ClassID = ClassID AND ts.SectionID = SectionID
          AND (ts.EmpID = UserId OR EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = UserId AND u.UserType = 'Admin'))
        ORDER BY sb.SubjectName;
    END IF;
END //
DELIMITER ;
