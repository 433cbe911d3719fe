DROP PROCEDURE IF EXISTS USP_mstEmployee;
DELIMITER //
-- Staff:
--   BindPelderixEmp  staff who answer support complaints (Masters_Support response persons): ID, EmpFullName
--   BindddlEmp       every staff member for a drop-down: ID, EmpFullName
CREATE PROCEDURE USP_mstEmployee(
    IN Identity VARCHAR(50)
)
BEGIN
    IF Identity IN ('BindPelderixEmp', 'BindddlEmp') THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        ORDER BY e.EmpFullName;
    END IF;
END //
DELIMITER ;
