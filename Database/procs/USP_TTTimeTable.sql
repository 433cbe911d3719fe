DROP PROCEDURE IF EXISTS USP_TTTimeTable;
DELIMITER //
-- The named time tables (TTTimeTable; TimeTable_TimeTable), chosen by Identity:
--   GridBind  (PageNumber, Search) ten a page whose name holds Search: ID, TimeTable, DefaultTT, count
--   GetData   (ID) ID, TimeTable, DefaultTT
--   Insert    (TimeTable, DefaultTT) adds the time table unless one of that name exists (no row then)
--   Update    (ID, TimeTable) renames it unless another has that name (DefaultTT stays as it is: only DefaultTT sets it)
--   DefaultTT (ID) makes it the default, the others not
CREATE PROCEDURE USP_TTTimeTable(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN TimeTable VARCHAR(200),
    IN DefaultTT VARCHAR(5)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT t.ID, t.TimeTable, t.DefaultTT, COUNT(*) OVER () AS count
        FROM TTTimeTable t
        WHERE NULLIF(Search, '') IS NULL OR t.TimeTable LIKE CONCAT('%', Search, '%')
        ORDER BY t.TimeTable, t.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT t.ID, t.TimeTable, t.DefaultTT
        FROM TTTimeTable t
        WHERE t.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO TTTimeTable (TimeTable, DefaultTT)
        SELECT TimeTable, COALESCE(DefaultTT, '0') = '1' FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM TTTimeTable t WHERE t.TimeTable = TimeTable);

    ELSEIF Identity = 'Update' THEN
        UPDATE TTTimeTable t
        SET t.TimeTable = TimeTable
        WHERE t.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.TimeTable FROM TTTimeTable x) o
                          WHERE o.TimeTable = TimeTable AND o.ID <> ID);

    ELSEIF Identity = 'DefaultTT' THEN
        UPDATE TTTimeTable t SET t.DefaultTT = FALSE WHERE t.ID <> ID;
        UPDATE TTTimeTable t SET t.DefaultTT = TRUE WHERE t.ID = ID;
    END IF;
END //
DELIMITER ;
