-- A staff member's salary of one month (PayMonth = calendar month 1-12, Year) of a financial year, generated from
-- the month's attendance (tblMarkAttendance) and pay structure (Payroll_Salary; USP_SalaryGenerate): days paid of
-- the month's days, the earnings, the deductions and the net pay. Its pay heads' amounts are in tblSalaryDetails.
-- Locked salaries are no longer deleted.
CREATE TABLE tblSalary (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    BranchID INT NULL,
    PayMonth INT NOT NULL,
    Year INT NULL,
    FY VARCHAR(20) NOT NULL,
    MonthDays DECIMAL(6,1) NOT NULL DEFAULT 0,
    PaidDays DECIMAL(6,1) NOT NULL DEFAULT 0,
    Earnings DECIMAL(18,2) NOT NULL DEFAULT 0,
    Deductions DECIMAL(18,2) NOT NULL DEFAULT 0,
    NetPay DECIMAL(18,2) NOT NULL DEFAULT 0,
    Locked BOOLEAN NOT NULL DEFAULT FALSE,
    UserID INT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_tblSalary (EmpID, PayMonth, FY)
);
