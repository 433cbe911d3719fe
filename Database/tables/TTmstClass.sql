-- The time table's classes (TimeTable_Class; USP_TTmstClass): ClassCode is the short name the time table
-- shows, ClassGroupID the class group (TTmstClassGroup), OrderID the listing order.
CREATE TABLE TTmstClass (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ClassGroupID INT NULL,
    ClassCode VARCHAR(50) NOT NULL,
    ClassName VARCHAR(200) NULL,
    OrderID INT NULL
);
