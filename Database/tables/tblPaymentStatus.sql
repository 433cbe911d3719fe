-- Subscription payment status shown on the sign-in page (USP_Login CheckPaymentStatus).
CREATE TABLE tblPaymentStatus (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Schoolname VARCHAR(200) NULL,
    Duedate DATE NULL,
    PaidStatus BOOLEAN NOT NULL DEFAULT FALSE,
    AlertMsg VARCHAR(1000) NULL,
    Email VARCHAR(200) NULL,
    AccountContact VARCHAR(50) NULL
);
