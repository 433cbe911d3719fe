DROP PROCEDURE IF EXISTS USP_tblExamMarksEntry_New;
DELIMITER //
-- Marks entry of the exam plan (tblExamMarksEntry; plan in mstExamPlan, grades in PELDERIX_mstExamGrade),
-- chosen by Identity:
--   mstExamGroup        (ClassID, SectionID, FY) the exam groups the class-section is in: ID, FullName
--   GridBindSubject     (FY, Admissionid, ExamClassGroupID, UnitID, UserId) the unit's planned subjects the student
--                       takes (an optional one only when assigned to him) that the teacher teaches in his
--                       class-section (all for UserId 0), with his marks: SubjectID, SubjectName, EnterMode,
--                       CTheoryMaxMarks, CPracticalMaxMarks, TMarks, PMarks
--   GridBindSubjectView the same, only the subjects whose marks are entered
--   Insert              (FY, FYID, AdmissionID, SubjectID, UnitID, UserID, TMarks, PMarks) saves the marks
--   Delete              (FY, AdmissionID, SubjectID, UnitID) removes them
--   Gradechecknew       (FY, ExamClassGroupID, BranchID, Grade) the grade when the group's grading has it: ID, Grade
--   GenerateReportcard  (FY, BranchID, ClassID, SectionID, ExamClassGroupID) the class-section's students with
--                       their marks of the group's planned subjects added up: AdmissionID, StudentName,
--                       ObtainedMarks, MaxMarks, Percentage
--   BindClassMarkEntry  (FY, BranchID, UserId) the class-sections the teacher teaches a subject in (for UserId 0 those
--                       placed in an exam group of the year): ID ('ClassID-SectionID'), ClassSection
--   BindSubject         (FY, ClassID, SectionID, ExamClassGroupID, UnitID, UserId) the unit's planned subjects the
--                       teacher teaches in the class-section (all for UserId 0): SubjectID, SubjectName
--   BindTotal           (FY, ExamClassGroupID, UnitID, SubjectID) the subject's plan in the unit, one row ('' and 0
--                       without a plan): EnterMode, CTheoryMaxMarks, CPracticalMaxMarks, WTheoryPercent,
--                       WPracticalPercent
--   BindStudent         (FY, BranchID, ClassID, SectionID, SubjectID, UnitID, LEAVING = with those who left) the
--                       class-section's students who take the subject, with their marks: AdmissionID, AdmissionNo,
--                       RollNo, StudentName, TMarks, PMarks
--   GridBind            the same, only the students whose marks are entered
--   (Insert also returns the saved row's ID.)
CREATE PROCEDURE USP_tblExamMarksEntry_New(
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
    IN PMarks VARCHAR(20),
    IN Grade VARCHAR(50),
    IN LEAVING BOOLEAN
)
BEGIN
    DECLARE vClassID INT DEFAULT NULL;
    DECLARE vSectionID INT DEFAULT NULL;

    -- mstExamGroup, Insert and Delete are USP_tblExamMarksEntry's; Insert then returns the saved row's ID.
    IF Identity IN ('mstExamGroup', 'Insert', 'Delete') THEN
        CALL USP_tblExamMarksEntry(Identity, FY, FYID, BranchID, UserId, ClassID, SectionID, SubjectID, UnitID,
                                   ExamClassGroupID, AdmissionID, TMarks, PMarks);
        IF Identity = 'Insert' THEN
            SELECT m.ID
            FROM tblExamMarksEntry m
            WHERE m.FY = FY AND m.AdmissionID = AdmissionID AND m.SubjectID = SubjectID AND m.UnitID = UnitID;
        END IF;

    ELSEIF Identity IN ('GridBindSubject', 'GridBindSubjectView') THEN
        SELECT a.AdmitClassID, a.AdmitSectionID INTO vClassID, vSectionID
        FROM tblAdmission a
        WHERE a.ID = AdmissionID;
        SELECT p.SubjectID, s.SubjectName, p.EnterMode,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(p.CTheoryMaxMarks AS CHAR))) AS CTheoryMaxMarks,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(p.CPracticalMaxMarks AS CHAR))) AS CPracticalMaxMarks,
               m.TMarks, m.PMarks
        FROM mstExamPlan p
        JOIN mstExamSubject s ON s.ID = p.SubjectID
        LEFT JOIN mstExamClassSubject cs ON cs.FY = p.FY AND cs.ExamClassGroupID = p.ExamClassGroupID
                                        AND cs.SubjectID = p.SubjectID
        LEFT JOIN tblExamMarksEntry m ON m.FY = p.FY AND m.AdmissionID = AdmissionID
                                      AND m.SubjectID = p.SubjectID AND m.UnitID = p.UnitID
        WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID
          AND (COALESCE(cs.Optional, FALSE) = FALSE
               OR EXISTS (SELECT 1 FROM mstExamStudentOptionalSubject o
                          WHERE o.FY = p.FY AND o.AdmissionID = AdmissionID AND o.SubjectID = p.SubjectID))
          AND (COALESCE(NULLIF(UserId, ''), '0') = '0'
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject ts
                          WHERE ts.FY = p.FY AND ts.EmpID = UserId AND ts.ClassID = vClassID
                            AND ts.SectionID = vSectionID AND ts.SubjectID = p.SubjectID))
          AND (Identity = 'GridBindSubject' OR m.ID IS NOT NULL)
        ORDER BY COALESCE(cs.ReportCardOrderID, s.OrderID), s.OrderID, s.SubjectName;

    ELSEIF Identity = 'Gradechecknew' THEN
        SELECT g.ID, g.Grade
        FROM PELDERIX_mstExamGrade g
        WHERE g.FY = FY AND g.ExamClassGroupID = ExamClassGroupID
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchId = BranchID)
          AND g.Grade = TRIM(Grade);

    ELSEIF Identity = 'GenerateReportcard' THEN
        SELECT a.ID AS AdmissionID, a.StudentName,
               SUM(CASE WHEN m.TMarks REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN m.TMarks + 0 ELSE 0 END
                   + CASE WHEN m.PMarks REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN m.PMarks + 0 ELSE 0 END) AS ObtainedMarks,
               SUM(CASE WHEN p.EnterMode = 'M' THEN p.CTheoryMaxMarks + p.CPracticalMaxMarks ELSE 0 END) AS MaxMarks,
               ROUND(100 * SUM(CASE WHEN m.TMarks REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN m.TMarks + 0 ELSE 0 END
                               + CASE WHEN m.PMarks REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN m.PMarks + 0 ELSE 0 END)
                     / NULLIF(SUM(CASE WHEN p.EnterMode = 'M' THEN p.CTheoryMaxMarks + p.CPracticalMaxMarks ELSE 0 END), 0), 2)
                   AS Percentage
        FROM tblAdmission a
        JOIN mstExamPlan p ON p.FY = a.FY AND p.ExamClassGroupID = ExamClassGroupID
        JOIN tblExamMarksEntry m ON m.FY = a.FY AND m.AdmissionID = a.ID AND m.SubjectID = p.SubjectID
                                 AND m.UnitID = p.UnitID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.Cancel = FALSE
        GROUP BY a.ID, a.StudentName
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'BindClassMarkEntry' THEN
        SELECT CONCAT(c.ID, '-', sec.ID) AS ID, CONCAT(c.Class, ' - ', sec.FullName) AS ClassSection
        FROM mstClass c
        JOIN mstMasters sec ON sec.TableName = 'Section'
        WHERE (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
          AND ((COALESCE(NULLIF(UserId, ''), '0') = '0'
                AND EXISTS (SELECT 1 FROM mstExamClassGroup cg
                            WHERE cg.FY = FY AND cg.ClassID = c.ID AND cg.SectionID = sec.ID))
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject ts
                          WHERE ts.FY = FY AND ts.EmpID = UserId AND ts.ClassID = c.ID AND ts.SectionID = sec.ID))
        ORDER BY c.OrderID, c.ID, sec.FullName, sec.ID;

    ELSEIF Identity = 'BindSubject' THEN
        SELECT p.SubjectID, s.SubjectName
        FROM mstExamPlan p
        JOIN mstExamSubject s ON s.ID = p.SubjectID
        LEFT JOIN mstExamClassSubject cs ON cs.FY = p.FY AND cs.ExamClassGroupID = p.ExamClassGroupID
                                        AND cs.SubjectID = p.SubjectID
        WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID
          AND (COALESCE(NULLIF(UserId, ''), '0') = '0'
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject ts
                          WHERE ts.FY = p.FY AND ts.EmpID = UserId AND ts.ClassID = ClassID
                            AND ts.SectionID = SectionID AND ts.SubjectID = p.SubjectID))
        ORDER BY COALESCE(cs.ReportCardOrderID, s.OrderID), s.OrderID, s.SubjectName;

    ELSEIF Identity = 'BindTotal' THEN
        SELECT COALESCE(MAX(p.EnterMode), '') AS EnterMode,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(COALESCE(MAX(p.CTheoryMaxMarks), 0.00) AS CHAR))) AS CTheoryMaxMarks,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(COALESCE(MAX(p.CPracticalMaxMarks), 0.00) AS CHAR))) AS CPracticalMaxMarks,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(COALESCE(MAX(p.WTheoryPercent), 0.00) AS CHAR))) AS WTheoryPercent,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(COALESCE(MAX(p.WPracticalPercent), 0.00) AS CHAR))) AS WPracticalPercent
        FROM mstExamPlan p
        WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID AND p.SubjectID = SubjectID;

    ELSEIF Identity IN ('BindStudent', 'GridBind') THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.RollNo, a.StudentName, m.TMarks, m.PMarks
        FROM tblAdmission a
        LEFT JOIN tblExamMarksEntry m ON m.FY = a.FY AND m.AdmissionID = a.ID AND m.SubjectID = SubjectID
                                      AND m.UnitID = UnitID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.Cancel = FALSE
          AND (COALESCE(LEAVING, FALSE) OR (a.DropOut = FALSE AND a.Leaving = FALSE))
          AND (Identity = 'BindStudent' OR m.ID IS NOT NULL)
          AND NOT EXISTS (SELECT 1 FROM mstExamClassGroup cg
                          JOIN mstExamClassSubject cs ON cs.FY = cg.FY AND cs.ExamClassGroupID = cg.ExamGroupID
                                                     AND cs.SubjectID = SubjectID AND cs.Optional = TRUE
                          WHERE cg.FY = FY AND cg.ClassID = ClassID AND cg.SectionID = SectionID
                            AND NOT EXISTS (SELECT 1 FROM mstExamStudentOptionalSubject o
                                            WHERE o.FY = a.FY AND o.AdmissionID = a.ID AND o.SubjectID = SubjectID))
        ORDER BY a.RollNo, a.StudentName, a.ID;
    END IF;
END //
DELIMITER ;
