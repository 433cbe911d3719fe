DROP PROCEDURE IF EXISTS USP_TTClassWiseDistributionSummary;
DELIMITER //
-- The periods a week distributed to each class (TimeTable_ClassDistribution): a row a class, Class then a column a
-- section (named after it) with the class-section's distributed periods, then Total.
CREATE PROCEDURE USP_TTClassWiseDistributionSummary()
BEGIN
    DECLARE vCols LONGTEXT DEFAULT NULL;

    SELECT GROUP_CONCAT(CONCAT('SUM(IF(d.SectionID = ', s.ID, ', d.Period, 0)) AS ',
                               QUOTE(s.Section)) ORDER BY s.Section, s.ID SEPARATOR ', ')
    INTO vCols
    FROM TTmstSection s;

    SET @ttSql = CONCAT('SELECT c.ClassCode AS Class, ',
                        COALESCE(CONCAT(vCols, ', '), ''),
                        'COALESCE(SUM(d.Period), 0) AS Total ',
                        'FROM TTmstClass c LEFT JOIN TTtblTeacherDistribution d ON d.ClassID = c.ID ',
                        'GROUP BY c.ID, c.ClassCode, c.OrderID ORDER BY c.OrderID, c.ClassCode, c.ID');
    PREPARE ttStmt FROM @ttSql;
    EXECUTE ttStmt;
    DEALLOCATE PREPARE ttStmt;
END //
DELIMITER ;
