DROP PROCEDURE IF EXISTS USP_tblRegistrationOnline;
DELIMITER //
-- Registration for admission online (tblRegistration; the public pages Student/OnlineAdm.aspx and
-- Student/AdmissionEnq.aspx), chosen by Identity (parameters: every key the registration pages pass):
--   GetFY / Getfy          the year open for registration (the newest financial year): FY
--   BindBranch             the branches: ID, FullName
--   mstBindClassReg        (BranchID) the branch's classes (all when no branch): ID, Class
--   mstBindStream          (ClassType) the streams (mstMasters 'Stream'): ID, FullName
--   BindRegClass           (ClassType = a class's ID) the classes of that class's branch and class group: ID, Class
--   GetREGISTRATIONamount  (BranchID, fy = the year's ID or text) the registration fee of the branch for that year:
--                          RegistrationCharge (0 when none is set)
--   Insert                 (FY, BranchID, SFirstName, SLastName, StudentName, Gender, DOB dd/MM/yyyy, CategoryID, ClassID,
--                          AdmissionCategoryID, BloodGroupID, ContactNo, SEmailAddreses) registers the student under the
--                          branch's next registration number of the year and returns that number; -1 (nothing saved)
--                          when the same student (name, birth date, contact number) is already registered that year;
--                          the front desk's registration (Student/StudentReg.aspx) also gives ReligionID, SingleParent,
--                          Address, CityID, StateID, PinCode, SAadharNo, Fsalute, FatherName, FMobileNo, FEmailAddress,
--                          FAadharNo, FatherEmp / MotherEmp ('True' / 'False'), Msalute, MotherName, MMobileNo,
--                          MEmailAddress, MAadharNo and RegnCharge, which it keeps too
--                          (and the online registration with documents, Student/OnlineReg2.aspx: Distance, FOccupation,
--                          MOccupation, PAddress, PState, PCity, PPin, SPhotoUrl, FPhotoUrl, MPhotoUrl, GPhotoUrl, D1url ..
--                          D13url)
--                          (and the online registration with qualifications, OnlineReg.aspx: FDesignation,
--                          MDesignation, StreamID, ClasssID, AdmitSectionID, Transport, Area, Hostel, SMSALERT, the 10th /
--                          12th / diploma / graduation / other qualification fields (S10th..., S12th..., Dpl..., GR..., OT...),
--                          their marking schemes, AfterTenQualification, DiplomaResultStatus or TwelveResultStatus)
--   GridBind               (FY, BranchID, PageNumber, search = part of the name, the registration no. or a mobile) the
--                          year's registrations, ten a page: ID, RegnNo, RegDate (dd/MM/yyyy), StudentName, FatherName,
--                          Class, ContactNo, FMobileNo, count (all that match)
--   GetData                (ID) the registration's fields as Insert takes them (DOB dd/MM/yyyy, AdmitClassID the class,
--                          master IDs 0 when none, ISFatherEmployee / ISMotherEmployee), ID and RegnNo
--   Update                 (ID and the Insert values) saves them
--   Delete                 (ID)
CREATE PROCEDURE USP_tblRegistrationOnline(
    IN Identity VARCHAR(50),
    IN Address VARCHAR(500),
    IN AdmissionCategoryID VARCHAR(500),
    IN AdmitSectionID VARCHAR(500),
    IN AfterTenQualification VARCHAR(500),
    IN Area VARCHAR(500),
    IN BloodGroupID VARCHAR(500),
    IN BranchID VARCHAR(500),
    IN CategoryID VARCHAR(500),
    IN CityID VARCHAR(500),
    IN ClassID VARCHAR(500),
    IN ClasssID VARCHAR(500),
    IN ClassType VARCHAR(500),
    IN ContactNo VARCHAR(500),
    IN D10url VARCHAR(2000),
    IN D11url VARCHAR(2000),
    IN D12url VARCHAR(2000),
    IN D13url VARCHAR(2000),
    IN D1url VARCHAR(2000),
    IN D2url VARCHAR(2000),
    IN D3url VARCHAR(2000),
    IN D4url VARCHAR(2000),
    IN D5url VARCHAR(2000),
    IN D6url VARCHAR(2000),
    IN D7url VARCHAR(2000),
    IN D8url VARCHAR(2000),
    IN D9url VARCHAR(2000),
    IN Diploma VARCHAR(500),
    IN DiplomaResultStatus VARCHAR(500),
    IN Distance VARCHAR(500),
    IN DOB VARCHAR(500),
    IN Dplboard VARCHAR(500),
    IN DplCgpa VARCHAR(500),
    IN DplCountry VARCHAR(500),
    IN DplDegree VARCHAR(500),
    IN DplMarksOb VARCHAR(500),
    IN DplResultSta VARCHAR(500),
    IN DplRollN VARCHAR(500),
    IN DplTotalM VARCHAR(500),
    IN DplYop VARCHAR(500),
    IN DpMarkingScheme VARCHAR(500),
    IN FAadharNo VARCHAR(500),
    IN FatherEmp VARCHAR(500),
    IN FatherName VARCHAR(500),
    IN FDesignation VARCHAR(500),
    IN FEmailAddress VARCHAR(500),
    IN FMobileNo VARCHAR(500),
    IN FOccupation VARCHAR(500),
    IN FPhotoUrl VARCHAR(2000),
    IN Fsalute VARCHAR(500),
    IN FY VARCHAR(500),
    IN Gender VARCHAR(500),
    IN GPhotoUrl VARCHAR(2000),
    IN GrBoard VARCHAR(500),
    IN GrCGPA VARCHAR(500),
    IN GRCollege VARCHAR(500),
    IN GRCountry VARCHAR(500),
    IN GRDegree VARCHAR(500),
    IN GrMarkingScheme VARCHAR(500),
    IN GRMarksObt VARCHAR(500),
    IN GRRollN VARCHAR(500),
    IN GRTotalM VARCHAR(500),
    IN GRYearop VARCHAR(500),
    IN Hostel VARCHAR(500),
    IN ID VARCHAR(500),
    IN MAadharNo VARCHAR(500),
    IN MDesignation VARCHAR(500),
    IN MEmailAddress VARCHAR(500),
    IN MMobileNo VARCHAR(500),
    IN MOccupation VARCHAR(500),
    IN MotherEmp VARCHAR(500),
    IN MotherName VARCHAR(500),
    IN MPhotoUrl VARCHAR(2000),
    IN Msalute VARCHAR(500),
    IN OTBoard VARCHAR(500),
    IN OTCGPA VARCHAR(500),
    IN OTCountry VARCHAR(500),
    IN OTDegree VARCHAR(500),
    IN OTMarkingScheme VARCHAR(500),
    IN OTMarksObt VARCHAR(500),
    IN OTResultS VARCHAR(500),
    IN OTRollN VARCHAR(500),
    IN OTSchool VARCHAR(500),
    IN OTTotalMarks VARCHAR(500),
    IN OTYearOP VARCHAR(500),
    IN PAddress VARCHAR(500),
    IN PageNumber INT,
    IN PCity VARCHAR(500),
    IN PinCode VARCHAR(500),
    IN PPin VARCHAR(500),
    IN PState VARCHAR(500),
    IN RegnCharge VARCHAR(500),
    IN RegNo VARCHAR(500),
    IN ReligionID VARCHAR(500),
    IN ResultS VARCHAR(500),
    IN S10thBoard VARCHAR(500),
    IN S10thCountry VARCHAR(500),
    IN S10thDegree VARCHAR(500),
    IN S10thMarkingScheme VARCHAR(500),
    IN S10thMarksObtained VARCHAR(500),
    IN S10thPercentageCGPA VARCHAR(500),
    IN S10thResultStatus VARCHAR(500),
    IN S10thRollNo VARCHAR(500),
    IN S10thSchool VARCHAR(500),
    IN S10thTotalMarks VARCHAR(500),
    IN S10thYearOfPass VARCHAR(500),
    IN S12thBoard VARCHAR(500),
    IN S12thCGPA VARCHAR(500),
    IN S12thCountry VARCHAR(500),
    IN S12thDegree VARCHAR(500),
    IN S12thMarkingScheme VARCHAR(500),
    IN S12thMarksObtain VARCHAR(500),
    IN S12thResultSta VARCHAR(500),
    IN S12thRollNo VARCHAR(500),
    IN S12thSchool VARCHAR(500),
    IN S12thTotalMarks VARCHAR(500),
    IN S12thYearOfP VARCHAR(500),
    IN SAadharNo VARCHAR(500),
    IN search VARCHAR(500),
    IN SEmailAddreses VARCHAR(500),
    IN SFirstName VARCHAR(500),
    IN SingleParent VARCHAR(500),
    IN SLastName VARCHAR(500),
    IN SMSALERT VARCHAR(500),
    IN SPhotoUrl VARCHAR(2000),
    IN StateID VARCHAR(500),
    IN StreamID VARCHAR(500),
    IN StudentName VARCHAR(500),
    IN Transport VARCHAR(500),
    IN TwelveResultStatus VARCHAR(500)
)
BEGIN
    DECLARE vRegnNo INT DEFAULT 0;
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GetFY' THEN
        SELECT f.FY
        FROM mstFinancialYear f
        ORDER BY f.FY DESC
        LIMIT 1;

    ELSEIF Identity = 'BindBranch' THEN
        SELECT b.ID, b.FullName
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'mstBindClassReg' THEN
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'mstBindStream' THEN
        -- (ClassType = the class chosen) the streams (mstMasters 'Stream') a registration can take.
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'Stream'
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindRegClass' THEN
        -- (ClassType = the class chosen) the classes of its branch and class group, to apply for.
        SELECT c.ID, c.Class
        FROM mstClass c
        JOIN mstClass k ON k.ID = ClassType
        WHERE c.BranchID <=> k.BranchID AND c.ClassGroupID <=> k.ClassGroupID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'GetREGISTRATIONamount' THEN
        SELECT COALESCE((SELECT s.RegistrationCharge
                         FROM mstBranchFYSetting s
                         LEFT JOIN mstFinancialYear f ON f.FY = s.FY
                         WHERE s.BranchID = BranchID AND (s.FY = FY OR CAST(f.ID AS CHAR) = FY)
                         LIMIT 1), 0) AS RegistrationCharge;

    ELSEIF Identity = 'Insert' THEN
        IF EXISTS (SELECT 1 FROM tblRegistration r
                   WHERE r.FY = FY AND r.StudentName = StudentName
                     AND r.DOB <=> STR_TO_DATE(DOB, '%d/%m/%Y') AND r.ContactNo <=> ContactNo) THEN
            SELECT -1 AS RegnNo;
        ELSE
            SELECT COALESCE(MAX(CAST(r.RegnNo AS UNSIGNED)), 0) + 1 INTO vRegnNo
            FROM tblRegistration r
            WHERE r.FY = FY AND r.BranchID <=> NULLIF(BranchID, '');
            INSERT INTO tblRegistration (FY, BranchID, RegnNo, RegDate, StudentName, SFirstName, SLastName, Gender, DOB,
                                         CategoryID, ClassID, AdmissionCategoryID, BloodGroupID, ContactNo, SEmailAddreses,
                                         ReligionID, SingleParent, Address, CityID, StateID, PinCode, SAadharNo, Fsalute,
                                         FatherName, FMobileNo, FEmailAddress, FAadharNo, ISFatherEmployee, Msalute,
                                         MotherName, MMobileNo, MEmailAddress, MAadharNo, ISMotherEmployee, RegnCharge,
                                         Distance, FOccupation, MOccupation, PAddress, PState, PCity, PPin, SPhotoUrl,
                                         FPhotoUrl, MPhotoUrl, GPhotoUrl, D1url, D2url, D3url, D4url, D5url, D6url, D7url,
                                         D8url, D9url, D10url, D11url, D12url, D13url,
                                         FDesignation, MDesignation, StreamID, ClasssID, AdmitSectionID, Transport,
                                         Area, Hostel, SMSALERT, S10thSchool, S10thBoard, S10thRollNo, S10thDegree,
                                         S10thYearOfPass, S10thTotalMarks, S10thMarksObtained, S10thPercentageCGPA,
                                         S10thResultStatus, S10thCountry, S10thMarkingScheme, S12thSchool, S12thBoard,
                                         S12thRollNo, S12thDegree, S12thYearOfP, S12thTotalMarks, S12thMarksObtain,
                                         S12thCGPA, S12thResultSta, S12thCountry, S12thMarkingScheme, Diploma,
                                         Dplboard, DplRollN, DplDegree, DplYop, DplTotalM, DplMarksOb, DplCgpa,
                                         DplResultSta, DplCountry, DpMarkingScheme, GRCollege, GrBoard, GRRollN,
                                         GRDegree, GRYearop, GRTotalM, GRMarksObt, GrCGPA, ResultS, GRCountry,
                                         GrMarkingScheme, OTSchool, OTBoard, OTRollN, OTDegree, OTYearOP,
                                         OTTotalMarks, OTMarksObt, OTCGPA, OTResultS, OTCountry, OTMarkingScheme,
                                         AfterTenQualification, DiplomaResultStatus, TwelveResultStatus)
            VALUES (FY, NULLIF(BranchID, ''), vRegnNo, CURDATE(), StudentName, SFirstName, SLastName, Gender,
                    STR_TO_DATE(DOB, '%d/%m/%Y'), NULLIF(CategoryID, '0'), NULLIF(ClassID, '0'),
                    NULLIF(AdmissionCategoryID, '0'), NULLIF(BloodGroupID, '0'), ContactNo, SEmailAddreses,
                    NULLIF(ReligionID, '0'), SingleParent, Address, NULLIF(CityID, '0'), NULLIF(StateID, '0'), PinCode,
                    SAadharNo, NULLIF(Fsalute, '0'), FatherName, FMobileNo, FEmailAddress, FAadharNo,
                    IF(FatherEmp IS NULL, NULL, FatherEmp = 'True'), NULLIF(Msalute, '0'), MotherName, MMobileNo,
                    MEmailAddress, MAadharNo, IF(MotherEmp IS NULL, NULL, MotherEmp = 'True'), NULLIF(RegnCharge, ''),
                    Distance, NULLIF(FOccupation, '0'), NULLIF(MOccupation, '0'), PAddress, NULLIF(PState, '0'),
                    NULLIF(PCity, '0'), PPin, SPhotoUrl, FPhotoUrl, MPhotoUrl, GPhotoUrl, D1url, D2url, D3url, D4url,
                    D5url, D6url, D7url, D8url, D9url, D10url, D11url, D12url, D13url,
                    NULLIF(FDesignation, '0'), NULLIF(MDesignation, '0'), NULLIF(StreamID, '0'),
                    NULLIF(ClasssID, '0'), NULLIF(AdmitSectionID, '0'), Transport, NULLIF(Area, '0'), Hostel,
                    SMSALERT, S10thSchool, S10thBoard, S10thRollNo, S10thDegree, S10thYearOfPass, S10thTotalMarks,
                    S10thMarksObtained, S10thPercentageCGPA, S10thResultStatus, S10thCountry, S10thMarkingScheme,
                    S12thSchool, S12thBoard, S12thRollNo, S12thDegree, S12thYearOfP, S12thTotalMarks,
                    S12thMarksObtain, S12thCGPA, S12thResultSta, S12thCountry, S12thMarkingScheme, Diploma, Dplboard,
                    DplRollN, DplDegree, DplYop, DplTotalM, DplMarksOb, DplCgpa, DplResultSta, DplCountry,
                    DpMarkingScheme, GRCollege, GrBoard, GRRollN, GRDegree, GRYearop, GRTotalM, GRMarksObt, GrCGPA,
                    ResultS, GRCountry, GrMarkingScheme, OTSchool, OTBoard, OTRollN, OTDegree, OTYearOP, OTTotalMarks,
                    OTMarksObt, OTCGPA, OTResultS, OTCountry, OTMarkingScheme, AfterTenQualification,
                    DiplomaResultStatus, TwelveResultStatus);
            SELECT vRegnNo AS RegnNo;
        END IF;

    ELSEIF Identity = 'GridBind' THEN
        SELECT r.ID, r.RegnNo, DATE_FORMAT(r.RegDate, '%d/%m/%Y') AS RegDate, r.StudentName, r.FatherName, c.Class,
               r.ContactNo, r.FMobileNo, COUNT(*) OVER () AS count
        FROM tblRegistration r
        LEFT JOIN mstClass c ON c.ID = r.ClassID
        WHERE r.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR r.BranchID = BranchID)
          AND (NULLIF(search, '') IS NULL OR r.StudentName LIKE CONCAT('%', search, '%') OR r.RegnNo = search
               OR r.ContactNo = search OR r.FMobileNo = search OR r.MMobileNo = search)
        ORDER BY CAST(r.RegnNo AS UNSIGNED) DESC, r.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT r.ID, r.RegnNo, r.BranchID, r.SFirstName, r.SLastName, r.Gender, DATE_FORMAT(r.DOB, '%d/%m/%Y') AS DOB,
               COALESCE(r.CategoryID, 0) AS CategoryID, COALESCE(r.ReligionID, 0) AS ReligionID,
               COALESCE(r.ClassID, 0) AS AdmitClassID, COALESCE(r.AdmissionCategoryID, 0) AS AdmissionCategoryID,
               COALESCE(r.BloodGroupID, 0) AS BloodGroupID, COALESCE(r.SingleParent, 'No') AS SingleParent,
               r.ContactNo, r.SEmailAddreses, r.Address, COALESCE(r.CityID, 0) AS CityID, COALESCE(r.StateID, 0) AS StateID,
               r.PinCode, r.SAadharNo, COALESCE(r.Fsalute, 0) AS Fsalute, r.FatherName, r.FMobileNo, r.FEmailAddress,
               r.FAadharNo, r.RegnCharge, COALESCE(r.Msalute, 0) AS Msalute, r.MotherName, r.MMobileNo, r.MEmailAddress,
               r.MAadharNo, r.ISFatherEmployee, r.ISMotherEmployee
        FROM tblRegistration r
        WHERE r.ID = ID;

    ELSEIF Identity = 'Update' THEN
        UPDATE tblRegistration r
        SET r.BranchID = NULLIF(BranchID, ''), r.StudentName = StudentName, r.SFirstName = SFirstName,
            r.SLastName = SLastName, r.Gender = Gender, r.DOB = STR_TO_DATE(DOB, '%d/%m/%Y'),
            r.CategoryID = NULLIF(CategoryID, '0'), r.ReligionID = NULLIF(ReligionID, '0'), r.ClassID = NULLIF(ClassID, '0'),
            r.AdmissionCategoryID = NULLIF(AdmissionCategoryID, '0'), r.BloodGroupID = NULLIF(BloodGroupID, '0'),
            r.SingleParent = SingleParent, r.ContactNo = ContactNo, r.SEmailAddreses = SEmailAddreses,
            r.Address = Address, r.CityID = NULLIF(CityID, '0'), r.StateID = NULLIF(StateID, '0'), r.PinCode = PinCode,
            r.SAadharNo = SAadharNo, r.Fsalute = NULLIF(Fsalute, '0'), r.FatherName = FatherName,
            r.FMobileNo = FMobileNo, r.FEmailAddress = FEmailAddress, r.FAadharNo = FAadharNo,
            r.ISFatherEmployee = (FatherEmp = 'True'), r.Msalute = NULLIF(Msalute, '0'), r.MotherName = MotherName,
            r.MMobileNo = MMobileNo, r.MEmailAddress = MEmailAddress, r.MAadharNo = MAadharNo,
            r.ISMotherEmployee = (MotherEmp = 'True'), r.RegnCharge = NULLIF(RegnCharge, '')
        WHERE r.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE FROM tblRegistration WHERE tblRegistration.ID = ID;
    -- GetDataForAdmission (FY, RegNo) the year's registration of that number for the admission form
    -- (Student_Admission's fetch): SFirstName, SLastName, Address, FY, StreamID, BranchID, AdmitClassID, AdmitSectionID,
    -- Gender, DOB (dd/MM/yyyy), the parents, mobiles and e-mails, ReligionID, CategoryID, ContactNo, PinCode, SingleParent,
    -- CityID, StateID, PPin, BloodGroupID, AdmissioncategoryID, SMSALERT, SAadharNo, SEmailAddreses, FOccupation,
    -- FDesignation, MOccupation, MDesignation, Classgroupid (the class's group), TransportMode, TransportArea,
    -- ISFatherEmployee, ISMotherEmployee (IDs not given: 0)
    ELSEIF Identity = 'GetDataForAdmission' THEN
        SELECT r.SFirstName, r.SLastName, r.Address, r.FY, COALESCE(r.StreamID, 0) AS StreamID, r.BranchID,
               COALESCE(r.ClassID, r.ClasssID, 0) AS AdmitClassID, COALESCE(r.AdmitSectionID, 0) AS AdmitSectionID,
               r.Gender, DATE_FORMAT(r.DOB, '%d/%m/%Y') AS DOB, r.FatherName, r.MotherName, r.FMobileNo, r.MMobileNo,
               COALESCE(r.ReligionID, 0) AS ReligionID, COALESCE(r.CategoryID, 0) AS CategoryID, r.ContactNo, r.PinCode,
               COALESCE(r.SingleParent, 'No') AS SingleParent, COALESCE(r.CityID, 0) AS CityID, COALESCE(r.StateID, 0) AS StateID,
               r.PPin, COALESCE(r.BloodGroupID, 0) AS BloodGroupID, COALESCE(r.AdmissionCategoryID, 0) AS AdmissioncategoryID,
               r.FEmailAddress, r.SMSALERT, r.MEmailAddress, r.SAadharNo, r.SEmailAddreses,
               COALESCE(NULLIF(r.FOccupation, ''), 0) AS FOccupation, COALESCE(NULLIF(r.FDesignation, ''), 0) AS FDesignation,
               COALESCE(NULLIF(r.MOccupation, ''), 0) AS MOccupation, COALESCE(NULLIF(r.MDesignation, ''), 0) AS MDesignation,
               COALESCE(c.ClassGroupID, 0) AS Classgroupid, IF(COALESCE(r.Transport, '') IN ('', 'No', '0'), 'Own', 'School') AS TransportMode,
               COALESCE(NULLIF(r.Area, ''), 0) AS TransportArea, r.ISFatherEmployee, r.ISMotherEmployee
        FROM tblRegistration r
        LEFT JOIN mstClass c ON c.ID = COALESCE(r.ClassID, r.ClasssID)
        WHERE r.FY = FY AND r.RegnNo = TRIM(RegNo)
        ORDER BY r.ID DESC
        LIMIT 1;
    END IF;
END //
DELIMITER ;
