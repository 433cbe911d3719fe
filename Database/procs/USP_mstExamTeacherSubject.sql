DROP PROCEDURE IF EXISTS USP_mstExamTeacherSubject;
DELIMITER //
-- Teachers and the subjects they teach (mstExamTeacherSubject), chosen by Identity:
--   BindEmpID  (BranchID, UserType, EmpId) the teachers a user may act for: an Admin every staff member of the
--              branch, anyone else only himself (EmpId): ID, EmpFullName (BindEmp: the same)
--   GridBindClass   (BranchID, FY) the class-sections in the branch's exam groups of the year: ClassID, SectionID,
--                   Class, Section
--   GridbindSubject (FY[, classids, sectionids = comma lists, pairwise]) the subjects of those class-sections'
--                   exam groups (all the year's exam-group subjects when none is given): ID, SubjectName
--   GetData         (FY, BranchID, EmpID[, ClassID, SectionID], PageNumber) ten of the teacher's subjects a page:
--                   ID, SubjectID, Class, Section, SubjectName, Semester, count (all the rows)
--   Insert          (FY, BranchID, EmpID, ClassID, SectionID, SubjectID, SemesterID) assigns the subject unless
--                   the teacher has it in that class-section (then nothing is saved)
--   Delete          (ID) removes an assignment
--   ExamSubjectCopy (FY = year copied from, FY12 = year copied to) copies the assignments, leaving those FY12 has
CREATE PROCEDURE USP_mstExamTeacherSubject(
    IN Identity VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN EmpID VARCHAR(20),
    IN UserType VARCHAR(20),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN ID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN SemesterID VARCHAR(20),
    IN PageNumber INT,
    IN classids VARCHAR(500),
    IN sectionids VARCHAR(500)
)
BEGIN
    DECLARE vSkip INT DEFAULT GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;
    IF Identity IN ('BindEmpID', 'BindEmp') THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE (NULLIF(BranchID, '') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID)
          AND (UPPER(UserType) = 'ADMIN' OR e.ID = EmpID)
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'GridBindClass' THEN
        SELECT DISTINCT cg.ClassID, cg.SectionID, c.Class, sec.FullName AS Section, c.OrderID
        FROM mstExamClassGroup cg
        JOIN mstExamGroup g ON g.ID = cg.ExamGroupID
        JOIN mstClass c ON c.ID = cg.ClassID
        LEFT JOIN mstMasters sec ON sec.ID = cg.SectionID
        WHERE cg.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID IS NULL OR g.BranchID = BranchID)
        ORDER BY c.OrderID, c.Class, sec.FullName;

    ELSEIF Identity = 'GridbindSubject' THEN
        WITH RECURSIVE pick (N, ClassID, SectionID) AS (
            SELECT 1, SUBSTRING_INDEX(classids, ',', 1), SUBSTRING_INDEX(sectionids, ',', 1)
            FROM DUAL WHERE NULLIF(classids, '') IS NOT NULL
            UNION ALL
            SELECT p.N + 1, SUBSTRING_INDEX(SUBSTRING_INDEX(classids, ',', p.N + 1), ',', -1),
                   SUBSTRING_INDEX(SUBSTRING_INDEX(sectionids, ',', p.N + 1), ',', -1)
            FROM pick p
            WHERE p.N < LENGTH(classids) - LENGTH(REPLACE(classids, ',', '')) + 1
        )
        SELECT DISTINCT s.ID, s.SubjectName, s.OrderID
        FROM mstExamClassGroup cg
        JOIN mstExamClassSubject cs ON cs.ExamClassGroupID = cg.ExamGroupID AND cs.FY = cg.FY
        JOIN mstExamSubject s ON s.ID = cs.SubjectID
        WHERE cg.FY = FY
          AND (NULLIF(classids, '') IS NULL
               OR EXISTS (SELECT 1 FROM pick p WHERE p.ClassID = cg.ClassID AND p.SectionID = cg.SectionID))
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'GetData' THEN
        SELECT ts.ID, ts.SubjectID, c.Class, sec.FullName AS Section, s.SubjectName, sem.FullName AS Semester,
               COUNT(*) OVER () AS count
        FROM mstExamTeacherSubject ts
        JOIN mstExamSubject s ON s.ID = ts.SubjectID
        LEFT JOIN mstClass c ON c.ID = ts.ClassID
        LEFT JOIN mstMasters sec ON sec.ID = ts.SectionID
        LEFT JOIN mstMasters sem ON sem.ID = ts.SemesterID
        WHERE ts.FY = FY AND ts.EmpID = EmpID
          AND (NULLIF(BranchID, '') IS NULL OR ts.BranchID IS NULL OR ts.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR ts.ClassID = ClassID)
          AND (NULLIF(SectionID, '') IS NULL OR ts.SectionID = SectionID)
        ORDER BY c.OrderID, c.Class, sec.FullName, s.OrderID, s.SubjectName
        LIMIT 10 OFFSET vSkip;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamTeacherSubject (FY, BranchID, EmpID, ClassID, SectionID, SubjectID, SemesterID)
        SELECT FY, BranchID, EmpID, ClassID, SectionID, SubjectID, NULLIF(SemesterID, '0')
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM mstExamTeacherSubject ts
                          WHERE ts.FY = FY AND ts.EmpID = EmpID AND ts.ClassID = ClassID
                            AND ts.SectionID = SectionID AND ts.SubjectID = SubjectID);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamTeacherSubject WHERE mstExamTeacherSubject.ID = ID;

    ELSEIF Identity = 'ExamSubjectCopy' THEN
        INSERT INTO mstExamTeacherSubject (FY, BranchID, EmpID, ClassID, SectionID, SubjectID, SemesterID)
        SELECT FY12, ts.BranchID, ts.EmpID, ts.ClassID, ts.SectionID, ts.SubjectID, ts.SemesterID
        FROM mstExamTeacherSubject ts
        WHERE ts.FY = FY
          AND NOT EXISTS (SELECT 1 FROM mstExamTeacherSubject x
                          WHERE x.FY = FY12 AND x.EmpID = ts.EmpID AND x.ClassID = ts.ClassID
                            AND x.SectionID = ts.SectionID AND x.SubjectID = ts.SubjectID);
    END IF;
END //
DELIMITER ;
