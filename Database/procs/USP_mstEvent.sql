DROP PROCEDURE IF EXISTS USP_mstEvent;
DELIMITER //
-- School events (mstEvent), chosen by Identity (EventDate is the text dd/MM/yyyy):
--   GridBind (PageNumber[, EventDate, EventTitle]) the events, newest first, 10 a page when PageNumber is 1 or
--            more (all of them otherwise): ID, FY, EventDate (dd/MM/yyyy), EventTime, EventTitle, EventVenue,
--            EventDesc, UserID, EntryDate, count, StartDate (yyyy-mm-dd; the parent portal's calendar reads column 10)
--   Insert   (EventDate, EventTime, EventTitle, EventVenue, EventDesc, FY, UserID) adds the event unless one of that
--            title is already on that date (no row then); returns the parents' app tokens of the year's students to
--            notify: TokenID ('' when none has one), Tittle, Message
--   Update   (ID, EventDate, EventTime, EventTitle, EventVenue, EventDesc, FY);  Delete (ID)
--   GetData  (ID) EventDate (dd/MM/yyyy), EventTime, EventTitle, EventVenue, EventDesc
CREATE PROCEDURE USP_mstEvent(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN EventDate VARCHAR(30),
    IN EventTime VARCHAR(50),
    IN EventTitle VARCHAR(300),
    IN EventVenue VARCHAR(300),
    IN EventDesc TEXT,
    IN FY VARCHAR(20),
    IN UserID INT
)
BEGIN
    IF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 0), 1) - 1) * 10;
            DECLARE vLimit INT DEFAULT IF(COALESCE(PageNumber, 0) >= 1, 10, 2147483647);
            SELECT e.ID, e.FY, DATE_FORMAT(e.EventDate, '%d/%m/%Y') AS EventDate, e.EventTime, e.EventTitle, e.EventVenue,
                   e.EventDesc, e.UserID, e.EntryDate, COUNT(*) OVER () AS count,
                   DATE_FORMAT(e.EventDate, '%Y-%m-%d') AS StartDate
            FROM mstEvent e
            WHERE (NULLIF(EventDate, '') IS NULL OR e.EventDate = STR_TO_DATE(EventDate, '%d/%m/%Y'))
              AND (NULLIF(EventTitle, '') IS NULL OR e.EventTitle LIKE CONCAT('%', EventTitle, '%'))
            ORDER BY e.EventDate DESC, e.ID DESC
            LIMIT vLimit OFFSET vOffset;
        END;

    ELSEIF Identity = 'Insert' THEN
        IF EXISTS (SELECT 1 FROM mstEvent e
                   WHERE e.EventTitle = EventTitle AND e.EventDate <=> STR_TO_DATE(EventDate, '%d/%m/%Y')) THEN
            SELECT '' AS TokenID, '' AS Tittle, '' AS Message FROM DUAL WHERE FALSE;
        ELSE
            INSERT INTO mstEvent (FY, EventDate, EventTime, EventTitle, EventVenue, EventDesc, UserID)
            VALUES (FY, STR_TO_DATE(EventDate, '%d/%m/%Y'), EventTime, EventTitle, EventVenue, EventDesc, UserID);
            SELECT COALESCE(a.TokenID, '') AS TokenID, EventTitle AS Tittle,
                   CONCAT(EventDate, ' ', COALESCE(EventTime, ''), ' ', COALESCE(EventVenue, ''), ': ', COALESCE(EventDesc, '')) AS Message
            FROM (SELECT 1 AS One) o
            LEFT JOIN tblAdmission a
                   ON a.FY = FY AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
                  AND COALESCE(a.TokenID, '') <> '';
        END IF;

    ELSEIF Identity = 'Update' THEN
        UPDATE mstEvent e
        SET e.FY = COALESCE(FY, e.FY), e.EventDate = STR_TO_DATE(EventDate, '%d/%m/%Y'), e.EventTime = EventTime,
            e.EventTitle = EventTitle, e.EventVenue = EventVenue, e.EventDesc = EventDesc
        WHERE e.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT DATE_FORMAT(e.EventDate, '%d/%m/%Y') AS EventDate, e.EventTime, e.EventTitle, e.EventVenue, e.EventDesc
        FROM mstEvent e
        WHERE e.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstEvent WHERE mstEvent.ID = ID;
    END IF;
END //
DELIMITER ;
