DROP PROCEDURE IF EXISTS USP_TTAllotGroupPeriod;
DELIMITER //
-- Allots one period of a distribution group (TTtblTeacherDistribution.GroupID) on a day-period of the week (pDay
-- 'Mon'..'Sun', pPeriod n for the weekly matrix's Pn): a TTtblAllocation row for each of the group's class-sections
-- and each of its teachers (the distribution's teacher and its parallel teachers, PTIDS), marked IsCustom pCustom.
-- Nothing is allotted, and pReason tells why, when the day-period has no class in the weekly matrix ('NoClass'), the
-- group has no period left ('NoPeriod') or has this one already ('Allotted'), or one of its teachers or
-- class-sections is busy then ('Busy'); pReason is NULL when allotted. Called by USP_TTCustomAllocation,
-- USP_TTRegenerateAutoTimeTable and USP_TTClassTeacherd1stPeriodAllocation.
CREATE PROCEDURE USP_TTAllotGroupPeriod(
    IN pGroup VARCHAR(50),
    IN pDay VARCHAR(3),
    IN pPeriod INT,
    IN pCustom INT,
    OUT pReason VARCHAR(20)
)
BEGIN
    DECLARE vNoClass VARCHAR(1100) DEFAULT CONCAT('+', COALESCE((SELECT st.NOCLASS FROM TTSetup st ORDER BY st.ID LIMIT 1), ''), '+');
    DECLARE vPeriods INT DEFAULT (SELECT MAX(d.Period) FROM TTtblTeacherDistribution d WHERE d.GroupID = pGroup);
    DECLARE vAllotted INT DEFAULT (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al WHERE al.GroupID = pGroup);

    SET pReason = NULL;
    IF vPeriods IS NULL OR pDay NOT IN ('Mon', 'Tue', 'Wed', 'Thu', 'Fri', 'Sat', 'Sun') OR pPeriod IS NULL
       OR pPeriod NOT BETWEEN 0 AND 9 OR vNoClass LIKE CONCAT('%+', pDay, '-P', pPeriod, '+%') THEN
        SET pReason = 'NoClass';
    ELSEIF EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.GroupID = pGroup AND al.Day = pDay AND al.Period = pPeriod) THEN
        SET pReason = 'Allotted';
    ELSEIF vAllotted >= vPeriods THEN
        SET pReason = 'NoPeriod';
    ELSEIF EXISTS (SELECT 1 FROM TTtblAllocation al
                   JOIN TTtblTeacherDistribution d ON d.GroupID = pGroup
                   WHERE al.Day = pDay AND al.Period = pPeriod
                     AND (al.TeacherID = d.TeacherID OR FIND_IN_SET(al.TeacherID, d.PTIDS) > 0
                          OR (al.ClassID = d.ClassID AND al.SectionID = d.SectionID))) THEN
        SET pReason = 'Busy';
    ELSE
        INSERT INTO TTtblAllocation (TeacherID, ClassID, SectionID, SubjectID, Day, Period, DistributionID, GroupID, IsCustom)
        SELECT t.ID, d.ClassID, d.SectionID, d.SubjectID, pDay, pPeriod, d.ID, d.GroupID, COALESCE(pCustom, 0)
        FROM TTtblTeacherDistribution d
        JOIN TTmstTeacher t ON t.ID = d.TeacherID OR FIND_IN_SET(t.ID, d.PTIDS) > 0
        WHERE d.GroupID = pGroup;
    END IF;
END //
DELIMITER ;
