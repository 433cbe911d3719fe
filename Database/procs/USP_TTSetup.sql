DROP PROCEDURE IF EXISTS USP_TTSetup;
DELIMITER //
-- The weekly matrix (TTSetup, one row; TimeTable_WeeklyMatrix), chosen by Identity:
--   SelectSetup  Recess1, Recess2, P0TIME..P9TIME, TotalNoOfPeriods, NOCLASS
--   InsertSetup  (Recess1, Recess2, P0TIME..P9TIME, TotalNoOfPeriods, NOCLASS) stores them: adds the row the first
--                time, changes it after
CREATE PROCEDURE USP_TTSetup(
    IN Identity VARCHAR(50),
    IN Recess1 VARCHAR(20),
    IN Recess2 VARCHAR(20),
    IN P0TIME VARCHAR(20),
    IN P1TIME VARCHAR(20),
    IN P2TIME VARCHAR(20),
    IN P3TIME VARCHAR(20),
    IN P4TIME VARCHAR(20),
    IN P5TIME VARCHAR(20),
    IN P6TIME VARCHAR(20),
    IN P7TIME VARCHAR(20),
    IN P8TIME VARCHAR(20),
    IN P9TIME VARCHAR(20),
    IN TotalNoOfPeriods INT,
    IN NOCLASS VARCHAR(1000)
)
BEGIN
    IF Identity = 'SelectSetup' THEN
        SELECT s.Recess1, s.Recess2, s.P0TIME, s.P1TIME, s.P2TIME, s.P3TIME, s.P4TIME, s.P5TIME, s.P6TIME, s.P7TIME,
               s.P8TIME, s.P9TIME, s.TotalNoOfPeriods, s.NOCLASS
        FROM TTSetup s
        ORDER BY s.ID
        LIMIT 1;

    ELSEIF Identity = 'InsertSetup' THEN
        IF EXISTS (SELECT 1 FROM TTSetup) THEN
            UPDATE TTSetup s
            SET s.Recess1 = Recess1, s.Recess2 = Recess2, s.P0TIME = P0TIME, s.P1TIME = P1TIME, s.P2TIME = P2TIME,
                s.P3TIME = P3TIME, s.P4TIME = P4TIME, s.P5TIME = P5TIME, s.P6TIME = P6TIME, s.P7TIME = P7TIME,
                s.P8TIME = P8TIME, s.P9TIME = P9TIME, s.TotalNoOfPeriods = COALESCE(TotalNoOfPeriods, 0),
                s.NOCLASS = COALESCE(NOCLASS, '');
        ELSE
            INSERT INTO TTSetup (Recess1, Recess2, P0TIME, P1TIME, P2TIME, P3TIME, P4TIME, P5TIME, P6TIME, P7TIME, P8TIME,
                                 P9TIME, TotalNoOfPeriods, NOCLASS)
            VALUES (Recess1, Recess2, P0TIME, P1TIME, P2TIME, P3TIME, P4TIME, P5TIME, P6TIME, P7TIME, P8TIME, P9TIME,
                    COALESCE(TotalNoOfPeriods, 0), COALESCE(NOCLASS, ''));
        END IF;
    END IF;
END //
DELIMITER ;
