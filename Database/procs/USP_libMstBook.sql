DROP PROCEDURE IF EXISTS USP_libMstBook;
DELIMITER //
-- Library books (libMstBook, one row a copy; titles, authors etc. in libMstMasters), chosen by Identity:
--   GridBind           (search = title, access no., book code or bar code; CoAuthors = author or co-author;
--                      TypeID ('0' or empty: all); Status ('' all, 'Available', 'Issued', 'Lost', 'Scrap');
--                      PageNumber, PageSize) the matching books a page at a time: ID, BookCode, AccessNO, BarCodeNo,
--                      BookTitle, AuthorName, CoAuthors, TypeName, PublisherName, RackName, Issuable, Status,
--                      count (all matching rows)
--   BookCodeIncreament table 0: BookCode, the next book code; table 1: AccessNO, the next access no. (NULL when
--                      there is no book yet)
--   Insert             (the book's fields, dates dd/MM/yyyy; Number = copies) adds Number copies (at least one) of
--                      the book, access numbers counting up from AccessNO (the bar code goes to the first copy),
--                      unless AccessNO is empty or one of those access numbers is taken
--   GetData            (ID) the book's fields as Insert takes them, dates dd/MM/yyyy
--   Update             (ID and the fields) unless AccessNO is empty or another copy's
--   Delete             (ID) removes the copy unless it has ever been issued
CREATE PROCEDURE USP_libMstBook(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BookCode VARCHAR(50),
    IN AccessNO VARCHAR(50),
    IN Number VARCHAR(10),
    IN BarCodeNo VARCHAR(100),
    IN BookTitleID VARCHAR(20),
    IN TypeID VARCHAR(20),
    IN CategoryID VARCHAR(20),
    IN SubjectD VARCHAR(20),
    IN LanguageID VARCHAR(20),
    IN PublisherID VARCHAR(20),
    IN EditionID VARCHAR(20),
    IN AuthorID VARCHAR(20),
    IN CoAuthors VARCHAR(500),
    IN ISBN VARCHAR(50),
    IN PublishYear VARCHAR(20),
    IN NoOfPages VARCHAR(20),
    IN RackID VARCHAR(20),
    IN PurchaseDate VARCHAR(30),
    IN PurchaseRate VARCHAR(20),
    IN Issuable VARCHAR(10),
    IN RecdCDWithBook VARCHAR(10),
    IN Reference VARCHAR(10),
    IN SourceID VARCHAR(20),
    IN Volume VARCHAR(20),
    IN BookYear VARCHAR(20),
    IN BillNo VARCHAR(50),
    IN Remarks VARCHAR(500),
    IN ClassNo VARCHAR(50),
    IN Status VARCHAR(20),
    IN LostBy VARCHAR(200),
    IN ScrapDate VARCHAR(30),
    IN CourseID VARCHAR(20),
    IN StreamID VARCHAR(20),
    IN search VARCHAR(200),
    IN PageNumber INT,
    IN PageSize INT,
    IN AvailableDate VARCHAR(30),
    IN Cancel VARCHAR(10),
    IN AdmissionID VARCHAR(20),
    IN AuthorName VARCHAR(200),
    IN BookTitle VARCHAR(200),
    IN PublisherName VARCHAR(200)
)
BEGIN
    DECLARE vSize INT DEFAULT 10;
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vCopies INT DEFAULT 1;
    DECLARE vNumeric BOOLEAN DEFAULT FALSE;
    DECLARE i INT DEFAULT 0;

    SET vSize = GREATEST(COALESCE(PageSize, 10), 1);
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * vSize;

    IF Identity = 'GridBind' THEN
        SELECT b.ID, b.BookCode, b.AccessNO, b.BarCodeNo, t.FullName AS BookTitle, au.FullName AS AuthorName,
               b.CoAuthors, ty.FullName AS TypeName, pu.FullName AS PublisherName, ra.FullName AS RackName,
               b.Issuable, b.Status, COUNT(*) OVER () AS count
        FROM libMstBook b
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN libMstMasters au ON au.ID = b.AuthorID
        LEFT JOIN libMstMasters ty ON ty.ID = b.TypeID
        LEFT JOIN libMstMasters pu ON pu.ID = b.PublisherID
        LEFT JOIN libMstMasters ra ON ra.ID = b.RackID
        WHERE (NULLIF(search, '') IS NULL
               OR t.FullName LIKE CONCAT('%', search, '%')
               OR b.AccessNO LIKE CONCAT('%', search, '%')
               OR b.BookCode LIKE CONCAT('%', search, '%')
               OR b.BarCodeNo LIKE CONCAT('%', search, '%'))
          AND (NULLIF(CoAuthors, '') IS NULL
               OR au.FullName LIKE CONCAT('%', CoAuthors, '%')
               OR b.CoAuthors LIKE CONCAT('%', CoAuthors, '%'))
          AND (COALESCE(NULLIF(TypeID, ''), '0') = '0' OR b.TypeID = TypeID)
          AND (NULLIF(Status, '') IS NULL OR b.Status = Status)
        ORDER BY b.ID DESC
        LIMIT vSize OFFSET vOffset;

    ELSEIF Identity = 'BookCodeIncreament' THEN
        SELECT MAX(CAST(b.BookCode AS UNSIGNED)) + 1 AS BookCode
        FROM libMstBook b
        WHERE b.BookCode REGEXP '^[0-9]+$';
        SELECT MAX(CAST(b.AccessNO AS UNSIGNED)) + 1 AS AccessNO
        FROM libMstBook b
        WHERE b.AccessNO REGEXP '^[0-9]+$';

    ELSEIF Identity = 'Insert' THEN
        SET vCopies = GREATEST(COALESCE(CAST(NULLIF(TRIM(Number), '') AS INT), 1), 1);
        SET vNumeric = TRIM(AccessNO) REGEXP '^[0-9]+$';
        -- The access numbers of the copies: AccessNO, AccessNO + 1, ... (or AccessNO-2, AccessNO-3, ... when it
        -- is not a number); none of them may be taken.
        IF NULLIF(TRIM(AccessNO), '') IS NOT NULL THEN
            SET i = 0;
            WHILE i < vCopies AND vNumeric IS NOT NULL DO
                IF EXISTS (SELECT 1 FROM libMstBook x
                           WHERE x.AccessNO = IF(vNumeric, CAST(CAST(TRIM(AccessNO) AS UNSIGNED) + i AS CHAR),
                                                 IF(i = 0, TRIM(AccessNO), CONCAT(TRIM(AccessNO), '-', i + 1)))) THEN
                    SET vNumeric = NULL;
                END IF;
                SET i = i + 1;
            END WHILE;
            SET i = 0;
            WHILE i < vCopies AND vNumeric IS NOT NULL DO
                INSERT INTO libMstBook (BookCode, AccessNO, BarCodeNo, BookTitleID, TypeID, CategoryID, SubjectD,
                    LanguageID, PublisherID, EditionID, AuthorID, CoAuthors, ISBN, PublishYear, NoOfPages, RackID,
                    PurchaseDate, PurchaseRate, Issuable, RecdCDWithBook, Reference, SourceID, Volume, BookYear,
                    BillNo, Remarks, ClassNo, Status, LostBy, ScrapDate, CourseID, StreamID, EntryDate)
                VALUES (BookCode,
                    IF(vNumeric, CAST(CAST(TRIM(AccessNO) AS UNSIGNED) + i AS CHAR),
                       IF(i = 0, TRIM(AccessNO), CONCAT(TRIM(AccessNO), '-', i + 1))),
                    IF(i = 0, NULLIF(BarCodeNo, ''), NULL),
                    NULLIF(BookTitleID, ''), NULLIF(TypeID, ''), NULLIF(CategoryID, ''), NULLIF(SubjectD, ''),
                    NULLIF(LanguageID, ''), NULLIF(PublisherID, ''), NULLIF(EditionID, ''), NULLIF(AuthorID, ''),
                    CoAuthors, ISBN, PublishYear, NULLIF(NoOfPages, ''), NULLIF(RackID, ''),
                    STR_TO_DATE(NULLIF(PurchaseDate, ''), '%d/%m/%Y'), NULLIF(PurchaseRate, ''),
                    Issuable, RecdCDWithBook, Reference, NULLIF(SourceID, ''), NULLIF(Volume, ''), BookYear,
                    BillNo, Remarks, ClassNo, COALESCE(NULLIF(Status, ''), 'Available'), LostBy,
                    STR_TO_DATE(NULLIF(ScrapDate, ''), '%d/%m/%Y'), NULLIF(CourseID, ''), NULLIF(StreamID, ''), NOW());
                SET i = i + 1;
            END WHILE;
        END IF;

    ELSEIF Identity = 'GetData' THEN
        SELECT b.ID, b.BookCode, b.AccessNO, b.BarCodeNo, b.BookTitleID, b.TypeID, b.CategoryID, b.SubjectD,
               b.LanguageID, b.PublisherID, b.EditionID, b.AuthorID, b.CoAuthors, b.ISBN, b.PublishYear,
               b.NoOfPages, b.RackID, DATE_FORMAT(b.PurchaseDate, '%d/%m/%Y') AS PurchaseDate,
               CAST(b.PurchaseRate AS INT) AS PurchaseRate, b.Issuable, b.RecdCDWithBook, b.Reference,
               b.SourceID, b.Volume, b.BookYear, b.BillNo, b.Remarks, b.ClassNo, b.Status, b.LostBy,
               DATE_FORMAT(b.ScrapDate, '%d/%m/%Y') AS ScrapDate, b.CourseID, b.StreamID
        FROM libMstBook b
        WHERE b.ID = ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE libMstBook b
        SET b.BookCode = BookCode, b.AccessNO = TRIM(AccessNO), b.BarCodeNo = NULLIF(BarCodeNo, ''),
            b.BookTitleID = NULLIF(BookTitleID, ''), b.TypeID = NULLIF(TypeID, ''),
            b.CategoryID = NULLIF(CategoryID, ''), b.SubjectD = NULLIF(SubjectD, ''),
            b.LanguageID = NULLIF(LanguageID, ''), b.PublisherID = NULLIF(PublisherID, ''),
            b.EditionID = NULLIF(EditionID, ''), b.AuthorID = NULLIF(AuthorID, ''), b.CoAuthors = CoAuthors,
            b.ISBN = ISBN, b.PublishYear = PublishYear, b.NoOfPages = NULLIF(NoOfPages, ''),
            b.RackID = NULLIF(RackID, ''), b.PurchaseDate = STR_TO_DATE(NULLIF(PurchaseDate, ''), '%d/%m/%Y'),
            b.PurchaseRate = NULLIF(PurchaseRate, ''), b.Issuable = Issuable, b.RecdCDWithBook = RecdCDWithBook,
            b.Reference = Reference, b.SourceID = NULLIF(SourceID, ''), b.Volume = NULLIF(Volume, ''),
            b.BookYear = BookYear, b.BillNo = BillNo, b.Remarks = Remarks, b.ClassNo = ClassNo,
            b.Status = COALESCE(NULLIF(Status, ''), b.Status), b.LostBy = LostBy,
            b.ScrapDate = STR_TO_DATE(NULLIF(ScrapDate, ''), '%d/%m/%Y'),
            b.CourseID = NULLIF(CourseID, ''), b.StreamID = NULLIF(StreamID, '')
        WHERE b.ID = ID
          AND NULLIF(TRIM(AccessNO), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.AccessNO FROM libMstBook x) o
                          WHERE o.AccessNO = TRIM(AccessNO) AND o.ID <> ID);

    ELSEIF Identity = 'Delete' THEN
        DELETE b FROM libMstBook b
        WHERE b.ID = ID
          AND NOT EXISTS (SELECT 1 FROM libTblBookIssue bi WHERE bi.BookID = b.ID);
    -- Reserve page (Library/ReserveBook.aspx); reservations in libTblBookReserve, the one in force not
    -- cancelled and not past its AvailableDate:
    --   GridBindReserved (search = title, access no. or bar code; CoAuthors = author; Status; PageNumber, PageSize)
    --                    and GridViewBookShow (all, first page): ID, BookTitle, AccessNO, AuthorName, PublisherName,
    --                    Status, Reserved ('Yes'/'No'), AvailableDate, ReserveRemarks, count
    --   GetDataBookRecord (ID) BookName, AuthorName, PublisherName, id, and the reservation in force: AvailableDate
    --                    (dd/MM/yyyy), Remarks
    --   TeacherReserve   (ID, Cancel '0' reserve / '1' cancel, AvailableDate dd/MM/yyyy, Remarks) reserves the copy
    --                    unless a reservation is in force, or cancels the one in force
    ELSEIF Identity IN ('GridBindReserved', 'GridViewBookShow') THEN
        SELECT b.ID, t.FullName AS BookTitle, b.AccessNO, au.FullName AS AuthorName, pu.FullName AS PublisherName,
               b.Status, IF(r.ID IS NULL, 'No', 'Yes') AS Reserved,
               DATE_FORMAT(r.AvailableDate, '%d/%m/%Y') AS AvailableDate, r.Remarks AS ReserveRemarks,
               COUNT(*) OVER () AS count
        FROM libMstBook b
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN libMstMasters au ON au.ID = b.AuthorID
        LEFT JOIN libMstMasters pu ON pu.ID = b.PublisherID
        LEFT JOIN libTblBookReserve r ON r.ID = (SELECT MAX(x.ID) FROM libTblBookReserve x
                                                 WHERE x.BookID = b.ID AND x.Cancel = FALSE
                                                   AND (x.AvailableDate IS NULL OR x.AvailableDate >= CURDATE()))
        WHERE (Identity = 'GridViewBookShow'
               OR ((NULLIF(search, '') IS NULL
                    OR t.FullName LIKE CONCAT('%', search, '%')
                    OR b.AccessNO LIKE CONCAT('%', search, '%')
                    OR b.BarCodeNo LIKE CONCAT('%', search, '%'))
                   AND (NULLIF(CoAuthors, '') IS NULL
                        OR au.FullName LIKE CONCAT('%', CoAuthors, '%')
                        OR b.CoAuthors LIKE CONCAT('%', CoAuthors, '%'))
                   AND (NULLIF(Status, '') IS NULL OR b.Status = Status)))
        ORDER BY b.ID DESC
        LIMIT vSize OFFSET vOffset;

    ELSEIF Identity = 'GetDataBookRecord' THEN
        SELECT b.ID AS id, t.FullName AS BookName, au.FullName AS AuthorName, pu.FullName AS PublisherName,
               DATE_FORMAT(r.AvailableDate, '%d/%m/%Y') AS AvailableDate, r.Remarks
        FROM libMstBook b
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN libMstMasters au ON au.ID = b.AuthorID
        LEFT JOIN libMstMasters pu ON pu.ID = b.PublisherID
        LEFT JOIN libTblBookReserve r ON r.ID = (SELECT MAX(x.ID) FROM libTblBookReserve x
                                                 WHERE x.BookID = b.ID AND x.Cancel = FALSE
                                                   AND (x.AvailableDate IS NULL OR x.AvailableDate >= CURDATE()))
        WHERE b.ID = ID;

    ELSEIF Identity = 'TeacherReserve' AND COALESCE(Cancel, '0') <> '0' THEN
        UPDATE libTblBookReserve r
        SET r.Cancel = TRUE, r.Remarks = COALESCE(NULLIF(Remarks, ''), r.Remarks)
        WHERE r.BookID = ID AND r.Cancel = FALSE
          AND (r.AvailableDate IS NULL OR r.AvailableDate >= CURDATE());

    ELSEIF Identity = 'TeacherReserve' THEN
        INSERT INTO libTblBookReserve (BookID, AvailableDate, Remarks, Cancel, EntryDate)
        SELECT b.ID, STR_TO_DATE(NULLIF(TRIM(AvailableDate), ''), '%d/%m/%Y'), Remarks, FALSE, NOW()
        FROM libMstBook b
        WHERE b.ID = ID
          AND NOT EXISTS (SELECT 1 FROM libTblBookReserve x
                          WHERE x.BookID = b.ID AND x.Cancel = FALSE
                            AND (x.AvailableDate IS NULL OR x.AvailableDate >= CURDATE()));

    -- Parent portal (parent_student):
    --   Reserve          (BookTitle[, AuthorName, PublisherName], AdmissionID) reserves for the student the first copy of
    --                    that title that has no reservation in force, unless the student already holds one of it
    --   GridViewBookReserved (AdmissionID) the student's reservations in force: ID, BookTitle, AccessNO, AuthorName,
    --                    PublisherName, ReserveDate
    ELSEIF Identity = 'Reserve' THEN
        INSERT INTO libTblBookReserve (BookID, AvailableDate, Remarks, Cancel, EntryDate, AdmissionID)
        SELECT b.ID, NULL, 'Parent portal', FALSE, NOW(), AdmissionID
        FROM libMstBook b
        JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN libMstMasters au ON au.ID = b.AuthorID
        LEFT JOIN libMstMasters pu ON pu.ID = b.PublisherID
        WHERE t.FullName = BookTitle
          AND (NULLIF(AuthorName, '') IS NULL OR au.FullName = AuthorName)
          AND (NULLIF(PublisherName, '') IS NULL OR pu.FullName = PublisherName)
          AND NOT EXISTS (SELECT 1 FROM libTblBookReserve x
                          WHERE x.BookID = b.ID AND x.Cancel = FALSE
                            AND (x.AvailableDate IS NULL OR x.AvailableDate >= CURDATE()))
          AND NOT EXISTS (SELECT 1 FROM libTblBookReserve y
                          JOIN libMstBook yb ON yb.ID = y.BookID
                          WHERE y.AdmissionID = AdmissionID AND y.Cancel = FALSE AND yb.BookTitleID = b.BookTitleID)
        ORDER BY b.ID
        LIMIT 1;

    ELSEIF Identity = 'GridViewBookReserved' THEN
        SELECT r.ID, t.FullName AS BookTitle, b.AccessNO, au.FullName AS AuthorName, pu.FullName AS PublisherName,
               DATE_FORMAT(r.EntryDate, '%d/%m/%Y') AS ReserveDate
        FROM libTblBookReserve r
        JOIN libMstBook b ON b.ID = r.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN libMstMasters au ON au.ID = b.AuthorID
        LEFT JOIN libMstMasters pu ON pu.ID = b.PublisherID
        WHERE r.AdmissionID = AdmissionID AND r.Cancel = FALSE
        ORDER BY r.ID DESC;
    END IF;
END //
DELIMITER ;
