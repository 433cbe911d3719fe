DROP PROCEDURE IF EXISTS USP_mstRolePermission;
DELIMITER //
-- A role's rights on a menu entry (Exam/RolePermision.aspx; read by USP_Login CheckPermission):
--   Insert  (RoleID, MenuID, UVIEW, UADD, UEDIT, UDELETE, UPRINT: 1 = granted, left out = not) saves the role's rights
--           on the entry, replacing what it had
CREATE PROCEDURE USP_mstRolePermission(
    IN Identity VARCHAR(50),
    IN RoleID INT,
    IN MenuID INT,
    IN UVIEW INT,
    IN UADD INT,
    IN UEDIT INT,
    IN UDELETE INT,
    IN UPRINT INT
)
BEGIN
    IF Identity = 'Insert' THEN
        INSERT INTO mstRolePermission (RoleID, MenuID, UVIEW, UADD, UEDIT, UDELETE, UPRINT)
        VALUES (RoleID, MenuID, COALESCE(UVIEW, 0) = 1, COALESCE(UADD, 0) = 1, COALESCE(UEDIT, 0) = 1,
                COALESCE(UDELETE, 0) = 1, COALESCE(UPRINT, 0) = 1)
        ON DUPLICATE KEY UPDATE UVIEW = VALUES(UVIEW), UADD = VALUES(UADD), UEDIT = VALUES(UEDIT),
                                UDELETE = VALUES(UDELETE), UPRINT = VALUES(UPRINT);
    END IF;
END //
DELIMITER ;
