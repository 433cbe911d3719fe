DROP PROCEDURE IF EXISTS USP_UpdateEmployeeDetail;
DELIMITER //
-- Bulk update of staff sign-in users (UpdateUser.aspx), chosen by Identity:
--   GridBind  (BranchID, DepartmentID, DesignationID ('0' or empty: any), SelectItem = the update item,
--             IsSelected = a role ('0' or empty: any), OrderBy) the branch's current employees that have a sign-in
--             user: ID (mstUser.ID), AdmissionID (the same), EmpCode, EmpFullName, Department, Designation, UserName,
--             Role, UpdateItem (the item's value: for 'UserActive' Active / Deactive), IsChecked (for 'UserActive' the
--             user is active), count (all of them); ordered by OrderBy ('RollNo' / 'Rollno': the employee code), then name
--   Update    (SelectItem 'UserActive', ID = mstUser.ID, UpdateItem '1' / '0') activates / deactivates the user
-- A current employee is one without a leaving date.
CREATE PROCEDURE USP_UpdateEmployeeDetail(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN DepartmentID VARCHAR(20),
    IN DesignationID VARCHAR(20),
    IN SelectItem VARCHAR(100),
    IN IsSelected VARCHAR(20),
    IN OrderBy VARCHAR(50),
    IN ID INT,
    IN UpdateItem VARCHAR(500)
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT u.ID, u.ID AS AdmissionID, e.EmpCode, e.EmpFullName, d.FullName AS Department,
               g.FullName AS Designation, u.UserName, r.FullName AS Role,
               IF(SelectItem = 'UserActive', IF(u.Active, 'Active', 'Deactive'), '') AS UpdateItem,
               (SelectItem = 'UserActive' AND u.Active) AS IsChecked,
               COUNT(*) OVER () AS count
        FROM mstEmployee e
        JOIN mstUser u ON u.EmpID = e.ID
        LEFT JOIN mstMasters d ON d.ID = e.DepartmentID
        LEFT JOIN mstMasters g ON g.ID = e.DesignationID
        LEFT JOIN mstMasters r ON r.ID = u.RoleID
        WHERE e.DateLeaving IS NULL
          AND (NULLIF(BranchID, '') IS NULL OR e.BranchID = BranchID)
          AND (NULLIF(NULLIF(DepartmentID, ''), '0') IS NULL OR e.DepartmentID = DepartmentID)
          AND (NULLIF(NULLIF(DesignationID, ''), '0') IS NULL OR e.DesignationID = DesignationID)
          AND (SelectItem <> 'UserActive' OR NULLIF(NULLIF(IsSelected, ''), '0') IS NULL OR u.RoleID = IsSelected)
        ORDER BY IF(OrderBy IN ('RollNo', 'Rollno'), e.EmpCode, NULL), e.EmpFullName, e.ID;

    ELSEIF Identity = 'Update' AND SelectItem = 'UserActive' THEN
        UPDATE mstUser u SET u.Active = (UpdateItem = '1') WHERE u.ID = ID;
    END IF;
END //
DELIMITER ;
