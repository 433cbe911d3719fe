-- Grade pay levels (Payroll_GradePayLevel; Usp_mstPaySalaryLevel); their basic-salary steps are in
-- mstPaySalaryLevelBasic.
CREATE TABLE mstPaySalaryLevel (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ShortName VARCHAR(50) NOT NULL,
    FullName VARCHAR(200) NOT NULL,
    UserID INT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_mstPaySalaryLevel_ShortName (ShortName)
);
