DROP PROCEDURE IF EXISTS USP_mstExamABMLNA;
DELIMITER //
-- Marking codes entered instead of marks (mstExamABMLNA), chosen by Identity:
--   GridBind  (PageNumber) ten codes a page: ID, Code, Name, MaxMarksInclude, count (all the rows)
--   GetData   (ID) the code: ID, Code, Name, MaxMarksInclude
--   INSERT    (Code, Name, MaxMarksInclude) adds the code (not without a code and a name, nor a code there already)
--   Update    (ID, Code, Name, MaxMarksInclude) changes it (the same rules)
--   Delete    (ID) removes it
CREATE PROCEDURE USP_mstExamABMLNA(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN Code VARCHAR(20),
    IN Name VARCHAR(200),
    IN MaxMarksInclude VARCHAR(10),
    IN PageNumber INT
)
BEGIN
    DECLARE vSkip INT DEFAULT GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;

    IF Identity = 'GridBind' THEN
        SELECT a.ID, a.Code, a.Name, a.MaxMarksInclude, COUNT(*) OVER () AS count
        FROM mstExamABMLNA a
        ORDER BY a.Code, a.ID
        LIMIT 10 OFFSET vSkip;

    ELSEIF Identity = 'GetData' THEN
        SELECT a.ID, a.Code, a.Name, a.MaxMarksInclude
        FROM mstExamABMLNA a
        WHERE a.ID = ID;

    ELSEIF Identity = 'INSERT' THEN
        INSERT INTO mstExamABMLNA (Code, Name, MaxMarksInclude)
        SELECT UPPER(TRIM(Code)), TRIM(Name), COALESCE(NULLIF(MaxMarksInclude, ''), 'Yes')
        FROM DUAL
        WHERE NULLIF(TRIM(Code), '') IS NOT NULL AND NULLIF(TRIM(Name), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamABMLNA x WHERE x.Code = TRIM(Code));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamABMLNA a
        SET a.Code = UPPER(TRIM(Code)), a.Name = TRIM(Name), a.MaxMarksInclude = COALESCE(NULLIF(MaxMarksInclude, ''), 'Yes')
        WHERE a.ID = ID AND NULLIF(TRIM(Code), '') IS NOT NULL AND NULLIF(TRIM(Name), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.Code FROM mstExamABMLNA x) d
                          WHERE d.Code = TRIM(Code) AND d.ID <> ID);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamABMLNA WHERE mstExamABMLNA.ID = ID;
    END IF;
END //
DELIMITER ;
