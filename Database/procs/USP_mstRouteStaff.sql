DROP PROCEDURE IF EXISTS USP_mstRouteStaff;
DELIMITER //
-- The staff of the routes for a year (mstRouteStaff; routes are mstMasters 'Route' rows whose ShortName is the mode,
-- PICK or DROP; Student_AssignRoute), chosen by Identity:
--   GridBind   (FY, PageNumber[, RouteID: one route, 0 all][, droppick: the mode][, PickRouteID / DropRouteID: one
--              route of the mode, 0 all][, Search = part of the route's or a staff member's name]) ten a page: ID,
--              RouteID, RouteName, RouteType, Driver, Conductor, TransportIncharge, RouteStaff, count (all matching)
--   Insert     (FY, RouteName, RouteType, DID, CID, TIID[, RouteStaff]) makes the route of that name and mode if there
--              is none, then gives it its staff for the year unless it has them already (no row then); an empty
--              RouteStaff is made of the driver's and conductor's names
--   Update     (RouteID, RouteStaffID, FY, RouteName, RouteType, DID, CID, TIID[, RouteStaff]) renames the route
--              (unless another route has the name and mode) and changes its staff
--   GetData    (ID) routeid, ROUTESTAFFID, routename, routetype, DID, CID, TIID, RouteStaff
--   Delete     (ID) the route's staff of the year (the route stays)
--   GetRouteData  the staff note of the newest assignment: RouteStaff
--   BindSchoolDriver / BindSchoolConductor  the school's drivers and conductors (mstDriver DriverType 'S'): ID (CondID),
--              EmpName;  BindEmployee  the staff (mstEmployee) who may be the transport incharge: EmpID, EmpFullName
CREATE PROCEDURE USP_mstRouteStaff(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN RouteID INT,
    IN RouteStaffID INT,
    IN droppick VARCHAR(20),
    IN PickRouteID VARCHAR(20),
    IN DropRouteID VARCHAR(20),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN RouteName VARCHAR(200),
    IN RouteType VARCHAR(20),
    IN RouteStaff VARCHAR(500),
    IN DID INT,
    IN CID INT,
    IN TIID INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vRoute INT DEFAULT NULL;
    DECLARE vStaff VARCHAR(500) DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT rs.ID, rs.RouteID, r.FullName AS RouteName, r.ShortName AS RouteType, d.EmpName AS Driver,
               c.EmpName AS Conductor, e.EmpFullName AS TransportIncharge, rs.RouteStaff, COUNT(*) OVER () AS count
        FROM mstRouteStaff rs
        JOIN mstMasters r ON r.ID = rs.RouteID
        LEFT JOIN mstDriver d ON d.ID = rs.DID
        LEFT JOIN mstDriver c ON c.ID = rs.CID
        LEFT JOIN mstEmployee e ON e.ID = rs.TIID
        WHERE (rs.FY = FY OR rs.FY IS NULL)
          AND (COALESCE(RouteID, 0) = 0 OR rs.RouteID = RouteID)
          AND (NULLIF(droppick, '') IS NULL OR r.ShortName = droppick)
          AND (COALESCE(NULLIF(PickRouteID, ''), '0') = '0' OR rs.RouteID = PickRouteID)
          AND (COALESCE(NULLIF(DropRouteID, ''), '0') = '0' OR rs.RouteID = DropRouteID)
          AND (NULLIF(Search, '') IS NULL OR r.FullName LIKE CONCAT('%', Search, '%')
               OR d.EmpName LIKE CONCAT('%', Search, '%') OR c.EmpName LIKE CONCAT('%', Search, '%')
               OR rs.RouteStaff LIKE CONCAT('%', Search, '%'))
        ORDER BY r.FullName, rs.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        IF TRIM(COALESCE(RouteName, '')) <> '' THEN
            SET vRoute = (SELECT r.ID FROM mstMasters r
                          WHERE r.TableName = 'Route' AND r.FullName = TRIM(RouteName) AND r.ShortName = RouteType
                          ORDER BY r.ID LIMIT 1);
            IF vRoute IS NULL THEN
                INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Route', RouteType, TRIM(RouteName));
                SET vRoute = LAST_INSERT_ID();
            END IF;
            SET vStaff = COALESCE(NULLIF(TRIM(RouteStaff), ''),
                                  (SELECT CONCAT_WS(' / ', (SELECT d.EmpName FROM mstDriver d WHERE d.ID = DID),
                                                          (SELECT c.EmpName FROM mstDriver c WHERE c.ID = CID))));
            INSERT INTO mstRouteStaff (FY, RouteID, DID, CID, TIID, RouteStaff)
            SELECT FY, vRoute, NULLIF(DID, 0), NULLIF(CID, 0), NULLIF(TIID, 0), NULLIF(vStaff, '')
            FROM (SELECT 1 AS One) x
            WHERE NOT EXISTS (SELECT 1 FROM mstRouteStaff o WHERE o.RouteID = vRoute AND o.FY <=> FY);
        END IF;

    ELSEIF Identity = 'Update' THEN
        UPDATE mstMasters r
        SET r.FullName = TRIM(RouteName), r.ShortName = RouteType
        WHERE r.ID = RouteID AND r.TableName = 'Route' AND TRIM(COALESCE(RouteName, '')) <> ''
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.ID, o.TableName, o.FullName, o.ShortName FROM mstMasters o) x
                          WHERE x.TableName = 'Route' AND x.FullName = TRIM(RouteName) AND x.ShortName = RouteType
                            AND x.ID <> RouteID);
        SET vStaff = COALESCE(NULLIF(TRIM(RouteStaff), ''),
                              (SELECT CONCAT_WS(' / ', (SELECT d.EmpName FROM mstDriver d WHERE d.ID = DID),
                                                      (SELECT c.EmpName FROM mstDriver c WHERE c.ID = CID))));
        UPDATE mstRouteStaff rs
        SET rs.DID = NULLIF(DID, 0), rs.CID = NULLIF(CID, 0), rs.TIID = NULLIF(TIID, 0), rs.RouteStaff = NULLIF(vStaff, ''),
            rs.FY = COALESCE(FY, rs.FY)
        WHERE rs.ID = RouteStaffID;

    ELSEIF Identity = 'GetData' THEN
        SELECT rs.RouteID AS routeid, rs.ID AS ROUTESTAFFID, r.FullName AS routename, r.ShortName AS routetype,
               COALESCE(rs.DID, 0) AS DID, COALESCE(rs.CID, 0) AS CID, COALESCE(rs.TIID, 0) AS TIID, rs.RouteStaff
        FROM mstRouteStaff rs
        JOIN mstMasters r ON r.ID = rs.RouteID
        WHERE rs.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE rs FROM mstRouteStaff rs
        WHERE rs.ID = ID;

    ELSEIF Identity = 'GetRouteData' THEN
        SELECT rs.RouteStaff
        FROM mstRouteStaff rs
        ORDER BY rs.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'BindSchoolDriver' THEN
        SELECT d.ID, d.EmpName
        FROM mstDriver d
        WHERE d.DriverType = 'S'
        ORDER BY d.EmpName, d.ID;

    ELSEIF Identity = 'BindSchoolConductor' THEN
        SELECT d.ID AS CondID, d.EmpName
        FROM mstDriver d
        WHERE d.DriverType = 'S'
        ORDER BY d.EmpName, d.ID;

    ELSEIF Identity = 'BindEmployee' THEN
        SELECT e.ID AS EmpID, e.EmpFullName
        FROM mstEmployee e
        WHERE e.DateLeaving IS NULL
        ORDER BY e.EmpFullName, e.ID;
    END IF;
END //
DELIMITER ;
