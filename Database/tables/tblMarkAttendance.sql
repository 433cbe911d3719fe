-- A staff member's attendance of one month (AttMonth = calendar month 1-12, Year) of a financial year, as the
-- salary takes it (Payroll_MarkAttendance; USP_MarkAttendance): the month's days, Sundays, weekly offs, holidays,
-- working days, days present, days absent (without leave, plus the days cut for coming late), paid holidays, late
-- days, leave days (approved requests), half days and the days paid. Locked rows are no longer changed.
CREATE TABLE tblMarkAttendance (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    AttMonth INT NOT NULL,
    Year INT NULL,
    FY VARCHAR(20) NOT NULL,
    MonthDays DECIMAL(6,1) NOT NULL DEFAULT 0,
    Sunday DECIMAL(6,1) NOT NULL DEFAULT 0,
    WeekOff DECIMAL(6,1) NOT NULL DEFAULT 0,
    HoliDay DECIMAL(6,1) NOT NULL DEFAULT 0,
    WorkingDays DECIMAL(6,1) NOT NULL DEFAULT 0,
    Present DECIMAL(6,1) NOT NULL DEFAULT 0,
    Absent DECIMAL(6,1) NOT NULL DEFAULT 0,
    PaidHoliday DECIMAL(6,1) NOT NULL DEFAULT 0,
    Late DECIMAL(6,1) NOT NULL DEFAULT 0,
    LateAb DECIMAL(6,1) NOT NULL DEFAULT 0,
    AbsentWL DECIMAL(6,1) NOT NULL DEFAULT 0,
    Leaves DECIMAL(6,1) NOT NULL DEFAULT 0,
    HalfDay DECIMAL(6,1) NOT NULL DEFAULT 0,
    WeekOffCome DECIMAL(6,1) NOT NULL DEFAULT 0,
    PaidDays DECIMAL(6,1) NOT NULL DEFAULT 0,
    Locked BOOLEAN NOT NULL DEFAULT FALSE,
    UserID INT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_tblMarkAttendance (EmpID, AttMonth, FY)
);
