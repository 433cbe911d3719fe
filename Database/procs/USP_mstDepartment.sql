DROP PROCEDURE IF EXISTS USP_mstDepartment;
DELIMITER //
-- Departments (mstMasters TableName 'Department') and their heads, chosen by Identity:
--   GridBindDeptHead (BranchID, PageNumber, DeptID; '0' for all) ten heads a page:
--                    ID, Department, EmpFullName, count (all matching rows)
--   InsertDeptHead   (BranchID, EmpID, DeptID) gives the department of the branch its head unless it has one
--   UpdateDeptHead   (ID, EmpID, DeptID) changes a head unless its department of the branch has another
--   GetDataDeptHead  (ID) BranchID, DepartmentID, EmpID
--   DeleteDeptHead   (ID, BranchID)
-- Departments and their working days (Payroll_Department; mstDepartmentWeek: a row a week of the month 1-5,
-- Sun..Sat 1 a working day):
--   GridBind (PageNumber[, search = part of the code or name]) ten a page: ID, ShortName, FullName, WorkingDays (the
--            days marked over the five weeks), count;  Search (search) every match, the same columns
--   Countbind  the number of departments
--   GetData  (ID) a row a week: ShortName, FullName, Week, Sun, Mon, Tue, Wed, Thu, Fri, Sat (one row of Week 0 when no
--            week is kept)
--   Insert   (ShortName, FullName, Week, Sun..Sat, DeptID; GetExecuteQueryWithReturnID) DeptID 0: adds the department
--            unless its code or name is taken, with its week, and returns its ID (0 when taken); else keeps that
--            week of department DeptID and returns DeptID
--   Update   (ID, ShortName, FullName, Week, Sun..Sat) renames the department and keeps the week, unless another
--            department has the code or name (no row then)
--   Delete   (ID) the department and its weeks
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

    ELSEIF Identity IN ('GridBind', 'Search') THEN
        BEGIN
        DECLARE vLimit INT DEFAULT IF(Identity = 'Search', 2147483647, 10);
        IF Identity = 'Search' THEN
            SET vOffset = 0;
        END IF;
        SELECT d.ID, d.ShortName, d.FullName,
               (SELECT COALESCE(SUM(w.Sun + w.Mon + w.Tue + w.Wed + w.Thu + w.Fri + w.Sat), 0)
                FROM mstDepartmentWeek w WHERE w.DeptID = d.ID) AS WorkingDays,
               COUNT(*) OVER () AS count
        FROM mstMasters d
        WHERE d.TableName = 'Department'
          AND (NULLIF(search, '') IS NULL OR d.ShortName LIKE CONCAT('%', search, '%') OR d.FullName LIKE CONCAT('%', search, '%'))
        ORDER BY d.FullName, d.ID
        LIMIT vLimit OFFSET vOffset;
        END;

    ELSEIF Identity = 'Countbind' THEN
        SELECT COUNT(*) AS DeptCount
        FROM mstMasters d
        WHERE d.TableName = 'Department';

    ELSEIF Identity = 'GetData' THEN
        SELECT d.ShortName, d.FullName, COALESCE(w.Week, 0) AS Week, COALESCE(w.Sun, 0) AS Sun, COALESCE(w.Mon, 0) AS Mon,
               COALESCE(w.Tue, 0) AS Tue, COALESCE(w.Wed, 0) AS Wed, COALESCE(w.Thu, 0) AS Thu, COALESCE(w.Fri, 0) AS Fri,
               COALESCE(w.Sat, 0) AS Sat
        FROM mstMasters d
        LEFT JOIN mstDepartmentWeek w ON w.DeptID = d.ID
        WHERE d.ID = ID AND d.TableName = 'Department'
        ORDER BY w.Week;

    ELSEIF Identity = 'Insert' THEN
        IF COALESCE(DeptID, 0) = 0 THEN
            IF TRIM(COALESCE(ShortName, '')) = '' OR TRIM(COALESCE(FullName, '')) = ''
               OR EXISTS (SELECT 1 FROM mstMasters o WHERE o.TableName = 'Department'
                          AND (o.ShortName = TRIM(ShortName) OR o.FullName = TRIM(FullName))) THEN
                SELECT 0 AS ID;
            ELSE
                INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Department', TRIM(ShortName), TRIM(FullName));
                SET vBranch = LAST_INSERT_ID();
                INSERT INTO mstDepartmentWeek (DeptID, Week, Sun, Mon, Tue, Wed, Thu, Fri, Sat)
                VALUES (vBranch, Week, COALESCE(Sun, 0), COALESCE(Mon, 0), COALESCE(Tue, 0), COALESCE(Wed, 0), COALESCE(Thu, 0),
                        COALESCE(Fri, 0), COALESCE(Sat, 0));
                SELECT vBranch AS ID;
            END IF;
        ELSE
            INSERT INTO mstDepartmentWeek (DeptID, Week, Sun, Mon, Tue, Wed, Thu, Fri, Sat)
            VALUES (DeptID, Week, COALESCE(Sun, 0), COALESCE(Mon, 0), COALESCE(Tue, 0), COALESCE(Wed, 0), COALESCE(Thu, 0),
                    COALESCE(Fri, 0), COALESCE(Sat, 0))
            ON DUPLICATE KEY UPDATE Sun = VALUES(Sun), Mon = VALUES(Mon), Tue = VALUES(Tue), Wed = VALUES(Wed),
                Thu = VALUES(Thu), Fri = VALUES(Fri), Sat = VALUES(Sat);
            SELECT DeptID AS ID;
        END IF;

    ELSEIF Identity = 'Update' THEN
        IF TRIM(COALESCE(ShortName, '')) <> '' AND TRIM(COALESCE(FullName, '')) <> ''
           AND NOT EXISTS (SELECT 1 FROM mstMasters o WHERE o.TableName = 'Department' AND o.ID <> ID
                           AND (o.ShortName = TRIM(ShortName) OR o.FullName = TRIM(FullName))) THEN
            UPDATE mstMasters d
            SET d.ShortName = TRIM(ShortName), d.FullName = TRIM(FullName)
            WHERE d.ID = ID AND d.TableName = 'Department';
            INSERT INTO mstDepartmentWeek (DeptID, Week, Sun, Mon, Tue, Wed, Thu, Fri, Sat)
            SELECT d.ID, Week, COALESCE(Sun, 0), COALESCE(Mon, 0), COALESCE(Tue, 0), COALESCE(Wed, 0), COALESCE(Thu, 0),
                   COALESCE(Fri, 0), COALESCE(Sat, 0)
            FROM mstMasters d
            WHERE d.ID = ID AND d.TableName = 'Department'
            ON DUPLICATE KEY UPDATE Sun = VALUES(Sun), Mon = VALUES(Mon), Tue = VALUES(Tue), Wed = VALUES(Wed),
                Thu = VALUES(Thu), Fri = VALUES(Fri), Sat = VALUES(Sat);
        END IF;

    ELSEIF Identity = 'Delete' THEN
        DELETE w FROM mstDepartmentWeek w WHERE w.DeptID = ID;
        DELETE d FROM mstMasters d WHERE d.ID = ID AND d.TableName = 'Department';
    END IF;
END //
DELIMITER ;
