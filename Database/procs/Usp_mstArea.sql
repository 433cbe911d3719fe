DROP PROCEDURE IF EXISTS Usp_mstArea;
DELIMITER //
-- Transport areas and their monthly charges for a year (Masters_mstArea; tables mstArea, mstAreaMonthAmount;
-- months are calendar month numbers taken in the order of the year, April to March), chosen by Identity:
--   GridBind        (FY, PageNumber[, search = part of the name]) ten areas a page: ID, AreaName, Distance,
--                   PickDropAmount, PickAmount, DropAmount (the year's first month), count (all matching rows)
--   Insert          (FY, AreaName, Distance, PickDropAmount, PickAmount, DropAmount) adds the area with those
--                   charges for every month and selects its ID (0 and nothing saved when the year has the name)
--   GetData         (ID) AreaName, Distance
--   GridBindMonth   (FY, AreaID) the area's months: ID, AreaID, MonthID, MonthName, PickDropAmount, PickAmount,
--                   DropAmount
--   GetMonth        (FY, ID = the area) the charges of the area's first month: PickDropAmount, PickAmount, DropAmount
--   Update          (ID/AreaID, AreaName, Distance[, FY and the three charges: the area had no months, it gets
--                   them for every month]) or (AreaID, FY, MonthIds = comma list of MonthID, the three charges)
--                   sets those months' charges
--   Delete          (ID) the area and its months
--   Bindmonthid     the twelve months: MonthID, MonthName
--   RemoveTransPort (FY, MonthID) takes that month's charges off every area of the year
CREATE PROCEDURE Usp_mstArea(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN AreaID INT,
    IN FY VARCHAR(20),
    IN AreaName VARCHAR(200),
    IN Distance INT,
    IN PickDropAmount INT,
    IN PickAmount INT,
    IN DropAmount INT,
    IN MonthIds VARCHAR(100),
    IN MonthID INT,
    IN PageNumber INT,
    IN search VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vID INT DEFAULT NULL;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT a.ID, a.AreaName, a.Distance, m.PickDropAmount, m.PickAmount, m.DropAmount,
               COUNT(*) OVER () AS count
        FROM mstArea a
        LEFT JOIN mstAreaMonthAmount m
               ON m.ID = (SELECT x.ID FROM mstAreaMonthAmount x WHERE x.AreaID = a.ID
                          ORDER BY (x.MonthID + 8) % 12, x.ID LIMIT 1)
        WHERE a.FY = FY
          AND (NULLIF(search, '') IS NULL OR a.AreaName LIKE CONCAT('%', search, '%'))
        ORDER BY a.AreaName, a.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        IF NULLIF(TRIM(AreaName), '') IS NULL
           OR EXISTS (SELECT 1 FROM mstArea x WHERE x.FY = FY AND x.AreaName = AreaName) THEN
            SELECT 0 AS ID;
        ELSE
            INSERT INTO mstArea (FY, AreaName, Distance) VALUES (FY, AreaName, Distance);
            SET vID = LAST_INSERT_ID();
            INSERT INTO mstAreaMonthAmount (AreaID, FY, MonthID, PickDropAmount, PickAmount, DropAmount)
            SELECT vID, FY, mm.MonthID, COALESCE(PickDropAmount, 0), COALESCE(PickAmount, 0), COALESCE(DropAmount, 0)
            FROM (SELECT 4 AS MonthID, 1 AS Pos UNION ALL SELECT 5, 2 UNION ALL SELECT 6, 3 UNION ALL SELECT 7, 4 UNION ALL SELECT 8, 5 UNION ALL SELECT 9, 6 UNION ALL SELECT 10, 7 UNION ALL SELECT 11, 8 UNION ALL SELECT 12, 9 UNION ALL SELECT 1, 10 UNION ALL SELECT 2, 11 UNION ALL SELECT 3, 12) mm
            ORDER BY mm.Pos;
            SELECT vID AS ID;
        END IF;

    ELSEIF Identity = 'GetData' THEN
        SELECT a.ID, a.AreaName, a.Distance
        FROM mstArea a
        WHERE a.ID = ID;

    ELSEIF Identity = 'GridBindMonth' THEN
        SELECT m.ID, m.AreaID, m.MonthID,
               DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.MonthID - 1) MONTH, '%M') AS MonthName,
               m.PickDropAmount, m.PickAmount, m.DropAmount
        FROM mstAreaMonthAmount m
        WHERE m.AreaID = AreaID
          AND (FY IS NULL OR m.FY = FY)
        ORDER BY (m.MonthID + 8) % 12;

    ELSEIF Identity = 'GetMonth' THEN
        SELECT m.PickDropAmount, m.PickAmount, m.DropAmount
        FROM mstAreaMonthAmount m
        WHERE m.AreaID = ID
          AND (FY IS NULL OR m.FY = FY)
        ORDER BY (m.MonthID + 8) % 12, m.ID
        LIMIT 1;

    ELSEIF Identity = 'Update' AND NULLIF(MonthIds, '') IS NOT NULL THEN
        UPDATE mstAreaMonthAmount m
        SET m.PickDropAmount = COALESCE(PickDropAmount, 0), m.PickAmount = COALESCE(PickAmount, 0),
            m.DropAmount = COALESCE(DropAmount, 0)
        WHERE m.AreaID = AreaID
          AND (FY IS NULL OR m.FY = FY)
          AND FIND_IN_SET(m.MonthID, MonthIds) > 0;

    ELSEIF Identity = 'Update' THEN
        SET vID = COALESCE(ID, AreaID);
        IF PickDropAmount IS NOT NULL AND NOT EXISTS (SELECT 1 FROM mstAreaMonthAmount x WHERE x.AreaID = vID) THEN
            INSERT INTO mstAreaMonthAmount (AreaID, FY, MonthID, PickDropAmount, PickAmount, DropAmount)
            SELECT vID, FY, mm.MonthID, COALESCE(PickDropAmount, 0), COALESCE(PickAmount, 0), COALESCE(DropAmount, 0)
            FROM (SELECT 4 AS MonthID, 1 AS Pos UNION ALL SELECT 5, 2 UNION ALL SELECT 6, 3 UNION ALL SELECT 7, 4 UNION ALL SELECT 8, 5 UNION ALL SELECT 9, 6 UNION ALL SELECT 10, 7 UNION ALL SELECT 11, 8 UNION ALL SELECT 12, 9 UNION ALL SELECT 1, 10 UNION ALL SELECT 2, 11 UNION ALL SELECT 3, 12) mm
            ORDER BY mm.Pos;
        END IF;
        UPDATE mstArea a
        SET a.AreaName = AreaName, a.Distance = Distance
        WHERE a.ID = vID
          AND NULLIF(TRIM(AreaName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.FY, x.AreaName FROM mstArea x) o
                          WHERE o.FY = a.FY AND o.AreaName = AreaName AND o.ID <> vID);

    ELSEIF Identity = 'Delete' THEN
        DELETE m FROM mstAreaMonthAmount m WHERE m.AreaID = ID;
        DELETE a FROM mstArea a WHERE a.ID = ID;

    ELSEIF Identity = 'Bindmonthid' THEN
        SELECT mm.MonthID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (mm.MonthID - 1) MONTH, '%M') AS MonthName
        FROM (SELECT 4 AS MonthID, 1 AS Pos UNION ALL SELECT 5, 2 UNION ALL SELECT 6, 3 UNION ALL SELECT 7, 4 UNION ALL SELECT 8, 5 UNION ALL SELECT 9, 6 UNION ALL SELECT 10, 7 UNION ALL SELECT 11, 8 UNION ALL SELECT 12, 9 UNION ALL SELECT 1, 10 UNION ALL SELECT 2, 11 UNION ALL SELECT 3, 12) mm
        ORDER BY mm.Pos;

    ELSEIF Identity = 'RemoveTransPort' THEN
        UPDATE mstAreaMonthAmount m
        SET m.PickDropAmount = 0, m.PickAmount = 0, m.DropAmount = 0
        WHERE m.FY = FY AND m.MonthID = MonthID;
    END IF;
END //
DELIMITER ;
