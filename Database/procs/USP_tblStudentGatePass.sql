DROP PROCEDURE IF EXISTS USP_tblStudentGatePass;
DELIMITER //
-- Notes on students' records (tblStudentGatePass) and messages posted to the parents' app (tblHomeWork),
-- chosen by Identity (Date is the text dd/MM/yyyy):
--   InsertAbsentSms  (FY, AdmissionNo, UserID, Date, Description, GPRCANType, MobileNo, Subject) notes the
--                    absence SMS sent for the year's student with that admission number
--   InsertHomeWork   (FY, Classid, Sectionid, UserID, Date, HomeWork, Type, Subject) posts the message to the
--                    class-section unless the same message of that type is already there for that date
--                    (no row then)
--   InsertForMobileApp (FY, UserID, Date, Description, Subject 'Student'/'Staff', Type 'SMS'/'ESMS') posts the
--                    message to the app for everyone (no class-section) unless the same message of that type is
--                    already there for that date (no row then)
--   InsertWebSms     (FY, AdmissionNo, UserID, Date, Description, Subject, Type) notes the message on the record
--                    of the year's student with that admission number (Subject 'Student') or of the staff member
--                    with that ID (PersonName), then returns the recipient's app token: TokenID, Tittle, Message
-- The parent portal (parent_student):
--   PPGridBind (FY, AdmissionID, GPRCANType) the student's notes of that type ('SMS' also lists the SMS sent):
--                    ID, Date, PersonName, Subject, Description;  ptm_attendanceGridBind the same for 'PTM'
--   pphomework (AdmissionID) the homework of the student's class-section: Date, Subject, HomeWork, Type
--   trsprtGridBind (AdmissionID) the student's transport: Transportmode, Route, Area (no row: none)
--   Insert     (FY, UserID, AdmissionID, Date, GPRCANType, PersonName, Subject, Description[, Outtime,
--              AuthorizedPersonNActionTaken]) a parent's request or complaint, or a staff gate pass
--              (GrievanceForm.aspx: also MobileNo; no FY: the student's admission year)
--   BindAssignmentnew (AdmissionID, PageNumber[, Type, Subject, Date]) the assignments of the student's class-section,
--                    10 a page: ID, Date, Subject, HomeWork, Type, Submissiondate, Attachment, Mode, Submited_status, count
--   GetImage (ID) the assignment's attachment: img1;  BindVideo (ClassID, SectionID) the class-section's videos
CREATE PROCEDURE USP_tblStudentGatePass(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN AdmissionID INT,
    IN AdmissionNo VARCHAR(50),
    IN UserID INT,
    IN Date VARCHAR(30),
    IN Description TEXT,
    IN GPRCANType VARCHAR(50),
    IN MobileNo VARCHAR(500),
    IN PersonName VARCHAR(200),
    IN Subject VARCHAR(200),
    IN FeeID VARCHAR(50),
    IN ShortCode VARCHAR(100),
    IN Outtime VARCHAR(30),
    IN AuthorizedPersonNActionTaken TEXT,
    IN RCStatus VARCHAR(50),
    IN Photo LONGBLOB,
    IN DOJ VARCHAR(30),
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN Type VARCHAR(50),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN HomeWork TEXT,
    IN Att1 VARCHAR(500),
    IN IP2 VARCHAR(500),
    IN IP3 VARCHAR(500),
    IN IP4 VARCHAR(500),
    IN IP5 VARCHAR(500),
    IN VP1 VARCHAR(500),
    IN MaxMarks VARCHAR(20),
    IN Mode VARCHAR(50),
    IN Submissiondate VARCHAR(30),
    IN docname VARCHAR(500)
)
BEGIN
    IF Identity = 'InsertAbsentSms' THEN
        INSERT INTO tblStudentGatePass (FY, AdmissionID, Date, Description, GPRCANType, MobileNo, Subject, UserID)
        SELECT FY, a.ID, STR_TO_DATE(Date, '%d/%m/%Y'), Description, GPRCANType, MobileNo, Subject, UserID
        FROM tblAdmission a
        WHERE a.FY = FY AND a.AdmissionNo = AdmissionNo
        LIMIT 1;

    ELSEIF Identity = 'InsertHomeWork' THEN
        -- Att1, IP2..IP5 (the pictures' FTP paths) and VP1 (a video's path): SchoolOnline_Gallery.
        -- MaxMarks, Mode, Submissiondate (dd/MM/yyyy): an assignment's (SchoolOnline/Assignment).
        INSERT INTO tblHomeWork (FY, ClassID, SectionID, Date, HomeWork, Type, Subject, UserID, Att1, IP2, IP3, IP4, IP5, VP1,
                                 MaxMarks, Mode, Submissiondate)
        SELECT FY, ClassID, SectionID, STR_TO_DATE(Date, '%d/%m/%Y'), HomeWork, Type, Subject, UserID, NULLIF(Att1, ''),
               NULLIF(IP2, ''), NULLIF(IP3, ''), NULLIF(IP4, ''), NULLIF(IP5, ''), NULLIF(VP1, ''),
               NULLIF(MaxMarks, ''), NULLIF(Mode, ''), STR_TO_DATE(NULLIF(Submissiondate, ''), '%d/%m/%Y')
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM tblHomeWork h
                          WHERE h.FY = FY AND h.ClassID = ClassID AND h.SectionID = SectionID
                            AND h.Date = STR_TO_DATE(Date, '%d/%m/%Y') AND h.Type = Type
                            AND h.HomeWork = HomeWork);
        -- The assignment page (it sends Mode) reads the saved message back as the app notices to send: one row per
        -- current student of the class-section with an app token (one row with TokenID '' when none has one); no
        -- row when the message was there already.
        IF Mode IS NOT NULL THEN
            IF ROW_COUNT() > 0 THEN
                SELECT COALESCE(a.TokenID, '') AS TokenID, Type AS Tittle, HomeWork AS Message
                FROM (SELECT 1 AS One) o
                LEFT JOIN tblAdmission a
                       ON a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
                      AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
                      AND COALESCE(a.TokenID, '') <> '';
            ELSE
                SELECT '' AS TokenID, '' AS Tittle, '' AS Message FROM DUAL WHERE FALSE;
            END IF;
        END IF;

    ELSEIF Identity = 'InsertForMobileApp' THEN
        INSERT INTO tblHomeWork (FY, ClassID, SectionID, Date, HomeWork, Type, Subject, UserID)
        SELECT FY, NULL, NULL, STR_TO_DATE(Date, '%d/%m/%Y'), Description, Type, Subject, UserID
        FROM DUAL
        WHERE NOT EXISTS (SELECT 1 FROM tblHomeWork h
                          WHERE h.FY = FY AND h.ClassID IS NULL AND h.SectionID IS NULL
                            AND h.Date <=> STR_TO_DATE(Date, '%d/%m/%Y') AND h.Type = Type
                            AND h.Subject = Subject AND h.HomeWork = Description);

    ELSEIF Identity = 'InsertWebSms' THEN
        IF Subject = 'Student' THEN
            INSERT INTO tblStudentGatePass (FY, AdmissionID, Date, Description, GPRCANType, Subject, UserID)
            SELECT FY, a.ID, STR_TO_DATE(Date, '%d/%m/%Y'), Description, 'WebSms', Subject, UserID
            FROM tblAdmission a
            WHERE a.FY = FY AND a.AdmissionNo = AdmissionNo
            LIMIT 1;
            SELECT a.TokenID, Subject AS Tittle, Description AS Message
            FROM tblAdmission a
            WHERE a.FY = FY AND a.AdmissionNo = AdmissionNo AND COALESCE(a.TokenID, '') <> '';
        ELSE
            INSERT INTO tblStudentGatePass (FY, Date, Description, GPRCANType, PersonName, Subject, UserID)
            SELECT FY, STR_TO_DATE(Date, '%d/%m/%Y'), Description, 'WebSms', e.EmpFullName, Subject, UserID
            FROM mstEmployee e
            WHERE e.ID = AdmissionNo;
            SELECT e.TokenID, Subject AS Tittle, Description AS Message
            FROM mstEmployee e
            WHERE e.ID = AdmissionNo AND COALESCE(e.TokenID, '') <> '';
        END IF;

    ELSEIF Identity = 'PPGridBind' THEN
        SELECT g.ID, DATE_FORMAT(g.Date, '%d/%m/%Y') AS Date, g.PersonName, g.Subject, g.Description
        FROM tblStudentGatePass g
        WHERE g.AdmissionID = AdmissionID AND (FY IS NULL OR g.FY = FY)
          AND (g.GPRCANType = GPRCANType OR (GPRCANType = 'SMS' AND g.GPRCANType IN ('WebSms', 'AbsentSms')))
        ORDER BY g.Date DESC, g.ID DESC;

    ELSEIF Identity = 'ptm_attendanceGridBind' THEN
        SELECT g.ID, DATE_FORMAT(g.Date, '%d/%m/%Y') AS Date, g.PersonName, g.Subject, g.Description
        FROM tblStudentGatePass g
        WHERE g.AdmissionID = AdmissionID AND (FY IS NULL OR g.FY = FY) AND g.GPRCANType = 'PTM'
        ORDER BY g.Date DESC, g.ID DESC;

    ELSEIF Identity = 'pphomework' THEN
        SELECT DATE_FORMAT(h.Date, '%d/%m/%Y') AS Date, h.Subject, h.HomeWork, h.Type
        FROM tblHomeWork h
        JOIN tblAdmission a ON a.ID = AdmissionID
        WHERE h.FY = a.FY AND h.ClassID = a.AdmitClassID AND h.SectionID = a.AdmitSectionID
        ORDER BY h.Date DESC, h.ID DESC;

    ELSEIF Identity = 'trsprtGridBind' THEN
        SELECT a.Transportmode, r.FullName AS Route, ar.AreaName AS Area
        FROM tblAdmission a
        LEFT JOIN mstMasters r ON r.ID = a.RouteID
        LEFT JOIN mstArea ar ON ar.ID = a.AreaID
        WHERE a.ID = AdmissionID AND (a.RouteID IS NOT NULL OR a.AreaID IS NOT NULL);

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblStudentGatePass (FY, AdmissionID, Date, Description, GPRCANType, MobileNo, PersonName, Subject, UserID,
                                        Outtime, AuthorizedPersonNActionTaken, RCStatus, Photo)
        VALUES (COALESCE(FY, (SELECT a.FY FROM tblAdmission a WHERE a.ID = AdmissionID)), AdmissionID,
                STR_TO_DATE(Date, '%d/%m/%Y'), Description, GPRCANType, MobileNo, PersonName, Subject, UserID,
                Outtime, AuthorizedPersonNActionTaken, RCStatus, Photo);

    ELSEIF Identity = 'BindAssignmentnew' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT h.ID, DATE_FORMAT(h.Date, '%d/%m/%Y') AS Date, h.Subject, h.HomeWork, h.Type,
                   DATE_FORMAT(h.Submissiondate, '%d/%m/%Y') AS Submissiondate,
                   COALESCE(NULLIF(h.Att1, ''), '/Media/Others/noimage.png') AS Attachment,
                   COALESCE(h.Mode, '') AS Mode,
                   (SELECT COUNT(*) FROM tblAssignmentSubmission x
                    WHERE x.AssignmentID = h.ID AND x.AdmissionID = a.ID) AS Submited_status,
                   COUNT(*) OVER () AS count
            FROM tblHomeWork h
            JOIN tblAdmission a ON a.ID = AdmissionID
            WHERE h.FY = a.FY AND h.ClassID = a.AdmitClassID AND h.SectionID = a.AdmitSectionID
              AND (NULLIF(Type, '') IS NULL OR h.Type = Type)
              AND (NULLIF(Subject, '') IS NULL OR h.Subject LIKE CONCAT('%', Subject, '%'))
              AND (NULLIF(Date, '') IS NULL OR h.Date = STR_TO_DATE(Date, '%d/%m/%Y'))
            ORDER BY h.Date DESC, h.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetImage' THEN
        SELECT h.Att1 AS img1
        FROM tblHomeWork h
        WHERE h.ID = ID;

    ELSEIF Identity = 'BindVideo' THEN
        SELECT DATE_FORMAT(h.Date, '%d/%m/%Y') AS Date, h.Subject, h.HomeWork AS Description, h.Att1 AS Video
        FROM tblHomeWork h
        WHERE h.ClassID = ClassID AND h.SectionID = SectionID AND h.Type LIKE '%Video%'
        ORDER BY h.Date DESC, h.ID DESC;
    -- Staff gate passes (Staff_StaffGatePass; GPRCANType 'EGATEPASS', AdmissionID = the employee's ID):
    --   BindEmp     the staff: ID, Employee (name and code)
    --   GridBindEmp (FY, GPRCANType, PageNumber[, search = part of the name or code]) ten passes a page: ID, EmpId,
    --               Employee, GatePassDate, Outtime, Description, AuthorizedPersonNActionTaken, count (all matching)
    --   GetDataEmp  (ID, GPRCANType) EmpId, GatePassDate, Outtime, Description, AuthorizedPersonNActionTaken
    --   Update      (ID, Date, Outtime, Description, AuthorizedPersonNActionTaken);  Delete (ID)
    ELSEIF Identity = 'BindEmp' THEN
        SELECT e.ID, CONCAT(e.EmpFullName, IF(COALESCE(e.EmpCode, '') = '', '', CONCAT(' (', e.EmpCode, ')'))) AS Employee
        FROM mstEmployee e
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'GridBindEmp' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT g.ID, g.AdmissionID AS EmpId, e.EmpFullName AS Employee, DATE_FORMAT(g.Date, '%d/%m/%Y') AS GatePassDate,
                   g.Outtime, g.Description, g.AuthorizedPersonNActionTaken, COUNT(*) OVER () AS count
            FROM tblStudentGatePass g
            JOIN mstEmployee e ON e.ID = g.AdmissionID
            WHERE g.GPRCANType = GPRCANType AND g.FY = FY
              AND (NULLIF(Search, '') IS NULL OR e.EmpFullName LIKE CONCAT('%', Search, '%') OR e.EmpCode LIKE CONCAT('%', Search, '%'))
            ORDER BY g.Date DESC, g.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetDataEmp' THEN
        SELECT g.AdmissionID AS EmpId, DATE_FORMAT(g.Date, '%d/%m/%Y') AS GatePassDate, g.Outtime, g.Description,
               g.AuthorizedPersonNActionTaken
        FROM tblStudentGatePass g
        WHERE g.ID = ID AND g.GPRCANType = GPRCANType;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblStudentGatePass g
        SET g.Date = STR_TO_DATE(Date, '%d/%m/%Y'), g.Outtime = Outtime, g.Description = Description,
            g.AuthorizedPersonNActionTaken = AuthorizedPersonNActionTaken,
            -- Student_StudentGatePass also sends these (a value left out keeps the note's own)
            g.PersonName = COALESCE(PersonName, g.PersonName), g.MobileNo = COALESCE(MobileNo, g.MobileNo),
            g.Subject = COALESCE(Subject, g.Subject), g.RCStatus = COALESCE(RCStatus, g.RCStatus),
            g.Photo = COALESCE(Photo, g.Photo)
        WHERE g.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE g FROM tblStudentGatePass g
        WHERE g.ID = ID;
    -- Students' gate passes, parents' requests, complaints, notices, achievements (Student_StudentGatePass;
    -- GPRCANType 'SGATEPASS', 'REQUEST', 'COMPLAINT', 'NOTICE', 'ACHIEVEMENT'; Insert and Update above also keep
    -- RCStatus, the request's or complaint's status, and Photo, the receiver's picture):
    --   GridBind (FY, GPRCANType, PageNumber[, search = part of the student's name or admission no.]) ten a page:
    --            ID, AdmissionID, AdmissionNo, StudentName, Class, Section, GatePassDate, Outtime, PersonName,
    --            MobileNo, Subject, Description, RCStatus, count (all matching rows)
    --   GetData  (ID, GPRCANType) AdmissionID, AdmissionNo, StudentName, Class, Section, Stream, GatePassDate (dd/MM/yyyy),
    --            Outtime, PersonName, MobileNo, Description, Subject, AuthorizedPersonNActionTaken, RCStatus, Photo
    ELSEIF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT g.ID, g.AdmissionID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section,
                   DATE_FORMAT(g.Date, '%d/%m/%Y') AS GatePassDate, g.Outtime, g.PersonName, g.MobileNo, g.Subject,
                   g.Description, g.RCStatus, COUNT(*) OVER () AS count
            FROM tblStudentGatePass g
            JOIN tblAdmission a ON a.ID = g.AdmissionID
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE g.GPRCANType = GPRCANType AND g.FY = FY
              AND (NULLIF(Search, '') IS NULL OR a.StudentName LIKE CONCAT('%', Search, '%')
                   OR a.AdmissionNo LIKE CONCAT('%', Search, '%'))
            ORDER BY g.Date DESC, g.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetData' THEN
        SELECT g.AdmissionID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, st.FullName AS Stream,
               DATE_FORMAT(g.Date, '%d/%m/%Y') AS GatePassDate, g.Outtime, g.PersonName, g.MobileNo, g.Description,
               g.Subject, g.AuthorizedPersonNActionTaken, g.RCStatus, g.Photo
        FROM tblStudentGatePass g
        JOIN tblAdmission a ON a.ID = g.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstMasters st ON st.ID = a.StreamID
        WHERE g.ID = ID AND g.GPRCANType = GPRCANType;
    -- The school's gallery (SchoolOnline_Gallery; tblHomeWork rows of Type 'GALLERY', posted with InsertHomeWork):
    --   inserttemp (docname, UserID) keeps a picture the user just uploaded (its FTP path) until the user's gallery is saved;
    --   tempdata   (UserID) the user's pictures kept: DocName (first column);  tempdelete (UserID) forgets them
    --   Bindgallerynew (PageNumber[, HomeWork = part of the title, Date dd/MM/yyyy]) the gallery, 10 a page: ID, Date,
    --              Subject, HomeWork, Type, Pictures (how many), Attachment (the first picture's path,
    --              '/Media/Others/noimage.png' when none), VP1, count
    --   DeleteGallery (ID) removes a gallery entry (no row for anything else)
    --   bindgallery (the parent portal's gallery; the entries have no class-section, so ClassID and SectionID are
    --              not used) the school's gallery entries, newest first: their pictures' paths Att1, IP2, IP3, IP4, IP5
    ELSEIF Identity = 'inserttemp' THEN
        INSERT INTO tblTempUpload (DocName, UserID) VALUES (docname, UserID);

    ELSEIF Identity = 'tempdata' THEN
        SELECT t.DocName FROM tblTempUpload t WHERE t.UserID = UserID ORDER BY t.ID;

    ELSEIF Identity = 'tempdelete' THEN
        DELETE FROM tblTempUpload WHERE tblTempUpload.UserID = UserID;

    ELSEIF Identity = 'Bindgallerynew' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT h.ID, DATE_FORMAT(h.Date, '%d/%m/%Y') AS Date, h.Subject, h.HomeWork, h.Type,
                   (h.Att1 IS NOT NULL) + (h.IP2 IS NOT NULL) + (h.IP3 IS NOT NULL) + (h.IP4 IS NOT NULL)
                   + (h.IP5 IS NOT NULL) AS Pictures,
                   COALESCE(NULLIF(h.Att1, ''), '/Media/Others/noimage.png') AS Attachment, h.VP1,
                   COUNT(*) OVER () AS count
            FROM tblHomeWork h
            WHERE h.Type = 'GALLERY'
              AND (NULLIF(HomeWork, '') IS NULL OR h.HomeWork LIKE CONCAT('%', HomeWork, '%'))
              AND (NULLIF(Date, '') IS NULL OR h.Date = STR_TO_DATE(Date, '%d/%m/%Y'))
            ORDER BY h.Date DESC, h.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'DeleteGallery' THEN
        DELETE FROM tblHomeWork WHERE tblHomeWork.ID = ID AND tblHomeWork.Type = 'GALLERY';

    ELSEIF Identity = 'bindgallery' THEN
        SELECT h.Att1, h.IP2, h.IP3, h.IP4, h.IP5
        FROM tblHomeWork h
        WHERE h.Type = 'GALLERY'
        ORDER BY h.Date DESC, h.ID DESC;
    -- The online school's posts (SchoolOnline/Assignment, SchoolOnline/ViewAssignment): the messages and assignments posted to
    -- class-sections (tblHomeWork, posted with InsertHomeWork). An Admin user (mstUser.UserType of the employee
    -- UserID) sees and removes everyone's, another user his own:
    --   BindAssignment (PageNumber[, UserID, Type, Subject = part of the title, Date dd/MM/yyyy]) the posts (the
    --              gallery's only when Type asks for them), 10 a page: ID, Date, Class, Section, Type, Subject,
    --              HomeWork, Mode, MaxMarks, Submissiondate, Attachment ('/Media/Others/noimage.png' when none),
    --              Pictures, Submissions, count
    --   BindViewAssigments (UserID, PageNumber[, Type ('Select' or empty: all), Subject, Date]) the same posts as
    --              BindAssignmentnew lists them: ID, Date, Subject, HomeWork, Type, Submissiondate, Attachment, Mode,
    --              Submited_status (how many students submitted), count, Class, Section, MaxMarks
    --   BindTeacher    the staff: ID, EmpFullName
    --   grdsubject (FY, UserID) the subjects the user teaches in the year (all subjects for one who teaches none):
    --              ID, SubjectName
    --   DeleteAssignment (ID, UserID) removes the post and its submissions (no row when the user may not)
    ELSEIF Identity IN ('BindAssignment', 'BindViewAssigments') THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            DECLARE vType VARCHAR(50) DEFAULT NULLIF(NULLIF(Type, ''), IF(Identity = 'BindViewAssigments', 'Select', ''));
            DECLARE vAll BOOLEAN DEFAULT (UserID IS NULL
                                          OR EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = UserID AND u.UserType = 'Admin'));
            SELECT h.ID, DATE_FORMAT(h.Date, '%d/%m/%Y') AS Date, h.Subject, h.HomeWork, h.Type,
                   DATE_FORMAT(h.Submissiondate, '%d/%m/%Y') AS Submissiondate,
                   COALESCE(NULLIF(h.Att1, ''), '/Media/Others/noimage.png') AS Attachment,
                   COALESCE(h.Mode, '') AS Mode,
                   (SELECT COUNT(*) FROM tblAssignmentSubmission x WHERE x.AssignmentID = h.ID) AS Submited_status,
                   COUNT(*) OVER () AS count,
                   c.Class, s.FullName AS Section, h.MaxMarks,
                   (h.Att1 IS NOT NULL) + (h.IP2 IS NOT NULL) + (h.IP3 IS NOT NULL) + (h.IP4 IS NOT NULL)
                   + (h.IP5 IS NOT NULL) AS Pictures,
                   (SELECT COUNT(*) FROM tblAssignmentSubmission x WHERE x.AssignmentID = h.ID) AS Submissions
            FROM tblHomeWork h
            LEFT JOIN mstClass c ON c.ID = h.ClassID
            LEFT JOIN mstMasters s ON s.ID = h.SectionID
            WHERE (vAll OR h.UserID = UserID)
              AND (vType IS NULL OR h.Type = vType)
              AND (vType IS NOT NULL OR h.Type <> 'GALLERY')
              AND (NULLIF(Subject, '') IS NULL OR h.Subject LIKE CONCAT('%', Subject, '%'))
              AND (NULLIF(Date, '') IS NULL OR h.Date = STR_TO_DATE(Date, '%d/%m/%Y'))
            ORDER BY h.Date DESC, h.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'BindTeacher' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE e.DateLeaving IS NULL
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'grdsubject' THEN
        SELECT sb.ID, sb.SubjectName
        FROM mstExamSubject sb
        WHERE EXISTS (SELECT 1 FROM mstExamTeacherSubject t WHERE t.EmpID = UserID AND t.FY = FY AND t.SubjectID = sb.ID)
           OR NOT EXISTS (SELECT 1 FROM mstExamTeacherSubject t WHERE t.EmpID = UserID AND t.FY = FY)
        ORDER BY sb.OrderID, sb.SubjectName;

    ELSEIF Identity = 'DeleteAssignment' THEN
        DELETE h, x
        FROM tblHomeWork h
        LEFT JOIN tblAssignmentSubmission x ON x.AssignmentID = h.ID
        WHERE h.ID = ID
          AND (h.UserID = UserID OR EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = UserID AND u.UserType = 'Admin'));
    END IF;
END //
DELIMITER ;
