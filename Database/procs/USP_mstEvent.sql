DROP PROCEDURE IF EXISTS USP_mstEvent;
DELIMITER //
-- School events (mstEvent), chosen by Identity:
--   GridBind (PageNumber) the events, newest first: ID, FY, EventDate (dd/MM/yyyy), EventTime, EventTitle, EventVenue,
--            EventDesc, UserID, EntryDate, count, StartDate (yyyy-mm-dd; the parent portal's calendar reads column 10)
CREATE PROCEDURE USP_mstEvent(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT e.ID, e.FY, DATE_FORMAT(e.EventDate, '%d/%m/%Y') AS EventDate, e.EventTime, e.EventTitle, e.EventVenue,
               e.EventDesc, e.UserID, e.EntryDate, COUNT(*) OVER () AS count,
               DATE_FORMAT(e.EventDate, '%Y-%m-%d') AS StartDate
        FROM mstEvent e
        ORDER BY e.EventDate DESC, e.ID DESC;
    END IF;
END //
DELIMITER ;
