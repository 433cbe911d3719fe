DROP PROCEDURE IF EXISTS USP_mstExamUnit_New;
DELIMITER //
-- Exam units of the exam groups (mstExamUnit), chosen by Identity:
--   BindUnitEP  (ExamClassGroupID, FY) the group's units of the year: ID, UnitName
--   BindExamClassGroup  (TableName = 'ExamClassGroup', FY, BranchID) the branch's exam groups of the year: ID, FullName
--   CopyExamClassGroup  (FY, BranchID) the same, the groups units can be copied to
--   GridBind            (BranchID, FY, ExamGroupID or '0' for all, TermID or '0' for all, SearchItem = part of the
--                       name, PageNumber) ten units a page: ID, ExamGroup, TermName, AssesmentName, UnitName,
--                       AddInTotal, Round, RoundPlace, Orderid, PublishDate (dd/mm/yyyy), count (all the rows)
--   GetData             (ID) the unit: ID, BranchID, ExamClassGroupID, TermID, AssesmentID (0 for none), UnitName,
--                       AddInTotal, Round, Orderid, RoundPlace, Feepaiduptomonth (0 for none), PublishDate
--   INSERT              (FY, ExamClassGroupID, TermID, AssesmentID, UnitName, AddInTotal, Round, Orderid, RoundPlace,
--                       feepaiduptomonth, PublishDate dd/mm/yyyy) adds a unit to the group (not without a group, a
--                       term and a name, nor a name the group has in the year)
--   Update              (ID and the same) changes it (the same rules)
--   Delete              (ID) removes it
--   Bindassesmentname   (AssesmentID) the assessment's ReportName
--   CopyToClassGroup    (FY, ExamClassGroupID, CExamClassGroupID) copies the group's units into CExamClassGroupID,
--                       leaving the names it has already
--   ExamUnitCopy        (FY = year copied from, FY12 = year copied to) copies the units into the exam groups of FY12
--                       with the same branch and name, leaving the names they have already
CREATE PROCEDURE USP_mstExamUnit_New(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN FY12 VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN TableName VARCHAR(100),
    IN ExamClassGroupID VARCHAR(20),
    IN CExamClassGroupID VARCHAR(20),
    IN ExamGroupID VARCHAR(20),
    IN TermID VARCHAR(20),
    IN AssesmentID VARCHAR(20),
    IN UnitName VARCHAR(200),
    IN Orderid VARCHAR(20),
    IN PublishDate VARCHAR(30),
    IN AddInTotal VARCHAR(10),
    IN Round VARCHAR(10),
    IN RoundPlace VARCHAR(10),
    IN feepaiduptomonth VARCHAR(20),
    IN PageNumber INT,
    IN SearchItem VARCHAR(200),
    IN UserName VARCHAR(100)
)
BEGIN
    DECLARE vSkip INT DEFAULT GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;

    IF Identity = 'BindUnitEP' THEN
        CALL USP_mstExamUnit('BindUnitEP', FY, FYID, ExamClassGroupID);

    ELSEIF Identity IN ('BindExamClassGroup', 'CopyExamClassGroup') THEN
        CALL USP_mstExamAssesment('BindExamClassGroup', TableName, BranchID, FY, NULL);

    ELSEIF Identity = 'GridBind' THEN
        SELECT u.ID, g.FullName AS ExamGroup, t.TermName, a.AssesmentName, u.UnitName, u.AddInTotal, u.Round,
               u.RoundPlace, u.OrderID AS Orderid, DATE_FORMAT(u.PublishDate, '%d/%m/%Y') AS PublishDate,
               COUNT(*) OVER () AS count
        FROM mstExamUnit u
        JOIN mstExamGroup g ON g.ID = u.ExamClassGroupID
        LEFT JOIN mstExamTerm t ON t.ID = u.TermID
        LEFT JOIN mstExamAssesment a ON a.ID = u.AssesmentID
        WHERE u.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR g.BranchID IS NULL OR g.BranchID = BranchID)
          AND (NULLIF(NULLIF(ExamGroupID, ''), '0') IS NULL OR u.ExamClassGroupID = ExamGroupID)
          AND (NULLIF(NULLIF(TermID, ''), '0') IS NULL OR u.TermID = TermID)
          AND (NULLIF(SearchItem, '') IS NULL OR u.UnitName LIKE CONCAT('%', SearchItem, '%'))
        ORDER BY g.FullName, t.OrderID, u.OrderID, u.ID
        LIMIT 10 OFFSET vSkip;

    ELSEIF Identity = 'GetData' THEN
        SELECT u.ID, g.BranchID, u.ExamClassGroupID, u.TermID, COALESCE(u.AssesmentID, 0) AS AssesmentID, u.UnitName,
               u.AddInTotal, u.Round, u.OrderID AS Orderid, COALESCE(u.RoundPlace, 0) AS RoundPlace,
               COALESCE(u.FeePaidUpToMonth, 0) AS Feepaiduptomonth, DATE_FORMAT(u.PublishDate, '%d/%m/%Y') AS PublishDate
        FROM mstExamUnit u
        LEFT JOIN mstExamGroup g ON g.ID = u.ExamClassGroupID
        WHERE u.ID = ID;

    ELSEIF Identity = 'INSERT' THEN
        INSERT INTO mstExamUnit (FY, FYID, ExamClassGroupID, UnitName, TermID, AssesmentID, OrderID, PublishDate,
                                 AddInTotal, Round, RoundPlace, FeePaidUpToMonth)
        SELECT FY, (SELECT f.ID FROM mstFinancialYear f WHERE f.FY = FY), ExamClassGroupID, TRIM(UnitName), TermID,
               NULLIF(NULLIF(AssesmentID, ''), '0'), NULLIF(TRIM(Orderid), ''),
               STR_TO_DATE(NULLIF(TRIM(PublishDate), ''), '%d/%m/%Y'), AddInTotal, Round,
               COALESCE(NULLIF(RoundPlace, ''), 0), COALESCE(NULLIF(feepaiduptomonth, ''), 0)
        FROM DUAL
        WHERE NULLIF(TRIM(UnitName), '') IS NOT NULL
          AND NULLIF(NULLIF(TermID, ''), '0') IS NOT NULL
          AND EXISTS (SELECT 1 FROM mstExamGroup g WHERE g.ID = ExamClassGroupID)
          AND NOT EXISTS (SELECT 1 FROM mstExamUnit x
                          WHERE x.FY = FY AND x.ExamClassGroupID = ExamClassGroupID AND x.UnitName = TRIM(UnitName));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamUnit u
        SET u.ExamClassGroupID = ExamClassGroupID, u.UnitName = TRIM(UnitName), u.TermID = TermID,
            u.AssesmentID = NULLIF(NULLIF(AssesmentID, ''), '0'), u.OrderID = NULLIF(TRIM(Orderid), ''),
            u.PublishDate = STR_TO_DATE(NULLIF(TRIM(PublishDate), ''), '%d/%m/%Y'), u.AddInTotal = AddInTotal,
            u.Round = Round, u.RoundPlace = COALESCE(NULLIF(RoundPlace, ''), 0),
            u.FeePaidUpToMonth = COALESCE(NULLIF(feepaiduptomonth, ''), 0)
        WHERE u.ID = ID
          AND NULLIF(TRIM(UnitName), '') IS NOT NULL
          AND NULLIF(NULLIF(TermID, ''), '0') IS NOT NULL
          AND EXISTS (SELECT 1 FROM mstExamGroup g WHERE g.ID = ExamClassGroupID)
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.FY, x.ExamClassGroupID, x.UnitName FROM mstExamUnit x) d
                          WHERE d.FY = FY AND d.ExamClassGroupID = ExamClassGroupID AND d.UnitName = TRIM(UnitName)
                            AND d.ID <> ID);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamUnit WHERE mstExamUnit.ID = ID;

    ELSEIF Identity = 'Bindassesmentname' THEN
        SELECT a.ReportName
        FROM mstExamAssesment a
        WHERE a.ID = AssesmentID;

    ELSEIF Identity = 'CopyToClassGroup' THEN
        INSERT INTO mstExamUnit (FY, FYID, ExamClassGroupID, UnitName, TermID, AssesmentID, OrderID, PublishDate,
                                 AddInTotal, Round, RoundPlace, FeePaidUpToMonth)
        SELECT u.FY, u.FYID, CExamClassGroupID, u.UnitName, u.TermID,
               (SELECT na.ID FROM mstExamAssesment oa
                JOIN mstExamAssesment na ON na.FY = oa.FY AND na.ExamClassGroupID = CExamClassGroupID
                                        AND na.AssesmentName = oa.AssesmentName
                WHERE oa.ID = u.AssesmentID LIMIT 1),
               u.OrderID, u.PublishDate, u.AddInTotal, u.Round, u.RoundPlace, u.FeePaidUpToMonth
        FROM mstExamUnit u
        WHERE u.FY = FY AND u.ExamClassGroupID = ExamClassGroupID
          AND CExamClassGroupID <> ExamClassGroupID
          AND EXISTS (SELECT 1 FROM mstExamGroup g WHERE g.ID = CExamClassGroupID)
          AND NOT EXISTS (SELECT 1 FROM mstExamUnit x
                          WHERE x.FY = FY AND x.ExamClassGroupID = CExamClassGroupID AND x.UnitName = u.UnitName);

    ELSEIF Identity = 'ExamUnitCopy' THEN
        INSERT INTO mstExamUnit (FY, FYID, ExamClassGroupID, UnitName, TermID, AssesmentID, OrderID, PublishDate,
                                 AddInTotal, Round, RoundPlace, FeePaidUpToMonth)
        SELECT FY12, (SELECT f.ID FROM mstFinancialYear f WHERE f.FY = FY12), ng.ID, u.UnitName, u.TermID,
               (SELECT na.ID FROM mstExamAssesment oa
                JOIN mstExamAssesment na ON na.FY = FY12 AND na.ExamClassGroupID = ng.ID
                                        AND na.AssesmentName = oa.AssesmentName
                WHERE oa.ID = u.AssesmentID LIMIT 1),
               u.OrderID, u.PublishDate + INTERVAL 1 YEAR, u.AddInTotal, u.Round, u.RoundPlace, u.FeePaidUpToMonth
        FROM mstExamUnit u
        JOIN mstExamGroup og ON og.ID = u.ExamClassGroupID
        JOIN mstExamGroup ng ON ng.FY = FY12 AND ng.TableName = og.TableName AND ng.FullName = og.FullName
                            AND ng.BranchID <=> og.BranchID
        WHERE u.FY = FY
          AND NOT EXISTS (SELECT 1 FROM mstExamUnit x
                          WHERE x.FY = FY12 AND x.ExamClassGroupID = ng.ID AND x.UnitName = u.UnitName);
    END IF;
END //
DELIMITER ;
