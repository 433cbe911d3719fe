DROP PROCEDURE IF EXISTS USP_mstAlumini;
DELIMITER //
-- Former students (mstAlumini; Student_Alumini and the public alumni registration form Admission.aspx), chosen
-- by Identity; a student's admission is their newest tblAdmission row of that admission no.:
--   AdmissionSearch  (AdmissionNo) the admission: AdmissionID, AdmissionNo, SFirstName, SLastName (the name's first
--                    word and the rest when the admission keeps no split name), FatherName, DOB (dd/MM/yyyy), Address,
--                    CityID, StateID, PinCode
--   SearchAllStudent ([Search = part of the admission no. or name][, SearchMob = part of the mobile or father's name])
--                    the admissions that match, one a student: the same columns
--   GridBind         (PageNumber[, Search = part of the name, admission no., company]) ten a page: ID, AdmissionNo,
--                    StudentName, FatherName, MobileNo, SEmailAddreses, Qualification, CompanyName, Designation, count
--   GetData          (ID) the alumnus with the admission's names: ID, AdmissionNo, SFirstName, SLastName, FatherName, DOB,
--                    ContactNo, MobileNo, SEmailAddreses, CurrentAddress, City, State, PinCode, Qualification,
--                    InstitutionName, InstitutionCountry, CompanyName, Designation, Specialization,
--                    AnyOtherInformation, ContributionCanGive, Photo
--   Insert           (AdmissionID and the alumnus' fields[, Photo]) unless that admission is registered already
--   Update           (ID and the fields[, Photo: kept when none is given]);  Delete (ID)
CREATE PROCEDURE USP_mstAlumini(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN AdmissionID INT,
    IN AdmissionNo VARCHAR(50),
    IN Search VARCHAR(200),
    IN SearchMob VARCHAR(200),
    IN PageNumber INT,
    IN ContactNo VARCHAR(50),
    IN MobileNo VARCHAR(20),
    IN SEmailAddreses VARCHAR(200),
    IN CurrentAddress VARCHAR(500),
    IN City INT,
    IN State INT,
    IN PinCode VARCHAR(20),
    IN Qualification VARCHAR(200),
    IN InstitutionName VARCHAR(200),
    IN InstitutionCountry VARCHAR(100),
    IN CompanyName VARCHAR(200),
    IN Designation VARCHAR(200),
    IN Specialization VARCHAR(200),
    IN AnyOtherInformation VARCHAR(1000),
    IN ContributionCanGive VARCHAR(1000),
    IN Photo VARCHAR(500)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity IN ('AdmissionSearch', 'SearchAllStudent') THEN
        SELECT a.ID AS AdmissionID, a.AdmissionNo,
               COALESCE(NULLIF(a.SFirstName, ''), SUBSTRING_INDEX(TRIM(a.StudentName), ' ', 1)) AS SFirstName,
               COALESCE(NULLIF(a.SLastName, ''), IF(LOCATE(' ', TRIM(a.StudentName)) > 0,
                        TRIM(SUBSTRING(TRIM(a.StudentName), LOCATE(' ', TRIM(a.StudentName)) + 1)), '')) AS SLastName,
               a.FatherName, DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB, COALESCE(a.Address, a.PAddress) AS Address,
               COALESCE(a.CityID, 0) AS CityID, COALESCE(a.StateID, 0) AS StateID, a.PinCode
        FROM tblAdmission a
        WHERE a.Cancel = FALSE
          AND a.ID = (SELECT MAX(n.ID) FROM tblAdmission n WHERE n.AdmissionNo = a.AdmissionNo AND n.Cancel = FALSE)
          AND ((Identity = 'AdmissionSearch' AND a.AdmissionNo = TRIM(AdmissionNo))
               OR (Identity = 'SearchAllStudent'
                   AND (NULLIF(Search, '') IS NULL OR a.AdmissionNo LIKE CONCAT('%', Search, '%')
                        OR a.StudentName LIKE CONCAT('%', Search, '%'))
                   AND (NULLIF(SearchMob, '') IS NULL OR a.FMobileNo LIKE CONCAT('%', SearchMob, '%')
                        OR a.FatherName LIKE CONCAT('%', SearchMob, '%'))))
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'GridBind' THEN
        SELECT al.ID, a.AdmissionNo, a.StudentName, a.FatherName, al.MobileNo, al.SEmailAddreses, al.Qualification,
               al.CompanyName, al.Designation, COUNT(*) OVER () AS count
        FROM mstAlumini al
        JOIN tblAdmission a ON a.ID = al.AdmissionID
        WHERE NULLIF(Search, '') IS NULL OR a.StudentName LIKE CONCAT('%', Search, '%')
           OR a.AdmissionNo LIKE CONCAT('%', Search, '%') OR al.CompanyName LIKE CONCAT('%', Search, '%')
        ORDER BY a.StudentName, al.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT al.ID, a.AdmissionNo,
               COALESCE(NULLIF(a.SFirstName, ''), SUBSTRING_INDEX(TRIM(a.StudentName), ' ', 1)) AS SFirstName,
               COALESCE(NULLIF(a.SLastName, ''), IF(LOCATE(' ', TRIM(a.StudentName)) > 0,
                        TRIM(SUBSTRING(TRIM(a.StudentName), LOCATE(' ', TRIM(a.StudentName)) + 1)), '')) AS SLastName,
               a.FatherName, DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB, al.ContactNo, al.MobileNo, al.SEmailAddreses,
               al.CurrentAddress, COALESCE(al.City, 0) AS City, COALESCE(al.State, 0) AS State, al.PinCode, al.Qualification,
               al.InstitutionName, al.InstitutionCountry, al.CompanyName, al.Designation, al.Specialization,
               al.AnyOtherInformation, al.ContributionCanGive, al.Photo
        FROM mstAlumini al
        JOIN tblAdmission a ON a.ID = al.AdmissionID
        WHERE al.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstAlumini (AdmissionID, ContactNo, MobileNo, SEmailAddreses, CurrentAddress, City, State, PinCode,
                                Qualification, InstitutionName, InstitutionCountry, CompanyName, Designation, Specialization,
                                AnyOtherInformation, ContributionCanGive, Photo)
        SELECT a.ID, ContactNo, MobileNo, SEmailAddreses, CurrentAddress, NULLIF(City, 0), NULLIF(State, 0), PinCode,
               Qualification, InstitutionName, InstitutionCountry, CompanyName, Designation, Specialization,
               AnyOtherInformation, ContributionCanGive, NULLIF(Photo, '')
        FROM tblAdmission a
        WHERE a.ID = AdmissionID
          AND NOT EXISTS (SELECT 1 FROM mstAlumini o WHERE o.AdmissionID = AdmissionID);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstAlumini al
        SET al.ContactNo = ContactNo, al.MobileNo = MobileNo, al.SEmailAddreses = SEmailAddreses,
            al.CurrentAddress = CurrentAddress, al.City = NULLIF(City, 0), al.State = NULLIF(State, 0), al.PinCode = PinCode,
            al.Qualification = Qualification, al.InstitutionName = InstitutionName, al.InstitutionCountry = InstitutionCountry,
            al.CompanyName = CompanyName, al.Designation = Designation, al.Specialization = Specialization,
            al.AnyOtherInformation = AnyOtherInformation, al.ContributionCanGive = ContributionCanGive,
            al.Photo = COALESCE(NULLIF(Photo, ''), al.Photo)
        WHERE al.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE al FROM mstAlumini al
        WHERE al.ID = ID;
    END IF;
END //
DELIMITER ;
