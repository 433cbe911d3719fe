-- Fee concessions (Masters_FeeConcession, USP_mstFeeConcession): for a year and branch, a concession category
-- (mstMasters 'ConcCategory') gives off a fee head (mstFeeHeader) an amount or a percent (the other is 0); common to
-- the category (AdmissionID NULL) or for one student (tblAdmission.ID).
CREATE TABLE mstFeeConcession (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    BranchID INT NULL,
    AdmissionID INT NULL,
    ConcCategoryID INT NOT NULL,
    FeeHeaderID INT NOT NULL,
    ConcessionAmount INT NOT NULL DEFAULT 0,
    ConcessionPercent INT NOT NULL DEFAULT 0,
    KEY IX_mstFeeConcession (FY, BranchID, ConcCategoryID)
);
