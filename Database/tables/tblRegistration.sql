-- Students registered for admission in a year, before they are admitted (Usp_MasterBindData GetDataForSMS
-- Flag 'NewReg': the year's registrations a message can be sent to from Communication/sms.aspx).
CREATE TABLE tblRegistration (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    RegnNo VARCHAR(50) NULL,
    RegDate DATE NULL,
    StudentName VARCHAR(200) NOT NULL,
    FatherName VARCHAR(200) NULL,
    FMobileNo VARCHAR(20) NULL,
    MMobileNo VARCHAR(20) NULL,
    ClassID INT NULL,
    -- Online admission (Student/OnlineAdm.aspx, USP_tblRegistrationOnline Insert): the student's first and last name,
    -- gender, birth date, category, admission category and blood group (mstMasters), contact mobile and e-mail.
    SFirstName VARCHAR(100) NULL,
    SLastName VARCHAR(100) NULL,
    Gender VARCHAR(20) NULL,
    DOB DATE NULL,
    CategoryID INT NULL,
    AdmissionCategoryID INT NULL,
    BloodGroupID INT NULL,
    ContactNo VARCHAR(20) NULL,
    SEmailAddreses VARCHAR(200) NULL,
    -- Registration at the front desk (Student/StudentReg.aspx, USP_tblRegistrationOnline Insert/Update/GetData):
    -- religion, single parent ('Yes'/'No'), present address (CityID, StateID: mstMasters), Aadhaar numbers, the
    -- parents' salutations (mstMasters 'Salute'), e-mails and whether they work at the school, the mother's name and
    -- the registration charge.
    ReligionID INT NULL,
    SingleParent VARCHAR(20) NULL,
    Address VARCHAR(500) NULL,
    CityID INT NULL,
    StateID INT NULL,
    PinCode VARCHAR(20) NULL,
    SAadharNo VARCHAR(50) NULL,
    Fsalute INT NULL,
    FEmailAddress VARCHAR(200) NULL,
    FAadharNo VARCHAR(50) NULL,
    ISFatherEmployee BOOLEAN NULL,
    Msalute INT NULL,
    MotherName VARCHAR(200) NULL,
    MEmailAddress VARCHAR(200) NULL,
    MAadharNo VARCHAR(50) NULL,
    ISMotherEmployee BOOLEAN NULL,
    RegnCharge DECIMAL(12,2) NULL,
    KEY IX_tblRegistration_FY (FY)
);
