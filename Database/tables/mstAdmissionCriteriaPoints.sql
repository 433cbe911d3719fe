-- Admission criteria and the points a registration gets for each (Control/AdmissionCriteriaPoints.aspx,
-- USP_mstAdmissionCriteriaPoints), per branch and year; ShortName is the criterion's code (e.g. DIST, STAFF, GC).
CREATE TABLE mstAdmissionCriteriaPoints (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BranchID INT NULL,
    ShortName VARCHAR(50) NOT NULL,
    AdmissionCriteriaName VARCHAR(200) NOT NULL,
    Points DECIMAL(10,2) NULL
);
