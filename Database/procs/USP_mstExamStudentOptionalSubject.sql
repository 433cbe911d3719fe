DROP PROCEDURE IF EXISTS USP_mstExamStudentOptionalSubject;
DELIMITER //
-- Optional subjects of the students (mstExamStudentOptionalSubject), chosen by Identity:
--   DDlGridBindClass  (BranchID, FY) the class-sections of the year's exam groups: ID ('ClassID-SectionID'),
--                     ClassSection ('Class-Section')
--   BindSubject       (FY, ClassID, SectionID) the optional subjects of the class-section's exam group:
--                     SubjectID, SubjectName
--   GetStudent        (BranchID, FY, ClassID, SectionID, SubjectID) the class-section's current students:
--                     AdmissionID, ID (their row for the subject, 0 when not assigned), AdmissionNo, StudentName,
--                     Assigned (1 or 0), count (students), SCount (students assigned)
--   Insert            (FY, AdmissionID, SubjectID) assigns the subject to the student
--   Delete            (FY, ID) removes one assignment
--   DeleteAllSubject  (FY, SubjectID, ClassID, SectionID) removes the subject from every student of the
--                     class-section
CREATE PROCEDURE USP_mstExamStudentOptionalSubject(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN ID VARCHAR(20)
)
BEGIN
    IF Identity = 'DDlGridBindClass' THEN
        SELECT CONCAT(cg.ClassID, '-', cg.SectionID) AS ID, CONCAT(c.Class, '-', COALESCE(s.FullName, '')) AS ClassSection
        FROM mstExamClassGroup cg
        JOIN mstClass c ON c.ID = cg.ClassID
        LEFT JOIN mstMasters s ON s.ID = cg.SectionID
        WHERE cg.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR cg.BranchID IS NULL OR cg.BranchID = BranchID)
        ORDER BY c.OrderID, c.ID, s.FullName;

    ELSEIF Identity = 'BindSubject' THEN
        SELECT cs.SubjectID, s.SubjectName
        FROM mstExamClassGroup cg
        JOIN mstExamClassSubject cs ON cs.FY = cg.FY AND cs.ExamClassGroupID = cg.ExamGroupID
        JOIN mstExamSubject s ON s.ID = cs.SubjectID
        WHERE cg.FY = FY AND cg.ClassID = ClassID AND cg.SectionID = SectionID
          AND cs.Optional = TRUE
        ORDER BY COALESCE(cs.ReportCardOrderID, s.OrderID), s.SubjectName;

    ELSEIF Identity = 'GetStudent' THEN
        SELECT a.ID AS AdmissionID, COALESCE(o.ID, 0) AS ID, a.AdmissionNo, a.StudentName,
               CASE WHEN o.ID IS NULL THEN 0 ELSE 1 END AS Assigned,
               COUNT(*) OVER () AS count,
               COUNT(o.ID) OVER () AS SCount
        FROM tblAdmission a
        LEFT JOIN mstExamStudentOptionalSubject o ON o.FY = a.FY AND o.AdmissionID = a.ID AND o.SubjectID = SubjectID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamStudentOptionalSubject (FY, AdmissionID, SubjectID)
        SELECT FY, AdmissionID, SubjectID
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM mstExamStudentOptionalSubject x
                          WHERE x.FY = FY AND x.AdmissionID = AdmissionID AND x.SubjectID = SubjectID);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamStudentOptionalSubject
        WHERE mstExamStudentOptionalSubject.ID = ID AND mstExamStudentOptionalSubject.FY = FY;

    ELSEIF Identity = 'DeleteAllSubject' THEN
        DELETE o FROM mstExamStudentOptionalSubject o
        JOIN tblAdmission a ON a.ID = o.AdmissionID
        WHERE o.FY = FY AND o.SubjectID = SubjectID
          AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID;
    END IF;
END //
DELIMITER ;
