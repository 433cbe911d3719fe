-- Transport areas of a year and their distance (Masters_mstArea, Usp_mstArea); their monthly charges are in
-- mstAreaMonthAmount.
CREATE TABLE mstArea (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    AreaName VARCHAR(200) NOT NULL,
    Distance INT NULL
);
