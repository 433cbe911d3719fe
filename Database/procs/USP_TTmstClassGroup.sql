DROP PROCEDURE IF EXISTS USP_TTmstClassGroup;
DELIMITER //
-- The time table's class groups (TTmstClassGroup; TimeTable_ClassGroup), chosen by Identity:
--   GridBind  the groups in order: ID, ClassGroupName, OrderID, count
--   GetData   (ID) ID, ClassGroupName, OrderID
--   Insert    (ClassGroupName, OrderID) adds the group unless one of that name exists (no row then)
--   Update    (ID, ClassGroupName, OrderID) unless another group has that name
--   Delete    (ID) unless a time table class or teacher is in the group
CREATE PROCEDURE USP_TTmstClassGroup(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN ClassGroupName VARCHAR(200),
    IN OrderID VARCHAR(20)
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT g.ID, g.ClassGroupName, g.OrderID, COUNT(*) OVER () AS count
        FROM TTmstClassGroup g
        ORDER BY g.OrderID, g.ClassGroupName, g.ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT g.ID, g.ClassGroupName, g.OrderID
        FROM TTmstClassGroup g
        WHERE g.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO TTmstClassGroup (ClassGroupName, OrderID)
        SELECT ClassGroupName, CAST(NULLIF(TRIM(OrderID), '') AS SIGNED)
        FROM DUAL
        WHERE NULLIF(TRIM(ClassGroupName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM TTmstClassGroup g WHERE g.ClassGroupName = ClassGroupName);

    ELSEIF Identity = 'Update' THEN
        UPDATE TTmstClassGroup g
        SET g.ClassGroupName = ClassGroupName, g.OrderID = CAST(NULLIF(TRIM(OrderID), '') AS SIGNED)
        WHERE g.ID = ID
          AND NULLIF(TRIM(ClassGroupName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.ClassGroupName FROM TTmstClassGroup x) o
                          WHERE o.ClassGroupName = ClassGroupName AND o.ID <> ID);

    ELSEIF Identity = 'Delete' THEN
        DELETE g FROM TTmstClassGroup g
        WHERE g.ID = ID
          AND NOT EXISTS (SELECT 1 FROM TTmstClass c WHERE c.ClassGroupID = g.ID)
          AND NOT EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.ClassGroupID = g.ID);
    END IF;
END //
DELIMITER ;
