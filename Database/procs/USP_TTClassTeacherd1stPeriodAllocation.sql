DROP PROCEDURE IF EXISTS USP_TTClassTeacherd1stPeriodAllocation;
DELIMITER //
-- Gives each class teacher (TTmstTeacher ClassTeacher, with its class-section) the first period of each day of the
-- week in its class-section (TimeTable_AutoAllocation; USP_TTRegenerateAutoTimeTable when the parameter CTIS is 1):
-- the first day-period with a class in the weekly matrix, taken by the teacher's distribution group holding that
-- class-section (an independent one first) while it has periods left and the teacher and class-section are free
-- then. pCustom marks the periods allotted (NULL: 1, by hand, which a regeneration keeping custom allocations keeps).
CREATE PROCEDURE USP_TTClassTeacherd1stPeriodAllocation(
    IN pCustom INT
)
BEGIN
    DECLARE vDone INT DEFAULT 0;
    DECLARE vGroup VARCHAR(50);
    DECLARE vDayNo INT;
    DECLARE vDay VARCHAR(3);
    DECLARE vFirst INT;
    DECLARE vReason VARCHAR(20);
    DECLARE vNC VARCHAR(1100) DEFAULT CONCAT('+', COALESCE((SELECT st.NOCLASS FROM TTSetup st ORDER BY st.ID LIMIT 1), ''), '+');
    DECLARE cur CURSOR FOR
        SELECT (SELECT d.GroupID FROM TTtblTeacherDistribution d
                WHERE d.TeacherID = t.ID AND d.ClassID = t.ClassID AND d.SectionID = t.SectionID
                ORDER BY d.DistributionType <> 'I', d.ID LIMIT 1) AS GroupID
        FROM TTmstTeacher t
        WHERE t.ClassTeacher > 0 AND t.ClassID IS NOT NULL AND t.SectionID IS NOT NULL
        ORDER BY t.ID;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;

    OPEN cur;
    teachers: LOOP
        FETCH cur INTO vGroup;
        IF vDone = 1 THEN
            LEAVE teachers;
        END IF;
        IF vGroup IS NOT NULL THEN
            SET vDayNo = 1;
            WHILE vDayNo <= 7 DO
                SET vDay = ELT(vDayNo, 'Mon', 'Tue', 'Wed', 'Thu', 'Fri', 'Sat', 'Sun');
                SET vFirst = 0;
                WHILE vFirst <= 9 AND vNC LIKE CONCAT('%+', vDay, '-P', vFirst, '+%') DO
                    SET vFirst = vFirst + 1;
                END WHILE;
                IF vFirst <= 9 THEN
                    CALL USP_TTAllotGroupPeriod(vGroup, vDay, vFirst, COALESCE(pCustom, 1), vReason);
                END IF;
                SET vDayNo = vDayNo + 1;
            END WHILE;
        END IF;
    END LOOP;
    CLOSE cur;
END //
DELIMITER ;
