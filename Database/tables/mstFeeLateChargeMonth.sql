-- Late-fee-per-month settings of a branch and financial year (USP_mstFeeLateChargeMonth Delete).
CREATE TABLE mstFeeLateChargeMonth (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    FYID INT NULL
);
