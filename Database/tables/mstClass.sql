-- Classes of a branch (USP_mstAssignClassTeacher mstBindClassReg: ID, Class).
CREATE TABLE mstClass (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    Class VARCHAR(100) NOT NULL,
    OrderID INT NULL,
    -- _Class (USP_mstClass): the class in words and its class group (mstMasters 'ClassGroup').
    ClassInWords VARCHAR(200) NULL,
    ClassGroupID INT NULL
);
