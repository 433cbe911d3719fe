DROP PROCEDURE IF EXISTS USP_mstMastersforroute;
DELIMITER //
-- Routes (mstMasters TableName 'Route': ShortName = PICK or DROP, FullName = the route), chosen by Identity:
--   GridBindRoute (TableName, PageNumber, search[, BranchID]) ten routes a page: ID, ShortName, FullName, count (all matching rows)
--   Insert        (TableName, ShortName, FullName) adds a route unless one has that name
--   Update        (ID, TableName, ShortName, FullName) changes a route unless the name is another's
--   GetData       (ID, TableName) ShortName, FullName
--   Delete        (ID, TableName)
CREATE PROCEDURE USP_mstMastersforroute(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID INT,
    IN TableName VARCHAR(100),
    IN ShortName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBindRoute' THEN
        SELECT m.ID, m.ShortName, m.FullName,
               (SELECT COUNT(*) FROM mstMasters x
                WHERE x.TableName = TableName
                  AND (NULLIF(search, '') IS NULL OR x.FullName LIKE CONCAT('%', search, '%')
                       OR x.ShortName LIKE CONCAT('%', search, '%'))) AS count
        FROM mstMasters m
        WHERE m.TableName = TableName
          AND (NULLIF(search, '') IS NULL OR m.FullName LIKE CONCAT('%', search, '%')
               OR m.ShortName LIKE CONCAT('%', search, '%'))
        ORDER BY m.FullName, m.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstMasters (TableName, ShortName, FullName)
        SELECT TableName, ShortName, FullName
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstMasters m WHERE m.TableName = TableName AND m.FullName = FullName);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstMasters m
        SET m.ShortName = ShortName,
            m.FullName = FullName
        WHERE m.ID = ID
          AND m.TableName = TableName
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.TableName, x.FullName FROM mstMasters x) o
                          WHERE o.ID <> ID AND o.TableName = TableName AND o.FullName = FullName);

    ELSEIF Identity = 'GetData' THEN
        SELECT m.ID, m.ShortName, m.FullName
        FROM mstMasters m
        WHERE m.ID = ID
          AND m.TableName = TableName;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstMasters
        WHERE mstMasters.ID = ID
          AND mstMasters.TableName = TableName;
    END IF;
END //
DELIMITER ;
