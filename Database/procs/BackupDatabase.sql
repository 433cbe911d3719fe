DROP PROCEDURE IF EXISTS BackupDatabase;
DELIMITER //
-- Backs the database up (Control/BackUp.aspx) into the folder Location on the database server, as
-- "mysqldump --tab" does: one tab-separated file of rows per table, <Location>dbo_<yyyyMMddHHmmss>_<table>.txt
-- (LOAD DATA INFILE reads one back into the table of Database/tables). A folder the server cannot write to (or
-- one that does not exist) raises the server's error and nothing more is written.
CREATE PROCEDURE BackupDatabase(
    IN Location VARCHAR(500)
)
BEGIN
    DECLARE vDone INT DEFAULT 0;
    DECLARE vTable VARCHAR(200);
    DECLARE vFolder VARCHAR(500);
    DECLARE vStamp VARCHAR(20) DEFAULT DATE_FORMAT(NOW(), '%Y%m%d%H%i%s');
    DECLARE cTables CURSOR FOR
        SELECT t.TABLE_NAME FROM information_schema.TABLES t
        WHERE t.TABLE_SCHEMA = DATABASE() AND t.TABLE_TYPE = 'BASE TABLE'
        ORDER BY t.TABLE_NAME;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;

    SET vFolder = REPLACE(TRIM(Location), '\\', '/');
    IF vFolder <> '' AND RIGHT(vFolder, 1) <> '/' THEN
        SET vFolder = CONCAT(vFolder, '/');
    END IF;

    OPEN cTables;
    read_loop: LOOP
        FETCH cTables INTO vTable;
        IF vDone = 1 THEN
            LEAVE read_loop;
        END IF;
        SET @BackupSql = CONCAT('SELECT * FROM `', vTable, '` INTO OUTFILE ',
                                QUOTE(CONCAT(vFolder, 'dbo_', vStamp, '_', vTable, '.txt')));
        PREPARE stmt FROM @BackupSql;
        EXECUTE stmt;
        DEALLOCATE PREPARE stmt;
    END LOOP;
    CLOSE cTables;
END //
DELIMITER ;
