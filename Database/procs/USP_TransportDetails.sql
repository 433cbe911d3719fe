DROP PROCEDURE IF EXISTS USP_TransportDetails;
DELIMITER //
-- A route's details for a student's transport (Student_TransportStudent), chosen by Identity:
--   ArrivalTime (RouteID, StandID, FY) the route's time at the stop in the year (mstRouteDetails): PickTime
--   RouteStaff  (RouteID, FY) the route's staff in the year (mstRouteStaff): RouteStaff, the driver's and conductor's
--               names when no note was kept
CREATE PROCEDURE USP_TransportDetails(
    IN Identity VARCHAR(50),
    IN RouteID VARCHAR(20),
    IN StandID VARCHAR(20),
    IN FY VARCHAR(20)
)
BEGIN
    IF Identity = 'ArrivalTime' THEN
        SELECT d.ArrivalTime AS PickTime
        FROM mstRouteDetails d
        WHERE d.RouteID = RouteID AND d.StandID = StandID AND (d.FY IS NULL OR d.FY = FY)
        ORDER BY d.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'RouteStaff' THEN
        SELECT COALESCE(NULLIF(rs.RouteStaff, ''), CONCAT_WS(' / ', dv.EmpName, cd.EmpName)) AS RouteStaff
        FROM mstRouteStaff rs
        LEFT JOIN mstDriver dv ON dv.ID = rs.DID
        LEFT JOIN mstDriver cd ON cd.ID = rs.CID
        WHERE rs.RouteID = RouteID AND (rs.FY IS NULL OR rs.FY = FY)
        ORDER BY rs.ID DESC
        LIMIT 1;
    END IF;
END //
DELIMITER ;
