DROP PROCEDURE IF EXISTS USP_mstFeeStudentLateDate;
DELIMITER //
-- A student's late fee start day (Fees_StudentLateFeeDate); FYID is the year's mstFinancialYear.ID:
--   GridBind (FYID, search, PageNumber) ten students a page: ID, AdmissionID, AdmissionNo, StudentName, Class,
--            Section, LateFeeStartDate, count (all matching)
--   Insert   (AdmissionID, LateFeeStartDate, FYID) the student's day for the year (one a student and year)
--   Update   (ID, LateFeeStartDate)
--   GetData  (ID) AdmissionNo, LateFeeStartDate, StudentName, Class, Section, Stream
--   Delete   (ID)
CREATE PROCEDURE USP_mstFeeStudentLateDate(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN LateFeeStartDate VARCHAR(10),
    IN search VARCHAR(200),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    IF Identity = 'GridBind' THEN
        SELECT l.ID, l.AdmissionID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, l.LateFeeStartDate,
               COUNT(*) OVER () AS count
        FROM mstFeeStudentLateDate l
        JOIN tblAdmission a ON a.ID = l.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE l.FYID = FYID
          AND (NULLIF(search, '') IS NULL OR a.AdmissionNo LIKE CONCAT('%', search, '%')
               OR a.StudentName LIKE CONCAT('%', search, '%'))
        ORDER BY l.ID DESC
        LIMIT 10 OFFSET vOffset;
    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeStudentLateDate (AdmissionID, FYID, LateFeeStartDate)
        SELECT a.ID, NULLIF(FYID, ''), LateFeeStartDate
        FROM tblAdmission a
        WHERE a.ID = NULLIF(AdmissionID, '')
          AND NOT EXISTS (SELECT 1 FROM mstFeeStudentLateDate x WHERE x.AdmissionID = a.ID AND x.FYID = FYID);
    ELSEIF Identity = 'Update' THEN
        UPDATE mstFeeStudentLateDate l
        SET l.LateFeeStartDate = LateFeeStartDate
        WHERE l.ID = ID;
    ELSEIF Identity = 'GetData' THEN
        SELECT a.AdmissionNo, l.LateFeeStartDate, a.StudentName, c.Class, s.FullName AS Section, st.FullName AS Stream
        FROM mstFeeStudentLateDate l
        JOIN tblAdmission a ON a.ID = l.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstMasters st ON st.ID = a.StreamID
        WHERE l.ID = ID;
    ELSEIF Identity = 'Delete' THEN
        DELETE l FROM mstFeeStudentLateDate l
        WHERE l.ID = ID;
    END IF;
END //
DELIMITER ;
