-- Financial years (USP_Login GetFY table 1: ID, FY). FY is the text the pages keep in Session["FY"].
CREATE TABLE mstFinancialYear (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    UNIQUE KEY UQ_mstFinancialYear_FY (FY)
);
