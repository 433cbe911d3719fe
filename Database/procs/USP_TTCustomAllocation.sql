DROP PROCEDURE IF EXISTS USP_TTCustomAllocation;
DELIMITER //
-- Allotting a teacher's periods by hand (TimeTable_CustomAllocation), chosen by Identity. Grids are those of
-- USP_TTWeekGrid (ID, Period 'Pn', Mon..Sun), group lists those of USP_TTGroupList; Day is 'Mon'..'Sun', Period 'Pn'
-- (or n).
--   BindTeacher          the teachers that have distributions: ID, TeacherCode
--   DwnClassPlusSection  table 0: the classes: ID, ClassCode; table 1: the sections: ID, Section
--   BindTeacherDist      (ID) the distribution: ID, TeacherID, GroupID, ClassID, SectionID, SubjectID, Period,
--                        DistributionType
--   callTeacherDistribution (TeacherID[, DistributionType]) table 0: the teacher's grid; 1: its groups; 2: NOCLASS
--                        (the weekly matrix's day-periods without a class); 3: TotalWorkLoad (the teacher's periods
--                        allotted); 4: PTeachers (its periods left to allot); 5: TotalDistribution (its periods a week)
--   OnDropSubject / OnDropSubjectCombined (TeacherID, DistributionType, Day, Period, GroupID) allots the group's
--                        period there (USP_TTAllotGroupPeriod, by hand). Table 0: a row (Reason) when the day-period
--                        has no class, is the group's already or a teacher or class-section of it is busy then;
--                        1: the teacher's groups; 2: the teacher's grid; 3: RemainingPeriod (the group's);
--                        4: TotalWorkLoad; 5: TotalDistribution (as above)
--   MenuAction / MenuActionCombined (TeacherID, Day, Period, MenuAction 'Delete') frees the teacher's day-period: the
--                        periods allotted then to the teacher's groups go, for all their class-sections and teachers;
--                        then the teacher's grid
--   ClickSubject         (GroupID) the grid of the group's class-sections
--   ClassBind            (ClassID, SectionID) the class-section's grid
CREATE PROCEDURE USP_TTCustomAllocation(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN TeacherID INT,
    IN DistributionType VARCHAR(5),
    IN Day VARCHAR(10),
    IN Period VARCHAR(10),
    IN GroupID VARCHAR(50),
    IN MenuAction VARCHAR(50),
    IN ClassID INT,
    IN SectionID INT
)
BEGIN
    DECLARE vPeriod INT DEFAULT CAST(NULLIF(REPLACE(UPPER(TRIM(Period)), 'P', ''), '') AS SIGNED);
    DECLARE vDay VARCHAR(3) DEFAULT LEFT(TRIM(Day), 3);
    DECLARE vReason VARCHAR(20) DEFAULT NULL;

    IF Identity = 'BindTeacher' THEN
        SELECT t.ID, t.TeacherCode
        FROM TTmstTeacher t
        WHERE EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.TeacherID = t.ID)
        ORDER BY t.TeacherCode, t.ID;

    ELSEIF Identity = 'DwnClassPlusSection' THEN
        SELECT c.ID, c.ClassCode FROM TTmstClass c ORDER BY c.OrderID, c.ClassCode, c.ID;
        SELECT s.ID, s.Section FROM TTmstSection s ORDER BY s.Section, s.ID;

    ELSEIF Identity = 'BindTeacherDist' THEN
        SELECT d.ID, d.TeacherID, d.GroupID, d.ClassID, d.SectionID, d.SubjectID, d.Period, d.DistributionType
        FROM TTtblTeacherDistribution d
        WHERE d.ID = ID;

    ELSEIF Identity = 'callTeacherDistribution' THEN
        CALL USP_TTWeekGrid('Teacher', TeacherID, NULL, NULL, NULL);
        CALL USP_TTGroupList(TeacherID, DistributionType);
        SELECT COALESCE((SELECT st.NOCLASS FROM TTSetup st ORDER BY st.ID LIMIT 1), '') AS NOCLASS;
        SELECT COUNT(DISTINCT al.Day, al.Period) AS TotalWorkLoad FROM TTtblAllocation al WHERE al.TeacherID = TeacherID;
        SELECT COALESCE(SUM(g.Period - g.Allotted), 0) AS PTeachers
        FROM (SELECT d.GroupID, MAX(d.Period) AS Period,
                     (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al WHERE al.GroupID = d.GroupID) AS Allotted
              FROM TTtblTeacherDistribution d WHERE d.TeacherID = TeacherID GROUP BY d.GroupID) g;
        SELECT COALESCE(SUM(g.Period), 0) AS TotalDistribution
        FROM (SELECT d.GroupID, MAX(d.Period) AS Period FROM TTtblTeacherDistribution d
              WHERE d.TeacherID = TeacherID GROUP BY d.GroupID) g;

    ELSEIF Identity IN ('OnDropSubject', 'OnDropSubjectCombined') THEN
        IF EXISTS (SELECT 1 FROM TTtblTeacherDistribution d WHERE d.GroupID = GroupID AND d.TeacherID = TeacherID) THEN
            CALL USP_TTAllotGroupPeriod(GroupID, vDay, vPeriod, 1, vReason);
        ELSE
            SET vReason = 'NotTeachers';
        END IF;
        SELECT vReason AS Reason FROM DUAL WHERE vReason IN ('NoClass', 'Allotted', 'Busy', 'NotTeachers');
        CALL USP_TTGroupList(TeacherID, NULL);
        CALL USP_TTWeekGrid('Teacher', TeacherID, NULL, NULL, NULL);
        SELECT COALESCE(MAX(d.Period), 0)
               - (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al WHERE al.GroupID = GroupID) AS RemainingPeriod
        FROM TTtblTeacherDistribution d WHERE d.GroupID = GroupID;
        SELECT COUNT(DISTINCT al.Day, al.Period) AS TotalWorkLoad FROM TTtblAllocation al WHERE al.TeacherID = TeacherID;
        SELECT COALESCE(SUM(g.Period), 0) AS TotalDistribution
        FROM (SELECT d.GroupID, MAX(d.Period) AS Period FROM TTtblTeacherDistribution d
              WHERE d.TeacherID = TeacherID GROUP BY d.GroupID) g;

    ELSEIF Identity IN ('MenuAction', 'MenuActionCombined') THEN
        IF MenuAction = 'Delete' THEN
            DELETE al FROM TTtblAllocation al
            WHERE al.Day = vDay AND al.Period = vPeriod
              AND al.GroupID IN (SELECT d.GroupID FROM TTtblTeacherDistribution d WHERE d.TeacherID = TeacherID);
        END IF;
        CALL USP_TTWeekGrid('Teacher', TeacherID, NULL, NULL, NULL);

    ELSEIF Identity = 'ClickSubject' THEN
        CALL USP_TTWeekGrid('Group', NULL, NULL, NULL, GroupID);

    ELSEIF Identity = 'ClassBind' THEN
        CALL USP_TTWeekGrid('Class', NULL, ClassID, SectionID, NULL);
    END IF;
END //
DELIMITER ;
