-- Holidays and other marked days of the student calendar (Payroll_Holiday, USP_mstStudentCalendar): SymbolID is
-- the mstAttSymbol the days take; Classes counts the class-sections in mstStudentCalendarClass.
CREATE TABLE mstStudentCalendar (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BranchID INT NULL,
    SymbolID INT NULL,
    HolidayName VARCHAR(200) NOT NULL,
    FromDate DATE NOT NULL,
    ToDate DATE NOT NULL,
    Classes INT NOT NULL DEFAULT 0,
    UserID INT NULL,
    EntryDate DATETIME NULL
);
