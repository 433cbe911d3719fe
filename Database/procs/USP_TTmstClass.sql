DROP PROCEDURE IF EXISTS USP_TTmstClass;
DELIMITER //
-- The time table's classes (TTmstClass; TimeTable_Class), chosen by Identity:
--   BindDropdownGroupName  the class groups: ID, ClassGroupName
--   ClassGridBind   (PageNumber, Search) ten classes a page whose code or name holds Search, in order:
--                   ID, ClassCode, ClassName, ClassGroupName, OrderID, count
--   SelectClass     (ID) ID, ClassGroupID (0 when it names no group there is), ClassCode, ClassName, OrderID
--   InsertClass     (ClassGroupID, ClassCode, ClassName, OrderID) adds the class unless one of that code exists
--   UpdateClassInfo (ID, ClassGroupID, ClassCode, ClassName, OrderID) unless another class has that code
--   DeleteClass     (ID) unless a distribution, an allotted period or a class teacher names the class
CREATE PROCEDURE USP_TTmstClass(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN ClassGroupID VARCHAR(20),
    IN ClassCode VARCHAR(50),
    IN ClassName VARCHAR(200),
    IN OrderID VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'BindDropdownGroupName' THEN
        SELECT g.ID, g.ClassGroupName
        FROM TTmstClassGroup g
        ORDER BY g.OrderID, g.ClassGroupName, g.ID;

    ELSEIF Identity = 'ClassGridBind' THEN
        SELECT c.ID, c.ClassCode, c.ClassName, g.ClassGroupName, c.OrderID, COUNT(*) OVER () AS count
        FROM TTmstClass c
        LEFT JOIN TTmstClassGroup g ON g.ID = c.ClassGroupID
        WHERE NULLIF(Search, '') IS NULL
           OR c.ClassCode LIKE CONCAT('%', Search, '%') OR c.ClassName LIKE CONCAT('%', Search, '%')
        ORDER BY c.OrderID, c.ClassCode, c.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'SelectClass' THEN
        SELECT c.ID, COALESCE(g.ID, 0) AS ClassGroupID, c.ClassCode, c.ClassName, c.OrderID
        FROM TTmstClass c
        LEFT JOIN TTmstClassGroup g ON g.ID = c.ClassGroupID
        WHERE c.ID = ID;

    ELSEIF Identity = 'InsertClass' THEN
        INSERT INTO TTmstClass (ClassGroupID, ClassCode, ClassName, OrderID)
        SELECT NULLIF(CAST(NULLIF(ClassGroupID, '') AS SIGNED), 0), ClassCode, ClassName,
               CAST(NULLIF(TRIM(OrderID), '') AS SIGNED)
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM TTmstClass c WHERE c.ClassCode = ClassCode);

    ELSEIF Identity = 'UpdateClassInfo' THEN
        UPDATE TTmstClass c
        SET c.ClassGroupID = NULLIF(CAST(NULLIF(ClassGroupID, '') AS SIGNED), 0), c.ClassCode = ClassCode,
            c.ClassName = ClassName, c.OrderID = CAST(NULLIF(TRIM(OrderID), '') AS SIGNED)
        WHERE c.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.ClassCode FROM TTmstClass x) o
                          WHERE o.ClassCode = ClassCode AND o.ID <> ID);

    ELSEIF Identity = 'DeleteClass' THEN
        DELETE c FROM TTmstClass c
        WHERE c.ID = ID
          AND NOT EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.ClassID = c.ID)
          AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.ClassID = c.ID)
          AND NOT EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.ClassID = c.ID);
    END IF;
END //
DELIMITER ;
