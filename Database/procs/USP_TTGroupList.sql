DROP PROCEDURE IF EXISTS USP_TTGroupList;
DELIMITER //
-- A teacher's distribution groups with their periods allotted and left (USP_TTCustomAllocation): a row a group
-- (pType: only those of that type, NULL / '' all): Slno, ID (its first distribution), TeacherID, GroupID, subcode
-- ('Class-Section,... SubjectCode'), Period (a week), PTeachers (the parallel teachers' codes), PTIDS,
-- periodAllotted, RemainingPeriod.
CREATE PROCEDURE USP_TTGroupList(
    IN pTeacherID INT,
    IN pType VARCHAR(5)
)
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY g.ID) AS Slno, g.ID, g.TeacherID, g.GroupID, g.subcode, g.Period, g.PTeachers,
           g.PTIDS, g.periodAllotted, g.Period - g.periodAllotted AS RemainingPeriod
    FROM (
        SELECT MIN(d.ID) AS ID, MIN(d.TeacherID) AS TeacherID, d.GroupID,
               CONCAT(GROUP_CONCAT(DISTINCT CONCAT(c.ClassCode, '-', s.Section) ORDER BY c.ClassCode, s.Section SEPARATOR ','),
                      ' ', MIN(sb.SubjectCode)) AS subcode,
               MAX(d.Period) AS Period,
               COALESCE((SELECT GROUP_CONCAT(pt.TeacherCode ORDER BY pt.TeacherCode SEPARATOR ',') FROM TTmstTeacher pt
                         WHERE FIND_IN_SET(pt.ID, MAX(d.PTIDS)) > 0), '') AS PTeachers,
               COALESCE(MAX(d.PTIDS), '') AS PTIDS,
               (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al WHERE al.GroupID = d.GroupID) AS periodAllotted
        FROM TTtblTeacherDistribution d
        JOIN TTmstClass c ON c.ID = d.ClassID
        JOIN TTmstSection s ON s.ID = d.SectionID
        JOIN TTmstSubject sb ON sb.ID = d.SubjectID
        WHERE d.TeacherID = pTeacherID AND (NULLIF(pType, '') IS NULL OR d.DistributionType = pType)
        GROUP BY d.GroupID
    ) g
    ORDER BY g.ID;
END //
DELIMITER ;
