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
    -- The registration fee paid online with the online admission form (USP_tblRegistrationOnline GetREGISTRATIONamount).
    RegistrationCharge INT NOT NULL DEFAULT 0,
    -- How the year's transport fee is taken (USP_mstBranch CheckTranFeeType): 'C' with the regular fee, 'I' on its own
    -- (Fees_FeeCollection); none: 'I'.
    TransportFeeType CHAR(1) NULL,
    UNIQUE KEY UQ_mstBranchFYSetting_Branch_FY (BranchID, FY),
    -- The parent portal's settings for the year (Masters_Branch): report card and unit marks shown to parents (Rcvpp),
    -- online fee payment (OnlineFee), fees of the last year payable online (AllowLastYearFee), a check of the last
    -- year's unpaid fees before paying (PrevPayment), all 'YES'/'NO', and the month (1-12) fees must be paid up to
    -- before live classes open (OnlineClassFeeMonthId; USP_Parent GetDetails, CheckLastYearFee).
    Rcvpp VARCHAR(10) NULL,
    OnlineFee VARCHAR(10) NULL,
    AllowLastYearFee VARCHAR(10) NULL,
    PrevPayment VARCHAR(10) NULL,
    OnlineClassFeeMonthId INT NULL
);
