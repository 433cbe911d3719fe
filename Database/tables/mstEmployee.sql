-- Staff (USP_mstAssignClassTeacher / SP_CreateNoticeBoard BindTeacher: ID, EmpFullName); TokenID is the
-- staff app's push-notification token.
CREATE TABLE mstEmployee (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NULL,
    EmpFullName VARCHAR(200) NOT NULL,
    TokenID VARCHAR(500) NULL
);
