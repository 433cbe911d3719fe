DROP PROCEDURE IF EXISTS USP_mstExamSubjectGroup;
DELIMITER //
-- Groups of exam subjects or indicators (mstExamSubjectGroup), chosen by Identity:
--   BindGroup  (SubjectOrIndicator = 'Subject' or 'Indicator') the groups of that kind: ID, Name
--   INSERT     (Name, OrderID, SubjectOrIndicator) adds a group (not without a name, nor one of that kind and name
--              there already)
--   UPDATE     (ID, Name, OrderID, SubjectOrIndicator) changes it (the same rules)
--   Delete     (ID) removes it when no subject is in it
CREATE PROCEDURE USP_mstExamSubjectGroup(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN Name VARCHAR(200),
    IN OrderID VARCHAR(20),
    IN SubjectOrIndicator VARCHAR(20)
)
BEGIN
    IF Identity = 'BindGroup' THEN
        SELECT g.ID, g.Name
        FROM mstExamSubjectGroup g
        WHERE NULLIF(SubjectOrIndicator, '') IS NULL OR g.SubjectOrIndicator = SubjectOrIndicator
        ORDER BY g.OrderID, g.Name;

    ELSEIF Identity = 'INSERT' THEN
        INSERT INTO mstExamSubjectGroup (Name, OrderID, SubjectOrIndicator)
        SELECT TRIM(Name), NULLIF(TRIM(OrderID), ''), COALESCE(NULLIF(SubjectOrIndicator, ''), 'Subject')
        FROM DUAL
        WHERE NULLIF(TRIM(Name), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamSubjectGroup x
                          WHERE x.Name = TRIM(Name)
                            AND x.SubjectOrIndicator = COALESCE(NULLIF(SubjectOrIndicator, ''), 'Subject'));

    ELSEIF Identity = 'UPDATE' THEN
        UPDATE mstExamSubjectGroup g
        SET g.Name = TRIM(Name), g.OrderID = NULLIF(TRIM(OrderID), ''),
            g.SubjectOrIndicator = COALESCE(NULLIF(SubjectOrIndicator, ''), 'Subject')
        WHERE g.ID = ID AND NULLIF(TRIM(Name), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.ID, x.Name, x.SubjectOrIndicator FROM mstExamSubjectGroup x) d
                          WHERE d.Name = TRIM(Name) AND d.ID <> ID
                            AND d.SubjectOrIndicator = COALESCE(NULLIF(SubjectOrIndicator, ''), 'Subject'));

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamSubjectGroup
        WHERE mstExamSubjectGroup.ID = ID
          AND NOT EXISTS (SELECT 1 FROM mstExamSubject s WHERE s.SubjectGroupID = ID);
    END IF;
END //
DELIMITER ;
