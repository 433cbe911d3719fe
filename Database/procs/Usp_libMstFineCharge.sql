DROP PROCEDURE IF EXISTS Usp_libMstFineCharge;
DELIMITER //
-- Library lending rules (libMstFineCharge): per financial year FY, for 'Student' and 'Employee' (ForWhom), the
-- days a book may be kept and the late fine per day. Chosen by Identity:
--   Check                 (FY, ForWhom) the year's row for that group (none: it may be added)
--   Insert                (FY, ForWhom, Days, LateFinePerDay) adds it when both are numbers
--   Update                (ID, Days, LateFinePerDay) when both are numbers
--   GridBind              (search = ForWhom, '' for both; FY; PageNumber, Pagesize) ID, ForWhom, Days,
--                         LateFinePerDay, FY, count (all matching rows)
--   GetData               (ID) ID, ForWhom, Days, LateFinePerDay
--   Delete                (ID)
--   SelectDaysForStudent  (FY) Days, LateFinePerDay of the year's student rule
--   SelectDaysForEmployee (FY) the same for staff
CREATE PROCEDURE Usp_libMstFineCharge(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN ForWhom VARCHAR(20),
    IN Days VARCHAR(20),
    IN LateFinePerDay VARCHAR(20),
    IN search VARCHAR(50),
    IN PageNumber INT,
    IN Pagesize INT
)
BEGIN
    DECLARE vSize INT DEFAULT 10;
    DECLARE vOffset INT DEFAULT 0;
    SET vSize = GREATEST(COALESCE(Pagesize, 10), 1);
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * vSize;

    IF Identity = 'Check' THEN
        SELECT f.ID, f.ForWhom, f.Days, f.LateFinePerDay
        FROM libMstFineCharge f
        WHERE f.FY = FY AND f.ForWhom = ForWhom;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO libMstFineCharge (FY, ForWhom, Days, LateFinePerDay, EntryDate)
        SELECT FY, ForWhom, CAST(TRIM(Days) AS INT), CAST(TRIM(LateFinePerDay) AS DECIMAL(12,2)), NOW() FROM DUAL
        WHERE NULLIF(FY, '') IS NOT NULL
          AND TRIM(Days) REGEXP '^[0-9]+$'
          AND TRIM(LateFinePerDay) REGEXP '^[0-9]+(\\.[0-9]+)?$';

    ELSEIF Identity = 'Update' THEN
        UPDATE libMstFineCharge f
        SET f.Days = CAST(TRIM(Days) AS INT), f.LateFinePerDay = CAST(TRIM(LateFinePerDay) AS DECIMAL(12,2))
        WHERE f.ID = ID
          AND TRIM(Days) REGEXP '^[0-9]+$'
          AND TRIM(LateFinePerDay) REGEXP '^[0-9]+(\\.[0-9]+)?$';

    ELSEIF Identity = 'GridBind' THEN
        SELECT f.ID, f.ForWhom, f.Days, f.LateFinePerDay, f.FY, COUNT(*) OVER () AS count
        FROM libMstFineCharge f
        WHERE (NULLIF(FY, '') IS NULL OR f.FY = FY)
          AND (NULLIF(search, '') IS NULL OR f.ForWhom = search)
        ORDER BY f.ForWhom, f.ID
        LIMIT vSize OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT f.ID, f.ForWhom, f.Days, f.LateFinePerDay
        FROM libMstFineCharge f
        WHERE f.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE f FROM libMstFineCharge f
        WHERE f.ID = ID;

    ELSEIF Identity IN ('SelectDaysForStudent', 'SelectDaysForEmployee') THEN
        SELECT f.Days, f.LateFinePerDay
        FROM libMstFineCharge f
        WHERE f.FY = FY
          AND f.ForWhom = IF(Identity = 'SelectDaysForStudent', 'Student', 'Employee')
        ORDER BY f.ID DESC
        LIMIT 1;
    END IF;
END //
DELIMITER ;
