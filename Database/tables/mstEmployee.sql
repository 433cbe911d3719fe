-- Staff (USP_mstAssignClassTeacher / SP_CreateNoticeBoard BindTeacher: ID, EmpFullName); TokenID is the
-- staff app's push-notification token.
CREATE TABLE mstEmployee (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    EmpFullName VARCHAR(200) NOT NULL,
    TokenID VARCHAR(500) NULL,
    -- Staff code, mobile, birth date and service type ('Teaching', 'Non Teaching') (Usp_MasterBindData GetEmpSms).
    EmpCode VARCHAR(50) NULL,
    EmpMobileNo1 VARCHAR(20) NULL,
    DateBirth DATE NULL,
    ServiceType VARCHAR(50) NULL,
    -- The staff member's department (mstMasters 'Department') (Usp_MasterBindData GetEmpSms Deptid).
    DepartmentID INT NULL
);
