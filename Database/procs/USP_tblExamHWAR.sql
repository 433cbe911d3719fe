DROP PROCEDURE IF EXISTS USP_tblExamHWAR;
DELIMITER //
-- Other exam details of the students (tblExamHWAR): attendance obtained and out of how many days, per term and
-- at the PTM. SelectItem names the detail: Term1ObtAttendance, Term2ObtAttendance, Term3ObtAttendance or
-- PTMObtAtt. Chosen by Identity:
--   GridBind  (BranchID, FY, ClassID, SectionID, SelectItem, LEAVING) the class-section's students (left ones too
--             when LEAVING) with that detail: AdmissionID, AdmissionNo, StudentName, Obtained, Total
--   Insert    (FY, AdmissionID, SelectItem, the detail's value under its own name and its maximum under
--             Term1MaxAttendance, Term2MaxAttendance, Term3MaxAttendance or PTMMaxAtt) saves it
--   Delete    (FY, AdmissionID, SelectItem) clears the detail
CREATE PROCEDURE USP_tblExamHWAR(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SelectItem VARCHAR(50),
    IN LEAVING BOOLEAN,
    IN AdmissionID VARCHAR(20),
    IN Term1ObtAttendance VARCHAR(20),
    IN Term1MaxAttendance VARCHAR(20),
    IN Term2ObtAttendance VARCHAR(20),
    IN Term2MaxAttendance VARCHAR(20),
    IN Term3ObtAttendance VARCHAR(20),
    IN Term3MaxAttendance VARCHAR(20),
    IN PTMObtAtt VARCHAR(20),
    IN PTMMaxAtt VARCHAR(20)
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName,
               CASE SelectItem WHEN 'Term1ObtAttendance' THEN h.Term1ObtAttendance
                               WHEN 'Term2ObtAttendance' THEN h.Term2ObtAttendance
                               WHEN 'Term3ObtAttendance' THEN h.Term3ObtAttendance
                               WHEN 'PTMObtAtt' THEN h.PTMObtAtt END AS Obtained,
               CASE SelectItem WHEN 'Term1ObtAttendance' THEN h.Term1MaxAttendance
                               WHEN 'Term2ObtAttendance' THEN h.Term2MaxAttendance
                               WHEN 'Term3ObtAttendance' THEN h.Term3MaxAttendance
                               WHEN 'PTMObtAtt' THEN h.PTMMaxAtt END AS Total
        FROM tblAdmission a
        LEFT JOIN tblExamHWAR h ON h.FY = a.FY AND h.AdmissionID = a.ID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.Cancel = FALSE
          AND (COALESCE(LEAVING, FALSE) = TRUE OR (a.DropOut = FALSE AND a.Leaving = FALSE))
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblExamHWAR (FY, AdmissionID, Term1ObtAttendance, Term1MaxAttendance, Term2ObtAttendance,
                                 Term2MaxAttendance, Term3ObtAttendance, Term3MaxAttendance, PTMObtAtt, PTMMaxAtt)
        VALUES (FY, AdmissionID, Term1ObtAttendance, Term1MaxAttendance, Term2ObtAttendance, Term2MaxAttendance,
                Term3ObtAttendance, Term3MaxAttendance, PTMObtAtt, PTMMaxAtt)
        ON DUPLICATE KEY UPDATE
            Term1ObtAttendance = IF(SelectItem = 'Term1ObtAttendance', VALUES(Term1ObtAttendance), tblExamHWAR.Term1ObtAttendance),
            Term1MaxAttendance = IF(SelectItem = 'Term1ObtAttendance', VALUES(Term1MaxAttendance), tblExamHWAR.Term1MaxAttendance),
            Term2ObtAttendance = IF(SelectItem = 'Term2ObtAttendance', VALUES(Term2ObtAttendance), tblExamHWAR.Term2ObtAttendance),
            Term2MaxAttendance = IF(SelectItem = 'Term2ObtAttendance', VALUES(Term2MaxAttendance), tblExamHWAR.Term2MaxAttendance),
            Term3ObtAttendance = IF(SelectItem = 'Term3ObtAttendance', VALUES(Term3ObtAttendance), tblExamHWAR.Term3ObtAttendance),
            Term3MaxAttendance = IF(SelectItem = 'Term3ObtAttendance', VALUES(Term3MaxAttendance), tblExamHWAR.Term3MaxAttendance),
            PTMObtAtt = IF(SelectItem = 'PTMObtAtt', VALUES(PTMObtAtt), tblExamHWAR.PTMObtAtt),
            PTMMaxAtt = IF(SelectItem = 'PTMObtAtt', VALUES(PTMMaxAtt), tblExamHWAR.PTMMaxAtt);

    ELSEIF Identity = 'Delete' THEN
        UPDATE tblExamHWAR h
        SET h.Term1ObtAttendance = IF(SelectItem = 'Term1ObtAttendance', NULL, h.Term1ObtAttendance),
            h.Term1MaxAttendance = IF(SelectItem = 'Term1ObtAttendance', NULL, h.Term1MaxAttendance),
            h.Term2ObtAttendance = IF(SelectItem = 'Term2ObtAttendance', NULL, h.Term2ObtAttendance),
            h.Term2MaxAttendance = IF(SelectItem = 'Term2ObtAttendance', NULL, h.Term2MaxAttendance),
            h.Term3ObtAttendance = IF(SelectItem = 'Term3ObtAttendance', NULL, h.Term3ObtAttendance),
            h.Term3MaxAttendance = IF(SelectItem = 'Term3ObtAttendance', NULL, h.Term3MaxAttendance),
            h.PTMObtAtt = IF(SelectItem = 'PTMObtAtt', NULL, h.PTMObtAtt),
            h.PTMMaxAtt = IF(SelectItem = 'PTMObtAtt', NULL, h.PTMMaxAtt)
        WHERE h.FY = FY AND h.AdmissionID = AdmissionID;
    END IF;
END //
DELIMITER ;
