DROP PROCEDURE IF EXISTS USP_TTmstTeacher;
DELIMITER //
-- The time table's teachers (TTmstTeacher; TimeTable_Teacher), chosen by Identity:
--   ClassGridBind       (PageNumber, Search) ten teachers a page whose code or name holds Search: ID, TeacherCode,
--                       TeacherName, ClassGroupName, ClassTeacher, ClassSection (of a class teacher), SubjectName,
--                       IsSubstitution, LimitSubstitution, count
--   SelectClassGroupName the class groups: ID, ClassGroupName;  SelectClassName the classes: ID, ClassCode
--   SelectSectionName   the sections: ID, Section;  SelectSubjectName the subjects: ID, SubjectName
--   SelectTeacher       (ID) ID, TeacherCode, TeacherName, ClassTeacher, IsSubstitution, LimitSubstitution and the
--                       ClassGroupID, ClassID, SectionID, DeptSubjectID (the main subject) it names, 0 for none there is
--   InsertTeacher       (ClassGroupSID, TeacherCode, TeacherName, ClassTeacher, ClassID, SectionID, DeptSubjectID,
--                       IsSubstitution, LimitSubstitution; '0' / '' for none) adds the teacher unless one of that code
--                       exists (no row then)
--   UpdateTeacherInfo   (ID and the same) unless another teacher has that code
--   DeleteTeacher       (ID) unless the teacher has a distribution or an allotted period
CREATE PROCEDURE USP_TTmstTeacher(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN ClassGroupSID VARCHAR(20),
    IN TeacherCode VARCHAR(50),
    IN TeacherName VARCHAR(200),
    IN ClassTeacher INT,
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN DeptSubjectID VARCHAR(20),
    IN IsSubstitution INT,
    IN LimitSubstitution VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'ClassGridBind' THEN
        SELECT t.ID, t.TeacherCode, t.TeacherName, g.ClassGroupName, t.ClassTeacher,
               IF(t.ClassTeacher > 0, CONCAT(COALESCE(c.ClassCode, ''), '-', COALESCE(s.Section, '')), '') AS ClassSection,
               sb.SubjectName, t.IsSubstitution, t.LimitSubstitution, COUNT(*) OVER () AS count
        FROM TTmstTeacher t
        LEFT JOIN TTmstClassGroup g ON g.ID = t.ClassGroupID
        LEFT JOIN TTmstClass c ON c.ID = t.ClassID
        LEFT JOIN TTmstSection s ON s.ID = t.SectionID
        LEFT JOIN TTmstSubject sb ON sb.ID = t.SubjectID
        WHERE NULLIF(Search, '') IS NULL
           OR t.TeacherCode LIKE CONCAT('%', Search, '%') OR t.TeacherName LIKE CONCAT('%', Search, '%')
        ORDER BY t.TeacherCode, t.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'SelectClassGroupName' THEN
        SELECT g.ID, g.ClassGroupName FROM TTmstClassGroup g ORDER BY g.OrderID, g.ClassGroupName, g.ID;

    ELSEIF Identity = 'SelectClassName' THEN
        SELECT c.ID, c.ClassCode FROM TTmstClass c ORDER BY c.OrderID, c.ClassCode, c.ID;

    ELSEIF Identity = 'SelectSectionName' THEN
        SELECT s.ID, s.Section FROM TTmstSection s ORDER BY s.Section, s.ID;

    ELSEIF Identity = 'SelectSubjectName' THEN
        SELECT sb.ID, sb.SubjectName FROM TTmstSubject sb ORDER BY sb.SubjectName, sb.ID;

    ELSEIF Identity = 'SelectTeacher' THEN
        SELECT t.ID, t.TeacherCode, t.TeacherName, t.ClassTeacher, t.IsSubstitution, t.LimitSubstitution,
               COALESCE(g.ID, 0) AS ClassGroupID, COALESCE(c.ID, 0) AS ClassID, COALESCE(s.ID, 0) AS SectionID,
               COALESCE(sb.ID, 0) AS DeptSubjectID
        FROM TTmstTeacher t
        LEFT JOIN TTmstClassGroup g ON g.ID = t.ClassGroupID
        LEFT JOIN TTmstClass c ON c.ID = t.ClassID
        LEFT JOIN TTmstSection s ON s.ID = t.SectionID
        LEFT JOIN TTmstSubject sb ON sb.ID = t.SubjectID
        WHERE t.ID = ID;

    ELSEIF Identity = 'InsertTeacher' THEN
        INSERT INTO TTmstTeacher (ClassGroupID, TeacherCode, TeacherName, ClassTeacher, ClassID, SectionID, SubjectID,
                                  IsSubstitution, LimitSubstitution)
        SELECT NULLIF(CAST(NULLIF(ClassGroupSID, '') AS SIGNED), 0), TeacherCode, TeacherName, COALESCE(ClassTeacher, 0),
               NULLIF(CAST(NULLIF(ClassID, '') AS SIGNED), 0), NULLIF(CAST(NULLIF(SectionID, '') AS SIGNED), 0),
               NULLIF(CAST(NULLIF(DeptSubjectID, '') AS SIGNED), 0), COALESCE(IsSubstitution, 0),
               CAST(NULLIF(TRIM(LimitSubstitution), '') AS SIGNED)
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.TeacherCode = TeacherCode);

    ELSEIF Identity = 'UpdateTeacherInfo' THEN
        UPDATE TTmstTeacher t
        SET t.ClassGroupID = NULLIF(CAST(NULLIF(ClassGroupSID, '') AS SIGNED), 0), t.TeacherCode = TeacherCode,
            t.TeacherName = TeacherName, t.ClassTeacher = COALESCE(ClassTeacher, 0),
            t.ClassID = NULLIF(CAST(NULLIF(ClassID, '') AS SIGNED), 0),
            t.SectionID = NULLIF(CAST(NULLIF(SectionID, '') AS SIGNED), 0),
            t.SubjectID = NULLIF(CAST(NULLIF(DeptSubjectID, '') AS SIGNED), 0),
            t.IsSubstitution = COALESCE(IsSubstitution, 0),
            t.LimitSubstitution = CAST(NULLIF(TRIM(LimitSubstitution), '') AS SIGNED)
        WHERE t.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.TeacherCode FROM TTmstTeacher x) o
                          WHERE o.TeacherCode = TeacherCode AND o.ID <> ID);

    ELSEIF Identity = 'DeleteTeacher' THEN
        DELETE t FROM TTmstTeacher t
        WHERE t.ID = ID
          AND NOT EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.TeacherID = t.ID)
          AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.TeacherID = t.ID);
    END IF;
END //
DELIMITER ;
