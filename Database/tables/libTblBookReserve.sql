-- Books reserved (for staff) on Library/ReserveBook.aspx (USP_libMstBook TeacherReserve, GridBindReserved,
-- GridViewBookShow, GetDataBookRecord): a reservation holds the copy until AvailableDate; Cancel TRUE once it is
-- called off. A copy has at most one reservation that is not cancelled.
CREATE TABLE libTblBookReserve (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BookID INT NOT NULL,
    AvailableDate DATE NULL,
    Remarks VARCHAR(500) NULL,
    Cancel BOOLEAN NOT NULL DEFAULT FALSE,
    EntryDate DATETIME NULL,
    -- The student who reserved the copy from the parent portal (USP_libMstBook Reserve, GridViewBookReserved).
    AdmissionID INT NULL,
    KEY IX_libTblBookReserve_Book (BookID)
);
