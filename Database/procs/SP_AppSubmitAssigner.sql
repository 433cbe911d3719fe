DROP PROCEDURE IF EXISTS SP_AppSubmitAssigner;
DELIMITER //
-- A student's answer to an online assignment (tblHomeWork ID AssignmentID), uploaded from the parent portal:
-- PicURL is the file's path on the FTP server.
CREATE PROCEDURE SP_AppSubmitAssigner(
    IN AssignmentID INT,
    IN PicURL VARCHAR(500),
    IN AdmissionID INT,
    IN FY VARCHAR(20)
)
BEGIN
    INSERT INTO tblAssignmentSubmission (AssignmentID, AdmissionID, FY, PicURL)
    SELECT h.ID, AdmissionID, FY, PicURL
    FROM tblHomeWork h
    WHERE h.ID = AssignmentID;
END //
DELIMITER ;
