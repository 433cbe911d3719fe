-- Branches (USP_mstAssignClassTeacher BindBranch: ID, FullName; Usp_MasterBindData GetBranchType: BranchType
-- 'School' or 'College').
CREATE TABLE mstBranch (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ShortCode VARCHAR(50) NULL,
    FullName VARCHAR(200) NOT NULL,
    BranchType VARCHAR(20) NOT NULL DEFAULT 'School'
);
