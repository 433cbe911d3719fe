-- Library masters kept by TableName (USP_libMstMasters; USP_libMstDDLBinds mstDDLBind, BindAllDDL: ID, FullName):
-- 'Title', 'Author', 'Publisher', 'Category', 'Language', 'Subject', 'Edition', 'Rack', 'Type', 'Source', 'Volume'.
CREATE TABLE libMstMasters (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TableName VARCHAR(100) NOT NULL,
    FullName VARCHAR(200) NOT NULL,
    BranchID INT NULL,
    KEY IX_libMstMasters_TableName (TableName)
);
