DROP PROCEDURE IF EXISTS Usp_ParentLive;
DELIMITER //
-- Live classes of a class-section for the parent portal (tblLiveClass), chosen by Identity:
--   LiveClass (ClassID, SectionID, BranchID) today's and coming classes: ID, Subject, Topic, LiveDate (dd/MM/yyyy),
--             LiveTime, MeetingLink
CREATE PROCEDURE Usp_ParentLive(
    IN Identity VARCHAR(50),
    IN ClassID INT,
    IN SectionID INT,
    IN BranchID INT
)
BEGIN
    IF Identity = 'LiveClass' THEN
        SELECT l.ID, COALESCE(s.SubjectName, l.SubjectName) AS Subject, l.Topic, DATE_FORMAT(l.LiveDate, '%d/%m/%Y') AS LiveDate, l.LiveTime,
               l.MeetingLink
        FROM tblLiveClass l
        LEFT JOIN mstExamSubject s ON s.ID = l.SubjectID
        WHERE l.ClassID = ClassID AND l.SectionID = SectionID AND (BranchID IS NULL OR l.BranchID IS NULL OR l.BranchID = BranchID)
          AND (l.LiveDate IS NULL OR l.LiveDate >= CURDATE())
        ORDER BY l.LiveDate, l.LiveTime;
    END IF;
END //
DELIMITER ;
