DROP PROCEDURE IF EXISTS USP_mstFeeLateChargeMonth;
DELIMITER //
-- Late fee per month settings:
--   Delete  (ID) removes that setting
CREATE PROCEDURE USP_mstFeeLateChargeMonth(
    IN Identity VARCHAR(50),
    IN ID INT
)
BEGIN
    IF Identity = 'Delete' THEN
        DELETE m FROM mstFeeLateChargeMonth m
        WHERE m.ID = ID;
    END IF;
END //
DELIMITER ;
