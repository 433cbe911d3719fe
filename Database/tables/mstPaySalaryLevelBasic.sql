-- The basic-salary steps of a grade pay level (mstPaySalaryLevel): each with the increment (percent, rounded
-- to IncrementRound) that leads to the next step.
CREATE TABLE mstPaySalaryLevelBasic (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SalaryLevelID INT NOT NULL,
    BasicSalary INT NOT NULL,
    IncrementPer DECIMAL(9,2) NOT NULL DEFAULT 0,
    IncrementRound INT NOT NULL DEFAULT 1,
    UserID INT NULL,
    UNIQUE KEY UQ_mstPaySalaryLevelBasic (SalaryLevelID, BasicSalary)
);
