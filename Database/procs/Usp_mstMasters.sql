DROP PROCEDURE IF EXISTS Usp_mstMasters;
DELIMITER //
-- General masters kept in mstMasters by TableName ('Section', 'Busstop', 'Route', 'ConcCategory', ...), chosen by
-- Identity (FYID, the year's ID, is taken by the callers but the masters hold for every year):
--   Search   (TableName, PageNumber[, search = part of the short or full name]) ten masters a page:
--            ID, ShortName, FullName, count (all matching rows)
--   Insert   (TableName, ShortName, FullName) adds one unless the table has that full name already
--   Update   (ID, TableName, ShortName, FullName) changes it unless another of the table has that full name
--   GetData  (ID, TableName) ID, ShortName, FullName
--   Delete   (ID, TableName) removes it unless a student's section or a route detail uses it
CREATE PROCEDURE Usp_mstMasters(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FYID VARCHAR(20),
    IN TableName VARCHAR(100),
    IN ShortName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'Search' THEN
        SELECT m.ID, m.ShortName, m.FullName,
               (SELECT COUNT(*) FROM mstMasters x
                WHERE x.TableName = TableName
                  AND (NULLIF(search, '') IS NULL OR x.ShortName LIKE CONCAT('%', search, '%')
                       OR x.FullName LIKE CONCAT('%', search, '%'))) AS count
        FROM mstMasters m
        WHERE m.TableName = TableName
          AND (NULLIF(search, '') IS NULL OR m.ShortName LIKE CONCAT('%', search, '%')
               OR m.FullName LIKE CONCAT('%', search, '%'))
        ORDER BY m.FullName, m.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstMasters (TableName, ShortName, FullName)
        SELECT TableName, ShortName, FullName FROM DUAL
        WHERE NULLIF(TRIM(FullName), '') IS NOT NULL AND NULLIF(TableName, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstMasters x WHERE x.TableName = TableName AND x.FullName = FullName);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstMasters m
        SET m.ShortName = ShortName, m.FullName = FullName
        WHERE m.ID = ID AND m.TableName = TableName
          AND NULLIF(TRIM(FullName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.TableName, x.FullName FROM mstMasters x) o
                          WHERE o.TableName = TableName AND o.FullName = FullName AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT m.ID, m.ShortName, m.FullName
        FROM mstMasters m
        WHERE m.ID = ID AND m.TableName = TableName;

    ELSEIF Identity = 'Delete' THEN
        DELETE m FROM mstMasters m
        WHERE m.ID = ID AND m.TableName = TableName
          AND NOT EXISTS (SELECT 1 FROM tblAdmission a WHERE a.AdmitSectionID = m.ID)
          AND NOT EXISTS (SELECT 1 FROM mstRouteDetails r WHERE r.RouteID = m.ID OR r.StandID = m.ID);
    END IF;
END //
DELIMITER ;
