DROP PROCEDURE IF EXISTS USP_TTWeekGrid;
DELIMITER //
-- The week of the time table as a grid (USP_TTCustomAllocation's grids): a row a period (ID n, Period 'Pn', n 0..9),
-- a column a day (Mon..Sun) holding what is allotted then ('NoClass' for a day-period without a class in the weekly
-- matrix). pMode 'Teacher' (pTeacherID): the teacher's periods, each 'Class-Section SubjectCode'; 'Class' (pClassID,
-- pSectionID): the class-section's, each 'SubjectCode (TeacherCode)'; 'Group' (pGroupID): those of the group's
-- class-sections, each 'Class-Section SubjectCode (TeacherCode)'.
CREATE PROCEDURE USP_TTWeekGrid(
    IN pMode VARCHAR(10),
    IN pTeacherID INT,
    IN pClassID INT,
    IN pSectionID INT,
    IN pGroupID VARCHAR(50)
)
BEGIN
    DECLARE vNC VARCHAR(1100) DEFAULT CONCAT('+', COALESCE((SELECT st.NOCLASS FROM TTSetup st ORDER BY st.ID LIMIT 1), ''), '+');

    SELECT p.n AS ID, CONCAT('P', p.n) AS Period,
           IF(vNC LIKE CONCAT('%+Mon-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Mon', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Mon,
           IF(vNC LIKE CONCAT('%+Tue-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Tue', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Tue,
           IF(vNC LIKE CONCAT('%+Wed-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Wed', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Wed,
           IF(vNC LIKE CONCAT('%+Thu-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Thu', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Thu,
           IF(vNC LIKE CONCAT('%+Fri-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Fri', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Fri,
           IF(vNC LIKE CONCAT('%+Sat-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Sat', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Sat,
           IF(vNC LIKE CONCAT('%+Sun-P', p.n, '+%'), 'NoClass', COALESCE(GROUP_CONCAT(DISTINCT IF(a.Day = 'Sun', a.Cell, NULL) ORDER BY a.Cell SEPARATOR ', '), '')) AS Sun
    FROM (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
          UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) p
    LEFT JOIN (
        SELECT al.Day, al.Period,
               CASE pMode
                   WHEN 'Teacher' THEN CONCAT(c.ClassCode, '-', s.Section, ' ', COALESCE(sb.SubjectCode, ''))
                   WHEN 'Class' THEN CONCAT(COALESCE(sb.SubjectCode, ''), ' (', t.TeacherCode, ')')
                   ELSE CONCAT(c.ClassCode, '-', s.Section, ' ', COALESCE(sb.SubjectCode, ''), ' (', t.TeacherCode, ')')
               END AS Cell
        FROM TTtblAllocation al
        JOIN TTmstClass c ON c.ID = al.ClassID
        JOIN TTmstSection s ON s.ID = al.SectionID
        JOIN TTmstTeacher t ON t.ID = al.TeacherID
        LEFT JOIN TTmstSubject sb ON sb.ID = al.SubjectID
        WHERE (pMode = 'Teacher' AND al.TeacherID = pTeacherID)
           OR (pMode = 'Class' AND al.ClassID = pClassID AND al.SectionID = pSectionID)
           OR (pMode = 'Group' AND EXISTS (SELECT 1 FROM TTtblTeacherDistribution d
                                           WHERE d.GroupID = pGroupID AND d.ClassID = al.ClassID AND d.SectionID = al.SectionID))
    ) a ON a.Period = p.n
    GROUP BY p.n
    ORDER BY p.n;
END //
DELIMITER ;
