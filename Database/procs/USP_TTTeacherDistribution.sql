DROP PROCEDURE IF EXISTS USP_TTTeacherDistribution;
DELIMITER //
-- The time table's teacher distribution lists, chosen by Identity:
--   BindClass    the time table's classes: ID, ClassCode
--   BindSection  the time table's sections: ID, Section
--   BindTeacher  (NeweworExist) the teachers: ID, TeacherCode; 'Exist': only those with periods allotted
--                (TTtblAllocation), any other value ('New'): all
CREATE PROCEDURE USP_TTTeacherDistribution(
    IN Identity VARCHAR(50),
    IN NeweworExist VARCHAR(20)
)
BEGIN
    IF Identity = 'BindClass' THEN
        SELECT c.ID, c.ClassCode
        FROM TTmstClass c
        ORDER BY c.OrderID, c.ClassCode, c.ID;

    ELSEIF Identity = 'BindSection' THEN
        SELECT s.ID, s.Section
        FROM TTmstSection s
        ORDER BY s.Section, s.ID;

    ELSEIF Identity = 'BindTeacher' THEN
        SELECT t.ID, t.TeacherCode
        FROM TTmstTeacher t
        WHERE COALESCE(NeweworExist, '') <> 'Exist'
           OR EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.TeacherID = t.ID)
        ORDER BY t.TeacherCode, t.ID;
    END IF;
END //
DELIMITER ;
