-- Items a buyer returns (USP_stkReturn; Inventory/Return.aspx): the bill they were sold on and the totals.
CREATE TABLE stkReturn (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BillDate DATE NULL,
    BillNo INT NULL,
    ReturnDate DATE NULL,
    CustName VARCHAR(200) NULL,
    ReturnQty INT NOT NULL DEFAULT 0,
    TotalAmount INT NOT NULL DEFAULT 0,
    Remarks VARCHAR(500) NULL,
    AuthorisedBY VARCHAR(200) NULL,
    UserID INT NULL,
    Cancel BOOLEAN NOT NULL DEFAULT FALSE,
    EntryDate DATETIME NULL,
    KEY IX_stkReturn_FY (FY)
);
