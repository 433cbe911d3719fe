-- Late fee by days overdue (Masters_LateFeeChargeDay, USP_mstFeeLateChargeDays): a branch's and year's slabs
-- FromDays..ToDays, each with its late fee charge.
CREATE TABLE mstFeeLateChargeDays (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NOT NULL,
    FY VARCHAR(20) NULL,
    FYID INT NULL,
    FromDays INT NOT NULL,
    ToDays INT NOT NULL,
    LateFeeCharge DECIMAL(12,2) NOT NULL DEFAULT 0
);
