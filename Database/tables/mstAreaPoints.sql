-- Distance slabs of a branch and year and their points (Masters_AreaPoint, USP_mstAreaPoints).
CREATE TABLE mstAreaPoints (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    FY VARCHAR(20) NULL,
    FromDistance INT NOT NULL,
    ToDistance INT NOT NULL,
    Points DECIMAL(18,2) NULL
);
