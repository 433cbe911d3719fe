DROP PROCEDURE IF EXISTS USP_PR_SetAllowance;
DELIMITER //
-- The pay heads set for each employee (Payroll_SetAllowance's view), chosen by Identity:
--   BindGrid (DeptId; 0 or empty: all) one row per employee (of the department): EmpID, EmpCode, Employee, then a column
--            per active pay head, named by its code: '1' when the employee's pay structure holds the head (an active
--            row in force today), else '0'
CREATE PROCEDURE USP_PR_SetAllowance(
    IN Identity VARCHAR(50),
    IN DeptId VARCHAR(20)
)
BEGIN
    DECLARE vCols TEXT;

    IF Identity = 'BindGrid' THEN
        SET SESSION group_concat_max_len = 1000000;
        SET vCols = (SELECT GROUP_CONCAT(CONCAT(', MAX(CASE WHEN s.PayHeadID = ', h.ID, ' THEN ''1'' ELSE ''0'' END) AS `',
                                                REPLACE(h.PayCode, '`', ''), '`')
                                         ORDER BY h.PrintOrderInPaySlip, h.ID SEPARATOR '')
                     FROM mstPayHeads h
                     WHERE h.Active);
        SET @vSetAllowanceSql = CONCAT(
            'SELECT e.ID AS EmpID, e.EmpCode, e.EmpFullName AS Employee', COALESCE(vCols, ''),
            ' FROM mstEmployee e',
            ' LEFT JOIN mstPayStructure s ON s.EmpID = e.ID AND s.Active',
            '      AND (s.EffectiveDate IS NULL OR s.EffectiveDate <= CURDATE())',
            ' WHERE ? = ''0'' OR e.DepartmentID = ?',
            ' GROUP BY e.ID, e.EmpCode, e.EmpFullName',
            ' ORDER BY e.EmpFullName, e.ID');
        SET @vSetAllowanceDept = COALESCE(NULLIF(DeptId, ''), '0');
        PREPARE stSetAllowance FROM @vSetAllowanceSql;
        EXECUTE stSetAllowance USING @vSetAllowanceDept, @vSetAllowanceDept;
        DEALLOCATE PREPARE stSetAllowance;
    END IF;
END //
DELIMITER ;
