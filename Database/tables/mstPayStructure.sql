-- An employee's pay structure (Payroll_PayHead; USP_mstPayStructure): each pay head's equation from its
-- effective date. PayEquation is the equation as typed ('%' as '/100'), TxtForEquation the bracketed form
-- the page builds from it; Active = the head is included in the salary.
CREATE TABLE mstPayStructure (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PayGroupID INT NULL,
    EmpID INT NOT NULL,
    PayHeadID INT NOT NULL,
    EffectiveDate DATE NULL,
    PayEquation VARCHAR(1000) NULL,
    TxtForEquation VARCHAR(1000) NULL,
    Active BOOLEAN NOT NULL DEFAULT TRUE
);
