DROP PROCEDURE IF EXISTS USP_mstClassIncharge;
DELIMITER //
-- Class in-charges, chosen by Identity:
--   BindEmp  (FY, BranchID) the staff of the branch: ID, EmpFullName
--   BindBranch  the branches: ID, ShortCode
--   BindClass   (BranchID, EmpID, FY) every class of the branch with every section: ID (the in-charge row, 0 when
--               EmpID is not in charge of it), ClassID, SectionID, Class, Section, Incharge (the staff in charge
--               of it this year), Checked (1 when EmpID is)
--   Insert      (FY, BranchID, ClassID, SectionId, EmpID) puts EmpID in charge of the class-section
--   Delete      (EmpID, FY) takes every class-section of the year from EmpID
CREATE PROCEDURE USP_mstClassIncharge(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID INT,
    IN EmpID INT,
    IN ClassID INT,
    IN SectionId INT
)
BEGIN
    IF Identity = 'BindEmp' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE e.BranchID = BranchID
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'BindClass' THEN
        SELECT COALESCE(MAX(CASE WHEN i.EmpID = EmpID THEN i.ID END), 0) AS ID, c.ID AS ClassID, s.ID AS SectionID,
               c.Class, s.FullName AS Section,
               GROUP_CONCAT(e.EmpFullName ORDER BY e.EmpFullName SEPARATOR ', ') AS Incharge,
               MAX(CASE WHEN i.EmpID = EmpID THEN 1 ELSE 0 END) AS Checked
        FROM mstClass c
        CROSS JOIN mstMasters s
        LEFT JOIN mstClassIncharge i ON i.FY = FY AND i.ClassID = c.ID AND i.SectionID = s.ID
        LEFT JOIN mstEmployee e ON e.ID = i.EmpID
        WHERE s.TableName = 'Section'
          AND (BranchID IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
        GROUP BY c.ID, s.ID, c.Class, s.FullName, c.OrderID
        ORDER BY c.OrderID, c.ID, s.FullName, s.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstClassIncharge (FY, BranchID, EmpID, ClassID, SectionID)
        SELECT FY, BranchID, EmpID, ClassID, SectionId
        FROM DUAL
        WHERE EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)
          AND NOT EXISTS (SELECT 1 FROM mstClassIncharge x
                          WHERE x.FY = FY AND x.EmpID = EmpID AND x.ClassID = ClassID AND x.SectionID = SectionId);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstClassIncharge
        WHERE mstClassIncharge.FY = FY AND mstClassIncharge.EmpID = EmpID;
    END IF;
END //
DELIMITER ;
