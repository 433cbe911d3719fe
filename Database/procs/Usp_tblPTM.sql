DROP PROCEDURE IF EXISTS Usp_tblPTM;
DELIMITER //
-- Attendance at parent-teacher meetings (tblPTM; Student_PTMAttendance), chosen by Identity (PtmDate is
-- the meeting's date, dd/MM/yyyy):
--   GridBind (FY, ClassID, SectionID, PtmDate, OrderBy 'RollNo'/'AdmnNo'/'StudentName') the class-section's current
--            students of the year with their attendance at that meeting ('P' when none is kept yet): AdmissionID,
--            RollNo, AdmissionNo, StudentName, Attendance, TeacherRemarks, ParentRemarks
--   Insert   (FY, UserID, PtmDate, AdmissionID, Attendance, TeacherRemarks, ParentRemarks) keeps the student's
--            attendance at the meeting (replacing an earlier one of the same date); no row for a date that is not
--            dd/MM/yyyy
CREATE PROCEDURE Usp_tblPTM(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN PtmDate VARCHAR(20),
    IN OrderBy VARCHAR(20),
    IN UserID INT,
    IN AdmissionID INT,
    IN Attendance VARCHAR(5),
    IN TeacherRemarks VARCHAR(1000),
    IN ParentRemarks VARCHAR(1000)
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT a.ID AS AdmissionID, a.RollNo, a.AdmissionNo, a.StudentName,
               COALESCE(p.Attendance, 'P') AS Attendance, p.TeacherRemarks, p.ParentRemarks
        FROM tblAdmission a
        LEFT JOIN tblPTM p ON p.AdmissionID = a.ID AND p.PtmDate = STR_TO_DATE(PtmDate, '%d/%m/%Y')
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY CASE OrderBy WHEN 'AdmnNo' THEN a.AdmissionNo WHEN 'StudentName' THEN a.StudentName ELSE NULL END,
                 a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblPTM (FY, AdmissionID, PtmDate, Attendance, TeacherRemarks, ParentRemarks, UserID)
        SELECT FY, AdmissionID, STR_TO_DATE(PtmDate, '%d/%m/%Y'), NULLIF(TRIM(Attendance), ''), TeacherRemarks, ParentRemarks,
               UserID
        FROM (SELECT 1 AS One) x
        WHERE STR_TO_DATE(PtmDate, '%d/%m/%Y') IS NOT NULL AND AdmissionID IS NOT NULL
        ON DUPLICATE KEY UPDATE Attendance = VALUES(Attendance), TeacherRemarks = VALUES(TeacherRemarks),
            ParentRemarks = VALUES(ParentRemarks), UserID = VALUES(UserID), FY = VALUES(FY);
    END IF;
END //
DELIMITER ;
