-- The stops of a route and their times for a year (Masters_RouteDetail, USP_mstRouteDetails): RouteID and StandID
-- are mstMasters rows of TableName 'Route' and 'Busstop'.
CREATE TABLE mstRouteDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    RouteID INT NOT NULL,
    StandID INT NOT NULL,
    ArrivalTime VARCHAR(20) NULL,
    Stoppage VARCHAR(50) NULL
);
