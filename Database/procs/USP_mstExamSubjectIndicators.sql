DROP PROCEDURE IF EXISTS USP_mstExamSubjectIndicators;
DELIMITER //
-- Descriptive indicators of exam subjects (mstExamSubjectIndicators), chosen by Identity (FY is the year text):
--   BindIndictorGroup    the indicator groups (mstExamSubjectGroup 'Indicator'): ID, Name
--   BindIndicatorSubject (IndicatorID = a group) the group's subjects: ID, SubjectName
--   BindIndicator        (SubjectGroupID, '0' or '' for every indicator group) the subjects to filter by: ID, SubjectName
--   GridBindBySubName    (SubjectGroupID or '0', SubjectID or '0' ('' too), FY, PageNumber) ten indicators a page: ID,
--                        GroupName, SubjectName, Code, IndicatorDescription, Weightage, count (all the rows)
--   GetData              (ID, FY) ID, subjectgroupid, SubjectID, Code, IndicatorDescription, Weightage
--   Insert               (FY, SubjectID, Code, IndicatorDescription, Weightage) adds the indicator to an existing
--                        subject, in the subject's group (nothing is saved for no subject)
--   Update               (ID, FY, SubjectID, Code, IndicatorDescription, Weightage) changes the indicator
--   Delete               (ID, FY) removes the indicator
-- Indicators entered before the year was kept (FY NULL) belong to every year.
CREATE PROCEDURE USP_mstExamSubjectIndicators(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN IndicatorID VARCHAR(20),
    IN SubjectGroupID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN Code VARCHAR(50),
    IN IndicatorDescription VARCHAR(1000),
    IN Weightage VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vSkip INT DEFAULT GREATEST(COALESCE(PageNumber, 1) - 1, 0) * 10;
    IF Identity = 'BindIndictorGroup' THEN
        SELECT g.ID, g.Name
        FROM mstExamSubjectGroup g
        WHERE g.SubjectOrIndicator = 'Indicator'
        ORDER BY g.OrderID, g.Name;

    ELSEIF Identity = 'BindIndicatorSubject' THEN
        SELECT s.ID, s.SubjectName
        FROM mstExamSubject s
        WHERE s.SubjectGroupID = IndicatorID
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'BindIndicator' THEN
        SELECT s.ID, s.SubjectName
        FROM mstExamSubject s
        JOIN mstExamSubjectGroup g ON g.ID = s.SubjectGroupID
        WHERE g.SubjectOrIndicator = 'Indicator'
          AND (COALESCE(NULLIF(SubjectGroupID, '0'), '') = '' OR s.SubjectGroupID = SubjectGroupID)
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'GridBindBySubName' THEN
        SELECT i.ID, g.Name AS GroupName, s.SubjectName, i.Code, i.IndicatorDescription, i.Weightage,
               COUNT(*) OVER () AS count
        FROM mstExamSubjectIndicators i
        JOIN mstExamSubject s ON s.ID = i.SubjectID
        LEFT JOIN mstExamSubjectGroup g ON g.ID = s.SubjectGroupID
        WHERE (i.FY IS NULL OR i.FY = FY)
          AND (COALESCE(NULLIF(SubjectGroupID, '0'), '') = '' OR s.SubjectGroupID = SubjectGroupID)
          AND (COALESCE(NULLIF(SubjectID, '0'), '') = '' OR i.SubjectID = SubjectID)
        ORDER BY g.OrderID, s.OrderID, s.SubjectName, i.Code, i.ID
        LIMIT 10 OFFSET vSkip;

    ELSEIF Identity = 'GetData' THEN
        SELECT i.ID, s.SubjectGroupID AS subjectgroupid, i.SubjectID, i.Code, i.IndicatorDescription, i.Weightage
        FROM mstExamSubjectIndicators i
        JOIN mstExamSubject s ON s.ID = i.SubjectID
        WHERE i.ID = ID AND (i.FY IS NULL OR i.FY = FY);

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamSubjectIndicators (SubjectGroupID, SubjectID, Code, IndicatorDescription, Weightage, FY)
        SELECT s.SubjectGroupID, s.ID, Code, IndicatorDescription, NULLIF(Weightage, ''), FY
        FROM mstExamSubject s
        WHERE s.ID = SubjectID;

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamSubjectIndicators i
        SET i.SubjectID = SubjectID, i.Code = Code, i.IndicatorDescription = IndicatorDescription,
            i.Weightage = NULLIF(Weightage, '')
        WHERE i.ID = ID AND (i.FY IS NULL OR i.FY = FY);

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamSubjectIndicators
        WHERE mstExamSubjectIndicators.ID = ID
          AND (mstExamSubjectIndicators.FY IS NULL OR mstExamSubjectIndicators.FY = FY);
    END IF;
END //
DELIMITER ;
