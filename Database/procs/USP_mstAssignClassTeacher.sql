DROP PROCEDURE IF EXISTS USP_mstAssignClassTeacher;
DELIMITER //
-- Class teachers, chosen by Identity (an empty BranchID means every branch):
--   BindBranch       ([FY]) the branches: ID, FullName, shortCode
--   mstBindClassReg  (BranchID) the branch's classes: ID, Class
--   mstBindSection   (TableName = 'Section', BranchID[, FY]) the sections: ID, FullName
--   BindTeacher      (BranchID) the branch's staff: ID, EmpFullName
--   Update           (FY, BranchID, EmpID, ClassID, SectionID, ISCT, Isincharge) saves the teacher's assignment
--                    for the year (adds it or changes the year's one); changes nothing without an EmpID
--   GetData          (ID = assignment) ID (the teacher's EmpID), BranchID, Isct, ClassID, SectionID, IsIncharge
--   GridBind         (FY, BranchID, EmpID, ClassID, Isincharge; empty or '0' = any; PageNumber) the year's
--                    assignments, 10 a page: ID, EmpID, EmpFullName, Branch, Class, Section, IsCT, IsIncharge,
--                    count (all that match)
--   DeleteClassSec   (ID, FY) removes the assignment
--   DeleteINcharge   (ID, FY) the teacher is no longer incharge (IsIncharge 'No')
CREATE PROCEDURE USP_mstAssignClassTeacher(
    IN Identity VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN TableName VARCHAR(100),
    IN FY VARCHAR(20),
    IN ID VARCHAR(20),
    IN EmpID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN ISCT VARCHAR(10),
    IN Isincharge VARCHAR(10),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    IF Identity = 'BindBranch' THEN
        SELECT b.ID, b.FullName, b.ShortCode AS shortCode
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'mstBindClassReg' THEN
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'mstBindSection' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = TableName
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindTeacher' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE NULLIF(BranchID, '') IS NULL OR e.BranchID = BranchID
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'Update' THEN
        IF NULLIF(NULLIF(EmpID, ''), '0') IS NOT NULL AND NULLIF(FY, '') IS NOT NULL THEN
            IF EXISTS (SELECT 1 FROM mstAssignClassTeacher x WHERE x.FY = FY AND x.EmpID = EmpID) THEN
                UPDATE mstAssignClassTeacher a
                SET a.BranchID = NULLIF(BranchID, ''),
                    a.ClassID = NULLIF(ClassID, ''),
                    a.SectionID = NULLIF(SectionID, ''),
                    a.IsCT = ISCT,
                    a.IsIncharge = Isincharge
                WHERE a.FY = FY AND a.EmpID = EmpID;
            ELSE
                INSERT INTO mstAssignClassTeacher (FY, BranchID, EmpID, ClassID, SectionID, IsCT, IsIncharge)
                VALUES (FY, NULLIF(BranchID, ''), EmpID, NULLIF(ClassID, ''), NULLIF(SectionID, ''), ISCT, Isincharge);
            END IF;
        END IF;

    ELSEIF Identity = 'GetData' THEN
        SELECT a.EmpID AS ID, a.BranchID, a.IsCT AS Isct, a.ClassID, a.SectionID, a.IsIncharge
        FROM mstAssignClassTeacher a
        WHERE a.ID = ID;

    ELSEIF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT a.ID, a.EmpID, e.EmpFullName, b.ShortCode AS Branch, c.Class, s.FullName AS Section,
               a.IsCT, a.IsIncharge, COUNT(*) OVER () AS count
        FROM mstAssignClassTeacher a
        LEFT JOIN mstEmployee e ON e.ID = a.EmpID
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        LEFT JOIN mstClass c ON c.ID = a.ClassID
        LEFT JOIN mstMasters s ON s.ID = a.SectionID
        WHERE a.FY = FY
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(NULLIF(EmpID, ''), '0') IS NULL OR a.EmpID = EmpID)
          AND (NULLIF(NULLIF(ClassID, ''), '0') IS NULL OR a.ClassID = ClassID)
          AND (NULLIF(NULLIF(Isincharge, ''), '0') IS NULL OR a.IsIncharge = Isincharge)
        ORDER BY e.EmpFullName, a.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'DeleteClassSec' THEN
        DELETE a FROM mstAssignClassTeacher a
        WHERE a.ID = ID AND a.FY = FY;

    ELSEIF Identity = 'DeleteINcharge' THEN
        UPDATE mstAssignClassTeacher a
        SET a.IsIncharge = 'No'
        WHERE a.ID = ID AND a.FY = FY AND a.IsIncharge = 'Yes';
    END IF;
END //
DELIMITER ;
