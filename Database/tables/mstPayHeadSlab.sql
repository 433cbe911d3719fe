-- Slabs of a pay head (Payroll_PayHeadSlab; USP_mstPayHeadSlab): an amount from FromAmount to ToAmount
-- takes SlabPercent of itself.
CREATE TABLE mstPayHeadSlab (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PayHeadID INT NOT NULL,
    FromAmount DECIMAL(18,2) NOT NULL,
    ToAmount DECIMAL(18,2) NOT NULL,
    SlabPercent DECIMAL(9,2) NOT NULL
);
