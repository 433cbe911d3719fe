DROP PROCEDURE IF EXISTS USP_mstFeeConcession;
DELIMITER //
-- Fee concessions (mstFeeConcession; Masters_FeeConcession), chosen by Identity:
--   BindDdlHeader  (BranchID) the branch's fee heads (and those of no branch): ID, FeeHeaderName (also
--                  Student_StudentPermosition)
--   GridBind       (FY, BranchID, ConcCategoryID ('0' or empty: all), Admissionno (part of it; empty: all), Type ('False':
--                  the common ones, 'True': the students' ones; none: both), PageNumber) ten a page: ID, Branch,
--                  ConcCategory, FeeHeaderName, AdmissionNo, StudentName, Class, Section, ConcessionAmount,
--                  ConcessionPercent, count (all matching rows)
--   Insert         (FY, FYid, BranchID, AdmissionID (none: common), ConcCategoryID, FeeHeaderID, ConcessionAmount,
--                  ConcessionPercent) unless that category, head and student (or common) has one in the year; a
--                  category, a head and an amount or percent above 0 are needed
--   Update         (ID, ConcessionAmount, ConcessionPercent) the concession's amount / percent; without ID (a student's
--                  heads: AdmissionID, FY, ConcCategoryID, FeeHeaderID) the student's one of that head, added when
--                  the student has none
--   GetData        (ID) BranchID, ConcCategoryID, FeeHeaderID, FeeHeaderName, AdmissionID, AdmissionNo, StudentName, Class,
--                  Section, ConcessionAmount, ConcessionPercent, Concession (the amount or percent); for a student's
--                  concession also the student's other heads of that category after it
--   Delete         (ID)
--   BindFeeStructure (FY, FeeGroupid, BranchID) the heads of the fee group's structure: FeeHeaderID, FeeHeaderName,
--                  FeeAmount (the year's), Concession (empty)
CREATE PROCEDURE USP_mstFeeConcession(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN FYid VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN AdmissionID INT,
    IN ConcCategoryID VARCHAR(20),
    IN FeeHeaderID VARCHAR(20),
    IN ConcessionAmount VARCHAR(20),
    IN ConcessionPercent VARCHAR(20),
    IN Admissionno VARCHAR(50),
    IN Type VARCHAR(10),
    IN FeeGroupid VARCHAR(20),
    IN PageNumber INT
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
    DECLARE vAmount INT DEFAULT CAST(COALESCE(NULLIF(TRIM(ConcessionAmount), ''), '0') AS DECIMAL(12,2));
    DECLARE vPercent INT DEFAULT CAST(COALESCE(NULLIF(TRIM(ConcessionPercent), ''), '0') AS DECIMAL(12,2));

    IF Identity = 'BindDdlHeader' THEN
        SELECT h.ID, h.FeeHeaderName
        FROM mstFeeHeader h
        WHERE NULLIF(BranchID, '') IS NULL OR h.BranchID IS NULL OR h.BranchID = BranchID
        ORDER BY h.OrderID, h.ID;

    ELSEIF Identity = 'GridBind' THEN
        SELECT c.ID, b.ShortCode AS Branch, cc.FullName AS ConcCategory, h.FeeHeaderName, a.AdmissionNo, a.StudentName,
               cl.Class, s.FullName AS Section, c.ConcessionAmount, c.ConcessionPercent, COUNT(*) OVER () AS count
        FROM mstFeeConcession c
        LEFT JOIN mstBranch b ON b.ID = c.BranchID
        LEFT JOIN mstMasters cc ON cc.ID = c.ConcCategoryID
        LEFT JOIN mstFeeHeader h ON h.ID = c.FeeHeaderID
        LEFT JOIN tblAdmission a ON a.ID = c.AdmissionID
        LEFT JOIN mstClass cl ON cl.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE c.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID)
          AND (NULLIF(NULLIF(ConcCategoryID, ''), '0') IS NULL OR c.ConcCategoryID = ConcCategoryID)
          AND (NULLIF(Admissionno, '') IS NULL OR a.AdmissionNo LIKE CONCAT('%', Admissionno, '%'))
          AND (NULLIF(Type, '') IS NULL OR (Type = 'True') = (c.AdmissionID IS NOT NULL))
        ORDER BY c.AdmissionID IS NOT NULL, a.AdmissionNo, cc.FullName, h.OrderID, c.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstFeeConcession (FY, FYID, BranchID, AdmissionID, ConcCategoryID, FeeHeaderID, ConcessionAmount,
                                      ConcessionPercent)
        SELECT FY, NULLIF(FYid, ''), NULLIF(BranchID, ''), NULLIF(AdmissionID, 0), ConcCategoryID, FeeHeaderID, vAmount,
               vPercent
        FROM DUAL
        WHERE COALESCE(NULLIF(ConcCategoryID, ''), '0') <> '0' AND COALESCE(NULLIF(FeeHeaderID, ''), '0') <> '0'
          AND vAmount + vPercent > 0
          AND NOT EXISTS (SELECT 1 FROM mstFeeConcession x
                          WHERE x.FY = FY AND x.BranchID <=> NULLIF(BranchID, '') AND x.ConcCategoryID = ConcCategoryID
                            AND x.FeeHeaderID = FeeHeaderID AND x.AdmissionID <=> NULLIF(AdmissionID, 0));

    ELSEIF Identity = 'Update' THEN
        IF ID IS NULL AND NOT EXISTS (SELECT 1 FROM mstFeeConcession x
                                      WHERE x.FY = FY AND x.AdmissionID = AdmissionID AND x.FeeHeaderID = FeeHeaderID
                                        AND x.ConcCategoryID = ConcCategoryID) THEN
            INSERT INTO mstFeeConcession (FY, FYID, BranchID, AdmissionID, ConcCategoryID, FeeHeaderID, ConcessionAmount,
                                          ConcessionPercent)
            SELECT FY, NULLIF(FYid, ''), NULLIF(BranchID, ''), AdmissionID, ConcCategoryID, FeeHeaderID, vAmount, vPercent
            FROM DUAL
            WHERE AdmissionID IS NOT NULL AND COALESCE(NULLIF(ConcCategoryID, ''), '0') <> '0'
              AND COALESCE(NULLIF(FeeHeaderID, ''), '0') <> '0' AND vAmount + vPercent > 0;
        ELSE
            UPDATE mstFeeConcession c
            SET c.ConcessionAmount = vAmount, c.ConcessionPercent = vPercent
            WHERE vAmount + vPercent > 0
              AND ((ID IS NOT NULL AND c.ID = ID)
                   OR (ID IS NULL AND c.FY = FY AND c.AdmissionID = AdmissionID AND c.FeeHeaderID = FeeHeaderID
                       AND c.ConcCategoryID = ConcCategoryID));
        END IF;

    ELSEIF Identity = 'GetData' THEN
        SELECT c.BranchID, c.ConcCategoryID, c.FeeHeaderID, h.FeeHeaderName, c.AdmissionID, a.AdmissionNo, a.StudentName,
               cl.Class, s.FullName AS Section, c.ConcessionAmount, c.ConcessionPercent,
               IF(c.ConcessionAmount = 0, c.ConcessionPercent, c.ConcessionAmount) AS Concession
        FROM mstFeeConcession o
        JOIN mstFeeConcession c ON c.ID = o.ID
                                OR (o.AdmissionID IS NOT NULL AND c.AdmissionID = o.AdmissionID AND c.FY = o.FY
                                    AND c.ConcCategoryID = o.ConcCategoryID)
        LEFT JOIN mstFeeHeader h ON h.ID = c.FeeHeaderID
        LEFT JOIN tblAdmission a ON a.ID = c.AdmissionID
        LEFT JOIN mstClass cl ON cl.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE o.ID = ID
        ORDER BY c.ID <> o.ID, h.OrderID, c.ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE c FROM mstFeeConcession c
        WHERE c.ID = ID;

    ELSEIF Identity = 'BindFeeStructure' THEN
        SELECT h.ID AS FeeHeaderID, h.FeeHeaderName, SUM(fs.FeeAmount) AS FeeAmount, '' AS Concession
        FROM mstFeeStructure fs
        JOIN mstFeeHeader h ON h.ID = fs.FeeHeaderID
        WHERE fs.FY = FY AND fs.FeeGroupID = NULLIF(FeeGroupid, '')
          AND (NULLIF(BranchID, '') IS NULL OR fs.BranchID IS NULL OR fs.BranchID = BranchID)
        GROUP BY h.ID, h.FeeHeaderName, h.OrderID
        ORDER BY h.OrderID, h.ID;
    END IF;
END //
DELIMITER ;
