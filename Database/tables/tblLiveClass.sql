-- Live (online) classes of a class-section (Usp_ParentLive LiveClass): subject, topic, when, and the meeting link.
CREATE TABLE tblLiveClass (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    SubjectID INT NULL,
    Topic VARCHAR(300) NULL,
    LiveDate DATE NULL,
    LiveTime VARCHAR(50) NULL,
    MeetingLink VARCHAR(500) NULL,
    EmpID INT NULL,
    -- SchoolOnline_LiveClass (USP_LiveClass): the year, the subject as typed (Usp_ParentLive shows it when no
    -- SubjectID is set) and who set the class.
    FY VARCHAR(20) NULL,
    SubjectName VARCHAR(200) NULL,
    UserID INT NULL
);
