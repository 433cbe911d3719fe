-- A student's earlier education on the admission form (Student_Admission; USP_tblAdmission Insert/Update
-- write it, GetData tables 5-9 read it): one row per EduType '10th', '12th', 'Diploma', 'Graduation', 'Other'.
CREATE TABLE tblAdmissionEducation (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AdmissionID INT NOT NULL,
    EduType VARCHAR(20) NOT NULL,
    School VARCHAR(300) NULL,
    Country VARCHAR(300) NULL,
    Board VARCHAR(200) NULL,
    Rollno VARCHAR(50) NULL,
    Degree VARCHAR(200) NULL,
    YearOfPassing VARCHAR(20) NULL,
    MarkingScheme VARCHAR(50) NULL,
    TotalMarks VARCHAR(20) NULL,
    MarksObtained VARCHAR(20) NULL,
    ObtainPerCgpa VARCHAR(20) NULL,
    ResultStatus VARCHAR(50) NULL,
    UNIQUE KEY UQ_tblAdmissionEducation (AdmissionID, EduType)
);
