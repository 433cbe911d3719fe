DROP PROCEDURE IF EXISTS USP_TblMessageLog;
DELIMITER //
-- The log of sent SMS (table tblMessageLog), chosen by Identity:
--   Insert  (AdmissionNo, Userid, Macaddress, Message, Type, Mobileno[, FY]) logs one message sent
CREATE PROCEDURE USP_TblMessageLog(
    IN Identity VARCHAR(50),
    IN AdmissionNo VARCHAR(50),
    IN Userid INT,
    IN Macaddress VARCHAR(100),
    IN Message TEXT,
    IN Type VARCHAR(200),
    IN Mobileno VARCHAR(500),
    IN FY VARCHAR(20)
)
BEGIN
    IF Identity = 'Insert' THEN
        INSERT INTO tblMessageLog (FY, AdmissionNo, MobileNo, Message, Type, UserID, MacAddress)
        VALUES (FY, AdmissionNo, Mobileno, Message, Type, Userid, Macaddress);
    END IF;
END //
DELIMITER ;
