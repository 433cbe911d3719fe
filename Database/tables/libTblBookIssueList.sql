-- The books picked on the issue page before they are issued (USP_libTblBookIssue LibSaverecord,
-- BindSaverecord, DeleteSaverecord, Deletesaveclick, DeleteReset): IssueFor 'S' (student) / 'E' (staff).
CREATE TABLE libTblBookIssueList (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IssueFor VARCHAR(5) NOT NULL,
    AdmissionIDEmpID INT NOT NULL,
    BookID INT NOT NULL,
    AccessNO VARCHAR(50) NULL,
    Barcode VARCHAR(100) NULL,
    IssueDate DATE NULL,
    ReturnDate DATE NULL,
    EntryDate DATETIME NULL
);
