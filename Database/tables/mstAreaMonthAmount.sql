-- An area's transport charge for each month of the year (Usp_mstArea): both ways, pick only and drop only.
-- MonthID is the calendar month (4 = April .. 3 = March).
CREATE TABLE mstAreaMonthAmount (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AreaID INT NOT NULL,
    FY VARCHAR(20) NULL,
    MonthID INT NOT NULL,
    PickDropAmount INT NOT NULL DEFAULT 0,
    PickAmount INT NOT NULL DEFAULT 0,
    DropAmount INT NOT NULL DEFAULT 0,
    KEY IX_mstAreaMonthAmount_Area (AreaID)
);
