-- A student's answer to an online assignment (tblHomeWork), uploaded from the parent portal (SP_AppSubmitAssigner):
-- PicURL is the file's path on the FTP server.
CREATE TABLE tblAssignmentSubmission (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AssignmentID INT NOT NULL,
    AdmissionID INT NOT NULL,
    FY VARCHAR(20) NULL,
    PicURL VARCHAR(500) NULL,
    SubmitDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblAssignmentSubmission (AssignmentID, AdmissionID)
);
