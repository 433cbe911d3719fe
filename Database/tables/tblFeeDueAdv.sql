-- A student's fee due or advance carried into the fees (Masters_StudentFeeDueAdv, USP_tblFeeDueAdv): the fee head, the
-- due or the advance amount (one of them), the months it is for (FeeMonths 'April-June', FeeMonthID the closing month's
-- number) and whether a fee receipt has taken it (Received).
CREATE TABLE tblFeeDueAdv (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    AdmissionID INT NOT NULL,
    FeeHeaderID INT NOT NULL,
    DueAmount INT NOT NULL DEFAULT 0,
    AdvAmount INT NOT NULL DEFAULT 0,
    FeeMonths VARCHAR(100) NULL,
    FeeMonthID INT NULL,
    Received BOOLEAN NOT NULL DEFAULT FALSE,
    UserID INT NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblFeeDueAdv_Adm (AdmissionID, FY)
);
