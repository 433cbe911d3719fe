DROP PROCEDURE IF EXISTS USP_mstExampublishdate;
DELIMITER //
-- Class-sections whose result of a term is published (mstExamPublishDate), chosen by Identity:
--   Bindterm    the exam terms: ID, termname
--   BindBranch  the branches: ID, ShortCode
--   BindClass   (BranchID, TermID, FY) every class of the branch with every section: ID (its publish row, 0 when
--               not published), ClassID, SectionID, Class, Section, Checked (1 when published)
--   Insert      (FY, BranchID, ClassID, SectionId, TermID) publishes the term's result for the class-section
--   Delete      (TermID, FY, BranchID) takes the branch's class-sections' publish of the term and year away
CREATE PROCEDURE USP_mstExampublishdate(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN TermID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionId VARCHAR(20)
)
BEGIN
    IF Identity = 'Bindterm' THEN
        SELECT t.ID, t.TermName AS termname
        FROM mstExamTerm t
        ORDER BY t.OrderID, t.ID;

    ELSEIF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'BindClass' THEN
        SELECT COALESCE(p.ID, 0) AS ID, c.ID AS ClassID, s.ID AS SectionID, c.Class, s.FullName AS Section,
               CASE WHEN p.ID IS NULL THEN 0 ELSE 1 END AS Checked
        FROM mstClass c
        CROSS JOIN mstMasters s
        LEFT JOIN mstExamPublishDate p ON p.FY = FY AND p.TermID = TermID AND p.ClassID = c.ID AND p.SectionID = s.ID
        WHERE s.TableName = 'Section'
          AND (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
        ORDER BY c.OrderID, c.ID, s.FullName, s.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamPublishDate (FY, BranchID, TermID, ClassID, SectionID)
        VALUES (FY, NULLIF(BranchID, ''), TermID, ClassID, SectionId)
        ON DUPLICATE KEY UPDATE BranchID = VALUES(BranchID);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamPublishDate
        WHERE mstExamPublishDate.FY = FY AND mstExamPublishDate.TermID = TermID
          AND mstExamPublishDate.BranchID <=> NULLIF(BranchID, '');
    END IF;
END //
DELIMITER ;
