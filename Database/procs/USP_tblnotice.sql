DROP PROCEDURE IF EXISTS USP_tblnotice;
DELIMITER //
-- Notices for the sign-in page:
--   Notice  the active notices not past ValidTill, newest first (ID, NoticeDate, Subject, Description)
CREATE PROCEDURE USP_tblnotice(
    IN Identity VARCHAR(50)
)
BEGIN
    IF Identity = 'Notice' THEN
        SELECT n.ID, DATE_FORMAT(n.NoticeDate, '%d/%m/%Y') AS NoticeDate, n.Subject, n.Description
        FROM tblnotice n
        WHERE n.Active = TRUE
          AND (n.ValidTill IS NULL OR n.ValidTill >= CURDATE())
        ORDER BY n.NoticeDate DESC, n.ID DESC;
    END IF;
END //
DELIMITER ;
