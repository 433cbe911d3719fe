DROP PROCEDURE IF EXISTS USP_ParentLoginUser;
DELIMITER //
-- Sign-ins of parents (parent portal) and staff (the school's mobile app), chosen by Identity:
--   GetStudentDetails  (BranchID, FY, ClassID, SectionID, AdmissionNo / StudentName (the same text: either), ParentName,
--                      ParentMobileNo, PageNumber) the year's current students, ten a page: ID, AdmissionNo,
--                      StudentName, FatherName, Class, Section, MobileNo (SMSALERT), SPassword (the parents' portal
--                      password, USP_Parent CheckParentLogin), count (Control/ParentLoginUser.aspx)
--   Updatepassword     (ID = the admission, Password) sets the parents' portal password of that admission
--   EmpAppUser         (BranchID, EmpCode / EmpName (the same text: either), MobileNo, InstallType 'INSTALL' (staff with
--                      the app: a TokenID) or 'NOTINSTALL', PageNumber) the branch's current staff, ten a page: ID,
--                      EmpCode, EmpFullName, MobileNo (the app user's, else the employee's), PIN (empty: no app user),
--                      AppStatus, count (Control/EmployeeAppUser.aspx; app users: tblGenerateAppPin, UserType 'Staff')
--   GeneratePin        (ID = the employee, BranchID, Password = the PIN, FY) makes the employee an app user with the
--                      employee's mobile: returns the new app user's ID; 0 (nothing saved) when the employee has no
--                      mobile, is an app user already, or an app user has that mobile
--   UpdateEMPPin       (EMPID, Password, MobileNo) sets the employee's app PIN and mobile
--   Delete             (ID = the employee) removes the employee's app user
--   GenerateAll        (BranchID, FY) makes every current employee of the branch with a mobile (one not used by an app
--                      user) an app user with PIN 1234: rows added
-- A current student is one not cancelled, dropped out or left; a current employee one without a leaving date.
CREATE PROCEDURE USP_ParentLoginUser(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN EMPID INT,
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN AdmissionNo VARCHAR(200),
    IN StudentName VARCHAR(200),
    IN ParentName VARCHAR(200),
    IN ParentMobileNo VARCHAR(20),
    IN EmpCode VARCHAR(200),
    IN EmpName VARCHAR(200),
    IN MobileNo VARCHAR(20),
    IN InstallType VARCHAR(20),
    IN Password VARCHAR(100),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GetStudentDetails' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section,
               a.SMSALERT AS MobileNo, COALESCE(a.SPassword, '') AS SPassword,
               COUNT(*) OVER () AS count
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(NULLIF(ClassID, ''), '0') IS NULL OR a.AdmitClassID = ClassID)
          AND (NULLIF(NULLIF(SectionID, ''), '0') IS NULL OR a.AdmitSectionID = SectionID)
          AND (NULLIF(AdmissionNo, '') IS NULL OR a.AdmissionNo = AdmissionNo
               OR a.StudentName LIKE CONCAT('%', COALESCE(StudentName, AdmissionNo), '%'))
          AND (NULLIF(ParentName, '') IS NULL OR a.FatherName LIKE CONCAT('%', ParentName, '%')
               OR a.MotherName LIKE CONCAT('%', ParentName, '%'))
          AND (NULLIF(ParentMobileNo, '') IS NULL OR a.SMSALERT LIKE CONCAT('%', ParentMobileNo, '%')
               OR a.FMobileNo LIKE CONCAT('%', ParentMobileNo, '%') OR a.MMobileNo LIKE CONCAT('%', ParentMobileNo, '%'))
        ORDER BY c.OrderID, c.Class, s.FullName, a.StudentName, a.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Updatepassword' THEN
        UPDATE tblAdmission a SET a.SPassword = NULLIF(Password, '') WHERE a.ID = ID;

    ELSEIF Identity = 'EmpAppUser' THEN
        SELECT e.ID, e.EmpCode, e.EmpFullName, COALESCE(p.MobileNo, e.EmpMobileNo1) AS MobileNo,
               COALESCE(p.PIN, '') AS PIN,
               IF(NULLIF(e.TokenID, '') IS NULL, 'NOTINSTALL', 'INSTALL') AS AppStatus,
               COUNT(*) OVER () AS count
        FROM mstEmployee e
        LEFT JOIN tblGenerateAppPin p ON p.ID = (SELECT MIN(p2.ID) FROM tblGenerateAppPin p2
                                                WHERE p2.UserType = 'Staff' AND p2.EmpID = e.ID)
        WHERE e.DateLeaving IS NULL
          AND (NULLIF(BranchID, '') IS NULL OR e.BranchID = BranchID)
          AND (NULLIF(EmpCode, '') IS NULL OR e.EmpCode = EmpCode
               OR e.EmpFullName LIKE CONCAT('%', COALESCE(EmpName, EmpCode), '%'))
          AND (NULLIF(MobileNo, '') IS NULL OR e.EmpMobileNo1 LIKE CONCAT('%', MobileNo, '%')
               OR p.MobileNo LIKE CONCAT('%', MobileNo, '%'))
          AND (COALESCE(InstallType, '') <> 'INSTALL' OR NULLIF(e.TokenID, '') IS NOT NULL)
          AND (COALESCE(InstallType, '') <> 'NOTINSTALL' OR NULLIF(e.TokenID, '') IS NULL)
        ORDER BY e.EmpFullName, e.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GeneratePin' THEN
        INSERT INTO tblGenerateAppPin (UserType, EmpID, MobileNo, PIN, BranchID, FY)
        SELECT 'Staff', e.ID, TRIM(e.EmpMobileNo1), Password, e.BranchID, FY
        FROM mstEmployee e
        WHERE e.ID = ID
          AND NULLIF(TRIM(e.EmpMobileNo1), '') IS NOT NULL
          AND NULLIF(Password, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.UserType = 'Staff' AND p.EmpID = e.ID)
          AND NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.MobileNo = TRIM(e.EmpMobileNo1));
        SELECT IF(ROW_COUNT() > 0, LAST_INSERT_ID(), 0) AS ID;

    ELSEIF Identity = 'UpdateEMPPin' THEN
        UPDATE tblGenerateAppPin p
        SET p.PIN = Password, p.MobileNo = COALESCE(NULLIF(TRIM(MobileNo), ''), p.MobileNo)
        WHERE p.UserType = 'Staff' AND p.EmpID = EMPID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM tblGenerateAppPin WHERE tblGenerateAppPin.UserType = 'Staff' AND tblGenerateAppPin.EmpID = ID;

    ELSEIF Identity = 'GenerateAll' THEN
        INSERT INTO tblGenerateAppPin (UserType, EmpID, MobileNo, PIN, BranchID, FY)
        SELECT 'Staff', e.ID, m.Mobile, '1234', e.BranchID, FY
        FROM (SELECT TRIM(x.EmpMobileNo1) AS Mobile, MIN(x.ID) AS EmpID
              FROM mstEmployee x
              WHERE x.DateLeaving IS NULL
                AND (NULLIF(BranchID, '') IS NULL OR x.BranchID = BranchID)
                AND NULLIF(TRIM(x.EmpMobileNo1), '') IS NOT NULL
                AND NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.UserType = 'Staff' AND p.EmpID = x.ID)
              GROUP BY TRIM(x.EmpMobileNo1)) m
        JOIN mstEmployee e ON e.ID = m.EmpID
        WHERE NOT EXISTS (SELECT 1 FROM tblGenerateAppPin p WHERE p.MobileNo = m.Mobile);
    END IF;
END //
DELIMITER ;
