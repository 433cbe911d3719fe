-- Pay heads (Payroll_mstPayHead; USP_MstPayHeads). HeadType 'F' fixed amount or 'V' variable (an equation of
-- other heads' codes); PayType 'Earning' or 'Deduction' (Payroll_Deduction lists a type's heads); IsSlab
-- 'Yes' when the amount is taken from the head's slabs (mstPayHeadSlab); Active = the head is included.
CREATE TABLE mstPayHeads (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PayCode VARCHAR(50) NOT NULL,
    PayDesc VARCHAR(200) NOT NULL,
    HeadType VARCHAR(5) NULL,
    ApplyTo VARCHAR(5) NULL,
    PayType VARCHAR(50) NULL,
    PayEquation VARCHAR(1000) NULL,
    TxtForEquation VARCHAR(1000) NULL,
    PresenceDependent VARCHAR(10) NULL,
    Taxable VARCHAR(10) NULL,
    PrintOrderInPaySlip INT NULL,
    ShowOnPaySlip VARCHAR(10) NULL,
    IsSlab VARCHAR(5) NOT NULL DEFAULT 'No',
    Active BOOLEAN NOT NULL DEFAULT TRUE,
    UNIQUE KEY UQ_mstPayHeads_PayCode (PayCode)
);
