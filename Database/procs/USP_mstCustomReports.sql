DROP PROCEDURE IF EXISTS USP_mstCustomReports;
DELIMITER //
-- The branches' print-outs (mstCustomReports), chosen by Identity:
--   GetReportNameByAdmnID (ShortName, AdmissionID) the print-out of that kind for the student's branch: CRPName
--                  (Student_StudentLeavi; no row: none set)
-- Masters_CustomReport (Masters/CustomReport.aspx) keeps them:
--   GridBind  (BranchID, PageNumber, SeachItem = part of the code or name) ten a page: ID, BranchID, Branch,
--             ShortName, ReportName, CRPName, count (all matching rows)
--   Insert    (BranchID, ShortName, ReportName, CRPName) unless the branch has that code already
--   Update    (ID, BranchID, ShortName, ReportName, CRPName) unless the code is another's of the branch
--   GetData   (ID) BranchID, ShortName, ReportName, CRPName;  Delete (ID)
CREATE PROCEDURE USP_mstCustomReports(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID VARCHAR(20),
    IN ShortName VARCHAR(50),
    IN ReportName VARCHAR(200),
    IN CRPName VARCHAR(200),
    IN AdmissionID INT,
    IN PageNumber INT,
    IN SeachItem VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GetReportNameByAdmnID' THEN
        SELECT r.CRPName
        FROM mstCustomReports r
        JOIN tblAdmission a ON a.ID = AdmissionID
        WHERE r.ShortName = ShortName AND (r.BranchID IS NULL OR r.BranchID = a.BranchID)
        ORDER BY r.BranchID IS NULL, r.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'GridBind' THEN
        SELECT r.ID, r.BranchID, b.ShortCode AS Branch, r.ShortName, r.ReportName, r.CRPName, COUNT(*) OVER () AS count
        FROM mstCustomReports r
        LEFT JOIN mstBranch b ON b.ID = r.BranchID
        WHERE (NULLIF(BranchID, '') IS NULL OR r.BranchID = BranchID)
          AND (NULLIF(SeachItem, '') IS NULL OR r.ShortName LIKE CONCAT('%', SeachItem, '%')
               OR r.ReportName LIKE CONCAT('%', SeachItem, '%'))
        ORDER BY r.ShortName, r.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstCustomReports (BranchID, ShortName, ReportName, CRPName)
        SELECT NULLIF(BranchID, ''), TRIM(ShortName), ReportName, CRPName FROM DUAL
        WHERE NULLIF(TRIM(ShortName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstCustomReports x
                          WHERE x.ShortName = TRIM(ShortName) AND x.BranchID <=> NULLIF(BranchID, ''));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstCustomReports r
        SET r.BranchID = NULLIF(BranchID, ''), r.ShortName = TRIM(ShortName), r.ReportName = ReportName,
            r.CRPName = CRPName
        WHERE r.ID = ID
          AND NULLIF(TRIM(ShortName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.ShortName, x.BranchID FROM mstCustomReports x) o
                          WHERE o.ShortName = TRIM(ShortName) AND o.BranchID <=> NULLIF(BranchID, '') AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT r.BranchID, r.ShortName, r.ReportName, r.CRPName
        FROM mstCustomReports r
        WHERE r.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE r FROM mstCustomReports r
        WHERE r.ID = ID;
    END IF;
END //
DELIMITER ;
