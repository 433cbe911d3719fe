DROP PROCEDURE IF EXISTS USP_ParentOnlineAppUrl;
DELIMITER //
-- The student a parent finds on the public grievance form (GrievanceForm.aspx), chosen by Identity:
--   CheckStudentVerify  (AdmissionNo) the student's newest admission while current: studentname, Rollno, mothername,
--                       class, Section
CREATE PROCEDURE USP_ParentOnlineAppUrl(
    IN Identity VARCHAR(50),
    IN AdmissionNo VARCHAR(50)
)
BEGIN
    IF Identity = 'CheckStudentVerify' THEN
        SELECT a.StudentName AS studentname, a.RollNo AS Rollno, a.MotherName AS mothername, c.Class AS class,
               s.FullName AS Section
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.AdmissionNo = AdmissionNo
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.FY DESC, a.ID DESC
        LIMIT 1;
    END IF;
END //
DELIMITER ;
