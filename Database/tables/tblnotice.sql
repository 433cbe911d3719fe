-- Notices shown in the sign-in page's popup (USP_tblnotice Notice) while active and not past ValidTill.
CREATE TABLE tblnotice (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NoticeDate DATE NULL,
    Subject VARCHAR(500) NULL,
    Description TEXT NULL,
    ValidTill DATE NULL,
    Active BOOLEAN NOT NULL DEFAULT TRUE
);
