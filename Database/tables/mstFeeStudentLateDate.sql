-- The day of the month from which a student's late fee starts, for a financial year (Fees_StudentLateFeeDate,
-- USP_mstFeeStudentLateDate). FYID is mstFinancialYear.ID.
CREATE TABLE mstFeeStudentLateDate (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AdmissionID INT NOT NULL,
    FYID INT NULL,
    LateFeeStartDate INT NOT NULL,
    KEY IX_mstFeeStudentLateDate (FYID, AdmissionID)
);
