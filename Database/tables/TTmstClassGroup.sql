-- The time table's class groups (TimeTable_ClassGroup; USP_TTmstClassGroup), ordered by OrderID; the time table's
-- classes (TTmstClass) and teachers (TTmstTeacher) name theirs by ClassGroupID.
CREATE TABLE TTmstClassGroup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ClassGroupName VARCHAR(200) NOT NULL,
    OrderID INT NULL
);
