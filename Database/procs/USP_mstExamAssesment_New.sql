DROP PROCEDURE IF EXISTS USP_mstExamAssesment_New;
DELIMITER //
-- Assessments of an exam group's terms (mstExamAssesment), chosen by Identity (FY is the year text):
--   BindBranch         the branches: ID, ShortCode
--   BindExamClassGroup (TableName = 'ExamClassGroup', BranchID, FY) the branch's exam groups of the year: ID, FullName
--   BindFieldname      (ExamClassGroupID, FY) the assessment field names ('FA1' ... 'FA12', 'SA1', 'SA2') the group
--                      has not used in the year: Fieldname, Examname
--   BindFieldnameEdit  every assessment field name: Fieldname, Examname
--   Insert             (FY, TermID, ExamClassGroupID, AssesmentName, ReportName, Round, RoundPlace,
--                      SubjectPassingPercent, OrderID, BestAvgSum, AddInTerm2, AddInTerm3, AnnualWtg) adds the
--                      assessment unless the group has that field name in the year (then nothing is saved)
--   Update             (ID and the same but TermID) changes the assessment
--   GridBindAssement   (BranchID, FY, ID = exam group or '0' for all, TermID or '0' for all, PageNumber) ten
--                      assessments a page: ID, FullName, TermName, AssesmentName, ReportName, OrderID,
--                      SubjectPassingPercent, Round, AnnualWtg, count (all the rows)
--   GetAssismentData   (ID) the assessment and its group's BranchID
--   Delete             (ID) removes the assessment
--   ExamAssesmentCopy  (FY = year copied from, FY12 = year copied to) copies the assessments into the exam groups
--                      of FY12 with the same branch and name, leaving the field names they have already
--   BindAssesment      (FY, ExamClassGroupID, TermID) the group's assessments of the term: ID, AssesmentName, ReportName
--   GetDataByTerm      the same
--   BindAssesmentedit  the same
CREATE PROCEDURE USP_mstExamAssesment_New(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN TableName VARCHAR(50),
    IN TermID VARCHAR(20),
    IN TermName VARCHAR(100),
    IN ExamClassGroupID VARCHAR(20),
    IN AssesmentName VARCHAR(50),
    IN ReportName VARCHAR(200),
    IN Round VARCHAR(10),
    IN RoundPlace VARCHAR(10),
    IN SubjectPassingPercent VARCHAR(20),
    IN OrderID VARCHAR(20),
    IN BestAvgSum VARCHAR(20),
    IN AddInTerm2 VARCHAR(10),
    IN AddInTerm3 VARCHAR(10),
    IN AnnualWtg VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vSkip INT DEFAULT GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;
    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'BindExamClassGroup' THEN
        CALL USP_mstExamAssesment('BindExamClassGroup', TableName, BranchID, FY, NULL);

    ELSEIF Identity IN ('BindFieldname', 'BindFieldnameEdit') THEN
        SELECT f.Fieldname, f.Fieldname AS Examname
        FROM (SELECT 1 AS N, 'FA1' AS Fieldname UNION ALL SELECT 2, 'FA2' UNION ALL SELECT 3, 'SA1'
              UNION ALL SELECT 4, 'FA3' UNION ALL SELECT 5, 'FA4' UNION ALL SELECT 6, 'SA2'
              UNION ALL SELECT 7, 'FA5' UNION ALL SELECT 8, 'FA6' UNION ALL SELECT 9, 'FA7'
              UNION ALL SELECT 10, 'FA8' UNION ALL SELECT 11, 'FA9' UNION ALL SELECT 12, 'FA10'
              UNION ALL SELECT 13, 'FA11' UNION ALL SELECT 14, 'FA12') f
        WHERE Identity = 'BindFieldnameEdit'
           OR NOT EXISTS (SELECT 1 FROM mstExamAssesment a
                          WHERE a.FY = FY AND a.ExamClassGroupID = ExamClassGroupID AND a.AssesmentName = f.Fieldname)
        ORDER BY f.N;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamAssesment (FY, ExamClassGroupID, TermID, AssesmentName, ReportName, Round, RoundPlace,
                                      SubjectPassingPercent, OrderID, BestAvgSum, AddInTerm2, AddInTerm3, AnnualWtg)
        SELECT FY, ExamClassGroupID, TermID, AssesmentName, ReportName, Round, RoundPlace,
               SubjectPassingPercent, OrderID, BestAvgSum, AddInTerm2, AddInTerm3, AnnualWtg
        FROM DUAL
        WHERE NULLIF(AssesmentName, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamAssesment a
                          WHERE a.FY = FY AND a.ExamClassGroupID = ExamClassGroupID AND a.AssesmentName = AssesmentName);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamAssesment a
        SET a.AssesmentName = AssesmentName, a.ReportName = ReportName, a.Round = Round, a.RoundPlace = RoundPlace,
            a.SubjectPassingPercent = SubjectPassingPercent, a.OrderID = OrderID, a.ExamClassGroupID = ExamClassGroupID,
            a.BestAvgSum = BestAvgSum, a.AddInTerm2 = AddInTerm2, a.AddInTerm3 = AddInTerm3, a.AnnualWtg = AnnualWtg
        WHERE a.ID = ID;

    ELSEIF Identity = 'GridBindAssement' THEN
        SELECT a.ID, g.FullName, t.TermName, a.AssesmentName, a.ReportName, a.OrderID, a.SubjectPassingPercent,
               a.Round, a.AnnualWtg, COUNT(*) OVER () AS count
        FROM mstExamAssesment a
        JOIN mstExamGroup g ON g.ID = a.ExamClassGroupID
        LEFT JOIN mstExamTerm t ON t.ID = a.TermID
        WHERE a.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID IS NULL OR g.BranchID = BranchID)
          AND (NULLIF(ID, '0') IS NULL OR a.ExamClassGroupID = ID)
          AND (NULLIF(TermID, '0') IS NULL OR a.TermID = TermID)
        ORDER BY g.FullName, t.OrderID, a.OrderID, a.ID
        LIMIT 10 OFFSET vSkip;

    ELSEIF Identity = 'GetAssismentData' THEN
        SELECT a.ID, g.BranchID, a.TermID, a.ExamClassGroupID, a.AssesmentName, a.ReportName, a.Round, a.RoundPlace,
               a.SubjectPassingPercent, a.OrderID, a.BestAvgSum, a.AddInTerm2, a.AddInTerm3, a.AnnualWtg
        FROM mstExamAssesment a
        LEFT JOIN mstExamGroup g ON g.ID = a.ExamClassGroupID
        WHERE a.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamAssesment WHERE mstExamAssesment.ID = ID;

    ELSEIF Identity = 'ExamAssesmentCopy' THEN
        INSERT INTO mstExamAssesment (FY, ExamClassGroupID, TermID, AssesmentName, ReportName, Round, RoundPlace,
                                      SubjectPassingPercent, OrderID, BestAvgSum, AddInTerm2, AddInTerm3, AnnualWtg)
        SELECT FY12, gn.ID, a.TermID, a.AssesmentName, a.ReportName, a.Round, a.RoundPlace,
               a.SubjectPassingPercent, a.OrderID, a.BestAvgSum, a.AddInTerm2, a.AddInTerm3, a.AnnualWtg
        FROM mstExamAssesment a
        JOIN mstExamGroup g ON g.ID = a.ExamClassGroupID
        JOIN mstExamGroup gn ON gn.FY = FY12 AND gn.TableName = g.TableName AND gn.FullName = g.FullName
                            AND gn.BranchID <=> g.BranchID
        WHERE a.FY = FY
          AND NOT EXISTS (SELECT 1 FROM mstExamAssesment x
                          WHERE x.FY = FY12 AND x.ExamClassGroupID = gn.ID AND x.AssesmentName = a.AssesmentName);

    ELSEIF Identity IN ('BindAssesment', 'GetDataByTerm', 'BindAssesmentedit') THEN
        SELECT a.ID, a.AssesmentName, a.ReportName
        FROM mstExamAssesment a
        WHERE a.FY = FY AND a.ExamClassGroupID = ExamClassGroupID AND a.TermID = TermID
        ORDER BY a.OrderID, a.ID;
    END IF;
END //
DELIMITER ;
