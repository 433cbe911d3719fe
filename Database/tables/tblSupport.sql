-- Support complaints (USP_tblSupport GetNotification counts OPEN and RE-OPEN ones of a customer).
CREATE TABLE tblSupport (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    customerName VARCHAR(200) NULL,
    ComplaintStatus VARCHAR(20) NULL
);
