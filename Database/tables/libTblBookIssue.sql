-- Books issued to students (IssueTo 'Student', AdmissionIDEmpID = tblAdmission.ID) and staff
-- (IssueTo 'Employee', AdmissionIDEmpID = mstEmployee.ID) (USP_libTblBookIssue). ReturnDate is the date the
-- book is due back; BookReturnDate the day it came back (IssueStatus 'Issued' -> 'Returned'), with the fine
-- columns of the return.
CREATE TABLE libTblBookIssue (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    IssueTo VARCHAR(20) NOT NULL,
    AdmissionIDEmpID INT NOT NULL,
    BookID INT NOT NULL,
    IssueDate DATE NULL,
    ReturnDate DATE NULL,
    IssueStatus VARCHAR(20) NOT NULL DEFAULT 'Issued',
    BookReturnDate DATE NULL,
    Fine DECIMAL(12,2) NULL,
    DueFine DECIMAL(12,2) NULL,
    AdvanceFine DECIMAL(12,2) NULL,
    PaidFine DECIMAL(12,2) NULL,
    Discount DECIMAL(12,2) NULL,
    DiscountReason VARCHAR(500) NULL,
    EntryDate DATETIME NULL,
    KEY IX_libTblBookIssue_Book (BookID),
    KEY IX_libTblBookIssue_Who (IssueTo, AdmissionIDEmpID)
);
