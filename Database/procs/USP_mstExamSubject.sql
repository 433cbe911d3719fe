DROP PROCEDURE IF EXISTS USP_mstExamSubject;
DELIMITER //
-- Exam subjects and indicators (mstExamSubject, each in a group of mstExamSubjectGroup), chosen by Identity
-- (SubIndicator is the kind's text, 'SUBJECT' or 'INDICATOR'):
--   GridSubOrIndicator (SubIndicator) the groups of that kind: ID, Name
--   EditDdlSubGroup    (SubIndicator) the same
--   GridBind           (PageNumber, SubIndicator[, SubjectGroupID, SeachItem = part of the name]) ten a page:
--                      ID, Group, SubjectName, ReportCoverName, OrderID, Display, count (all matching rows)
--   GetSub             (ID) ID, SubjectName, ReportCoverName, OrderID, Display, GroupId
--   GetSubDispName     (ID = group) Name
--   Insert             (SubjectGroupID, SubjectName, ReportCoverName, Display, OrderID) adds a subject (not
--                      without a name)
--   Update             (ID, the same) changes it
--   Delete             (ID) removes it
--   GetAllSub          every subject: ID, SubjectName
--   GridBindSubgroup   (PageNumber, SubIndicator[, SeachItem = part of the name]) ten groups of that kind a page:
--                      ID, Name, GroupOrder, SubjectOrIndicator, count (all matching rows)
--   GetSubGroup        (ID) the group: ID, Name, GroupOrder, SubjectOrIndicator
CREATE PROCEDURE USP_mstExamSubject(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN SubjectGroupID VARCHAR(20),
    IN SubjectName VARCHAR(200),
    IN ReportCoverName VARCHAR(100),
    IN Display VARCHAR(5),
    IN OrderID VARCHAR(20),
    IN PageNumber INT,
    IN SubIndicator VARCHAR(20),
    IN SeachItem VARCHAR(200)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity IN ('GridSubOrIndicator', 'EditDdlSubGroup') THEN
        SELECT g.ID, g.Name
        FROM mstExamSubjectGroup g
        WHERE NULLIF(SubIndicator, '') IS NULL OR g.SubjectOrIndicator = SubIndicator
        ORDER BY g.OrderID, g.Name;

    ELSEIF Identity = 'GridBind' THEN
        SELECT s.ID, g.Name AS `Group`, s.SubjectName, s.ReportCoverName, s.OrderID, s.Display,
               COUNT(*) OVER () AS count
        FROM mstExamSubject s
        LEFT JOIN mstExamSubjectGroup g ON g.ID = s.SubjectGroupID
        WHERE (NULLIF(SubIndicator, '') IS NULL OR COALESCE(g.SubjectOrIndicator, 'Subject') = SubIndicator)
          AND (NULLIF(NULLIF(SubjectGroupID, ''), '0') IS NULL OR s.SubjectGroupID = SubjectGroupID)
          AND (NULLIF(SeachItem, '') IS NULL OR s.SubjectName LIKE CONCAT('%', SeachItem, '%'))
        ORDER BY g.OrderID, g.Name, s.OrderID, s.SubjectName
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetSub' THEN
        SELECT s.ID, s.SubjectName, s.ReportCoverName, s.OrderID, s.Display, COALESCE(s.SubjectGroupID, 0) AS GroupId
        FROM mstExamSubject s
        WHERE s.ID = ID;

    ELSEIF Identity = 'GetSubDispName' THEN
        SELECT g.Name
        FROM mstExamSubjectGroup g
        WHERE g.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamSubject (SubjectGroupID, SubjectName, ReportCoverName, Display, OrderID)
        SELECT NULLIF(NULLIF(SubjectGroupID, ''), '0'), SubjectName, ReportCoverName, COALESCE(Display, 'YES'),
               NULLIF(OrderID, '')
        FROM DUAL
        WHERE NULLIF(TRIM(SubjectName), '') IS NOT NULL;

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamSubject s
        SET s.SubjectGroupID = NULLIF(NULLIF(SubjectGroupID, ''), '0'), s.SubjectName = SubjectName,
            s.ReportCoverName = ReportCoverName, s.Display = COALESCE(Display, 'YES'), s.OrderID = NULLIF(OrderID, '')
        WHERE s.ID = ID AND NULLIF(TRIM(SubjectName), '') IS NOT NULL;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM mstExamSubject WHERE mstExamSubject.ID = ID;

    ELSEIF Identity = 'GetAllSub' THEN
        SELECT s.ID, s.SubjectName
        FROM mstExamSubject s
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'GridBindSubgroup' THEN
        SELECT g.ID, g.Name, g.OrderID AS GroupOrder, g.SubjectOrIndicator, COUNT(*) OVER () AS count
        FROM mstExamSubjectGroup g
        WHERE (NULLIF(SubIndicator, '') IS NULL OR g.SubjectOrIndicator = SubIndicator)
          AND (NULLIF(SeachItem, '') IS NULL OR g.Name LIKE CONCAT('%', SeachItem, '%'))
        ORDER BY g.OrderID, g.Name, g.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetSubGroup' THEN
        SELECT g.ID, g.Name, g.OrderID AS GroupOrder, g.SubjectOrIndicator
        FROM mstExamSubjectGroup g
        WHERE g.ID = ID;
    END IF;
END //
DELIMITER ;
