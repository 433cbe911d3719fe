DROP PROCEDURE IF EXISTS USP_mstEmployee;
DELIMITER //
-- Staff:
--   BindPelderixEmp  staff who answer support complaints (Masters_Support response persons): ID, EmpFullName
--   BindddlEmp       every staff member for a drop-down: ID, EmpFullName
-- The staff record (Payroll_Employee; dates dd/MM/yyyy; the ID values are mstMasters IDs, '0' none):
--   CheckEmpCode     the next staff code: EmpCode (the highest numeric code + 1, NULL when there is none)
--   CheckEmpBMCode   the next attendance machine code: BMMachineCode (8 digits, NULL when there is none)
--   Insert           (the record's fields, FY, UserID) adds the employee unless the code, or the name with the
--                    mobile number, is taken; selects the new ID (0: nothing saved). A class teacher (IsCT 'Yes'
--                    with ClassID) is also made the class-section's teacher for the year (mstAssignClassTeacher).
--   Update           (ID and the same fields) changes the record, with the same rule (EmpPic kept when none is sent)
--   GridBind         (BranchID, search = part of code, name or mobile, DepartmentID / DesignationID ('0' or
--                    empty: all), Leaving '1' = those who have left, '0' the others, OrderBy 'Code' / 'Name',
--                    PageNumber) a page of 10: ID, EmpCode, EmpFullName, Department, Designation, EmpMobileNo1,
--                    DateJoining, BMMachineCode, count (all matching rows)
--   Search           (search, pageSize, PageNumber) the same columns over every branch
--   Countbind        the number of employees
--   GetData          (ID) four tables: the record (the page's fields), its grade (ID, FullName), its
--                    qualifications, its earlier jobs (as BindQualificationGrid / BindWorkExperiance)
--   Delete           (ID) removes the employee, with qualifications and earlier jobs, unless a pay structure,
--                    a punch, a deduction or a sign-in uses it
--   BindGrade        (EmpCode) the employee's grade: ID, FullName
--   BindQualificationGrid (EmpID) ID, QualID, Qualification, QualYear, QualFrom, Subject, Percentage
--   GetQuliData      (ID) the qualification: QualID, QualYear, QualFrom, Subject, Percentage
--   SaveQualification / UpdateQualification (EmpID, QualID, QualYear, QualFrom, Subject, Percentage[, ID]) saves
--                    it unless the employee has that qualification already; selects its ID (0: not saved)
--   DeleteQuliData   (ID) removes the qualification
--   BindWorkExperiance (EmpID) ID, Employer, JobDesc (the designation's name), FromDate, ToDate, StartSalary,
--                    LastSalary, ReasonForLeaving
--   GetWEData        (ID) the job: Employer, JobDesc (the designation's ID), FromDate, ToDate, StartSalary,
--                    LastSalary, ReasonForLeaving
--   SaveWorkExperiance / UpdateWorkExperiance (EmpID, the job's fields[, ID]) saves it; selects its ID
--   DeleteWorkExperiance (ID) removes the job
CREATE PROCEDURE USP_mstEmployee(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN FY VARCHAR(20),
    IN UserID VARCHAR(20),
    IN EmpCode VARCHAR(50),
    IN EmpFullName VARCHAR(200),
    IN FName VARCHAR(200),
    IN MName VARCHAR(200),
    IN SName VARCHAR(200),
    IN Disease VARCHAR(500),
    IN SpouseMobileNumber VARCHAR(20),
    IN EmeContactPerson VARCHAR(200),
    IN EmergencyContactNum VARCHAR(20),
    IN Gender VARCHAR(20),
    IN Relation VARCHAR(20),
    IN ProfessionOfSpouse VARCHAR(20),
    IN MaritalStatus VARCHAR(20),
    IN EmpEmail VARCHAR(200),
    IN EmpMobileNo1 VARCHAR(20),
    IN DepartmentID VARCHAR(20),
    IN DesignationID VARCHAR(20),
    IN Qualification VARCHAR(500),
    IN BranchID VARCHAR(20),
    IN GradeID VARCHAR(20),
    IN ShiftID VARCHAR(20),
    IN IsUnderFPS VARCHAR(10),
    IN Uan VARCHAR(50),
    IN DateBirth VARCHAR(20),
    IN DateMarriage VARCHAR(20),
    IN DateJoining VARCHAR(20),
    IN DateLeaving VARCHAR(20),
    IN ServiceType VARCHAR(20),
    IN Religion VARCHAR(20),
    IN Community VARCHAR(20),
    IN BloodGroup VARCHAR(20),
    IN PhysicalHandicap VARCHAR(10),
    IN CAddress VARCHAR(500),
    IN CStateID VARCHAR(20),
    IN CCityID VARCHAR(20),
    IN CCountryID VARCHAR(20),
    IN CPinCode VARCHAR(20),
    IN PAddress VARCHAR(500),
    IN PCityID VARCHAR(20),
    IN PStateID VARCHAR(20),
    IN PCountryID VARCHAR(20),
    IN PPinCode VARCHAR(20),
    IN PFNo VARCHAR(50),
    IN PANNo VARCHAR(50),
    IN ESINo VARCHAR(50),
    IN SalPayMode VARCHAR(20),
    IN IsCT VARCHAR(10),
    IN IsSubstitute VARCHAR(10),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN AadharNo VARCHAR(20),
    IN Bank VARCHAR(20),
    IN BankAccountNo VARCHAR(50),
    IN UserType VARCHAR(50),
    IN IsIncharge VARCHAR(10),
    IN LocationVerification VARCHAR(10),
    IN BMMachineCode VARCHAR(20),
    IN ResearchWork VARCHAR(1000),
    IN OldEmpCode VARCHAR(50),
    IN EmpPic VARCHAR(500),
    IN Leaving VARCHAR(5),
    IN search VARCHAR(200),
    IN OrderBy VARCHAR(20),
    IN PageNumber INT,
    IN pageSize INT,
    IN TableName VARCHAR(100),
    IN EmpID VARCHAR(20),
    IN QualID VARCHAR(20),
    IN QualYear VARCHAR(10),
    IN QualFrom VARCHAR(200),
    IN Percentage VARCHAR(20),
    IN Subject VARCHAR(500),
    IN Employer VARCHAR(200),
    IN FromDate VARCHAR(20),
    IN ToDate VARCHAR(20),
    IN LastSalary VARCHAR(20),
    IN StartSalary VARCHAR(20),
    IN JobDesc VARCHAR(20),
    IN ReasonForLeaving VARCHAR(500)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    DECLARE vID INT DEFAULT 0;

    IF Identity IN ('BindPelderixEmp', 'BindddlEmp') THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        ORDER BY e.EmpFullName;

    ELSEIF Identity = 'CheckEmpCode' THEN
        SELECT CAST(MAX(CAST(e.EmpCode AS UNSIGNED)) + 1 AS CHAR) AS EmpCode
        FROM mstEmployee e
        WHERE e.EmpCode REGEXP '^[0-9]+$';

    ELSEIF Identity = 'CheckEmpBMCode' THEN
        SELECT LPAD(MAX(CAST(e.BMMachineCode AS UNSIGNED)) + 1, 8, '0') AS BMMachineCode
        FROM mstEmployee e
        WHERE e.BMMachineCode REGEXP '^[0-9]+$';

    ELSEIF Identity IN ('Insert', 'Update') THEN
        IF Identity = 'Update' THEN
            SET vID = CAST(ID AS INT);
        END IF;
        IF NOT EXISTS (SELECT 1 FROM mstEmployee o
                       WHERE o.ID <> vID
                         AND (o.EmpCode = TRIM(EmpCode)
                              OR (o.EmpFullName = TRIM(EmpFullName) AND o.EmpMobileNo1 = TRIM(EmpMobileNo1))))
           AND (Identity = 'Insert' OR EXISTS (SELECT 1 FROM mstEmployee o WHERE o.ID = vID)) THEN
            IF Identity = 'Insert' THEN
                INSERT INTO mstEmployee (EmpCode, EmpFullName, BranchID)
                VALUES (TRIM(EmpCode), TRIM(EmpFullName), NULLIF(BranchID, ''));
                SET vID = LAST_INSERT_ID();
            END IF;
            IF IsCT = 'Yes' AND COALESCE(NULLIF(ClassID, ''), '0') <> '0' AND NULLIF(FY, '') IS NOT NULL THEN
                INSERT INTO mstAssignClassTeacher (FY, BranchID, EmpID, ClassID, SectionID, IsCT, IsIncharge)
                VALUES (FY, NULLIF(BranchID, ''), vID, ClassID, NULLIF(SectionID, ''), 'Yes', IsIncharge)
                ON DUPLICATE KEY UPDATE ClassID = VALUES(ClassID), SectionID = VALUES(SectionID), IsCT = 'Yes',
                                        IsIncharge = VALUES(IsIncharge), BranchID = VALUES(BranchID);
            END IF;
            UPDATE mstEmployee e
            SET e.EmpCode = TRIM(EmpCode), e.EmpFullName = TRIM(EmpFullName), e.FName = FName, e.MName = MName,
                e.SName = SName, e.Disease = Disease, e.SpouseMobileNumber = SpouseMobileNumber,
                e.EmeContactPerson = EmeContactPerson, e.EmergencyContactNum = EmergencyContactNum, e.Gender = Gender,
                e.Relation = NULLIF(Relation, ''), e.ProfessionOfSpouse = NULLIF(ProfessionOfSpouse, ''),
                e.MaritalStatus = NULLIF(MaritalStatus, ''), e.EmpEmail = EmpEmail, e.EmpMobileNo1 = TRIM(EmpMobileNo1),
                e.DepartmentID = NULLIF(DepartmentID, ''), e.DesignationID = NULLIF(DesignationID, ''),
                e.Qualification = Qualification, e.BranchID = NULLIF(BranchID, ''), e.GradeID = NULLIF(GradeID, ''),
                e.ShiftID = NULLIF(ShiftID, ''), e.IsUnderFPS = IsUnderFPS, e.Uan = Uan,
                e.DateBirth = STR_TO_DATE(NULLIF(DateBirth, ''), '%d/%m/%Y'),
                e.DateMarriage = STR_TO_DATE(NULLIF(DateMarriage, ''), '%d/%m/%Y'),
                e.DateJoining = STR_TO_DATE(NULLIF(DateJoining, ''), '%d/%m/%Y'),
                e.DateLeaving = STR_TO_DATE(NULLIF(DateLeaving, ''), '%d/%m/%Y'),
                e.ServiceTypeID = NULLIF(ServiceType, ''),
                e.ServiceType = (SELECT st.FullName FROM mstMasters st WHERE st.ID = ServiceType AND st.TableName = 'ServiceType'),
                e.Religion = NULLIF(Religion, ''), e.Community = NULLIF(Community, ''),
                e.BloodGroup = NULLIF(BloodGroup, ''), e.PhysicalHandicap = NULLIF(PhysicalHandicap, ''),
                e.CAddress = CAddress, e.CStateID = NULLIF(CStateID, ''), e.CCityID = NULLIF(CCityID, ''),
                e.CCountryID = NULLIF(CCountryID, ''), e.CPinCode = CPinCode, e.PAddress = PAddress,
                e.PCityID = NULLIF(PCityID, ''), e.PStateID = NULLIF(PStateID, ''), e.PCountryID = NULLIF(PCountryID, ''),
                e.PPinCode = PPinCode, e.PFNo = PFNo, e.PANNo = PANNo, e.ESINo = ESINo,
                e.SalPayMode = NULLIF(SalPayMode, ''), e.IsCT = IsCT, e.IsSubstitute = IsSubstitute,
                e.ClassID = NULLIF(ClassID, ''), e.SectionID = NULLIF(SectionID, ''), e.AadharNo = AadharNo,
                e.Bank = NULLIF(Bank, ''), e.BankAccountNo = BankAccountNo, e.UserType = UserType,
                e.IsIncharge = IsIncharge, e.LocationVerification = LocationVerification,
                e.BMMachineCode = BMMachineCode, e.ResearchWork = ResearchWork, e.OldEmpCode = OldEmpCode,
                e.EmpPic = COALESCE(NULLIF(EmpPic, ''), e.EmpPic),
                e.FY = COALESCE(e.FY, FY), e.UserID = COALESCE(e.UserID, NULLIF(UserID, ''))
            WHERE e.ID = vID;
            IF Identity = 'Insert' THEN
                SELECT vID AS ID;
            END IF;
        ELSEIF Identity = 'Insert' THEN
            SELECT 0 AS ID;
        END IF;

    ELSEIF Identity IN ('GridBind', 'Search') THEN
        SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * COALESCE(pageSize, 10);
        SELECT e.ID, e.EmpCode, e.EmpFullName, d.FullName AS Department, g.FullName AS Designation, e.EmpMobileNo1,
               DATE_FORMAT(e.DateJoining, '%d/%m/%Y') AS DateJoining, e.BMMachineCode,
               COUNT(*) OVER () AS `count`
        FROM mstEmployee e
        LEFT JOIN mstMasters d ON d.ID = e.DepartmentID
        LEFT JOIN mstMasters g ON g.ID = e.DesignationID
        WHERE (Identity = 'Search' OR COALESCE(NULLIF(BranchID, ''), '0') = '0' OR e.BranchID = BranchID)
          AND (NULLIF(search, '') IS NULL OR e.EmpCode LIKE CONCAT('%', search, '%')
               OR e.EmpFullName LIKE CONCAT('%', search, '%') OR e.EmpMobileNo1 LIKE CONCAT('%', search, '%'))
          AND (COALESCE(NULLIF(DepartmentID, ''), '0') = '0' OR e.DepartmentID = DepartmentID)
          AND (COALESCE(NULLIF(DesignationID, ''), '0') = '0' OR e.DesignationID = DesignationID)
          AND (Identity = 'Search' OR (Leaving = '1') = (e.DateLeaving IS NOT NULL))
        ORDER BY CASE WHEN OrderBy = 'Code' THEN LPAD(e.EmpCode, 50, '0') ELSE e.EmpFullName END, e.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Countbind' THEN
        SELECT COUNT(*) FROM mstEmployee e;

    ELSEIF Identity = 'GetData' THEN
        SELECT e.ID, e.BranchID, e.BMMachineCode, e.Qualification, e.EmpCode, e.MName, e.EmpFullName, e.FName, e.SName,
               e.Uan, COALESCE(e.Gender, 'Select') AS Gender, e.MaritalStatus, e.EmergencyContactNum, e.Disease,
               e.ResearchWork, COALESCE(e.ProfessionOfSpouse, 0) AS ProfessionOfSpouse,
               COALESCE(e.Relation, 0) AS Relation, e.EmeContactPerson, e.SpouseMobileNumber, e.EmpEmail,
               e.EmpMobileNo1, COALESCE(e.BloodGroup, 0) AS BloodGroup, COALESCE(e.DepartmentID, 0) AS DepartmentID,
               COALESCE(e.DesignationID, 0) AS DesignationID, COALESCE(e.ShiftID, 0) AS ShiftID,
               COALESCE(e.GradeID, 0) AS GradeID, e.CAddress, COALESCE(e.CCityID, 0) AS CCityID,
               COALESCE(e.CStateID, 0) AS CStateID, COALESCE(e.CCountryID, 0) AS CCountryID, e.CPinCode,
               e.OldEmpCode, DATE_FORMAT(e.DateBirth, '%d/%m/%Y') AS DateBirth,
               DATE_FORMAT(e.DateMarriage, '%d/%m/%Y') AS DateMarriage,
               DATE_FORMAT(e.DateJoining, '%d/%m/%Y') AS DateJoining,
               DATE_FORMAT(e.DateLeaving, '%d/%m/%Y') AS DateLeaving, e.PAddress, COALESCE(e.PCityID, 0) AS PCityID,
               COALESCE(e.PStateID, 0) AS PStateID, COALESCE(e.PCountryID, 0) AS PCountryID, e.PPinCode,
               COALESCE(e.ServiceTypeID, 0) AS ServiceType, COALESCE(e.Religion, 0) AS Religion,
               COALESCE(e.Community, 0) AS Community, COALESCE(e.IsSubstitute, 'No') AS IsSubstitute,
               COALESCE(e.UserType, 'User') AS UserType, COALESCE(e.IsIncharge, 'No') AS IsIncharge,
               COALESCE(e.LocationVerification, 'No') AS LocationVerification, e.AadharNo,
               COALESCE(e.SectionID, 0) AS sectionid, COALESCE(e.ClassID, 0) AS ClassID, e.IsCT, e.PhysicalHandicap,
               e.PFNo, e.PANNo, e.ESINo, COALESCE(e.SalPayMode, 0) AS SalPayMode, e.BankAccountNo,
               COALESCE(e.Bank, 0) AS Bank, COALESCE(e.IsUnderFPS, 'No') AS IsUnderFPS, e.EmpPic AS PhotoURl
        FROM mstEmployee e
        WHERE e.ID = ID;
        SELECT g.ID, g.FullName
        FROM mstEmployee e
        JOIN mstMasters g ON g.ID = e.GradeID
        WHERE e.ID = ID;
        SELECT q.ID, q.QualID, m.FullName AS Qualification, q.QualYear, q.QualFrom, q.Subject, q.Percentage
        FROM mstEmployeeQualification q
        LEFT JOIN mstMasters m ON m.ID = q.QualID
        WHERE q.EmpID = ID
        ORDER BY q.QualYear, q.ID;
        SELECT x.ID, x.Employer, m.FullName AS JobDesc, DATE_FORMAT(x.FromDate, '%d/%m/%Y') AS FromDate,
               DATE_FORMAT(x.ToDate, '%d/%m/%Y') AS ToDate, x.StartSalary, x.LastSalary, x.ReasonForLeaving
        FROM mstEmployeeExperience x
        LEFT JOIN mstMasters m ON m.ID = x.JobDesc
        WHERE x.EmpID = ID
        ORDER BY x.FromDate, x.ID;

    ELSEIF Identity = 'Delete' THEN
        IF NOT EXISTS (SELECT 1 FROM mstPayStructure s WHERE s.EmpID = ID)
           AND NOT EXISTS (SELECT 1 FROM tblAttStaffPunchDetails p WHERE p.EmpID = ID)
           AND NOT EXISTS (SELECT 1 FROM tblDeduction d WHERE d.EmpID = ID)
           AND NOT EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = ID) THEN
            DELETE q FROM mstEmployeeQualification q WHERE q.EmpID = ID;
            DELETE x FROM mstEmployeeExperience x WHERE x.EmpID = ID;
            DELETE c FROM mstAssignClassTeacher c WHERE c.EmpID = ID;
            DELETE e FROM mstEmployee e WHERE e.ID = ID;
        END IF;

    ELSEIF Identity = 'BindGrade' THEN
        SELECT g.ID, g.FullName
        FROM mstEmployee e
        JOIN mstMasters g ON g.ID = e.GradeID
        WHERE e.EmpCode = TRIM(EmpCode);

    ELSEIF Identity = 'BindQualificationGrid' THEN
        SELECT q.ID, q.QualID, m.FullName AS Qualification, q.QualYear, q.QualFrom, q.Subject, q.Percentage
        FROM mstEmployeeQualification q
        LEFT JOIN mstMasters m ON m.ID = q.QualID
        WHERE q.EmpID = EmpID
        ORDER BY q.QualYear, q.ID;

    ELSEIF Identity = 'GetQuliData' THEN
        SELECT q.ID, q.QualID, q.QualYear, q.QualFrom, q.Subject, q.Percentage
        FROM mstEmployeeQualification q
        WHERE q.ID = ID;

    ELSEIF Identity IN ('SaveQualification', 'UpdateQualification') THEN
        IF Identity = 'UpdateQualification' THEN
            SET vID = CAST(ID AS INT);
        END IF;
        IF COALESCE(NULLIF(QualID, ''), '0') <> '0'
           AND EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID)
           AND NOT EXISTS (SELECT 1 FROM mstEmployeeQualification o
                           WHERE o.EmpID = EmpID AND o.QualID = QualID AND o.ID <> vID) THEN
            IF Identity = 'SaveQualification' THEN
                INSERT INTO mstEmployeeQualification (EmpID, QualID, QualYear, QualFrom, Subject, Percentage)
                VALUES (EmpID, QualID, QualYear, QualFrom, Subject, Percentage);
                SET vID = LAST_INSERT_ID();
            ELSE
                UPDATE mstEmployeeQualification q
                SET q.QualID = QualID, q.QualYear = QualYear, q.QualFrom = QualFrom, q.Subject = Subject,
                    q.Percentage = Percentage
                WHERE q.ID = vID AND q.EmpID = EmpID;
                IF NOT EXISTS (SELECT 1 FROM mstEmployeeQualification q WHERE q.ID = vID AND q.EmpID = EmpID) THEN
                    SET vID = 0;
                END IF;
            END IF;
            SELECT vID AS ID;
        ELSE
            SELECT 0 AS ID;
        END IF;

    ELSEIF Identity = 'DeleteQuliData' THEN
        DELETE q FROM mstEmployeeQualification q WHERE q.ID = ID;

    ELSEIF Identity = 'BindWorkExperiance' THEN
        SELECT x.ID, x.Employer, m.FullName AS JobDesc, DATE_FORMAT(x.FromDate, '%d/%m/%Y') AS FromDate,
               DATE_FORMAT(x.ToDate, '%d/%m/%Y') AS ToDate, x.StartSalary, x.LastSalary, x.ReasonForLeaving
        FROM mstEmployeeExperience x
        LEFT JOIN mstMasters m ON m.ID = x.JobDesc
        WHERE x.EmpID = EmpID
        ORDER BY x.FromDate, x.ID;

    ELSEIF Identity = 'GetWEData' THEN
        SELECT x.ID, x.Employer, COALESCE(x.JobDesc, 0) AS JobDesc, DATE_FORMAT(x.FromDate, '%d/%m/%Y') AS FromDate,
               DATE_FORMAT(x.ToDate, '%d/%m/%Y') AS ToDate, x.StartSalary, x.LastSalary, x.ReasonForLeaving
        FROM mstEmployeeExperience x
        WHERE x.ID = ID;

    ELSEIF Identity IN ('SaveWorkExperiance', 'UpdateWorkExperiance') THEN
        IF Identity = 'UpdateWorkExperiance' THEN
            SET vID = CAST(ID AS INT);
        END IF;
        IF EXISTS (SELECT 1 FROM mstEmployee e WHERE e.ID = EmpID) THEN
            IF Identity = 'SaveWorkExperiance' THEN
                INSERT INTO mstEmployeeExperience (EmpID) VALUES (EmpID);
                SET vID = LAST_INSERT_ID();
            END IF;
            UPDATE mstEmployeeExperience x
            SET x.Employer = Employer, x.JobDesc = NULLIF(NULLIF(JobDesc, ''), '0'),
                x.FromDate = STR_TO_DATE(NULLIF(FromDate, ''), '%d/%m/%Y'),
                x.ToDate = STR_TO_DATE(NULLIF(ToDate, ''), '%d/%m/%Y'),
                x.StartSalary = CAST(NULLIF(StartSalary, '') AS DECIMAL(18,2)),
                x.LastSalary = CAST(NULLIF(LastSalary, '') AS DECIMAL(18,2)),
                x.ReasonForLeaving = ReasonForLeaving
            WHERE x.ID = vID AND x.EmpID = EmpID;
            SELECT COALESCE((SELECT x.ID FROM mstEmployeeExperience x WHERE x.ID = vID AND x.EmpID = EmpID), 0) AS ID;
        ELSE
            SELECT 0 AS ID;
        END IF;

    ELSEIF Identity = 'DeleteWorkExperiance' THEN
        DELETE x FROM mstEmployeeExperience x WHERE x.ID = ID;
    END IF;
END //
DELIMITER ;
