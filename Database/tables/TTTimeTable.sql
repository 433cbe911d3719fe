-- The named time tables (TimeTable_TimeTable; USP_TTTimeTable); one of them is the default (DefaultTT).
CREATE TABLE TTTimeTable (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TimeTable VARCHAR(200) NOT NULL,
    DefaultTT BOOLEAN NOT NULL DEFAULT FALSE
);
