DROP PROCEDURE IF EXISTS USP_mstExcelExport;
DELIMITER //
-- The student report wizard's Excel export (Reports/Student/StudentReportWizard.aspx), chosen by Identity:
--   BindFields          (SelectFields = 'StudentList', 'Admission', 'Registration' or 'EmployeeList') the columns the
--                       list can hold: FieldName (the heading), AliasName (the column of GetRegistrationData)
--   GetRegistrationData (SelectFields, BranchID, FY, ClassID, SectionID = comma lists, Cancel, Leaving, Dropout) the
--                       list's rows with every AliasName column and Branch (the branch's name) and FY:
--                       StudentList  the year's students of the classes and sections; cancelled / left / dropped-out
--                                    ones only when their flag is '1'
--                       Admission    the same with the admission's details; cancelled / left / dropped-out ones
--                                    only when their flag is '0' (the page sends a ticked box as '0' here)
--                       Registration the year's registrations of the classes (sections are not kept)
--                       EmployeeList the branch's staff
CREATE PROCEDURE USP_mstExcelExport(
    IN Identity VARCHAR(50),
    IN SelectFields VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(4000),
    IN SectionID VARCHAR(4000),
    IN Cancel VARCHAR(5),
    IN Leaving VARCHAR(5),
    IN Dropout VARCHAR(5)
)
BEGIN
    DECLARE vInclude VARCHAR(5) DEFAULT '1';

    IF Identity = 'BindFields' THEN
        SELECT f.FieldName, f.AliasName
        FROM (
            SELECT 'StudentList' AS List, 1 AS Ord, 'Admission No.' AS FieldName, 'AdmissionNo' AS AliasName
            UNION ALL SELECT 'StudentList', 2, 'Student Name', 'StudentName'
            UNION ALL SELECT 'StudentList', 3, 'Father''s Name', 'FatherName'
            UNION ALL SELECT 'StudentList', 4, 'Mother''s Name', 'MotherName'
            UNION ALL SELECT 'StudentList', 5, 'Class', 'Class'
            UNION ALL SELECT 'StudentList', 6, 'Section', 'Section'
            UNION ALL SELECT 'StudentList', 7, 'Gender', 'Gender'
            UNION ALL SELECT 'StudentList', 8, 'Date of Birth', 'DOB'
            UNION ALL SELECT 'StudentList', 9, 'Mobile No.', 'FMobileNo'
            UNION ALL SELECT 'StudentList', 10, 'Address', 'Address'
            UNION ALL SELECT 'Admission', 1, 'Admission No.', 'AdmissionNo'
            UNION ALL SELECT 'Admission', 2, 'Admission Date', 'AdmissionDate'
            UNION ALL SELECT 'Admission', 3, 'Student Name', 'StudentName'
            UNION ALL SELECT 'Admission', 4, 'Father''s Name', 'FatherName'
            UNION ALL SELECT 'Admission', 5, 'Mother''s Name', 'MotherName'
            UNION ALL SELECT 'Admission', 6, 'Class', 'Class'
            UNION ALL SELECT 'Admission', 7, 'Section', 'Section'
            UNION ALL SELECT 'Admission', 8, 'Gender', 'Gender'
            UNION ALL SELECT 'Admission', 9, 'Date of Birth', 'DOB'
            UNION ALL SELECT 'Admission', 10, 'Father''s Mobile', 'FMobileNo'
            UNION ALL SELECT 'Admission', 11, 'Mother''s Mobile', 'MMobileNo'
            UNION ALL SELECT 'Admission', 12, 'Address', 'Address'
            UNION ALL SELECT 'Admission', 13, 'Status', 'Status'
            UNION ALL SELECT 'Registration', 1, 'Registration No.', 'RegnNo'
            UNION ALL SELECT 'Registration', 2, 'Registration Date', 'RegDate'
            UNION ALL SELECT 'Registration', 3, 'Student Name', 'StudentName'
            UNION ALL SELECT 'Registration', 4, 'Father''s Name', 'FatherName'
            UNION ALL SELECT 'Registration', 5, 'Class', 'Class'
            UNION ALL SELECT 'Registration', 6, 'Gender', 'Gender'
            UNION ALL SELECT 'Registration', 7, 'Date of Birth', 'DOB'
            UNION ALL SELECT 'Registration', 8, 'Mobile No.', 'FMobileNo'
            UNION ALL SELECT 'EmployeeList', 1, 'Employee Code', 'EmpCode'
            UNION ALL SELECT 'EmployeeList', 2, 'Name', 'EmpFullName'
            UNION ALL SELECT 'EmployeeList', 3, 'Department', 'Department'
            UNION ALL SELECT 'EmployeeList', 4, 'Service Type', 'ServiceType'
            UNION ALL SELECT 'EmployeeList', 5, 'Mobile No.', 'EmpMobileNo1'
            UNION ALL SELECT 'EmployeeList', 6, 'Date of Birth', 'DateBirth'
        ) f
        WHERE f.List = SelectFields
        ORDER BY f.Ord;

    ELSEIF Identity = 'GetRegistrationData' AND SelectFields = 'EmployeeList' THEN
        SELECT e.EmpCode, e.EmpFullName, d.FullName AS Department, e.ServiceType, e.EmpMobileNo1,
               DATE_FORMAT(e.DateBirth, '%d/%m/%Y') AS DateBirth, b.FullName AS Branch, FY AS FY
        FROM mstEmployee e
        LEFT JOIN mstMasters d ON d.ID = e.DepartmentID
        LEFT JOIN mstBranch b ON b.ID = BranchID
        WHERE NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID
        ORDER BY e.EmpCode, e.EmpFullName, e.ID;

    ELSEIF Identity = 'GetRegistrationData' AND SelectFields = 'Registration' THEN
        SELECT r.RegnNo, DATE_FORMAT(r.RegDate, '%d/%m/%Y') AS RegDate, r.StudentName, r.FatherName, c.Class, r.Gender,
               DATE_FORMAT(r.DOB, '%d/%m/%Y') AS DOB, r.FMobileNo, b.FullName AS Branch, r.FY
        FROM tblRegistration r
        LEFT JOIN mstClass c ON c.ID = r.ClassID
        LEFT JOIN mstBranch b ON b.ID = r.BranchID
        WHERE r.FY = FY
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR r.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(r.ClassID, ClassID) > 0)
        ORDER BY r.RegDate, r.RegnNo, r.ID;

    ELSEIF Identity = 'GetRegistrationData' THEN
        -- StudentList: a flag '1' takes in those students; Admission: a flag '0'.
        IF SelectFields = 'Admission' THEN
            SET vInclude = '0';
        END IF;
        SELECT a.AdmissionNo, DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate, a.StudentName, a.FatherName,
               a.MotherName, c.Class, s.FullName AS Section, a.Gender, DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB, a.FMobileNo,
               a.MMobileNo, a.PAddress AS Address,
               CASE WHEN a.Cancel THEN 'Cancelled' WHEN a.Leaving THEN 'Leaving' WHEN a.DropOut THEN 'Dropout' ELSE 'Studying' END AS Status,
               b.FullName AS Branch, a.FY
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        WHERE a.FY = FY
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (a.Cancel = FALSE OR Cancel = vInclude)
          AND (a.Leaving = FALSE OR Leaving = vInclude)
          AND (a.DropOut = FALSE OR Dropout = vInclude)
        ORDER BY c.OrderID, c.Class, s.FullName, a.RollNo, a.StudentName, a.ID;
    END IF;
END //
DELIMITER ;
