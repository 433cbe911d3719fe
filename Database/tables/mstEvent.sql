-- School events (Masters_Event, USP_mstEvent): date (and the day it starts), time, title, venue and description;
-- the parent portal's calendar marks the days they start on (USP_mstEvent GridBind).
CREATE TABLE mstEvent (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    EventDate DATE NULL,
    EventTime VARCHAR(50) NULL,
    EventTitle VARCHAR(300) NOT NULL,
    EventVenue VARCHAR(300) NULL,
    EventDesc TEXT NULL,
    UserID INT NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
