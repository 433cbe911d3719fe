DROP PROCEDURE IF EXISTS USP_mstAreaPoints;
DELIMITER //
-- Distance slabs and points of a branch and year (Masters_AreaPoint), chosen by Identity:
--   GridBind       (BranchID, FY, PageNumber) ten slabs a page: ID, Branch, FromDistance, ToDistance, Points, count (all rows)
--   CheckDistance  (FY, BranchID) ToDistance: the highest slab end so far (NULL when none)
--   Insert         (FY, BranchID, FromDistance, ToDistance, Points) adds a slab unless it overlaps one of the branch and year
--   Update         (ID, BranchID, FromDistance, ToDistance, Points) changes a slab unless it then overlaps another
--   GetData        (ID) BranchID, FromDistance, ToDistance, Points
--   Delete         (ID)
CREATE PROCEDURE USP_mstAreaPoints(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID INT,
    IN FY VARCHAR(20),
    IN FromDistance INT,
    IN ToDistance INT,
    IN Points DECIMAL(18,2),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vFY VARCHAR(20) DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT ap.ID, b.ShortCode AS Branch, ap.FromDistance, ap.ToDistance, ap.Points,
               (SELECT COUNT(*) FROM mstAreaPoints x WHERE x.BranchID = BranchID AND x.FY = FY) AS count
        FROM mstAreaPoints ap
        LEFT JOIN mstBranch b ON b.ID = ap.BranchID
        WHERE ap.BranchID = BranchID
          AND ap.FY = FY
        ORDER BY ap.FromDistance, ap.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'CheckDistance' THEN
        SELECT MAX(ap.ToDistance) AS ToDistance
        FROM mstAreaPoints ap
        WHERE ap.BranchID = BranchID
          AND ap.FY = FY;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstAreaPoints (BranchID, FY, FromDistance, ToDistance, Points)
        SELECT BranchID, FY, FromDistance, ToDistance, Points
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstAreaPoints ap
                          WHERE ap.BranchID = BranchID AND ap.FY = FY
                            AND ap.FromDistance <= ToDistance AND ap.ToDistance >= FromDistance);

    ELSEIF Identity = 'Update' THEN
        SET vFY = (SELECT ap.FY FROM mstAreaPoints ap WHERE ap.ID = ID);
        UPDATE mstAreaPoints ap
        SET ap.FromDistance = FromDistance,
            ap.ToDistance = ToDistance,
            ap.Points = Points
        WHERE ap.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstAreaPoints) o
                          WHERE o.ID <> ID AND o.BranchID = ap.BranchID AND o.FY <=> vFY
                            AND o.FromDistance <= ToDistance AND o.ToDistance >= FromDistance);

    ELSEIF Identity = 'GetData' THEN
        SELECT ap.ID, ap.BranchID, ap.FromDistance, ap.ToDistance, ap.Points
        FROM mstAreaPoints ap
        WHERE ap.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstAreaPoints
        WHERE mstAreaPoints.ID = ID;
    END IF;
END //
DELIMITER ;
