DROP PROCEDURE IF EXISTS USP_mstMastersforroute;
DELIMITER //
-- Routes (mstMasters TableName 'Route': ShortName = PICK or DROP, FullName = the route), chosen by Identity:
--   GridBindRoute (TableName, PageNumber, search[, BranchID]) Usp_mstMasters' Search: ten routes a page (ID, ShortName, FullName, count)
--   Insert        (TableName, ShortName, FullName) adds a route unless one has that name
--   Update        (ID, TableName, ShortName, FullName) changes a route unless the name is another's
--   GetData       (ID, TableName) Usp_mstMasters' GetData: ID, ShortName, FullName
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
    IF Identity = 'GridBindRoute' THEN
        CALL Usp_mstMasters('Search', ID, NULL, TableName, ShortName, FullName, PageNumber, search);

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
        CALL Usp_mstMasters('GetData', ID, NULL, TableName, ShortName, FullName, PageNumber, search);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstMasters
        WHERE mstMasters.ID = ID
          AND mstMasters.TableName = TableName;
    END IF;
END //
DELIMITER ;
