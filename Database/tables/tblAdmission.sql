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
    KEY IX_tblAdmission_FY (FY)
);
