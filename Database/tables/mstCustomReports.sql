-- The print-out (Crystal report file, CRPName) a branch uses for a kind of report (ShortName, e.g. 'TC' for leaving
-- certificates; Fees_FeeCollection keeps them, Student_StudentLeavi reads them through
-- USP_mstCustomReports GetReportNameByAdmnID).
CREATE TABLE mstCustomReports (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    ShortName VARCHAR(50) NOT NULL,
    ReportName VARCHAR(200) NULL,
    CRPName VARCHAR(200) NULL,
    KEY IX_mstCustomReports_Branch (BranchID, ShortName)
);
