-- Study notes posted for a class-section and subject (CreateNotes, Usp_mstUploadNotes): a title, a link (FileUrl)
-- and the files uploaded with them, kept as the page sends them: a JSON array of {"Url": the file's path on the FTP
-- server, "FileName": its name}.
CREATE TABLE mstUploadNotes (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    ClassID INT NOT NULL,
    SectionID INT NULL,
    SubjectID INT NULL,
    Title VARCHAR(300) NOT NULL,
    FileUrl VARCHAR(1000) NULL,
    Files LONGTEXT NULL,
    UserID INT NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
