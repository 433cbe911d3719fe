DROP PROCEDURE IF EXISTS USP_mstPayStructure;
DELIMITER //
-- Employees' pay structures (mstPayStructure), chosen by Identity:
--   BindEmpName            ([Branchid]) the employees (of the branch): ID, EmpFullName
--   BindPayHead            the pay heads: ID, PayDesc
--   GetPayHeadType         (PayHeadID) the head's HeadType ('F' fixed, 'V' variable)
--   GridBind               (Branchid[, search = EmpID (0 or empty: every employee), search1 = part of a name,
--                          code or head, PageNumber]) two tables: the structure rows: ID, EmpID, EmpFullName,
--                          PayHeadID, PayCode, PayDesc, PayType, HeadType, EffectiveDate (dd/MM/yyyy), PayEquation,
--                          Amount (worked out for the current rows, USP_PayStructureAmounts), Active, count (all
--                          matching rows), a page of 10; then EquationAmount: the current pay of those employees
--                          (earnings less deductions)
--   GetEmployeePayHeadData (ID) the row: ID, EmpID, PayGroupID, PayHeadID, EffectiveDate (dd/MM/yyyy),
--                          PayEquation, TxtForEquation, Active
--   Insert                 (EmpID, PayHeadID, EffectiveDate dd/MM/yyyy, PayEquation, TxtForEquation, Active
--                          'True'/'False', PayGroupID) adds the row unless the employee or head is unknown or the
--                          employee has the head from that date already (then nothing is saved)
--   Update                 (ID and the same) changes the row, with the same rule
--   Delete                 (ID) removes the row
--   GridBindI              (PayGroupID) the pay group's rows (see the branch); Insert / Update also keep a row
--                          common to a pay group (EmpID '0' with PayGroupID); Update keeps PayGroupID when none is sent
--   GetPayHeadWiseEmp      (PayheadID, Branchid, DeptId; 0 or empty: all; PageNumber) Payroll_SetAllowance's two
--                          tables: the branch's (department's) staff with their latest row of the head: ID (the row,
--                          empty without one), EmpID, EmpCode, EmpFullName, Amount (its equation, '/100' shown as
--                          '%'), isChecked ('1' with a row, else '0'), count (all the staff), a page of 10; then the
--                          head: HeadType, PayEquation
CREATE PROCEDURE USP_mstPayStructure(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN Type VARCHAR(20),
    IN search VARCHAR(200),
    IN search1 VARCHAR(200),
    IN Branchid VARCHAR(20),
    IN PageNumber INT,
    IN EmpID VARCHAR(20),
    IN PayHeadID VARCHAR(20),
    IN PayGroupID VARCHAR(20),
    IN EffectiveDate VARCHAR(20),
    IN PayEquation VARCHAR(1000),
    IN TxtForEquation VARCHAR(1000),
    IN Active VARCHAR(10),
    IN DeptId VARCHAR(20),
    IN FY VARCHAR(20),
    IN MonthID VARCHAR(20),
    IN Amount VARCHAR(20),
    IN UserID VARCHAR(20),
    IN PageType VARCHAR(50)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vDate DATE;

    IF Identity = 'BindEmpName' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE COALESCE(NULLIF(Branchid, ''), '0') = '0' OR e.BranchID = Branchid
        ORDER BY e.EmpFullName;

    ELSEIF Identity = 'BindPayHead' THEN
        SELECT h.ID, h.PayDesc
        FROM mstPayHeads h
        ORDER BY h.PrintOrderInPaySlip, h.ID;

    ELSEIF Identity = 'GetPayHeadType' THEN
        SELECT h.HeadType
        FROM mstPayHeads h
        WHERE h.ID = PayHeadID;

    ELSEIF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        CALL USP_PayStructureAmounts(Branchid, search);
        SELECT s.ID, s.EmpID, e.EmpFullName, s.PayHeadID, h.PayCode, h.PayDesc, h.PayType, h.HeadType,
               DATE_FORMAT(s.EffectiveDate, '%d/%m/%Y') AS EffectiveDate, s.PayEquation, a.Amount, s.Active,
               COUNT(*) OVER () AS `count`
        FROM mstPayStructure s
        JOIN mstEmployee e ON e.ID = s.EmpID
        JOIN mstPayHeads h ON h.ID = s.PayHeadID
        LEFT JOIN tmpPayAmount a ON a.StructID = s.ID
        WHERE (COALESCE(NULLIF(Branchid, ''), '0') = '0' OR e.BranchID = Branchid)
          AND (COALESCE(NULLIF(search, ''), '0') = '0' OR s.EmpID = search)
          AND (NULLIF(search1, '') IS NULL OR e.EmpFullName LIKE CONCAT('%', search1, '%')
               OR e.EmpCode LIKE CONCAT('%', search1, '%') OR h.PayDesc LIKE CONCAT('%', search1, '%')
               OR h.PayCode LIKE CONCAT('%', search1, '%'))
        ORDER BY e.EmpFullName, h.PrintOrderInPaySlip, h.ID, s.EffectiveDate
        LIMIT 10 OFFSET vOffset;
        SELECT COALESCE(SUM(CASE WHEN a.PayType = 'Deduction' THEN -a.Amount ELSE a.Amount END), 0) AS EquationAmount
        FROM tmpPayAmount a;
        DROP TEMPORARY TABLE IF EXISTS tmpPayAmount;

    ELSEIF Identity = 'GridBindI' THEN
        -- (PayGroupID) the pay group's structure rows (Payroll_Employee; EmpID 0 = common to the group): ID, EmpID,
        -- EmpFullName, PayHeadID, PayCode, PayDesc, EffectiveDate (dd/MM/yyyy), PayEquation, Active
        SELECT s.ID, s.EmpID, COALESCE(e.EmpFullName, 'Common') AS EmpFullName, s.PayHeadID, h.PayCode, h.PayDesc,
               DATE_FORMAT(s.EffectiveDate, '%d/%m/%Y') AS EffectiveDate, s.PayEquation, s.Active
        FROM mstPayStructure s
        JOIN mstPayHeads h ON h.ID = s.PayHeadID
        LEFT JOIN mstEmployee e ON e.ID = s.EmpID
        WHERE s.PayGroupID = PayGroupID
        ORDER BY s.EmpID, h.PrintOrderInPaySlip, h.ID, s.EffectiveDate;

    ELSEIF Identity = 'GetEmployeePayHeadData' THEN
        SELECT s.ID, s.EmpID, s.PayGroupID, s.PayHeadID, DATE_FORMAT(s.EffectiveDate, '%d/%m/%Y') AS EffectiveDate,
               s.PayEquation, s.TxtForEquation, s.Active
        FROM mstPayStructure s
        WHERE s.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        SET vDate = STR_TO_DATE(NULLIF(EffectiveDate, ''), '%d/%m/%Y');
        INSERT INTO mstPayStructure (PayGroupID, EmpID, PayHeadID, EffectiveDate, PayEquation, TxtForEquation, Active)
        SELECT NULLIF(PayGroupID, ''), EmpID, PayHeadID, vDate, PayEquation, TxtForEquation,
               COALESCE(Active, 'True') IN ('True', '1', 'Yes')
        FROM DUAL
        WHERE (EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)
               OR (EmpID = '0' AND COALESCE(NULLIF(PayGroupID, ''), '0') <> '0'))
          AND EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayHeadID)
          AND NOT EXISTS (SELECT 1 FROM mstPayStructure s
                          WHERE s.EmpID = EmpID AND s.PayHeadID = PayHeadID AND s.EffectiveDate <=> vDate);

    ELSEIF Identity = 'Update' THEN
        SET vDate = STR_TO_DATE(NULLIF(EffectiveDate, ''), '%d/%m/%Y');
        UPDATE mstPayStructure s
        SET s.PayGroupID = IF(PayGroupID IS NULL, s.PayGroupID, NULLIF(PayGroupID, '')), s.EmpID = EmpID, s.PayHeadID = PayHeadID, s.EffectiveDate = vDate,
            s.PayEquation = PayEquation, s.TxtForEquation = TxtForEquation,
            s.Active = COALESCE(Active, 'True') IN ('True', '1', 'Yes')
        WHERE s.ID = ID
          AND (EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID) OR (EmpID = '0' AND s.PayGroupID IS NOT NULL))
          AND EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayHeadID)
          AND NOT EXISTS (SELECT 1 FROM (SELECT * FROM mstPayStructure) o
                          WHERE o.ID <> ID AND o.EmpID = EmpID AND o.PayHeadID = PayHeadID
                            AND o.EffectiveDate <=> vDate);

    ELSEIF Identity = 'Delete' THEN
        DELETE s FROM mstPayStructure s
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetPayHeadWiseEmp' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT s.ID, e.ID AS EmpID, e.EmpCode, e.EmpFullName, REPLACE(s.PayEquation, '/100', '%') AS Amount,
               CASE WHEN s.ID IS NULL THEN '0' ELSE '1' END AS isChecked, COUNT(*) OVER () AS `count`
        FROM mstEmployee e
        LEFT JOIN mstPayStructure s ON s.ID = (SELECT l.ID FROM mstPayStructure l
                                               WHERE l.EmpID = e.ID AND l.PayHeadID = PayHeadID
                                               ORDER BY COALESCE(l.EffectiveDate, '1900-01-01') DESC, l.ID DESC
                                               LIMIT 1)
        WHERE NULLIF(PayHeadID, '') IS NOT NULL
          AND (COALESCE(NULLIF(Branchid, ''), '0') = '0' OR e.BranchID = Branchid)
          AND (COALESCE(NULLIF(DeptId, ''), '0') = '0' OR e.DepartmentID = DeptId)
        ORDER BY e.EmpFullName, e.ID
        LIMIT 10 OFFSET vOffset;
        SELECT h.HeadType, h.PayEquation
        FROM mstPayHeads h
        WHERE h.ID = PayHeadID;
    END IF;
END //
DELIMITER ;
