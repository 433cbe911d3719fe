-- Inventory sales bills with what is still due from the buyer or held in advance for them (USP_stkSale,
-- USP_stkFeeDueAdv). A student's opening due or advance (Inventory/FeeDueAdv.aspx) is a bill of the student
-- (AdmissionID) with no items; Inventory/DueAdvance.aspx receives dues (PaidAmount grows, DueAmount falls) and
-- pays out advances (AdvPaidAmount grows, AdvAmount falls). SaleBillNo is unique within a financial year.
CREATE TABLE stkSale (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    -- The inventory branch (counter) that made the sale: mstMasters 'InvBranc' (the report wizard's InventoryBranch).
    InvBranchID INT NULL,
    AdmissionID INT NULL,
    PersonName VARCHAR(200) NULL,
    SaleBillNo VARCHAR(50) NULL,
    SaleDate DATE NULL,
    SaleAmount INT NOT NULL DEFAULT 0,
    DueAmount INT NOT NULL DEFAULT 0,
    AdvAmount INT NOT NULL DEFAULT 0,
    PaidAmount INT NOT NULL DEFAULT 0,
    AdvPaidAmount INT NOT NULL DEFAULT 0,
    UserID INT NULL,
    Cancel BOOLEAN NOT NULL DEFAULT FALSE,
    EntryDate DATETIME NULL,
    KEY IX_stkSale_FY (FY)
);
