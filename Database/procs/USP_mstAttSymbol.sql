DROP PROCEDURE IF EXISTS USP_mstAttSymbol;
DELIMITER //
-- Attendance symbols of a branch (_Symbol, table mstAttSymbol), chosen by Identity:
--   GridBind  (BranchID, PageNumber[, search = IsWorking 'Yes'/'No', empty for all]) ten symbols a page in
--             order: ID, Code, Description, IsWorking, DayType, OrderID, count (all matching rows)
--   Search    (BranchID, PageNumber[, IsWorking]) the same
--   Insert    (BranchID, Code, Description, OrderID, IsWorking, DayType, UserID) adds a symbol unless the branch
--             has that code already
--   Update    (ID, BranchID, Code, Description, OrderID, IsWorking, DayType, UserID) unless the code is another's
--   GetData   (ID) BranchID, Code, Description, OrderID, IsWorking, DayType
--   Delete    (ID) removes it unless a student calendar entry uses it
CREATE PROCEDURE USP_mstAttSymbol(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID INT,
    IN Code VARCHAR(20),
    IN Description VARCHAR(200),
    IN OrderID INT,
    IN IsWorking VARCHAR(10),
    IN DayType VARCHAR(50),
    IN UserID INT,
    IN PageNumber INT,
    IN search VARCHAR(50)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vWorking VARCHAR(10) DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity IN ('GridBind', 'Search') THEN
        SET vWorking = NULLIF(COALESCE(IsWorking, search), '');
        SELECT sy.ID, sy.Code, sy.Description, sy.IsWorking, sy.DayType, sy.OrderID,
               COUNT(*) OVER () AS count
        FROM mstAttSymbol sy
        WHERE sy.BranchID = BranchID
          AND (vWorking IS NULL OR sy.IsWorking = vWorking)
        ORDER BY sy.OrderID, sy.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstAttSymbol (BranchID, Code, Description, OrderID, IsWorking, DayType, UserID, EntryDate)
        SELECT BranchID, Code, Description, OrderID, IsWorking, DayType, UserID, NOW() FROM DUAL
        WHERE NULLIF(TRIM(Code), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstAttSymbol x WHERE x.BranchID = BranchID AND x.Code = Code);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstAttSymbol sy
        SET sy.BranchID = BranchID, sy.Code = Code, sy.Description = Description, sy.OrderID = OrderID,
            sy.IsWorking = IsWorking, sy.DayType = DayType, sy.UserID = UserID
        WHERE sy.ID = ID
          AND NULLIF(TRIM(Code), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.BranchID, x.Code FROM mstAttSymbol x) o
                          WHERE o.BranchID = BranchID AND o.Code = Code AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT sy.ID, sy.BranchID, sy.Code, sy.Description, sy.OrderID, sy.IsWorking, sy.DayType
        FROM mstAttSymbol sy
        WHERE sy.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE sy FROM mstAttSymbol sy
        WHERE sy.ID = ID
          AND NOT EXISTS (SELECT 1 FROM mstStudentCalendar c WHERE c.SymbolID = sy.ID);
    END IF;
END //
DELIMITER ;
