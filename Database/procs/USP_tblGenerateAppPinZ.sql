DROP PROCEDURE IF EXISTS USP_tblGenerateAppPinZ;
DELIMITER //
-- Parents' PINs for the school's mobile app (Control/GenerateAppPin.aspx; table tblGenerateAppPin, UserType 'Parent'),
-- the PIN being the last four digits of the parent's mobile (ParentType 'Father': FMobileNo, 'Mother': MMobileNo):
--   GridBindStudentDetails (BranchID, FY, ClassID, SectionID, AdmissionNo / StudentName (the same text: either),
--                 ParentName, ParentMobileNo, ParentType, InstallType 'INSTALL' (parents with the app: the student has a
--                 TokenID) or 'NOTINSTALL', PageNumber) the year's current students, ten a page, in this column order:
--                 ID, AdmissionNo, StudentName, Class, Section, ParentName, MobileNo, ParentType, AppStatus, BranchID,
--                 FY, PIN (empty: none yet; the page reads it as column 11), count (all that match)
--   GeneratePin   (ID = the admission, FY, ParentType) gives that parent a PIN: returns 11; 10 (nothing saved) when
--                 an app user already has that mobile; 0 when the parent has no mobile or already has a PIN
--   GenerateAll   (FY, ParentType) gives every current student's parent of the year without a PIN one (one per
--                 mobile, not for mobiles an app user has already): rows added
-- A current student is one not cancelled, dropped out or left.
CREATE PROCEDURE USP_tblGenerateAppPinZ(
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
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vType VARCHAR(20) DEFAULT IF(ParentType = 'Mother', 'Mother', 'Father');
    DECLARE vMobile VARCHAR(20);
    DECLARE vBranch INT;

    IF Identity = 'GridBindStudentDetails' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section,
               IF(vType = 'Mother', a.MotherName, a.FatherName) AS ParentName,
               IF(vType = 'Mother', a.MMobileNo, a.FMobileNo) AS MobileNo,
               vType AS ParentType,
               IF(NULLIF(a.TokenID, '') IS NULL, 'NOTINSTALL', 'INSTALL') AS AppStatus,
               a.BranchID, a.FY,
               COALESCE(p.PIN, '') AS PIN,
               COUNT(*) OVER () AS count
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN tblGenerateAppPin p ON p.ID = (SELECT MIN(p2.ID) FROM tblGenerateAppPin p2
                                                WHERE p2.UserType = 'Parent' AND p2.AdmissionID = a.ID AND p2.ParentType = vType)
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(NULLIF(ClassID, ''), '0') IS NULL OR a.AdmitClassID = ClassID)
          AND (NULLIF(NULLIF(SectionID, ''), '0') IS NULL OR a.AdmitSectionID = SectionID)
          AND (NULLIF(AdmissionNo, '') IS NULL OR a.AdmissionNo = AdmissionNo
               OR a.StudentName LIKE CONCAT('%', COALESCE(StudentName, AdmissionNo), '%'))
          AND (NULLIF(ParentName, '') IS NULL
               OR IF(vType = 'Mother', a.MotherName, a.FatherName) LIKE CONCAT('%', ParentName, '%'))
          AND (NULLIF(ParentMobileNo, '') IS NULL
               OR IF(vType = 'Mother', a.MMobileNo, a.FMobileNo) LIKE CONCAT('%', ParentMobileNo, '%'))
          AND (COALESCE(InstallType, '') <> 'INSTALL' OR NULLIF(a.TokenID, '') IS NOT NULL)
          AND (COALESCE(InstallType, '') <> 'NOTINSTALL' OR NULLIF(a.TokenID, '') IS NULL)
        ORDER BY c.OrderID, c.Class, s.FullName, a.StudentName, a.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GeneratePin' THEN
        SELECT NULLIF(TRIM(IF(vType = 'Mother', a.MMobileNo, a.FMobileNo)), ''), a.BranchID INTO vMobile, vBranch
        FROM tblAdmission a
        WHERE a.ID = ID;
        IF vMobile IS NULL
           OR EXISTS (SELECT 1 FROM tblGenerateAppPin p
                      WHERE p.UserType = 'Parent' AND p.AdmissionID = ID AND p.ParentType = vType) THEN
            SELECT 0 AS Result;
        ELSEIF EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.MobileNo = vMobile) THEN
            SELECT 10 AS Result;
        ELSE
            INSERT INTO tblGenerateAppPin (UserType, AdmissionID, ParentType, MobileNo, PIN, BranchID, FY)
            VALUES ('Parent', ID, vType, vMobile, RIGHT(vMobile, 4), vBranch, FY);
            SELECT 11 AS Result;
        END IF;

    ELSEIF Identity = 'GenerateAll' THEN
        INSERT INTO tblGenerateAppPin (UserType, AdmissionID, ParentType, MobileNo, PIN, BranchID, FY)
        SELECT 'Parent', a.ID, vType, m.Mobile, RIGHT(m.Mobile, 4), a.BranchID, FY
        FROM (SELECT TRIM(IF(vType = 'Mother', x.MMobileNo, x.FMobileNo)) AS Mobile, MIN(x.ID) AS AdmissionID
              FROM tblAdmission x
              WHERE x.FY = FY AND x.Cancel = FALSE AND x.DropOut = FALSE AND x.Leaving = FALSE
                AND NULLIF(TRIM(IF(vType = 'Mother', x.MMobileNo, x.FMobileNo)), '') IS NOT NULL
                AND NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p
                                WHERE p.UserType = 'Parent' AND p.AdmissionID = x.ID AND p.ParentType = vType)
              GROUP BY TRIM(IF(vType = 'Mother', x.MMobileNo, x.FMobileNo))) m
        JOIN tblAdmission a ON a.ID = m.AdmissionID
        WHERE NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.MobileNo = m.Mobile);
    END IF;
END //
DELIMITER ;
