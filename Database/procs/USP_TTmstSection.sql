DROP PROCEDURE IF EXISTS USP_TTmstSection;
DELIMITER //
-- The time table's sections (TTmstSection; TimeTable_Section), chosen by Identity:
--   SectionGridBind (PageNumber, Search) ten sections a page that hold Search: ID, Section, count
--   SelectSection   (ID) ID, Section
--   InsertSection   (Section) adds the section unless one of that name exists (no row then)
--   UpdateSection   (ID, Section) unless another section has that name
--   DeleteSection   (ID) unless a distribution, an allotted period or a class teacher names the section
CREATE PROCEDURE USP_TTmstSection(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN Section VARCHAR(50)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'SectionGridBind' THEN
        SELECT s.ID, s.Section, COUNT(*) OVER () AS count
        FROM TTmstSection s
        WHERE NULLIF(Search, '') IS NULL OR s.Section LIKE CONCAT('%', Search, '%')
        ORDER BY s.Section, s.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'SelectSection' THEN
        SELECT s.ID, s.Section
        FROM TTmstSection s
        WHERE s.ID = ID;

    ELSEIF Identity = 'InsertSection' THEN
        INSERT INTO TTmstSection (Section)
        SELECT Section FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM TTmstSection s WHERE s.Section = Section);

    ELSEIF Identity = 'UpdateSection' THEN
        UPDATE TTmstSection s
        SET s.Section = Section
        WHERE s.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.Section FROM TTmstSection x) o
                          WHERE o.Section = Section AND o.ID <> ID);

    ELSEIF Identity = 'DeleteSection' THEN
        DELETE s FROM TTmstSection s
        WHERE s.ID = ID
          AND NOT EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.SectionID = s.ID)
          AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.SectionID = s.ID)
          AND NOT EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.SectionID = s.ID);
    END IF;
END //
DELIMITER ;
