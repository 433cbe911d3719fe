-- The time table's sections (TimeTable Section page; USP_TTmstSection).
CREATE TABLE TTmstSection (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Section VARCHAR(50) NOT NULL
);
