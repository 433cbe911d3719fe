DROP PROCEDURE IF EXISTS USP_SearchAdmission;
DELIMITER //
-- A student looked up by admission no. in a financial year (FY is the year text), chosen by Identity:
--   SearchAddmission / SearchStudent  (FY, AdmissionNo) the year's admission of that number: ID, AdmissionNo,
--                     StudentName, FatherName, Class, Section, Stream, BranchID, ContactNo (father's mobile), MotherName,
--                     FeeGroup, AdmnCatgoery, Concession, AdmissionType, TransportMode, AreaName, SMSALERT, DropOut,
--                     Leaving, Cancel, Ssrno, Sibling ('Yes'/'No'), tokenID, FullName (the stream)
--   SearchAddmission1 (FY, AdmissionNo, EmpId) the same (Masters_StudentFeeDueAdv)
--   (also admitclass, RollNo, ClassInWords, SubjectsStudied; SearchStudent a second table: FeeMonths, the months the
--   year's last receipt paid)
--   BindClass   (FY, Admissionid) the classes of the student's branch: ID, class
--   OLDFEEGROUP (FY) the year's fee groups: ID, FullName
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
               -- Student_StudentLeavi: the class admitted to, the roll no., the class in words and the
               -- subjects studied
               , a.AdmitClassID AS admitclass, a.RollNo, c.ClassInWords, a.SubjectsStudied
               -- Masters_FeeConcession: the student's fee group
               , a.FeeGroupID AS feegroupid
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
        IF Identity = 'SearchStudent' THEN
            -- Student_StudentLeavi: a second table, the months of the year the student's last receipt paid (FeeMonths).
            SELECT f.Months AS FeeMonths
            FROM tblFee f
            JOIN tblAdmission a ON a.ID = f.AdmissionID
            WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND f.FY = FY AND f.Cancel = FALSE
            ORDER BY f.ID DESC
            LIMIT 1;
        END IF;
    ELSEIF Identity = 'BindClass' THEN
        -- (FY, Admissionid) the classes of the student's branch (Student_StudentLeavi's class admitted to): ID, class
        SELECT c.ID, c.Class AS class
        FROM mstClass c
        WHERE NULLIF(Admissionid, '') IS NULL
           OR c.BranchID IS NULL OR c.BranchID = (SELECT x.BranchID FROM tblAdmission x WHERE x.ID = Admissionid)
        ORDER BY c.OrderID, c.ID;
    ELSEIF Identity = 'OLDFEEGROUP' THEN
        -- (FY) the fee groups of the year (Student_StudentPermosition, Student_CopyDefaulterAmount): ID, FullName
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'FeeGroup' AND (m.FY IS NULL OR m.FY = FY)
        ORDER BY m.FullName;
    END IF;
END //
DELIMITER ;
