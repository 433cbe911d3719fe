DROP PROCEDURE IF EXISTS USP_UpdateStudentDetail;
DELIMITER //
-- One detail of a class-section's students updated at once (Student_UpdateDetails; UpdateUser), chosen
-- by Identity; SelectItem names the detail as the page's list shows it: typed ones (ROLLNO, STUDENT NAME, FATHER NAME,
-- MOTHER NAME, FATHER MOBILE, MOTHER MOBILE, DOB dd/MM/yyyy, SRNO, EMAIL, AADHAR NO, FAnnual Income, MAnnual Income) and
-- chosen ones, an ID of the list the page offers (STREAM, SECTION, GROUP (tblStudentGroup), BLOOD GROUP, HOUSE, CLUB,
-- RELIGION, CONCESSION, MOTHER TOUNGE, FEE GROUP, CATEGORY, BANK NAME, SEMESTER, ADMN CATEGORY, PICK ROUTE, DROP ROUTE,
-- MINORITY; GENDER the text; MOBILE APP 1 active, 2 not):
--   GridBind (FY, BranchID, ClassID, SectionID, SelectItem, IsSelected = the value chosen, OrderBy 'RollNo'/'AdmnNo'/
--            'StudentName'/'Category') the class-section's current students: ID, RollNo, AdmissionNo, StudentName,
--            Category, Value (the detail as kept), CurrentValue (as shown), Chk (1 when it is IsSelected), count
--   Update   (ID, FY, SelectItem, UpdateItem = the new value) sets the student's detail (an empty or '0' value clears it)
CREATE PROCEDURE USP_UpdateStudentDetail(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN SelectItem VARCHAR(50),
    IN IsSelected VARCHAR(50),
    IN OrderBy VARCHAR(20),
    IN UpdateItem VARCHAR(500)
)
BEGIN
    IF Identity = 'GridBind' THEN
        SELECT x.ID, x.RollNo, x.AdmissionNo, x.StudentName, x.Category, x.Value, COALESCE(x.Display, x.Value) AS CurrentValue,
               IF(x.Value = IsSelected, 1, 0) AS Chk, COUNT(*) OVER () AS count
        FROM (SELECT a.ID, a.RollNo, a.AdmissionNo, a.StudentName, ac.FullName AS Category,
                     CASE SelectItem
                   WHEN 'DOB' THEN DATE_FORMAT(a.DOB, '%d/%m/%Y')
                   WHEN 'GENDER' THEN a.Gender
                   WHEN 'MOBILE APP' THEN IF(a.AppActive, '1', '2')
                   WHEN 'GROUP' THEN (SELECT CAST(g.GroupID AS CHAR) FROM tblStudentGroup g
                                      WHERE g.AdmissionID = a.ID AND g.FY = a.FY AND g.GroupID = IsSelected LIMIT 1)
                   WHEN 'ROLLNO' THEN CAST(a.RollNo AS CHAR)
                   WHEN 'STUDENT NAME' THEN CAST(a.StudentName AS CHAR)
                   WHEN 'FATHER NAME' THEN CAST(a.FatherName AS CHAR)
                   WHEN 'MOTHER NAME' THEN CAST(a.MotherName AS CHAR)
                   WHEN 'FATHER MOBILE' THEN CAST(a.FMobileNo AS CHAR)
                   WHEN 'MOTHER MOBILE' THEN CAST(a.MMobileNo AS CHAR)
                   WHEN 'SRNO' THEN CAST(a.SSrno AS CHAR)
                   WHEN 'EMAIL' THEN CAST(a.SEmailAddress AS CHAR)
                   WHEN 'AADHAR NO' THEN CAST(a.SAadharNo AS CHAR)
                   WHEN 'FAnnual Income' THEN CAST(a.FAnnualIncome AS CHAR)
                   WHEN 'MAnnual Income' THEN CAST(a.MAnnualIncome AS CHAR)
                   WHEN 'STREAM' THEN CAST(a.StreamID AS CHAR)
                   WHEN 'SECTION' THEN CAST(a.AdmitSectionID AS CHAR)
                   WHEN 'BLOOD GROUP' THEN CAST(a.BloodGroupID AS CHAR)
                   WHEN 'HOUSE' THEN CAST(a.HouseID AS CHAR)
                   WHEN 'CLUB' THEN CAST(a.ClubID AS CHAR)
                   WHEN 'RELIGION' THEN CAST(a.ReligionID AS CHAR)
                   WHEN 'CONCESSION' THEN CAST(a.ConcessionID AS CHAR)
                   WHEN 'MOTHER TOUNGE' THEN CAST(a.LanguageID AS CHAR)
                   WHEN 'FEE GROUP' THEN CAST(a.FeeGroupID AS CHAR)
                   WHEN 'CATEGORY' THEN CAST(a.CategoryID AS CHAR)
                   WHEN 'BANK NAME' THEN CAST(a.SBankID AS CHAR)
                   WHEN 'SEMESTER' THEN CAST(a.SemesterID AS CHAR)
                   WHEN 'ADMN CATEGORY' THEN CAST(a.AdmissionCategoryID AS CHAR)
                   WHEN 'PICK ROUTE' THEN CAST(a.PickRouteID AS CHAR)
                   WHEN 'DROP ROUTE' THEN CAST(a.DropRouteID AS CHAR)
                   WHEN 'MINORITY' THEN CAST(a.SMinority AS CHAR)
                     END AS Value,
                     CASE SelectItem
                   WHEN 'MOBILE APP' THEN IF(a.AppActive, 'Active', 'Deactive')
                   WHEN 'GROUP' THEN (SELECT GROUP_CONCAT(m.FullName ORDER BY m.FullName SEPARATOR ', ')
                                      FROM tblStudentGroup g JOIN mstMasters m ON m.ID = g.GroupID
                                      WHERE g.AdmissionID = a.ID AND g.FY = a.FY)
                   WHEN 'STREAM' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.StreamID)
                   WHEN 'SECTION' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.AdmitSectionID)
                   WHEN 'BLOOD GROUP' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.BloodGroupID)
                   WHEN 'HOUSE' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.HouseID)
                   WHEN 'CLUB' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.ClubID)
                   WHEN 'RELIGION' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.ReligionID)
                   WHEN 'CONCESSION' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.ConcessionID)
                   WHEN 'MOTHER TOUNGE' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.LanguageID)
                   WHEN 'FEE GROUP' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.FeeGroupID)
                   WHEN 'CATEGORY' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.CategoryID)
                   WHEN 'BANK NAME' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.SBankID)
                   WHEN 'SEMESTER' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.SemesterID)
                   WHEN 'ADMN CATEGORY' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.AdmissionCategoryID)
                   WHEN 'PICK ROUTE' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.PickRouteID)
                   WHEN 'DROP ROUTE' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.DropRouteID)
                   WHEN 'MINORITY' THEN (SELECT m.FullName FROM mstMasters m WHERE m.ID = a.SMinority)
                     END AS Display,
                     c.OrderID
              FROM tblAdmission a
              LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
              LEFT JOIN mstMasters ac ON ac.ID = a.AdmissionCategoryID
              WHERE a.FY = FY AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
                AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
                AND a.AdmitClassID = ClassID
                AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR a.AdmitSectionID = SectionID)) x
        ORDER BY CASE OrderBy WHEN 'AdmnNo' THEN x.AdmissionNo WHEN 'StudentName' THEN x.StudentName
                              WHEN 'Category' THEN x.Category ELSE NULL END,
                 x.RollNo, x.StudentName, x.ID;

    ELSEIF Identity = 'Update' THEN
        IF SelectItem = 'GROUP' THEN
            INSERT IGNORE INTO tblStudentGroup (FY, GroupID, AdmissionID, ClassID, SectionID)
            SELECT a.FY, UpdateItem, a.ID, a.AdmitClassID, a.AdmitSectionID
            FROM tblAdmission a
            WHERE a.ID = ID AND COALESCE(NULLIF(UpdateItem, ''), '0') <> '0';
        ELSE
            UPDATE tblAdmission a
            SET a.RollNo = IF(SelectItem = 'ROLLNO', NULLIF(TRIM(UpdateItem), ''), a.RollNo),
            a.StudentName = IF(SelectItem = 'STUDENT NAME', NULLIF(TRIM(UpdateItem), ''), a.StudentName),
            a.FatherName = IF(SelectItem = 'FATHER NAME', NULLIF(TRIM(UpdateItem), ''), a.FatherName),
            a.MotherName = IF(SelectItem = 'MOTHER NAME', NULLIF(TRIM(UpdateItem), ''), a.MotherName),
            a.FMobileNo = IF(SelectItem = 'FATHER MOBILE', NULLIF(TRIM(UpdateItem), ''), a.FMobileNo),
            a.MMobileNo = IF(SelectItem = 'MOTHER MOBILE', NULLIF(TRIM(UpdateItem), ''), a.MMobileNo),
            a.SSrno = IF(SelectItem = 'SRNO', NULLIF(TRIM(UpdateItem), ''), a.SSrno),
            a.SEmailAddress = IF(SelectItem = 'EMAIL', NULLIF(TRIM(UpdateItem), ''), a.SEmailAddress),
            a.SAadharNo = IF(SelectItem = 'AADHAR NO', NULLIF(TRIM(UpdateItem), ''), a.SAadharNo),
            a.FAnnualIncome = IF(SelectItem = 'FAnnual Income', NULLIF(TRIM(UpdateItem), ''), a.FAnnualIncome),
            a.MAnnualIncome = IF(SelectItem = 'MAnnual Income', NULLIF(TRIM(UpdateItem), ''), a.MAnnualIncome),
            a.DOB = IF(SelectItem = 'DOB', STR_TO_DATE(NULLIF(TRIM(UpdateItem), ''), '%d/%m/%Y'), a.DOB),
            a.Gender = IF(SelectItem = 'GENDER', UpdateItem, a.Gender),
            a.AppActive = IF(SelectItem = 'MOBILE APP', UpdateItem = '1', a.AppActive),
            a.RouteID = IF(SelectItem = 'PICK ROUTE', NULLIF(NULLIF(UpdateItem, ''), '0'), a.RouteID),
            a.StreamID = IF(SelectItem = 'STREAM', NULLIF(NULLIF(UpdateItem, ''), '0'), a.StreamID),
            a.AdmitSectionID = IF(SelectItem = 'SECTION', NULLIF(NULLIF(UpdateItem, ''), '0'), a.AdmitSectionID),
            a.BloodGroupID = IF(SelectItem = 'BLOOD GROUP', NULLIF(NULLIF(UpdateItem, ''), '0'), a.BloodGroupID),
            a.HouseID = IF(SelectItem = 'HOUSE', NULLIF(NULLIF(UpdateItem, ''), '0'), a.HouseID),
            a.ClubID = IF(SelectItem = 'CLUB', NULLIF(NULLIF(UpdateItem, ''), '0'), a.ClubID),
            a.ReligionID = IF(SelectItem = 'RELIGION', NULLIF(NULLIF(UpdateItem, ''), '0'), a.ReligionID),
            a.ConcessionID = IF(SelectItem = 'CONCESSION', NULLIF(NULLIF(UpdateItem, ''), '0'), a.ConcessionID),
            a.LanguageID = IF(SelectItem = 'MOTHER TOUNGE', NULLIF(NULLIF(UpdateItem, ''), '0'), a.LanguageID),
            a.FeeGroupID = IF(SelectItem = 'FEE GROUP', NULLIF(NULLIF(UpdateItem, ''), '0'), a.FeeGroupID),
            a.CategoryID = IF(SelectItem = 'CATEGORY', NULLIF(NULLIF(UpdateItem, ''), '0'), a.CategoryID),
            a.SBankID = IF(SelectItem = 'BANK NAME', NULLIF(NULLIF(UpdateItem, ''), '0'), a.SBankID),
            a.SemesterID = IF(SelectItem = 'SEMESTER', NULLIF(NULLIF(UpdateItem, ''), '0'), a.SemesterID),
            a.AdmissionCategoryID = IF(SelectItem = 'ADMN CATEGORY', NULLIF(NULLIF(UpdateItem, ''), '0'), a.AdmissionCategoryID),
            a.PickRouteID = IF(SelectItem = 'PICK ROUTE', NULLIF(NULLIF(UpdateItem, ''), '0'), a.PickRouteID),
            a.DropRouteID = IF(SelectItem = 'DROP ROUTE', NULLIF(NULLIF(UpdateItem, ''), '0'), a.DropRouteID),
            a.SMinority = IF(SelectItem = 'MINORITY', NULLIF(NULLIF(UpdateItem, ''), '0'), a.SMinority)
            WHERE a.ID = ID;
        END IF;
    END IF;
END //
DELIMITER ;
