-- Transport charges of a branch and year by distance band (Masters_TransportKMCharge, USP_mstFeeTransportKMCharge):
-- a student living FromKM..ToKM away pays PickDropAmount a month both ways, PickAmount pick only, DropAmount drop only.
CREATE TABLE mstFeeTransportKMCharge (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    FY VARCHAR(20) NOT NULL,
    FromKM INT NOT NULL DEFAULT 0,
    ToKM INT NOT NULL DEFAULT 0,
    PickDropAmount INT NOT NULL DEFAULT 0,
    PickAmount INT NOT NULL DEFAULT 0,
    DropAmount INT NOT NULL DEFAULT 0,
    KEY IX_mstFeeTransportKMCharge (FY, BranchID)
);
