DROP PROCEDURE IF EXISTS USP_mstStudentOptionalFees;
DELIMITER //
-- The students of a class-section who take an optional fee head (mstStudentOptionalFees; Student_OptionalFees),
-- chosen by Identity:
--   BindStudent (FY, BranchID, ClassID, SectionID, FeeHeaderID) the class-section's current students of the year:
--               ID, AdmissionNo, StudentName, FatherName, IsOptional (whether the student takes the head)
--   Delete      (FY, BranchID, ClassID, SectionID, FeeHeaderID) clears the head's students of the class-section
--   Insert      (FY, FYID, FeeHeaderID, AdmissionID, ClassID, SectionID, IsOptional) the student takes the head
CREATE PROCEDURE USP_mstStudentOptionalFees(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN FeeHeaderID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN IsOptional BOOLEAN
)
BEGIN
    IF Identity = 'BindStudent' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName,
               EXISTS (SELECT 1 FROM mstStudentOptionalFees o
                       WHERE o.AdmissionID = a.ID AND o.FY = FY AND o.FeeHeaderID = FeeHeaderID AND o.IsOptional) AS IsOptional
        FROM tblAdmission a
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND NULLIF(FeeHeaderID, '') IS NOT NULL
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE o FROM mstStudentOptionalFees o
        WHERE o.FY = FY AND o.FeeHeaderID = FeeHeaderID AND o.ClassID = ClassID AND o.SectionID = SectionID
          AND (NULLIF(BranchID, '') IS NULL OR o.BranchID IS NULL OR o.BranchID = BranchID);

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstStudentOptionalFees (FY, FYID, BranchID, FeeHeaderID, AdmissionID, ClassID, SectionID, IsOptional)
        SELECT FY, NULLIF(FYID, ''), a.BranchID, FeeHeaderID, a.ID, NULLIF(ClassID, ''), NULLIF(SectionID, ''),
               COALESCE(IsOptional, TRUE)
        FROM tblAdmission a
        WHERE a.ID = AdmissionID AND NULLIF(FeeHeaderID, '') IS NOT NULL;
    END IF;
END //
DELIMITER ;
