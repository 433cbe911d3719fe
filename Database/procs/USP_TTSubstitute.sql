DROP PROCEDURE IF EXISTS USP_TTSubstitute;
DELIMITER //
-- Teachers away and their substitutes (TTtblAbsent, TTtblSubstitute; TimeTable_Substitute), chosen by Identity
-- (Date dd/MM/yyyy):
--   bindDwnTeacher      the teachers: ID, TeacherName ('Code - Name')
--   InsertAbsent        (TeacherID, Date, AbsentType 'AB'/'OD'/'OW', Type the periods away 'P1,P2,...', '' the whole
--                       day) records the teacher away that date (again: changes the record)
--   BindAbsentGrid      (Date) the teachers away then: ID, TeacherCode, TeacherName, AbsentType, AbsentDate, Type
--   DeleteAbsent        (ID)
--   SubstituteGenerate  (Date) finds again the date's substitutes: each period (of the time table, TTtblAllocation, on
--                       the date's day) a teacher away then teaches goes to a substitute teacher (IsSubstitution) who
--                       is not away, has no period and no other substitution then and is under the month's limit
--                       (LimitSubstitution, none: no limit), the one with the fewest substitutions that date and month
--                       first; no such teacher: none (TeacherID NULL)
--   BindSubstituteGrid1 (Date) the substitutes by period: Period, Class, Section, Subject, AbsentTeacher, Substitute
--   BindSubstituteGrid2 (Date) the same by substitute: Substitute, Period, Class, Section, Subject, AbsentTeacher
CREATE PROCEDURE USP_TTSubstitute(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN TeacherID INT,
    IN `Date` VARCHAR(20),
    IN AbsentType VARCHAR(10),
    IN Type VARCHAR(200)
)
BEGIN
    DECLARE vDate DATE DEFAULT STR_TO_DATE(NULLIF(TRIM(`Date`), ''), '%d/%m/%Y');
    DECLARE vDay VARCHAR(3) DEFAULT ELT(WEEKDAY(STR_TO_DATE(NULLIF(TRIM(`Date`), ''), '%d/%m/%Y')) + 1,
                                        'Mon', 'Tue', 'Wed', 'Thu', 'Fri', 'Sat', 'Sun');
    DECLARE vDone INT DEFAULT 0;
    DECLARE vAbsent INT;
    DECLARE vPeriod INT;
    DECLARE vSub INT;
    DECLARE cur CURSOR FOR
        SELECT DISTINCT al.TeacherID, al.Period
        FROM TTtblAllocation al
        JOIN TTtblAbsent ab ON ab.TeacherID = al.TeacherID AND ab.AbsentDate = vDate
        WHERE al.Day = vDay
          AND (NULLIF(ab.Type, '') IS NULL OR FIND_IN_SET(CONCAT('P', al.Period), REPLACE(ab.Type, ' ', '')) > 0)
        ORDER BY al.Period, al.TeacherID;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;

    IF Identity = 'bindDwnTeacher' THEN
        SELECT t.ID, CONCAT(t.TeacherCode, COALESCE(CONCAT(' - ', NULLIF(t.TeacherName, '')), '')) AS TeacherName
        FROM TTmstTeacher t
        ORDER BY t.TeacherCode, t.ID;

    ELSEIF Identity = 'InsertAbsent' THEN
        IF EXISTS (SELECT 1 FROM TTtblAbsent ab WHERE ab.TeacherID = TeacherID AND ab.AbsentDate = vDate) THEN
            UPDATE TTtblAbsent ab
            SET ab.AbsentType = AbsentType, ab.Type = Type
            WHERE ab.TeacherID = TeacherID AND ab.AbsentDate = vDate;
        ELSE
            INSERT INTO TTtblAbsent (TeacherID, AbsentDate, AbsentType, Type)
            SELECT TeacherID, vDate, AbsentType, Type
            FROM DUAL
            WHERE vDate IS NOT NULL AND EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.ID = TeacherID);
        END IF;

    ELSEIF Identity = 'BindAbsentGrid' THEN
        SELECT ab.ID, t.TeacherCode, t.TeacherName, ab.AbsentType, DATE_FORMAT(ab.AbsentDate, '%d/%m/%Y') AS AbsentDate,
               ab.Type
        FROM TTtblAbsent ab
        JOIN TTmstTeacher t ON t.ID = ab.TeacherID
        WHERE ab.AbsentDate = vDate
        ORDER BY t.TeacherCode, ab.ID;

    ELSEIF Identity = 'DeleteAbsent' THEN
        DELETE ab FROM TTtblAbsent ab WHERE ab.ID = ID;

    ELSEIF Identity = 'SubstituteGenerate' THEN
        DELETE s FROM TTtblSubstitute s WHERE s.SubDate = vDate;
        OPEN cur;
        periods: LOOP
            FETCH cur INTO vAbsent, vPeriod;
            IF vDone = 1 THEN
                LEAVE periods;
            END IF;
            SET vSub = (SELECT t.ID FROM TTmstTeacher t
                        WHERE t.IsSubstitution > 0
                          AND NOT EXISTS (SELECT 1 FROM TTtblAbsent ab WHERE ab.TeacherID = t.ID AND ab.AbsentDate = vDate)
                          AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.TeacherID = t.ID AND al.Day = vDay
                                                                             AND al.Period = vPeriod)
                          AND NOT EXISTS (SELECT 1 FROM TTtblSubstitute s WHERE s.TeacherID = t.ID AND s.SubDate = vDate
                                                                            AND s.Period = vPeriod)
                          AND (COALESCE(t.LimitSubstitution, 0) <= 0
                               OR (SELECT COUNT(DISTINCT s.SubDate, s.Period) FROM TTtblSubstitute s
                                   WHERE s.TeacherID = t.ID AND YEAR(s.SubDate) = YEAR(vDate)
                                     AND MONTH(s.SubDate) = MONTH(vDate)) < t.LimitSubstitution)
                        ORDER BY (SELECT COUNT(DISTINCT s.Period) FROM TTtblSubstitute s
                                  WHERE s.TeacherID = t.ID AND s.SubDate = vDate),
                                 (SELECT COUNT(DISTINCT s.SubDate, s.Period) FROM TTtblSubstitute s
                                  WHERE s.TeacherID = t.ID AND YEAR(s.SubDate) = YEAR(vDate)
                                    AND MONTH(s.SubDate) = MONTH(vDate)),
                                 t.TeacherCode, t.ID
                        LIMIT 1);
            INSERT INTO TTtblSubstitute (SubDate, Day, Period, AbsentTeacherID, TeacherID, ClassID, SectionID, SubjectID)
            SELECT vDate, vDay, vPeriod, vAbsent, vSub, al.ClassID, al.SectionID, MIN(al.SubjectID)
            FROM TTtblAllocation al
            WHERE al.TeacherID = vAbsent AND al.Day = vDay AND al.Period = vPeriod
            GROUP BY al.ClassID, al.SectionID;
        END LOOP;
        CLOSE cur;

    ELSEIF Identity = 'BindSubstituteGrid1' THEN
        SELECT CONCAT('P', s.Period) AS Period, c.ClassCode AS Class, se.Section, sb.SubjectCode AS Subject,
               ab.TeacherCode AS AbsentTeacher, COALESCE(t.TeacherCode, 'No Substitute') AS Substitute
        FROM TTtblSubstitute s
        JOIN TTmstClass c ON c.ID = s.ClassID
        JOIN TTmstSection se ON se.ID = s.SectionID
        JOIN TTmstTeacher ab ON ab.ID = s.AbsentTeacherID
        LEFT JOIN TTmstTeacher t ON t.ID = s.TeacherID
        LEFT JOIN TTmstSubject sb ON sb.ID = s.SubjectID
        WHERE s.SubDate = vDate
        ORDER BY s.Period, c.OrderID, c.ClassCode, se.Section;

    ELSEIF Identity = 'BindSubstituteGrid2' THEN
        SELECT COALESCE(t.TeacherCode, 'No Substitute') AS Substitute, CONCAT('P', s.Period) AS Period,
               c.ClassCode AS Class, se.Section, sb.SubjectCode AS Subject, ab.TeacherCode AS AbsentTeacher
        FROM TTtblSubstitute s
        JOIN TTmstClass c ON c.ID = s.ClassID
        JOIN TTmstSection se ON se.ID = s.SectionID
        JOIN TTmstTeacher ab ON ab.ID = s.AbsentTeacherID
        LEFT JOIN TTmstTeacher t ON t.ID = s.TeacherID
        LEFT JOIN TTmstSubject sb ON sb.ID = s.SubjectID
        WHERE s.SubDate = vDate
        ORDER BY t.TeacherCode IS NULL, t.TeacherCode, s.Period, c.OrderID, c.ClassCode, se.Section;
    END IF;
END //
DELIMITER ;
