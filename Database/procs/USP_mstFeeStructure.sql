DROP PROCEDURE IF EXISTS USP_mstFeeStructure;
DELIMITER //
-- Fee structures (mstFeeStructure: a fee group's fee of a head for each month; Masters_FeeStructure), chosen by Identity.
-- MonthSemesterID / MonthID is the calendar month (April = 4 ... March = 3).
--   GridBind      (FY, BranchID, FeeGroupID, AdmissionNo (colleges: that student's group instead), PageNumber) ten
--                 group-and-head rows a page: FeeGroupID, FeeHeaderID, FeeGroup, GroupCode, Students (the group's),
--                 Branch, FeeHeaderName, FeeHeaderCode, FeeTakenFrom, Months (months with a fee), FirstHalf (Apr-Sep),
--                 SecondHalf (Oct-Mar), TotalAmount, FY, AdmissionNo, StudentName, Class, StudentGroup (the student
--                 searched), count (all matching rows)
--   GridBindMonth (FeeGroupID, FeeHeaderID, BranchID, FY) the structure's months: ID, MonthID, MonthName, FeeAmount,
--                 BranchID, FeeHeaderID, FeeGroupID
--   BindDdlHeader (BranchID) the branch's fee heads: ID, FeeHeaderName
--   Bindmonth     the twelve months from April: ID (none), MonthID, MonthName, FeeAmount (none)
--   Insert        (UserID, FY, FYID, BranchID, FeeHeaderID, FeeGroupID, FeeAmount, MonthSemesterID) one month's fee,
--                 nothing when the group already has that head's fee for the month in the year and branch
--   Update        (ID, FeeAmount, UserID) one month's fee
--   GetData       (FeeGroupID, BranchID) BranchID, FeeGroupID, FeeHeaderID of the group's first row
--   Delete        (FeeHeaderID, FeeGroupID, BranchID) the group's fee of that head
--   FeeStructureCopy (FY = the year to copy from, CFY = the year to copy to) copies FY's structures to the groups of
--                 CFY of the same branch and full name (Masters_FeeGroup copies the groups), those CFY has already
--                 left out
CREATE PROCEDURE USP_mstFeeStructure(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN CFY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN FeeGroupID VARCHAR(20),
    IN FeeHeaderID VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN MonthSemesterID VARCHAR(20),
    IN FeeAmount INT,
    IN UserID VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vAdm INT DEFAULT NULL;
    DECLARE vGroup INT DEFAULT NULL;

    IF Identity = 'GridBind' THEN
        IF NULLIF(TRIM(AdmissionNo), '') IS NOT NULL THEN
            SELECT a.ID, a.FeeGroupID INTO vAdm, vGroup
            FROM tblAdmission a
            WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo)
            ORDER BY a.ID DESC LIMIT 1;
            SET vGroup = COALESCE(vGroup, -1);
        ELSE
            SET vGroup = NULLIF(NULLIF(FeeGroupID, ''), '0');
        END IF;
        DROP TEMPORARY TABLE IF EXISTS tmpStructure;
        CREATE TEMPORARY TABLE tmpStructure AS
        SELECT s.FeeGroupID, s.FeeHeaderID, g.FullName AS FeeGroup, g.ShortName AS GroupCode,
               (SELECT COUNT(*) FROM tblAdmission x WHERE x.FeeGroupID = s.FeeGroupID AND x.FY = s.FY AND x.Cancel = FALSE) AS Students,
               b.ShortCode AS Branch, h.FeeHeaderName, h.FeeHeaderCode, h.FeeTakenFrom,
               SUM(s.FeeAmount > 0) AS Months,
               SUM(CASE WHEN s.MonthSemesterID BETWEEN 4 AND 9 THEN s.FeeAmount ELSE 0 END) AS FirstHalf,
               SUM(CASE WHEN s.MonthSemesterID BETWEEN 4 AND 9 THEN 0 ELSE s.FeeAmount END) AS SecondHalf,
               SUM(s.FeeAmount) AS TotalAmount, s.FY, MIN(h.OrderID) AS OrderID
        FROM mstFeeStructure s
        LEFT JOIN mstMasters g ON g.ID = s.FeeGroupID
        LEFT JOIN mstFeeHeader h ON h.ID = s.FeeHeaderID
        LEFT JOIN mstBranch b ON b.ID = s.BranchID
        WHERE s.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID = BranchID)
          AND (vGroup IS NULL OR s.FeeGroupID = vGroup)
        GROUP BY s.FeeGroupID, s.FeeHeaderID, g.FullName, g.ShortName, b.ShortCode, h.FeeHeaderName, h.FeeHeaderCode,
                 h.FeeTakenFrom, s.FY;
        SELECT t.FeeGroupID, t.FeeHeaderID, t.FeeGroup, t.GroupCode, t.Students, t.Branch, t.FeeHeaderName,
               t.FeeHeaderCode, t.FeeTakenFrom, t.Months, t.FirstHalf, t.SecondHalf, t.TotalAmount, t.FY,
               a.AdmissionNo, a.StudentName, c.Class, t.FeeGroup AS StudentGroup,
               (SELECT COUNT(*) FROM tmpStructure) AS count
        FROM tmpStructure t
        LEFT JOIN tblAdmission a ON a.ID = vAdm
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        ORDER BY t.FeeGroup, t.OrderID, t.FeeHeaderName
        LIMIT 10 OFFSET vOffset;
        DROP TEMPORARY TABLE IF EXISTS tmpStructure;

    ELSEIF Identity = 'GridBindMonth' THEN
        SELECT s.ID, s.MonthSemesterID AS MonthID,
               DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (s.MonthSemesterID - 1) MONTH, '%M') AS MonthName,
               s.FeeAmount, s.BranchID, s.FeeHeaderID, s.FeeGroupID
        FROM mstFeeStructure s
        WHERE s.FeeGroupID = FeeGroupID AND s.FeeHeaderID = FeeHeaderID
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID = BranchID)
          AND (NULLIF(FY, '') IS NULL OR s.FY = FY)
        ORDER BY (s.MonthSemesterID + 8) % 12;

    ELSEIF Identity = 'BindDdlHeader' THEN
        SELECT h.ID, h.FeeHeaderName
        FROM mstFeeHeader h
        WHERE NULLIF(BranchID, '') IS NULL OR h.BranchID IS NULL OR h.BranchID = BranchID
        ORDER BY h.OrderID, h.FeeHeaderName;

    ELSEIF Identity = 'Bindmonth' THEN
        SELECT NULL AS ID, m.seq AS MonthID,
               DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName, NULL AS FeeAmount
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeStructure (FY, FYID, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount, UserID)
        SELECT FY, NULLIF(FYID, ''), NULLIF(BranchID, ''), FeeGroupID, FeeHeaderID, MonthSemesterID,
               COALESCE(FeeAmount, 0), NULLIF(UserID, '')
        FROM DUAL
        WHERE NULLIF(NULLIF(FeeGroupID, ''), '0') IS NOT NULL AND NULLIF(NULLIF(FeeHeaderID, ''), '0') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstFeeStructure s
                          WHERE s.FY = FY AND s.FeeGroupID = FeeGroupID AND s.FeeHeaderID = FeeHeaderID
                            AND s.MonthSemesterID = MonthSemesterID
                            AND (s.BranchID <=> NULLIF(BranchID, '')));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeeStructure s
        SET s.FeeAmount = COALESCE(FeeAmount, 0), s.UserID = COALESCE(NULLIF(UserID, ''), s.UserID)
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT s.BranchID, s.FeeGroupID, s.FeeHeaderID
        FROM mstFeeStructure s
        WHERE s.FeeGroupID = FeeGroupID AND (NULLIF(BranchID, '') IS NULL OR s.BranchID = BranchID)
        ORDER BY s.ID
        LIMIT 1;

    ELSEIF Identity = 'Delete' THEN
        DELETE s FROM mstFeeStructure s
        WHERE s.FeeGroupID = FeeGroupID AND s.FeeHeaderID = FeeHeaderID
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID = BranchID);

    ELSEIF Identity = 'FeeStructureCopy' THEN
        INSERT INTO mstFeeStructure (FY, FYID, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount, UserID)
        SELECT CFY, (SELECT y.ID FROM mstFinancialYear y WHERE y.FY = CFY LIMIT 1), s.BranchID, g1.ID, s.FeeHeaderID,
               s.MonthSemesterID, s.FeeAmount, s.UserID
        FROM mstFeeStructure s
        JOIN mstMasters g0 ON g0.ID = s.FeeGroupID
        JOIN mstMasters g1 ON g1.TableName = 'FeeGroup' AND g1.FY = CFY AND g1.FullName = g0.FullName
                          AND g1.BranchID <=> g0.BranchID
        WHERE s.FY = FY AND NULLIF(CFY, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstFeeStructure x WHERE x.FY = CFY AND x.FeeGroupID = g1.ID);
    END IF;
END //
DELIMITER ;
