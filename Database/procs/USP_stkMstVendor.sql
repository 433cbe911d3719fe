DROP PROCEDURE IF EXISTS USP_stkMstVendor;
DELIMITER //
-- Inventory vendors (stkMstVendor), chosen by Identity:
--   GridBind  (PageNumber, 10 a page; Search = part of the name or mobile no.) ID, VendorName, Address, MobileNo,
--             count (all matching rows)
--   Insert    (VendorName, Address, MobileNo)
--   Update    (ID and the same values)
--   GetData   (ID) ID, VendorName, Address, MobileNo
--   Delete    (ID)
CREATE PROCEDURE USP_stkMstVendor(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN VendorName VARCHAR(200),
    IN Address VARCHAR(500),
    IN MobileNo VARCHAR(20),
    IN PageNumber INT,
    IN Search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT v.ID, v.VendorName, v.Address, v.MobileNo, COUNT(*) OVER () AS count
        FROM stkMstVendor v
        WHERE NULLIF(Search, '') IS NULL OR v.VendorName LIKE CONCAT('%', Search, '%') OR v.MobileNo LIKE CONCAT('%', Search, '%')
        ORDER BY v.VendorName, v.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO stkMstVendor (VendorName, Address, MobileNo, EntryDate)
        VALUES (VendorName, Address, MobileNo, NOW());

    ELSEIF Identity = 'Update' THEN
        UPDATE stkMstVendor v
        SET v.VendorName = VendorName, v.Address = Address, v.MobileNo = MobileNo
        WHERE v.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT v.ID, v.VendorName, v.Address, v.MobileNo
        FROM stkMstVendor v
        WHERE v.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE v FROM stkMstVendor v
        WHERE v.ID = ID;
    END IF;
END //
DELIMITER ;
