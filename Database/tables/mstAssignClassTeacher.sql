-- Class teacher / incharge of a class-section for a financial year (USP_mstAssignClassTeacher Update, GetData).
CREATE TABLE mstAssignClassTeacher (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    EmpID INT NOT NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    IsCT VARCHAR(10) NULL,
    IsIncharge VARCHAR(10) NULL,
    UNIQUE KEY UQ_mstAssignClassTeacher_FY_Emp (FY, EmpID)
);
