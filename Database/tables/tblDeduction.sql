-- A pay head's amount for an employee in one month (MonthID = calendar month 1-12) of a financial year
-- (Payroll_Deduction; USP_tblDeduction). FY is the year text.
CREATE TABLE tblDeduction (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    MonthID INT NOT NULL,
    FY VARCHAR(20) NOT NULL,
    PayHeadID INT NOT NULL,
    Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_tblDeduction (EmpID, MonthID, FY, PayHeadID)
);
