DROP PROCEDURE IF EXISTS USP_mstExamTermWeightage;
DELIMITER //
-- Weightage of the terms in an exam group's result (mstExamTermWeightage), chosen by Identity:
--   GridBind  (BranchID, FY, PageNumber[, ClassGroupID]) ten a page: ID, ClassGroup, TermName, Weightage,
--             count (all matching rows)
--   GetData   (ID) ID, BranchID, ClassGroupID, TermID, Weightage
--   Insert    (FY, FYID, ClassGroupID, TermID, Weightage) saves a term's weightage (no row without a group, a term and
--             a weightage, or when that term of the group has one already)
--   Update    (ID, ClassGroupID, TermID, Weightage) changes it (the same rules)
--   Delete    (ID) removes it
CREATE PROCEDURE USP_mstExamTermWeightage(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassGroupID VARCHAR(20),
    IN TermID VARCHAR(20),
    IN Weightage VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;

    IF Identity = 'GridBind' THEN
        SELECT w.ID, g.FullName AS ClassGroup, t.TermName, w.Weightage, COUNT(*) OVER () AS count
        FROM mstExamTermWeightage w
        JOIN mstExamGroup g ON g.ID = w.ClassGroupID
        LEFT JOIN mstExamTerm t ON t.ID = w.TermID
        WHERE w.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID IS NULL OR g.BranchID = BranchID)
          AND (NULLIF(ClassGroupID, '') IS NULL OR w.ClassGroupID = ClassGroupID)
        ORDER BY g.FullName, t.OrderID, t.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT w.ID, g.BranchID, w.ClassGroupID, w.TermID, w.Weightage
        FROM mstExamTermWeightage w
        LEFT JOIN mstExamGroup g ON g.ID = w.ClassGroupID
        WHERE w.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamTermWeightage (FY, FYID, ClassGroupID, TermID, Weightage)
        SELECT FY, NULLIF(FYID, ''), ClassGroupID, TermID, TRIM(Weightage)
        FROM (SELECT 1 AS One) x
        WHERE ClassGroupID > 0 AND TermID > 0 AND TRIM(Weightage) REGEXP '^[0-9]+([.][0-9]+)?$'
          AND NOT EXISTS (SELECT 1 FROM mstExamTermWeightage w
                          WHERE w.FY = FY AND w.ClassGroupID = ClassGroupID AND w.TermID = TermID);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamTermWeightage w
        SET w.ClassGroupID = ClassGroupID, w.TermID = TermID, w.Weightage = TRIM(Weightage)
        WHERE w.ID = ID
          AND ClassGroupID > 0 AND TermID > 0 AND TRIM(Weightage) REGEXP '^[0-9]+([.][0-9]+)?$'
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.ID, o.FY, o.ClassGroupID, o.TermID FROM mstExamTermWeightage o) d
                          WHERE d.ID <> w.ID AND d.FY = w.FY AND d.ClassGroupID = ClassGroupID AND d.TermID = TermID);

    ELSEIF Identity = 'Delete' THEN
        DELETE w FROM mstExamTermWeightage w
        WHERE w.ID = ID;
    END IF;
END //
DELIMITER ;
