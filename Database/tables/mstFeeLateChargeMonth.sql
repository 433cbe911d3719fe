-- Late-fee-per-month settings of a branch and financial year (USP_mstFeeLateChargeMonth; Fees_FeeLateChargeMonth):
-- the late fee charged when paying in the fee's own month and when paying in a later month.
CREATE TABLE mstFeeLateChargeMonth (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    FYID INT NULL,
    FY VARCHAR(20) NULL,
    LateFeeinSameMonth INT NOT NULL DEFAULT 0,
    LateFeeinAfterMonths INT NOT NULL DEFAULT 0
);
