DROP PROCEDURE IF EXISTS USP_mstAdmissionCriteriaPoints;
DELIMITER //
-- Admission criteria points (Control/AdmissionCriteriaPoints.aspx, table mstAdmissionCriteriaPoints), by Identity:
--   MainGridBind  (FY, BranchID, PageNumber) the branch's criteria of the year, ten a page: ID, BranchID, Branch,
--                 ShortName, AdmissionCriteriaName, Points, count (all of them)
--   Insert        (FY, BranchID, ShortName, AdmissionCriteriaName, Points) adds one; nothing when the branch already
--                 has a criterion of that short name in the year
--   GetData       (ID) ID, BranchID, ShortName, AdmissionCriteriaName, Points
--   Update        (ID, ShortName, AdmissionCriteriaName, Points) saves them; nothing when another criterion of the
--                 branch and year has that short name
--   Delete        (ID)
CREATE PROCEDURE USP_mstAdmissionCriteriaPoints(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ShortName VARCHAR(50),
    IN AdmissionCriteriaName VARCHAR(200),
    IN Points VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'MainGridBind' THEN
        SELECT c.ID, c.BranchID, b.ShortCode AS Branch, c.ShortName, c.AdmissionCriteriaName, c.Points,
               COUNT(*) OVER () AS count
        FROM mstAdmissionCriteriaPoints c
        LEFT JOIN mstBranch b ON b.ID = c.BranchID
        WHERE c.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID)
        ORDER BY c.ShortName, c.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstAdmissionCriteriaPoints (FY, BranchID, ShortName, AdmissionCriteriaName, Points)
        SELECT FY, NULLIF(BranchID, ''), ShortName, AdmissionCriteriaName, NULLIF(Points, '')
        FROM (SELECT 1 AS One) x
        WHERE NULLIF(ShortName, '') IS NOT NULL AND NULLIF(AdmissionCriteriaName, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstAdmissionCriteriaPoints c
                          WHERE c.FY = FY AND c.BranchID <=> NULLIF(BranchID, '') AND c.ShortName = ShortName);

    ELSEIF Identity = 'GetData' THEN
        SELECT c.ID, c.BranchID, c.ShortName, c.AdmissionCriteriaName, c.Points
        FROM mstAdmissionCriteriaPoints c
        WHERE c.ID = ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE mstAdmissionCriteriaPoints c
        SET c.ShortName = ShortName, c.AdmissionCriteriaName = AdmissionCriteriaName, c.Points = NULLIF(Points, '')
        WHERE c.ID = ID
          AND NULLIF(ShortName, '') IS NOT NULL AND NULLIF(AdmissionCriteriaName, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.ID, o.FY, o.BranchID, o.ShortName FROM mstAdmissionCriteriaPoints o) d
                          JOIN (SELECT t.FY, t.BranchID FROM mstAdmissionCriteriaPoints t WHERE t.ID = ID) me
                            ON d.FY <=> me.FY AND d.BranchID <=> me.BranchID
                          WHERE d.ShortName = ShortName AND d.ID <> ID);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstAdmissionCriteriaPoints WHERE mstAdmissionCriteriaPoints.ID = ID;
    END IF;
END //
DELIMITER ;
