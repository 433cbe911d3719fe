-- Cheques / drafts of fee receipts that bounced (Fees_CheqBounceDetail, USP_CheqBounceDetails): the receipt (tblFee.ID
-- = FeeID, its no.), the reason (mstMasters 'ChqBounceReason'), the day it bounced, who entered it and when. The
-- receipt itself is marked ChequeBounce and cancelled, so its months are due again.
CREATE TABLE tblChequeBounce (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BranchID INT NULL,
    FeeID INT NOT NULL,
    ReceiptNo VARCHAR(50) NULL,
    ChequeBounceReasonID INT NULL,
    ChequeBounceDate DATE NULL,
    UserID INT NULL,
    EntryDate DATETIME NULL,
    KEY IX_tblChequeBounce_Fee (FeeID)
);
