DROP PROCEDURE IF EXISTS USP_mstPayHeadSlab;
DELIMITER //
-- Pay head slabs (mstPayHeadSlab), chosen by Identity:
--   GridBind    ([PayHeadID (0 = all), PageNumber]) the slabs: ID, PayHeadID, PayCode, PayDesc, FromAmount, ToAmount,
--               SlabPercent, count (all matching rows); PageNumber gives that page of 10
--   BindPayHead the heads whose amount comes from slabs (IsSlab 'Yes'): ID, PayDesc
--   BindPayHeads every head (the heads an equation can use): ID, PayCode, PayDesc
--   GetData     (ID) the slab: ID, PayHeadID, FromAmount, ToAmount, SlabPercent
--   Insert      (PayHeadID, FromAmount, ToAmount, SlabPercent) adds the slab unless no head is chosen or the range
--               overlaps one of the head's slabs (then nothing is saved)
--   Update      (ID and the same) changes the slab, with the same rule
--   Delete      (ID) removes the slab
CREATE PROCEDURE USP_mstPayHeadSlab(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN PayHeadID VARCHAR(20),
    IN FromAmount DECIMAL(18,2),
    IN ToAmount DECIMAL(18,2),
    IN SlabPercent DECIMAL(9,2),
    IN PageNumber INT,
    IN PayEquation VARCHAR(1000),
    IN Wef VARCHAR(20),
    IN Userid VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;

    IF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT s.ID, s.PayHeadID, h.PayCode, h.PayDesc, s.FromAmount, s.ToAmount, s.SlabPercent,
               COUNT(*) OVER () AS `count`
        FROM mstPayHeadSlab s
        JOIN mstPayHeads h ON h.ID = s.PayHeadID
        WHERE COALESCE(NULLIF(PayHeadID, ''), '0') = '0' OR s.PayHeadID = PayHeadID
        ORDER BY h.PayDesc, s.FromAmount
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'BindPayHead' THEN
        SELECT h.ID, h.PayDesc
        FROM mstPayHeads h
        WHERE h.IsSlab = 'Yes'
        ORDER BY h.PayDesc;

    ELSEIF Identity = 'BindPayHeads' THEN
        SELECT h.ID, h.PayCode, h.PayDesc
        FROM mstPayHeads h
        ORDER BY h.PrintOrderInPaySlip, h.ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT s.ID, s.PayHeadID, s.FromAmount, s.ToAmount, s.SlabPercent
        FROM mstPayHeadSlab s
        WHERE s.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstPayHeadSlab (PayHeadID, FromAmount, ToAmount, SlabPercent)
        SELECT PayHeadID, FromAmount, ToAmount, SlabPercent
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayHeadID)
          AND FromAmount IS NOT NULL AND ToAmount IS NOT NULL AND SlabPercent IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstPayHeadSlab s
                          WHERE s.PayHeadID = PayHeadID AND s.FromAmount <= ToAmount AND s.ToAmount >= FromAmount);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstPayHeadSlab s
        SET s.PayHeadID = PayHeadID, s.FromAmount = FromAmount, s.ToAmount = ToAmount, s.SlabPercent = SlabPercent
        WHERE s.ID = ID
          AND EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayHeadID)
          AND FromAmount IS NOT NULL AND ToAmount IS NOT NULL AND SlabPercent IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstPayHeadSlab) o
                          WHERE o.ID <> ID AND o.PayHeadID = PayHeadID
                            AND o.FromAmount <= ToAmount AND o.ToAmount >= FromAmount);

    ELSEIF Identity = 'Delete' THEN
        DELETE s FROM mstPayHeadSlab s
        WHERE s.ID = ID;
    END IF;
END //
DELIMITER ;
