DROP PROCEDURE IF EXISTS USP_mstExamClassGroup;
DELIMITER //
-- Class-sections of the exam groups (mstExamClassGroup), chosen by Identity (FY is the year text):
--   BindBranch          the branches: ID, ShortCode, FullName
--   BindExamClassGroup  (BranchID, FY) the year's exam groups of the branch: ID, FullName
--   BindClass           (BranchID, ExamGroupID, FY) every class of the branch with every section: ID (its row in
--                       the group, 0 when not in it), ClassID, SectionID, Class, Section, ExamGroup (the group it
--                       is in this year, if any), Checked (1 when in ExamGroupID)
--   Insert              (FY, FYID, BranchID, ExamGroupID, ClassID, SectionId) puts the class-section in the group
--                       unless it is in another exam group of the year or the group does not exist (no row then)
--   Delete              (ExamGroupID, FY) takes every class-section out of the group
--   ExamGroupClassCopy  (FY = year copied from, FY12 = year copied to) copies the class-sections into the
--                       exam groups of FY12 with the same branch and name, leaving those already placed
CREATE PROCEDURE USP_mstExamClassGroup(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ExamGroupID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionId VARCHAR(20),
    IN FY12 VARCHAR(20)
)
BEGIN
    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode, b.FullName
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'BindExamClassGroup' THEN
        SELECT g.ID, g.FullName
        FROM mstExamGroup g
        WHERE g.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID = BranchID)
        ORDER BY g.FullName, g.ID;

    ELSEIF Identity = 'BindClass' THEN
        SELECT COALESCE(CASE WHEN cg.ExamGroupID = ExamGroupID THEN cg.ID END, 0) AS ID,
               c.ID AS ClassID, s.ID AS SectionID, c.Class, s.FullName AS Section,
               g.FullName AS ExamGroup,
               CASE WHEN cg.ExamGroupID = ExamGroupID THEN 1 ELSE 0 END AS Checked
        FROM mstClass c
        CROSS JOIN mstMasters s
        LEFT JOIN mstExamClassGroup cg ON cg.FY = FY AND cg.ClassID = c.ID AND cg.SectionID = s.ID
        LEFT JOIN mstExamGroup g ON g.ID = cg.ExamGroupID
        WHERE s.TableName = 'Section'
          AND (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
        ORDER BY c.OrderID, c.ID, s.FullName, s.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamClassGroup (FY, FYID, BranchID, ExamGroupID, ClassID, SectionID)
        SELECT FY, NULLIF(FYID, ''), NULLIF(BranchID, ''), ExamGroupID, ClassID, SectionId
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM mstExamGroup g WHERE g.ID = ExamGroupID)
          AND NOT EXISTS (SELECT 1 FROM mstExamClassGroup x
                          WHERE x.FY = FY AND x.ClassID = ClassID AND x.SectionID = SectionId);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamClassGroup
        WHERE mstExamClassGroup.FY = FY AND mstExamClassGroup.ExamGroupID = ExamGroupID;

    ELSEIF Identity = 'ExamGroupClassCopy' THEN
        INSERT INTO mstExamClassGroup (FY, FYID, BranchID, ExamGroupID, ClassID, SectionID)
        SELECT FY12, (SELECT f.ID FROM mstFinancialYear f WHERE f.FY = FY12), p.BranchID, ng.ID, p.ClassID, p.SectionID
        FROM mstExamClassGroup p
        JOIN mstExamGroup og ON og.ID = p.ExamGroupID
        JOIN mstExamGroup ng ON ng.FY = FY12 AND ng.FullName = og.FullName AND ng.BranchID <=> og.BranchID
                            AND ng.TableName = og.TableName
        WHERE p.FY = FY
          AND NOT EXISTS (SELECT 1 FROM mstExamClassGroup x
                          WHERE x.FY = FY12 AND x.ClassID = p.ClassID AND x.SectionID = p.SectionID);
    END IF;
END //
DELIMITER ;
