DROP PROCEDURE IF EXISTS USP_tblDeduction;
DELIMITER //
-- Monthly pay-head amounts of employees (tblDeduction), chosen by Identity:
--   DDLBind  (PayType) the pay heads of that type (PayType 'SetAllowance', Payroll_SetAllowance: every head): ID, PayDesc
--   select   (MonthID, FY, PayheadID, Branchid[, Orderby 'Code'/'Name', PageNumber]) the amounts saved for the
--            branch's employees: ID, EmpID, EmpCode, EmpFullName, Amount, count (all rows); a page of 10
--   GridBind (the same) the branch's employees, to enter amounts for: ID (empty), EmpID, EmpCode, EmpFullName,
--            Amount (empty), count (all rows); a page of 10
--   GetData  (MonthID, FY, PayheadID) every amount saved for the month and head: ID, EmpID, EmpCode, EmpFullName,
--            Amount, count
--   Insert   (EmpID, MonthID, FY, PayheadID, Amount) saves the amount unless the employee has one for the month
--            and head already (then nothing is saved)
--   Update   (ID, Amount) changes the amount
--   Delete   (MonthID, FY, PayheadID) removes the month's amounts of the head
CREATE PROCEDURE USP_tblDeduction(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN PayType VARCHAR(50),
    IN MonthID VARCHAR(20),
    IN Year VARCHAR(20),
    IN FY VARCHAR(20),
    IN PayheadID VARCHAR(20),
    IN Branchid VARCHAR(20),
    IN Orderby VARCHAR(20),
    IN PageNumber INT,
    IN EmpID VARCHAR(20),
    IN Amount VARCHAR(20),
    IN UserID VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'DDLBind' THEN
        SELECT h.ID, h.PayDesc
        FROM mstPayHeads h
        WHERE (h.PayType = PayType OR PayType = 'SetAllowance') AND h.Active
        ORDER BY h.PrintOrderInPaySlip, h.PayDesc;

    ELSEIF Identity = 'select' THEN
        SELECT d.ID, d.EmpID, e.EmpCode, e.EmpFullName, d.Amount, COUNT(*) OVER () AS `count`
        FROM tblDeduction d
        JOIN mstEmployee e ON e.ID = d.EmpID
        WHERE d.MonthID = MonthID AND d.FY = FY AND d.PayHeadID = PayheadID
          AND (COALESCE(NULLIF(Branchid, ''), '0') = '0' OR e.BranchID = Branchid)
        ORDER BY CASE WHEN Orderby = 'Code' THEN e.EmpCode ELSE e.EmpFullName END, e.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GridBind' THEN
        SELECT NULL AS ID, e.ID AS EmpID, e.EmpCode, e.EmpFullName, NULL AS Amount, COUNT(*) OVER () AS `count`
        FROM mstEmployee e
        WHERE COALESCE(NULLIF(Branchid, ''), '0') = '0' OR e.BranchID = Branchid
        ORDER BY CASE WHEN Orderby = 'Code' THEN e.EmpCode ELSE e.EmpFullName END, e.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT d.ID, d.EmpID, e.EmpCode, e.EmpFullName, d.Amount, COUNT(*) OVER () AS `count`
        FROM tblDeduction d
        JOIN mstEmployee e ON e.ID = d.EmpID
        WHERE d.MonthID = MonthID AND d.FY = FY AND d.PayHeadID = PayheadID
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblDeduction (EmpID, MonthID, FY, PayHeadID, Amount)
        SELECT EmpID, MonthID, FY, PayheadID, COALESCE(NULLIF(Amount, ''), 0)
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)
          AND EXISTS (SELECT 1 FROM mstPayHeads h WHERE h.ID = PayheadID)
          AND NULLIF(MonthID, '') IS NOT NULL AND NULLIF(FY, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblDeduction d
                          WHERE d.EmpID = EmpID AND d.MonthID = MonthID AND d.FY = FY AND d.PayHeadID = PayheadID);

    ELSEIF Identity = 'Update' THEN
        UPDATE tblDeduction d
        SET d.Amount = COALESCE(NULLIF(Amount, ''), 0)
        WHERE d.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE d FROM tblDeduction d
        WHERE d.MonthID = MonthID AND d.FY = FY AND d.PayHeadID = PayheadID;
    END IF;
END //
DELIMITER ;
