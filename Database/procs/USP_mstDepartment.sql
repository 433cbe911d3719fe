DROP PROCEDURE IF EXISTS USP_mstDepartment;
DELIMITER //
-- Departments (mstMasters TableName 'Department') and their heads, chosen by Identity:
--   GridBindDeptHead (BranchID, PageNumber, DeptID; '0' for all) ten heads a page:
--                    ID, Department, EmpFullName, count (all matching rows)
--   InsertDeptHead   (BranchID, EmpID, DeptID) gives the department of the branch its head unless it has one
--   UpdateDeptHead   (ID, EmpID, DeptID) changes a head unless its department of the branch has another
--   GetDataDeptHead  (ID) BranchID, DepartmentID, EmpID
--   DeleteDeptHead   (ID, BranchID)
CREATE PROCEDURE USP_mstDepartment(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID INT,
    IN DeptID INT,
    IN EmpID INT,
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN TableName VARCHAR(100),
    IN ShortName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN Week VARCHAR(50),
    IN Sun INT,
    IN Mon INT,
    IN Tue INT,
    IN Wed INT,
    IN Thu INT,
    IN Fri INT,
    IN Sat INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vBranch INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBindDeptHead' THEN
        SELECT h.ID, d.FullName AS Department, e.EmpFullName,
               (SELECT COUNT(*) FROM mstDepartmentHead x
                WHERE x.BranchID = BranchID AND (COALESCE(DeptID, 0) = 0 OR x.DepartmentID = DeptID)) AS count
        FROM mstDepartmentHead h
        LEFT JOIN mstMasters d ON d.ID = h.DepartmentID
        LEFT JOIN mstEmployee e ON e.ID = h.EmpID
        WHERE h.BranchID = BranchID
          AND (COALESCE(DeptID, 0) = 0 OR h.DepartmentID = DeptID)
        ORDER BY d.FullName, h.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'InsertDeptHead' THEN
        INSERT INTO mstDepartmentHead (BranchID, DepartmentID, EmpID)
        SELECT BranchID, DeptID, EmpID
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstDepartmentHead h WHERE h.BranchID = BranchID AND h.DepartmentID = DeptID);

    ELSEIF Identity = 'UpdateDeptHead' THEN
        SET vBranch = (SELECT h.BranchID FROM mstDepartmentHead h WHERE h.ID = ID);
        UPDATE mstDepartmentHead h
        SET h.DepartmentID = DeptID,
            h.EmpID = EmpID
        WHERE h.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.BranchID, x.DepartmentID FROM mstDepartmentHead x) o
                          WHERE o.ID <> ID AND o.BranchID <=> vBranch AND o.DepartmentID = DeptID);

    ELSEIF Identity = 'GetDataDeptHead' THEN
        SELECT h.ID, h.BranchID, h.DepartmentID, h.EmpID
        FROM mstDepartmentHead h
        WHERE h.ID = ID;

    ELSEIF Identity = 'DeleteDeptHead' THEN
        DELETE FROM mstDepartmentHead
        WHERE mstDepartmentHead.ID = ID
          AND (BranchID IS NULL OR mstDepartmentHead.BranchID = BranchID);
    END IF;
END //
DELIMITER ;
