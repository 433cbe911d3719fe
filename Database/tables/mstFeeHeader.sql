-- Fee heads (Masters_FeeHeaderName, USP_mstFeeHeader): a head's name and code, whether it is taken once or monthly
-- (FeeTakenFrom), optional, its order and whether the receipt shows it. Usp_tblfeesGet lists a student's fees by head.
CREATE TABLE mstFeeHeader (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FeeHeaderName VARCHAR(200) NOT NULL,
    FeeHeaderCode VARCHAR(50) NULL,
    FeeTakenFrom VARCHAR(50) NULL,
    IsOptional VARCHAR(10) NULL,
    OrderID INT NULL,
    ShowInReceipt VARCHAR(10) NULL,
    -- Masters_FeeHeaderName: the branch and year a head was made in, and whether fee collection may change
    -- its concession / its fee ('Yes'/'No', USP_mstFeeHeader CheckEditConcession).
    BranchID INT NULL,
    FY VARCHAR(20) NULL,
    FYID INT NULL,
    EditConcession VARCHAR(10) NULL,
    EditFee VARCHAR(10) NULL
);
