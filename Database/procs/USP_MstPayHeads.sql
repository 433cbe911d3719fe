DROP PROCEDURE IF EXISTS USP_MstPayHeads;
DELIMITER //
-- Pay heads (mstPayHeads), chosen by Identity:
--   GridBind        ([search, PageNumber]) the heads whose code or description holds search: ID, PayCode, PayDesc,
--                   HeadType, PayType, PayEquation, PresenceDependent, PrintOrderInPaySlip, IsSlab, Active,
--                   count (all matching rows); PageNumber gives that page of 10
--   GetData         (ID) the head: ID, PayCode, PayDesc, PayType, PresenceDependent, HeadType, PrintOrderInPaySlip,
--                   PayEquation, IsSlab, Taxable, ShowOnPaySlip, Active
--   Insert          (PayCode, PayDesc, HeadType, ApplyTo, PayType, PayEquation, TxtForEquation, IsSlab,
--                   PresenceDependent, PrintOrderInPaySlip, Taxable, ShowOnPaySlip) adds the head unless its code
--                   is taken (then nothing is saved)
--   Update          (ID, PayDesc, PayType, PayEquation, PresenceDependent, HeadType, Taxable, PrintOrderInPaySlip,
--                   ApplyTo, ShowOnPaySlip, IsSlab[, Include 'True'/'False']) changes the head
--   Delete          (ID) removes the head unless a pay structure, a monthly amount or a slab uses it
--   Gridviewbindnew (EmpID, PayHeadID) two tables: the chosen head's PayCode; the other heads an equation can
--                   use: ID, PayCode, PayDesc
CREATE PROCEDURE USP_MstPayHeads(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN PayCode VARCHAR(50),
    IN PayDesc VARCHAR(200),
    IN HeadType VARCHAR(5),
    IN ApplyTo VARCHAR(5),
    IN PayType VARCHAR(50),
    IN PayEquation VARCHAR(1000),
    IN TxtForEquation VARCHAR(1000),
    IN IsSlab VARCHAR(5),
    IN PresenceDependent VARCHAR(10),
    IN PrintOrderInPaySlip VARCHAR(20),
    IN Taxable VARCHAR(10),
    IN ShowOnPaySlip VARCHAR(10),
    IN Include VARCHAR(10),
    IN search VARCHAR(200),
    IN PageNumber INT,
    IN EmpID VARCHAR(20),
    IN PayHeadID VARCHAR(20),
    IN PayGroupID VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;

    IF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT h.ID, h.PayCode, h.PayDesc, h.HeadType, h.PayType, h.PayEquation, h.PresenceDependent,
               h.PrintOrderInPaySlip, h.IsSlab, h.Active, COUNT(*) OVER () AS `count`
        FROM mstPayHeads h
        WHERE NULLIF(search, '') IS NULL
           OR h.PayCode LIKE CONCAT('%', search, '%') OR h.PayDesc LIKE CONCAT('%', search, '%')
        ORDER BY h.PrintOrderInPaySlip, h.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT h.ID, h.PayCode, h.PayDesc, h.PayType, h.PresenceDependent, h.HeadType, h.PrintOrderInPaySlip,
               h.PayEquation, h.IsSlab, h.Taxable, h.ShowOnPaySlip, h.Active
        FROM mstPayHeads h
        WHERE h.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstPayHeads (PayCode, PayDesc, HeadType, ApplyTo, PayType, PayEquation, TxtForEquation, IsSlab,
                                 PresenceDependent, PrintOrderInPaySlip, Taxable, ShowOnPaySlip)
        SELECT TRIM(PayCode), TRIM(PayDesc), HeadType, ApplyTo, PayType, PayEquation, TxtForEquation,
               COALESCE(NULLIF(IsSlab, ''), 'No'), PresenceDependent, NULLIF(PrintOrderInPaySlip, ''),
               Taxable, ShowOnPaySlip
        FROM DUAL
        WHERE NULLIF(TRIM(PayCode), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.PayCode = TRIM(PayCode));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstPayHeads h
        SET h.PayDesc = COALESCE(PayDesc, h.PayDesc),
            h.PayType = COALESCE(PayType, h.PayType),
            h.PayEquation = COALESCE(PayEquation, h.PayEquation),
            h.PresenceDependent = COALESCE(PresenceDependent, h.PresenceDependent),
            h.HeadType = COALESCE(HeadType, h.HeadType),
            h.Taxable = COALESCE(Taxable, h.Taxable),
            h.PrintOrderInPaySlip = COALESCE(NULLIF(PrintOrderInPaySlip, ''), h.PrintOrderInPaySlip),
            h.ApplyTo = COALESCE(ApplyTo, h.ApplyTo),
            h.ShowOnPaySlip = COALESCE(ShowOnPaySlip, h.ShowOnPaySlip),
            h.IsSlab = COALESCE(NULLIF(IsSlab, ''), h.IsSlab),
            h.Active = CASE WHEN Include IS NULL THEN h.Active ELSE Include IN ('True', '1', 'Yes') END
        WHERE h.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE h FROM mstPayHeads h
        WHERE h.ID = ID
          AND NOT EXISTS (SELECT 1 FROM mstPayStructure s WHERE s.PayHeadID = h.ID)
          AND NOT EXISTS (SELECT 1 FROM tblDeduction d WHERE d.PayHeadID = h.ID)
          AND NOT EXISTS (SELECT 1 FROM mstPayHeadSlab sl WHERE sl.PayHeadID = h.ID);

    ELSEIF Identity = 'Gridviewbind' THEN
        -- Payroll_Employee's list of the heads an equation can use: two tables, the heads' codes (PayCode); the
        -- heads: ID, PayCode, PayDesc
        SELECT h.PayCode
        FROM mstPayHeads h
        ORDER BY h.PrintOrderInPaySlip, h.ID;
        SELECT h.ID, h.PayCode, h.PayDesc
        FROM mstPayHeads h
        ORDER BY h.PrintOrderInPaySlip, h.ID;

    ELSEIF Identity = 'Gridviewbindnew' THEN
        SELECT h.PayCode
        FROM mstPayHeads h
        WHERE h.ID = PayHeadID;
        SELECT h.ID, h.PayCode, h.PayDesc
        FROM mstPayHeads h
        WHERE h.ID <> COALESCE(NULLIF(PayHeadID, ''), 0)
        ORDER BY h.PrintOrderInPaySlip, h.ID;
    END IF;
END //
DELIMITER ;
