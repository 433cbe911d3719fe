DROP PROCEDURE IF EXISTS USP_mstExamPlan_New;
DELIMITER //
-- Exam plan of an exam group's unit (mstExamPlan), chosen by Identity (FY is the year text, FYID its ID):
--   BindExamClassGroup (BranchID, FY) the branch's exam groups of the year: ID, FullName
--   BindSubByUnit      (FY, ExamClassGroupID, UnitID) the unit's planned subjects: ID, SubjectID, SubjectName,
--                      EnterMode, AddInTotal, CTheoryMaxMarks, WTheoryPercent, CPracticalMaxMarks, WPracticalPercent,
--                      TFinalWeightage, PFinalWeightage, count (all the rows)
--   CopySubject        (FY, ExamClassGroupID) the group's units that have a plan: ID, UnitName
--   Insert             (FY, FYID, ExamClassGroupID, UnitID) plans every subject of the group not yet in the unit
--                      (marks 'M', added in total 'Y', no marks yet)
--   Update             (ID, FYID, EnterMode, AddInTotal, CTheoryMaxMarks, WTheoryPercent, CPracticalMaxMarks,
--                      WPracticalPercent, TFinalWeightage, PFinalWeightage) changes a planned subject
--   Delete             (ID, UnitID) removes a planned subject
--   CopyToUnit         (FY, FYID, ExamClassGroupID, UnitID, CopyUnitID) copies CopyUnitID's plan into UnitID, leaving
--                      the subjects it has already
--   ExamPlanCopy       (FY = year copied from, FY12 = year copied to) copies the plans into the exam groups and units
--                      of FY12 with the same branch and names, leaving those planned already
--   CheckMarksEntry    (FY, BranchID, ExamClassGroupID, UnitID) Count: the marks entered in the unit
--   CheckMarksEntryAssesment (FY, ID = an assessment) Count: the marks entered in the assessment's units
CREATE PROCEDURE USP_mstExamPlan_New(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ExamClassGroupID VARCHAR(20),
    IN UnitID VARCHAR(20),
    IN CopyUnitID VARCHAR(20),
    IN EnterMode VARCHAR(5),
    IN AddInTotal VARCHAR(10),
    IN CTheoryMaxMarks VARCHAR(20),
    IN WTheoryPercent VARCHAR(20),
    IN CPracticalMaxMarks VARCHAR(20),
    IN WPracticalPercent VARCHAR(20),
    IN TFinalWeightage VARCHAR(20),
    IN PFinalWeightage VARCHAR(20)
)
BEGIN
    IF Identity = 'BindExamClassGroup' THEN
        CALL USP_mstExamAssesment('BindExamClassGroup', 'ExamClassGroup', BranchID, FY, NULL);

    ELSEIF Identity = 'BindSubByUnit' THEN
        SELECT p.ID, p.SubjectID, s.SubjectName, p.EnterMode, p.AddInTotal, p.CTheoryMaxMarks, p.WTheoryPercent,
               p.CPracticalMaxMarks, p.WPracticalPercent, p.TFinalWeightage, p.PFinalWeightage,
               COUNT(*) OVER () AS count
        FROM mstExamPlan p
        JOIN mstExamSubject s ON s.ID = p.SubjectID
        LEFT JOIN mstExamClassSubject cs ON cs.FY = p.FY AND cs.ExamClassGroupID = p.ExamClassGroupID
                                        AND cs.SubjectID = p.SubjectID
        WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID
        ORDER BY cs.ReportCardOrderID, s.OrderID, s.SubjectName;

    ELSEIF Identity = 'CopySubject' THEN
        SELECT u.ID, u.UnitName
        FROM mstExamUnit u
        WHERE u.FY = FY AND u.ExamClassGroupID = ExamClassGroupID
          AND EXISTS (SELECT 1 FROM mstExamPlan p WHERE p.UnitID = u.ID AND p.FY = u.FY)
        ORDER BY u.OrderID, u.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamPlan (FY, FYID, ExamClassGroupID, UnitID, SubjectID, EnterMode, AddInTotal)
        SELECT FY, NULLIF(FYID, ''), ExamClassGroupID, UnitID, cs.SubjectID, 'M', 'Y'
        FROM mstExamClassSubject cs
        WHERE cs.FY = FY AND cs.ExamClassGroupID = ExamClassGroupID AND UnitID > 0
          AND NOT EXISTS (SELECT 1 FROM mstExamPlan p
                          WHERE p.FY = FY AND p.ExamClassGroupID = ExamClassGroupID AND p.UnitID = UnitID
                            AND p.SubjectID = cs.SubjectID);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamPlan p
        SET p.EnterMode = COALESCE(NULLIF(UPPER(TRIM(EnterMode)), ''), 'M'),
            p.AddInTotal = NULLIF(UPPER(TRIM(AddInTotal)), ''),
            p.CTheoryMaxMarks = COALESCE(NULLIF(TRIM(CTheoryMaxMarks), ''), 0),
            p.WTheoryPercent = COALESCE(NULLIF(TRIM(WTheoryPercent), ''), 0),
            p.CPracticalMaxMarks = COALESCE(NULLIF(TRIM(CPracticalMaxMarks), ''), 0),
            p.WPracticalPercent = COALESCE(NULLIF(TRIM(WPracticalPercent), ''), 0),
            p.TFinalWeightage = NULLIF(TRIM(TFinalWeightage), ''),
            p.PFinalWeightage = NULLIF(TRIM(PFinalWeightage), '')
        WHERE p.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE p FROM mstExamPlan p
        WHERE p.ID = ID AND p.UnitID = UnitID;

    ELSEIF Identity = 'CopyToUnit' THEN
        INSERT INTO mstExamPlan (FY, FYID, ExamClassGroupID, UnitID, SubjectID, EnterMode, CTheoryMaxMarks,
                                 CPracticalMaxMarks, WTheoryPercent, WPracticalPercent, TFinalWeightage,
                                 PFinalWeightage, AddInTotal)
        SELECT c.FY, NULLIF(FYID, ''), c.ExamClassGroupID, UnitID, c.SubjectID, c.EnterMode, c.CTheoryMaxMarks,
               c.CPracticalMaxMarks, c.WTheoryPercent, c.WPracticalPercent, c.TFinalWeightage,
               c.PFinalWeightage, c.AddInTotal
        FROM mstExamPlan c
        WHERE c.FY = FY AND c.ExamClassGroupID = ExamClassGroupID AND c.UnitID = CopyUnitID
          AND UnitID > 0 AND UnitID <> CopyUnitID
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.FY, o.ExamClassGroupID, o.UnitID, o.SubjectID FROM mstExamPlan o) d
                          WHERE d.FY = FY AND d.ExamClassGroupID = ExamClassGroupID AND d.UnitID = UnitID
                            AND d.SubjectID = c.SubjectID);

    ELSEIF Identity = 'ExamPlanCopy' THEN
        INSERT INTO mstExamPlan (FY, FYID, ExamClassGroupID, UnitID, SubjectID, EnterMode, CTheoryMaxMarks,
                                 CPracticalMaxMarks, WTheoryPercent, WPracticalPercent, TFinalWeightage,
                                 PFinalWeightage, AddInTotal)
        SELECT FY12, (SELECT f.ID FROM mstFinancialYear f WHERE f.FY = FY12), ng.ID, nu.ID, p.SubjectID, p.EnterMode,
               p.CTheoryMaxMarks, p.CPracticalMaxMarks, p.WTheoryPercent, p.WPracticalPercent, p.TFinalWeightage,
               p.PFinalWeightage, p.AddInTotal
        FROM mstExamPlan p
        JOIN mstExamGroup og ON og.ID = p.ExamClassGroupID
        JOIN mstExamGroup ng ON ng.TableName = og.TableName AND ng.FY = FY12 AND ng.FullName = og.FullName
                            AND ng.BranchID <=> og.BranchID
        JOIN mstExamUnit ou ON ou.ID = p.UnitID
        JOIN mstExamUnit nu ON nu.FY = FY12 AND nu.ExamClassGroupID = ng.ID AND nu.UnitName = ou.UnitName
        WHERE p.FY = FY
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.FY, o.ExamClassGroupID, o.UnitID, o.SubjectID FROM mstExamPlan o) d
                          WHERE d.FY = FY12 AND d.ExamClassGroupID = ng.ID AND d.UnitID = nu.ID
                            AND d.SubjectID = p.SubjectID);

    ELSEIF Identity = 'CheckMarksEntry' THEN
        SELECT COUNT(*) AS Count
        FROM tblExamMarksEntry m
        WHERE m.FY = FY AND m.UnitID = UnitID
          AND (TRIM(COALESCE(m.TMarks, '')) <> '' OR TRIM(COALESCE(m.PMarks, '')) <> '');

    ELSEIF Identity = 'CheckMarksEntryAssesment' THEN
        SELECT COUNT(*) AS Count
        FROM tblExamMarksEntry m
        JOIN mstExamUnit u ON u.ID = m.UnitID
        WHERE m.FY = FY AND u.AssesmentID = ID
          AND (TRIM(COALESCE(m.TMarks, '')) <> '' OR TRIM(COALESCE(m.PMarks, '')) <> '');
    END IF;
END //
DELIMITER ;
