DROP PROCEDURE IF EXISTS USP_GetReportsData;
DELIMITER //
-- Data of the reports that ~/elsaTec/ReportViewer.aspx prints: Identity is the report (the link's value), the
-- other parameters are the link's query-string values (all as text) and FY the year text.
--   StudentAttendanceSummary  (FY, ClassID, SectionID, BranchID, Month, ToMonth[, TD]) one row per current
--       student of the year (empty ClassID, SectionID or BranchID mean all): AdmissionNo, StudentName, Class,
--       Section, Present, Absent, Leave, WorkingDays (days marked), Percentage, counted over the attendance
--       months Month to ToMonth (calendar month numbers, taken in the order of the financial year April-March;
--       ToMonth defaults to Month). TD is the date the link was made (dd-MM-yyyy), not used in the figures.
--   FollowUpList  (FD = MM/yyyy) the follow-ups with the schools served in that month, oldest first:
--       FollowDate (dd/MM/yyyy), SchoolCode, SchoolName, Module, ContactPerson, ContactNo, Feedback
--   ReturnReceipt  (ReturnID) table 0: the return: ID, BillNo, BillDate, ReturnDate, CustName, ReturnQty, TotalAmount,
--       Remarks, AuthorisedBY; table 1: its items: ItemName, ReturnQty, ReturnRate, ReturnAmount
--   PurchaseReceipt  (PurchaseID, VendorID) table 0: the bill with its vendor: PurchaseID, BillNo, BillDate, RecdDate,
--       VendorName, Address, MobileNo, PurchaseQty, TotalAmount, Remarks; table 1: its items: ItemName, PurchaseQty,
--       PurchaseRate, PurchaseAmount
--   BookSetList  (BookSetID[, Excel]) the set's items: BookSetName, ItemCategory, ItemName, SaleQty, SaleRate, Amount
--   PurchasePayment  (ID = a purchase) table 0: BillNo, BillDate, VendorName, TotalAmount, paidAmount, Balance;
--       table 1: its payments: PaymentID, PaymentDate, PaymentAmount, PaymentMode, Bank, ChequeDate, InstNo, Remarks
--   particalpay  (ID = a purchase payment, FY) the payment with its bill: PaymentID, PaymentDate, PaymentAmount,
--       PaymentMode, Bank, ChequeDate, InstNo, Remarks, BillNo, BillDate, VendorName, TotalAmount, paidAmount (all
--       payments of the bill up to this one), Balance (left after it)
--   Inventory reports (elsaTec/InventoryReportWizard.aspx; FD, TD dd/MM/yyyy; ClassID, SectionID comma lists of the
--       students' classes / sections (empty: all); ItemC an item category (0: all); BranchID the school branch,
--       InventoryBranch the mstMasters 'InvBranc' counter of the sale (empty: all); sales, purchases and returns of
--       no branch or counter show under every one):
--     SaleList / SaleCnacelList  the bills (not cancelled / cancelled) dated FD..TD holding an item of the
--       category: SaleBillNo, SaleDate, PersonName, AdmissionNo, Class, Section, SaleAmount, PaidAmount, DueAmount,
--       AdvAmount, AdvPaidAmount; InventoryDueList / InventoryAdvList the same columns, the bills with a due / an
--       advance left
--     SaleListDetail  the items of those bills: SaleBillNo, SaleDate, PersonName, AdmissionNo, Class, Section,
--       ItemCategory, ItemName, Qty, SaleRate, Amount
--     SaleItemsList  each item's total sold on those bills: ItemCategory, ItemName, Qty, Amount
--     ItemList  (ItemC) ItemName, ItemCategory, OB, StockInHand, SaleRate, Location, IsSaleable, Consumable
--     PurchaseList / PurchaseCnacelList  (FD, TD, ItemC) the bills dated FD..TD: BillNo, BillDate, RecdDate,
--       VendorName, PurchaseQty, TotalAmount, paidAmount, Balance, Remarks
--     ReturnList  (FD, TD) BillNo, BillDate, ReturnDate, CustName, ReturnQty, TotalAmount, AuthorisedBY, Remarks;
--       ReturnListDetail  BillNo, BillDate, ReturnDate, CustName, ItemName, ReturnQty, ReturnRate, ReturnAmount
--     ScrapList  (FD, TD, Status; 'All' or empty: all) ItemName, ItemCategory, ScrapDate, Qty, Amount, Status, Remarks
--     BookSetDetails  (ItemC) the book sets' items: BookSetName, ItemCategory, ItemName, SaleQty, SaleRate, Amount
--   OnlineReceipt  (FeeID, AdmissionID, BranchID, Session = the receipt's year) the parent portal's fee receipt: ReceiptNo,
--       ReceiptDate (dd/MM/yyyy), FeeType, Months, TotalAmount, PaidAmount, PayMode, TxnId, AdmissionNo, StudentName,
--       FatherName, Class, Section, BranchName
--   ReportCardOnline (AdmissionID, TermID = the term's name) the parent portal's report card: the student's marks in the
--       term's units: AdmissionNo, StudentName, FatherName, Class, Section, BranchName, TermName, UnitName, SubjectName,
--       TMarks, PMarks
--   Reginfo  (RegnNo, FY) the registration for admission of that number and year: RegnNo, RegDate (dd/MM/yyyy), FY,
--       StudentName, Gender, DOB (dd/MM/yyyy), Class, BranchName, FatherName, ContactNo, SEmailAddreses
--   OnlineReceiptReg  (RegnNo = the registration's ID; with ReportType 'Online': its number, of the year FY) the
--       registration's online fee: the Reginfo columns and (both reports), of its newest payment log, ReceiptDate
--       (dd/MM/yyyy), PayableAmount, TxnId, Status (empty: no answer from the gateway)
--   TptFeeReceiptPrint / TFeeReceiptPrint  (FeeID or FeesID = tblFee.ID) a fee receipt of Fees_FeeCollection in ten
--       tables: branch, branch print lines, class, fee heads, student, the student's year (ClassID, SectionID),
--       receipt (ReceiptNo, ReceiptDate, FeeMonths, amounts, mode, cheque), its heads' amounts, section, bank
--   LedgerVoucher  (VoucherID) the receipt / payment voucher (tblVoucher): VoucherNo, VoucherType, Voucherdate
--       (dd/MM/yyyy), Amountgivento, AdmissionNo, Class, Section, Ledger, Amount, Paymentmode, Bank, Chequeno,
--       Chequedate, Description
CREATE PROCEDURE USP_GetReportsData(
    IN Identity VARCHAR(100),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(2000),
    IN SectionID VARCHAR(2000),
    IN BranchID VARCHAR(20),
    IN Month VARCHAR(10),
    IN ToMonth VARCHAR(10),
    IN TD VARCHAR(20),
    IN FD VARCHAR(20),
    IN ReturnID VARCHAR(20),
    IN PurchaseID VARCHAR(20),
    IN VendorID VARCHAR(20),
    IN BookSetID VARCHAR(20),
    IN Excel VARCHAR(10),
    IN ID VARCHAR(20),
    IN FeeID VARCHAR(20),
    IN AdmissionID VARCHAR(20),
    IN `Session` VARCHAR(20),
    IN ItemC VARCHAR(20),
    IN InventoryBranch VARCHAR(20),
    IN Status VARCHAR(50),
    IN TermID VARCHAR(100),
    IN RegnNo VARCHAR(50),
    IN ReportType VARCHAR(50),
    IN VoucherID VARCHAR(20),
    IN FeesID VARCHAR(20)
)
BEGIN
    -- Position of a month in the financial year: April = 0 .. March = 11.
    DECLARE vFrom INT DEFAULT NULL;
    DECLARE vTo INT DEFAULT NULL;
    -- The FD / TD dates (dd/MM/yyyy) of the inventory reports.
    DECLARE vFD DATE DEFAULT NULL;
    DECLARE vTD DATE DEFAULT NULL;

    IF Identity = 'StudentAttendanceSummary' THEN
        SET vFrom = (CAST(NULLIF(Month, '') AS SIGNED) + 8) % 12;
        SET vTo = (CAST(COALESCE(NULLIF(ToMonth, ''), NULLIF(Month, '')) AS SIGNED) + 8) % 12;

        SELECT t.AdmissionNo, t.StudentName, t.Class, t.Section,
               t.Present, t.Absent, t.`Leave`,
               t.Present + t.Absent + t.`Leave` AS WorkingDays,
               ROUND(t.Present * 100 / NULLIF(t.Present + t.Absent + t.`Leave`, 0), 2) AS Percentage
        FROM (
            SELECT a.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, c.OrderID,
                   COALESCE(SUM(
                   (sa.`1` <=> 'P') + (sa.`2` <=> 'P') + (sa.`3` <=> 'P') + (sa.`4` <=> 'P') + (sa.`5` <=> 'P') +
                   (sa.`6` <=> 'P') + (sa.`7` <=> 'P') + (sa.`8` <=> 'P') + (sa.`9` <=> 'P') + (sa.`10` <=> 'P') +
                   (sa.`11` <=> 'P') + (sa.`12` <=> 'P') + (sa.`13` <=> 'P') + (sa.`14` <=> 'P') + (sa.`15` <=> 'P') +
                   (sa.`16` <=> 'P') + (sa.`17` <=> 'P') + (sa.`18` <=> 'P') + (sa.`19` <=> 'P') + (sa.`20` <=> 'P') +
                   (sa.`21` <=> 'P') + (sa.`22` <=> 'P') + (sa.`23` <=> 'P') + (sa.`24` <=> 'P') + (sa.`25` <=> 'P') +
                   (sa.`26` <=> 'P') + (sa.`27` <=> 'P') + (sa.`28` <=> 'P') + (sa.`29` <=> 'P') + (sa.`30` <=> 'P') +
                   (sa.`31` <=> 'P')), 0) AS Present,
                   COALESCE(SUM(
                   (sa.`1` <=> 'A') + (sa.`2` <=> 'A') + (sa.`3` <=> 'A') + (sa.`4` <=> 'A') + (sa.`5` <=> 'A') +
                   (sa.`6` <=> 'A') + (sa.`7` <=> 'A') + (sa.`8` <=> 'A') + (sa.`9` <=> 'A') + (sa.`10` <=> 'A') +
                   (sa.`11` <=> 'A') + (sa.`12` <=> 'A') + (sa.`13` <=> 'A') + (sa.`14` <=> 'A') + (sa.`15` <=> 'A') +
                   (sa.`16` <=> 'A') + (sa.`17` <=> 'A') + (sa.`18` <=> 'A') + (sa.`19` <=> 'A') + (sa.`20` <=> 'A') +
                   (sa.`21` <=> 'A') + (sa.`22` <=> 'A') + (sa.`23` <=> 'A') + (sa.`24` <=> 'A') + (sa.`25` <=> 'A') +
                   (sa.`26` <=> 'A') + (sa.`27` <=> 'A') + (sa.`28` <=> 'A') + (sa.`29` <=> 'A') + (sa.`30` <=> 'A') +
                   (sa.`31` <=> 'A')), 0) AS Absent,
                   COALESCE(SUM(
                   (sa.`1` <=> 'L') + (sa.`2` <=> 'L') + (sa.`3` <=> 'L') + (sa.`4` <=> 'L') + (sa.`5` <=> 'L') +
                   (sa.`6` <=> 'L') + (sa.`7` <=> 'L') + (sa.`8` <=> 'L') + (sa.`9` <=> 'L') + (sa.`10` <=> 'L') +
                   (sa.`11` <=> 'L') + (sa.`12` <=> 'L') + (sa.`13` <=> 'L') + (sa.`14` <=> 'L') + (sa.`15` <=> 'L') +
                   (sa.`16` <=> 'L') + (sa.`17` <=> 'L') + (sa.`18` <=> 'L') + (sa.`19` <=> 'L') + (sa.`20` <=> 'L') +
                   (sa.`21` <=> 'L') + (sa.`22` <=> 'L') + (sa.`23` <=> 'L') + (sa.`24` <=> 'L') + (sa.`25` <=> 'L') +
                   (sa.`26` <=> 'L') + (sa.`27` <=> 'L') + (sa.`28` <=> 'L') + (sa.`29` <=> 'L') + (sa.`30` <=> 'L') +
                   (sa.`31` <=> 'L')), 0) AS `Leave`
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN tblStudentAttendance sa
                   ON sa.AdmissionID = a.ID AND sa.FY = a.FY
                  AND (sa.MonthID + 8) % 12 BETWEEN vFrom AND vTo
            WHERE a.FY = FY
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
              AND (NULLIF(ClassID, '') IS NULL OR a.AdmitClassID = ClassID)
              AND (NULLIF(SectionID, '') IS NULL OR a.AdmitSectionID = SectionID)
              AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
            GROUP BY a.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName, c.OrderID
        ) t
        ORDER BY t.OrderID, t.Class, t.Section, t.StudentName, t.ID;

    ELSEIF Identity = 'FollowUpList' THEN
        SELECT DATE_FORMAT(f.FollowDate, '%d/%m/%Y') AS FollowDate, c.SchoolCode, c.SchoolName, f.Module,
               f.ContactPerson, f.ContactNo, f.Feedback
        FROM tblClientFollowUp f
        JOIN mstClient c ON c.ID = f.ClientID
        WHERE DATE_FORMAT(f.FollowDate, '%m/%Y') = FD
        ORDER BY f.FollowDate, f.ID;
    ELSEIF Identity = 'ReturnReceipt' THEN
        SELECT r.ID, r.BillNo, DATE_FORMAT(r.BillDate, '%d/%m/%Y') AS BillDate, DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate,
               r.CustName, r.ReturnQty, r.TotalAmount, r.Remarks, r.AuthorisedBY
        FROM stkReturn r
        WHERE r.ID = ReturnID;
        SELECT i.ItemName, d.ReturnQty, d.ReturnRate, d.ReturnAmount
        FROM stkReturnDetails d
        LEFT JOIN stkMstItem i ON i.ID = d.ItemID
        WHERE d.ReturnID = ReturnID
        ORDER BY d.ID;

    ELSEIF Identity = 'PurchaseReceipt' THEN
        SELECT p.ID AS PurchaseID, p.BillNo, DATE_FORMAT(p.BillDate, '%d/%m/%Y') AS BillDate,
               DATE_FORMAT(p.RecdDate, '%d/%m/%Y') AS RecdDate, v.VendorName, v.Address, v.MobileNo, p.PurchaseQty,
               p.TotalAmount, p.Remarks
        FROM stkPurchase p
        LEFT JOIN stkMstVendor v ON v.ID = p.VendorID
        WHERE p.ID = PurchaseID AND (NULLIF(VendorID, '') IS NULL OR VendorID = '0' OR p.VendorID = VendorID);
        SELECT i.ItemName, d.PurchaseQty, d.PurchaseRate, d.PurchaseAmount
        FROM stkPurchaseDetails d
        JOIN stkPurchase p ON p.ID = d.PurchaseID
        LEFT JOIN stkMstItem i ON i.ID = d.ItemID
        WHERE d.PurchaseID = PurchaseID AND (NULLIF(VendorID, '') IS NULL OR VendorID = '0' OR p.VendorID = VendorID)
        ORDER BY d.ID;

    ELSEIF Identity = 'BookSetList' THEN
        SELECT b.BookSetName, c.ItemCategory, i.ItemName, d.SaleQty, i.SaleRate, d.SaleQty * i.SaleRate AS Amount
        FROM stkMstBookSetDetails d
        JOIN stkMstBookSet b ON b.ID = d.BookSetID
        JOIN stkMstItem i ON i.ID = d.ItemID
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE d.BookSetID = BookSetID
        ORDER BY c.ItemCategory, i.ItemName, d.ID;

    ELSEIF Identity = 'PurchasePayment' THEN
        SELECT p.ID, p.BillNo, DATE_FORMAT(p.BillDate, '%d/%m/%Y') AS BillDate, v.VendorName, p.TotalAmount,
               COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS paidAmount,
               p.TotalAmount - COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS Balance
        FROM stkPurchase p
        LEFT JOIN stkMstVendor v ON v.ID = p.VendorID
        WHERE p.ID = ID;
        SELECT y.ID AS PaymentID, DATE_FORMAT(y.PaymentDate, '%d/%m/%Y') AS PaymentDate, y.PaymentAmount, y.PaymentMode, b.FullName AS Bank,
               DATE_FORMAT(y.ChequeDate, '%d/%m/%Y') AS ChequeDate, y.InstNo, y.Remarks
        FROM stkPurchasePayment y
        LEFT JOIN mstMasters b ON b.ID = y.BankName
        WHERE y.PurchaseID = ID
        ORDER BY y.PaymentDate, y.ID;

    ELSEIF Identity = 'particalpay' THEN
        SELECT y.ID AS PaymentID, DATE_FORMAT(y.PaymentDate, '%d/%m/%Y') AS PaymentDate, y.PaymentAmount, y.PaymentMode,
               b.FullName AS Bank, DATE_FORMAT(y.ChequeDate, '%d/%m/%Y') AS ChequeDate, y.InstNo, y.Remarks, p.BillNo,
               DATE_FORMAT(p.BillDate, '%d/%m/%Y') AS BillDate, v.VendorName, p.TotalAmount,
               (SELECT SUM(z.PaymentAmount) FROM stkPurchasePayment z WHERE z.PurchaseID = y.PurchaseID AND z.ID <= y.ID) AS paidAmount,
               p.TotalAmount - (SELECT SUM(z.PaymentAmount) FROM stkPurchasePayment z WHERE z.PurchaseID = y.PurchaseID AND z.ID <= y.ID) AS Balance
        FROM stkPurchasePayment y
        JOIN stkPurchase p ON p.ID = y.PurchaseID
        LEFT JOIN stkMstVendor v ON v.ID = p.VendorID
        LEFT JOIN mstMasters b ON b.ID = y.BankName
        WHERE y.ID = ID AND (NULLIF(FY, '') IS NULL OR y.FY = FY);

    ELSEIF Identity IN ('SaleList', 'SaleCnacelList', 'InventoryDueList', 'InventoryAdvList') THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT s.SaleBillNo, DATE_FORMAT(s.SaleDate, '%d/%m/%Y') AS SaleDate, s.PersonName, a.AdmissionNo,
               c.Class, sc.FullName AS Section, s.SaleAmount, s.PaidAmount, s.DueAmount, s.AdvAmount, s.AdvPaidAmount
        FROM stkSale s
        LEFT JOIN tblAdmission a ON a.ID = s.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters sc ON sc.ID = a.AdmitSectionID
        WHERE s.SaleDate BETWEEN vFD AND vTD
          AND s.Cancel = (Identity = 'SaleCnacelList')
          AND (Identity <> 'InventoryDueList' OR s.DueAmount > 0)
          AND (Identity <> 'InventoryAdvList' OR s.AdvAmount > 0)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID IS NULL OR s.BranchID = BranchID)
          AND (NULLIF(InventoryBranch, '') IS NULL OR s.InvBranchID IS NULL OR s.InvBranchID = InventoryBranch)
          AND (COALESCE(NULLIF(ItemC, ''), '0') = '0'
               OR EXISTS (SELECT 1 FROM stkSaleDetails d JOIN stkMstItem i ON i.ID = d.ItemID
                          WHERE d.SaleID = s.ID AND i.ItemCategoryID = ItemC))
        ORDER BY s.SaleDate, s.SaleBillNo, s.ID;

    ELSEIF Identity = 'SaleListDetail' THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT s.SaleBillNo, DATE_FORMAT(s.SaleDate, '%d/%m/%Y') AS SaleDate, s.PersonName, a.AdmissionNo,
               c.Class, sc.FullName AS Section, ic.ItemCategory, i.ItemName, d.Qty, d.SaleRate, d.Amount
        FROM stkSale s
        JOIN stkSaleDetails d ON d.SaleID = s.ID
        JOIN stkMstItem i ON i.ID = d.ItemID
        LEFT JOIN stkMstItemCategory ic ON ic.ID = i.ItemCategoryID
        LEFT JOIN tblAdmission a ON a.ID = s.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters sc ON sc.ID = a.AdmitSectionID
        WHERE s.SaleDate BETWEEN vFD AND vTD AND s.Cancel = FALSE
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID IS NULL OR s.BranchID = BranchID)
          AND (NULLIF(InventoryBranch, '') IS NULL OR s.InvBranchID IS NULL OR s.InvBranchID = InventoryBranch)
          AND (COALESCE(NULLIF(ItemC, ''), '0') = '0' OR i.ItemCategoryID = ItemC)
        ORDER BY s.SaleDate, s.SaleBillNo, s.ID, d.ID;

    ELSEIF Identity = 'SaleItemsList' THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT ic.ItemCategory, i.ItemName, SUM(d.Qty) AS Qty, SUM(d.Amount) AS Amount
        FROM stkSale s
        JOIN stkSaleDetails d ON d.SaleID = s.ID
        JOIN stkMstItem i ON i.ID = d.ItemID
        LEFT JOIN stkMstItemCategory ic ON ic.ID = i.ItemCategoryID
        LEFT JOIN tblAdmission a ON a.ID = s.AdmissionID
        WHERE s.SaleDate BETWEEN vFD AND vTD AND s.Cancel = FALSE
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (NULLIF(BranchID, '') IS NULL OR s.BranchID IS NULL OR s.BranchID = BranchID)
          AND (NULLIF(InventoryBranch, '') IS NULL OR s.InvBranchID IS NULL OR s.InvBranchID = InventoryBranch)
          AND (COALESCE(NULLIF(ItemC, ''), '0') = '0' OR i.ItemCategoryID = ItemC)
        GROUP BY ic.ItemCategory, i.ItemName, i.ID
        ORDER BY ic.ItemCategory, i.ItemName, i.ID;

    ELSEIF Identity = 'ItemList' THEN
        SELECT i.ItemName, c.ItemCategory, i.OB, i.StockInHand, i.SaleRate, i.Location, i.IsSaleable, i.Consumable
        FROM stkMstItem i
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE COALESCE(NULLIF(ItemC, ''), '0') = '0' OR i.ItemCategoryID = ItemC
        ORDER BY c.ItemCategory, i.ItemName, i.ID;

    ELSEIF Identity IN ('PurchaseList', 'PurchaseCnacelList') THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT p.BillNo, DATE_FORMAT(p.BillDate, '%d/%m/%Y') AS BillDate, DATE_FORMAT(p.RecdDate, '%d/%m/%Y') AS RecdDate,
               v.VendorName, p.PurchaseQty, p.TotalAmount,
               COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS paidAmount,
               p.TotalAmount - COALESCE((SELECT SUM(y.PaymentAmount) FROM stkPurchasePayment y WHERE y.PurchaseID = p.ID), 0) AS Balance,
               p.Remarks
        FROM stkPurchase p
        LEFT JOIN stkMstVendor v ON v.ID = p.VendorID
        WHERE p.BillDate BETWEEN vFD AND vTD
          AND p.Cancel = (Identity = 'PurchaseCnacelList')
          AND (COALESCE(NULLIF(ItemC, ''), '0') = '0'
               OR EXISTS (SELECT 1 FROM stkPurchaseDetails d JOIN stkMstItem i ON i.ID = d.ItemID
                          WHERE d.PurchaseID = p.ID AND i.ItemCategoryID = ItemC))
        ORDER BY p.BillDate, p.BillNo, p.ID;

    ELSEIF Identity = 'ReturnList' THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT r.BillNo, DATE_FORMAT(r.BillDate, '%d/%m/%Y') AS BillDate, DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate,
               r.CustName, r.ReturnQty, r.TotalAmount, r.AuthorisedBY, r.Remarks
        FROM stkReturn r
        WHERE r.ReturnDate BETWEEN vFD AND vTD AND r.Cancel = FALSE
        ORDER BY r.ReturnDate, r.BillNo, r.ID;

    ELSEIF Identity = 'ReturnListDetail' THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT r.BillNo, DATE_FORMAT(r.BillDate, '%d/%m/%Y') AS BillDate, DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate,
               r.CustName, i.ItemName, d.ReturnQty, d.ReturnRate, d.ReturnAmount
        FROM stkReturn r
        JOIN stkReturnDetails d ON d.ReturnID = r.ID
        LEFT JOIN stkMstItem i ON i.ID = d.ItemID
        WHERE r.ReturnDate BETWEEN vFD AND vTD AND r.Cancel = FALSE
        ORDER BY r.ReturnDate, r.BillNo, r.ID, d.ID;

    ELSEIF Identity = 'ScrapList' THEN
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y'), vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT i.ItemName, c.ItemCategory, DATE_FORMAT(s.ScrapDate, '%d/%m/%Y') AS ScrapDate, s.Qty, s.Amount, s.Status, s.Remarks
        FROM stkScrap s
        JOIN stkMstItem i ON i.ID = s.ItemID
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE s.ScrapDate BETWEEN vFD AND vTD
          AND (COALESCE(NULLIF(Status, ''), 'All') = 'All' OR s.Status = Status)
        ORDER BY s.ScrapDate, i.ItemName, s.ID;

    ELSEIF Identity = 'BookSetDetails' THEN
        SELECT b.BookSetName, c.ItemCategory, i.ItemName, d.SaleQty, i.SaleRate, d.SaleQty * i.SaleRate AS Amount
        FROM stkMstBookSetDetails d
        JOIN stkMstBookSet b ON b.ID = d.BookSetID
        JOIN stkMstItem i ON i.ID = d.ItemID
        LEFT JOIN stkMstItemCategory c ON c.ID = i.ItemCategoryID
        WHERE COALESCE(NULLIF(ItemC, ''), '0') = '0' OR i.ItemCategoryID = ItemC
        ORDER BY b.BookSetName, b.ID, c.ItemCategory, i.ItemName, d.ID;

    ELSEIF Identity = 'OnlineReceipt' THEN
        SELECT f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.FeeType, f.Months, f.TotalAmount,
               f.PaidAmount, f.PayMode, f.TxnId, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section,
               b.FullName AS BranchName
        FROM tblFee f
        JOIN tblAdmission a ON a.ID = f.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstBranch b ON b.ID = f.BranchID
        WHERE f.ID = FeeID AND f.AdmissionID = AdmissionID
          AND (NULLIF(`Session`, '') IS NULL OR f.FY = `Session`)
          AND (NULLIF(BranchID, '') IS NULL OR BranchID = '0' OR f.BranchID = BranchID);
    ELSEIF Identity = 'ReportCardOnline' THEN
        SELECT a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section, b.FullName AS BranchName,
               t.TermName, u.UnitName, sb.SubjectName, m.TMarks, m.PMarks
        FROM tblAdmission a
        JOIN tblExamMarksEntry m ON m.AdmissionID = a.ID AND m.FY = a.FY
        JOIN mstExamUnit u ON u.ID = m.UnitID
        JOIN mstExamTerm t ON t.ID = u.TermID
        JOIN mstExamSubject sb ON sb.ID = m.SubjectID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        WHERE a.ID = AdmissionID AND t.TermName = TermID
        ORDER BY u.OrderID, u.ID, sb.OrderID, sb.SubjectName;

    ELSEIF Identity IN ('Reginfo', 'OnlineReceiptReg') THEN
        SELECT r.RegnNo, DATE_FORMAT(r.RegDate, '%d/%m/%Y') AS RegDate, r.FY, r.StudentName, r.Gender,
               DATE_FORMAT(r.DOB, '%d/%m/%Y') AS DOB, c.Class, b.FullName AS BranchName, r.FatherName, r.ContactNo,
               r.SEmailAddreses,
               DATE_FORMAT(l.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, l.PayableAmount, l.Mihpayid AS TxnId,
               COALESCE(l.Status, '') AS Status
        FROM tblRegistration r
        LEFT JOIN mstClass c ON c.ID = r.ClassID
        LEFT JOIN mstBranch b ON b.ID = r.BranchID
        LEFT JOIN tblOnlineRegLog l ON l.ID = (SELECT MAX(x.ID) FROM tblOnlineRegLog x WHERE x.RegID = r.ID)
        WHERE (Identity = 'OnlineReceiptReg' AND NULLIF(ReportType, '') IS NULL AND r.ID = RegnNo)
           OR ((Identity = 'Reginfo' OR NULLIF(ReportType, '') IS NOT NULL) AND r.RegnNo = RegnNo AND r.FY = FY);
    ELSEIF Identity = 'LedgerVoucher' THEN
        SELECT v.VoucherNo, CASE v.Type WHEN 'R' THEN 'Receipt' ELSE 'Payment' END AS VoucherType,
               DATE_FORMAT(v.Voucherdate, '%d/%m/%Y') AS Voucherdate, v.Amountgivento, a.AdmissionNo, c.Class,
               s.FullName AS Section, l.FullName AS Ledger, v.Amount, v.Paymentmode, bk.FullName AS Bank, v.Chequeno,
               DATE_FORMAT(v.Chequedate, '%d/%m/%Y') AS Chequedate, v.Description
        FROM tblVoucher v
        LEFT JOIN tblAdmission a ON v.Type = 'R' AND a.ID = v.StudentEmpID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstMasters l ON l.ID = v.Vendorid
        LEFT JOIN mstMasters bk ON bk.ID = v.Bankid
        WHERE v.ID = VoucherID;
    ELSEIF Identity IN ('TptFeeReceiptPrint', 'TFeeReceiptPrint') THEN
        -- Fees_FeeCollection's receipt: the receipt FeeID (or FeesID, the viewer's link) in ten tables: its branch,
        -- the branch's print lines, the student's class, the receipt's fee heads, the student, the student's year,
        -- the receipt, its heads' amounts, the student's section and the cheque's bank.
        SET @vFee = COALESCE(NULLIF(FeeID, ''), NULLIF(FeesID, ''));
        SELECT b.ID, b.ShortCode, b.FullName, b.Email, b.ContactNos, b.WebSite
        FROM tblFee f JOIN mstBranch b ON b.ID = f.BranchID WHERE f.ID = @vFee;
        SELECT p.BranchID, p.Type, p.Address1, p.Address2, p.Address3
        FROM tblFee f JOIN mstBranchPrintDetails p ON p.BranchID = f.BranchID WHERE f.ID = @vFee;
        SELECT c.ID, c.Class
        FROM tblFee f JOIN tblAdmission a ON a.ID = f.AdmissionID JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE f.ID = @vFee;
        SELECT h.ID, COALESCE(h.FeeHeaderName, 'Transport') AS FeeHeaderName, h.FeeHeaderCode
        FROM tblFeeDetails d LEFT JOIN mstFeeHeader h ON h.ID = d.FeeHeaderID WHERE d.FeeID = @vFee;
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, a.MotherName, a.FMobileNo, a.Transportmode,
               a.TransportType
        FROM tblFee f JOIN tblAdmission a ON a.ID = f.AdmissionID WHERE f.ID = @vFee;
        SELECT a.ID AS AdmissionID, a.FY, a.AdmitClassID AS ClassID, a.AdmitSectionID AS SectionID, a.RollNo
        FROM tblFee f JOIN tblAdmission a ON a.ID = f.AdmissionID WHERE f.ID = @vFee;
        SELECT f.ID, f.ReceiptNo, DATE_FORMAT(f.ReceiptDate, '%d/%m/%Y') AS ReceiptDate, f.FeeType, f.Months AS FeeMonths,
               f.TotalAmount AS PayableAmount, f.PaidAmount, f.DueAmount, f.AdvAmount, f.ConcessionAmount,
               f.PayMode AS PaymentMode, f.ChequeNo, DATE_FORMAT(f.CheqDate, '%d/%m/%Y') AS CheqDate, f.BankBranch,
               f.AnyFeeRemarks
        FROM tblFee f WHERE f.ID = @vFee;
        SELECT d.FeeID, d.FeeHeaderID, d.PrevBalance, d.PrevAdvance, d.Fees, d.ConcessionAmount, d.FeeToPay, d.FeePaid,
               d.Balance, d.Advance
        FROM tblFeeDetails d WHERE d.FeeID = @vFee;
        SELECT s.ID, s.FullName AS Section
        FROM tblFee f JOIN tblAdmission a ON a.ID = f.AdmissionID JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE f.ID = @vFee;
        SELECT bk.ID, bk.ShortName, bk.FullName AS Bank
        FROM tblFee f JOIN mstMasters bk ON bk.ID = f.BankID WHERE f.ID = @vFee;
    END IF;
END //
DELIMITER ;
