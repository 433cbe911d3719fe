DROP PROCEDURE IF EXISTS SP_ChkAdmNoExists;
DELIMITER //
-- (AdmissionNo, Fy[, Userid]) Cnt: how many admissions of that number the year has (Fees_FeeRefund: 0 = no such student).
CREATE PROCEDURE SP_ChkAdmNoExists(
    IN AdmissionNo VARCHAR(50),
    IN Fy VARCHAR(20),
    IN Userid VARCHAR(20)
)
BEGIN
    SELECT COUNT(*) AS Cnt
    FROM tblAdmission a
    WHERE a.FY = Fy AND a.AdmissionNo = TRIM(AdmissionNo);
END //
DELIMITER ;
