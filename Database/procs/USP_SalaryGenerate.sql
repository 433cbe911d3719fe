DROP PROCEDURE IF EXISTS USP_SalaryGenerate;
DELIMITER //
-- The month's salaries (tblSalary, tblSalaryDetails), chosen by Identity. Month is the calendar month (1-12), FY the
-- year text ('2025-2026').
--   (no Identity) (Month, Year, FY, BranchID, UserID) generates the salaries of the branch's staff whose attendance of
--              the month is kept (tblMarkAttendance) and who have no salary of the month yet: each head of the pay
--              structure worked out (USP_PayStructureAmounts), for the days paid of the month's days when the head is
--              presence dependent, sealed where a sealing of the head applies (mstPayHeadSealing: above MaxAmount the
--              amount is its PayEquation worked out, or MaxAmount), and the month's other amounts of the heads
--              (tblDeduction); earnings less deductions is the net pay. The rows affected are the salaries generated.
--   GridBind   (Month, Year) the salaries of that month: ID, EmpID, EmpCode, EmpFullName, MonthDays, WorkingDays, Present,
--              Absent, PaidHoliday, PaidDays, Earnings, Deductions, NetPay, count
CREATE PROCEDURE USP_SalaryGenerate(
    IN Identity VARCHAR(50),
    IN Month VARCHAR(20),
    IN Year VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN UserID VARCHAR(20)
)
BEGIN
    DECLARE vEnd DATE;
    DECLARE vSealID INT;
    DECLARE vLast INT DEFAULT 0;
    DECLARE vEq VARCHAR(1000);

    IF Identity = 'GridBind' THEN
        SELECT s.ID, s.EmpID, e.EmpCode, e.EmpFullName, s.MonthDays + 0e0 AS MonthDays,
               CAST(COALESCE(m.WorkingDays, 0) AS INT) AS WorkingDays, COALESCE(m.Present, 0) + 0e0 AS Present,
               COALESCE(m.Absent, 0) + 0e0 AS Absent, CAST(COALESCE(m.PaidHoliday, 0) AS INT) AS PaidHoliday,
               s.PaidDays + 0e0 AS PaidDays, s.Earnings, s.Deductions, s.NetPay, s.Locked, COUNT(*) OVER () AS `count`
        FROM tblSalary s
        JOIN mstEmployee e ON e.ID = s.EmpID
        LEFT JOIN tblMarkAttendance m ON m.EmpID = s.EmpID AND m.AttMonth = s.PayMonth AND m.FY = s.FY
        WHERE s.PayMonth = Month AND (NULLIF(Year, '') IS NULL OR s.Year = Year)
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF NULLIF(Identity, '') IS NULL THEN
        SET vEnd = LAST_DAY(MAKEDATE(CAST(Year AS INT), 1) + INTERVAL (CAST(Month AS INT) - 1) MONTH);

        -- The employees to pay: the month's attendance is kept, no salary yet.
        DROP TEMPORARY TABLE IF EXISTS tmpSalEmp;
        CREATE TEMPORARY TABLE tmpSalEmp (EmpID INT NOT NULL PRIMARY KEY, BranchID INT NULL,
                                          MonthDays DECIMAL(6,1) NOT NULL, PaidDays DECIMAL(6,1) NOT NULL);
        INSERT INTO tmpSalEmp (EmpID, BranchID, MonthDays, PaidDays)
        SELECT m.EmpID, e.BranchID, m.MonthDays, m.PaidDays
        FROM tblMarkAttendance m
        JOIN mstEmployee e ON e.ID = m.EmpID
        WHERE m.AttMonth = Month AND m.FY = FY
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID)
          AND NOT EXISTS (SELECT 1 FROM tblSalary s WHERE s.EmpID = m.EmpID AND s.PayMonth = m.AttMonth AND s.FY = m.FY);

        -- Nothing more is done (and no rows are counted) when there is no one to pay.
        IF EXISTS (SELECT 1 FROM tmpSalEmp) THEN
        CALL USP_PayStructureAmounts(BranchID, '');

        DROP TEMPORARY TABLE IF EXISTS tmpSalLine;
        CREATE TEMPORARY TABLE tmpSalLine (EmpID INT NOT NULL, PayHeadID INT NOT NULL, PayType VARCHAR(50) NULL,
                                           Amount DECIMAL(18,2) NOT NULL);
        INSERT INTO tmpSalLine (EmpID, PayHeadID, PayType, Amount)
        SELECT a.EmpID, a.PayHeadID, h.PayType,
               ROUND(CASE WHEN h.PresenceDependent = 'Yes' AND x.MonthDays > 0
                          THEN COALESCE(a.Amount, 0) * x.PaidDays / x.MonthDays
                          ELSE COALESCE(a.Amount, 0) END, 2)
        FROM tmpPayAmount a
        JOIN tmpSalEmp x ON x.EmpID = a.EmpID
        JOIN mstPayHeads h ON h.ID = a.PayHeadID;

        -- Sealing: each head's sealing in force at the month's end.
        DROP TEMPORARY TABLE IF EXISTS tmpSalSeal;
        CREATE TEMPORARY TABLE tmpSalSeal (ID INT NOT NULL PRIMARY KEY, PayHeadID INT NOT NULL, MaxAmount DECIMAL(18,2) NOT NULL,
                                           PayEquation VARCHAR(1000) NULL, SealAmount DECIMAL(18,2) NULL);
        INSERT INTO tmpSalSeal (ID, PayHeadID, MaxAmount, PayEquation)
        SELECT sl.ID, sl.PayHeadID, sl.MaxAmount, TRIM(sl.PayEquation)
        FROM mstPayHeadSealing sl
        WHERE sl.Wef <= vEnd
          AND NOT EXISTS (SELECT 1 FROM mstPayHeadSealing o
                          WHERE o.PayHeadID = sl.PayHeadID AND o.Wef <= vEnd AND o.Wef > sl.Wef);
        seal_loop: LOOP
            SET vSealID = NULL;
            SET vSealID = (SELECT MIN(t.ID) FROM tmpSalSeal t WHERE t.ID > vLast);
            IF vSealID IS NULL THEN
                LEAVE seal_loop;
            END IF;
            SET vLast = vSealID;
            SET vEq = (SELECT t.PayEquation FROM tmpSalSeal t WHERE t.ID = vSealID);
            SET @vSealValue = NULL;
            IF vEq REGEXP '^[0-9. +*/()-]+$' THEN
                SET @vSealExpr = CONCAT('SELECT ', vEq, ' INTO @vSealValue');
                BEGIN
                    DECLARE CONTINUE HANDLER FOR SQLEXCEPTION SET @vSealValue = NULL;
                    PREPARE stSealExpr FROM @vSealExpr;
                    EXECUTE stSealExpr;
                    DEALLOCATE PREPARE stSealExpr;
                END;
            END IF;
            UPDATE tmpSalSeal t SET t.SealAmount = ROUND(COALESCE(@vSealValue, t.MaxAmount), 2) WHERE t.ID = vSealID;
        END LOOP;
        UPDATE tmpSalLine l
        JOIN tmpSalSeal t ON t.PayHeadID = l.PayHeadID
        SET l.Amount = t.SealAmount
        WHERE l.Amount > t.MaxAmount;

        -- The month's other amounts of the heads.
        INSERT INTO tmpSalLine (EmpID, PayHeadID, PayType, Amount)
        SELECT d.EmpID, d.PayHeadID, h.PayType, d.Amount
        FROM tblDeduction d
        JOIN tmpSalEmp x ON x.EmpID = d.EmpID
        JOIN mstPayHeads h ON h.ID = d.PayHeadID
        WHERE d.MonthID = Month AND d.FY = FY;

        INSERT INTO tblSalaryDetails (EmpID, PayMonth, FY, PayHeadID, PayType, Amount)
        SELECT l.EmpID, Month, FY, l.PayHeadID, l.PayType, SUM(l.Amount)
        FROM tmpSalLine l
        GROUP BY l.EmpID, l.PayHeadID, l.PayType;

        INSERT INTO tblSalary (EmpID, BranchID, PayMonth, Year, FY, MonthDays, PaidDays, Earnings, Deductions, NetPay, UserID)
        SELECT x.EmpID, x.BranchID, Month, NULLIF(Year, ''), FY, x.MonthDays, x.PaidDays,
               COALESCE(t.Earnings, 0), COALESCE(t.Deductions, 0), COALESCE(t.Earnings, 0) - COALESCE(t.Deductions, 0),
               NULLIF(UserID, '')
        FROM tmpSalEmp x
        LEFT JOIN (SELECT d.EmpID, SUM(CASE WHEN d.PayType = 'Deduction' THEN 0 ELSE d.Amount END) AS Earnings,
                          SUM(CASE WHEN d.PayType = 'Deduction' THEN d.Amount ELSE 0 END) AS Deductions
                   FROM tblSalaryDetails d
                   WHERE d.PayMonth = Month AND d.FY = FY
                   GROUP BY d.EmpID) t ON t.EmpID = x.EmpID;
        END IF;
    END IF;
END //
DELIMITER ;
