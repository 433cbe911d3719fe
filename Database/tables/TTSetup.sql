-- The weekly matrix (TimeTable_WeeklyMatrix; USP_TTSetup), one row: the two breaks (Recess1, Recess2: the period
-- after which each falls), the start time of periods P0..P9, the count of teaching day-periods of the week
-- (TotalNoOfPeriods) and the day-periods without a class (NOCLASS: 'Mon-P0+Tue-P3+...').
CREATE TABLE TTSetup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Recess1 VARCHAR(20) NULL,
    Recess2 VARCHAR(20) NULL,
    P0TIME VARCHAR(20) NULL,
    P1TIME VARCHAR(20) NULL,
    P2TIME VARCHAR(20) NULL,
    P3TIME VARCHAR(20) NULL,
    P4TIME VARCHAR(20) NULL,
    P5TIME VARCHAR(20) NULL,
    P6TIME VARCHAR(20) NULL,
    P7TIME VARCHAR(20) NULL,
    P8TIME VARCHAR(20) NULL,
    P9TIME VARCHAR(20) NULL,
    TotalNoOfPeriods INT NOT NULL DEFAULT 0,
    NOCLASS VARCHAR(1000) NULL
);
