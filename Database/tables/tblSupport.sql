-- Support complaints (USP_tblSupport GetNotification counts OPEN and RE-OPEN ones of a customer;
-- Masters_Support raises, lists, answers and re-opens them).
CREATE TABLE tblSupport (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    customerName VARCHAR(200) NULL,
    ComplaintStatus VARCHAR(20) NULL,
    FY VARCHAR(20) NULL,
    Module VARCHAR(100) NULL,
    Date DATETIME NULL,
    ComplaintGivenBy VARCHAR(200) NULL,
    ComplaintContactNo VARCHAR(50) NULL,
    ComplaintDesc TEXT NULL,
    PelderixResponsePerson VARCHAR(200) NULL,
    PelderixResponse TEXT NULL,
    ResponseDate DATETIME NULL,
    ReopenDesc TEXT NULL,
    img1 VARCHAR(500) NULL,
    img2 VARCHAR(500) NULL
);
