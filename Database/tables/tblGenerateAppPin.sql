-- Users of the school's mobile app (Control/GenerateAppPin.aspx, Control/SchoolAppParent.aspx: parents, PIN = the
-- mobile's last four digits; Control/EmployeeAppUser.aspx: staff): UserType 'Parent' (AdmissionID, ParentType
-- 'Father' / 'Mother') or 'Staff' (EmpID); the app signs in with MobileNo and PIN (AppServices/UserDelete.aspx,
-- USP_Parent DeleteUser, removes one). BranchID is the student's / employee's branch.
CREATE TABLE tblGenerateAppPin (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserType VARCHAR(20) NOT NULL,
    AdmissionID INT NULL,
    EmpID INT NULL,
    ParentType VARCHAR(20) NULL,
    MobileNo VARCHAR(20) NOT NULL,
    PIN VARCHAR(20) COLLATE utf8mb4_bin NOT NULL,
    BranchID INT NULL,
    FY VARCHAR(20) NULL,
    CreatedOn DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblGenerateAppPin_MobileNo (MobileNo),
    KEY IX_tblGenerateAppPin_AdmissionID (AdmissionID),
    KEY IX_tblGenerateAppPin_EmpID (EmpID)
);
