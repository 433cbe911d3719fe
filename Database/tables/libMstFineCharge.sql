-- Library lending rules per financial year (Usp_libMstFineCharge): for students and for staff
-- (ForWhom 'Student' / 'Employee'), the days a book may be kept and the late fine per day after that.
CREATE TABLE libMstFineCharge (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    ForWhom VARCHAR(20) NOT NULL,
    Days INT NOT NULL,
    LateFinePerDay DECIMAL(12,2) NOT NULL,
    EntryDate DATETIME NULL
);
