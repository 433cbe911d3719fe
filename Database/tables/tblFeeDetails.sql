-- The fee heads of a receipt (tblFee.ID = FeeID; Usp_tblfeesSave from Fees_FeeCollection's grid): the previous
-- due and advance of the head, its fee, concession, amount to pay, amount paid, and the due / advance it leaves.
CREATE TABLE tblFeeDetails (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FeeID INT NOT NULL,
    FY VARCHAR(20) NULL,
    FeeHeaderID INT NOT NULL,
    PrevBalance INT NOT NULL DEFAULT 0,
    PrevAdvance INT NOT NULL DEFAULT 0,
    Fees INT NOT NULL DEFAULT 0,
    ConcessionAmount INT NOT NULL DEFAULT 0,
    FeeToPay INT NOT NULL DEFAULT 0,
    FeePaid INT NOT NULL DEFAULT 0,
    Balance INT NOT NULL DEFAULT 0,
    Advance INT NOT NULL DEFAULT 0,
    KEY IX_tblFeeDetails_Fee (FeeID)
);
