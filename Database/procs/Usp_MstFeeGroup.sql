DROP PROCEDURE IF EXISTS Usp_MstFeeGroup;
DELIMITER //
-- Fee groups: mstMasters rows of TableName 'FeeGroup', each of a branch and a year (Masters_FeeGroup; the admission
-- page's fee group lists), chosen by Identity:
--   Search     (BranchID, FY, PageNumber[, search = part of the short or full name]) ten groups a page:
--              ID, Branch, ShortName, FullName, count (all matching rows)
--   Insert     (BranchID, ShortName, FullName, FY, FYID) adds a group unless the branch has one of that full name in FY
--   Update     (ID, ShortName, FullName) changes it unless another group of its branch and year has that full name
--   GetData    (ID) ID, BranchID, ShortName, FullName
--   Delete     (ID) removes it unless a fee structure or a student uses it
--   BindBranch (FY) the branches: ID, ShortCode
--   FeeGroupCopy (FY = the year to copy from, CFY = the year to copy to) copies FY's groups to CFY, those a branch
--              has in CFY already (by full name) left out
--   BindAdmidSessionfeegroup (FY) the year's groups: ID, FullName
CREATE PROCEDURE Usp_MstFeeGroup(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN TableName VARCHAR(100),
    IN BranchID VARCHAR(20),
    IN ShortName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN CFY VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'Search' THEN
        SELECT m.ID, b.ShortCode AS Branch, m.ShortName, m.FullName,
               (SELECT COUNT(*) FROM mstMasters x
                WHERE x.TableName = 'FeeGroup' AND x.BranchID = BranchID AND x.FY = FY
                  AND (NULLIF(search, '') IS NULL OR x.ShortName LIKE CONCAT('%', search, '%')
                       OR x.FullName LIKE CONCAT('%', search, '%'))) AS count
        FROM mstMasters m
        LEFT JOIN mstBranch b ON b.ID = m.BranchID
        WHERE m.TableName = 'FeeGroup' AND m.BranchID = BranchID AND m.FY = FY
          AND (NULLIF(search, '') IS NULL OR m.ShortName LIKE CONCAT('%', search, '%')
               OR m.FullName LIKE CONCAT('%', search, '%'))
        ORDER BY m.FullName, m.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY, FYID)
        SELECT 'FeeGroup', ShortName, FullName, BranchID, FY, FYID
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstMasters m
                          WHERE m.TableName = 'FeeGroup' AND m.BranchID = BranchID AND m.FY = FY
                            AND m.FullName = FullName);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstMasters m
        SET m.ShortName = ShortName,
            m.FullName = FullName
        WHERE m.ID = ID AND m.TableName = 'FeeGroup'
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstMasters) o
                          WHERE o.ID <> ID AND o.TableName = 'FeeGroup' AND o.BranchID <=> m.BranchID
                            AND o.FY <=> m.FY AND o.FullName = FullName);

    ELSEIF Identity = 'GetData' THEN
        SELECT m.ID, m.BranchID, m.ShortName, m.FullName
        FROM mstMasters m
        WHERE m.ID = ID AND m.TableName = 'FeeGroup';

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstMasters
        WHERE mstMasters.ID = ID AND mstMasters.TableName = 'FeeGroup'
          AND NOT EXISTS (SELECT 1 FROM mstFeeStructure s WHERE s.FeeGroupID = ID)
          AND NOT EXISTS (SELECT 1 FROM tblAdmission a WHERE a.FeeGroupID = ID);

    ELSEIF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'FeeGroupCopy' THEN
        INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY, FYID)
        SELECT 'FeeGroup', m.ShortName, m.FullName, m.BranchID, CFY, (SELECT y.ID FROM mstFinancialYear y WHERE y.FY = CFY)
        FROM mstMasters m
        WHERE m.TableName = 'FeeGroup' AND m.FY = FY
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstMasters) c
                          WHERE c.TableName = 'FeeGroup' AND c.FY = CFY AND c.BranchID <=> m.BranchID
                            AND c.FullName = m.FullName);

    ELSEIF Identity = 'BindAdmidSessionfeegroup' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'FeeGroup' AND m.FY = FY
        ORDER BY m.FullName;
    END IF;
END //
DELIMITER ;
