DROP PROCEDURE IF EXISTS Usp_MstExamGroup;
DELIMITER //
-- Exam groups (mstExamGroup, kept under TableName = 'ExamClassGroup'), chosen by Identity:
--   BindBranch    the branches: ID, ShortCode, FullName
--   Search        (TableName, BranchID, FY, PageNumber[, search = part of a name]) ten groups a page:
--                 ID, Branch, ShortName, FullName, count (all matching rows)
--   GetData       (ID, TableName) ID, BranchID, ShortName, FullName
--   Insert        (TableName, BranchID, ShortName, FullName, FY) adds a group unless the branch has one of that
--                 name in the year (no row then)
--   Update        (ID, BranchID, ShortName, FullName, FY) changes a group unless the name is another's
--   Delete        (ID) removes the group with its class-sections
--   ExamGroupCopy (FY = year copied from, FY12 = year copied to) copies the groups the year lacks
CREATE PROCEDURE Usp_MstExamGroup(
    IN Identity VARCHAR(50),
    IN TableName VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN ID VARCHAR(20),
    IN ShortName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN FY12 VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode, b.FullName
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'Search' THEN
        SELECT g.ID, b.ShortCode AS Branch, g.ShortName, g.FullName, COUNT(*) OVER () AS count
        FROM mstExamGroup g
        LEFT JOIN mstBranch b ON b.ID = g.BranchID
        WHERE g.TableName = COALESCE(TableName, 'ExamClassGroup')
          AND g.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID = BranchID)
          AND (NULLIF(search, '') IS NULL OR g.FullName LIKE CONCAT('%', search, '%')
               OR g.ShortName LIKE CONCAT('%', search, '%'))
        ORDER BY g.FullName, g.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT g.ID, g.BranchID, g.ShortName, g.FullName
        FROM mstExamGroup g
        WHERE g.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY)
        SELECT COALESCE(TableName, 'ExamClassGroup'), NULLIF(BranchID, ''), ShortName, FullName, FY
        FROM DUAL
        WHERE NULLIF(TRIM(FullName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamGroup x
                          WHERE x.FY = FY AND x.BranchID <=> NULLIF(BranchID, '') AND x.FullName = FullName
                            AND x.TableName = COALESCE(TableName, 'ExamClassGroup'));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamGroup g
        SET g.BranchID = NULLIF(BranchID, ''), g.ShortName = ShortName, g.FullName = FullName
        WHERE g.ID = ID
          AND NULLIF(TRIM(FullName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.FY, x.BranchID, x.FullName, x.TableName FROM mstExamGroup x) y
                          WHERE y.ID <> ID AND y.FY = g.FY AND y.BranchID <=> NULLIF(BranchID, '')
                            AND y.FullName = FullName AND y.TableName = g.TableName);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamClassGroup WHERE mstExamClassGroup.ExamGroupID = ID;
        DELETE FROM mstExamGroup WHERE mstExamGroup.ID = ID;

    ELSEIF Identity = 'ExamGroupCopy' THEN
        INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY)
        SELECT p.TableName, p.BranchID, p.ShortName, p.FullName, FY12
        FROM mstExamGroup p
        WHERE p.FY = FY
          AND NOT EXISTS (SELECT 1 FROM mstExamGroup x
                          WHERE x.FY = FY12 AND x.BranchID <=> p.BranchID AND x.FullName = p.FullName
                            AND x.TableName = p.TableName);
    END IF;
END //
DELIMITER ;
