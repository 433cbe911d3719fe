DROP PROCEDURE IF EXISTS USP_libMstDDLBinds;
DELIMITER //
-- Drop-down lists of the library pages (libMstMasters), chosen by Identity:
--   mstDDLBind (TableName[, BranchID]) the masters kept under TableName ('Title', 'Author', 'Publisher',
--              'Category', 'Language', 'Subject', 'Edition', 'Rack', 'Type', 'Source', 'Volume'), those of the
--              branch and those of no branch when BranchID is given: ID, FullName
--   BindAllDDL nine tables of ID, FullName: Volume, Publisher, Category, Language, Subject, Edition, Rack,
--              Type, Source
CREATE PROCEDURE USP_libMstDDLBinds(
    IN Identity VARCHAR(50),
    IN TableName VARCHAR(100),
    IN BranchID VARCHAR(20)
)
BEGIN
    IF Identity = 'mstDDLBind' THEN
        SELECT m.ID, m.FullName
        FROM libMstMasters m
        WHERE m.TableName = TableName
          AND (NULLIF(BranchID, '') IS NULL OR m.BranchID IS NULL OR m.BranchID = BranchID)
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindAllDDL' THEN
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Volume' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Publisher' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Category' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Language' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Subject' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Edition' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Rack' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Type' ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m WHERE m.TableName = 'Source' ORDER BY m.FullName, m.ID;
    END IF;
END //
DELIMITER ;
