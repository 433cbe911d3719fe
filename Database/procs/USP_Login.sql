DROP PROCEDURE IF EXISTS USP_Login;
DELIMITER //
-- Sign-in and rights, chosen by Identity:
--   Checkuser             (UserName, Password) EmpID, UserType of an active user with that password; no row otherwise
--   GetFY                 table 0: licence (LicenceTo, LicenceAddress, ContactNo, Logo); table 1: years (ID, FY)
--   ModulePermision       (UserName, Password) FrontDesk, Result, Library, Payroll, Attendance, Inventory, TimeTable, Active
--   CheckPermission       (UserName, Password, MenuName[, FYID]) UADD, UEDIT, UDELETE, UPRINT, UVIEW of the user's role
--                         on that menu entry (every right for an Admin); no row when none is granted
--   CheckModulePermission (UserName, Password, MenuName = module) the same rights, any menu entry of that module
--   CheckPaymentStatus    Schoolname, Duedate, Days (left until Duedate), PaidStatus, AlertMsg, Email, AccountContact
--   GetBaseUrl            ApiBaseUrl
CREATE PROCEDURE USP_Login(
    IN Identity VARCHAR(50),
    IN UserName VARCHAR(100),
    IN Password VARCHAR(100),
    IN MenuName VARCHAR(200),
    IN FYID VARCHAR(20)
)
BEGIN
    DECLARE vUserID INT DEFAULT NULL;
    DECLARE vUserType VARCHAR(20) DEFAULT NULL;
    DECLARE vRoleID INT DEFAULT NULL;
    DECLARE vFound INT DEFAULT 0;
    -- BOOLEAN variables come back as booleans (True/False); aggregates over BOOLEAN columns would not.
    DECLARE UADD BOOLEAN DEFAULT FALSE;
    DECLARE UEDIT BOOLEAN DEFAULT FALSE;
    DECLARE UDELETE BOOLEAN DEFAULT FALSE;
    DECLARE UPRINT BOOLEAN DEFAULT FALSE;
    DECLARE UVIEW BOOLEAN DEFAULT FALSE;

    IF Identity = 'Checkuser' THEN
        SELECT u.EmpID, u.UserType
        FROM mstUser u
        WHERE u.UserName = UserName
          AND u.Password = Password COLLATE utf8mb4_bin
          AND u.Active = TRUE;

    ELSEIF Identity = 'GetFY' THEN
        SELECT l.LicenceTo, l.LicenceAddress, l.ContactNo, l.Logo
        FROM mstLicense l
        ORDER BY l.ID
        LIMIT 1;
        SELECT f.ID, f.FY
        FROM mstFinancialYear f
        ORDER BY f.FY DESC;

    ELSEIF Identity = 'ModulePermision' THEN
        SELECT mp.FrontDesk, mp.Result, mp.Library, mp.Payroll, mp.Attendance, mp.Inventory, mp.TimeTable, u.Active
        FROM mstUser u
        LEFT JOIN mstModulePermission mp ON mp.UserID = u.ID
        WHERE u.UserName = UserName
          AND u.Password = Password COLLATE utf8mb4_bin
        LIMIT 1;

    ELSEIF Identity IN ('CheckPermission', 'CheckModulePermission') THEN
        SELECT u.ID, u.UserType, u.RoleID INTO vUserID, vUserType, vRoleID
        FROM mstUser u
        WHERE u.UserName = UserName
          AND u.Password = Password COLLATE utf8mb4_bin
          AND u.Active = TRUE
        LIMIT 1;

        IF vUserID IS NOT NULL AND UPPER(vUserType) = 'ADMIN' THEN
            SET vFound = 1, UADD = TRUE, UEDIT = TRUE, UDELETE = TRUE, UPRINT = TRUE, UVIEW = TRUE;
        ELSEIF vUserID IS NOT NULL THEN
            SELECT COUNT(*), COALESCE(MAX(rp.UADD), 0), COALESCE(MAX(rp.UEDIT), 0), COALESCE(MAX(rp.UDELETE), 0),
                   COALESCE(MAX(rp.UPRINT), 0), COALESCE(MAX(rp.UVIEW), 0)
              INTO vFound, UADD, UEDIT, UDELETE, UPRINT, UVIEW
            FROM mstRolePermission rp
            JOIN mstMenu m ON m.ID = rp.MenuID
            WHERE rp.RoleID = vRoleID
              AND ((Identity = 'CheckPermission' AND m.MenuName = MenuName)
                OR (Identity = 'CheckModulePermission' AND m.Menu = MenuName));
        END IF;

        -- One row when the user has rights on the entry, none otherwise (the pages then deny every right).
        SELECT UADD AS UADD, UEDIT AS UEDIT, UDELETE AS UDELETE, UPRINT AS UPRINT, UVIEW AS UVIEW
        FROM (SELECT 1 AS One) x
        WHERE vFound > 0;

    ELSEIF Identity = 'CheckPaymentStatus' THEN
        SELECT p.Schoolname,
               DATE_FORMAT(p.Duedate, '%d/%m/%Y') AS Duedate,
               DATEDIFF(p.Duedate, CURDATE()) AS Days,
               p.PaidStatus, p.AlertMsg, p.Email, p.AccountContact
        FROM tblPaymentStatus p
        ORDER BY p.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'GetBaseUrl' THEN
        SELECT b.ApiBaseUrl
        FROM mstApiBaseUrl b
        ORDER BY b.ID
        LIMIT 1;
    END IF;
END //
DELIMITER ;
