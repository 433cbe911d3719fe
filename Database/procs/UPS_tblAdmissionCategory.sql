DROP PROCEDURE IF EXISTS UPS_tblAdmissionCategory;
DELIMITER //
-- The admission categories (Masters_AdmissionCategory), kept in mstMasters under TableName 'AdmissionCategory' (the
-- lists of the admission and registration forms read them there): IsCreativeNeed (1: a certificate is needed) in FY,
-- ValidityFor (the certificate's validity in months, 0 when none) in FYID. Chosen by Identity:
--   GridBind (PageNumber, search = part of the short or full name[, FY]) ten categories a page: ID, ShortName,
--            FullName, IsCreativeNeed (Yes/No), ValidityFor, count (all matching rows)
--   Insert   (ShortName, FullName, IsCreativeNeed, ValidityFor)
--   Update   (ID, ShortName, FullName, IsCreativeNeed, ValidityFor)
--   GetData  (ID) id, ShortName, FullName, FY (IsCreativeNeed), FYID (ValidityFor)
--   Delete   (ID) unless a student's admission or registration is in the category
CREATE PROCEDURE UPS_tblAdmissionCategory(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN ShortName VARCHAR(100),
    IN FullName VARCHAR(200),
    IN IsCreativeNeed INT,
    IN ValidityFor INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT m.ID, m.ShortName, m.FullName, IF(m.FY = '1', 'Yes', 'No') AS IsCreativeNeed,
               COALESCE(m.FYID, 0) AS ValidityFor,
               (SELECT COUNT(*) FROM mstMasters x
                WHERE x.TableName = 'AdmissionCategory'
                  AND (NULLIF(search, '') IS NULL
                       OR x.ShortName LIKE CONCAT('%', search, '%')
                       OR x.FullName LIKE CONCAT('%', search, '%'))) AS count
        FROM mstMasters m
        WHERE m.TableName = 'AdmissionCategory'
          AND (NULLIF(search, '') IS NULL
               OR m.ShortName LIKE CONCAT('%', search, '%')
               OR m.FullName LIKE CONCAT('%', search, '%'))
        ORDER BY m.FullName, m.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstMasters (TableName, ShortName, FullName, FY, FYID)
        VALUES ('AdmissionCategory', ShortName, FullName, CAST(COALESCE(IsCreativeNeed, 0) AS CHAR), COALESCE(ValidityFor, 0));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstMasters m
        SET m.ShortName = ShortName, m.FullName = FullName,
            m.FY = CAST(COALESCE(IsCreativeNeed, 0) AS CHAR), m.FYID = COALESCE(ValidityFor, 0)
        WHERE m.ID = ID AND m.TableName = 'AdmissionCategory';

    ELSEIF Identity = 'GetData' THEN
        SELECT m.ID AS id, m.ShortName, m.FullName, COALESCE(NULLIF(m.FY, ''), '0') AS FY, COALESCE(m.FYID, 0) AS FYID
        FROM mstMasters m
        WHERE m.ID = ID AND m.TableName = 'AdmissionCategory';

    ELSEIF Identity = 'Delete' THEN
        DELETE m FROM mstMasters m
        WHERE m.ID = ID AND m.TableName = 'AdmissionCategory'
          AND NOT EXISTS (SELECT 1 FROM tblAdmission a WHERE a.AdmissionCategoryID = m.ID)
          AND NOT EXISTS (SELECT 1 FROM tblRegistration r WHERE r.AdmissionCategoryID = m.ID);
    END IF;
END //
DELIMITER ;
