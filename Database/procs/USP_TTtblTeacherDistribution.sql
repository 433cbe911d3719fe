DROP PROCEDURE IF EXISTS USP_TTtblTeacherDistribution;
DELIMITER //
-- The subjects distributed to a class-section (TTtblTeacherDistribution; TimeTable_SubjectDistribution), by Identity:
--   BindClass    the time table's classes: ID, ClassCode
--   BindSection  (ClassID) the sections the class has distributions in: SectionID, Section
--   BindGrid     (ClassID, SectionID) its distributions: SubjectCode, SubjectName, TeacherCode, DistributionType,
--                Period (periods a week)
CREATE PROCEDURE USP_TTtblTeacherDistribution(
    IN Identity VARCHAR(50),
    IN ClassID INT,
    IN SectionID INT
)
BEGIN
    IF Identity = 'BindClass' THEN
        SELECT c.ID, c.ClassCode
        FROM TTmstClass c
        ORDER BY c.OrderID, c.ClassCode, c.ID;

    ELSEIF Identity = 'BindSection' THEN
        SELECT s.ID AS SectionID, s.Section
        FROM TTmstSection s
        WHERE EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.ClassID = ClassID AND d.SectionID = s.ID)
        ORDER BY s.Section, s.ID;

    ELSEIF Identity = 'BindGrid' THEN
        SELECT sb.SubjectCode, sb.SubjectName, t.TeacherCode, d.DistributionType, d.Period
        FROM TTtblTeacherDistribution d
        JOIN TTmstSubject sb ON sb.ID = d.SubjectID
        JOIN TTmstTeacher t ON t.ID = d.TeacherID
        WHERE d.ClassID = ClassID AND d.SectionID = SectionID
        ORDER BY sb.SubjectName, t.TeacherCode, d.ID;
    END IF;
END //
DELIMITER ;
