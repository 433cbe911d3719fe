DROP PROCEDURE IF EXISTS USP_mstExamTermResultPublish;
DELIMITER //
-- Result publish dates of the terms (mstExamTermResultPublish), chosen by Identity (dates are dd/mm/yyyy text):
--   BindBranch     the branches: ID, shortCode
--   Bindclass      (BranchID) the branch's classes: ID, clASS
--   Bindterm       the exam terms: ID, Termname
--   BindResultDate (BranchID, classID (0 for every class), FY, PageNumber) ten a page: ID, Branch, Class, TermName,
--                  ResultPublishDate, count (all matching rows)
--   GetData        (ID) ID, branchid, classid, TermName, ResultpublishDate
--   insert         (BranchID, classID, TermName, FY, ResultPublishDate) saves the date of the class's term (no row
--                  without a class, a term or a valid date, or when that term of the class has one already)
--   Update         (ID, classID, TermName, ResultPublishDate) changes it (the same rules)
--   Delete         (ID) removes it
CREATE PROCEDURE USP_mstExamTermResultPublish(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN classID VARCHAR(20),
    IN TermName VARCHAR(100),
    IN ResultPublishDate VARCHAR(30),
    IN PageNumber INT
)
BEGIN
    DECLARE vDate DATE DEFAULT NULL;
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;
    IF DAYNAME(STR_TO_DATE(ResultPublishDate, '%d/%m/%Y')) IS NOT NULL THEN
        SET vDate = STR_TO_DATE(ResultPublishDate, '%d/%m/%Y');
    END IF;

    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode AS shortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'Bindclass' THEN
        SELECT c.ID, c.Class AS clASS
        FROM mstClass c
        WHERE NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'Bindterm' THEN
        SELECT t.ID, t.TermName AS Termname
        FROM mstExamTerm t
        ORDER BY t.OrderID, t.ID;

    ELSEIF Identity = 'BindResultDate' THEN
        SELECT r.ID, b.ShortCode AS Branch, c.Class, r.TermName,
               DATE_FORMAT(r.ResultPublishDate, '%d/%m/%Y') AS ResultPublishDate,
               COUNT(*) OVER () AS count
        FROM mstExamTermResultPublish r
        LEFT JOIN mstBranch b ON b.ID = r.BranchID
        LEFT JOIN mstClass c ON c.ID = r.ClassID
        WHERE r.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR r.BranchID = BranchID)
          AND (COALESCE(NULLIF(classID, ''), '0') = '0' OR r.ClassID = classID)
        ORDER BY c.OrderID, c.Class, r.TermName, r.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT r.ID, r.BranchID AS branchid, r.ClassID AS classid, r.TermName,
               DATE_FORMAT(r.ResultPublishDate, '%d/%m/%Y') AS ResultpublishDate
        FROM mstExamTermResultPublish r
        WHERE r.ID = ID;

    ELSEIF Identity = 'insert' THEN
        INSERT INTO mstExamTermResultPublish (FY, BranchID, ClassID, TermName, ResultPublishDate)
        SELECT FY, NULLIF(BranchID, ''), classID, TermName, vDate
        FROM (SELECT 1 AS One) x
        WHERE classID > 0 AND TermName <> 'Select' AND vDate IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamTermResultPublish r
                          WHERE r.FY = FY AND r.ClassID = classID AND r.TermName = TermName);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamTermResultPublish r
        SET r.ClassID = classID, r.TermName = TermName, r.ResultPublishDate = vDate
        WHERE r.ID = ID
          AND classID > 0 AND TermName <> 'Select' AND vDate IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.ID, o.FY, o.ClassID, o.TermName FROM mstExamTermResultPublish o) d
                          WHERE d.ID <> r.ID AND d.FY = r.FY AND d.ClassID = classID AND d.TermName = TermName);

    ELSEIF Identity = 'Delete' THEN
        DELETE r FROM mstExamTermResultPublish r
        WHERE r.ID = ID;
    END IF;
END //
DELIMITER ;
