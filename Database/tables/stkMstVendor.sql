-- Inventory vendors (USP_stkMstVendor; Inventory/Vendor.aspx keeps them, purchases name one).
CREATE TABLE stkMstVendor (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    VendorName VARCHAR(200) NOT NULL,
    Address VARCHAR(500) NULL,
    MobileNo VARCHAR(20) NULL,
    EntryDate DATETIME NULL
);
