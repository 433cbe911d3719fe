DROP PROCEDURE IF EXISTS USP_mstFeeLateChargeDays;
DELIMITER //
-- Late fee by days overdue (mstFeeLateChargeDays; Masters_LateFeeChargeDay), chosen by Identity:
--   GridBind  (BranchID, FYID, PageNumber) ten slabs a page: ID, Branch, FromDays, ToDays, LateFeeCharge,
--             count (all the branch's slabs of the year)
--   CheckDays (BranchID, FYID) ToDays: the highest slab end so far (NULL when none), the next slab starts after it
--   Insert    (BranchID, FY, FYID, FromDays, ToDays, LateFeeCharge) adds a slab unless it overlaps one of the
--             branch and year
--   Update    (ID, FromDays, ToDays, LateFeeCharge) changes a slab unless it then overlaps another
--   GetData   (ID) BranchID, FromDays, ToDays, LateFeeCharge
--   Delete    (ID)
CREATE PROCEDURE USP_mstFeeLateChargeDays(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN FromDays INT,
    IN ToDays INT,
    IN LateFeeCharge DECIMAL(12,2),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT d.ID, b.ShortCode AS Branch, d.FromDays, d.ToDays, d.LateFeeCharge,
               (SELECT COUNT(*) FROM mstFeeLateChargeDays x WHERE x.BranchID = BranchID AND x.FYID = FYID) AS count
        FROM mstFeeLateChargeDays d
        LEFT JOIN mstBranch b ON b.ID = d.BranchID
        WHERE d.BranchID = BranchID
          AND d.FYID = FYID
        ORDER BY d.FromDays, d.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'CheckDays' THEN
        SELECT MAX(d.ToDays) AS ToDays
        FROM mstFeeLateChargeDays d
        WHERE d.BranchID = BranchID
          AND d.FYID = FYID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeLateChargeDays (BranchID, FY, FYID, FromDays, ToDays, LateFeeCharge)
        SELECT BranchID, FY, FYID, FromDays, ToDays, LateFeeCharge
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstFeeLateChargeDays d
                          WHERE d.BranchID = BranchID AND d.FYID = FYID
                            AND d.FromDays <= ToDays AND d.ToDays >= FromDays);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeeLateChargeDays d
        SET d.FromDays = FromDays,
            d.ToDays = ToDays,
            d.LateFeeCharge = LateFeeCharge
        WHERE d.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstFeeLateChargeDays) o
                          WHERE o.ID <> ID AND o.BranchID = d.BranchID AND o.FYID <=> d.FYID
                            AND o.FromDays <= ToDays AND o.ToDays >= FromDays);

    ELSEIF Identity = 'GetData' THEN
        SELECT d.ID, d.BranchID, d.FromDays, d.ToDays, d.LateFeeCharge
        FROM mstFeeLateChargeDays d
        WHERE d.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstFeeLateChargeDays
        WHERE mstFeeLateChargeDays.ID = ID;
    END IF;
END //
DELIMITER ;
