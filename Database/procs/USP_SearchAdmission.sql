DROP PROCEDURE IF EXISTS USP_SearchAdmission;
DELIMITER //
-- A student looked up by admission no. in a financial year (FY is the year text), chosen by Identity:
--   SearchAddmission / SearchStudent  (FY, AdmissionNo) the year's admission of that number: ID, AdmissionNo,
--                     StudentName, FatherName, Class, Section, Stream, BranchID, ContactNo (father's mobile), MotherName,
--                     FeeGroup, AdmnCatgoery, Concession, AdmissionType, TransportMode, AreaName, SMSALERT, DropOut,
--                     Leaving, Cancel, Ssrno, Sibling ('Yes'/'No'), tokenID, FullName (the stream)
--   SearchAddmission1 (FY, AdmissionNo, EmpId) the same (Masters_StudentFeeDueAdv)
CREATE PROCEDURE USP_SearchAdmission(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN FYID VARCHAR(20),
    IN EmpId VARCHAR(20),
    IN Admissionid VARCHAR(20)
)
BEGIN
    IF Identity IN ('SearchAddmission', 'SearchStudent', 'SearchAddmission1') THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section, st.FullName AS Stream,
               a.BranchID, a.FMobileNo AS ContactNo,
               -- Fees_FeeCollection: the student's fee details and status
               a.MotherName, fg.FullName AS FeeGroup, ac.FullName AS AdmnCatgoery, cc.FullName AS Concession,
               a.AdmissionType, a.Transportmode AS TransportMode, ar.AreaName, a.SMSALERT, a.DropOut, a.Leaving, a.Cancel
               -- Fees_FeeRefund: the register no., whether a brother or sister studies here (the father's mobile), the
               -- app token; Masters_StudentFeeDueAdv: the stream as FullName
               , a.SSrno AS Ssrno,
               CASE WHEN EXISTS (SELECT 1 FROM tblAdmission o WHERE o.FY = a.FY AND o.ID <> a.ID AND o.Cancel = FALSE
                                 AND COALESCE(a.FMobileNo, '') <> '' AND o.FMobileNo = a.FMobileNo) THEN 'Yes' ELSE 'No' END AS Sibling,
               a.TokenID AS tokenID, st.FullName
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
