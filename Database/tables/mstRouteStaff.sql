-- The staff of a route for a year (Student_AssignRoute, USP_mstRouteStaff; USP_TransportDetails RouteStaff): RouteID
-- the route (mstMasters 'Route', its ShortName the mode PICK / DROP), DID the driver and CID the conductor (mstDriver),
-- TIID the transport incharge (mstEmployee), RouteStaff a note of the staff as the page shows it.
CREATE TABLE mstRouteStaff (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    RouteID INT NOT NULL,
    DID INT NULL,
    CID INT NULL,
    TIID INT NULL,
    RouteStaff VARCHAR(500) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
