DROP PROCEDURE IF EXISTS USP_TTRegenerateAutoTimeTable;
DELIMITER //
-- Generates the time table again (TimeTable_AutoAllocation): the periods allotted by the generator go (and those
-- allotted by hand too unless the parameter CustomAllocation is 1), the class teachers get their first periods when
-- CTIS is 1 (USP_TTClassTeacherd1stPeriodAllocation), then each distribution group, the largest first, gets its periods
-- a week (USP_TTAllotGroupPeriod) on the day-periods with a class in the weekly matrix where its teachers and
-- class-sections are free, spread over the days: a day it has fewer periods on first. A group gets one period a day
-- unless SS is 1; a teacher at most Limit periods a day (0: any) and at most ContinuousPeriod in a row (0: any).
CREATE PROCEDURE USP_TTRegenerateAutoTimeTable()
BEGIN
    DECLARE vDone INT DEFAULT 0;
    DECLARE vGroup VARCHAR(50);
    DECLARE vDay VARCHAR(3);
    DECLARE vPeriod INT;
    DECLARE vReason VARCHAR(20);
    DECLARE vSS INT DEFAULT COALESCE((SELECT p.SS FROM TTParameter p ORDER BY p.ID LIMIT 1), 0);
    DECLARE vCTIS INT DEFAULT COALESCE((SELECT p.CTIS FROM TTParameter p ORDER BY p.ID LIMIT 1), 0);
    DECLARE vKeep INT DEFAULT COALESCE((SELECT p.CustomAllocation FROM TTParameter p ORDER BY p.ID LIMIT 1), 0);
    DECLARE vLimit INT DEFAULT COALESCE(CAST(NULLIF(TRIM((SELECT p.`Limit` FROM TTParameter p ORDER BY p.ID LIMIT 1)), '') AS SIGNED), 0);
    DECLARE vRun INT DEFAULT COALESCE(CAST(NULLIF(TRIM((SELECT p.ContinuousPeriod FROM TTParameter p ORDER BY p.ID LIMIT 1)), '') AS SIGNED), 0);
    DECLARE vNC VARCHAR(1100) DEFAULT CONCAT('+', COALESCE((SELECT st.NOCLASS FROM TTSetup st ORDER BY st.ID LIMIT 1), ''), '+');
    DECLARE cur CURSOR FOR
        SELECT d.GroupID
        FROM TTtblTeacherDistribution d
        GROUP BY d.GroupID
        ORDER BY COUNT(*) DESC, MAX(d.Period) DESC, MIN(d.ID);
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;

    IF vKeep = 1 THEN
        DELETE FROM TTtblAllocation WHERE IsCustom = 0;
    ELSE
        DELETE FROM TTtblAllocation;
    END IF;

    IF vCTIS = 1 THEN
        CALL USP_TTClassTeacherd1stPeriodAllocation(0);
    END IF;

    DROP TEMPORARY TABLE IF EXISTS tmpTTSlot;
    CREATE TEMPORARY TABLE tmpTTSlot (Day VARCHAR(3) NOT NULL, DayNo INT NOT NULL, Period INT NOT NULL, PRIMARY KEY (Day, Period));
    INSERT INTO tmpTTSlot (Day, DayNo, Period)
    SELECT d.Day, d.DayNo, p.n
    FROM (SELECT 'Mon' AS Day, 1 AS DayNo UNION ALL SELECT 'Tue', 2 UNION ALL SELECT 'Wed', 3 UNION ALL SELECT 'Thu', 4
          UNION ALL SELECT 'Fri', 5 UNION ALL SELECT 'Sat', 6 UNION ALL SELECT 'Sun', 7) d
    CROSS JOIN (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
                UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) p
    WHERE vNC NOT LIKE CONCAT('%+', d.Day, '-P', p.n, '+%');

    OPEN cur;
    groups: LOOP
        FETCH cur INTO vGroup;
        IF vDone = 1 THEN
            LEAVE groups;
        END IF;
        slots: LOOP
            SET vDay = NULL;
            SET vPeriod = NULL;
            SELECT sl.Day, sl.Period INTO vDay, vPeriod
            FROM tmpTTSlot sl
            WHERE (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al WHERE al.GroupID = vGroup)
                  < (SELECT MAX(d.Period) FROM TTtblTeacherDistribution d WHERE d.GroupID = vGroup)
              AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al
                              JOIN TTtblTeacherDistribution d ON d.GroupID = vGroup
                              WHERE al.Day = sl.Day AND al.Period = sl.Period
                                AND (al.GroupID = vGroup OR al.TeacherID = d.TeacherID OR FIND_IN_SET(al.TeacherID, d.PTIDS) > 0
                                     OR (al.ClassID = d.ClassID AND al.SectionID = d.SectionID)))
              AND (vSS = 1 OR NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.GroupID = vGroup AND al.Day = sl.Day))
              AND (vLimit <= 0 OR NOT EXISTS (
                      SELECT 1 FROM TTmstTeacher t
                      JOIN TTtblTeacherDistribution d ON d.GroupID = vGroup AND (t.ID = d.TeacherID OR FIND_IN_SET(t.ID, d.PTIDS) > 0)
                      WHERE (SELECT COUNT(DISTINCT al.Period) FROM TTtblAllocation al WHERE al.TeacherID = t.ID AND al.Day = sl.Day) >= vLimit))
              AND (vRun <= 0 OR NOT EXISTS (
                      SELECT 1 FROM TTmstTeacher t
                      JOIN TTtblTeacherDistribution d ON d.GroupID = vGroup AND (t.ID = d.TeacherID OR FIND_IN_SET(t.ID, d.PTIDS) > 0)
                      WHERE (SELECT COUNT(DISTINCT al.Period) FROM TTtblAllocation al
                             WHERE al.TeacherID = t.ID AND al.Day = sl.Day AND al.Period BETWEEN sl.Period - vRun AND sl.Period - 1) >= vRun
                         OR (SELECT COUNT(DISTINCT al.Period) FROM TTtblAllocation al
                             WHERE al.TeacherID = t.ID AND al.Day = sl.Day AND al.Period BETWEEN sl.Period + 1 AND sl.Period + vRun) >= vRun))
            ORDER BY (SELECT COUNT(*) FROM TTtblAllocation al WHERE al.GroupID = vGroup AND al.Day = sl.Day),
                     (SELECT COUNT(*) FROM TTtblAllocation al
                      JOIN TTtblTeacherDistribution d ON d.GroupID = vGroup AND al.ClassID = d.ClassID AND al.SectionID = d.SectionID
                      WHERE al.Day = sl.Day),
                     sl.DayNo, sl.Period
            LIMIT 1;
            IF vDay IS NULL THEN
                LEAVE slots;
            END IF;
            CALL USP_TTAllotGroupPeriod(vGroup, vDay, vPeriod, 0, vReason);
            IF vReason IS NOT NULL THEN
                LEAVE slots;
            END IF;
        END LOOP;
        SET vDone = 0;
    END LOOP;
    CLOSE cur;
    DROP TEMPORARY TABLE IF EXISTS tmpTTSlot;
END //
DELIMITER ;
