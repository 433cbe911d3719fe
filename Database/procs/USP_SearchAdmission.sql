DROP PROCEDURE IF EXISTS USP_SearchAdmission;
DELIMITER //
-- A student looked up by admission no. in a financial year (FY is the year text), chosen by Identity:
--   SearchAddmission / SearchStudent  (FY, AdmissionNo) the year's admission of that number: ID, AdmissionNo,
--                     StudentName, FatherName, Class, Section, Stream, BranchID, ContactNo (father's mobile), MotherName,
--                     FeeGroup, AdmnCatgoery, Concession, AdmissionType, TransportMode, AreaName, SMSALERT, DropOut,
--                     Leaving, Cancel
CREATE PROCEDURE USP_SearchAdmission(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN FYID VARCHAR(20),
    IN EmpId VARCHAR(20),
    IN Admissionid VARCHAR(20)
)
BEGIN
    IF Identity IN ('SearchAddmission', 'SearchStudent') THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section, st.FullName AS Stream,
               a.BranchID, a.FMobileNo AS ContactNo,
               -- Fees_FeeCollection: the student's fee details and status
               a.MotherName, fg.FullName AS FeeGroup, ac.FullName AS AdmnCatgoery, cc.FullName AS Concession,
               a.AdmissionType, a.Transportmode AS TransportMode, ar.AreaName, a.SMSALERT, a.DropOut, a.Leaving, a.Cancel
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstMasters st ON st.ID = a.StreamID
        LEFT JOIN mstMasters fg ON fg.ID = a.FeeGroupID
        LEFT JOIN mstMasters ac ON ac.ID = a.AdmissionCategoryID
        LEFT JOIN mstMasters cc ON cc.ID = a.ConcessionID
        LEFT JOIN mstArea ar ON ar.ID = a.AreaID
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;
    END IF;
END //
DELIMITER ;
