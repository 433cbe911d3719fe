-- A staff member's attendance generated for one month (AttMonthID = calendar month 1-12) of a financial year
-- from the punches (Exam_MonthlyPunchDetails Generate; USP_tblAttStaffPunchDetails).
CREATE TABLE tblAttStaffMonthly (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    AttMonthID INT NOT NULL,
    FY VARCHAR(20) NOT NULL,
    WorkingDays INT NOT NULL DEFAULT 0,
    PresentDays INT NOT NULL DEFAULT 0,
    AbsentDays INT NOT NULL DEFAULT 0,
    GeneratedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_tblAttStaffMonthly (EmpID, AttMonthID, FY)
);
