DROP PROCEDURE IF EXISTS USP_libMstMasters;
DELIMITER //
-- Library masters (libMstMasters) of one kind, TableName ('Title', 'Author', 'Publisher', 'Category', 'Language',
-- 'Subject', 'Edition', 'Rack', 'Type', 'Source', 'Volume'), on Library/MastersNew.aspx?value=<TableName>.
-- Chosen by Identity:
--   GridBind (TableName, search, PageNumber) ten a page: ID, FullName, count (all matching rows)
--   Insert   (TableName, FullName) adds the name unless the kind holds it already or it is empty
--   Update   (ID, TableName, FullName) renames unless another row of the kind holds the name or it is empty
--   GetData  (ID, TableName) ID, FullName
--   Delete   (ID, TableName) removes the row unless a book (libMstBook) names it
CREATE PROCEDURE USP_libMstMasters(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN TableName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN search VARCHAR(200),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT m.ID, m.FullName, COUNT(*) OVER () AS count
        FROM libMstMasters m
        WHERE m.TableName = TableName
          AND (NULLIF(search, '') IS NULL OR m.FullName LIKE CONCAT('%', search, '%'))
        ORDER BY m.FullName, m.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO libMstMasters (TableName, FullName)
        SELECT TableName, TRIM(FullName) FROM DUAL
        WHERE NULLIF(TableName, '') IS NOT NULL
          AND NULLIF(TRIM(FullName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM libMstMasters m
                          WHERE m.TableName = TableName AND m.FullName = TRIM(FullName));

    ELSEIF Identity = 'Update' THEN
        UPDATE libMstMasters m
        SET m.FullName = TRIM(FullName)
        WHERE m.ID = ID
          AND m.TableName = TableName
          AND NULLIF(TRIM(FullName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.TableName, x.FullName FROM libMstMasters x) o
                          WHERE o.TableName = TableName AND o.FullName = TRIM(FullName) AND o.ID <> ID);

    ELSEIF Identity = 'GetData' THEN
        SELECT m.ID, m.FullName
        FROM libMstMasters m
        WHERE m.ID = ID AND m.TableName = TableName;

    ELSEIF Identity = 'Delete' THEN
        DELETE m FROM libMstMasters m
        WHERE m.ID = ID
          AND m.TableName = TableName
          AND NOT EXISTS (SELECT 1 FROM libMstBook b
                          WHERE m.ID IN (b.BookTitleID, b.TypeID, b.CategoryID, b.SubjectD, b.LanguageID,
                                         b.PublisherID, b.EditionID, b.AuthorID, b.RackID, b.SourceID, b.Volume));
    END IF;
END //
DELIMITER ;
