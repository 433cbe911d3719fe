-- A student's other exam details for a financial year (USP_tblExamHWAR): attendance obtained and maximum per
-- term and at the PTM.
CREATE TABLE tblExamHWAR (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    AdmissionID INT NOT NULL,
    Term1ObtAttendance VARCHAR(20) NULL,
    Term1MaxAttendance VARCHAR(20) NULL,
    Term2ObtAttendance VARCHAR(20) NULL,
    Term2MaxAttendance VARCHAR(20) NULL,
    Term3ObtAttendance VARCHAR(20) NULL,
    Term3MaxAttendance VARCHAR(20) NULL,
    PTMObtAtt VARCHAR(20) NULL,
    PTMMaxAtt VARCHAR(20) NULL,
    UNIQUE KEY UQ_tblExamHWAR (FY, AdmissionID)
);
