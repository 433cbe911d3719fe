DROP PROCEDURE IF EXISTS USP_mstExamAttGrade;
DELIMITER //
-- Attendance grades (mstExamAttGrade), chosen by Identity (FY is the year text, e.g. '2025-2026'):
--   GridBindGrade (FY, PageNumber) ten grades a page: ID, Grade, FromPer, ToPer, count (all the rows)
--   GetData       (ID) Grade, FromPer, ToPer
--   Insert        (FY, Grade, FromPer, ToPer) adds the grade unless the year has it (then nothing is saved)
--   Update        (ID, FY, Grade, FromPer, ToPer) changes the grade
--   Delete        (ID, FY) removes the grade
--   Copy          (FY) copies the previous year's grades into FY, leaving those it has
--   GradeCopy     (FY = year copied from, FY12 = year copied to) copies the grades, leaving those FY12 has
--   Performance   the performance levels (mstMasters 'Performance'): ID, fullname
CREATE PROCEDURE USP_mstExamAttGrade(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN Grade VARCHAR(50),
    IN FromPer VARCHAR(20),
    IN ToPer VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vSkip INT DEFAULT GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;
    IF Identity = 'GridBindGrade' THEN
        SELECT g.ID, g.Grade, g.FromPer, g.ToPer, COUNT(*) OVER () AS count
        FROM mstExamAttGrade g
        WHERE g.FY = FY
        ORDER BY g.FromPer DESC, g.ID
        LIMIT 10 OFFSET vSkip;

    ELSEIF Identity = 'GetData' THEN
        SELECT g.Grade, g.FromPer, g.ToPer
        FROM mstExamAttGrade g
        WHERE g.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamAttGrade (FY, Grade, FromPer, ToPer)
        SELECT FY, TRIM(Grade), FromPer, ToPer
        FROM DUAL
        WHERE NULLIF(TRIM(Grade), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamAttGrade g WHERE g.FY = FY AND g.Grade = TRIM(Grade));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamAttGrade g
        SET g.Grade = TRIM(Grade), g.FromPer = FromPer, g.ToPer = ToPer
        WHERE g.ID = ID AND g.FY = FY;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamAttGrade WHERE mstExamAttGrade.ID = ID AND mstExamAttGrade.FY = FY;

    ELSEIF Identity IN ('Copy', 'GradeCopy') THEN
        BEGIN
            DECLARE vFrom VARCHAR(20) DEFAULT FY;
            DECLARE vTo VARCHAR(20) DEFAULT FY12;
            IF Identity = 'Copy' THEN
                SET vTo = FY;
                SET vFrom = CONCAT(CAST(SUBSTRING_INDEX(FY, '-', 1) AS INT) - 1, '-',
                                   CAST(SUBSTRING_INDEX(FY, '-', -1) AS INT) - 1);
            END IF;
            INSERT INTO mstExamAttGrade (FY, Grade, FromPer, ToPer)
            SELECT vTo, g.Grade, g.FromPer, g.ToPer
            FROM mstExamAttGrade g
            WHERE g.FY = vFrom
              AND NOT EXISTS (SELECT 1 FROM mstExamAttGrade x WHERE x.FY = vTo AND x.Grade = g.Grade);
        END;

    ELSEIF Identity = 'Performance' THEN
        SELECT m.ID, m.FullName AS fullname
        FROM mstMasters m
        WHERE m.TableName = 'Performance'
        ORDER BY m.FullName, m.ID;
    END IF;
END //
DELIMITER ;
