DROP PROCEDURE IF EXISTS USP_PayStructureAmounts;
DELIMITER //
-- Works out the current pay of employees from their pay structures (used by USP_mstPayStructure GridBind).
-- Fills the session's temporary table tmpPayAmount (StructID, EmpID, PayHeadID, PayCode, PayType, Amount) with
-- each employee's current structure rows (active, the latest effective date up to today for each head) of the
-- branch pBranchID (0 or empty: every branch) or of the one employee pEmpID (0 or empty: every employee).
-- An equation is worked out once every head code in it has an amount: the codes are replaced by their amounts
-- and what is left, when only numbers, operators and brackets, is calculated; a head kept in slabs (IsSlab 'Yes')
-- then takes the percent of the slab its amount falls in. Equations that never resolve keep a NULL amount.
CREATE PROCEDURE USP_PayStructureAmounts(
    IN pBranchID VARCHAR(20),
    IN pEmpID VARCHAR(20)
)
BEGIN
    DECLARE vID INT DEFAULT 0;
    DECLARE vNext INT;
    DECLARE vEmp INT;
    DECLARE vHead INT;
    DECLARE vSlab VARCHAR(5);
    DECLARE vExpr VARCHAR(2000);
    DECLARE vCode VARCHAR(50);
    DECLARE vAmt DECIMAL(18,2);
    DECLARE vPct DECIMAL(9,2);
    DECLARE vI INT DEFAULT 0;
    DECLARE vDone INT DEFAULT 0;
    DECLARE vPass INT DEFAULT 0;

    DROP TEMPORARY TABLE IF EXISTS tmpPayAmount;
    CREATE TEMPORARY TABLE tmpPayAmount (
        StructID INT NOT NULL PRIMARY KEY,
        EmpID INT NOT NULL,
        PayHeadID INT NOT NULL,
        PayCode VARCHAR(50) NOT NULL,
        PayType VARCHAR(50) NULL,
        IsSlab VARCHAR(5) NULL,
        Expr VARCHAR(2000) NULL,
        Amount DECIMAL(18,2) NULL
    );

    INSERT INTO tmpPayAmount (StructID, EmpID, PayHeadID, PayCode, PayType, IsSlab, Expr, Amount)
    SELECT s.ID, s.EmpID, s.PayHeadID, UPPER(h.PayCode), h.PayType, h.IsSlab,
           UPPER(COALESCE(NULLIF(TRIM(s.TxtForEquation), ''), NULLIF(TRIM(s.PayEquation), ''), '0')), NULL
    FROM mstPayStructure s
    JOIN mstPayHeads h ON h.ID = s.PayHeadID
    JOIN mstEmployee e ON e.ID = s.EmpID
    WHERE s.Active AND h.Active
      AND (COALESCE(NULLIF(pEmpID, ''), '0') = '0' OR s.EmpID = pEmpID)
      AND (COALESCE(NULLIF(pBranchID, ''), '0') = '0' OR e.BranchID = pBranchID)
      AND (s.EffectiveDate IS NULL OR s.EffectiveDate <= CURDATE())
      AND NOT EXISTS (SELECT 1 FROM mstPayStructure l
                      WHERE l.EmpID = s.EmpID AND l.PayHeadID = s.PayHeadID AND l.Active
                        AND (l.EffectiveDate IS NULL OR l.EffectiveDate <= CURDATE())
                        AND (COALESCE(l.EffectiveDate, '1900-01-01') > COALESCE(s.EffectiveDate, '1900-01-01')
                             OR (COALESCE(l.EffectiveDate, '1900-01-01') = COALESCE(s.EffectiveDate, '1900-01-01')
                                 AND l.ID > s.ID)));

    pass_loop: LOOP
        SET vPass = vPass + 1;
        SET vDone = 0;
        SET vID = 0;
        row_loop: LOOP
            SET vNext = NULL;
            SELECT t.StructID, t.EmpID, t.PayHeadID, t.IsSlab, t.Expr INTO vNext, vEmp, vHead, vSlab, vExpr
            FROM tmpPayAmount t
            WHERE t.Amount IS NULL AND t.StructID > vID
            ORDER BY t.StructID
            LIMIT 1;
            IF vNext IS NULL THEN
                LEAVE row_loop;
            END IF;
            SET vID = vNext;

            -- The longest codes first, so that a code inside another code is not replaced in it.
            SET vI = 0;
            code_loop: LOOP
                SET vCode = NULL;
                SELECT t.PayCode, t.Amount INTO vCode, vAmt
                FROM tmpPayAmount t
                WHERE t.EmpID = vEmp AND t.Amount IS NOT NULL
                ORDER BY LENGTH(t.PayCode) DESC, t.StructID
                LIMIT vI, 1;
                IF vCode IS NULL THEN
                    LEAVE code_loop;
                END IF;
                SET vExpr = REPLACE(vExpr, vCode, CONCAT('(', vAmt, ')'));
                SET vI = vI + 1;
            END LOOP;

            IF vExpr REGEXP '^[0-9. +*/()-]+$' THEN
                SET @vPayValue = NULL;
                SET @vPayExpr = CONCAT('SELECT ', vExpr, ' INTO @vPayValue');
                BEGIN
                    -- An equation that does not parse counts as 0.
                    DECLARE CONTINUE HANDLER FOR SQLEXCEPTION SET @vPayValue = NULL;
                    PREPARE stPayExpr FROM @vPayExpr;
                    EXECUTE stPayExpr;
                    DEALLOCATE PREPARE stPayExpr;
                END;
                SET vAmt = ROUND(COALESCE(@vPayValue, 0), 2);
                IF vSlab = 'Yes' THEN
                    SET vPct = NULL;
                    SELECT sl.SlabPercent INTO vPct
                    FROM mstPayHeadSlab sl
                    WHERE sl.PayHeadID = vHead AND vAmt BETWEEN sl.FromAmount AND sl.ToAmount
                    ORDER BY sl.FromAmount
                    LIMIT 1;
                    SET vAmt = ROUND(vAmt * COALESCE(vPct, 0) / 100, 2);
                END IF;
                UPDATE tmpPayAmount t SET t.Amount = vAmt WHERE t.StructID = vID;
                SET vDone = vDone + 1;
            END IF;
        END LOOP;
        IF vDone = 0 OR vPass >= 50 THEN
            LEAVE pass_loop;
        END IF;
    END LOOP;
END //
DELIMITER ;
