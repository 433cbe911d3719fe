DROP PROCEDURE IF EXISTS USP_mstExamGrade;
DELIMITER //
-- Grade bands of an exam group or of a grading scale (PELDERIX_mstExamGrade), chosen by Identity
-- (TableName 'ExamClassGroup': ExamClassGroupID is an exam group of mstExamGroup; 'GradingScale': a grading scale
-- of mstMasters):
--   BindBranch         the branches: ID, ShortCode
--   BindExamClassGroup (TableName, BranchID, FY) the branch's exam groups of the year, or the grading scales: ID, FullName
--   CopyClassGroup     (BranchID, FY) the exam groups bands can be copied to: ID, FullName
--   Performance        the exam performances (mstMasters 'ExamPerformance'): ID, fullname
--   GridBindGrade      (TableName, BranchID, FY, ExamClassGroupID (0 for all), PageNumber) ten a page: ID, GroupName,
--                      Grade, FromPer, ToPer, GradePoints, Performance, PassFail, ExamFinalRemarks, count (all rows)
--   GetData            (ID) ID, BranchId, ExamClassGroupID, Grade, FromPer, ToPer, GradePoints, PerformanceID, PassFail,
--                      ExamFinalRemarks
--   Insert             (FY, BranchId, ExamClassGroupID, Grade, GradePoints, FromPer, ToPer, PerformanceID, PassFail,
--                      ExamFinalRemarks) adds a band (no row without a group and a grade, or when the group has
--                      that grade already)
--   Update             (ID and the same) changes it
--   Delete             (ID) removes it
--   Copy               (FY, ExamClassGroupID, CExamClassGroupID) copies the group's bands to CExamClassGroupID,
--                      leaving the grades it has already
--   GradeCopy          (FY = year copied from, FY12 = year copied to) copies the bands into the exam groups of FY12
--                      with the same branch and name, leaving the grades they have already
CREATE PROCEDURE USP_mstExamGrade(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN TableName VARCHAR(50),
    IN ExamClassGroupID VARCHAR(20),
    IN CExamClassGroupID VARCHAR(20),
    IN Grade VARCHAR(50),
    IN GradePoints VARCHAR(20),
    IN FromPer VARCHAR(20),
    IN ToPer VARCHAR(20),
    IN PerformanceID VARCHAR(20),
    IN PassFail VARCHAR(20),
    IN ExamFinalRemarks VARCHAR(500),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;

    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'BindExamClassGroup' THEN
        IF TableName = 'GradingScale' THEN
            SELECT m.ID, m.FullName
            FROM mstMasters m
            WHERE m.TableName = 'GradingScale'
            ORDER BY m.FullName, m.ID;
        ELSE
            CALL USP_mstExamAssesment('BindExamClassGroup', 'ExamClassGroup', BranchID, FY, NULL);
        END IF;

    ELSEIF Identity = 'CopyClassGroup' THEN
        CALL USP_mstExamAssesment('BindExamClassGroup', 'ExamClassGroup', BranchID, FY, NULL);

    ELSEIF Identity = 'Performance' THEN
        SELECT m.ID, m.FullName AS fullname
        FROM mstMasters m
        WHERE m.TableName = 'ExamPerformance'
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'GridBindGrade' THEN
        SELECT t.ID, COALESCE(g.FullName, m.FullName) AS GroupName, t.Grade, t.FromPer, t.ToPer, t.GradePoints,
               p.FullName AS Performance, t.PassFail, t.ExamFinalRemarks, COUNT(*) OVER () AS count
        FROM PELDERIX_mstExamGrade t
        LEFT JOIN mstExamGroup g ON TableName <> 'GradingScale' AND g.ID = t.ExamClassGroupID
        LEFT JOIN mstMasters m ON TableName = 'GradingScale' AND m.ID = t.ExamClassGroupID AND m.TableName = 'GradingScale'
        LEFT JOIN mstMasters p ON p.ID = t.PerformanceID
        WHERE t.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR t.BranchId = BranchID)
          AND COALESCE(g.ID, m.ID) IS NOT NULL
          AND (COALESCE(NULLIF(ExamClassGroupID, ''), '0') = '0' OR t.ExamClassGroupID = ExamClassGroupID)
        ORDER BY GroupName, t.FromPer DESC, t.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT t.ID, t.BranchId, t.ExamClassGroupID, t.Grade, t.FromPer, t.ToPer, t.GradePoints, t.PerformanceID,
               t.PassFail, t.ExamFinalRemarks
        FROM PELDERIX_mstExamGrade t
        WHERE t.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO PELDERIX_mstExamGrade (FY, ExamClassGroupID, Grade, FromPer, ToPer, GradePoints, BranchId,
                                           PerformanceID, PassFail, ExamFinalRemarks)
        SELECT FY, ExamClassGroupID, TRIM(Grade), FromPer, ToPer, COALESCE(NULLIF(GradePoints, ''), 0), BranchID,
               NULLIF(NULLIF(PerformanceID, ''), '0'), NULLIF(NULLIF(PassFail, ''), '0'), ExamFinalRemarks
        FROM (SELECT 1 AS One) x
        WHERE ExamClassGroupID > 0 AND COALESCE(TRIM(Grade), '') <> ''
          AND NOT EXISTS (SELECT 1 FROM PELDERIX_mstExamGrade t
                          WHERE t.FY = FY AND t.ExamClassGroupID = ExamClassGroupID AND t.Grade = TRIM(Grade));

    ELSEIF Identity = 'Update' THEN
        UPDATE PELDERIX_mstExamGrade t
        SET t.BranchId = BranchID, t.ExamClassGroupID = ExamClassGroupID, t.Grade = TRIM(Grade),
            t.FromPer = FromPer, t.ToPer = ToPer, t.GradePoints = COALESCE(NULLIF(GradePoints, ''), 0),
            t.PerformanceID = NULLIF(NULLIF(PerformanceID, ''), '0'), t.PassFail = NULLIF(NULLIF(PassFail, ''), '0'),
            t.ExamFinalRemarks = ExamFinalRemarks
        WHERE t.ID = ID AND ExamClassGroupID > 0 AND COALESCE(TRIM(Grade), '') <> '';

    ELSEIF Identity = 'Delete' THEN
        DELETE t FROM PELDERIX_mstExamGrade t
        WHERE t.ID = ID;

    ELSEIF Identity = 'Copy' THEN
        INSERT INTO PELDERIX_mstExamGrade (FY, ExamClassGroupID, Grade, FromPer, ToPer, GradePoints, BranchId,
                                           PerformanceID, PassFail, ExamFinalRemarks)
        SELECT t.FY, CExamClassGroupID, t.Grade, t.FromPer, t.ToPer, t.GradePoints, t.BranchId,
               t.PerformanceID, t.PassFail, t.ExamFinalRemarks
        FROM PELDERIX_mstExamGrade t
        WHERE t.FY = FY AND t.ExamClassGroupID = ExamClassGroupID
          AND CExamClassGroupID > 0 AND CExamClassGroupID <> ExamClassGroupID
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.FY, o.ExamClassGroupID, o.Grade FROM PELDERIX_mstExamGrade o) d
                          WHERE d.FY = FY AND d.ExamClassGroupID = CExamClassGroupID AND d.Grade = t.Grade);

    ELSEIF Identity = 'GradeCopy' THEN
        INSERT INTO PELDERIX_mstExamGrade (FY, ExamClassGroupID, Grade, FromPer, ToPer, GradePoints, BranchId,
                                           PerformanceID, PassFail, ExamFinalRemarks)
        SELECT FY12, ng.ID, t.Grade, t.FromPer, t.ToPer, t.GradePoints, t.BranchId,
               t.PerformanceID, t.PassFail, t.ExamFinalRemarks
        FROM PELDERIX_mstExamGrade t
        JOIN mstExamGroup og ON og.ID = t.ExamClassGroupID
        JOIN mstExamGroup ng ON ng.TableName = og.TableName AND ng.FY = FY12 AND ng.FullName = og.FullName
                            AND ng.BranchID <=> og.BranchID
        WHERE t.FY = FY
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.FY, o.ExamClassGroupID, o.Grade FROM PELDERIX_mstExamGrade o) d
                          WHERE d.FY = FY12 AND d.ExamClassGroupID = ng.ID AND d.Grade = t.Grade);
    END IF;
END //
DELIMITER ;
