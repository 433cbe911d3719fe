DROP PROCEDURE IF EXISTS USP_mstFeeHeader;
DELIMITER //
-- Fee heads (mstFeeHeader; Masters_FeeHeaderName, fee collection, refunds), chosen by Identity:
--   GridBind            (BranchID, PageNumber[, search = part of the name or code]) ten heads a page of the branch
--                       (and the heads of no branch): ID, FeeHeaderName, FeeHeaderCode, FeeTakenFrom, IsOptional,
--                       OrderID, ShowInReceipt, EditConcession, EditFee, count (all matching rows)
--   Insert              (FY, FYID, BranchID, FeeHeaderName, FeeHeaderCode, FeeTakenFrom, IsOptional, OrderID,
--                       ShowInReceipt, EditConcession, EditFee) adds a head unless the branch has one of that name or code
--   Update              (ID and the same fields) changes it unless another head of the branch has that name or code
--   GetData             (ID) BranchID, FeeHeaderName, FeeHeaderCode, FeeTakenFrom, IsOptional, OrderID, ShowInReceipt,
--                       EditConcession, EditFee
--   Delete              (ID) removes it unless a fee structure uses it
--   CheckEditConcession (ID[, BranchID]) EditConcession, EditFee: whether fee collection may change the head's
--                       concession / fee ('Yes' or not)
CREATE PROCEDURE USP_mstFeeHeader(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN FeeHeaderName VARCHAR(200),
    IN FeeHeaderCode VARCHAR(50),
    IN FeeTakenFrom VARCHAR(50),
    IN IsOptional VARCHAR(10),
    IN OrderID INT,
    IN ShowInReceipt VARCHAR(10),
    IN EditConcession VARCHAR(10),
    IN EditFee VARCHAR(10),
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vBranchID INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT h.ID, h.FeeHeaderName, h.FeeHeaderCode, h.FeeTakenFrom, h.IsOptional, h.OrderID, h.ShowInReceipt,
               h.EditConcession, h.EditFee,
               (SELECT COUNT(*) FROM mstFeeHeader x
                WHERE (x.BranchID = BranchID OR x.BranchID IS NULL)
                  AND (NULLIF(search, '') IS NULL OR x.FeeHeaderName LIKE CONCAT('%', search, '%')
                       OR x.FeeHeaderCode LIKE CONCAT('%', search, '%'))) AS count
        FROM mstFeeHeader h
        WHERE (h.BranchID = BranchID OR h.BranchID IS NULL)
          AND (NULLIF(search, '') IS NULL OR h.FeeHeaderName LIKE CONCAT('%', search, '%')
               OR h.FeeHeaderCode LIKE CONCAT('%', search, '%'))
        ORDER BY h.OrderID, h.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeHeader (FeeHeaderName, FeeHeaderCode, FeeTakenFrom, IsOptional, OrderID, ShowInReceipt,
                                  EditConcession, EditFee, BranchID, FY, FYID)
        SELECT FeeHeaderName, FeeHeaderCode, FeeTakenFrom, IsOptional, OrderID, ShowInReceipt,
               EditConcession, EditFee, BranchID, FY, FYID
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstFeeHeader h
                          WHERE (h.BranchID = BranchID OR h.BranchID IS NULL)
                            AND (h.FeeHeaderName = FeeHeaderName OR h.FeeHeaderCode = FeeHeaderCode));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeeHeader h
        SET h.FeeHeaderName = FeeHeaderName,
            h.FeeHeaderCode = FeeHeaderCode,
            h.FeeTakenFrom = FeeTakenFrom,
            h.IsOptional = IsOptional,
            h.OrderID = OrderID,
            h.ShowInReceipt = ShowInReceipt,
            h.EditConcession = EditConcession,
            h.EditFee = EditFee
        WHERE h.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstFeeHeader) o
                          WHERE o.ID <> ID
                            AND (o.BranchID = h.BranchID OR o.BranchID IS NULL OR h.BranchID IS NULL)
                            AND (o.FeeHeaderName = FeeHeaderName OR o.FeeHeaderCode = FeeHeaderCode));

    ELSEIF Identity = 'GetData' THEN
        SELECT h.ID, h.BranchID, h.FeeHeaderName, h.FeeHeaderCode, h.FeeTakenFrom, h.IsOptional, h.OrderID,
               h.ShowInReceipt, h.EditConcession, h.EditFee
        FROM mstFeeHeader h
        WHERE h.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstFeeHeader
        WHERE mstFeeHeader.ID = ID
          AND NOT EXISTS (SELECT 1 FROM mstFeeStructure s WHERE s.FeeHeaderID = ID);

    ELSEIF Identity = 'CheckEditConcession' THEN
        SELECT h.EditConcession, h.EditFee
        FROM mstFeeHeader h
        WHERE h.ID = ID;
    END IF;
END //
DELIMITER ;
