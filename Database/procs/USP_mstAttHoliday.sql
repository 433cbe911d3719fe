DROP PROCEDURE IF EXISTS USP_mstAttHoliday;
DELIMITER //
-- Holidays of a financial year (FY is the year text, e.g. '2025-2026'; dates come as yyyy-MM-dd or dd/MM/yyyy):
--   GridBind (FY[, BranchID, Search, PageNumber]) the year's holidays: ID, HolidayName, FromDate, ToDate,
--            BranchID, count (all matching rows); PageNumber gives that page of 10, without it every row
--   Insert   (FY[, BranchID], HolidayName, FromDate, ToDate) a new holiday (nothing saved when a date is not one)
--   Update   (ID[, BranchID], HolidayName, FromDate, ToDate) changes it (its FY stays, and its branch without BranchID)
--            with Type 'R' a second table: Total, the days those holidays cover
--   GetData  (ID) HolidayName, FromDate, ToDate, BranchID
--   Delete   (ID) removes it
CREATE PROCEDURE USP_mstAttHoliday(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID INT,
    IN HolidayName VARCHAR(200),
    IN FromDate VARCHAR(30),
    IN ToDate VARCHAR(30),
    IN Search VARCHAR(200),
    IN PageNumber INT,
    IN Type VARCHAR(10)
)
BEGIN
    DECLARE vFrom DATE;
    DECLARE vTo DATE;
    DECLARE vOffset INT;
    -- A date with a time after it is the text of a date read back by GetData (MM/dd/yyyy HH:mm:ss, the
    -- site's invariant culture), as Payroll_StaffHoliday shows it for editing.
    SET vFrom = COALESCE(STR_TO_DATE(NULLIF(TRIM(FromDate), ''), '%Y-%m-%d'),
                         CASE WHEN TRIM(FromDate) LIKE '% %:%' THEN STR_TO_DATE(TRIM(FromDate), '%m/%d/%Y %H:%i:%s') END,
                         STR_TO_DATE(NULLIF(TRIM(FromDate), ''), '%d/%m/%Y'));
    SET vTo = COALESCE(STR_TO_DATE(NULLIF(TRIM(ToDate), ''), '%Y-%m-%d'),
                       CASE WHEN TRIM(ToDate) LIKE '% %:%' THEN STR_TO_DATE(TRIM(ToDate), '%m/%d/%Y %H:%i:%s') END,
                       STR_TO_DATE(NULLIF(TRIM(ToDate), ''), '%d/%m/%Y'));

    IF Identity = 'GridBind' THEN
        IF PageNumber IS NULL OR PageNumber < 1 THEN
            SELECT h.ID, h.HolidayName, h.FromDate, h.ToDate, h.BranchID, COUNT(*) OVER () AS `count`
            FROM mstAttHoliday h
            WHERE h.FY = FY
              AND (BranchID IS NULL OR BranchID = 0 OR h.BranchID = BranchID)
              AND (Search IS NULL OR Search = '' OR h.HolidayName LIKE CONCAT('%', Search, '%'))
            ORDER BY h.FromDate, h.ID;
        ELSE
            SET vOffset = (PageNumber - 1) * 10;
            SELECT h.ID, h.HolidayName, h.FromDate, h.ToDate, h.BranchID, COUNT(*) OVER () AS `count`
            FROM mstAttHoliday h
            WHERE h.FY = FY
              AND (BranchID IS NULL OR BranchID = 0 OR h.BranchID = BranchID)
              AND (Search IS NULL OR Search = '' OR h.HolidayName LIKE CONCAT('%', Search, '%'))
            ORDER BY h.FromDate, h.ID
            LIMIT 10 OFFSET vOffset;
        END IF;
        IF Type = 'R' THEN
            -- Payroll_StaffHoliday's totals: the days the matching holidays cover.
            SELECT COALESCE(SUM(DATEDIFF(h.ToDate, h.FromDate) + 1), 0) AS Total
            FROM mstAttHoliday h
            WHERE h.FY = FY
              AND (BranchID IS NULL OR BranchID = 0 OR h.BranchID = BranchID)
              AND (Search IS NULL OR Search = '' OR h.HolidayName LIKE CONCAT('%', Search, '%'));
        END IF;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstAttHoliday (FY, BranchID, HolidayName, FromDate, ToDate)
        SELECT FY, BranchID, HolidayName, vFrom, vTo
        FROM DUAL
        WHERE vFrom IS NOT NULL AND vTo IS NOT NULL;

    ELSEIF Identity = 'Update' THEN
        UPDATE mstAttHoliday h
        SET h.BranchID = COALESCE(BranchID, h.BranchID), h.HolidayName = HolidayName, h.FromDate = vFrom, h.ToDate = vTo
        WHERE h.ID = ID AND vFrom IS NOT NULL AND vTo IS NOT NULL;

    ELSEIF Identity = 'GetData' THEN
        SELECT h.ID, h.HolidayName, h.FromDate, h.ToDate, h.BranchID
        FROM mstAttHoliday h
        WHERE h.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstAttHoliday WHERE mstAttHoliday.ID = ID;
    END IF;
END //
DELIMITER ;
