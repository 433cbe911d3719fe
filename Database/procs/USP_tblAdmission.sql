DROP PROCEDURE IF EXISTS USP_tblAdmission;
DELIMITER //
-- Admissions (tblAdmission), chosen by Identity:
--   UpdateFStu  (ID and the student's fields; Fees_FeeRefund / Fees_FeeCollection edit the student beside the fee):
--               updates the admission's number and date (dd/MM/yyyy), name, parents, class, section, roll no., stream,
--               mobiles, admission and concession category, fee group, birth date (dd/MM/yyyy), address, gender, and
--               its transport (TransportMode; for 'School'/'Private': TransportType, AreaID, PickRouteID as RouteID,
--               TransportMonthID, the month numbers comma separated)
--   GetData     (ID) the admission for the student's edit form (Fees_FeeCollection reads table 0 (dates dd/MM/yyyy, a
--               list's ID 0 when the admission has none) and table 3 (the months, Selected: those the transport is
--               used); the admission form all its tables): one branch for both, see 'GetData', 'GetDataAdmNo' below
-- The transport of the students and the revert page:
--   TransportGrid    (FY, BranchID, PageNumber[, OrderBy 'PickStop'/'DropStop'][, DropOut / Leaving = 1: those
--                    students, else the current ones][, AdmissionNo (also StudentName) = part of the no. or name]
--                    [, AdmitClassID, AdmitSectionID, PickRouteID, PickStandID]) the year's students who use the
--                    school's or a private transport, ten a page: ID, AdmissionNo, StudentName, Class, Section,
--                    TransportMode, TransportType, PickRoute, PickStop, PickTime, DropRoute, DropStop, DropTime, count
--   SaveTransport / UpdateTransport (FY, AdmissionNo, TransportMode, TransportType, AreaID, PAreaID, PickRouteID,
--                    PickStandID, DropRouteID, DropStandID, PrivateDriverID, TransportMonthID = month numbers comma
--                    separated) sets the transport of the year's student with that number ('0' = none; RouteID =
--                    the pick route, else the drop route)
--   DeleteTransport  (ID) takes the admission off the transport
--   GetDataTransport (ID) table 0: AdmissionNo, StudentName, Class, Section and the transport as USP_mstDriver
--                    AdmissionSearch gives it; table 1: the twelve months from April: ID, MonthName, Chk (1: used)
--   BeforeRevertCHKFeeMarksAtt (AdmissionID) what keeps an admission from being reverted: table 0 its fee receipts
--                    (not cancelled), table 1 its attendance months, table 2 its marks
CREATE PROCEDURE USP_tblAdmission(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN UserID VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN AdmissionDate VARCHAR(30),
    IN StudentName VARCHAR(200),
    IN SFirstName VARCHAR(100),
    IN SLastName VARCHAR(100),
    IN Fsalute VARCHAR(20),
    IN FatherName VARCHAR(200),
    IN Msalute VARCHAR(20),
    IN MotherName VARCHAR(200),
    IN AdmitClassID VARCHAR(20),
    IN AdmitSectionID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN RollNo VARCHAR(20),
    IN AdmitRollno VARCHAR(20),
    IN StreamID VARCHAR(20),
    IN FMobileNo VARCHAR(20),
    IN AdmissionCategoryID VARCHAR(20),
    IN DOB VARCHAR(30),
    IN DOBinWords VARCHAR(500),
    IN AgeYYMMDD VARCHAR(100),
    IN CategoryID VARCHAR(20),
    IN ReligionID VARCHAR(20),
    IN SAadharNo VARCHAR(50),
    IN ConcessionID VARCHAR(20),
    IN FeeGroupID VARCHAR(20),
    IN Address VARCHAR(500),
    IN PAddress VARCHAR(500),
    IN Gender VARCHAR(20),
    IN ContactNo VARCHAR(20),
    IN SMSALERT VARCHAR(20),
    IN TransportMode VARCHAR(50),
    IN TransportType VARCHAR(20),
    IN PickRouteID VARCHAR(20),
    IN PickStandID VARCHAR(20),
    IN DropRouteID VARCHAR(20),
    IN DropStandID VARCHAR(20),
    IN PrivateDriverID VARCHAR(20),
    IN AreaID VARCHAR(20),
    IN PAreaID VARCHAR(20),
    IN TransportMonthID VARCHAR(100),
    IN DocumentID VARCHAR(500),
    IN Disablityid VARCHAR(500),
    IN DOJ VARCHAR(30),
    IN MMobileNo VARCHAR(20),
    IN SMobileNo VARCHAR(20),
    IN SingleParent VARCHAR(20),
    IN SiblingAdmNo VARCHAR(50),
    IN FAadharNo VARCHAR(50),
    IN MAadharNo VARCHAR(50),
    IN UDISE VARCHAR(50),
    IN ApaarID VARCHAR(50),
    IN SSrno VARCHAR(50),
    IN FeeNo VARCHAR(50),
    IN RegNo VARCHAR(50),
    IN TransferCase VARCHAR(10),
    IN IsFSE VARCHAR(10),
    IN IsMSE VARCHAR(10),
    IN AppActive VARCHAR(10),
    IN OnlyChild VARCHAR(10),
    IN OnlyGirlChild VARCHAR(10),
    IN BPL VARCHAR(10),
    IN DAG VARCHAR(10),
    IN AdoptedChild VARCHAR(10),
    IN Cancel VARCHAR(10),
    IN DropOut VARCHAR(10),
    IN Leaving VARCHAR(10),
    IN Due VARCHAR(10),
    IN AdmissionType VARCHAR(20),
    IN PassFail VARCHAR(20),
    IN PinCode VARCHAR(20),
    IN PPinCode VARCHAR(20),
    IN Height VARCHAR(20),
    IN Weight VARCHAR(20),
    IN StudPreSchoolPercent VARCHAR(20),
    IN SMinority VARCHAR(20),
    IN CityID VARCHAR(20),
    IN StateID VARCHAR(20),
    IN PCityID VARCHAR(20),
    IN PStateID VARCHAR(20),
    IN HouseID VARCHAR(20),
    IN ClubID VARCHAR(20),
    IN AdmitSemesterID VARCHAR(20),
    IN LivingWithID VARCHAR(20),
    IN CommunityID VARCHAR(20),
    IN BloodGroupID VARCHAR(20),
    IN LanguageID VARCHAR(20),
    IN NationalityID VARCHAR(20),
    IN FQualificationID VARCHAR(20),
    IN MQualificationID VARCHAR(20),
    IN FOccupationID VARCHAR(20),
    IN MOccupationID VARCHAR(20),
    IN FDesignationID VARCHAR(20),
    IN MDesignationID VARCHAR(20),
    IN FYID VARCHAR(20),
    IN CasteID VARCHAR(20),
    IN SBankID VARCHAR(20),
    IN GroupID VARCHAR(20),
    IN HeaderID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN SPhoto LONGBLOB,
    IN FPhoto LONGBLOB,
    IN MPhoto LONGBLOB,
    IN GPhoto LONGBLOB,
    IN StudPreSchoolName VARCHAR(200),
    IN FEmailAddress VARCHAR(200),
    IN MEmailAddress VARCHAR(200),
    IN SEmailAddress VARCHAR(200),
    IN G1Name VARCHAR(200),
    IN G2Name VARCHAR(200),
    IN TOD VARCHAR(200),
    IN CertificateNo VARCHAR(200),
    IN StudPreSchoolClass VARCHAR(100),
    IN StudPreSchoolAddress VARCHAR(500),
    IN Attendance VARCHAR(50),
    IN StudPreSchoolTCdate VARCHAR(30),
    IN D1url VARCHAR(500),
    IN D2url VARCHAR(500),
    IN D3url VARCHAR(500),
    IN D4url VARCHAR(500),
    IN D5url VARCHAR(500),
    IN D6url VARCHAR(500),
    IN D7url VARCHAR(500),
    IN D8url VARCHAR(500),
    IN D9url VARCHAR(500),
    IN D10url VARCHAR(500),
    IN FOfficialAdd VARCHAR(500),
    IN MOfficialAdd VARCHAR(500),
    IN G1Address VARCHAR(500),
    IN G2Address VARCHAR(500),
    IN OtherDetailsIfany VARCHAR(500),
    IN SubjectsStudied VARCHAR(500),
    IN ExtraActivity VARCHAR(500),
    IN Remarks VARCHAR(500),
    IN DocUrl VARCHAR(500),
    IN FAnnualIncome VARCHAR(50),
    IN MAnnualIncome VARCHAR(50),
    IN SBAccNo VARCHAR(50),
    IN SBIFSCCode VARCHAR(50),
    IN AnnualIncome VARCHAR(50),
    IN G1MobNo VARCHAR(20),
    IN G2MobNo VARCHAR(20),
    IN OrderCount VARCHAR(20),
    IN PageName VARCHAR(20),
    IN LastFY VARCHAR(20),
    IN Type VARCHAR(20),
    IN MOI VARCHAR(100),
    IN CancelDate VARCHAR(30),
    IN DropOutDate VARCHAR(30),
    IN ValidTill VARCHAR(30),
    IN IssueDate VARCHAR(30),
    IN ReceivedDate VARCHAR(30),
    IN PageNumber INT,
    IN OrderBy VARCHAR(20),
    IN ProspectusNo VARCHAR(50),
    IN S10thSchool VARCHAR(300),
    IN S10thCountry VARCHAR(300),
    IN S10thBoard VARCHAR(200),
    IN S10thRollNo VARCHAR(50),
    IN S10thDegree VARCHAR(200),
    IN S10thYearOfPass VARCHAR(20),
    IN S10thMarkingScheme VARCHAR(50),
    IN S10thTotalMarks VARCHAR(20),
    IN S10thMarksObtained VARCHAR(20),
    IN S10thPercentageCGPA VARCHAR(20),
    IN S10thResultStatus VARCHAR(50),
    IN S12thSchool VARCHAR(300),
    IN S12thCountry VARCHAR(300),
    IN S12thBoard VARCHAR(200),
    IN S12thRollNo VARCHAR(50),
    IN S12thDegree VARCHAR(200),
    IN S12thYearOfP VARCHAR(20),
    IN S12thMarkingScheme VARCHAR(50),
    IN S12thTotalMarks VARCHAR(20),
    IN S12thMarksObtain VARCHAR(20),
    IN S12thCGPA VARCHAR(20),
    IN S12thResultSta VARCHAR(50),
    IN Diploma VARCHAR(300),
    IN DplCountry VARCHAR(300),
    IN Dplboard VARCHAR(200),
    IN DplRollN VARCHAR(50),
    IN DplDegree VARCHAR(200),
    IN DplYop VARCHAR(20),
    IN DpMarkingScheme VARCHAR(50),
    IN DplTotalM VARCHAR(20),
    IN DplMarksOb VARCHAR(20),
    IN DplCgpa VARCHAR(20),
    IN DplResultSta VARCHAR(50),
    IN GRCollege VARCHAR(300),
    IN GRCountry VARCHAR(300),
    IN GrBoard VARCHAR(200),
    IN GRRollN VARCHAR(50),
    IN GRDegree VARCHAR(200),
    IN GRYearop VARCHAR(20),
    IN GrMarkingScheme VARCHAR(50),
    IN GRTotalM VARCHAR(20),
    IN GRMarksObt VARCHAR(20),
    IN GrCGPA VARCHAR(20),
    IN ResultS VARCHAR(50),
    IN OTSchool VARCHAR(300),
    IN OTCountry VARCHAR(300),
    IN OTBoard VARCHAR(200),
    IN OTRollN VARCHAR(50),
    IN OTDegree VARCHAR(200),
    IN OTYearOP VARCHAR(20),
    IN OTMarkingScheme VARCHAR(50),
    IN OTTotalMarks VARCHAR(20),
    IN OTMarksObt VARCHAR(20),
    IN OTCGPA VARCHAR(20),
    IN OTResultS VARCHAR(50)
)
BEGIN
    DECLARE vSavedID INT DEFAULT 0;
    DECLARE vI INT;
    DECLARE vDoc VARCHAR(500);
    IF Identity = 'UpdateFStu' THEN
        UPDATE tblAdmission a
        SET a.BranchID = COALESCE(NULLIF(BranchID, ''), a.BranchID),
            a.AdmissionNo = COALESCE(NULLIF(AdmissionNo, ''), a.AdmissionNo),
            a.AdmissionDate = COALESCE(STR_TO_DATE(NULLIF(AdmissionDate, ''), '%d/%m/%Y'), a.AdmissionDate),
            a.StudentName = COALESCE(NULLIF(TRIM(StudentName), ''), a.StudentName),
            a.FatherName = FatherName, a.MotherName = MotherName,
            a.AdmitClassID = NULLIF(COALESCE(AdmitClassID, ClassID), '0'),
            a.AdmitSectionID = NULLIF(COALESCE(AdmitSectionID, SectionID), '0'),
            a.RollNo = NULLIF(COALESCE(RollNo, AdmitRollno), ''),
            a.StreamID = NULLIF(StreamID, '0'),
            a.FMobileNo = FMobileNo, a.SMSALERT = COALESCE(SMSALERT, ContactNo),
            a.AdmissionCategoryID = NULLIF(AdmissionCategoryID, '0'),
            a.ConcessionID = NULLIF(ConcessionID, '0'),
            a.FeeGroupID = NULLIF(FeeGroupID, '0'),
            a.DOB = STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y'),
            a.PAddress = COALESCE(PAddress, Address),
            a.Gender = COALESCE(Gender, a.Gender),
            a.Transportmode = TransportMode,
            a.TransportType = IF(TransportMode IN ('School', 'Private'), TransportType, NULL),
            a.AreaID = IF(TransportMode IN ('School', 'Private'), NULLIF(AreaID, '0'), NULL),
            a.RouteID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickRouteID, ''), '0'), NULL),
            a.TransportMonthID = IF(TransportMode IN ('School', 'Private'), TRIM(TRAILING ',' FROM TransportMonthID), NULL)
        WHERE a.ID = ID;
    -- The admission pages (Student_Admission, Student_GroupAllocation, Student_StudentPermosition, Student_CopyDefaulterAmount);
    -- dates are the text dd/MM/yyyy, an ID of '0' or '' means none:
    --   GridBind   (BranchID, FY ('' = every year), PageNumber[, AdmissionNo = an admission no., a name or a
    --              registration no. (StudentName, ProspectusNo); FatherName / MotherName; FMobileNo / MMobileNo;
    --              AdmitClassID; AdmitSectionID; Cancel / DropOut / Leaving = 1: those students only, else the current
    --              ones (every one for every year)]) ten admissions a page, newest first: ID, AdmissionNo, StudentName,
    --              FatherName, MotherName, Class, Section, RollNo, FMobileNo, MMobileNo, AdmissionDate, FY, BranchType
    --              (lower case), count (all matching)
    --   CheckAdmissionNo (BranchID, FY) the branch's next admission no.: AdmissionNo (the largest number + 1, else the
    --              year's AdmissionStartNo, else NULL)
    --   CheckRollNo (BranchID, FY, AdmitClassID, AdmitSectionID) the class-section's next roll no.: RollNo (NULL: none yet)
    --   AgeValidation (BranchID, DOB) 11 when the birth date is a date before the branch's age-on date
    --              (mstBranchFYSetting.AgeOnDate, the latest year's, else today), else 0
    --   SaveAndGetAge (ID, BranchID, FY, DOB) age (the birth date in words) and DOBW (the age on the year's age-on date,
    --              else today: 'Y Years M Months D Days'), both kept on the admission (DOBinWords, AgeYYMMDD)
    --   Insert     (the form's fields; DocumentID, Disablityid comma lists; D1url..D10url the documents' FTP paths;
    --              SPhoto..GPhoto a photo's FTP path or its bytes; the earlier education S10th*, S12th*, Dpl*, GR*, OT*)
    --              a new admission of the year; returns its ID, 0 when the admission no. is taken in the branch
    --   Update     (ID and the same fields) unless the new admission no. is another student's of the branch
    --              (its documents and education are then left as they were too)
    ELSEIF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, a.MotherName, c.Class, s.FullName AS Section, a.RollNo,
                   a.FMobileNo, a.MMobileNo, DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate, a.FY,
                   LOWER(b.BranchType) AS BranchType, COUNT(*) OVER () AS count
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN mstBranch b ON b.ID = a.BranchID
            WHERE (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
              AND (NULLIF(FY, '') IS NULL OR a.FY = FY)
              AND (NULLIF(AdmissionNo, '') IS NULL OR a.AdmissionNo = TRIM(AdmissionNo)
                   OR a.StudentName LIKE CONCAT('%', TRIM(StudentName), '%') OR a.RegNo = TRIM(ProspectusNo))
              AND (NULLIF(FatherName, '') IS NULL OR a.FatherName LIKE CONCAT('%', TRIM(FatherName), '%')
                   OR a.MotherName LIKE CONCAT('%', TRIM(MotherName), '%'))
              AND (NULLIF(FMobileNo, '') IS NULL OR a.FMobileNo = TRIM(FMobileNo) OR a.MMobileNo = TRIM(MMobileNo))
              AND (COALESCE(NULLIF(AdmitClassID, ''), '0') = '0' OR a.AdmitClassID = AdmitClassID)
              AND (COALESCE(NULLIF(AdmitSectionID, ''), '0') = '0' OR a.AdmitSectionID = AdmitSectionID)
              AND CASE WHEN Cancel = '1' THEN a.Cancel
                       WHEN DropOut = '1' THEN a.DropOut
                       WHEN Leaving = '1' THEN a.Leaving
                       WHEN NULLIF(FY, '') IS NULL THEN TRUE
                       ELSE NOT a.Cancel AND NOT a.DropOut AND NOT a.Leaving END
            ORDER BY a.ID DESC
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'CheckAdmissionNo' THEN
        SELECT COALESCE((SELECT CAST(MAX(CAST(x.AdmissionNo AS UNSIGNED)) + 1 AS CHAR)
                         FROM tblAdmission x
                         WHERE x.BranchID = BranchID AND x.AdmissionNo REGEXP '^[0-9]+$'),
                        (SELECT NULLIF(fs.AdmissionStartNo, '') FROM mstBranchFYSetting fs
                         WHERE fs.BranchID = BranchID AND fs.FY = FY LIMIT 1)) AS AdmissionNo;

    ELSEIF Identity = 'CheckRollNo' THEN
        SELECT (SELECT MAX(x.RollNo) + 1 FROM tblAdmission x
                WHERE x.BranchID = BranchID AND x.FY = FY AND x.AdmitClassID = AdmitClassID
                  AND x.AdmitSectionID = AdmitSectionID AND x.Cancel = FALSE) AS RollNo;

    ELSEIF Identity = 'AgeValidation' THEN
        SELECT IF(STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y') IS NOT NULL
                  AND STR_TO_DATE(DOB, '%d/%m/%Y') < COALESCE((SELECT fs.AgeOnDate FROM mstBranchFYSetting fs
                                                               WHERE fs.BranchID = BranchID AND fs.AgeOnDate IS NOT NULL
                                                               ORDER BY fs.FY DESC LIMIT 1), CURDATE()),
                  11, 0) AS Valid;

    ELSEIF Identity = 'SaveAndGetAge' THEN
        BEGIN
            DECLARE vDOB DATE DEFAULT STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y');
            DECLARE vOn DATE DEFAULT COALESCE((SELECT fs.AgeOnDate FROM mstBranchFYSetting fs
                                               WHERE fs.BranchID = BranchID AND fs.FY = FY LIMIT 1), CURDATE());
            DECLARE vMonths INT DEFAULT TIMESTAMPDIFF(MONTH, vDOB, vOn);
            DECLARE vAge VARCHAR(100) DEFAULT CONCAT(vMonths DIV 12, ' Years ', vMonths MOD 12, ' Months ',
                                                     DATEDIFF(vOn, vDOB + INTERVAL vMonths MONTH), ' Days');
            UPDATE tblAdmission a SET a.DOBinWords = udf_DateInWords(vDOB), a.AgeYYMMDD = vAge
            WHERE a.ID = ID AND vDOB IS NOT NULL;
            SELECT udf_DateInWords(vDOB) AS age, vAge AS DOBW FROM DUAL WHERE vDOB IS NOT NULL;
        END;

    ELSEIF Identity = 'Insert' THEN
        BEGIN
            DECLARE vID INT DEFAULT 0;
            IF NULLIF(TRIM(AdmissionNo), '') IS NOT NULL
               AND NOT EXISTS (SELECT 1 FROM tblAdmission x WHERE x.AdmissionNo = TRIM(AdmissionNo) AND x.BranchID = BranchID) THEN
                INSERT INTO tblAdmission (FY, BranchID, FYID, RegNo, AdmissionNo, AdmissionDate, DOJ, StudentName,
                    SFirstName, SLastName, Fsalute, FatherName, Msalute, MotherName, AdmitClassID, AdmitSectionID, RollNo,
                    StreamID, HouseID, ClubID, ConcessionID, FeeGroupID, SemesterID, FeeNo, FMobileNo, MMobileNo,
                    SMobileNo, SingleParent, SiblingAdmNo, AdmissionCategoryID, SAadharNo, FAadharNo, MAadharNo, UDISE,
                    ApaarID, SSrno, TransferCase, DOB, DOBinWords, AgeYYMMDD, AdmissionType, PassFail, Address, CityID,
                    StateID, PinCode, PPinCode, PCityID, PStateID, PAddress, Gender, LivingWithID, ContactNo, SMSALERT,
                    CommunityID, ReligionID, BloodGroupID, SMinority, LanguageID, NationalityID, CategoryID,
                    StudPreSchoolName, StudPreSchoolClass, StudPreSchoolAddress, Attendance, StudPreSchoolPercent,
                    StudPreSchoolTCdate, Transportmode, TransportType, PickRouteID, RouteID, PickStandID, DropRouteID,
                    DropStandID, PrivateDriverID, AreaID, PAreaID, TransportMonthID, FQualificationID, MQualificationID,
                    FOccupationID, MOccupationID, FDesignationID, MDesignationID, FEmailAddress, MEmailAddress,
                    SEmailAddress, FOfficialAdd, MOfficialAdd, FAnnualIncome, MAnnualIncome, IsFSE, IsMSE, G1Name,
                    G1MobNo, G1Address, G2Name, G2MobNo, G2Address, CasteID, OnlyChild, OnlyGirlChild, OtherDetailsIfany,
                    BPL, DAG, SBankID, SBAccNo, SBIFSCCode, MOI, TOD, SubjectsStudied, ExtraActivity, AdoptedChild,
                    Height, Weight, AppActive, DocumentID, Disablityid, UserID, SPhotoURl, SPhoto, FPhotoURl, FPhoto,
                    MPhotoURl, MPhoto, GPhotoURl, GPhoto)             VALUES (FY, NULLIF(BranchID, ''), NULLIF(FYID, ''),
                    NULLIF(RegNo, ''), TRIM(AdmissionNo), STR_TO_DATE(NULLIF(AdmissionDate, ''), '%d/%m/%Y'),
                    STR_TO_DATE(NULLIF(DOJ, ''), '%d/%m/%Y'), TRIM(StudentName), SFirstName, SLastName, NULLIF(Fsalute,
                    ''), FatherName, NULLIF(Msalute, ''), MotherName, NULLIF(AdmitClassID, ''), NULLIF(AdmitSectionID,
                    ''), NULLIF(RollNo, ''), NULLIF(StreamID, ''), NULLIF(HouseID, ''), NULLIF(ClubID, ''),
                    NULLIF(ConcessionID, ''), NULLIF(FeeGroupID, ''), NULLIF(AdmitSemesterID, ''), FeeNo, FMobileNo,
                    MMobileNo, SMobileNo, SingleParent, SiblingAdmNo, NULLIF(AdmissionCategoryID, ''), SAadharNo,
                    FAadharNo, MAadharNo, UDISE, ApaarID, SSrno, COALESCE(TransferCase, '0') IN ('1', 'True'),
                    STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y'), DOBinWords, AgeYYMMDD, AdmissionType, PassFail, Address,
                    NULLIF(CityID, ''), NULLIF(StateID, ''), PinCode, PPinCode, NULLIF(PCityID, ''), NULLIF(PStateID, ''),
                    PAddress, Gender, NULLIF(LivingWithID, ''), ContactNo, SMSALERT, NULLIF(CommunityID, ''),
                    NULLIF(ReligionID, ''), NULLIF(BloodGroupID, ''), SMinority, NULLIF(LanguageID, ''),
                    NULLIF(NationalityID, ''), NULLIF(CategoryID, ''), StudPreSchoolName, StudPreSchoolClass,
                    StudPreSchoolAddress, Attendance, StudPreSchoolPercent, STR_TO_DATE(NULLIF(StudPreSchoolTCdate, ''),
                    '%d/%m/%Y'), TransportMode, IF(TransportMode IN ('School', 'Private'), TransportType, NULL),
                    IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickRouteID, ''), '0'), NULL),
                    IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickRouteID, ''), '0'), NULL),
                    IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickStandID, ''), '0'), NULL),
                    IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(DropRouteID, ''), '0'), NULL),
                    IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(DropStandID, ''), '0'), NULL),
                    IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PrivateDriverID, ''), '0'), NULL),
                    NULLIF(NULLIF(AreaID, ''), '0'), NULLIF(NULLIF(PAreaID, ''), '0'), IF(TransportMode IN ('School',
                    'Private'), TRIM(TRAILING ',' FROM TransportMonthID), NULL), NULLIF(FQualificationID, ''),
                    NULLIF(MQualificationID, ''), NULLIF(FOccupationID, ''), NULLIF(MOccupationID, ''),
                    NULLIF(FDesignationID, ''), NULLIF(MDesignationID, ''), FEmailAddress, MEmailAddress, SEmailAddress,
                    FOfficialAdd, MOfficialAdd, FAnnualIncome, MAnnualIncome, COALESCE(IsFSE, '0') IN ('1', 'True'),
                    COALESCE(IsMSE, '0') IN ('1', 'True'), G1Name, G1MobNo, G1Address, G2Name, G2MobNo, G2Address,
                    NULLIF(CasteID, ''), OnlyChild, OnlyGirlChild, OtherDetailsIfany, BPL, DAG, SBankID, SBAccNo,
                    SBIFSCCode, MOI, TOD, SubjectsStudied, ExtraActivity, AdoptedChild, Height, Weight,
                    COALESCE(AppActive, '0') IN ('1', 'True'), DocumentID, Disablityid, NULLIF(UserID, ''),
                    IF(LENGTH(SPhoto) <= 500, CONVERT(SPhoto USING utf8mb4), NULL), IF(LENGTH(SPhoto) > 500, SPhoto,
                    NULL), IF(LENGTH(FPhoto) <= 500, CONVERT(FPhoto USING utf8mb4), NULL), IF(LENGTH(FPhoto) > 500,
                    FPhoto, NULL), IF(LENGTH(MPhoto) <= 500, CONVERT(MPhoto USING utf8mb4), NULL), IF(LENGTH(MPhoto) >
                    500, MPhoto, NULL), IF(LENGTH(GPhoto) <= 500, CONVERT(GPhoto USING utf8mb4), NULL), IF(LENGTH(GPhoto)
                    > 500, GPhoto, NULL));
                SET vID = LAST_INSERT_ID();
                SET vSavedID = vID;
            END IF;
            SELECT vID AS ID;
        END;

    ELSEIF Identity = 'Update' THEN
        BEGIN
            DECLARE vOldNo VARCHAR(50);
            DECLARE vBranch INT;
            DECLARE vRefused BOOLEAN;
            SET vOldNo = (SELECT x.AdmissionNo FROM tblAdmission x WHERE x.ID = ID),
                vBranch = (SELECT x.BranchID FROM tblAdmission x WHERE x.ID = ID);
            SET vRefused = (SELECT EXISTS (SELECT 1 FROM tblAdmission o
                                           WHERE o.AdmissionNo = TRIM(AdmissionNo) AND o.BranchID <=> vBranch AND o.AdmissionNo <> vOldNo));
            UPDATE tblAdmission a
            SET a.BranchID = COALESCE(NULLIF(BranchID, ''), a.BranchID),
                a.AdmissionNo = TRIM(AdmissionNo),
                a.AdmissionDate = STR_TO_DATE(NULLIF(AdmissionDate, ''), '%d/%m/%Y'),
                a.DOJ = STR_TO_DATE(NULLIF(DOJ, ''), '%d/%m/%Y'),
                a.StudentName = TRIM(StudentName),
                a.SFirstName = SFirstName,
                a.SLastName = SLastName,
                a.Fsalute = NULLIF(Fsalute, ''),
                a.FatherName = FatherName,
                a.Msalute = NULLIF(Msalute, ''),
                a.MotherName = MotherName,
                a.AdmitClassID = NULLIF(AdmitClassID, ''),
                a.AdmitSectionID = NULLIF(AdmitSectionID, ''),
                a.RollNo = NULLIF(RollNo, ''),
                a.StreamID = NULLIF(StreamID, ''),
                a.HouseID = NULLIF(HouseID, ''),
                a.ClubID = NULLIF(ClubID, ''),
                a.ConcessionID = NULLIF(ConcessionID, ''),
                a.FeeGroupID = NULLIF(FeeGroupID, ''),
                a.SemesterID = NULLIF(AdmitSemesterID, ''),
                a.FeeNo = FeeNo,
                a.FMobileNo = FMobileNo,
                a.MMobileNo = MMobileNo,
                a.SMobileNo = SMobileNo,
                a.SingleParent = SingleParent,
                a.SiblingAdmNo = SiblingAdmNo,
                a.AdmissionCategoryID = NULLIF(AdmissionCategoryID, ''),
                a.SAadharNo = SAadharNo,
                a.FAadharNo = FAadharNo,
                a.MAadharNo = MAadharNo,
                a.UDISE = UDISE,
                a.ApaarID = ApaarID,
                a.SSrno = SSrno,
                a.TransferCase = COALESCE(TransferCase, '0') IN ('1', 'True'),
                a.DOB = STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y'),
                a.DOBinWords = DOBinWords,
                a.AgeYYMMDD = AgeYYMMDD,
                a.AdmissionType = AdmissionType,
                a.PassFail = PassFail,
                a.Address = Address,
                a.CityID = NULLIF(CityID, ''),
                a.StateID = NULLIF(StateID, ''),
                a.PinCode = PinCode,
                a.PPinCode = PPinCode,
                a.PCityID = NULLIF(PCityID, ''),
                a.PStateID = NULLIF(PStateID, ''),
                a.PAddress = PAddress,
                a.Gender = Gender,
                a.LivingWithID = NULLIF(LivingWithID, ''),
                a.ContactNo = ContactNo,
                a.SMSALERT = SMSALERT,
                a.CommunityID = NULLIF(CommunityID, ''),
                a.ReligionID = NULLIF(ReligionID, ''),
                a.BloodGroupID = NULLIF(BloodGroupID, ''),
                a.SMinority = SMinority,
                a.LanguageID = NULLIF(LanguageID, ''),
                a.NationalityID = NULLIF(NationalityID, ''),
                a.CategoryID = NULLIF(CategoryID, ''),
                a.StudPreSchoolName = StudPreSchoolName,
                a.StudPreSchoolClass = StudPreSchoolClass,
                a.StudPreSchoolAddress = StudPreSchoolAddress,
                a.Attendance = Attendance,
                a.StudPreSchoolPercent = StudPreSchoolPercent,
                a.StudPreSchoolTCdate = STR_TO_DATE(NULLIF(StudPreSchoolTCdate, ''), '%d/%m/%Y'),
                a.Transportmode = TransportMode,
                a.TransportType = IF(TransportMode IN ('School', 'Private'), TransportType, NULL),
                a.PickRouteID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickRouteID, ''), '0'), NULL),
                a.RouteID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickRouteID, ''), '0'), NULL),
                a.PickStandID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickStandID, ''), '0'), NULL),
                a.DropRouteID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(DropRouteID, ''), '0'), NULL),
                a.DropStandID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(DropStandID, ''), '0'), NULL),
                a.PrivateDriverID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PrivateDriverID, ''), '0'), NULL),
                a.AreaID = NULLIF(NULLIF(AreaID, ''), '0'),
                a.PAreaID = NULLIF(NULLIF(PAreaID, ''), '0'),
                a.TransportMonthID = IF(TransportMode IN ('School', 'Private'), TRIM(TRAILING ',' FROM TransportMonthID), NULL),
                a.FQualificationID = NULLIF(FQualificationID, ''),
                a.MQualificationID = NULLIF(MQualificationID, ''),
                a.FOccupationID = NULLIF(FOccupationID, ''),
                a.MOccupationID = NULLIF(MOccupationID, ''),
                a.FDesignationID = NULLIF(FDesignationID, ''),
                a.MDesignationID = NULLIF(MDesignationID, ''),
                a.FEmailAddress = FEmailAddress,
                a.MEmailAddress = MEmailAddress,
                a.SEmailAddress = SEmailAddress,
                a.FOfficialAdd = FOfficialAdd,
                a.MOfficialAdd = MOfficialAdd,
                a.FAnnualIncome = FAnnualIncome,
                a.MAnnualIncome = MAnnualIncome,
                a.IsFSE = COALESCE(IsFSE, '0') IN ('1', 'True'),
                a.IsMSE = COALESCE(IsMSE, '0') IN ('1', 'True'),
                a.G1Name = G1Name,
                a.G1MobNo = G1MobNo,
                a.G1Address = G1Address,
                a.G2Name = G2Name,
                a.G2MobNo = G2MobNo,
                a.G2Address = G2Address,
                a.CasteID = NULLIF(CasteID, ''),
                a.OnlyChild = OnlyChild,
                a.OnlyGirlChild = OnlyGirlChild,
                a.OtherDetailsIfany = OtherDetailsIfany,
                a.BPL = BPL,
                a.DAG = DAG,
                a.SBankID = SBankID,
                a.SBAccNo = SBAccNo,
                a.SBIFSCCode = SBIFSCCode,
                a.MOI = MOI,
                a.TOD = TOD,
                a.SubjectsStudied = SubjectsStudied,
                a.ExtraActivity = ExtraActivity,
                a.AdoptedChild = AdoptedChild,
                a.Height = Height,
                a.Weight = Weight,
                a.AppActive = COALESCE(AppActive, '0') IN ('1', 'True'),
                a.DocumentID = DocumentID,
                a.Disablityid = Disablityid,
                a.UserID = NULLIF(UserID, ''),
                a.SPhotoURl = COALESCE(IF(LENGTH(SPhoto) <= 500, CONVERT(SPhoto USING utf8mb4), NULL), a.SPhotoURl),
                a.SPhoto = COALESCE(IF(LENGTH(SPhoto) > 500, SPhoto, NULL), a.SPhoto),
                a.FPhotoURl = COALESCE(IF(LENGTH(FPhoto) <= 500, CONVERT(FPhoto USING utf8mb4), NULL), a.FPhotoURl),
                a.FPhoto = COALESCE(IF(LENGTH(FPhoto) > 500, FPhoto, NULL), a.FPhoto),
                a.MPhotoURl = COALESCE(IF(LENGTH(MPhoto) <= 500, CONVERT(MPhoto USING utf8mb4), NULL), a.MPhotoURl),
                a.MPhoto = COALESCE(IF(LENGTH(MPhoto) > 500, MPhoto, NULL), a.MPhoto),
                a.GPhotoURl = COALESCE(IF(LENGTH(GPhoto) <= 500, CONVERT(GPhoto USING utf8mb4), NULL), a.GPhotoURl),
                a.GPhoto = COALESCE(IF(LENGTH(GPhoto) > 500, GPhoto, NULL), a.GPhoto)
            WHERE a.ID = ID
              AND NOT vRefused;
            SET vSavedID = IF(vRefused, 0, ID);
        END;
    --   GetData    (ID) / GetDataAdmNo (AdmissionNo, BranchID, FY: the newest admission of that number in the branch)
    --              table 0 the admission; 1 the documents (mstMasters 'AdmissionDocument': ID, FullName, IsChecked);
    --              2 its first year (that admission no.'s earliest row): FY, ClassGroupid, ClassID, SectionID, StreamID,
    --              RollNo, ConcessionID, FeeGroupID, HouseID, ClubID, FeeNo, CurSemesterid; 3 the months (ID, MonthName,
    --              IsChecked: the transport months); 4 the disabilities (ID, FullName, IsChecked); 5-9 the earlier
    --              education ('10th', '12th', 'Diploma', 'Graduation', 'Other': School, Country, Board, Rollno,
    --              YearOfPassing, MarkingScheme, TotalMarks, MarksObtained, ObtainPerCgpa, Degree); 10-19 the documents
    --              1-10 handed in (DPhoto); 20 its certificates (as GridBindCertificate); 21 the transport (TransportMode,
    --              TransportType, PickStandID, PickRouteID, DropStandID, DropRouteID, PrivateDriverID, TransportMonthID);
    --              22 the stops' times (ArrivalTime, DropTime) and drivers (PickDriver, DropDriver: routes record none,
    --              so empty). IDs not chosen come back as 0, the form's lists' "Select". Fees_FeeCollection reads
    --              tables 0 and 3 (Selected, as IsChecked).
    --   StudentHistory (ID) the student's years (same admission no. and branch): FY, AdmissionNo, Class, Section, RollNo,
    --              FeeGroup, Status
    --   ResultHistory / ResultHistorySubject (ID, Type 'M' marks / 'G' grade) the student's marks of every year by unit
    --              (and subject): FY, Class, Unit, Subject, Result (marks obtained/total, or the grade)
    --   BindSibling (FY, FMobileNo) the year's current students with that father's mobile: AdmissionNo, StudentName,
    --              FatherName, Class, Section
    --   CancelAdmission (ID, CancelDate, UserID) / DropoutAdmission (AdmissionID, DropOutDate) / ReadmitCancelAdmission
    --              (ID) / ReadmitDropoutAdmission (AdmissionID): set or clear the admission's cancel / drop-out
    --   Delete     (ID) deletes the admission unless fees or attendance are kept for it
    --   DocImgDelete (ID) deletes a document handed in (tblAdmissionDocument)
    --   InsertCertificate / UpdateCertificate (ID) (AdmissionID, FY, CertificateNo, AdmissionCategoryID, IssueDate,
    --              ValidTill, ReceivedDate, Remarks, DocUrl (kept when empty), AnnualIncome, OrderCount);
    --              DeleteCertificate (ID)
    --   GridBindCertificate (ID = the admission) / GetCertificateData (ID = the certificate): ID, CertificateNo,
    --              AdmissionCategory, IssueDate, ValidTill, ReceivedDate, AnnualIncome, Remarks, DocUrl, OrderCount
    --   GetAdmissionCategoryData (ID = mstMasters 'AdmissionCategory') IsRequired (1: a certificate is needed: the
    --              FY '1' as Masters_AdmissionCategory saves it, or ShortName 'Y', 'Yes', '1'), Validfor (its validity in months: FYID, 0 when none)
    --   BindStudentGroup (FY, BranchID, ClassID, SectionID, GroupID) the class-section's current students: AdmissionID,
    --              AdmissionNo, StudentName, FatherName, RollNo, IsOptional (in the group); DeleteGroup (FY, GroupID,
    --              ClassID, SectionID) takes them out of the group; InsertGroup (FY, FYID, GroupID, AdmissionID, ClassID,
    --              SectionID) puts one in
    --   Promotion  (AdmissionID, FY = the new year, FYID, BranchID, ClassID, SectionID, FeeGroupId[, Due = 1 and
    --              HeaderID: the fee head last year's due is carried to]) the student's row of the new year in the same
    --              branch (not when there is one)
    --   PromotionOtherBranch (AdmissionID, FY, FYID, BranchID, Admissionno = the new number, AdmitClassID,
    --              AdmitSectionID, FeeGroupId) the same in another branch under a new admission no. (not when taken)
    --   Revert     (AdmissionID = a new year's row, FY, BranchID) deletes a promoted row (its admission no. has an earlier
    --              year) unless fees or attendance are kept for it
    ELSEIF Identity IN ('GetData', 'GetDataAdmNo') THEN
        BEGIN
            DECLARE vID INT DEFAULT ID;
            IF Identity = 'GetDataAdmNo' THEN
                SET vID = (SELECT x.ID FROM tblAdmission x
                           WHERE x.AdmissionNo = TRIM(AdmissionNo) AND (NULLIF(BranchID, '') IS NULL OR x.BranchID = BranchID)
                           ORDER BY x.FY = FY DESC, x.FY DESC, x.ID DESC LIMIT 1);
            END IF;
            SELECT a.ID, a.FY, a.BranchID, a.AdmissionNo, DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate,
                   DATE_FORMAT(a.DOJ, '%d/%m/%Y') AS DOJ, a.StudentName, COALESCE(a.SFirstName, a.StudentName) AS SFirstName,
                   COALESCE(a.SLastName, '') AS SLastName,
                   COALESCE(a.Fsalute, 0) AS Fsalute, a.FatherName, COALESCE(a.Msalute, 0) AS Msalute, a.MotherName,
                   a.FMobileNo, a.MMobileNo, a.SMobileNo, a.Height, a.Weight, a.Gender,
                   a.SPhotoURl, a.FPhotoURl, a.MPhotoURl, a.GPhotoURl, a.SPhoto, a.FPhoto, a.MPhoto, a.GPhoto,
                   COALESCE(a.AdmissionCategoryID, 0) AS AdmissionCategoryID, DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB,
                   a.DOBinWords, a.AgeYYMMDD, a.AdmissionType, COALESCE(a.Address, a.PAddress) AS Address, a.PinCode, COALESCE(a.SingleParent, 'No') AS SingleParent,
                   a.SiblingAdmNo, COALESCE(a.CityID, 0) AS CityID, COALESCE(a.StateID, 0) AS StateID, a.PPinCode,
                   COALESCE(a.PCityID, 0) AS PCityID, COALESCE(a.PStateID, 0) AS PStateID, a.PAddress,
                   COALESCE(a.SMinority, '') AS SMinority, a.LivingWithID AS LivingwithID, a.ContactNo, a.SMSALERT,
                   COALESCE(a.CommunityID, 0) AS CommunityID, COALESCE(a.ReligionID, 0) AS ReligionID,
                   COALESCE(a.BloodGroupID, 0) AS BloodGroupID, COALESCE(a.PassFail, '') AS PassFail,
                   COALESCE(a.LanguageID, 0) AS LanguageID, COALESCE(a.NationalityID, 0) AS NationalityID,
                   COALESCE(a.CategoryID, 0) AS CategoryID,
                   COALESCE(a.FQualificationID, 0) AS FQualificationID, COALESCE(a.FOccupationID, 0) AS FOccupationID,
                   COALESCE(a.FDesignationID, 0) AS FDesignationID, COALESCE(a.MQualificationID, 0) AS MQualificationID,
                   COALESCE(a.MDesignationID, 0) AS MDesignationID, COALESCE(a.MOccupationID, 0) AS MOccupationID,
                   a.FEmailAddress, a.FOfficialAdd, a.FAnnualIncome, a.MEmailAddress, a.SEmailAddress, a.MOfficialAdd,
                   a.MAnnualIncome, a.SSrno, a.SAadharNo, a.FAadharNo, a.MAadharNo, a.UDISE, a.ApaarID,
                   COALESCE(a.AreaID, 0) AS AreaID, COALESCE(a.PAreaID, a.AreaID, 0) AS PAreaID, a.IsFSE, a.IsMSE,
                   a.G1Name, a.G2Name, a.G1MobNo, a.G2MobNo, a.G1Address, a.G2Address,
                   COALESCE(a.Transportmode, '') AS TransportMode, a.TransportType, a.TransportMonthID,
                   COALESCE(a.PickRouteID, a.RouteID, 0) AS PickRouteID, COALESCE(a.PickStandID, 0) AS PickStandID,
                   COALESCE(a.DropRouteID, a.RouteID, 0) AS DropRouteID, COALESCE(a.DropStandID, 0) AS DropStandID,
                   COALESCE(a.PrivateDriverID, 0) AS PrivateDriverID,
                   (SELECT d.ArrivalTime FROM mstRouteDetails d WHERE d.RouteID = a.PickRouteID AND d.StandID = a.PickStandID LIMIT 1) AS ArrivalTime,
                   (SELECT d.ArrivalTime FROM mstRouteDetails d WHERE d.RouteID = a.DropRouteID AND d.StandID = a.DropStandID LIMIT 1) AS DropTime,
                   a.TransferCase, a.CasteID, a.OnlyChild, a.OnlyGirlChild, a.StudPreSchoolName, a.StudPreSchoolAddress,
                   a.StudPreSchoolClass, a.StudPreSchoolPercent, DATE_FORMAT(a.StudPreSchoolTCdate, '%d/%m/%Y') AS StudPreSchoolTCdate,
                   a.Attendance, a.OtherDetailsIfany, a.BPL, a.DAG, a.SBankID, a.TOD, a.SBAccNo, a.SBIFSCCode, a.MOI,
                   a.AdoptedChild, a.SubjectsStudied, a.ExtraActivity, CAST(a.AppActive AS SIGNED) AS AppActive,
                   COALESCE(c.ClassGroupID, 0) AS AdmitClassGroupID, COALESCE(a.AdmitClassID, 0) AS AdmitClassID,
                   COALESCE(a.AdmitSectionID, 0) AS AdmitSectionID, COALESCE(a.SemesterID, 0) AS AdmitSemesterid,
                   COALESCE(a.StreamID, 0) AS StreamID, a.RollNo, COALESCE(a.ConcessionID, 0) AS ConcessionID,
                   COALESCE(a.FeeGroupID, 0) AS FeeGroupID, COALESCE(a.HouseID, 0) AS HouseID, COALESCE(a.ClubID, 0) AS ClubID,
                   a.FeeNo, a.DropOut, a.Leaving, a.Cancel, a.RegNo
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            WHERE a.ID = vID;
            SELECT m.ID, m.FullName, COALESCE(FIND_IN_SET(m.ID, REPLACE(a.DocumentID, ' ', '')) > 0, 0) AS IsChecked
            FROM mstMasters m
            LEFT JOIN tblAdmission a ON a.ID = vID
            WHERE m.TableName = 'AdmissionDocument'
            ORDER BY m.FullName, m.ID;
            SELECT f.FY, COALESCE(c.ClassGroupID, 0) AS ClassGroupid, COALESCE(f.AdmitClassID, 0) AS ClassID,
                   COALESCE(f.AdmitSectionID, 0) AS SectionID, COALESCE(f.StreamID, 0) AS StreamID, f.RollNo,
                   COALESCE(f.ConcessionID, 0) AS ConcessionID, COALESCE(f.FeeGroupID, 0) AS FeeGroupID,
                   COALESCE(f.HouseID, 0) AS HouseID, COALESCE(f.ClubID, 0) AS ClubID, f.FeeNo,
                   COALESCE(f.SemesterID, 0) AS CurSemesterid
            FROM tblAdmission a
            JOIN tblAdmission f ON f.AdmissionNo = a.AdmissionNo AND f.BranchID <=> a.BranchID
            LEFT JOIN mstClass c ON c.ID = f.AdmitClassID
            WHERE a.ID = vID
            ORDER BY f.FY, f.ID
            LIMIT 1;
            SELECT m.seq AS ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName,
                   COALESCE(FIND_IN_SET(m.seq, REPLACE(a.TransportMonthID, ' ', '')) > 0, 0) AS IsChecked,
                   COALESCE(FIND_IN_SET(m.seq, REPLACE(a.TransportMonthID, ' ', '')) > 0, 0) AS Selected
            FROM seq_1_to_12 m
            LEFT JOIN tblAdmission a ON a.ID = vID
            ORDER BY (m.seq + 8) % 12;
            SELECT m.ID, m.FullName, COALESCE(FIND_IN_SET(m.ID, REPLACE(a.Disablityid, ' ', '')) > 0, 0) AS IsChecked
            FROM mstMasters m
            LEFT JOIN tblAdmission a ON a.ID = vID
            WHERE m.TableName = 'Disability'
            ORDER BY m.FullName, m.ID;
            SELECT e.School, e.Country, e.Board, e.Rollno, e.YearOfPassing, e.MarkingScheme, e.TotalMarks, e.MarksObtained,
                   e.ObtainPerCgpa, e.Degree FROM tblAdmissionEducation e WHERE e.AdmissionID = vID AND e.EduType = '10th';
            SELECT e.School, e.Country, e.Board, e.Rollno, e.YearOfPassing, e.MarkingScheme, e.TotalMarks, e.MarksObtained,
                   e.ObtainPerCgpa, e.Degree FROM tblAdmissionEducation e WHERE e.AdmissionID = vID AND e.EduType = '12th';
            SELECT e.School, e.Country, e.Board, e.Rollno, e.YearOfPassing, e.MarkingScheme, e.TotalMarks, e.MarksObtained,
                   e.ObtainPerCgpa, e.Degree FROM tblAdmissionEducation e WHERE e.AdmissionID = vID AND e.EduType = 'Diploma';
            SELECT e.School, e.Country, e.Board, e.Rollno, e.YearOfPassing, e.MarkingScheme, e.TotalMarks, e.MarksObtained,
                   e.ObtainPerCgpa, e.Degree FROM tblAdmissionEducation e WHERE e.AdmissionID = vID AND e.EduType = 'Graduation';
            SELECT e.School, e.Country, e.Board, e.Rollno, e.YearOfPassing, e.MarkingScheme, e.TotalMarks, e.MarksObtained,
                   e.ObtainPerCgpa, e.Degree FROM tblAdmissionEducation e WHERE e.AdmissionID = vID AND e.EduType = 'Other';
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 1;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 2;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 3;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 4;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 5;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 6;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 7;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 8;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 9;
            SELECT d.DPhoto FROM tblAdmissionDocument d WHERE d.AdmissionID = vID AND d.DocNo = 10;
            SELECT t.ID, t.CertificateNo, m.FullName AS AdmissionCategory, DATE_FORMAT(t.IssueDate, '%d/%m/%Y') AS IssueDate,
                   DATE_FORMAT(t.ValidTill, '%d/%m/%Y') AS ValidTill, DATE_FORMAT(t.ReceivedDate, '%d/%m/%Y') AS ReceivedDate,
                   t.AnnualIncome, t.Remarks, t.DocUrl, t.OrderCount
            FROM tblAdmissionCertificate t LEFT JOIN mstMasters m ON m.ID = t.AdmissionCategoryID
            WHERE t.AdmissionID = vID ORDER BY t.ID;
            SELECT COALESCE(a.Transportmode, '') AS TransportMode, a.TransportType, COALESCE(a.PickStandID, 0) AS PickStandID,
                   COALESCE(a.PickRouteID, 0) AS PickRouteID, COALESCE(a.DropStandID, 0) AS DropStandID,
                   COALESCE(a.DropRouteID, 0) AS DropRouteID, COALESCE(a.PrivateDriverID, 0) AS PrivateDriverID,
                   a.TransportMonthID
            FROM tblAdmission a WHERE a.ID = vID;
            SELECT (SELECT d.ArrivalTime FROM mstRouteDetails d WHERE d.RouteID = a.PickRouteID AND d.StandID = a.PickStandID LIMIT 1) AS ArrivalTime,
                   (SELECT d.ArrivalTime FROM mstRouteDetails d WHERE d.RouteID = a.DropRouteID AND d.StandID = a.DropStandID LIMIT 1) AS DropTime,
                   '' AS PickDriver, '' AS DropDriver
            FROM tblAdmission a WHERE a.ID = vID;
        END;

    ELSEIF Identity = 'StudentHistory' THEN
        SELECT h.FY, h.AdmissionNo, c.Class, s.FullName AS Section, h.RollNo, fg.FullName AS FeeGroup,
               CASE WHEN h.Cancel THEN 'CANCEL' WHEN h.DropOut THEN 'DROP-OUT' WHEN h.Leaving THEN 'LEAVING' ELSE 'STUDYING' END AS Status
        FROM tblAdmission a
        JOIN tblAdmission h ON h.AdmissionNo = a.AdmissionNo AND h.BranchID <=> a.BranchID
        LEFT JOIN mstClass c ON c.ID = h.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = h.AdmitSectionID
        LEFT JOIN mstMasters fg ON fg.ID = h.FeeGroupID
        WHERE a.ID = ID
        ORDER BY h.FY, h.ID;

    ELSEIF Identity IN ('ResultHistory', 'ResultHistorySubject') THEN
        SELECT r.FY, r.Class, r.Unit, r.Subject,
               IF(Type = 'G',
                  (SELECT g.Grade FROM PELDERIX_mstExamGrade g
                   WHERE g.FY = r.FY AND r.Pct BETWEEN g.FromPer AND g.ToPer ORDER BY g.ID LIMIT 1),
                  CONCAT(r.PM, '/', r.TM)) AS Result
        FROM (SELECT h.FY, c.Class, u.UnitName AS Unit, IF(Identity = 'ResultHistorySubject', sb.SubjectName, NULL) AS Subject,
                     SUM(CAST(me.PMarks AS DECIMAL(10, 2))) AS PM, SUM(CAST(me.TMarks AS DECIMAL(10, 2))) AS TM,
                     SUM(CAST(me.PMarks AS DECIMAL(10, 2))) * 100 / NULLIF(SUM(CAST(me.TMarks AS DECIMAL(10, 2))), 0) AS Pct
              FROM tblAdmission a
              JOIN tblAdmission h ON h.AdmissionNo = a.AdmissionNo AND h.BranchID <=> a.BranchID
              JOIN tblExamMarksEntry me ON me.AdmissionID = h.ID AND me.FY = h.FY
              LEFT JOIN mstClass c ON c.ID = h.AdmitClassID
              LEFT JOIN mstExamUnit u ON u.ID = me.UnitID
              LEFT JOIN mstExamSubject sb ON sb.ID = me.SubjectID
              WHERE a.ID = ID
              GROUP BY h.FY, c.Class, u.UnitName, IF(Identity = 'ResultHistorySubject', sb.SubjectName, NULL)) r
        ORDER BY r.FY, r.Unit, r.Subject;

    ELSEIF Identity = 'BindSibling' THEN
        SELECT a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY AND COALESCE(FMobileNo, '') <> '' AND a.FMobileNo = TRIM(FMobileNo)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.StudentName;

    ELSEIF Identity = 'CancelAdmission' THEN
        UPDATE tblAdmission a
        SET a.Cancel = TRUE, a.CancelDate = COALESCE(STR_TO_DATE(NULLIF(CancelDate, ''), '%d/%m/%Y'), CURDATE())
        WHERE a.ID = ID AND a.Cancel = FALSE;

    ELSEIF Identity = 'DropoutAdmission' THEN
        UPDATE tblAdmission a
        SET a.DropOut = TRUE, a.DropOutDate = COALESCE(STR_TO_DATE(NULLIF(DropOutDate, ''), '%d/%m/%Y'), CURDATE())
        WHERE a.ID = AdmissionID AND a.DropOut = FALSE;

    ELSEIF Identity = 'ReadmitCancelAdmission' THEN
        UPDATE tblAdmission a SET a.Cancel = FALSE, a.CancelDate = NULL
        WHERE a.ID = ID AND a.Cancel = TRUE;

    ELSEIF Identity = 'ReadmitDropoutAdmission' THEN
        UPDATE tblAdmission a SET a.DropOut = FALSE, a.DropOutDate = NULL
        WHERE a.ID = AdmissionID AND a.DropOut = TRUE;

    ELSEIF Identity = 'Delete' THEN
        DELETE a FROM tblAdmission a
        WHERE a.ID = ID
          AND NOT EXISTS (SELECT 1 FROM tblFee f WHERE f.AdmissionID = ID AND f.Cancel = FALSE)
          AND NOT EXISTS (SELECT 1 FROM tblStudentAttendance t WHERE t.AdmissionID = ID);

    ELSEIF Identity = 'DocImgDelete' THEN
        DELETE d FROM tblAdmissionDocument d WHERE d.ID = ID;

    ELSEIF Identity = 'InsertCertificate' THEN
        INSERT INTO tblAdmissionCertificate (FY, AdmissionID, AdmissionCategoryID, CertificateNo, IssueDate, ValidTill,
                                             ReceivedDate, Remarks, DocUrl, AnnualIncome, OrderCount)
        VALUES (FY, AdmissionID, NULLIF(NULLIF(AdmissionCategoryID, ''), '0'), CertificateNo,
                STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(ValidTill, ''), '%d/%m/%Y'),
                STR_TO_DATE(NULLIF(ReceivedDate, ''), '%d/%m/%Y'), Remarks, NULLIF(DocUrl, ''), AnnualIncome, OrderCount);

    ELSEIF Identity = 'UpdateCertificate' THEN
        UPDATE tblAdmissionCertificate t
        SET t.AdmissionCategoryID = NULLIF(NULLIF(AdmissionCategoryID, ''), '0'), t.CertificateNo = CertificateNo,
            t.IssueDate = STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'), t.ValidTill = STR_TO_DATE(NULLIF(ValidTill, ''), '%d/%m/%Y'),
            t.ReceivedDate = STR_TO_DATE(NULLIF(ReceivedDate, ''), '%d/%m/%Y'), t.Remarks = Remarks,
            t.DocUrl = COALESCE(NULLIF(DocUrl, ''), t.DocUrl), t.AnnualIncome = AnnualIncome, t.OrderCount = OrderCount
        WHERE t.ID = ID;

    ELSEIF Identity = 'DeleteCertificate' THEN
        DELETE t FROM tblAdmissionCertificate t WHERE t.ID = ID;

    ELSEIF Identity IN ('GridBindCertificate', 'GetCertificateData') THEN
        SELECT t.ID, t.CertificateNo, m.FullName AS AdmissionCategory, DATE_FORMAT(t.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(t.ValidTill, '%d/%m/%Y') AS ValidTill, DATE_FORMAT(t.ReceivedDate, '%d/%m/%Y') AS ReceivedDate,
               t.AnnualIncome, t.Remarks, t.DocUrl, COALESCE(t.OrderCount, '') AS OrderCount
        FROM tblAdmissionCertificate t
        LEFT JOIN mstMasters m ON m.ID = t.AdmissionCategoryID
        WHERE (Identity = 'GridBindCertificate' AND t.AdmissionID = ID) OR (Identity = 'GetCertificateData' AND t.ID = ID)
        ORDER BY t.ID;

    ELSEIF Identity = 'GetAdmissionCategoryData' THEN
        SELECT IF(m.FY = '1' OR m.ShortName IN ('Y', 'Yes', '1'), 1, 0) AS IsRequired, COALESCE(m.FYID, 0) AS Validfor
        FROM mstMasters m
        WHERE m.ID = ID AND m.TableName = 'AdmissionCategory';

    ELSEIF Identity = 'BindStudentGroup' THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo, a.StudentName, a.FatherName, a.RollNo,
               EXISTS (SELECT 1 FROM tblStudentGroup g WHERE g.FY = a.FY AND g.GroupID = GroupID AND g.AdmissionID = a.ID) AS IsOptional
        FROM tblAdmission a
        WHERE a.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
          AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.RollNo, a.StudentName;

    ELSEIF Identity = 'DeleteGroup' THEN
        DELETE g FROM tblStudentGroup g
        WHERE g.FY = FY AND g.GroupID = GroupID AND g.ClassID = ClassID AND g.SectionID = SectionID;

    ELSEIF Identity = 'InsertGroup' THEN
        INSERT INTO tblStudentGroup (FY, FYID, GroupID, AdmissionID, ClassID, SectionID)
        SELECT FY, NULLIF(FYID, ''), GroupID, AdmissionID, ClassID, SectionID FROM DUAL
        WHERE NULLIF(GroupID, '') IS NOT NULL AND NULLIF(AdmissionID, '') IS NOT NULL
        ON DUPLICATE KEY UPDATE ClassID = VALUES(ClassID), SectionID = VALUES(SectionID);

    ELSEIF Identity IN ('Promotion', 'PromotionOtherBranch') THEN
        INSERT INTO tblAdmission (FY, FYID, BranchID, AdmissionNo, AdmissionDate, DOJ, StudentName, SFirstName, SLastName,
            Fsalute, FatherName, Msalute, MotherName, AdmitClassID, AdmitSectionID, StreamID, HouseID, ClubID, ConcessionID,
            FeeGroupID, SemesterID, FeeNo, FMobileNo, MMobileNo, SMobileNo, SingleParent, SiblingAdmNo, AdmissionCategoryID,
            SAadharNo, FAadharNo, MAadharNo, UDISE, ApaarID, SSrno, TransferCase, DOB, DOBinWords, AgeYYMMDD, AdmissionType,
            Address, CityID, StateID, PinCode, PPinCode, PCityID, PStateID, PAddress, Gender, LivingWithID, ContactNo,
            SMSALERT, CommunityID, ReligionID, BloodGroupID, SMinority, LanguageID, NationalityID, CategoryID, CasteID,
            Transportmode, TransportType, RouteID, PickRouteID, PickStandID, DropRouteID, DropStandID, PrivateDriverID,
            AreaID, PAreaID, TransportMonthID, FQualificationID, MQualificationID, FOccupationID, MOccupationID,
            FDesignationID, MDesignationID, FEmailAddress, MEmailAddress, SEmailAddress, FOfficialAdd, MOfficialAdd,
            FAnnualIncome, MAnnualIncome, IsFSE, IsMSE, G1Name, G1MobNo, G1Address, G2Name, G2MobNo, G2Address,
            SPhotoURl, FPhotoURl, MPhotoURl, GPhotoURl, SPhoto, FPhoto, MPhoto, GPhoto, SPassword, TokenID, AppActive,
            DocumentID, Disablityid, RegNo, DueHeaderID)
        SELECT FY, NULLIF(FYID, ''), BranchID, IF(Identity = 'Promotion', a.AdmissionNo, TRIM(AdmissionNo)),
            a.AdmissionDate, a.DOJ, a.StudentName, a.SFirstName, a.SLastName, a.Fsalute, a.FatherName, a.Msalute,
            a.MotherName, IF(Identity = 'Promotion', ClassID, AdmitClassID), IF(Identity = 'Promotion', SectionID, AdmitSectionID),
            a.StreamID, a.HouseID, a.ClubID, a.ConcessionID, NULLIF(NULLIF(FeeGroupID, ''), '0'), a.SemesterID, a.FeeNo,
            a.FMobileNo, a.MMobileNo, a.SMobileNo, a.SingleParent, a.SiblingAdmNo, a.AdmissionCategoryID, a.SAadharNo,
            a.FAadharNo, a.MAadharNo, a.UDISE, a.ApaarID, a.SSrno, a.TransferCase, a.DOB, a.DOBinWords, a.AgeYYMMDD, 'Old',
            a.Address, a.CityID, a.StateID, a.PinCode, a.PPinCode, a.PCityID, a.PStateID, a.PAddress, a.Gender,
            a.LivingWithID, a.ContactNo, a.SMSALERT, a.CommunityID, a.ReligionID, a.BloodGroupID, a.SMinority, a.LanguageID,
            a.NationalityID, a.CategoryID, a.CasteID, a.Transportmode, a.TransportType, a.RouteID, a.PickRouteID,
            a.PickStandID, a.DropRouteID, a.DropStandID, a.PrivateDriverID, a.AreaID, a.PAreaID, a.TransportMonthID,
            a.FQualificationID, a.MQualificationID, a.FOccupationID, a.MOccupationID, a.FDesignationID, a.MDesignationID,
            a.FEmailAddress, a.MEmailAddress, a.SEmailAddress, a.FOfficialAdd, a.MOfficialAdd, a.FAnnualIncome,
            a.MAnnualIncome, a.IsFSE, a.IsMSE, a.G1Name, a.G1MobNo, a.G1Address, a.G2Name, a.G2MobNo, a.G2Address,
            a.SPhotoURl, a.FPhotoURl, a.MPhotoURl, a.GPhotoURl, a.SPhoto, a.FPhoto, a.MPhoto, a.GPhoto, a.SPassword,
            a.TokenID, a.AppActive, a.DocumentID, a.Disablityid, a.RegNo,
            IF(Identity = 'Promotion' AND Due = '1', NULLIF(NULLIF(HeaderID, ''), '0'), NULL)
        FROM tblAdmission a
        WHERE a.ID = AdmissionID AND a.FY <> FY
          AND NULLIF(TRIM(IF(Identity = 'Promotion', a.AdmissionNo, AdmissionNo)), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM (SELECT x.FY, x.AdmissionNo, x.BranchID FROM tblAdmission x) n
                          WHERE n.BranchID = BranchID
                            AND n.AdmissionNo = IF(Identity = 'Promotion', a.AdmissionNo, TRIM(AdmissionNo))
                            AND (Identity = 'PromotionOtherBranch' OR n.FY = FY));

    ELSEIF Identity = 'Revert' THEN
        DELETE a FROM tblAdmission a
        WHERE a.ID = AdmissionID AND a.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
          AND EXISTS (SELECT 1 FROM (SELECT x.FY, x.AdmissionNo, x.BranchID, x.StudentName, x.FatherName FROM tblAdmission x) p
                      WHERE p.FY < FY AND ((p.AdmissionNo = a.AdmissionNo AND p.BranchID <=> a.BranchID)
                                           OR (p.StudentName = a.StudentName AND p.FatherName <=> a.FatherName)))
          AND NOT EXISTS (SELECT 1 FROM tblFee f WHERE f.AdmissionID = a.ID AND f.Cancel = FALSE)
          AND NOT EXISTS (SELECT 1 FROM tblStudentAttendance t WHERE t.AdmissionID = a.ID);

    ELSEIF Identity = 'TransportGrid' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT a.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, a.Transportmode AS TransportMode,
                   a.TransportType, pr.FullName AS PickRoute, ps.FullName AS PickStop,
                   (SELECT rd.ArrivalTime FROM mstRouteDetails rd WHERE rd.RouteID = a.PickRouteID AND rd.StandID = a.PickStandID
                      AND (rd.FY IS NULL OR rd.FY = a.FY) ORDER BY rd.ID LIMIT 1) AS PickTime,
                   dr.FullName AS DropRoute, ds.FullName AS DropStop,
                   (SELECT rd.ArrivalTime FROM mstRouteDetails rd WHERE rd.RouteID = a.DropRouteID AND rd.StandID = a.DropStandID
                      AND (rd.FY IS NULL OR rd.FY = a.FY) ORDER BY rd.ID LIMIT 1) AS DropTime,
                   COUNT(*) OVER () AS count
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN mstMasters pr ON pr.ID = a.PickRouteID
            LEFT JOIN mstMasters ps ON ps.ID = a.PickStandID
            LEFT JOIN mstMasters dr ON dr.ID = a.DropRouteID
            LEFT JOIN mstMasters ds ON ds.ID = a.DropStandID
            WHERE a.FY = FY AND a.Cancel = FALSE AND a.Transportmode IN ('School', 'Private')
              AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
              AND ((DropOut = '1' AND a.DropOut = TRUE) OR (Leaving = '1' AND a.Leaving = TRUE)
                   OR (COALESCE(DropOut, '') <> '1' AND COALESCE(Leaving, '') <> '1' AND a.DropOut = FALSE AND a.Leaving = FALSE))
              AND (NULLIF(AdmissionNo, '') IS NULL OR a.AdmissionNo LIKE CONCAT('%', AdmissionNo, '%')
                   OR a.StudentName LIKE CONCAT('%', COALESCE(NULLIF(StudentName, ''), AdmissionNo), '%'))
              AND (COALESCE(NULLIF(AdmitClassID, ''), '0') = '0' OR a.AdmitClassID = AdmitClassID)
              AND (COALESCE(NULLIF(AdmitSectionID, ''), '0') = '0' OR a.AdmitSectionID = AdmitSectionID)
              AND (COALESCE(NULLIF(PickRouteID, ''), '0') = '0' OR a.PickRouteID = PickRouteID OR a.DropRouteID = PickRouteID)
              AND (COALESCE(NULLIF(PickStandID, ''), '0') = '0' OR a.PickStandID = PickStandID OR a.DropStandID = PickStandID)
            ORDER BY CASE OrderBy WHEN 'DropStop' THEN ds.FullName ELSE ps.FullName END, c.OrderID, a.RollNo, a.StudentName, a.ID
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity IN ('SaveTransport', 'UpdateTransport') THEN
        UPDATE tblAdmission a
        SET a.Transportmode = NULLIF(TransportMode, ''), a.TransportType = NULLIF(TransportType, ''),
            a.AreaID = NULLIF(NULLIF(AreaID, ''), '0'), a.PAreaID = NULLIF(NULLIF(PAreaID, ''), '0'),
            a.PickRouteID = NULLIF(NULLIF(PickRouteID, ''), '0'), a.PickStandID = NULLIF(NULLIF(PickStandID, ''), '0'),
            a.DropRouteID = NULLIF(NULLIF(DropRouteID, ''), '0'), a.DropStandID = NULLIF(NULLIF(DropStandID, ''), '0'),
            a.RouteID = COALESCE(NULLIF(NULLIF(PickRouteID, ''), '0'), NULLIF(NULLIF(DropRouteID, ''), '0')),
            a.PrivateDriverID = NULLIF(NULLIF(PrivateDriverID, ''), '0'), a.TransportMonthID = NULLIF(TransportMonthID, '')
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE;

    ELSEIF Identity = 'DeleteTransport' THEN
        UPDATE tblAdmission a
        SET a.Transportmode = NULL, a.TransportType = NULL, a.PickRouteID = NULL, a.PickStandID = NULL, a.DropRouteID = NULL,
            a.DropStandID = NULL, a.RouteID = NULL, a.PrivateDriverID = NULL, a.AreaID = NULL, a.PAreaID = NULL,
            a.TransportMonthID = NULL
        WHERE a.ID = ID;

    ELSEIF Identity = 'GetDataTransport' THEN
        SELECT a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, a.Transportmode AS TransportMode,
               a.PrivateDriverID, a.AreaID, a.PAreaID, a.TransportType, a.PickRouteID, a.DropRouteID, a.PickStandID,
               a.DropStandID,
               (SELECT rd.ArrivalTime FROM mstRouteDetails rd WHERE rd.RouteID = a.PickRouteID AND rd.StandID = a.PickStandID
                  AND (rd.FY IS NULL OR rd.FY = a.FY) ORDER BY rd.ID LIMIT 1) AS PickTime,
               (SELECT rd.ArrivalTime FROM mstRouteDetails rd WHERE rd.RouteID = a.DropRouteID AND rd.StandID = a.DropStandID
                  AND (rd.FY IS NULL OR rd.FY = a.FY) ORDER BY rd.ID LIMIT 1) AS DropTime,
               (SELECT rs.RouteStaff FROM mstRouteStaff rs WHERE rs.RouteID = a.PickRouteID AND (rs.FY IS NULL OR rs.FY = a.FY)
                  ORDER BY rs.ID DESC LIMIT 1) AS PickStaff,
               (SELECT rs.RouteStaff FROM mstRouteStaff rs WHERE rs.RouteID = a.DropRouteID AND (rs.FY IS NULL OR rs.FY = a.FY)
                  ORDER BY rs.ID DESC LIMIT 1) AS DropStaff
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.ID = ID;
        SELECT m.seq AS ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName,
               IF(FIND_IN_SET(m.seq, REPLACE(COALESCE((SELECT a.TransportMonthID FROM tblAdmission a WHERE a.ID = ID), ''),
                                             ' ', '')) > 0, 1, 0) AS Chk
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;

    ELSEIF Identity = 'BeforeRevertCHKFeeMarksAtt' THEN
        SELECT f.ID, f.ReceiptNo FROM tblFee f WHERE f.AdmissionID = AdmissionID AND f.Cancel = FALSE;
        SELECT t.ID, t.MonthID FROM tblStudentAttendance t WHERE t.AdmissionID = AdmissionID;
        SELECT m.ID, m.SubjectID FROM tblExamMarksEntry m WHERE m.AdmissionID = AdmissionID;
    END IF;
    -- the documents (D1url..D10url) and earlier education of the admission Insert added or Update saved
    IF vSavedID > 0 THEN
        SET vI = 1;
        WHILE vI <= 10 DO
            SET vDoc = ELT(vI, D1url, D2url, D3url, D4url, D5url, D6url, D7url, D8url, D9url, D10url);
            IF NULLIF(vDoc, '') IS NOT NULL THEN
                INSERT INTO tblAdmissionDocument (AdmissionID, DocNo, DPhoto) VALUES (vSavedID, vI, vDoc)
                ON DUPLICATE KEY UPDATE DPhoto = VALUES(DPhoto), EntryDate = CURRENT_TIMESTAMP;
            END IF;
            SET vI = vI + 1;
        END WHILE;
        IF NULLIF(S10thSchool, '') IS NOT NULL OR NULLIF(S10thCountry, '') IS NOT NULL OR NULLIF(S10thBoard, '') IS NOT NULL OR NULLIF(S10thRollNo, '') IS NOT NULL OR NULLIF(S10thDegree, '') IS NOT NULL OR NULLIF(S10thYearOfPass, '') IS NOT NULL OR NULLIF(S10thTotalMarks, '') IS NOT NULL OR NULLIF(S10thMarksObtained, '') IS NOT NULL OR NULLIF(S10thPercentageCGPA, '') IS NOT NULL THEN
            INSERT INTO tblAdmissionEducation (AdmissionID, EduType, School, Country, Board, Rollno, Degree, YearOfPassing, MarkingScheme, TotalMarks, MarksObtained, ObtainPerCgpa, ResultStatus)
            VALUES (vSavedID, '10th', S10thSchool, S10thCountry, S10thBoard, S10thRollNo, S10thDegree, S10thYearOfPass, S10thMarkingScheme, S10thTotalMarks, S10thMarksObtained, S10thPercentageCGPA, S10thResultStatus)
            ON DUPLICATE KEY UPDATE School = VALUES(School), Country = VALUES(Country), Board = VALUES(Board), Rollno = VALUES(Rollno), Degree = VALUES(Degree), YearOfPassing = VALUES(YearOfPassing), MarkingScheme = VALUES(MarkingScheme), TotalMarks = VALUES(TotalMarks), MarksObtained = VALUES(MarksObtained), ObtainPerCgpa = VALUES(ObtainPerCgpa), ResultStatus = VALUES(ResultStatus);
        END IF;
        IF NULLIF(S12thSchool, '') IS NOT NULL OR NULLIF(S12thCountry, '') IS NOT NULL OR NULLIF(S12thBoard, '') IS NOT NULL OR NULLIF(S12thRollNo, '') IS NOT NULL OR NULLIF(S12thDegree, '') IS NOT NULL OR NULLIF(S12thYearOfP, '') IS NOT NULL OR NULLIF(S12thTotalMarks, '') IS NOT NULL OR NULLIF(S12thMarksObtain, '') IS NOT NULL OR NULLIF(S12thCGPA, '') IS NOT NULL THEN
            INSERT INTO tblAdmissionEducation (AdmissionID, EduType, School, Country, Board, Rollno, Degree, YearOfPassing, MarkingScheme, TotalMarks, MarksObtained, ObtainPerCgpa, ResultStatus)
            VALUES (vSavedID, '12th', S12thSchool, S12thCountry, S12thBoard, S12thRollNo, S12thDegree, S12thYearOfP, S12thMarkingScheme, S12thTotalMarks, S12thMarksObtain, S12thCGPA, S12thResultSta)
            ON DUPLICATE KEY UPDATE School = VALUES(School), Country = VALUES(Country), Board = VALUES(Board), Rollno = VALUES(Rollno), Degree = VALUES(Degree), YearOfPassing = VALUES(YearOfPassing), MarkingScheme = VALUES(MarkingScheme), TotalMarks = VALUES(TotalMarks), MarksObtained = VALUES(MarksObtained), ObtainPerCgpa = VALUES(ObtainPerCgpa), ResultStatus = VALUES(ResultStatus);
        END IF;
        IF NULLIF(Diploma, '') IS NOT NULL OR NULLIF(DplCountry, '') IS NOT NULL OR NULLIF(Dplboard, '') IS NOT NULL OR NULLIF(DplRollN, '') IS NOT NULL OR NULLIF(DplDegree, '') IS NOT NULL OR NULLIF(DplYop, '') IS NOT NULL OR NULLIF(DplTotalM, '') IS NOT NULL OR NULLIF(DplMarksOb, '') IS NOT NULL OR NULLIF(DplCgpa, '') IS NOT NULL THEN
            INSERT INTO tblAdmissionEducation (AdmissionID, EduType, School, Country, Board, Rollno, Degree, YearOfPassing, MarkingScheme, TotalMarks, MarksObtained, ObtainPerCgpa, ResultStatus)
            VALUES (vSavedID, 'Diploma', Diploma, DplCountry, Dplboard, DplRollN, DplDegree, DplYop, DpMarkingScheme, DplTotalM, DplMarksOb, DplCgpa, DplResultSta)
            ON DUPLICATE KEY UPDATE School = VALUES(School), Country = VALUES(Country), Board = VALUES(Board), Rollno = VALUES(Rollno), Degree = VALUES(Degree), YearOfPassing = VALUES(YearOfPassing), MarkingScheme = VALUES(MarkingScheme), TotalMarks = VALUES(TotalMarks), MarksObtained = VALUES(MarksObtained), ObtainPerCgpa = VALUES(ObtainPerCgpa), ResultStatus = VALUES(ResultStatus);
        END IF;
        IF NULLIF(GRCollege, '') IS NOT NULL OR NULLIF(GRCountry, '') IS NOT NULL OR NULLIF(GrBoard, '') IS NOT NULL OR NULLIF(GRRollN, '') IS NOT NULL OR NULLIF(GRDegree, '') IS NOT NULL OR NULLIF(GRYearop, '') IS NOT NULL OR NULLIF(GRTotalM, '') IS NOT NULL OR NULLIF(GRMarksObt, '') IS NOT NULL OR NULLIF(GrCGPA, '') IS NOT NULL THEN
            INSERT INTO tblAdmissionEducation (AdmissionID, EduType, School, Country, Board, Rollno, Degree, YearOfPassing, MarkingScheme, TotalMarks, MarksObtained, ObtainPerCgpa, ResultStatus)
            VALUES (vSavedID, 'Graduation', GRCollege, GRCountry, GrBoard, GRRollN, GRDegree, GRYearop, GrMarkingScheme, GRTotalM, GRMarksObt, GrCGPA, ResultS)
            ON DUPLICATE KEY UPDATE School = VALUES(School), Country = VALUES(Country), Board = VALUES(Board), Rollno = VALUES(Rollno), Degree = VALUES(Degree), YearOfPassing = VALUES(YearOfPassing), MarkingScheme = VALUES(MarkingScheme), TotalMarks = VALUES(TotalMarks), MarksObtained = VALUES(MarksObtained), ObtainPerCgpa = VALUES(ObtainPerCgpa), ResultStatus = VALUES(ResultStatus);
        END IF;
        IF NULLIF(OTSchool, '') IS NOT NULL OR NULLIF(OTCountry, '') IS NOT NULL OR NULLIF(OTBoard, '') IS NOT NULL OR NULLIF(OTRollN, '') IS NOT NULL OR NULLIF(OTDegree, '') IS NOT NULL OR NULLIF(OTYearOP, '') IS NOT NULL OR NULLIF(OTTotalMarks, '') IS NOT NULL OR NULLIF(OTMarksObt, '') IS NOT NULL OR NULLIF(OTCGPA, '') IS NOT NULL THEN
            INSERT INTO tblAdmissionEducation (AdmissionID, EduType, School, Country, Board, Rollno, Degree, YearOfPassing, MarkingScheme, TotalMarks, MarksObtained, ObtainPerCgpa, ResultStatus)
            VALUES (vSavedID, 'Other', OTSchool, OTCountry, OTBoard, OTRollN, OTDegree, OTYearOP, OTMarkingScheme, OTTotalMarks, OTMarksObt, OTCGPA, OTResultS)
            ON DUPLICATE KEY UPDATE School = VALUES(School), Country = VALUES(Country), Board = VALUES(Board), Rollno = VALUES(Rollno), Degree = VALUES(Degree), YearOfPassing = VALUES(YearOfPassing), MarkingScheme = VALUES(MarkingScheme), TotalMarks = VALUES(TotalMarks), MarksObtained = VALUES(MarksObtained), ObtainPerCgpa = VALUES(ObtainPerCgpa), ResultStatus = VALUES(ResultStatus);
        END IF;
    END IF;
END //
DELIMITER ;
