-- The working days of a department (Payroll_Department, USP_mstDepartment; departments are mstMasters 'Department'):
-- one row a week of the month (Week 1-5), Sun..Sat 1 a working day, 0 not.
CREATE TABLE mstDepartmentWeek (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DeptID INT NOT NULL,
    Week INT NOT NULL,
    Sun INT NOT NULL DEFAULT 0,
    Mon INT NOT NULL DEFAULT 0,
    Tue INT NOT NULL DEFAULT 0,
    Wed INT NOT NULL DEFAULT 0,
    Thu INT NOT NULL DEFAULT 0,
    Fri INT NOT NULL DEFAULT 0,
    Sat INT NOT NULL DEFAULT 0,
    UNIQUE KEY UQ_mstDepartmentWeek (DeptID, Week)
);
