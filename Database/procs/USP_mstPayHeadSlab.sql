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
-- Sealings of pay heads (mstPayHeadSealing; Payroll_Sealing; Wef dd/MM/yyyy):
--   GridBindPFSealing ([PayHeadID (0 = all), PageNumber]) the sealings: ID, PayHeadID, PayCode, PayDesc, MaxAmount,
--                     PayEquation, Wef, count (all matching rows); PageNumber gives that page of 10
--   BindSlabPayHead   the deduction heads (the ones a sealing caps): ID, PayDesc
--   InsertPfSelling   (PayHeadID, FromAmount = the most, PayEquation, Wef, Userid) adds the sealing unless no head is
--                     chosen, the most is not above 0, Wef is not a date or the head has a sealing from that date
--                     already (then nothing is saved)
--   UpdatePf          (ID and the same) changes the sealing, with the same rules
--   GetPfData         (ID) the sealing: ID, PayHeadID, MaxAmount, PayEquation, Wef
--   DeletePf          (ID) removes the sealing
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

    ELSEIF Identity = 'GridBindPFSealing' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT sl.ID, sl.PayHeadID, h.PayCode, h.PayDesc, sl.MaxAmount, sl.PayEquation,
               DATE_FORMAT(sl.Wef, '%d/%m/%Y') AS Wef, COUNT(*) OVER () AS `count`
        FROM mstPayHeadSealing sl
        JOIN mstPayHeads h ON h.ID = sl.PayHeadID
        WHERE COALESCE(NULLIF(PayHeadID, ''), '0') = '0' OR sl.PayHeadID = PayHeadID
        ORDER BY h.PayDesc, sl.Wef
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'BindSlabPayHead' THEN
        SELECT h.ID, h.PayDesc
        FROM mstPayHeads h
        WHERE h.PayType = 'Deduction' AND h.Active
        ORDER BY h.PayDesc;

    ELSEIF Identity = 'InsertPfSelling' THEN
        INSERT INTO mstPayHeadSealing (PayHeadID, MaxAmount, PayEquation, Wef, UserID)
        SELECT PayHeadID, FromAmount, NULLIF(TRIM(PayEquation), ''), STR_TO_DATE(NULLIF(TRIM(Wef), ''), '%d/%m/%Y'), NULLIF(Userid, '')
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayHeadID)
          AND FromAmount > 0 AND STR_TO_DATE(NULLIF(TRIM(Wef), ''), '%d/%m/%Y') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstPayHeadSealing o
                          WHERE o.PayHeadID = PayHeadID AND o.Wef = STR_TO_DATE(NULLIF(TRIM(Wef), ''), '%d/%m/%Y'));

    ELSEIF Identity = 'UpdatePf' THEN
        UPDATE mstPayHeadSealing sl
        SET sl.PayHeadID = PayHeadID, sl.MaxAmount = FromAmount, sl.PayEquation = NULLIF(TRIM(PayEquation), ''),
            sl.Wef = STR_TO_DATE(NULLIF(TRIM(Wef), ''), '%d/%m/%Y'), sl.UserID = NULLIF(Userid, '')
        WHERE sl.ID = ID
          AND EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayHeadID)
          AND FromAmount > 0 AND STR_TO_DATE(NULLIF(TRIM(Wef), ''), '%d/%m/%Y') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstPayHeadSealing) o
                          WHERE o.ID <> ID AND o.PayHeadID = PayHeadID
                            AND o.Wef = STR_TO_DATE(NULLIF(TRIM(Wef), ''), '%d/%m/%Y'));

    ELSEIF Identity = 'GetPfData' THEN
        SELECT sl.ID, sl.PayHeadID, sl.MaxAmount, sl.PayEquation, DATE_FORMAT(sl.Wef, '%d/%m/%Y') AS Wef
        FROM mstPayHeadSealing sl
        WHERE sl.ID = ID;

    ELSEIF Identity = 'DeletePf' THEN
        DELETE sl FROM mstPayHeadSealing sl
        WHERE sl.ID = ID;
    END IF;
END //
DELIMITER ;
