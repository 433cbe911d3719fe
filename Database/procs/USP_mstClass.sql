DROP PROCEDURE IF EXISTS USP_mstClass;
DELIMITER //
-- Classes of a branch (_Class), chosen by Identity:
--   GridBind  (BranchID, PageNumber, search = class group ID; '0' or empty for all) ten classes a page:
--             ID, Class, ClassInWords, OrderID, ClassGroup, count (all matching rows)
--   Search    (BranchID, PageNumber, ClassGroupID) the same, for one class group
--   Insert    (BranchID, Class, ClassInWords, OrderID, ClassGroupID) adds a class unless the branch has one of that name
--   Update    (ID, BranchID, Class, ClassInWords, OrderID, ClassGroupID) changes a class unless the name is another's
--   GetData   (ID) BranchID, CGID, Class, ClassInWords, OrderID
--   Delete    (ID, BranchID)
--   GetClass  (BranchID, FY) the class-sections placed in the year's exam groups: ID ('ClassID-SectionID'), class
CREATE PROCEDURE USP_mstClass(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID INT,
    IN FY VARCHAR(20),
    IN Class VARCHAR(100),
    IN ClassInWords VARCHAR(200),
    IN OrderID INT,
    IN ClassGroupID INT,
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vGroup INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity IN ('GridBind', 'Search') THEN
        IF Identity = 'GridBind' THEN
            SET vGroup = NULLIF(CAST(NULLIF(TRIM(search), '') AS INT), 0);
        ELSE
            SET vGroup = NULLIF(ClassGroupID, 0);
        END IF;
        SELECT c.ID, c.Class, c.ClassInWords, c.OrderID, g.FullName AS ClassGroup,
               (SELECT COUNT(*) FROM mstClass x
                WHERE x.BranchID = BranchID AND (vGroup IS NULL OR x.ClassGroupID = vGroup)) AS count
        FROM mstClass c
        LEFT JOIN mstMasters g ON g.ID = c.ClassGroupID
        WHERE c.BranchID = BranchID
          AND (vGroup IS NULL OR c.ClassGroupID = vGroup)
        ORDER BY c.OrderID, c.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstClass (BranchID, Class, ClassInWords, OrderID, ClassGroupID)
        SELECT BranchID, Class, ClassInWords, OrderID, ClassGroupID
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstClass c WHERE c.BranchID = BranchID AND c.Class = Class);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstClass c
        SET c.BranchID = BranchID,
            c.Class = Class,
            c.ClassInWords = ClassInWords,
            c.OrderID = OrderID,
            c.ClassGroupID = ClassGroupID
        WHERE c.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.BranchID, x.Class FROM mstClass x) o
                          WHERE o.ID <> ID AND o.BranchID = BranchID AND o.Class = Class);

    ELSEIF Identity = 'GetData' THEN
        SELECT c.ID, c.BranchID, c.ClassGroupID AS CGID, c.Class, c.ClassInWords, c.OrderID
        FROM mstClass c
        WHERE c.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstClass
        WHERE mstClass.ID = ID
          AND (BranchID IS NULL OR mstClass.BranchID = BranchID);

    ELSEIF Identity = 'GetClass' THEN
        SELECT CONCAT(cg.ClassID, '-', cg.SectionID) AS ID, CONCAT(c.Class, '-', COALESCE(s.FullName, '')) AS class
        FROM mstExamClassGroup cg
        JOIN mstClass c ON c.ID = cg.ClassID
        LEFT JOIN mstMasters s ON s.ID = cg.SectionID
        WHERE cg.FY = FY
          AND (BranchID IS NULL OR cg.BranchID IS NULL OR cg.BranchID = BranchID)
        ORDER BY c.OrderID, c.ID, s.FullName;
    END IF;
END //
DELIMITER ;
