DROP PROCEDURE IF EXISTS USP_tblGenerateAppPin;
DELIMITER //
-- Parents' PINs for the school's mobile app, second page (Control/SchoolAppParent.aspx; table tblGenerateAppPin):
--   GridBindStudentDetails  the same list as USP_tblGenerateAppPinZ (its columns; PIN is column 11)
--   GeneratePin  (ID = the admission, FY, ParentType 'Father' / 'Mother') gives that parent a PIN, the last four digits
--                of the parent's mobile: one row added; none when the parent has no mobile or a PIN already, or an
--                app user already has that mobile
CREATE PROCEDURE USP_tblGenerateAppPin(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN AdmissionNo VARCHAR(200),
    IN StudentName VARCHAR(200),
    IN ParentName VARCHAR(200),
    IN ParentMobileNo VARCHAR(20),
    IN ParentType VARCHAR(20),
    IN InstallType VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vType VARCHAR(20) DEFAULT IF(ParentType = 'Mother', 'Mother', 'Father');

    IF Identity = 'GridBindStudentDetails' THEN
        CALL USP_tblGenerateAppPinZ(Identity, ID, BranchID, FY, ClassID, SectionID, AdmissionNo, StudentName,
                                    ParentName, ParentMobileNo, ParentType, InstallType, PageNumber);

    ELSEIF Identity = 'GeneratePin' THEN
        INSERT INTO tblGenerateAppPin (UserType, AdmissionID, ParentType, MobileNo, PIN, BranchID, FY)
        SELECT 'Parent', a.ID, vType, m.Mobile, RIGHT(m.Mobile, 4), a.BranchID, FY
        FROM tblAdmission a
        JOIN (SELECT x.ID, NULLIF(TRIM(IF(vType = 'Mother', x.MMobileNo, x.FMobileNo)), '') AS Mobile
              FROM tblAdmission x WHERE x.ID = ID) m ON m.ID = a.ID
        WHERE m.Mobile IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p
                          WHERE p.UserType = 'Parent' AND p.AdmissionID = a.ID AND p.ParentType = vType)
          AND NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.MobileNo = m.Mobile);
    END IF;
END //
DELIMITER ;
