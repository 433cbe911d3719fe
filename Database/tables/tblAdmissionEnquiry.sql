-- Admission enquiries left on the public enquiry form (Student/AdmissionEnq.aspx, USP_tblAdmissionEnquiry Insert):
-- the class asked for (its name), the school the child is in now, the father, address, mobile, who referred them
-- and the birth date as typed (dd/MM/yyyy).
CREATE TABLE tblAdmissionEnquiry (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EnquiryDate DATE NULL,
    StudentName VARCHAR(200) NULL,
    Class VARCHAR(100) NULL,
    CurrentSchoolName VARCHAR(300) NULL,
    FatherName VARCHAR(200) NULL,
    Address VARCHAR(500) NULL,
    MobileNO VARCHAR(20) NULL,
    ReferenceBY VARCHAR(200) NULL,
    DateofBirth VARCHAR(20) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
