DROP PROCEDURE IF EXISTS USP_mstExamAssesment;
DELIMITER //
-- Exam assessments, chosen by Identity:
--   BindExamClassGroup (TableName = 'ExamClassGroup', BranchID, FY) the branch's exam groups of the year: ID, FullName
CREATE PROCEDURE USP_mstExamAssesment(
    IN Identity VARCHAR(50),
    IN TableName VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20)
)
BEGIN
    IF Identity = 'BindExamClassGroup' THEN
        SELECT g.ID, g.FullName
        FROM mstExamGroup g
        WHERE g.TableName = COALESCE(NULLIF(TableName, ''), 'ExamClassGroup') AND g.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID IS NULL OR g.BranchID = BranchID)
        ORDER BY g.FullName, g.ID;
    END IF;
END //
DELIMITER ;
