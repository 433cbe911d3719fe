-- Former students (Student_Alumini and the public alumni registration form Admission.aspx, USP_mstAlumini): the
-- admission they had (AdmissionID, tblAdmission) and what they give now; City / State are mstMasters IDs; Photo the
-- picture's path on the FTP server.
CREATE TABLE mstAlumini (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AdmissionID INT NOT NULL,
    ContactNo VARCHAR(50) NULL,
    MobileNo VARCHAR(20) NULL,
    SEmailAddreses VARCHAR(200) NULL,
    CurrentAddress VARCHAR(500) NULL,
    City INT NULL,
    State INT NULL,
    PinCode VARCHAR(20) NULL,
    Qualification VARCHAR(200) NULL,
    InstitutionName VARCHAR(200) NULL,
    InstitutionCountry VARCHAR(100) NULL,
    CompanyName VARCHAR(200) NULL,
    Designation VARCHAR(200) NULL,
    Specialization VARCHAR(200) NULL,
    AnyOtherInformation VARCHAR(1000) NULL,
    ContributionCanGive VARCHAR(1000) NULL,
    Photo VARCHAR(500) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
