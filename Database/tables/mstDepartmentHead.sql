-- The head of a department (mstMasters 'Department') in a branch (_AssignDeptHead, USP_mstDepartment *DeptHead).
CREATE TABLE mstDepartmentHead (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    DepartmentID INT NOT NULL,
    EmpID INT NOT NULL
);
