-- Branches (USP_mstAssignClassTeacher BindBranch: ID, FullName; Usp_MasterBindData GetBranchType: BranchType
-- 'School' or 'College').
CREATE TABLE mstBranch (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ShortCode VARCHAR(50) NULL,
    FullName VARCHAR(200) NOT NULL,
    BranchType VARCHAR(20) NOT NULL DEFAULT 'School',
    -- Masters_Branch (USP_mstBranchFYSetting): contact details and logo.
    Email VARCHAR(200) NULL,
    ContactNos VARCHAR(100) NULL,
    WebSite VARCHAR(200) NULL,
    Logo LONGBLOB NULL
);
