-- The fee of a fee group (mstMasters 'FeeGroup'; a student's group is tblAdmission.FeeGroupID) for a year and branch:
-- one row per fee head and month (MonthSemesterID: the month 1-12) (Masters_FeeStructure, USP_mstFeeStructure;
-- Usp_tblfeesGet OnlineFee: the parent portal's fee to pay).
CREATE TABLE mstFeeStructure (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    BranchID INT NULL,
    FeeGroupID INT NOT NULL,
    FeeHeaderID INT NOT NULL,
    MonthSemesterID INT NOT NULL,
    FeeAmount INT NOT NULL DEFAULT 0,
    UserID INT NULL,
    KEY IX_mstFeeStructure (FY, FeeGroupID)
);
