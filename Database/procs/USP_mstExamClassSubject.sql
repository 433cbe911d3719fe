DROP PROCEDURE IF EXISTS USP_mstExamClassSubject;
DELIMITER //
-- Subjects of an exam group (mstExamClassSubject), chosen by Identity (FY is the year text, FYID its ID):
--   BindExamClassGroup     (BranchID, FY) the branch's exam groups of the year: ID, FullName
--   BindByExamClassGroupID (FY, ExamClassGroupID) the group's subjects: ID, SubjectID, SubjectName, Optional ('Y'/'N'),
--                          LangSub ('Y'/'N'), ReportCardOrderID, GradeScaleID (0 for none), count (all the rows)
--   InsertSubjects         (FY, FYID, ExamClassGroupID, SubjectID, Optional, LangSub, ReportCardOrderID) adds the subject
--                          to the group (no row when it is in it already)
--   Update                 (FYID, ExamClassGroupID, SubjectID, Optional 'Y'/'N', LangSub 1/0, ReportCardOrderID,
--                          GradeScaleID, 0 for none) changes the group's subject
--   Delete                 (FY, ExamClassGroupID, SubjectID) takes the subject out of the group
--   ExamClassSubjectCopy   (FY = year copied from, FY12 = year copied to) copies the subjects into the exam groups of
--                          FY12 with the same branch and name, leaving those already there
CREATE PROCEDURE USP_mstExamClassSubject(
    IN Identity VARCHAR(50),
    IN TableName VARCHAR(50),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ExamClassGroupID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN Optional VARCHAR(10),
    IN LangSub VARCHAR(10),
    IN ReportCardOrderID VARCHAR(20),
    IN GradeScaleID VARCHAR(20)
)
BEGIN
    IF Identity = 'BindExamClassGroup' THEN
        CALL USP_mstExamAssesment('BindExamClassGroup', 'ExamClassGroup', BranchID, FY, NULL);

    ELSEIF Identity = 'BindByExamClassGroupID' THEN
        SELECT cs.ID, cs.SubjectID, s.SubjectName,
               CASE WHEN cs.Optional THEN 'Y' ELSE 'N' END AS Optional,
               CASE WHEN cs.LangSub THEN 'Y' ELSE 'N' END AS LangSub,
               cs.ReportCardOrderID, COALESCE(cs.GradeScaleID, 0) AS GradeScaleID,
               COUNT(*) OVER () AS count
        FROM mstExamClassSubject cs
        JOIN mstExamSubject s ON s.ID = cs.SubjectID
        WHERE cs.FY = FY AND cs.ExamClassGroupID = ExamClassGroupID
        ORDER BY cs.ReportCardOrderID, s.OrderID, s.SubjectName;

    ELSEIF Identity = 'InsertSubjects' THEN
        INSERT INTO mstExamClassSubject (FY, FYID, ExamClassGroupID, SubjectID, Optional, LangSub, ReportCardOrderID)
        SELECT FY, NULLIF(FYID, ''), ExamClassGroupID, SubjectID, UPPER(Optional) = 'Y', LangSub = '1',
               NULLIF(ReportCardOrderID, '')
        FROM (SELECT 1 AS One) x
        WHERE ExamClassGroupID > 0
          AND NOT EXISTS (SELECT 1 FROM mstExamClassSubject cs
                          WHERE cs.FY = FY AND cs.ExamClassGroupID = ExamClassGroupID AND cs.SubjectID = SubjectID);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamClassSubject cs
        SET cs.Optional = UPPER(TRIM(Optional)) = 'Y',
            cs.LangSub = LangSub = '1',
            cs.ReportCardOrderID = NULLIF(TRIM(ReportCardOrderID), ''),
            cs.GradeScaleID = NULLIF(NULLIF(GradeScaleID, ''), '0')
        WHERE cs.FYID = FYID AND cs.ExamClassGroupID = ExamClassGroupID AND cs.SubjectID = SubjectID;

    ELSEIF Identity = 'Delete' THEN
        DELETE cs FROM mstExamClassSubject cs
        WHERE cs.FY = FY AND cs.ExamClassGroupID = ExamClassGroupID AND cs.SubjectID = SubjectID;

    ELSEIF Identity = 'ExamClassSubjectCopy' THEN
        INSERT INTO mstExamClassSubject (FY, FYID, ExamClassGroupID, SubjectID, Optional, LangSub, ReportCardOrderID, GradeScaleID)
        SELECT FY12, (SELECT f.ID FROM mstFinancialYear f WHERE f.FY = FY12), ng.ID, cs.SubjectID, cs.Optional, cs.LangSub,
               cs.ReportCardOrderID, cs.GradeScaleID
        FROM mstExamClassSubject cs
        JOIN mstExamGroup og ON og.ID = cs.ExamClassGroupID
        JOIN mstExamGroup ng ON ng.TableName = og.TableName AND ng.FY = FY12 AND ng.FullName = og.FullName
                            AND ng.BranchID <=> og.BranchID
        WHERE cs.FY = FY
          AND NOT EXISTS (SELECT 1 FROM mstExamClassSubject n
                          WHERE n.FY = FY12 AND n.ExamClassGroupID = ng.ID AND n.SubjectID = cs.SubjectID);
    END IF;
END //
DELIMITER ;
