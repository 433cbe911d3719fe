-- Notes kept on a student's record, told apart by GPRCANType (USP_tblStudentGatePass): e.g. 'AbsentSms', the
-- absence SMS sent to the parents from Communication/test_sms.aspx (InsertAbsentSms).
CREATE TABLE tblStudentGatePass (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    AdmissionID INT NULL,
    Date DATE NULL,
    Description TEXT NULL,
    GPRCANType VARCHAR(50) NULL,
    MobileNo VARCHAR(500) NULL,
    PersonName VARCHAR(200) NULL,
    Subject VARCHAR(200) NULL,
    UserID INT NULL,
    -- Staff gate passes (Staff_StaffGatePass, GPRCANType 'EGATEPASS'; AdmissionID is then the employee's mstEmployee ID):
    -- the time the person went out and who allowed it / the action taken.
    Outtime VARCHAR(30) NULL,
    AuthorizedPersonNActionTaken TEXT NULL,
    -- Student gate passes, parents' requests, complaints, notices (Student_StudentGatePass; GPRCANType
    -- 'SGATEPASS', 'REQUEST', ...): a request's or complaint's status and the receiver's photo (bytes).
    RCStatus VARCHAR(50) NULL,
    Photo LONGBLOB NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY IX_tblStudentGatePass_Adm (AdmissionID)
);
