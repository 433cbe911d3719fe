DROP PROCEDURE IF EXISTS USP_mstFeeTransportKMCharge;
DELIMITER //
-- Transport charges by distance band (Masters_TransportKMCharge):
--   GridBind (BranchID, FY, PageNumber) ten bands a page: ID, BranchID, Branch, FromKM, ToKM, PickDropAmount,
--            PickAmount, DropAmount, count (all bands)
--   CheckKM  (FY, BranchID) ToKM: the highest ToKM of the branch's bands (NULL when it has none)
--   Insert   (BranchID, FY, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount)
--   GetData  (ID) BranchID, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount
--   Update   (ID, BranchID, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount)
--   Delete   (ID)
CREATE PROCEDURE USP_mstFeeTransportKMCharge(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FromKM INT,
    IN ToKM INT,
    IN PickDropAmount INT,
    IN PickAmount INT,
    IN DropAmount INT,
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    IF Identity = 'GridBind' THEN
        SELECT k.ID, k.BranchID, b.ShortCode AS Branch, k.FromKM, k.ToKM, k.PickDropAmount, k.PickAmount, k.DropAmount,
               (SELECT COUNT(*) FROM mstFeeTransportKMCharge c
                WHERE c.FY = FY AND (NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID)) AS count
        FROM mstFeeTransportKMCharge k
        LEFT JOIN mstBranch b ON b.ID = k.BranchID
        WHERE k.FY = FY AND (NULLIF(BranchID, '') IS NULL OR k.BranchID = BranchID)
        ORDER BY k.FromKM, k.ID
        LIMIT 10 OFFSET vOffset;
    ELSEIF Identity = 'CheckKM' THEN
        SELECT MAX(k.ToKM) AS ToKM
        FROM mstFeeTransportKMCharge k
        WHERE k.FY = FY AND k.BranchID = BranchID;
    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeTransportKMCharge (BranchID, FY, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount)
        VALUES (BranchID, FY, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount);
    ELSEIF Identity = 'GetData' THEN
        SELECT k.BranchID, k.FromKM, k.ToKM, k.PickDropAmount, k.PickAmount, k.DropAmount
        FROM mstFeeTransportKMCharge k
        WHERE k.ID = ID;
    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeeTransportKMCharge k
        SET k.BranchID = BranchID, k.FromKM = FromKM, k.ToKM = ToKM, k.PickDropAmount = PickDropAmount,
            k.PickAmount = PickAmount, k.DropAmount = DropAmount
        WHERE k.ID = ID;
    ELSEIF Identity = 'Delete' THEN
        DELETE k FROM mstFeeTransportKMCharge k
        WHERE k.ID = ID;
    END IF;
END //
DELIMITER ;
