-- The school's and private transport's drivers and conductors (DriverCond_DriverConductor, USP_mstDriver): DriverType
-- 'S' a school driver, 'P' a private one (the students' private transport); Designation 'D'; the city / state / blood
-- group columns hold mstMasters IDs (City, State, BloodGroup); dates are kept as dates (dd/MM/yyyy on the page);
-- EmpPic the photo's bytes.
CREATE TABLE mstDriver (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EmpName VARCHAR(200) NOT NULL,
    FatherName VARCHAR(200) NULL,
    BloodGroup INT NULL,
    MobileNo VARCHAR(20) NULL,
    ContactNos VARCHAR(100) NULL,
    Designation VARCHAR(10) NULL,
    DriverType VARCHAR(10) NULL,
    CAddress VARCHAR(500) NULL,
    CCityID INT NULL,
    CStateID INT NULL,
    CPinCode VARCHAR(20) NULL,
    PAddress VARCHAR(500) NULL,
    PCityID INT NULL,
    PStateID INT NULL,
    PPinCode VARCHAR(20) NULL,
    DOB DATE NULL,
    DOJ DATE NULL,
    LicenceNo VARCHAR(50) NULL,
    IssueDate DATE NULL,
    Validity DATE NULL,
    IssueAuthority VARCHAR(200) NULL,
    PanCard VARCHAR(20) NULL,
    AdharCard VARCHAR(20) NULL,
    EmpPic LONGBLOB NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
