DROP PROCEDURE IF EXISTS USP_mstDriver;
DELIMITER //
-- Chosen by Identity:
--   feesbind  (FY, AdmissionNo) the student's admission of the year: ID, AdmissionNo, StudentName, FeeGroupID
--             (Masters_FeeStructure: a college student's fee group)
CREATE PROCEDURE USP_mstDriver(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN AdmissionNo VARCHAR(50)
)
BEGIN
    IF Identity = 'feesbind' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FeeGroupID
        FROM tblAdmission a
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;
    END IF;
END //
DELIMITER ;
