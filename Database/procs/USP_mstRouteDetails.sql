DROP PROCEDURE IF EXISTS USP_mstRouteDetails;
DELIMITER //
-- The stops of the routes for a year (Masters_RouteDetail; routes and stops are mstMasters rows of TableName
-- 'Route' and 'Busstop'), chosen by Identity:
--   GridBind  (FY, PageNumber[, search = part of the route or stop name][, RouteID]) ten stops a page, by route
--             and arrival time: ID, RouteID, Route, StandID, Stop, ArrivalTime, Stoppage, count (all matching rows)
--   Bulkstop  (ID or RouteID[, FY]) every stop of that detail's route (or of RouteID) in the year: the same columns
--   Insert    (FY, RouteID, StandID, ArrivalTime, Stoppage) adds the stop unless the route has it in the year
--   Update    (ID, ArrivalTime, Stoppage)
--   Delete    (ID[, Fy])
CREATE PROCEDURE USP_mstRouteDetails(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN RouteID INT,
    IN StandID INT,
    IN ArrivalTime VARCHAR(20),
    IN Stoppage VARCHAR(50),
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vRouteID INT DEFAULT NULL;
    DECLARE vFY VARCHAR(20) DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT d.ID, d.RouteID, r.FullName AS Route, d.StandID, s.FullName AS Stop, d.ArrivalTime, d.Stoppage,
               COUNT(*) OVER () AS count
        FROM mstRouteDetails d
        LEFT JOIN mstMasters r ON r.ID = d.RouteID
        LEFT JOIN mstMasters s ON s.ID = d.StandID
        WHERE d.FY = FY
          AND (RouteID IS NULL OR d.RouteID = RouteID)
          AND (NULLIF(search, '') IS NULL OR r.FullName LIKE CONCAT('%', search, '%')
               OR s.FullName LIKE CONCAT('%', search, '%'))
        ORDER BY r.FullName, d.RouteID, d.ArrivalTime, d.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Bulkstop' THEN
        IF ID IS NOT NULL THEN
            SELECT x.RouteID, x.FY INTO vRouteID, vFY FROM mstRouteDetails x WHERE x.ID = ID;
        ELSE
            SET vRouteID = RouteID, vFY = FY;
        END IF;
        SELECT d.ID, d.RouteID, r.FullName AS Route, d.StandID, s.FullName AS Stop, d.ArrivalTime, d.Stoppage,
               COUNT(*) OVER () AS count
        FROM mstRouteDetails d
        LEFT JOIN mstMasters r ON r.ID = d.RouteID
        LEFT JOIN mstMasters s ON s.ID = d.StandID
        WHERE d.RouteID = vRouteID
          AND (vFY IS NULL OR d.FY = vFY)
        ORDER BY d.ArrivalTime, d.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstRouteDetails (FY, RouteID, StandID, ArrivalTime, Stoppage)
        SELECT FY, RouteID, StandID, ArrivalTime, Stoppage FROM DUAL
        WHERE RouteID > 0 AND StandID > 0
          AND NOT EXISTS (SELECT 1 FROM mstRouteDetails x
                          WHERE x.FY = FY AND x.RouteID = RouteID AND x.StandID = StandID);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstRouteDetails d
        SET d.ArrivalTime = ArrivalTime, d.Stoppage = Stoppage
        WHERE d.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE d FROM mstRouteDetails d
        WHERE d.ID = ID;
    END IF;
END //
DELIMITER ;
