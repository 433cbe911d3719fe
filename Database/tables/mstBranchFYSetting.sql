-- A branch's settings for one financial year (Masters_Branch, USP_mstBranchFYSetting). FY is the year text
-- ('2025-2026') the pages keep in Session["FY"].
CREATE TABLE mstBranchFYSetting (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NOT NULL,
    FY VARCHAR(20) NOT NULL,
    FyStartDate DATE NULL,
    FyEndDate DATE NULL,
    LateChargeType VARCHAR(50) NULL,
    AttendencePerday VARCHAR(10) NULL,
    TransportType VARCHAR(50) NULL,
    TptFixedPrice DECIMAL(18,2) NOT NULL DEFAULT 0,
    TptFixedPriceP DECIMAL(18,2) NOT NULL DEFAULT 0,
    TptFixedPriceD DECIMAL(18,2) NOT NULL DEFAULT 0,
    LateChargeStartFrom VARCHAR(10) NULL,
    AdmissionStartNo VARCHAR(50) NULL,
    ReadmitCharge INT NOT NULL DEFAULT 0,
    FeeRptStartNo INT NOT NULL DEFAULT 0,
    AgeOnDate DATE NULL,
    LateChargePerDay INT NOT NULL DEFAULT 0,
    ChequeBounceCharges INT NOT NULL DEFAULT 0,
    UNIQUE KEY UQ_mstBranchFYSetting_Branch_FY (BranchID, FY)
);
