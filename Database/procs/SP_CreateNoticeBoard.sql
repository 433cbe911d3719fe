DROP PROCEDURE IF EXISTS SP_CreateNoticeBoard;
DELIMITER //
-- Notices posted from NoticeForm, chosen by Identity. Dates travel as dd/MM/yyyy text; Type is 'Student',
-- 'Staff' or 'Both' (kept as NoticeTo 'P', 'S', 'B').
--   BindTeacher  the staff: ID, EmpFullName
--   GridBind     (FY, PageNumber, search = text in the subject or the date) ten notices a page, newest first:
--                ID, PostDate, NoticeTo, Subject, Matter, PostedBy, count (all that match)
--   Insert       (FY, postDate, Type, Subject, Matter, Userid) saves the notice, then lists what to push:
--                a first row for the notice itself (empty TokenID), then each recipient's app token
--                (students of the year for 'P' and 'B', staff for 'S' and 'B'): TokenID, Tittle, Message
--   Update       (ID, PostDate, Type, Subject, matter, Userid) changes that notice
--   Delete       (ID) removes that notice
--   GetData      (ID) id, postDate, to ('P', 'S' or 'B'), Subject, matter, Userid
CREATE PROCEDURE SP_CreateNoticeBoard(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN postDate VARCHAR(20),
    IN Type VARCHAR(20),
    IN Subject VARCHAR(500),
    IN Matter TEXT,
    IN Userid VARCHAR(20),
    IN ID INT
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vTo CHAR(1) DEFAULT NULL;
    DECLARE vID INT DEFAULT NULL;

    SET vTo = CASE Type WHEN 'Student' THEN 'P' WHEN 'Staff' THEN 'S' WHEN 'Both' THEN 'B' END;

    IF Identity = 'BindTeacher' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'GridBind' THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
        SELECT n.ID,
               DATE_FORMAT(n.PostDate, '%d/%m/%Y') AS PostDate,
               CASE n.NoticeTo WHEN 'P' THEN 'Student' WHEN 'S' THEN 'Staff' WHEN 'B' THEN 'Both' END AS NoticeTo,
               n.Subject, n.Matter, e.EmpFullName AS PostedBy,
               COUNT(*) OVER () AS `count`
        FROM tblCreateNoticeBoard n
        LEFT JOIN mstEmployee e ON e.ID = n.Userid
        WHERE n.FY = FY
          AND (NULLIF(search, '') IS NULL
               OR n.Subject LIKE CONCAT('%', search, '%')
               OR DATE_FORMAT(n.PostDate, '%d/%m/%Y') LIKE CONCAT('%', search, '%'))
        ORDER BY n.PostDate DESC, n.ID DESC
        LIMIT vOffset, 10;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblCreateNoticeBoard (FY, PostDate, NoticeTo, Subject, Matter, Userid)
        VALUES (FY, STR_TO_DATE(postDate, '%d/%m/%Y'), vTo, Subject, Matter, NULLIF(Userid, ''));
        SET vID = LAST_INSERT_ID();
        SELECT '' AS TokenID, n.Subject AS Tittle, n.Matter AS Message
        FROM tblCreateNoticeBoard n
        WHERE n.ID = vID
        UNION ALL
        SELECT a.TokenID, Subject, Matter
        FROM tblAdmission a
        WHERE vTo IN ('P', 'B')
          AND a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND COALESCE(a.TokenID, '') <> ''
        UNION ALL
        SELECT e.TokenID, Subject, Matter
        FROM mstEmployee e
        WHERE vTo IN ('S', 'B')
          AND COALESCE(e.TokenID, '') <> '';

    ELSEIF Identity = 'Update' THEN
        UPDATE tblCreateNoticeBoard n
        SET n.PostDate = STR_TO_DATE(postDate, '%d/%m/%Y'),
            n.NoticeTo = vTo,
            n.Subject = Subject,
            n.Matter = Matter,
            n.Userid = NULLIF(Userid, '')
        WHERE n.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE n FROM tblCreateNoticeBoard n
        WHERE n.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT n.ID AS id,
               DATE_FORMAT(n.PostDate, '%d/%m/%Y') AS postDate,
               n.NoticeTo AS `to`,
               n.Subject,
               n.Matter AS matter,
               n.Userid
        FROM tblCreateNoticeBoard n
        WHERE n.ID = ID;
    END IF;
END //
DELIMITER ;
