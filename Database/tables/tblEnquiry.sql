-- Enquiries at the front desk (Student_Enquiry, USP_tblEnquiry): who asked, when, their mobile, subject, description and
-- address; Photo the picture's address, if one was taken.
CREATE TABLE tblEnquiry (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NULL,
    Date DATE NULL,
    EnquiryBy VARCHAR(200) NULL,
    MobileNo VARCHAR(20) NULL,
    Subject VARCHAR(500) NULL,
    Description TEXT NULL,
    Address VARCHAR(500) NULL,
    Photo VARCHAR(500) NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
