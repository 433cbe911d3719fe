-- Students admitted for a financial year (Usp_MasterBindData AdmissioCount, ClassCount, CurrentCount,
-- CurrentAtt, SearchAllStudent). A student is current while not cancelled, dropped out or left.
-- TokenID is the parent app's push-notification token.
CREATE TABLE tblAdmission (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    BranchID INT NULL,
    AdmissionNo VARCHAR(50) NULL,
    AdmissionDate DATE NULL,
    StudentName VARCHAR(200) NOT NULL,
    FatherName VARCHAR(200) NULL,
    FMobileNo VARCHAR(20) NULL,
    AdmitClassID INT NULL,
    AdmitSectionID INT NULL,
    Cancel BOOLEAN NOT NULL DEFAULT FALSE,
    DropOut BOOLEAN NOT NULL DEFAULT FALSE,
    Leaving BOOLEAN NOT NULL DEFAULT FALSE,
    TokenID VARCHAR(500) NULL,
    -- Roll number in the class-section (USP_tblExamIndicatorEntry BindRollno, GetDataByRollno).
    RollNo INT NULL,
    -- Mother's mobile, birth date, and the route, admission category, club, house (mstMasters) and transport
    -- area (mstArea) of the student (Usp_MasterBindData GetDataForSMS).
    MMobileNo VARCHAR(20) NULL,
    DOB DATE NULL,
    RouteID INT NULL,
    AdmissionCategoryID INT NULL,
    ClubID INT NULL,
    HouseID INT NULL,
    AreaID INT NULL,
    -- Gender ('Male', 'Female', 'Other') and the blood group, concession category, caste and stream (mstMasters)
    -- of the student (Usp_MasterBindData GetDataForSMS, Communication/sms.aspx).
    Gender VARCHAR(20) NULL,
    BloodGroupID INT NULL,
    ConcessionID INT NULL,
    CasteID INT NULL,
    StreamID INT NULL,
    -- The student's own mobile, e-mail and photo address (USP_libTblBookIssue SearchStudAdmNo).
    SMobileNo VARCHAR(20) NULL,
    SEmailAddress VARCHAR(200) NULL,
    SPhotoURl VARCHAR(500) NULL,
    -- Parent portal (USP_Parent): the parents' password, the mobile that gets the SMS alerts, the mother's name,
    -- the home address, the parents' photos, how the student comes to school and the semester (colleges).
    SPassword VARCHAR(100) NULL,
    SMSALERT VARCHAR(20) NULL,
    MotherName VARCHAR(200) NULL,
    PAddress VARCHAR(500) NULL,
    FPhoto LONGBLOB NULL,
    MPhoto LONGBLOB NULL,
    Transportmode VARCHAR(50) NULL,
    SemesterID INT NULL,
    -- The student's fee group (mstMasters 'FeeGroup'): the fee structure it pays (Usp_tblfeesGet, USP_Parent).
    FeeGroupID INT NULL,
    -- Fees_FeeCollection: the student type (New/Old), which ways the school transport carries the student
    -- (Both / Pick / Drop) and the months (calendar month numbers, comma separated) it is used.
    AdmissionType VARCHAR(20) NULL,
    TransportType VARCHAR(20) NULL,
    TransportMonthID VARCHAR(100) NULL,
    -- The student's register (SR) no. (the admission form's SSrno; USP_SearchAdmission for Fees_FeeRefund).
    SSrno VARCHAR(50) NULL,
    -- When the admission was cancelled, the student dropped out or left (the admission form's CancelDate,
    -- DropOutDate, LeavingDate) and the student's disabilities (Disablityid: mstMasters 'Disability' IDs, comma
    -- separated) (the student report wizard's cancelled / dropout / leaving and disability lists).
    CancelDate DATE NULL,
    DropOutDate DATE NULL,
    LeavingDate DATE NULL,
    Disablityid VARCHAR(200) NULL,
    KEY IX_tblAdmission_FY (FY)
);
