-- General masters kept by TableName (USP_mstMasters): 'Section', 'Role', ... with ShortName and FullName.
CREATE TABLE mstMasters (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TableName VARCHAR(100) NOT NULL,
    ShortName VARCHAR(100) NULL,
    FullName VARCHAR(200) NOT NULL,
    KEY IX_mstMasters_TableName (TableName)
);
