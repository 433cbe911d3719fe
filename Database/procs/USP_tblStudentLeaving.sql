DROP PROCEDURE IF EXISTS USP_tblStudentLeaving;
DELIMITER //
-- Leaving (transfer) certificates (tblStudentLeaving; Student_StudentLeavi), chosen by Identity (dates are
-- the text dd/MM/yyyy):
--   GridBind   (FY, BranchID, PageNumber[, Cancel = 1: the cancelled ones, else those in force; AdmissionNo]) ten
--              certificates of the year a page, newest first: ID, AdmissionID, TCno, AdmissionNo, StudentName,
--              FatherName, Class, Section, IssueDate, LeavingDate, count (all matching)
--   CheckTCNo  (FY, Branchid) the branch's next certificate no.: TCno (the largest number + 1; NULL: none yet)
--   TCCHKFY    (FY, AdmissionNo) the student's latest year: FY (no row: no such admission no.)
--   CheckExistingTC (AdmissionNo) a certificate in force for that admission no.: TCno (no row: none)
--   ChkBookIssue (FY, AdmissionID) the library books the student has not brought back: BookID (no row: none)
--   Insert     (FY, TCno, AdmissionID and the certificate's fields) the certificate, and the admission marked as left on
--              the leaving date; no row when the year has that TCno already
--   Update     (FY, TCno, AdmissionID and the fields) the student's certificate of the year
--   GetData    (AdmissionID, FY) the student's certificate: AdmissionID, AdmissionNo, StudentName, Class, Section, RollNo,
--              the fields (admitclass: the class admitted to)
--   Delete     (FY, AdmissionID) deletes the certificate and the admission is current again
--   ReadmitAdmission (FY, AdmissionID, ReadmitTCDate, Remarks) cancels the certificate (readmission) and the admission
--              is current again
--   TCPrint    (FY, TCno) the certificate for the print-out in thirteen tables: the reason (FullName), the branch's
--              print lines, the admission, the certificate, the branch, the concession category, nationality, the
--              admission's year, category, the class admitted to, the current class, the documents, the masters
CREATE PROCEDURE USP_tblStudentLeaving(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN Cancel VARCHAR(10),
    IN PageNumber INT,
    IN AdmissionNo VARCHAR(50),
    IN AdmissionID INT,
    IN TCno VARCHAR(50),
    IN IssueDate VARCHAR(30),
    IN TcappliedDate VARCHAR(30),
    IN LeavingDate VARCHAR(30),
    IN FeesPaidUpto VARCHAR(200),
    IN TCCharge INT,
    IN WhetherQualified VARCHAR(50),
    IN ExamIN VARCHAR(100),
    IN CurPrevClass VARCHAR(100),
    IN ToWhichClass VARCHAR(100),
    IN ToWhichClassInwords VARCHAR(200),
    IN Attendance VARCHAR(20),
    IN MaxAttendance VARCHAR(20),
    IN Conduct VARCHAR(100),
    IN Remarks VARCHAR(500),
    IN ReasonId INT,
    IN admitclassid INT,
    IN SubjectStudied VARCHAR(1000),
    IN GamesPlayed VARCHAR(1000),
    IN ExtraCurricularActivities VARCHAR(1000),
    IN WhetherFailed VARCHAR(10),
    IN FailCount VARCHAR(10),
    IN UserID INT,
    IN ReadmitTCDate VARCHAR(30)
)
BEGIN
    IF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT l.ID, l.AdmissionID, l.TCno, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section,
                   DATE_FORMAT(l.IssueDate, '%d/%m/%Y') AS IssueDate, DATE_FORMAT(l.LeavingDate, '%d/%m/%Y') AS LeavingDate,
                   COUNT(*) OVER () AS count
            FROM tblStudentLeaving l
            JOIN tblAdmission a ON a.ID = l.AdmissionID
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE l.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
              AND l.Cancel = (COALESCE(Cancel, '0') = '1')
              AND (NULLIF(AdmissionNo, '') IS NULL OR a.AdmissionNo = TRIM(AdmissionNo) OR l.TCno = TRIM(AdmissionNo)
                   OR a.StudentName LIKE CONCAT('%', TRIM(AdmissionNo), '%'))
            ORDER BY l.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'CheckTCNo' THEN
        SELECT (SELECT CAST(MAX(CAST(l.TCno AS UNSIGNED)) + 1 AS CHAR)
                FROM tblStudentLeaving l JOIN tblAdmission a ON a.ID = l.AdmissionID
                WHERE l.FY = FY AND a.BranchID = BranchID AND l.TCno REGEXP '^[0-9]+$') AS TCno;

    ELSEIF Identity = 'TCCHKFY' THEN
        SELECT a.FY
        FROM tblAdmission a
        WHERE a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE
        ORDER BY a.FY DESC, a.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'CheckExistingTC' THEN
        SELECT l.TCno
        FROM tblStudentLeaving l
        JOIN tblAdmission a ON a.ID = l.AdmissionID
        WHERE a.AdmissionNo = TRIM(AdmissionNo) AND l.Cancel = FALSE;

    ELSEIF Identity = 'ChkBookIssue' THEN
        SELECT i.BookID
        FROM libTblBookIssue i
        WHERE i.IssueTo = 'Student' AND i.AdmissionIDEmpID = AdmissionID AND i.IssueStatus = 'Issued';

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblStudentLeaving (FY, BranchID, TCno, AdmissionID, IssueDate, TcappliedDate, LeavingDate, FeesPaidUpto,
            TCCharge, WhetherQualified, ExamIN, CurPrevClass, ToWhichClass, ToWhichClassInwords, Attendance, MaxAttendance,
            Conduct, Remarks, ReasonId, AdmitClassID, SubjectStudied, GamesPlayed, ExtraCurricularActivities,
            WhetherFailed, FailCount, UserID)
        SELECT FY, a.BranchID, TRIM(TCno), AdmissionID, STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'),
            STR_TO_DATE(NULLIF(TcappliedDate, ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(LeavingDate, ''), '%d/%m/%Y'),
            FeesPaidUpto, COALESCE(TCCharge, 0), WhetherQualified, ExamIN, CurPrevClass, ToWhichClass, ToWhichClassInwords,
            Attendance, MaxAttendance, Conduct, Remarks, NULLIF(ReasonId, 0), NULLIF(admitclassid, 0), SubjectStudied,
            GamesPlayed, ExtraCurricularActivities, WhetherFailed, FailCount, UserID
        FROM tblAdmission a
        WHERE a.ID = AdmissionID AND NULLIF(TRIM(TCno), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblStudentLeaving x JOIN tblAdmission xa ON xa.ID = x.AdmissionID
                          WHERE x.FY = FY AND x.TCno = TRIM(TCno) AND xa.BranchID <=> a.BranchID);
        IF ROW_COUNT() > 0 THEN
            UPDATE tblAdmission a
            SET a.Leaving = TRUE, a.LeavingDate = COALESCE(STR_TO_DATE(NULLIF(LeavingDate, ''), '%d/%m/%Y'), CURDATE())
            WHERE a.ID = AdmissionID;
        END IF;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblStudentLeaving l
        SET l.TCno = TRIM(TCno), l.IssueDate = STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'),
            l.TcappliedDate = STR_TO_DATE(NULLIF(TcappliedDate, ''), '%d/%m/%Y'),
            l.LeavingDate = STR_TO_DATE(NULLIF(LeavingDate, ''), '%d/%m/%Y'), l.FeesPaidUpto = FeesPaidUpto,
            l.TCCharge = COALESCE(TCCharge, 0), l.WhetherQualified = WhetherQualified, l.ExamIN = ExamIN,
            l.CurPrevClass = CurPrevClass, l.ToWhichClass = ToWhichClass, l.ToWhichClassInwords = ToWhichClassInwords,
            l.Attendance = Attendance, l.MaxAttendance = MaxAttendance, l.Conduct = Conduct, l.Remarks = Remarks,
            l.ReasonId = NULLIF(ReasonId, 0), l.AdmitClassID = NULLIF(admitclassid, 0), l.SubjectStudied = SubjectStudied,
            l.GamesPlayed = GamesPlayed, l.ExtraCurricularActivities = ExtraCurricularActivities,
            l.WhetherFailed = WhetherFailed, l.FailCount = FailCount, l.UserID = UserID
        WHERE l.AdmissionID = AdmissionID AND l.FY = FY AND l.Cancel = FALSE;

    ELSEIF Identity = 'GetData' THEN
        SELECT l.AdmissionID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, a.RollNo, l.CurPrevClass,
               l.ToWhichClass, l.ToWhichClassInwords, DATE_FORMAT(l.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(l.TcappliedDate, '%d/%m/%Y') AS TcappliedDate, DATE_FORMAT(l.LeavingDate, '%d/%m/%Y') AS LeavingDate,
               l.Attendance, l.MaxAttendance, l.FeesPaidUpto, l.TCCharge, l.TCno, COALESCE(l.ExamIN, '') AS ExamIn,
               COALESCE(l.WhetherQualified, '') AS WhetherQualified, COALESCE(l.AdmitClassID, 0) AS admitclass, l.Conduct,
               l.Remarks, COALESCE(l.ReasonId, 0) AS ReasonId, l.SubjectStudied, l.GamesPlayed, l.ExtraCurricularActivities,
               COALESCE(l.WhetherFailed, 'No') AS WhetherFailed, COALESCE(l.FailCount, '') AS FailCount
        FROM tblStudentLeaving l
        JOIN tblAdmission a ON a.ID = l.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE l.AdmissionID = AdmissionID AND l.FY = FY
        ORDER BY l.Cancel, l.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'Delete' THEN
        UPDATE tblAdmission a SET a.Leaving = FALSE, a.LeavingDate = NULL WHERE a.ID = AdmissionID;
        DELETE l FROM tblStudentLeaving l WHERE l.AdmissionID = AdmissionID AND l.FY = FY;

    ELSEIF Identity = 'ReadmitAdmission' THEN
        UPDATE tblAdmission a SET a.Leaving = FALSE, a.LeavingDate = NULL WHERE a.ID = AdmissionID;
        UPDATE tblStudentLeaving l
        SET l.Cancel = TRUE, l.ReadmitTCDate = COALESCE(STR_TO_DATE(NULLIF(ReadmitTCDate, ''), '%d/%m/%Y'), CURDATE()),
            l.CancelRemarks = Remarks
        WHERE l.AdmissionID = AdmissionID AND l.FY = FY AND l.Cancel = FALSE;

    ELSEIF Identity = 'TCPrint' THEN
        BEGIN
            DECLARE vAdm INT;
            DECLARE vLeave INT;
            SELECT l.AdmissionID, l.ID INTO vAdm, vLeave FROM tblStudentLeaving l
            WHERE l.FY = FY AND l.TCno = TRIM(TCno) ORDER BY l.Cancel, l.ID DESC LIMIT 1;
            SELECT r.ID, r.FullName FROM tblStudentLeaving l JOIN mstMasters r ON r.ID = l.ReasonId WHERE l.ID = vLeave;
            SELECT p.Type, p.Address1, p.Address2, p.Address3 FROM mstBranchPrintDetails p
            JOIN tblAdmission a ON a.BranchID = p.BranchID WHERE a.ID = vAdm;
            SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, a.MotherName, DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB,
                   a.DOBinWords, DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate, a.Gender, a.SSrno, a.PAddress
            FROM tblAdmission a WHERE a.ID = vAdm;
            SELECT l.TCno, DATE_FORMAT(l.IssueDate, '%d/%m/%Y') AS IssueDate, DATE_FORMAT(l.TcappliedDate, '%d/%m/%Y') AS TcappliedDate,
                   DATE_FORMAT(l.LeavingDate, '%d/%m/%Y') AS LeavingDate, l.FeesPaidUpto, l.TCCharge, l.WhetherQualified, l.ExamIN,
                   l.CurPrevClass, l.ToWhichClass, l.ToWhichClassInwords, l.Attendance, l.MaxAttendance, l.Conduct, l.Remarks,
                   l.SubjectStudied, l.GamesPlayed, l.ExtraCurricularActivities, l.WhetherFailed, l.FailCount
            FROM tblStudentLeaving l WHERE l.ID = vLeave;
            SELECT b.ID, b.ShortCode, b.FullName, b.ContactNos, b.Email, b.WebSite FROM mstBranch b
            JOIN tblAdmission a ON a.BranchID = b.ID WHERE a.ID = vAdm;
            SELECT m.ID, m.FullName FROM tblAdmission a JOIN mstMasters m ON m.ID = a.ConcessionID WHERE a.ID = vAdm;
            SELECT m.ID, m.FullName FROM tblAdmission a JOIN mstMasters m ON m.ID = a.NationalityID WHERE a.ID = vAdm;
            SELECT a.FY, a.AdmitClassID, a.AdmitSectionID, a.RollNo FROM tblAdmission a WHERE a.ID = vAdm;
            SELECT m.ID, m.FullName FROM tblAdmission a JOIN mstMasters m ON m.ID = a.CategoryID WHERE a.ID = vAdm;
            SELECT c.ID, c.Class, c.ClassInWords FROM tblStudentLeaving l JOIN mstClass c ON c.ID = l.AdmitClassID WHERE l.ID = vLeave;
            SELECT c.ID, c.Class, c.ClassInWords FROM tblAdmission a JOIN mstClass c ON c.ID = a.AdmitClassID WHERE a.ID = vAdm;
            SELECT d.DocNo, d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vAdm;
            SELECT m.ID, m.TableName, m.FullName FROM tblAdmission a JOIN mstMasters m ON m.ID IN (a.ReligionID, a.CasteID)
            WHERE a.ID = vAdm;
        END;
    END IF;
END //
DELIMITER ;
