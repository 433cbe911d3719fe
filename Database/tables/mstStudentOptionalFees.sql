-- The students of a class-section who take an optional fee head (Student_OptionalFees, USP_mstStudentOptionalFees).
CREATE TABLE mstStudentOptionalFees (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    FYID INT NULL,
    BranchID INT NULL,
    FeeHeaderID INT NOT NULL,
    AdmissionID INT NOT NULL,
    ClassID INT NULL,
    SectionID INT NULL,
    IsOptional BOOLEAN NOT NULL DEFAULT TRUE,
    KEY IX_mstStudentOptionalFees (FY, FeeHeaderID, ClassID, SectionID)
);
