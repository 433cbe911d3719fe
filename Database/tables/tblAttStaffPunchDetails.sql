-- Staff punches, one row per employee and day (USP_tblAttStaffPunchDetails): in and out times and where each
-- came from ('M' entered by hand, 'B' from the machine).
CREATE TABLE tblAttStaffPunchDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    AttendanceDate DATE NOT NULL,
    PunchIn TIME NULL,
    PunchOut TIME NULL,
    InSource VARCHAR(5) NULL,
    OutSource VARCHAR(5) NULL,
    ShiftID INT NULL,
    UNIQUE KEY UQ_tblAttStaffPunchDetails (EmpID, AttendanceDate)
);
