-- An employee's qualifications (Payroll_Employee; USP_mstEmployee SaveQualification ...): QualID is the
-- mstMasters 'QUALIFICATION' entry, QualFrom the board or university, Percentage the marks or grade.
CREATE TABLE mstEmployeeQualification (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpID INT NOT NULL,
    QualID INT NOT NULL,
    QualYear VARCHAR(10) NULL,
    QualFrom VARCHAR(200) NULL,
    Subject VARCHAR(500) NULL,
    Percentage VARCHAR(20) NULL,
    UNIQUE KEY UQ_mstEmployeeQualification (EmpID, QualID)
);
