-- The time table's generation settings (TimeTable_Parameter; USP_TTParameter), one row: CGA class group allocation,
-- SS the same subject more than once a day in a class, Limit a teacher's most periods a day (0: no limit), CTIS the
-- class teacher in the first period, ContinuousPeriod a teacher's most periods in a row, CustomAllocation keep the
-- custom allocations when the time table is generated again (1 / 0 each).
CREATE TABLE TTParameter (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    CGA INT NOT NULL DEFAULT 0,
    SS INT NOT NULL DEFAULT 0,
    `Limit` VARCHAR(20) NULL,
    CTIS INT NOT NULL DEFAULT 0,
    ContinuousPeriod VARCHAR(20) NULL,
    CustomAllocation INT NOT NULL DEFAULT 0
);
