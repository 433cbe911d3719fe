DROP PROCEDURE IF EXISTS USP_mstTeacherClassSubject;
DELIMITER //
-- Teachers of a class-section's subjects (mstExamTeacherSubject), chosen by Identity:
--   GetData (FY, ClassID, SectionID, PageNumber) 10 a page: ID, SubjectName, TeacherName, MobileNo, count
CREATE PROCEDURE USP_mstTeacherClassSubject(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN ClassID INT,
    IN SectionID INT,
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    IF Identity = 'GetData' THEN
        SELECT ts.ID, s.SubjectName, e.EmpFullName AS TeacherName, e.EmpMobileNo1 AS MobileNo, COUNT(*) OVER () AS count
        FROM mstExamTeacherSubject ts
        JOIN mstExamSubject s ON s.ID = ts.SubjectID
        JOIN mstEmployee e ON e.ID = ts.EmpID
        WHERE ts.FY = FY AND ts.ClassID = ClassID AND ts.SectionID = SectionID
        ORDER BY s.OrderID, s.SubjectName
        LIMIT 10 OFFSET vOffset;
    END IF;
END //
DELIMITER ;
