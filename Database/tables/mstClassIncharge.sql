-- Class-sections a staff member is in charge of for a financial year (USP_mstClassIncharge).
CREATE TABLE mstClassIncharge (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    EmpID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    UNIQUE KEY UQ_mstClassIncharge (FY, EmpID, ClassID, SectionID)
);
