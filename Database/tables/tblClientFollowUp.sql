-- Follow-up calls with a school (Student_ClientInfo, Usp_mstClient InsertFollowUp; report FollowUpList).
CREATE TABLE tblClientFollowUp (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ClientID INT NOT NULL,
    FY VARCHAR(20) NULL,
    FollowDate DATE NOT NULL,
    Module VARCHAR(100) NULL,
    ContactPerson VARCHAR(200) NULL,
    ContactNo VARCHAR(50) NULL,
    Feedback VARCHAR(2000) NULL
);
