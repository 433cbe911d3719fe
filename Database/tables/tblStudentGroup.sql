-- The students a group (mstMasters 'Group') is given to in a year (Student_GroupAllocation;
-- USP_tblAdmission BindStudentGroup, DeleteGroup, InsertGroup).
CREATE TABLE tblStudentGroup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    GroupID INT NOT NULL,
    AdmissionID INT NOT NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    UNIQUE KEY UQ_tblStudentGroup (FY, GroupID, AdmissionID)
);
