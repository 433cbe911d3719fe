DROP PROCEDURE IF EXISTS USP_TTmstSubject;
DELIMITER //
-- The time table's subjects (TTmstSubject; TimeTable_Subject), chosen by Identity:
--   SubjectGridBind (PageNumber, Search) ten subjects a page whose code or name holds Search:
--                   ID, SubjectCode, SubjectName, count
--   SelectSubject   (ID) ID, SubjectCode, SubjectName
--   InsertSubject   (SubjectCode, SubjectName) adds the subject unless one of that code or name exists (no row then)
--   UpdateSubject   (ID, SubjectCode, SubjectName) unless another subject has that code or name
--   DeleteSubject   (ID) unless a distribution or a teacher names the subject
CREATE PROCEDURE USP_TTmstSubject(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN SubjectCode VARCHAR(50),
    IN SubjectName VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'SubjectGridBind' THEN
        SELECT sb.ID, sb.SubjectCode, sb.SubjectName, COUNT(*) OVER () AS count
        FROM TTmstSubject sb
        WHERE NULLIF(Search, '') IS NULL
           OR sb.SubjectCode LIKE CONCAT('%', Search, '%') OR sb.SubjectName LIKE CONCAT('%', Search, '%')
        ORDER BY sb.SubjectName, sb.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'SelectSubject' THEN
        SELECT sb.ID, sb.SubjectCode, sb.SubjectName
        FROM TTmstSubject sb
        WHERE sb.ID = ID;

    ELSEIF Identity = 'InsertSubject' THEN
        INSERT INTO TTmstSubject (SubjectCode, SubjectName)
        SELECT SubjectCode, SubjectName FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM TTmstSubject sb WHERE sb.SubjectCode = SubjectCode OR sb.SubjectName = SubjectName);

    ELSEIF Identity = 'UpdateSubject' THEN
        UPDATE TTmstSubject sb
        SET sb.SubjectCode = SubjectCode, sb.SubjectName = SubjectName
        WHERE sb.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.SubjectCode, x.SubjectName FROM TTmstSubject x) o
                          WHERE (o.SubjectCode = SubjectCode OR o.SubjectName = SubjectName) AND o.ID <> ID);

    ELSEIF Identity = 'DeleteSubject' THEN
        DELETE sb FROM TTmstSubject sb
        WHERE sb.ID = ID
          AND NOT EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.SubjectID = sb.ID)
          AND NOT EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.SubjectID = sb.ID);
    END IF;
END //
DELIMITER ;
