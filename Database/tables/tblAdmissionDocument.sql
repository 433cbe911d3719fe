-- Documents a parent uploads for a student on the parent portal (USP_Parent UpdateDocument, image): DocNo 1-10
-- (1 signature, 2 10th and 3 12th mark sheets, 4 diploma, 5 graduation, 6 migration and 7 character certificates,
-- 8 Aadhaar, 9 and 10 address proofs); DPhoto is the file's path on the FTP server.
CREATE TABLE tblAdmissionDocument (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AdmissionID INT NOT NULL,
    DocNo INT NOT NULL,
    DPhoto VARCHAR(500) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UNIQUE KEY UQ_tblAdmissionDocument (AdmissionID, DocNo)
);
