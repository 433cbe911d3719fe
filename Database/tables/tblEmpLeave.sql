-- Staff leave requests (Payroll_EmpLeave; USP_tblEmpLeave). LeaveID is a leave type (mstMasters 'LeaveType');
-- HalfDay 'FD' full days, 'FH' first half, 'SH' second half of one day; HrApprove NULL while pending, then
-- 'Approved' or 'Rejected' with HrRemarks and the deciding user (ApprovedBy).
CREATE TABLE tblEmpLeave (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    EmpID INT NOT NULL,
    LeaveID INT NOT NULL,
    FromDate DATE NOT NULL,
    ToDate DATE NOT NULL,
    LeaveDays DECIMAL(6,1) NOT NULL DEFAULT 0,
    HalfDay VARCHAR(5) NOT NULL DEFAULT 'FD',
    LeaveReason VARCHAR(500) NULL,
    HrApprove VARCHAR(20) NULL,
    HrRemarks VARCHAR(500) NULL,
    ApprovedBy INT NULL,
    ApprovedOn DATETIME NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblEmpLeave_Emp (EmpID, FromDate)
);
