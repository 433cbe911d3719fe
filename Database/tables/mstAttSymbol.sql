-- Attendance symbols of a branch (_Symbol, USP_mstAttSymbol; Usp_MasterBindData mstBindSymbol: ID, ShortCode):
-- Code is the mark, IsWorking 'Yes'/'No' whether the day counts as working, DayType how much of it.
CREATE TABLE mstAttSymbol (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    Code VARCHAR(20) NOT NULL,
    Description VARCHAR(200) NULL,
    OrderID INT NULL,
    IsWorking VARCHAR(10) NULL,
    DayType VARCHAR(50) NULL,
    UserID INT NULL,
    EntryDate DATETIME NULL
);
