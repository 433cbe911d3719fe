-- Menu entries (pages) grouped by module: Menu is the module (USP_mstMenu BindModule), MenuName the name
-- the pages pass to USP_Login CheckPermission.
CREATE TABLE mstMenu (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Menu VARCHAR(100) NOT NULL,
    MenuName VARCHAR(200) NOT NULL,
    KEY IX_mstMenu_MenuName (MenuName)
);
