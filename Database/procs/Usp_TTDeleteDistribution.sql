DROP PROCEDURE IF EXISTS Usp_TTDeleteDistribution;
DELIMITER //
-- Vacating the time table (TimeTable_Vacate), chosen by Identity:
--   bindDwnClass  the classes: ID, ClassCode;  bindDwnSection  the sections: ID, Section
--   bindDwnTeacher  the teachers: ID, TeacherName ('Code - Name')
--   Distribution  all the teachers' distributions and the whole time table (the periods allotted and the substitutes)
--   TimeTable     the whole time table (the periods allotted and the substitutes); the distributions stay
--   ByTeacher (TeacherID) / Byclass (ClassID) / ByclassAndSection (ClassID, SectionID) the periods allotted to the
--                 distribution groups the teacher teaches / that teach the class(-section), for all their
--                 class-sections and teachers
CREATE PROCEDURE Usp_TTDeleteDistribution(
    IN Identity VARCHAR(50),
    IN TeacherID INT,
    IN ClassID INT,
    IN SectionID INT
)
BEGIN
    IF Identity = 'bindDwnClass' THEN
        SELECT c.ID, c.ClassCode FROM TTmstClass c ORDER BY c.OrderID, c.ClassCode, c.ID;

    ELSEIF Identity = 'bindDwnSection' THEN
        SELECT s.ID, s.Section FROM TTmstSection s ORDER BY s.Section, s.ID;

    ELSEIF Identity = 'bindDwnTeacher' THEN
        SELECT t.ID, CONCAT(t.TeacherCode, COALESCE(CONCAT(' - ', NULLIF(t.TeacherName, '')), '')) AS TeacherName
        FROM TTmstTeacher t
        ORDER BY t.TeacherCode, t.ID;

    ELSEIF Identity = 'Distribution' THEN
        DELETE FROM TTtblSubstitute;
        DELETE FROM TTtblAllocation;
        DELETE FROM TTtblTeacherDistribution;

    ELSEIF Identity = 'TimeTable' THEN
        DELETE FROM TTtblSubstitute;
        DELETE FROM TTtblAllocation;

    ELSEIF Identity IN ('ByTeacher', 'Byclass', 'ByclassAndSection') THEN
        DELETE al FROM TTtblAllocation al
        WHERE al.GroupID IN (SELECT x.GroupID FROM (
                  SELECT a2.GroupID FROM TTtblAllocation a2
                  WHERE (Identity = 'ByTeacher' AND a2.TeacherID = TeacherID)
                     OR (Identity = 'Byclass' AND a2.ClassID = ClassID)
                     OR (Identity = 'ByclassAndSection' AND a2.ClassID = ClassID AND a2.SectionID = SectionID)) x)
           OR (al.GroupID IS NULL
               AND ((Identity = 'ByTeacher' AND al.TeacherID = TeacherID)
                    OR (Identity = 'Byclass' AND al.ClassID = ClassID)
                    OR (Identity = 'ByclassAndSection' AND al.ClassID = ClassID AND al.SectionID = SectionID)));
    END IF;
END //
DELIMITER ;
