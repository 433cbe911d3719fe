DROP PROCEDURE IF EXISTS USP_mstBranchFYSetting;
DELIMITER //
-- Branches and their settings for a financial year (FY is the year text, e.g. '2025-2026'; dates come and go
-- as dd/MM/yyyy text):
--   GridBind  (FY) every branch with its settings for the year: ID, ShortCode, FullName, BranchType, Email,
--             ContactNos, WebSite, FyStartDate, FyEndDate, TransportType
--   Insert    a new branch and its settings for the year its FyStartDate/FyEndDate span; returns the new
--             branch ID (0 and nothing saved when the branch name exists or a year date is missing)
--   Update    (ID/BranchID, FY) the branch's details (Logo kept when none is sent) and its settings row for FY
--   GetData   (BranchID, FY) the branch, its settings for FY and its first print-details row
--   AddNewFY  (BranchID) a settings row for the year the dates span, unless the branch has one for it
--   CreateFinancialYear (BranchID, FY = the next year, LFY = the current year) opens FY: adds it to the years
--             and gives the branch a settings row for FY, its LFY settings carried a year on (a bare row when it
--             has none); nothing when the branch has FY already
CREATE PROCEDURE USP_mstBranchFYSetting(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN BranchID INT,
    IN FY VARCHAR(20),
    IN ShortCode VARCHAR(50),
    IN FullName VARCHAR(200),
    IN BranchType VARCHAR(20),
    IN Email VARCHAR(200),
    IN ContactNos VARCHAR(100),
    IN WebSite VARCHAR(200),
    IN FyStartDate VARCHAR(30),
    IN FyEndDate VARCHAR(30),
    IN LateChargeType VARCHAR(50),
    IN AttendencePerday VARCHAR(10),
    IN TransportType VARCHAR(50),
    IN TptFixedPrice DECIMAL(18,2),
    IN TptFixedPriceP DECIMAL(18,2),
    IN TptFixedPriceD DECIMAL(18,2),
    IN LateChargeStartFrom VARCHAR(10),
    IN AdmissionStartNo VARCHAR(50),
    IN ReadmitCharge INT,
    IN FeeRptStartNo INT,
    IN AgeOnDate VARCHAR(30),
    IN LateChargePerDay INT,
    IN ChequeBounceCharges INT,
    IN Logo LONGBLOB,
    IN LFY VARCHAR(20)
)
BEGIN
    DECLARE vStart DATE;
    DECLARE vEnd DATE;
    DECLARE vAge DATE;
    DECLARE vFY VARCHAR(20);
    DECLARE vID INT;
    SET vStart = STR_TO_DATE(NULLIF(TRIM(FyStartDate), ''), '%d/%m/%Y');
    SET vEnd = STR_TO_DATE(NULLIF(TRIM(FyEndDate), ''), '%d/%m/%Y');
    SET vAge = STR_TO_DATE(NULLIF(TRIM(AgeOnDate), ''), '%d/%m/%Y');
    SET vFY = CONCAT(YEAR(vStart), '-', YEAR(vEnd));

    IF Identity = 'GridBind' THEN
        SELECT b.ID, b.ShortCode, b.FullName, b.BranchType, b.Email, b.ContactNos, b.WebSite,
               DATE_FORMAT(s.FyStartDate, '%d/%m/%Y') AS FyStartDate,
               DATE_FORMAT(s.FyEndDate, '%d/%m/%Y') AS FyEndDate,
               s.TransportType
        FROM mstBranch b
        LEFT JOIN mstBranchFYSetting s ON s.BranchID = b.ID AND s.FY = FY
        ORDER BY b.ID;

    ELSEIF Identity = 'Insert' THEN
        IF vStart IS NULL OR vEnd IS NULL
           OR EXISTS (SELECT 1 FROM mstBranch b WHERE b.FullName = FullName) THEN
            SELECT 0 AS ID;
        ELSE
            INSERT INTO mstBranch (ShortCode, FullName, BranchType, Email, ContactNos, WebSite, Logo)
            VALUES (ShortCode, FullName, COALESCE(BranchType, 'School'), Email, ContactNos, WebSite, Logo);
            SET vID = LAST_INSERT_ID();
            INSERT INTO mstBranchFYSetting (BranchID, FY, FyStartDate, FyEndDate, LateChargeType, AttendencePerday,
                TransportType, TptFixedPrice, TptFixedPriceP, TptFixedPriceD, LateChargeStartFrom, AdmissionStartNo,
                ReadmitCharge, FeeRptStartNo, AgeOnDate, LateChargePerDay, ChequeBounceCharges)
            VALUES (vID, vFY, vStart, vEnd, LateChargeType, AttendencePerday,
                TransportType, COALESCE(TptFixedPrice, 0), COALESCE(TptFixedPriceP, 0), COALESCE(TptFixedPriceD, 0),
                LateChargeStartFrom, AdmissionStartNo, COALESCE(ReadmitCharge, 0), COALESCE(FeeRptStartNo, 0), vAge,
                COALESCE(LateChargePerDay, 0), COALESCE(ChequeBounceCharges, 0));
            SELECT vID AS ID;
        END IF;

    ELSEIF Identity = 'Update' THEN
        SET vID = COALESCE(BranchID, ID);
        UPDATE mstBranch b
        SET b.ShortCode = ShortCode, b.FullName = FullName, b.BranchType = COALESCE(BranchType, b.BranchType),
            b.Email = Email, b.ContactNos = ContactNos,
            b.WebSite = WebSite, b.Logo = COALESCE(Logo, b.Logo)
        WHERE b.ID = vID;
        IF EXISTS (SELECT 1 FROM mstBranchFYSetting s WHERE s.BranchID = vID AND s.FY = FY) THEN
            UPDATE mstBranchFYSetting s
            SET s.FyStartDate = vStart, s.FyEndDate = vEnd, s.LateChargeType = LateChargeType,
                s.AttendencePerday = AttendencePerday, s.TransportType = TransportType,
                s.TptFixedPrice = COALESCE(TptFixedPrice, 0), s.TptFixedPriceP = COALESCE(TptFixedPriceP, 0),
                s.TptFixedPriceD = COALESCE(TptFixedPriceD, 0), s.LateChargeStartFrom = LateChargeStartFrom,
                s.AdmissionStartNo = AdmissionStartNo, s.ReadmitCharge = COALESCE(ReadmitCharge, 0),
                s.FeeRptStartNo = COALESCE(FeeRptStartNo, 0), s.AgeOnDate = vAge,
                s.LateChargePerDay = COALESCE(LateChargePerDay, 0),
                s.ChequeBounceCharges = COALESCE(ChequeBounceCharges, 0)
            WHERE s.BranchID = vID AND s.FY = FY;
        ELSE
            INSERT INTO mstBranchFYSetting (BranchID, FY, FyStartDate, FyEndDate, LateChargeType, AttendencePerday,
                TransportType, TptFixedPrice, TptFixedPriceP, TptFixedPriceD, LateChargeStartFrom, AdmissionStartNo,
                ReadmitCharge, FeeRptStartNo, AgeOnDate, LateChargePerDay, ChequeBounceCharges)
            SELECT b.ID, FY, vStart, vEnd, LateChargeType, AttendencePerday,
                TransportType, COALESCE(TptFixedPrice, 0), COALESCE(TptFixedPriceP, 0), COALESCE(TptFixedPriceD, 0),
                LateChargeStartFrom, AdmissionStartNo, COALESCE(ReadmitCharge, 0), COALESCE(FeeRptStartNo, 0), vAge,
                COALESCE(LateChargePerDay, 0), COALESCE(ChequeBounceCharges, 0)
            FROM mstBranch b
            WHERE b.ID = vID;
        END IF;

    ELSEIF Identity = 'GetData' THEN
        SELECT b.ID, b.ShortCode, b.FullName, b.BranchType, b.Email, b.ContactNos, b.WebSite, b.Logo,
               DATE_FORMAT(s.FyStartDate, '%d/%m/%Y') AS FyStartDate,
               DATE_FORMAT(s.FyEndDate, '%d/%m/%Y') AS FyEndDate,
               s.LateChargeType, s.AttendencePerday, s.TransportType,
               s.TptFixedPrice, s.TptFixedPriceP, s.TptFixedPriceD,
               s.LateChargeStartFrom, s.AdmissionStartNo, s.ReadmitCharge, s.FeeRptStartNo,
               DATE_FORMAT(s.AgeOnDate, '%d/%m/%Y') AS AgeOnDate,
               s.LateChargePerDay, s.ChequeBounceCharges,
               p.Type, p.Address1, p.Address2, p.Address3
        FROM mstBranch b
        LEFT JOIN mstBranchFYSetting s ON s.BranchID = b.ID AND s.FY = FY
        LEFT JOIN mstBranchPrintDetails p
               ON p.ID = (SELECT MIN(p2.ID) FROM mstBranchPrintDetails p2 WHERE p2.BranchID = b.ID)
        WHERE b.ID = BranchID;

    ELSEIF Identity = 'AddNewFY' THEN
        INSERT INTO mstBranchFYSetting (BranchID, FY, FyStartDate, FyEndDate, LateChargeType, AttendencePerday,
            TransportType, TptFixedPrice, TptFixedPriceP, TptFixedPriceD, LateChargeStartFrom, AdmissionStartNo,
            ReadmitCharge, FeeRptStartNo, AgeOnDate, LateChargePerDay, ChequeBounceCharges)
        SELECT b.ID, vFY, vStart, vEnd, LateChargeType, AttendencePerday,
            TransportType, COALESCE(TptFixedPrice, 0), COALESCE(TptFixedPriceP, 0), COALESCE(TptFixedPriceD, 0),
            LateChargeStartFrom, AdmissionStartNo, COALESCE(ReadmitCharge, 0), COALESCE(FeeRptStartNo, 0), vAge,
            COALESCE(LateChargePerDay, 0), COALESCE(ChequeBounceCharges, 0)
        FROM mstBranch b
        WHERE b.ID = BranchID AND vFY IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstBranchFYSetting s WHERE s.BranchID = b.ID AND s.FY = vFY);
    ELSEIF Identity = 'CreateFinancialYear' THEN
        IF NOT EXISTS (SELECT 1 FROM mstBranchFYSetting s WHERE s.BranchID = BranchID AND s.FY = FY) THEN
            INSERT INTO mstFinancialYear (FY)
            SELECT FY FROM DUAL
            WHERE NOT EXISTS (SELECT 1 FROM mstFinancialYear f WHERE f.FY = FY);
            INSERT INTO mstBranchFYSetting (BranchID, FY, FyStartDate, FyEndDate, LateChargeType, AttendencePerday,
                TransportType, TptFixedPrice, TptFixedPriceP, TptFixedPriceD, LateChargeStartFrom, AdmissionStartNo,
                ReadmitCharge, FeeRptStartNo, AgeOnDate, LateChargePerDay, ChequeBounceCharges)
            SELECT b.ID, FY, s.FyStartDate + INTERVAL 1 YEAR, s.FyEndDate + INTERVAL 1 YEAR, s.LateChargeType,
                s.AttendencePerday, s.TransportType, COALESCE(s.TptFixedPrice, 0), COALESCE(s.TptFixedPriceP, 0),
                COALESCE(s.TptFixedPriceD, 0), s.LateChargeStartFrom, s.AdmissionStartNo, COALESCE(s.ReadmitCharge, 0),
                COALESCE(s.FeeRptStartNo, 0), s.AgeOnDate + INTERVAL 1 YEAR, COALESCE(s.LateChargePerDay, 0),
                COALESCE(s.ChequeBounceCharges, 0)
            FROM mstBranch b
            LEFT JOIN mstBranchFYSetting s ON s.BranchID = b.ID AND s.FY = LFY
            WHERE b.ID = BranchID;
        END IF;
    ELSEIF Identity = 'ReceiptEdit' THEN
        -- Fees_FeeCollection: the branches' year settings (ID, BranchID, FY); the receipt date stays editable.
        SELECT s.ID, s.BranchID, s.FY
        FROM mstBranchFYSetting s
        ORDER BY s.BranchID, s.FY;
    END IF;
END //
DELIMITER ;
