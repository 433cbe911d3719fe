DROP PROCEDURE IF EXISTS USP_stkFeeDueAdv;
DELIMITER //
-- A student's opening inventory due or advance (a stkSale bill of the student with no items; Inventory/DueAdvance.aspx
-- then receives the due or pays the advance back). Chosen by Idintity (so the page spells it; dates dd/MM/yyyy):
--   GridBind  (FY, BranchID, PageNumber, 10 a page; search = part of the student's name or the admission no.)
--             table 0: ID, AdmissionNo, StudentName, Class, Section, SaleNo, SaleDate, DueAmount, AdvAmount, count;
--             table 1: dueamount, AdvAmount, the totals of all matching
--   Insert    (FY, AdmissionID, DueAmount, AdvAmount, SaleDate, SaleNo, UserID) nothing when the bill no. is already
--             used in the year
--   Delete    (ID)
CREATE PROCEDURE USP_stkFeeDueAdv(
    IN Idintity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN AdmissionID INT,
    IN DueAmount INT,
    IN AdvAmount INT,
    IN SaleDate VARCHAR(20),
    IN SaleNo VARCHAR(50),
    IN UserID VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Idintity = 'GridBind' THEN
        SELECT s.ID, a.AdmissionNo, a.StudentName, c.Class, sec.FullName AS Section, s.SaleBillNo AS SaleNo,
               DATE_FORMAT(s.SaleDate, '%d/%m/%Y') AS SaleDate, s.DueAmount, s.AdvAmount, COUNT(*) OVER () AS count
        FROM stkSale s
        JOIN tblAdmission a ON a.ID = s.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters sec ON sec.ID = a.AdmitSectionID
        WHERE s.FY = FY AND s.Cancel = FALSE AND s.SaleAmount = 0
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID = BranchID)
          AND (NULLIF(search, '') IS NULL OR a.StudentName LIKE CONCAT('%', search, '%') OR a.AdmissionNo = search)
        ORDER BY s.SaleDate DESC, s.ID DESC
        LIMIT 10 OFFSET vOffset;

        SELECT COALESCE(SUM(s.DueAmount), 0) AS dueamount, COALESCE(SUM(s.AdvAmount), 0) AS AdvAmount
        FROM stkSale s
        JOIN tblAdmission a ON a.ID = s.AdmissionID
        WHERE s.FY = FY AND s.Cancel = FALSE AND s.SaleAmount = 0
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID = BranchID)
          AND (NULLIF(search, '') IS NULL OR a.StudentName LIKE CONCAT('%', search, '%') OR a.AdmissionNo = search);

    ELSEIF Idintity = 'Insert' THEN
        INSERT INTO stkSale (FY, BranchID, AdmissionID, PersonName, SaleBillNo, SaleDate, SaleAmount, DueAmount, AdvAmount,
                             UserID, EntryDate)
        SELECT FY, a.BranchID, a.ID, a.StudentName, SaleNo, STR_TO_DATE(SaleDate, '%d/%m/%Y'), 0, COALESCE(DueAmount, 0),
               COALESCE(AdvAmount, 0), CAST(NULLIF(UserID, '') AS INT), NOW()
        FROM tblAdmission a
        WHERE a.ID = AdmissionID
          AND NOT EXISTS (SELECT 1 FROM stkSale s WHERE s.FY = FY AND s.SaleBillNo = SaleNo AND s.Cancel = FALSE);

    ELSEIF Idintity = 'Delete' THEN
        DELETE s FROM stkSale s
        WHERE s.ID = ID;
    END IF;
END //
DELIMITER ;
