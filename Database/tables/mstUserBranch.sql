-- The branches a sign-in user works in (User.aspx, USP_mstUser Insert/Update/Edit); UserID is mstUser.ID.
CREATE TABLE mstUserBranch (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserID INT NOT NULL,
    BranchID INT NOT NULL,
    UNIQUE KEY UQ_mstUserBranch_User_Branch (UserID, BranchID)
);
