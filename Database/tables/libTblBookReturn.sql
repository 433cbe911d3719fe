-- Books students brought back, with the fine settled at the return (USP_libTblBookIssue BookReturnInsert from
-- Library/ReturnBook.aspx; the due / advance fine page Library/DueAdvanceFine.aspx lists the rows with DueFine
-- or AdvanceFine left and settles them). BookIssueID is the libTblBookIssue row returned; AdmissionNo and
-- AccessNo as the return page sends them; IssueDate / ReturnDate (due date) of the issue, BookReturnDate the day
-- it came back.
CREATE TABLE libTblBookReturn (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    BookIssueID INT NOT NULL,
    AdmissionNo VARCHAR(50) NULL,
    AccessNo VARCHAR(50) NULL,
    IssueDate DATE NULL,
    ReturnDate DATE NULL,
    BookReturnDate DATE NULL,
    Fine DECIMAL(12,2) NOT NULL DEFAULT 0,
    Discount DECIMAL(12,2) NOT NULL DEFAULT 0,
    PaidFine DECIMAL(12,2) NOT NULL DEFAULT 0,
    DueFine DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdvanceFine DECIMAL(12,2) NOT NULL DEFAULT 0,
    DiscountReason VARCHAR(500) NULL,
    EntryDate DATETIME NULL,
    KEY IX_libTblBookReturn_Issue (BookIssueID)
);
