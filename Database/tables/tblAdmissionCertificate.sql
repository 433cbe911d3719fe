-- Certificates of a student's admission category (income, caste ...) on the admission form
-- (Student_Admission; USP_tblAdmission InsertCertificate, UpdateCertificate, GridBindCertificate, GetCertificateData,
-- DeleteCertificate). DocUrl is the file's path on the FTP server; OrderCount which certificate of the category it is.
CREATE TABLE tblAdmissionCertificate (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    AdmissionID INT NOT NULL,
    AdmissionCategoryID INT NULL,
    CertificateNo VARCHAR(100) NULL,
    IssueDate DATE NULL,
    ValidTill DATE NULL,
    ReceivedDate DATE NULL,
    Remarks VARCHAR(500) NULL,
    DocUrl VARCHAR(500) NULL,
    AnnualIncome VARCHAR(50) NULL,
    OrderCount VARCHAR(20) NULL,
    KEY IX_tblAdmissionCertificate_Adm (AdmissionID)
);
