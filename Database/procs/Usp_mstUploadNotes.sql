DROP PROCEDURE IF EXISTS Usp_mstUploadNotes;
DELIMITER //
-- Study notes for a class-section and subject (mstUploadNotes; CreateNotes), chosen by Identity:
--   GridBind    (FY, PageNumber) the year's notes, newest first, 10 a page: ID, Class, Section, SubjectName, Title,
--               FileUrl, Files (how many files), EntryDate (dd/MM/yyyy), Count (all of them)
--   GetData     (NotedID) table 0: BranchID (the class's), ClassID, SectionID, SubjectID, Titile, FileUrl;
--               table 1: its files: NotesPath (the FTP path), FileName
--   Set_Notes   (UserID, ClassID, SectionID, SubjectID, FileUrl, Title, FY, UDT_UploadNotes = JSON rows of Url,
--               FileName) posts the notes unless notes of that title are already there for the year's
--               class-section and subject (no row then)
--   DeleteNotes (NotedID, Userid) removes the notes
CREATE PROCEDURE Usp_mstUploadNotes(
    IN Identity VARCHAR(50),
    IN NotedID INT,
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN UserID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN FileUrl VARCHAR(1000),
    IN Title VARCHAR(300),
    IN UDT_UploadNotes LONGTEXT
)
BEGIN
    IF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT n.ID, c.Class, s.FullName AS Section, sb.SubjectName, n.Title, n.FileUrl,
                   COALESCE(JSON_LENGTH(n.Files), 0) AS Files, DATE_FORMAT(n.EntryDate, '%d/%m/%Y') AS EntryDate,
                   COUNT(*) OVER () AS Count
            FROM mstUploadNotes n
            LEFT JOIN mstClass c ON c.ID = n.ClassID
            LEFT JOIN mstMasters s ON s.ID = n.SectionID
            LEFT JOIN mstExamSubject sb ON sb.ID = n.SubjectID
            WHERE n.FY = FY
            ORDER BY n.EntryDate DESC, n.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetData' THEN
        SELECT COALESCE(c.BranchID, (SELECT MIN(b.ID) FROM mstBranch b)) AS BranchID, n.ClassID,
               COALESCE(n.SectionID, 0) AS SectionID, COALESCE(n.SubjectID, 0) AS SubjectID, n.Title AS Titile,
               n.FileUrl
        FROM mstUploadNotes n
        LEFT JOIN mstClass c ON c.ID = n.ClassID
        WHERE n.ID = NotedID;
        SELECT j.Url AS NotesPath, j.FileName
        FROM mstUploadNotes n,
             JSON_TABLE(COALESCE(n.Files, '[]'), '$[*]' COLUMNS (
                 Url VARCHAR(1000) PATH '$.Url',
                 FileName VARCHAR(300) PATH '$.FileName')) j
        WHERE n.ID = NotedID;

    ELSEIF Identity = 'Set_Notes' THEN
        INSERT INTO mstUploadNotes (FY, ClassID, SectionID, SubjectID, Title, FileUrl, Files, UserID)
        SELECT FY, ClassID, NULLIF(NULLIF(SectionID, ''), '0'), NULLIF(NULLIF(SubjectID, ''), '0'), Title,
               NULLIF(FileUrl, ''), COALESCE(NULLIF(UDT_UploadNotes, ''), '[]'), NULLIF(UserID, '')
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM mstUploadNotes n
                          WHERE n.FY = FY AND n.ClassID = ClassID
                            AND n.SectionID <=> NULLIF(NULLIF(SectionID, ''), '0')
                            AND n.SubjectID <=> NULLIF(NULLIF(SubjectID, ''), '0')
                            AND n.Title = Title);

    ELSEIF Identity = 'DeleteNotes' THEN
        DELETE FROM mstUploadNotes WHERE mstUploadNotes.ID = NotedID;
    END IF;
END //
DELIMITER ;
