-- Holidays of a financial year (Control_Holiday, Payroll_Holiday; USP_mstAttHoliday). FY is the year text.
CREATE TABLE mstAttHoliday (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BranchID INT NULL,
    HolidayName VARCHAR(200) NOT NULL,
    FromDate DATE NOT NULL,
    ToDate DATE NOT NULL
);
