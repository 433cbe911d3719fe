DROP PROCEDURE IF EXISTS USP_tblFeeDueAdv;
DELIMITER //
-- Students' fee dues and advances (tblFeeDueAdv; Masters_StudentFeeDueAdv), chosen by Idintity (the callers' spelling):
--   GridBindClg       (FY, BranchID, Received ('1': those a receipt has taken, else the others), search (admission
--                     no. or name), PageNumber) table 0: ten a page: ID, AdmissionNo, StudentName, Class, Section,
--                     FeeHeaderName, DueAmount, AdvAmount, FeeMonths, count (all matching); table 1: their totals
--                     dueamount, AdvAmount
--   BindDdlHeaderClg  (BranchID) the branch's fee heads: ID, FeeHeaderName
--   BindMonth         the twelve months from April: ID (the month number), MonthName
--   Insert            (FY, AdmissionID, FeeHeaderID, DueAmount, AdvAmount, FeeMonths, FeeMonthss (the closing month's
--                     number), UserID) nothing when the student has that head's due/advance of the year not yet taken
--   Delete            (ID) removes one not yet taken by a receipt
CREATE PROCEDURE USP_tblFeeDueAdv(
    IN Idintity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN UserID VARCHAR(20),
    IN Received VARCHAR(5),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN AdmissionID INT,
    IN FeeHeaderID INT,
    IN DueAmount INT,
    IN AdvAmount INT,
    IN FeeMonths VARCHAR(100),
    IN FeeMonthss VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Idintity = 'GridBindClg' THEN
        DROP TEMPORARY TABLE IF EXISTS tmpDueAdv;
        CREATE TEMPORARY TABLE tmpDueAdv AS
        SELECT d.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, h.FeeHeaderName, d.DueAmount,
               d.AdvAmount, d.FeeMonths
        FROM tblFeeDueAdv d
        JOIN tblAdmission a ON a.ID = d.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstFeeHeader h ON h.ID = d.FeeHeaderID
        WHERE d.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND d.Received = (COALESCE(Received, '0') IN ('1', 'True'))
          AND (NULLIF(search, '') IS NULL OR a.AdmissionNo = search OR a.StudentName LIKE CONCAT('%', search, '%'));
        SELECT t.*, (SELECT COUNT(*) FROM tmpDueAdv) AS count
        FROM tmpDueAdv t
        ORDER BY t.ID DESC
        LIMIT 10 OFFSET vOffset;
        SELECT COALESCE(SUM(t.DueAmount), 0) AS dueamount, COALESCE(SUM(t.AdvAmount), 0) AS AdvAmount
        FROM tmpDueAdv t;
        DROP TEMPORARY TABLE IF EXISTS tmpDueAdv;

    ELSEIF Idintity = 'BindDdlHeaderClg' THEN
        SELECT h.ID, h.FeeHeaderName
        FROM mstFeeHeader h
        WHERE NULLIF(BranchID, '') IS NULL OR h.BranchID IS NULL OR h.BranchID = BranchID
        ORDER BY h.OrderID, h.FeeHeaderName;

    ELSEIF Idintity = 'BindMonth' THEN
        SELECT m.seq AS ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;

    ELSEIF Idintity = 'Insert' THEN
        INSERT INTO tblFeeDueAdv (FY, AdmissionID, FeeHeaderID, DueAmount, AdvAmount, FeeMonths, FeeMonthID, UserID)
        SELECT FY, AdmissionID, FeeHeaderID, COALESCE(DueAmount, 0), COALESCE(AdvAmount, 0), FeeMonths,
               NULLIF(NULLIF(FeeMonthss, ''), '0'), NULLIF(UserID, '')
        FROM DUAL
        WHERE COALESCE(FeeHeaderID, 0) > 0 AND AdmissionID IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM tblFeeDueAdv d
                          WHERE d.FY = FY AND d.AdmissionID = AdmissionID AND d.FeeHeaderID = FeeHeaderID
                            AND d.Received = FALSE);

    ELSEIF Idintity = 'Delete' THEN
        DELETE d FROM tblFeeDueAdv d
        WHERE d.ID = ID AND d.Received = FALSE;
    END IF;
END //
DELIMITER ;
