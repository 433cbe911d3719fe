-- Leave days allowed of a leave type (mstMasters 'LeaveType') from FromDate to ToDate, to a whole department
-- (DeptID, EmpID 0) or to one employee (EmpID, DeptID 0) (Payroll_LeaveAllocation; USP_tblEmpLeave).
CREATE TABLE mstLeaveAllocation (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LeaveTypeID INT NOT NULL,
    DeptID INT NOT NULL DEFAULT 0,
    EmpID INT NOT NULL DEFAULT 0,
    FromDate DATE NOT NULL,
    ToDate DATE NOT NULL,
    Days DECIMAL(6,1) NOT NULL,
    UserID INT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
