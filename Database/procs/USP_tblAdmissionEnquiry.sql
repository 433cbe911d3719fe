DROP PROCEDURE IF EXISTS USP_tblAdmissionEnquiry;
DELIMITER //
-- Admission enquiries (tblAdmissionEnquiry), chosen by Identity:
--   Insert  (StudentName, Class = the class's name, CurrentSchoolName, FatherName, Address, MobileNO, ReferenceBY,
--           DateofBirth) keeps the enquiry, dated today: its ID
CREATE PROCEDURE USP_tblAdmissionEnquiry(
    IN Identity VARCHAR(50),
    IN StudentName VARCHAR(200),
    IN Class VARCHAR(100),
    IN CurrentSchoolName VARCHAR(300),
    IN FatherName VARCHAR(200),
    IN Address VARCHAR(500),
    IN MobileNO VARCHAR(20),
    IN ReferenceBY VARCHAR(200),
    IN DateofBirth VARCHAR(20)
)
BEGIN
    IF Identity = 'Insert' THEN
        INSERT INTO tblAdmissionEnquiry (EnquiryDate, StudentName, Class, CurrentSchoolName, FatherName, Address, MobileNO,
                                         ReferenceBY, DateofBirth)
        VALUES (CURDATE(), StudentName, Class, CurrentSchoolName, FatherName, Address, MobileNO, ReferenceBY, DateofBirth);
        SELECT LAST_INSERT_ID() AS ID;
    END IF;
END //
DELIMITER ;
