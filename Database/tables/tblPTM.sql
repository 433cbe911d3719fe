-- Attendance at a parent-teacher meeting (Student_PTMAttendance, Usp_tblPTM): one row a student and meeting date;
-- Attendance 'P' present, 'A' absent, with the teacher's and the parent's remarks.
CREATE TABLE tblPTM (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    AdmissionID INT NOT NULL,
    PtmDate DATE NOT NULL,
    Attendance VARCHAR(5) NULL,
    TeacherRemarks VARCHAR(1000) NULL,
    ParentRemarks VARCHAR(1000) NULL,
    UserID INT NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_tblPTM (AdmissionID, PtmDate)
);
