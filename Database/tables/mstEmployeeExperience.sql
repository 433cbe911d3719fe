-- An employee's earlier jobs (Payroll_Employee; USP_mstEmployee SaveWorkExperiance ...): JobDesc is the
-- mstMasters 'Designation' held there.
CREATE TABLE mstEmployeeExperience (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    Employer VARCHAR(200) NULL,
    JobDesc INT NULL,
    FromDate DATE NULL,
    ToDate DATE NULL,
    StartSalary DECIMAL(18,2) NULL,
    LastSalary DECIMAL(18,2) NULL,
    ReasonForLeaving VARCHAR(500) NULL
);
