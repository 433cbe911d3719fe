DROP PROCEDURE IF EXISTS USP_mstUser;
DELIMITER //
-- Sign-in users (User.aspx; tables mstUser, mstModulePermission, mstUserBranch, which USP_Login reads), by Identity:
--   BindRole        (TableName = 'UserRole') the roles (mstMasters): ID, FullName
--   BindddlEmp      the current employees without a sign-in user: ID, EmpFullName
--   BindddlUserEmp  every employee: ID, EmpFullName
--   BindGridBranch  the branches, none ticked: ID, ShortCode, FullName, IsChecked
--   gridBind        (PageNumber, UserType2 = 'Admin' / 'User' ('0' or empty: both), RoleID ('0' or empty: any),
--                   UserName (part of it), Active 'true' / 'false') the users, ten a page: ID, EmpID, UserName,
--                   UserType, Role, EmpFullName, Active, Count (all that match)
--   Search          (PageNumber, UserName (part of it)) the users, active or not, as gridBind lists them
--   Insert          (EmpID, UserName, Pswd, UserType, RoleID ('0': none), Active, FrontDesk, Result, Library, Payroll,
--                   Attendance, Inventory, TimeTable (1/0: the modules the user may open), BranchIDs (comma list))
--                   adds the employee's user; nothing when the user name is taken or the employee has a user
--   Edit            (EmpID) table 0: the employee's user: ID, EmpID, UserName, PSWD, UserType, RoleID (0: none), Active
--                   and its modules; table 1: the branches: ID, ShortCode, FullName, IsChecked (the user's)
--   Update          (EmpID and the Insert values; an empty Pswd keeps the password) saves the employee's user;
--                   nothing when another user has that user name
--   Delete          (ID = the employee) removes the employee's user
CREATE PROCEDURE USP_mstUser(
    IN Identity VARCHAR(50),
    IN TableName VARCHAR(100),
    IN PageNumber INT,
    IN UserID VARCHAR(20),
    IN UserType2 VARCHAR(20),
    IN RoleID VARCHAR(20),
    IN UserName VARCHAR(100),
    IN Active VARCHAR(10),
    IN ID INT,
    IN EmpID INT,
    IN Pswd VARCHAR(100),
    IN UserType VARCHAR(20),
    IN FrontDesk INT,
    IN Result INT,
    IN Library INT,
    IN Payroll INT,
    IN Attendance INT,
    IN Inventory INT,
    IN TimeTable INT,
    IN BranchIDs VARCHAR(2000)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vUserID INT DEFAULT NULL;

    IF Identity = 'BindRole' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = COALESCE(TableName, 'UserRole')
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindddlEmp' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE e.DateLeaving IS NULL
          AND NOT EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = e.ID)
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'BindddlUserEmp' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'BindGridBranch' THEN
        SELECT b.ID, b.ShortCode, b.FullName, FALSE AS IsChecked
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'gridBind' THEN
        SELECT u.ID, u.EmpID, u.UserName, u.UserType, r.FullName AS Role, e.EmpFullName, u.Active,
               COUNT(*) OVER () AS Count
        FROM mstUser u
        LEFT JOIN mstEmployee e ON e.ID = u.EmpID
        LEFT JOIN mstMasters r ON r.ID = u.RoleID
        WHERE (NULLIF(NULLIF(UserType2, ''), '0') IS NULL OR u.UserType = UserType2)
          AND (NULLIF(NULLIF(RoleID, ''), '0') IS NULL OR u.RoleID = RoleID)
          AND (NULLIF(UserName, '') IS NULL OR u.UserName LIKE CONCAT('%', UserName, '%'))
          AND u.Active = (COALESCE(Active, 'true') = 'true')
        ORDER BY u.UserName, u.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Search' THEN
        SELECT u.ID, u.EmpID, u.UserName, u.UserType, r.FullName AS Role, e.EmpFullName, u.Active,
               COUNT(*) OVER () AS Count
        FROM mstUser u
        LEFT JOIN mstEmployee e ON e.ID = u.EmpID
        LEFT JOIN mstMasters r ON r.ID = u.RoleID
        WHERE NULLIF(UserName, '') IS NULL OR u.UserName LIKE CONCAT('%', UserName, '%')
        ORDER BY u.UserName, u.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        IF NULLIF(TRIM(UserName), '') IS NOT NULL AND NULLIF(Pswd, '') IS NOT NULL AND EmpID IS NOT NULL
           AND NOT EXISTS (SELECT 1 FROM mstUser u WHERE u.UserName = TRIM(UserName) OR u.EmpID = EmpID) THEN
            INSERT INTO mstUser (EmpID, UserName, Password, UserType, RoleID, Active)
            VALUES (EmpID, TRIM(UserName), Pswd, UserType, NULLIF(NULLIF(RoleID, ''), '0'), COALESCE(Active, 1) = 1);
            SET vUserID = LAST_INSERT_ID();
            INSERT INTO mstUserBranch (UserID, BranchID)
            SELECT vUserID, b.ID FROM mstBranch b WHERE FIND_IN_SET(b.ID, COALESCE(BranchIDs, '')) > 0;
            INSERT INTO mstModulePermission (UserID, FrontDesk, Result, Library, Payroll, Attendance, Inventory, TimeTable)
            VALUES (vUserID, COALESCE(FrontDesk, 0) = 1, COALESCE(Result, 0) = 1, COALESCE(Library, 0) = 1,
                    COALESCE(Payroll, 0) = 1, COALESCE(Attendance, 0) = 1, COALESCE(Inventory, 0) = 1,
                    COALESCE(TimeTable, 0) = 1);
        END IF;

    ELSEIF Identity = 'Edit' THEN
        SELECT u.ID, u.EmpID, u.UserName, u.Password AS PSWD, u.UserType, COALESCE(u.RoleID, 0) AS RoleID, u.Active,
               mp.FrontDesk, mp.Result, mp.Library, mp.Payroll, mp.Attendance, mp.Inventory, mp.TimeTable
        FROM mstUser u
        LEFT JOIN mstModulePermission mp ON mp.UserID = u.ID
        WHERE u.EmpID = EmpID
        ORDER BY u.ID
        LIMIT 1;
        SELECT b.ID, b.ShortCode, b.FullName,
               EXISTS (SELECT 1 FROM mstUserBranch ub JOIN mstUser u ON u.ID = ub.UserID
                       WHERE u.EmpID = EmpID AND ub.BranchID = b.ID) AS IsChecked
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'Update' THEN
        SET vUserID = (SELECT MIN(u.ID) FROM mstUser u WHERE u.EmpID = EmpID);
        IF vUserID IS NOT NULL AND NULLIF(TRIM(UserName), '') IS NOT NULL
           AND NOT EXISTS (SELECT 1 FROM mstUser u WHERE u.UserName = TRIM(UserName) AND u.ID <> vUserID) THEN
            INSERT INTO mstModulePermission (UserID, FrontDesk, Result, Library, Payroll, Attendance, Inventory, TimeTable)
            VALUES (vUserID, COALESCE(FrontDesk, 0) = 1, COALESCE(Result, 0) = 1, COALESCE(Library, 0) = 1,
                    COALESCE(Payroll, 0) = 1, COALESCE(Attendance, 0) = 1, COALESCE(Inventory, 0) = 1,
                    COALESCE(TimeTable, 0) = 1)
            ON DUPLICATE KEY UPDATE FrontDesk = VALUES(FrontDesk), Result = VALUES(Result), Library = VALUES(Library),
                                    Payroll = VALUES(Payroll), Attendance = VALUES(Attendance),
                                    Inventory = VALUES(Inventory), TimeTable = VALUES(TimeTable);
            DELETE FROM mstUserBranch WHERE mstUserBranch.UserID = vUserID;
            INSERT INTO mstUserBranch (UserID, BranchID)
            SELECT vUserID, b.ID FROM mstBranch b WHERE FIND_IN_SET(b.ID, COALESCE(BranchIDs, '')) > 0;
            UPDATE mstUser u
            SET u.UserName = TRIM(UserName),
                u.Password = COALESCE(NULLIF(Pswd, ''), u.Password),
                u.UserType = COALESCE(NULLIF(UserType, ''), u.UserType),
                u.RoleID = NULLIF(NULLIF(RoleID, ''), '0'),
                u.Active = COALESCE(Active, 1) = 1
            WHERE u.ID = vUserID;
        END IF;

    ELSEIF Identity = 'Delete' THEN
        SET vUserID = (SELECT MIN(u.ID) FROM mstUser u WHERE u.EmpID = ID);
        DELETE FROM mstUserBranch WHERE mstUserBranch.UserID = vUserID;
        DELETE FROM mstModulePermission WHERE mstModulePermission.UserID = vUserID;
        DELETE FROM mstUser WHERE mstUser.ID = vUserID;
    END IF;
END //
DELIMITER ;
