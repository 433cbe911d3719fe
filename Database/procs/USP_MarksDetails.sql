DROP PROCEDURE IF EXISTS USP_MarksDetails;
DELIMITER //
-- Marks and result rules shown on the parent portal, chosen by Identity:
--   Alertmessage     (TermID[, ClassID, FY]) the term's result date for the class (dd/MM/yyyy, mstExamTermResultPublish),
--                    the alert shown when fees are not paid far enough and the month (1-12) they must be paid up to:
--                    publishdate, alertmessage, feepaiduptomonth
--   ChkConcessionCat (FY, Aid) a row (shortname) when the student has a concession category (no fee rule then)
--   FeeReceiptMonth  (FY, Aid) the last month (1-12, from April) the student's regular fees are paid for: feemonthid
--   TermPublishdate  (TermID, UnitID) the unit's result date (yyyy-mm-dd) and fee month: publishdate, feepaiduptomonth
--   UnitMarks        (FY, AID) the units of the student's class-section: ID ('TermID-UnitID'), UnitTerm
--   UnitmarksRecord  (FY, Aid, TermID, UnitID) the student's marks in the unit: SubjectName, TMarks, PMarks
-- The feedback summary wizard (OnlineReports/PayrollWizard):
--   BindSubjectFeedback (FY, ClassID, SectionID) the subjects taught in the class-section in the year: ID, SubjectName
--   FBTeacherSummary    (FY, ClassID, SectionID, SubjectID) their teachers of that subject: ID, Name
CREATE PROCEDURE USP_MarksDetails(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN Aid INT,
    IN TermID INT,
    IN UnitID INT,
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SubjectID VARCHAR(20)
)
BEGIN
    IF Identity = 'Alertmessage' THEN
        SELECT (SELECT DATE_FORMAT(p.ResultPublishDate, '%d/%m/%Y') FROM mstExamTermResultPublish p
                WHERE p.TermName = t.TermName AND p.ClassID = ClassID AND (FY IS NULL OR p.FY = FY)
                ORDER BY p.ID DESC LIMIT 1) AS publishdate,
               COALESCE(t.AlertMessage, '') AS alertmessage, COALESCE(t.FeePaiduptoMonth, 0) AS feepaiduptomonth
        FROM mstExamTerm t
        WHERE t.ID = TermID;

    ELSEIF Identity = 'ChkConcessionCat' THEN
        SELECT COALESCE(NULLIF(m.ShortName, ''), m.FullName) AS shortname
        FROM tblAdmission a
        JOIN mstMasters m ON m.ID = a.ConcessionID
        WHERE a.ID = Aid;

    ELSEIF Identity = 'FeeReceiptMonth' THEN
        SELECT x.M AS feemonthid
        FROM (SELECT 4 AS M UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9
              UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12 UNION ALL SELECT 1 UNION ALL SELECT 2
              UNION ALL SELECT 3) x
        WHERE EXISTS (SELECT 1 FROM tblFee f
                      WHERE f.AdmissionID = Aid AND (FY IS NULL OR f.FY = FY) AND f.Cancel = FALSE
                        AND f.FeeType <> 'Transport' AND FIND_IN_SET(x.M, REPLACE(f.Months, ' ', '')) > 0)
        ORDER BY (x.M + 8) % 12 DESC
        LIMIT 1;

    ELSEIF Identity = 'TermPublishdate' THEN
        SELECT DATE_FORMAT(u.PublishDate, '%Y-%m-%d') AS publishdate, COALESCE(u.FeePaidUpToMonth, 0) AS feepaiduptomonth
        FROM mstExamUnit u
        WHERE u.ID = UnitID AND (TermID IS NULL OR u.TermID = TermID);

    ELSEIF Identity = 'UnitMarks' THEN
        SELECT CONCAT(u.TermID, '-', u.ID) AS ID, CONCAT(t.TermName, ' - ', u.UnitName) AS UnitTerm
        FROM tblAdmission a
        JOIN mstExamClassGroup cg ON cg.ClassID = a.AdmitClassID AND cg.SectionID = a.AdmitSectionID AND cg.FY = a.FY
        JOIN mstExamUnit u ON u.ExamClassGroupID = cg.ExamGroupID AND u.FY = a.FY
        JOIN mstExamTerm t ON t.ID = u.TermID
        WHERE a.ID = Aid
        ORDER BY t.OrderID, u.OrderID, u.ID;

    ELSEIF Identity = 'UnitmarksRecord' THEN
        SELECT s.SubjectName, m.TMarks, m.PMarks
        FROM tblExamMarksEntry m
        JOIN mstExamSubject s ON s.ID = m.SubjectID
        JOIN mstExamUnit u ON u.ID = m.UnitID
        WHERE m.AdmissionID = Aid AND m.UnitID = UnitID AND u.TermID = TermID AND (FY IS NULL OR m.FY = FY)
        ORDER BY s.OrderID, s.SubjectName;
    ELSEIF Identity = 'BindSubjectFeedback' THEN
        SELECT DISTINCT sb.ID, sb.SubjectName, sb.OrderID
        FROM mstExamTeacherSubject t
        JOIN mstExamSubject sb ON sb.ID = t.SubjectID
        WHERE t.FY = FY AND t.ClassID = ClassID AND t.SectionID = SectionID
        ORDER BY sb.OrderID, sb.SubjectName;
    ELSEIF Identity = 'FBTeacherSummary' THEN
        SELECT DISTINCT e.ID, e.EmpFullName AS Name
        FROM mstExamTeacherSubject t
        JOIN mstEmployee e ON e.ID = t.EmpID
        WHERE t.FY = FY AND t.ClassID = ClassID AND t.SectionID = SectionID AND t.SubjectID = SubjectID
        ORDER BY e.EmpFullName;
    END IF;
END //
DELIMITER ;
