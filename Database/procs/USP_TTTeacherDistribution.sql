DROP PROCEDURE IF EXISTS USP_TTTeacherDistribution;
DELIMITER //
-- The time table's teacher distribution lists, chosen by Identity:
--   BindClass    the time table's classes: ID, ClassCode
--   BindSection  the time table's sections: ID, Section
--   BindTeacher  (NeweworExist) the teachers: ID, TeacherCode; 'Exist': only those with periods allotted
--                (TTtblAllocation), any other value ('New'): all
-- and the teachers' distributions (TTtblTeacherDistribution; TimeTable_TeacherDistribution):
--   BindSubject  ID, SubjectCode, SubjectName;  BindLab  ID, Labname
--   BindParallelTeacher (TeacherID) the other teachers: ID, TeacherCode
--   BindTechDt   (TeacherID[, DistributionType: only that type]) the teacher's distributions: ID, ClassID, SectionID,
--                SubjectID, LabID, GroupID, DistributionType, TeacherID, OldGroupID, ClassCode, Section, SubjectCode,
--                SubjectName, Labname, Period, PTIDS, PTeachers (the parallel teachers' codes), TotalPeroids (the
--                teacher's periods a week, a group counted once)
--   InsertDistribution / InsertAnotherDistributionInSameClass  (TeacherID, DistributionType, ClassID, SectionID,
--                LabID, SubjectID, Period, PTIDS) adds the distribution unless the teacher has that subject in that
--                class-section already (or a class, section, subject or period is missing); a combined one ('IC',
--                'PC') joins the teacher's group of that type (InsertAnother...: a group of its own). Table 0:
--                Duplicate ('Duplicate', 'Saved', 'Invalid'); 1: TotalNoOfPeriods (the weekly matrix's); 2:
--                TotalTeacherDistWorkLoad (the teacher's periods); 3: TotalClassCodeWorkLoad (the class-section's)
--   UpdateDistribution (ID, ClassID, SectionID, LabID, SubjectID, Period) unless the teacher has that subject in
--                that class-section in another row
--   DeleteDistributionDetails (ID) the distribution, unless periods are allotted for it
--   ConfirmDeleteDistribution (TeacherID) the teacher's distributions that have no periods allotted
--   DeletTeacherDistribution  (TeacherID) all the teacher's distributions and the periods allotted for them
CREATE PROCEDURE USP_TTTeacherDistribution(
    IN Identity VARCHAR(50),
    IN NeweworExist VARCHAR(20),
    IN ID INT,
    IN TeacherID INT,
    IN DistributionType VARCHAR(5),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN LabID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN Period VARCHAR(20),
    IN PTIDS VARCHAR(500),
    IN GroupID VARCHAR(50)
)
BEGIN
    DECLARE vType VARCHAR(5) DEFAULT COALESCE(NULLIF(DistributionType, ''), 'I');
    DECLARE vClass INT DEFAULT CAST(NULLIF(ClassID, '') AS SIGNED);
    DECLARE vSection INT DEFAULT CAST(NULLIF(SectionID, '') AS SIGNED);
    DECLARE vSubject INT DEFAULT CAST(NULLIF(SubjectID, '') AS SIGNED);
    DECLARE vPeriod INT DEFAULT CAST(NULLIF(TRIM(Period), '') AS SIGNED);
    DECLARE vGroup VARCHAR(50) DEFAULT NULL;
    DECLARE vStatus VARCHAR(20) DEFAULT 'Saved';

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

    ELSEIF Identity = 'BindSubject' THEN
        SELECT sb.ID, sb.SubjectCode, sb.SubjectName
        FROM TTmstSubject sb
        ORDER BY sb.SubjectName, sb.ID;

    ELSEIF Identity = 'BindLab' THEN
        SELECT l.ID, l.Labname
        FROM TTmstLab l
        ORDER BY l.Labname, l.ID;

    ELSEIF Identity = 'BindParallelTeacher' THEN
        SELECT t.ID, t.TeacherCode
        FROM TTmstTeacher t
        WHERE t.ID <> COALESCE(TeacherID, 0)
        ORDER BY t.TeacherCode, t.ID;

    ELSEIF Identity = 'BindTechDt' THEN
        SELECT d.ID, d.ClassID, d.SectionID, d.SubjectID, COALESCE(d.LabID, 0) AS LabID, d.GroupID, d.DistributionType,
               d.TeacherID, d.GroupID AS OldGroupID, c.ClassCode, s.Section, sb.SubjectCode, sb.SubjectName, l.Labname,
               d.Period, COALESCE(d.PTIDS, '') AS PTIDS,
               COALESCE((SELECT GROUP_CONCAT(pt.TeacherCode ORDER BY pt.TeacherCode SEPARATOR ',')
                         FROM TTmstTeacher pt WHERE FIND_IN_SET(pt.ID, d.PTIDS) > 0), '') AS PTeachers,
               (SELECT COALESCE(SUM(gp.Period), 0)
                FROM (SELECT x.GroupID, MAX(x.Period) AS Period FROM TTtblTeacherDistribution x
                      WHERE x.TeacherID = TeacherID GROUP BY x.GroupID) gp) AS TotalPeroids
        FROM TTtblTeacherDistribution d
        JOIN TTmstClass c ON c.ID = d.ClassID
        JOIN TTmstSection s ON s.ID = d.SectionID
        JOIN TTmstSubject sb ON sb.ID = d.SubjectID
        LEFT JOIN TTmstLab l ON l.ID = d.LabID
        WHERE d.TeacherID = TeacherID
          AND (NULLIF(DistributionType, '') IS NULL OR d.DistributionType = DistributionType)
        ORDER BY d.GroupID, c.OrderID, c.ClassCode, s.Section, d.ID;

    ELSEIF Identity IN ('InsertDistribution', 'InsertAnotherDistributionInSameClass') THEN
        IF COALESCE(vClass, 0) = 0 OR COALESCE(vSection, 0) = 0 OR COALESCE(vSubject, 0) = 0 OR COALESCE(vPeriod, 0) <= 0
           OR NOT EXISTS (SELECT 1 FROM TTmstTeacher t WHERE t.ID = TeacherID) THEN
            SET vStatus = 'Invalid';
        ELSEIF EXISTS (SELECT 1 FROM TTtblTeacherDistribution d
                       WHERE d.TeacherID = TeacherID AND d.ClassID = vClass AND d.SectionID = vSection
                         AND d.SubjectID = vSubject) THEN
            SET vStatus = 'Duplicate';
        ELSE
            IF Identity = 'InsertDistribution' AND vType IN ('IC', 'PC') THEN
                SET vGroup = (SELECT d.GroupID FROM TTtblTeacherDistribution d
                              WHERE d.TeacherID = TeacherID AND d.DistributionType = vType
                              ORDER BY d.ID LIMIT 1);
            END IF;
            INSERT INTO TTtblTeacherDistribution (TeacherID, ClassID, SectionID, SubjectID, LabID, Period, DistributionType,
                                                  GroupID, PTIDS)
            VALUES (TeacherID, vClass, vSection, vSubject, NULLIF(CAST(NULLIF(LabID, '') AS SIGNED), 0), vPeriod, vType,
                    vGroup, NULLIF(PTIDS, ''));
            IF vGroup IS NULL THEN
                UPDATE TTtblTeacherDistribution d
                SET d.GroupID = CONCAT(vType, '-', TeacherID, '-', d.ID)
                WHERE d.ID = LAST_INSERT_ID();
            END IF;
        END IF;
        SELECT vStatus AS Duplicate;
        SELECT COALESCE((SELECT st.TotalNoOfPeriods FROM TTSetup st ORDER BY st.ID LIMIT 1), 0) AS TotalNoOfPeriods;
        SELECT COALESCE(SUM(gp.Period), 0) AS TotalTeacherDistWorkLoad
        FROM (SELECT x.GroupID, MAX(x.Period) AS Period FROM TTtblTeacherDistribution x
              WHERE x.TeacherID = TeacherID GROUP BY x.GroupID) gp;
        SELECT COALESCE(SUM(x.Period), 0) AS TotalClassCodeWorkLoad
        FROM TTtblTeacherDistribution x
        WHERE x.ClassID = vClass AND x.SectionID = vSection;

    ELSEIF Identity = 'UpdateDistribution' THEN
        UPDATE TTtblTeacherDistribution d
        SET d.ClassID = vClass, d.SectionID = vSection, d.SubjectID = vSubject,
            d.LabID = NULLIF(CAST(NULLIF(LabID, '') AS SIGNED), 0), d.Period = vPeriod
        WHERE d.ID = ID AND COALESCE(vClass, 0) > 0 AND COALESCE(vSection, 0) > 0 AND COALESCE(vSubject, 0) > 0
          AND COALESCE(vPeriod, 0) > 0
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.TeacherID, x.ClassID, x.SectionID, x.SubjectID
                                         FROM TTtblTeacherDistribution x) o
                          WHERE o.TeacherID = d.TeacherID AND o.ClassID = vClass AND o.SectionID = vSection
                            AND o.SubjectID = vSubject AND o.ID <> d.ID);

    ELSEIF Identity = 'DeleteDistributionDetails' THEN
        DELETE d FROM TTtblTeacherDistribution d
        WHERE d.ID = ID
          AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.DistributionID = d.ID);

    ELSEIF Identity = 'ConfirmDeleteDistribution' THEN
        DELETE d FROM TTtblTeacherDistribution d
        WHERE d.TeacherID = TeacherID
          AND NOT EXISTS (SELECT 1 FROM TTtblAllocation al WHERE al.DistributionID = d.ID);

    ELSEIF Identity = 'DeletTeacherDistribution' THEN
        DELETE al FROM TTtblAllocation al
        JOIN TTtblTeacherDistribution d ON d.ID = al.DistributionID
        WHERE d.TeacherID = TeacherID;
        DELETE d FROM TTtblTeacherDistribution d
        WHERE d.TeacherID = TeacherID;
    END IF;
END //
DELIMITER ;
