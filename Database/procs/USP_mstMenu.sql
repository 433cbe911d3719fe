DROP PROCEDURE IF EXISTS USP_mstMenu;
DELIMITER //
-- Menu entries and roles for the role permission page (Exam/RolePermision.aspx), chosen by Identity:
--   BindRole    the roles (mstMasters 'UserRole', the ones mstUser.RoleID names): ID, FullName
--   BindModule  the modules (mstMenu.Menu): Menu
--   GridBind    (RoleID, SelectedItem = a module) the module's menu entries with the role's rights on them
--               (mstRolePermission; none: all false): ID, MenuName, UVIEW, UADD, UEDIT, UDELETE, UPRINT
CREATE PROCEDURE USP_mstMenu(
    IN Identity VARCHAR(50),
    IN RoleID INT,
    IN SelectedItem VARCHAR(100)
)
BEGIN
    IF Identity = 'BindRole' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'UserRole'
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindModule' THEN
        SELECT DISTINCT m.Menu
        FROM mstMenu m
        ORDER BY m.Menu;

    ELSEIF Identity = 'GridBind' THEN
        SELECT m.ID, m.MenuName,
               COALESCE(rp.UVIEW, FALSE) AS UVIEW, COALESCE(rp.UADD, FALSE) AS UADD, COALESCE(rp.UEDIT, FALSE) AS UEDIT,
               COALESCE(rp.UDELETE, FALSE) AS UDELETE, COALESCE(rp.UPRINT, FALSE) AS UPRINT
        FROM mstMenu m
        LEFT JOIN mstRolePermission rp ON rp.MenuID = m.ID AND rp.RoleID = RoleID
        WHERE m.Menu = SelectedItem
        ORDER BY m.ID;
    END IF;
END //
DELIMITER ;
