-- General masters kept by TableName (USP_mstMasters): 'Section', 'Role', ... with ShortName and FullName.
CREATE TABLE mstMasters (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TableName VARCHAR(100) NOT NULL,
    ShortName VARCHAR(100) NULL,
    FullName VARCHAR(200) NOT NULL,
    -- Fee groups (TableName 'FeeGroup', Masters_FeeGroup / Usp_MstFeeGroup) belong to a branch and a year.
    BranchID INT NULL,
    FY VARCHAR(20) NULL,
    FYID INT NULL,
    -- Admission categories (TableName 'AdmissionCategory', UPS_tblAdmissionCategory) keep in FY whether a certificate
    -- is needed ('1'/'0') and in FYID its validity in months.
    -- The state (TableName 'State') a city (TableName 'City') lies in (Usp_MasterBindData mstBindDDStateWise).
    StateID INT NULL,
    KEY IX_mstMasters_TableName (TableName)
);
