DROP PROCEDURE IF EXISTS USP_TTParameter;
DELIMITER //
-- The time table's generation settings (TTParameter, one row; TimeTable_Parameter), chosen by Identity:
--   Select  Limit, ContinuousPeriod, CGA, SS, CTIS, CustomAllocation
--   Insert  (CGA, SS, Limit, CTIS, ContinuousPeriod, CustomAllocation) stores them: adds the row the first time,
--           changes it after
CREATE PROCEDURE USP_TTParameter(
    IN Identity VARCHAR(50),
    IN CGA INT,
    IN SS INT,
    IN `Limit` VARCHAR(20),
    IN CTIS INT,
    IN ContinuousPeriod VARCHAR(20),
    IN CustomAllocation INT
)
BEGIN
    IF Identity = 'Select' THEN
        SELECT p.`Limit`, p.ContinuousPeriod, p.CGA, p.SS, p.CTIS, p.CustomAllocation
        FROM TTParameter p
        ORDER BY p.ID
        LIMIT 1;

    ELSEIF Identity = 'Insert' THEN
        IF EXISTS (SELECT 1 FROM TTParameter) THEN
            UPDATE TTParameter p
            SET p.CGA = COALESCE(CGA, 0), p.SS = COALESCE(SS, 0), p.`Limit` = TRIM(`Limit`), p.CTIS = COALESCE(CTIS, 0),
                p.ContinuousPeriod = TRIM(ContinuousPeriod), p.CustomAllocation = COALESCE(CustomAllocation, 0);
        ELSE
            INSERT INTO TTParameter (CGA, SS, `Limit`, CTIS, ContinuousPeriod, CustomAllocation)
            VALUES (COALESCE(CGA, 0), COALESCE(SS, 0), TRIM(`Limit`), COALESCE(CTIS, 0), TRIM(ContinuousPeriod),
                    COALESCE(CustomAllocation, 0));
        END IF;
    END IF;
END //
DELIMITER ;
