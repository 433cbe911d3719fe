-- Address lines a branch prints on each kind of print-out (Masters_Branch, USP_mstBranchPrintDetails).
CREATE TABLE mstBranchPrintDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NOT NULL,
    Type VARCHAR(100) NOT NULL,
    Address1 VARCHAR(300) NULL,
    Address2 VARCHAR(300) NULL,
    Address3 VARCHAR(300) NULL,
    UNIQUE KEY UQ_mstBranchPrintDetails_Branch_Type (BranchID, Type)
);
