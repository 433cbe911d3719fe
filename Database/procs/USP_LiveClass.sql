DROP PROCEDURE IF EXISTS USP_LiveClass;
DELIMITER //
-- Live classes, chosen by Identity:
--   GridBindClass (BranchID[, classID]) every class of the branch (or that class) with every section:
--                 ClassID, SectionID, Class, Section
CREATE PROCEDURE USP_LiveClass(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN FromDate VARCHAR(30),
    IN PageNumber INT,
    IN CreatedID VARCHAR(20),
    IN LinkTitle VARCHAR(500),
    IN QuickUrl VARCHAR(1000),
    IN SubjectName VARCHAR(200)
)
BEGIN
    IF Identity = 'GridBindClass' THEN
        SELECT c.ID AS ClassID, s.ID AS SectionID, c.Class, s.FullName AS Section
        FROM mstClass c
        CROSS JOIN mstMasters s
        WHERE s.TableName = 'Section'
          AND (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
          AND (COALESCE(NULLIF(ClassID, ''), '0') = '0' OR c.ID = ClassID)
        ORDER BY c.OrderID, c.ID, s.FullName, s.ID;
    END IF;
END //
DELIMITER ;
