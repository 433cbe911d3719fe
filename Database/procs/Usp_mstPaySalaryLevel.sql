DROP PROCEDURE IF EXISTS Usp_mstPaySalaryLevel;
DELIMITER //
-- Grade pay levels (mstPaySalaryLevel) and their basic-salary steps (mstPaySalaryLevelBasic), chosen by Identity:
--   GridBind  ([search, PageNumber]) the levels whose code or name holds search: ID, ShortName, FullName,
--             BasicSalary (the steps, lowest first), IncrementPer, IncrementRound (of the highest step), count
--             (all matching levels); PageNumber gives that page of 10
--   GetData   (ID) the level and its highest step: ID, ShortName, FullName, BasicSalary, IncrementPer, IncrementRound
--   Insert    (ShortName, FullName, BasicSalary, IncrementPer, IncrementRound, UserID) adds the level with its first
--             step and returns the level's ID; 0 when the code is taken or a value is missing
--   Add Basic (ID, BasicSalary, IncrementPer, IncrementRound, UserID) adds a step to the level and returns the
--             level's ID; 0 when the level has that basic already
--   Delete    (ID) removes the level and its steps
CREATE PROCEDURE Usp_mstPaySalaryLevel(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN ShortName VARCHAR(50),
    IN FullName VARCHAR(200),
    IN BasicSalary VARCHAR(20),
    IN IncrementPer DECIMAL(9,2),
    IN IncrementRound VARCHAR(20),
    IN UserID VARCHAR(20),
    IN search VARCHAR(200),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vID INT DEFAULT 0;

    IF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT l.ID, l.ShortName, l.FullName,
               (SELECT GROUP_CONCAT(b.BasicSalary ORDER BY b.BasicSalary SEPARATOR ', ')
                FROM mstPaySalaryLevelBasic b WHERE b.SalaryLevelID = l.ID) AS BasicSalary,
               (SELECT TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM b.IncrementPer))
                FROM mstPaySalaryLevelBasic b WHERE b.SalaryLevelID = l.ID
                ORDER BY b.BasicSalary DESC LIMIT 1) AS IncrementPer,
               (SELECT b.IncrementRound FROM mstPaySalaryLevelBasic b WHERE b.SalaryLevelID = l.ID
                ORDER BY b.BasicSalary DESC LIMIT 1) AS IncrementRound,
               COUNT(*) OVER () AS `count`
        FROM mstPaySalaryLevel l
        WHERE NULLIF(search, '') IS NULL
           OR l.ShortName LIKE CONCAT('%', search, '%') OR l.FullName LIKE CONCAT('%', search, '%')
        ORDER BY l.ShortName
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT l.ID, l.ShortName, l.FullName, b.BasicSalary,
               TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM b.IncrementPer)) AS IncrementPer, b.IncrementRound
        FROM mstPaySalaryLevel l
        LEFT JOIN mstPaySalaryLevelBasic b ON b.SalaryLevelID = l.ID
             AND b.BasicSalary = (SELECT MAX(x.BasicSalary) FROM mstPaySalaryLevelBasic x WHERE x.SalaryLevelID = l.ID)
        WHERE l.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        IF NULLIF(TRIM(ShortName), '') IS NOT NULL AND NULLIF(TRIM(FullName), '') IS NOT NULL
           AND NULLIF(BasicSalary, '') IS NOT NULL
           AND NOT EXISTS (SELECT 1 FROM mstPaySalaryLevel l WHERE l.ShortName = TRIM(ShortName)) THEN
            INSERT INTO mstPaySalaryLevel (ShortName, FullName, UserID)
            VALUES (TRIM(ShortName), TRIM(FullName), NULLIF(UserID, ''));
            SET vID = LAST_INSERT_ID();
            INSERT INTO mstPaySalaryLevelBasic (SalaryLevelID, BasicSalary, IncrementPer, IncrementRound, UserID)
            VALUES (vID, BasicSalary, COALESCE(IncrementPer, 0), COALESCE(NULLIF(IncrementRound, ''), 1), NULLIF(UserID, ''));
        END IF;
        SELECT vID AS ID;

    ELSEIF Identity = 'Add Basic' THEN
        IF EXISTS (SELECT 1 FROM mstPaySalaryLevel l WHERE l.ID = ID) AND NULLIF(BasicSalary, '') IS NOT NULL
           AND NOT EXISTS (SELECT 1 FROM mstPaySalaryLevelBasic b WHERE b.SalaryLevelID = ID AND b.BasicSalary = BasicSalary) THEN
            INSERT INTO mstPaySalaryLevelBasic (SalaryLevelID, BasicSalary, IncrementPer, IncrementRound, UserID)
            VALUES (ID, BasicSalary, COALESCE(IncrementPer, 0), COALESCE(NULLIF(IncrementRound, ''), 1), NULLIF(UserID, ''));
            SET vID = ID;
        END IF;
        SELECT vID AS ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE b FROM mstPaySalaryLevelBasic b WHERE b.SalaryLevelID = ID;
        DELETE l FROM mstPaySalaryLevel l WHERE l.ID = ID;
    END IF;
END //
DELIMITER ;
