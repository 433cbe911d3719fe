DROP PROCEDURE IF EXISTS USP_mstFeeLateChargeMonth;
DELIMITER //
-- Late fee per month settings (Fees_FeeLateChargeMonth):
--   GridBind (FY, BranchID, PageNumber) ten settings a page: ID, BranchID, Branch, LateFeeinSameMonth,
--            LateFeeinAfterMonths, count (all rows)
--   Insert   (FY, FYID, BranchID, LateFeeinSameMonth, LateFeeinAfterMonths) a branch's setting for the year
--   Update   (ID, LateFeeinSameMonth, LateFeeinAfterMonths)
--   GetData  (ID) BranchID, LateFeeinSameMonth, LateFeeinAfterMonths
--   Delete  (ID) removes that setting
CREATE PROCEDURE USP_mstFeeLateChargeMonth(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN LateFeeinSameMonth VARCHAR(20),
    IN LateFeeinAfterMonths VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vPage INT DEFAULT GREATEST(COALESCE(PageNumber, 1), 1);
    DECLARE vOffset INT DEFAULT (vPage - 1) * 10;
    IF Identity = 'GridBind' THEN
        SELECT m.ID, m.BranchID, b.ShortCode AS Branch, m.LateFeeinSameMonth, m.LateFeeinAfterMonths,
               (SELECT COUNT(*) FROM mstFeeLateChargeMonth c
                WHERE (c.FY = FY OR c.FYID = FYID) AND (NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID)) AS count
        FROM mstFeeLateChargeMonth m
        LEFT JOIN mstBranch b ON b.ID = m.BranchID
        WHERE (m.FY = FY OR m.FYID = FYID) AND (NULLIF(BranchID, '') IS NULL OR m.BranchID = BranchID)
        ORDER BY m.ID DESC
        LIMIT 10 OFFSET vOffset;
    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeLateChargeMonth (BranchID, FYID, FY, LateFeeinSameMonth, LateFeeinAfterMonths)
        SELECT BranchID, NULLIF(FYID, ''), FY, LateFeeinSameMonth, LateFeeinAfterMonths
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM mstFeeLateChargeMonth x WHERE x.BranchID = BranchID AND x.FY = FY);
    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeeLateChargeMonth m
        SET m.LateFeeinSameMonth = LateFeeinSameMonth, m.LateFeeinAfterMonths = LateFeeinAfterMonths
        WHERE m.ID = ID;
    ELSEIF Identity = 'GetData' THEN
        SELECT m.BranchID, m.LateFeeinSameMonth, m.LateFeeinAfterMonths
        FROM mstFeeLateChargeMonth m
        WHERE m.ID = ID;
    ELSEIF Identity = 'Delete' THEN
        DELETE m FROM mstFeeLateChargeMonth m
        WHERE m.ID = ID;
    END IF;
END //
DELIMITER ;
