-- The ceiling (sealing) of a pay head such as PF from a date (Payroll_Sealing; USP_mstPayHeadSlab): when the
-- head's monthly amount is above MaxAmount it is taken as PayEquation worked out (a number or a calculation of
-- numbers, e.g. 15000*12/100), or as MaxAmount when there is no equation (USP_SalaryGenerate).
CREATE TABLE mstPayHeadSealing (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PayHeadID INT NOT NULL,
    MaxAmount DECIMAL(18,2) NOT NULL,
    PayEquation VARCHAR(1000) NULL,
    Wef DATE NOT NULL,
    UserID INT NULL,
    UNIQUE KEY UQ_mstPayHeadSealing (PayHeadID, Wef)
);
