DROP PROCEDURE IF EXISTS spGetAllEmployee;
DELIMITER //
-- Every staff member (mstEmployee; the grid of Fees_OnlineFExcelExport): EmpCode, EmpFullName, EmpMobileNo1, ServiceType.
CREATE PROCEDURE spGetAllEmployee()
BEGIN
    SELECT e.EmpCode, e.EmpFullName, e.EmpMobileNo1, e.ServiceType
    FROM mstEmployee e
    ORDER BY e.EmpFullName, e.ID;
END //
DELIMITER ;
