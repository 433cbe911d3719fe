-- Classes of a branch (USP_mstAssignClassTeacher mstBindClassReg: ID, Class).
CREATE TABLE mstClass (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    Class VARCHAR(100) NOT NULL,
    OrderID INT NULL
);
