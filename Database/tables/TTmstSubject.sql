-- The time table's subjects (TimeTable_Subject; USP_TTmstSubject).
CREATE TABLE TTmstSubject (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SubjectCode VARCHAR(50) NOT NULL,
    SubjectName VARCHAR(200) NOT NULL
);
