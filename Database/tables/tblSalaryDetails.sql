-- The pay heads' amounts of a month's salary (tblSalary, by EmpID, PayMonth, FY): each head of the employee's
-- pay structure (worked out, paid for the days paid when the head is presence dependent, sealed by
-- mstPayHeadSealing) and the month's other amounts of a head (tblDeduction) (USP_SalaryGenerate).
CREATE TABLE tblSalaryDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    PayMonth INT NOT NULL,
    FY VARCHAR(20) NOT NULL,
    PayHeadID INT NOT NULL,
    PayType VARCHAR(50) NULL,
    Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
    KEY IX_tblSalaryDetails (EmpID, PayMonth, FY)
);
