DROP PROCEDURE IF EXISTS USP_tblExamIndicatorEntry;
DELIMITER //
-- Indicator grades and descriptions of the students (tblExamIndicatorEntry), chosen by Identity
-- (SelectItem is the term's name: 'TERM II' fills the term II columns, any other term the term I ones):
--   BindSubGroup    the indicator groups: ID, Name
--   BindSub         (SubjectID = indicator group) the group's indicator subjects: ID, SubjectName
--   BindTerm        the exam terms: ID, TermName
--   GridBindGrade   (BranchID, FY, ClassID, SectionID, SelectItem, SubjectID, LEAVING) the class-section's students
--                   (left ones too when LEAVING) with the term's entry: AdmissionID, RollNo, AdmissionNo,
--                   StudentName, Grade, IndicatorDesc
--   GetDescByGrade  (SubjectID, Grade) the subject's indicator for that grade: IndicatorDesc
--   BindGrid        (SubjectID) the subject's indicators: ID, Code, IndicatorDescription
--   GetDesc         (FY, AdmissionID, SubjectID) the student's entry: Term1Grade, Term1IndicatorDesc, Term2Grade,
--                   Term2IndicatorDesc
--   BindRollno      (BranchID, FY, ClassID, SectionID) the class-section's roll numbers: RollNo, AdmissionID
--   GetDataByRollno (BranchID, FY, ClassID, SectionID, RollNo) that student: AdmissionID, AdmissionNo, StudentName
--   BindGrade       (FY, ClassID, SectionID) the grades of the class-section's exam group: ID, Grade
--   Insert          (FY, AdmissionID, SubjectID, UserID[, ClassID, SectionID], Term1Grade and Term1IndicatorDesc or
--                   Term2Grade and Term2IndicatorDesc) saves the term's grade and description (nothing without them)
--   Delete          (FY, AdmissionID, SubjectID) removes the student's entry
CREATE PROCEDURE USP_tblExamIndicatorEntry(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN SelectItem VARCHAR(100),
    IN Grade VARCHAR(20),
    IN LEAVING BOOLEAN,
    IN RollNo VARCHAR(20),
    IN Term1Grade VARCHAR(20),
    IN Term1IndicatorDesc VARCHAR(2000),
    IN Term2Grade VARCHAR(20),
    IN Term2IndicatorDesc VARCHAR(2000),
    IN UserID VARCHAR(20)
)
BEGIN
    IF Identity = 'BindSubGroup' THEN
        SELECT g.ID, g.Name
        FROM mstExamSubjectGroup g
        WHERE g.SubjectOrIndicator = 'Indicator'
        ORDER BY g.OrderID, g.Name;

    ELSEIF Identity = 'BindSub' THEN
        SELECT s.ID, s.SubjectName
        FROM mstExamSubject s
        WHERE s.SubjectGroupID = SubjectID
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'BindTerm' THEN
        SELECT t.ID, t.TermName
        FROM mstExamTerm t
        ORDER BY t.OrderID, t.ID;

    ELSEIF Identity = 'GridBindGrade' THEN
        SELECT a.ID AS AdmissionID, a.RollNo, a.AdmissionNo, a.StudentName,
               CASE WHEN SelectItem = 'TERM II' THEN e.Term2Grade ELSE e.Term1Grade END AS Grade,
               CASE WHEN SelectItem = 'TERM II' THEN e.Term2IndicatorDesc ELSE e.Term1IndicatorDesc END AS IndicatorDesc
        FROM tblAdmission a
        LEFT JOIN tblExamIndicatorEntry e ON e.AdmissionID = a.ID AND e.FY = a.FY AND e.SubjectID = SubjectID
        WHERE a.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE
          AND (LEAVING OR (a.DropOut = FALSE AND a.Leaving = FALSE))
        ORDER BY a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity = 'GetDescByGrade' THEN
        SELECT i.IndicatorDescription AS IndicatorDesc
        FROM mstExamSubjectIndicators i
        WHERE i.SubjectID = SubjectID AND i.Code = Grade
        ORDER BY i.ID
        LIMIT 1;

    ELSEIF Identity = 'BindGrid' THEN
        SELECT i.ID, i.Code, i.IndicatorDescription
        FROM mstExamSubjectIndicators i
        WHERE i.SubjectID = SubjectID
        ORDER BY i.ID;

    ELSEIF Identity = 'GetDesc' THEN
        SELECT e.Term1Grade, e.Term1IndicatorDesc, e.Term2Grade, e.Term2IndicatorDesc
        FROM tblExamIndicatorEntry e
        WHERE e.FY = FY AND e.AdmissionID = AdmissionID AND e.SubjectID = SubjectID;

    ELSEIF Identity = 'BindRollno' THEN
        SELECT a.RollNo, a.ID AS AdmissionID
        FROM tblAdmission a
        WHERE a.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE AND a.RollNo IS NOT NULL
        ORDER BY a.RollNo, a.ID;

    ELSEIF Identity = 'GetDataByRollno' THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName
        FROM tblAdmission a
        WHERE a.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE AND a.RollNo = RollNo
        ORDER BY a.ID
        LIMIT 1;

    ELSEIF Identity = 'BindGrade' THEN
        SELECT g.ID, g.Grade
        FROM PELDERIX_mstExamGrade g
        JOIN mstExamClassGroup cg ON cg.ExamGroupID = g.ExamClassGroupID AND cg.FY = g.FY
        WHERE g.FY = FY AND cg.ClassID = ClassID AND cg.SectionID = SectionID
        ORDER BY g.FromPer DESC, g.ID;

    ELSEIF Identity = 'Insert' THEN
        IF Term1Grade IS NOT NULL OR Term1IndicatorDesc IS NOT NULL
           OR Term2Grade IS NOT NULL OR Term2IndicatorDesc IS NOT NULL THEN
            INSERT INTO tblExamIndicatorEntry (FY, AdmissionID, SubjectID, ClassID, SectionID,
                                               Term1Grade, Term1IndicatorDesc, Term2Grade, Term2IndicatorDesc, UserID)
            VALUES (FY, AdmissionID, SubjectID, NULLIF(ClassID, ''), NULLIF(SectionID, ''),
                    Term1Grade, Term1IndicatorDesc, Term2Grade, Term2IndicatorDesc, NULLIF(UserID, ''))
            ON DUPLICATE KEY UPDATE
                ClassID = COALESCE(VALUES(ClassID), tblExamIndicatorEntry.ClassID),
                SectionID = COALESCE(VALUES(SectionID), tblExamIndicatorEntry.SectionID),
                Term1Grade = IF(VALUES(Term1Grade) IS NULL AND VALUES(Term1IndicatorDesc) IS NULL,
                                tblExamIndicatorEntry.Term1Grade, VALUES(Term1Grade)),
                Term1IndicatorDesc = IF(VALUES(Term1Grade) IS NULL AND VALUES(Term1IndicatorDesc) IS NULL,
                                        tblExamIndicatorEntry.Term1IndicatorDesc, VALUES(Term1IndicatorDesc)),
                Term2Grade = IF(VALUES(Term2Grade) IS NULL AND VALUES(Term2IndicatorDesc) IS NULL,
                                tblExamIndicatorEntry.Term2Grade, VALUES(Term2Grade)),
                Term2IndicatorDesc = IF(VALUES(Term2Grade) IS NULL AND VALUES(Term2IndicatorDesc) IS NULL,
                                        tblExamIndicatorEntry.Term2IndicatorDesc, VALUES(Term2IndicatorDesc)),
                UserID = VALUES(UserID);
        END IF;

    ELSEIF Identity = 'Delete' THEN
        DELETE e FROM tblExamIndicatorEntry e
        WHERE e.FY = FY AND e.AdmissionID = AdmissionID AND e.SubjectID = SubjectID;
    END IF;
END //
DELIMITER ;
