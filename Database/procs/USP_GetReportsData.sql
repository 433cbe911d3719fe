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
--   TptFeeReceiptPrint / TFeeReceiptPrint / FeeReceiptPrint / RefundReceiptPrint (Fees_FeeRefund: a refund is a
--       tblFee row too)  (FeeID or FeesID = tblFee.ID) a fee receipt of Fees_FeeCollection in ten
--       tables: branch, branch print lines, class, fee heads, student, the student's year (ClassID, SectionID),
--       receipt (ReceiptNo, ReceiptDate, FeeMonths, amounts, mode, cheque), its heads' amounts, section, bank
--   LedgerVoucher  (VoucherID) the receipt / payment voucher (tblVoucher): VoucherNo, VoucherType, Voucherdate
--       (dd/MM/yyyy), Amountgivento, AdmissionNo, Class, Section, Ledger, Amount, Paymentmode, Bank, Chequeno,
--       Chequedate, Description
--   Report wizards' reports (Reports/Student/StudentReportWizard, Reports/Payroll/PayrollWizard,
--       elsaTec/TimeTableReportWizard, Reports/Account/AccountReportWizard): see the comments at their branches.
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
    IN FeesID VARCHAR(20),
    -- The report wizards (payroll, student, time table, account reports)
    IN EmpID VARCHAR(20),
    IN EmpName VARCHAR(200),
    IN MonthName VARCHAR(50),
    IN Department VARCHAR(20),
    IN Dept VARCHAR(200),
    IN Orderby VARCHAR(50),
    IN Format VARCHAR(20),
    IN Types VARCHAR(20),
    IN SICardType VARCHAR(20),
    IN Criteria1 VARCHAR(100),
    IN Filter1 VARCHAR(20),
    IN frname VARCHAR(200),
    IN Normal VARCHAR(5),
    IN Dropout VARCHAR(5),
    IN Leaving VARCHAR(5),
    IN Cancel VARCHAR(5),
    IN List VARCHAR(10),
    IN DLC VARCHAR(20),
    IN OFY VARCHAR(10),
    IN Type VARCHAR(10),
    IN StuAdmnNo VARCHAR(50),
    IN StuToAdmnNo VARCHAR(50),
    IN RSN VARCHAR(10),
    IN TeacherID VARCHAR(20),
    IN Mode VARCHAR(20),
    IN Ledger VARCHAR(20),
    -- The employee report wizard (Reports/Payroll/EmployeeWizard)
    IN ServiceType VARCHAR(20),
    IN Designation VARCHAR(20),
    -- The gate pass's date (dd/MM/yyyy) and a transport route
    IN GatePassDate VARCHAR(20),
    IN RouteID VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN LectureID VARCHAR(20),
    -- The feedback question of Masters/Event.aspx's print
    IN FeedbackID VARCHAR(20)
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
    ELSEIF Identity IN ('TptFeeReceiptPrint', 'TFeeReceiptPrint', 'FeeReceiptPrint', 'RefundReceiptPrint') THEN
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
    ELSEIF Identity IN ('StudentList', 'ClassSecList', 'HouseWiseList', 'ListForRemark', 'RepeaterList', 'SiblingList',
                        'StudentSummary', 'CSD', 'StudentDisabilityList', 'StudentDisabilityType', 'BirthDayList',
                        'AgeClassWise', 'AdmnRegister1', 'AdmnRegister2', 'AdmnSummary', 'DocNotSubmitted',
                        'DocNotSubmittedCurrent', 'AttendanceSummary', 'MailLabel') THEN
        -- Student report wizard (Reports/Student/StudentReportWizard.aspx): the year's students of the branch, the
        -- ticked classes and sections (comma lists, empty: all), of the statuses asked for (Normal / Dropout /
        -- Leaving / Cancel '1': studying / dropped out / left / cancelled; no flags: studying; cancelled admissions only
        -- with Cancel '1') and of the criterion's value (Criteria1 = a master's TableName, Filter1 = its ID; empty or '0': all).
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        DROP TEMPORARY TABLE IF EXISTS tmpRptStudent;
        CREATE TEMPORARY TABLE tmpRptStudent AS
        SELECT a.ID, a.AdmissionNo, a.SSrno, a.AdmissionDate, a.StudentName, a.FatherName, a.MotherName, a.FMobileNo,
               a.Gender, a.DOB, a.PAddress, a.RollNo, a.AdmitClassID, a.AdmitSectionID, a.HouseID, a.CasteID,
               a.AdmissionType, a.Disablityid, c.Class, c.OrderID AS ClassOrder, s.FullName AS Section,
               CASE WHEN a.Leaving THEN 'Leaving' WHEN a.DropOut THEN 'Dropout' ELSE 'Studying' END AS Status
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY
          AND (a.Cancel = FALSE OR Cancel = '1')
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND ((COALESCE(NULLIF(Normal, ''), IF(COALESCE(Dropout, '') = '1' OR COALESCE(Leaving, '') = '1', '0', '1')) = '1'
                    AND a.DropOut = FALSE AND a.Leaving = FALSE)
               OR (Dropout = '1' AND a.DropOut = TRUE)
               OR (Leaving = '1' AND a.Leaving = TRUE)
               OR (Cancel = '1' AND a.Cancel = TRUE))
          AND (NULLIF(NULLIF(Filter1, ''), '0') IS NULL
               OR (Criteria1 = 'House' AND a.HouseID = Filter1)
               OR (Criteria1 = 'Club' AND a.ClubID = Filter1)
               OR (Criteria1 = 'Caste' AND a.CasteID = Filter1)
               OR (Criteria1 = 'Stream' AND a.StreamID = Filter1)
               OR (Criteria1 = 'AdmissionCategory' AND a.AdmissionCategoryID = Filter1)
               OR (Criteria1 = 'BloodGroup' AND a.BloodGroupID = Filter1)
               OR (Criteria1 = 'Route' AND a.RouteID = Filter1));

        IF Identity IN ('StudentList', 'ClassSecList', 'MailLabel') THEN
            -- StudentList / ClassSecList: one row a student, by class, section and roll no.; MailLabel the same
            -- students' names and addresses.
            SELECT t.AdmissionNo, t.RollNo, t.StudentName, t.FatherName, t.MotherName, t.Class, t.Section, t.Gender,
                   DATE_FORMAT(t.DOB, '%d/%m/%Y') AS DOB, t.FMobileNo, t.PAddress AS Address, t.Status
            FROM tmpRptStudent t
            ORDER BY t.ClassOrder, t.Class, t.Section, t.RollNo, t.StudentName, t.ID;
        ELSEIF Identity = 'HouseWiseList' THEN
            SELECT COALESCE(h.FullName, '') AS House, t.AdmissionNo, t.StudentName, t.FatherName, t.Class, t.Section,
                   t.Gender, t.FMobileNo
            FROM tmpRptStudent t
            LEFT JOIN mstMasters h ON h.ID = t.HouseID
            ORDER BY h.FullName, t.ClassOrder, t.Class, t.Section, t.StudentName, t.ID;
        ELSEIF Identity = 'ListForRemark' THEN
            SELECT t.Class, t.Section, t.RollNo, t.AdmissionNo, t.StudentName, t.FatherName, '' AS Remark
            FROM tmpRptStudent t
            ORDER BY t.ClassOrder, t.Class, t.Section, t.RollNo, t.StudentName, t.ID;
        ELSEIF Identity = 'RepeaterList' THEN
            -- Students admitted to the same class in an earlier year under the same admission no.
            SELECT t.AdmissionNo, t.StudentName, t.FatherName, t.Class, t.Section, p.FY AS PreviousYear
            FROM tmpRptStudent t
            JOIN tblAdmission p ON p.AdmissionNo = t.AdmissionNo AND p.FY < FY AND p.AdmitClassID = t.AdmitClassID
            ORDER BY t.ClassOrder, t.Class, t.Section, t.StudentName, t.ID;
        ELSEIF Identity = 'SiblingList' THEN
            -- Students who share their father's mobile no. with another of the year's students (siblings).
            SELECT t.FMobileNo, t.FatherName, t.AdmissionNo, t.StudentName, t.Class, t.Section
            FROM tmpRptStudent t
            WHERE NULLIF(t.FMobileNo, '') IS NOT NULL
              AND EXISTS (SELECT 1 FROM tblAdmission o
                          WHERE o.FMobileNo = t.FMobileNo AND o.FY = FY AND o.ID <> t.ID AND o.Cancel = FALSE)
            ORDER BY t.FMobileNo, t.ClassOrder, t.StudentName, t.ID;
        ELSEIF Identity = 'StudentSummary' THEN
            SELECT t.Class, t.Section, SUM(t.Gender = 'Male') AS Boys, SUM(t.Gender = 'Female') AS Girls, COUNT(*) AS Total
            FROM tmpRptStudent t
            GROUP BY t.ClassOrder, t.Class, t.Section
            ORDER BY t.ClassOrder, t.Class, t.Section;
        ELSEIF Identity = 'CSD' THEN
            -- Class strength detail: new and old students (AdmissionType) and boys and girls of each class-section.
            SELECT t.Class, t.Section, SUM(t.AdmissionType = 'New') AS NewStudents,
                   SUM(COALESCE(t.AdmissionType, '') <> 'New') AS OldStudents,
                   SUM(t.Gender = 'Male') AS Boys, SUM(t.Gender = 'Female') AS Girls, COUNT(*) AS Total
            FROM tmpRptStudent t
            GROUP BY t.ClassOrder, t.Class, t.Section
            ORDER BY t.ClassOrder, t.Class, t.Section;
        ELSEIF Identity = 'StudentDisabilityList' THEN
            SELECT t.AdmissionNo, t.StudentName, t.FatherName, t.Class, t.Section, d.FullName AS Disability
            FROM tmpRptStudent t
            JOIN mstMasters d ON d.TableName = 'Disability' AND FIND_IN_SET(d.ID, REPLACE(t.Disablityid, ' ', '')) > 0
            ORDER BY t.ClassOrder, t.Class, t.Section, t.StudentName, d.FullName;
        ELSEIF Identity = 'StudentDisabilityType' THEN
            SELECT d.FullName AS Disability, COUNT(*) AS Students
            FROM tmpRptStudent t
            JOIN mstMasters d ON d.TableName = 'Disability' AND FIND_IN_SET(d.ID, REPLACE(t.Disablityid, ' ', '')) > 0
            GROUP BY d.FullName
            ORDER BY d.FullName;
        ELSEIF Identity = 'BirthDayList' THEN
            -- Birthdays (day and month) from FD to TD.
            SELECT t.AdmissionNo, t.StudentName, t.Class, t.Section, DATE_FORMAT(t.DOB, '%d/%m/%Y') AS DOB, t.FMobileNo
            FROM tmpRptStudent t
            WHERE t.DOB IS NOT NULL
              AND (vFD IS NULL OR vTD IS NULL
                   OR (DATE_FORMAT(vFD, '%m%d') <= DATE_FORMAT(vTD, '%m%d')
                       AND DATE_FORMAT(t.DOB, '%m%d') BETWEEN DATE_FORMAT(vFD, '%m%d') AND DATE_FORMAT(vTD, '%m%d'))
                   OR (DATE_FORMAT(vFD, '%m%d') > DATE_FORMAT(vTD, '%m%d')
                       AND (DATE_FORMAT(t.DOB, '%m%d') >= DATE_FORMAT(vFD, '%m%d') OR DATE_FORMAT(t.DOB, '%m%d') <= DATE_FORMAT(vTD, '%m%d'))))
            ORDER BY DATE_FORMAT(t.DOB, '%m%d'), t.StudentName, t.ID;
        ELSEIF Identity = 'AgeClassWise' THEN
            -- Each class's students by their age in whole years on TD (today when none).
            SELECT t.Class, TIMESTAMPDIFF(YEAR, t.DOB, COALESCE(vTD, CURDATE())) AS Age,
                   SUM(t.Gender = 'Male') AS Boys, SUM(t.Gender = 'Female') AS Girls, COUNT(*) AS Total
            FROM tmpRptStudent t
            WHERE t.DOB IS NOT NULL
            GROUP BY t.ClassOrder, t.Class, TIMESTAMPDIFF(YEAR, t.DOB, COALESCE(vTD, CURDATE()))
            ORDER BY t.ClassOrder, t.Class, Age;
        ELSEIF Identity IN ('AdmnRegister1', 'AdmnRegister2') THEN
            -- The admission register: the students admitted from FD to TD.
            SELECT t.AdmissionNo, t.SSrno, DATE_FORMAT(t.AdmissionDate, '%d/%m/%Y') AS AdmissionDate, t.StudentName,
                   t.FatherName, t.MotherName, DATE_FORMAT(t.DOB, '%d/%m/%Y') AS DOB, t.Gender, t.Class, t.Section,
                   ca.FullName AS Caste, t.PAddress AS Address, t.FMobileNo, t.Status
            FROM tmpRptStudent t
            LEFT JOIN mstMasters ca ON ca.ID = t.CasteID
            WHERE (vFD IS NULL OR t.AdmissionDate >= vFD) AND (vTD IS NULL OR t.AdmissionDate <= vTD)
            ORDER BY t.AdmissionDate, t.AdmissionNo, t.ID;
        ELSEIF Identity = 'AdmnSummary' THEN
            SELECT t.Class, t.Section, COUNT(*) AS Admissions, SUM(t.Gender = 'Male') AS Boys, SUM(t.Gender = 'Female') AS Girls
            FROM tmpRptStudent t
            WHERE (vFD IS NULL OR t.AdmissionDate >= vFD) AND (vTD IS NULL OR t.AdmissionDate <= vTD)
            GROUP BY t.ClassOrder, t.Class, t.Section
            ORDER BY t.ClassOrder, t.Class, t.Section;
        ELSEIF Identity IN ('DocNotSubmitted', 'DocNotSubmittedCurrent') THEN
            -- Students with documents (1-10) not uploaded; DocNotSubmittedCurrent: only the year's new students
            -- (no admission of the same no. in an earlier year).
            SELECT t.AdmissionNo, t.StudentName, t.Class, t.Section, COUNT(dc.ID) AS Submitted, 10 - COUNT(dc.ID) AS NotSubmitted
            FROM tmpRptStudent t
            LEFT JOIN tblAdmissionDocument dc ON dc.AdmissionID = t.ID
            WHERE Identity = 'DocNotSubmitted'
               OR NOT EXISTS (SELECT 1 FROM tblAdmission p WHERE p.AdmissionNo = t.AdmissionNo AND p.FY < FY)
            GROUP BY t.ID, t.AdmissionNo, t.StudentName, t.ClassOrder, t.Class, t.Section
            HAVING COUNT(dc.ID) < 10
            ORDER BY t.ClassOrder, t.Class, t.Section, t.StudentName, t.ID;
        ELSEIF Identity = 'AttendanceSummary' THEN
            -- Days marked present ('P'), absent ('A') and on leave ('L') in the attendance months from FD's to TD's.
            SET vFrom = (MONTH(COALESCE(vFD, CURDATE())) + 8) % 12;
            SET vTo = (MONTH(COALESCE(vTD, vFD, CURDATE())) + 8) % 12;
            SELECT t.AdmissionNo, t.StudentName, t.Class, t.Section,
                   COALESCE(SUM((sa.`1` <=> 'P') + (sa.`2` <=> 'P') + (sa.`3` <=> 'P') + (sa.`4` <=> 'P') + (sa.`5` <=> 'P') + (sa.`6` <=> 'P') +
                       (sa.`7` <=> 'P') + (sa.`8` <=> 'P') + (sa.`9` <=> 'P') + (sa.`10` <=> 'P') + (sa.`11` <=> 'P') + (sa.`12` <=> 'P') +
                       (sa.`13` <=> 'P') + (sa.`14` <=> 'P') + (sa.`15` <=> 'P') + (sa.`16` <=> 'P') + (sa.`17` <=> 'P') + (sa.`18` <=> 'P') +
                       (sa.`19` <=> 'P') + (sa.`20` <=> 'P') + (sa.`21` <=> 'P') + (sa.`22` <=> 'P') + (sa.`23` <=> 'P') + (sa.`24` <=> 'P') +
                       (sa.`25` <=> 'P') + (sa.`26` <=> 'P') + (sa.`27` <=> 'P') + (sa.`28` <=> 'P') + (sa.`29` <=> 'P') + (sa.`30` <=> 'P') +
                       (sa.`31` <=> 'P')), 0) AS Present,
                   COALESCE(SUM((sa.`1` <=> 'A') + (sa.`2` <=> 'A') + (sa.`3` <=> 'A') + (sa.`4` <=> 'A') + (sa.`5` <=> 'A') + (sa.`6` <=> 'A') +
                       (sa.`7` <=> 'A') + (sa.`8` <=> 'A') + (sa.`9` <=> 'A') + (sa.`10` <=> 'A') + (sa.`11` <=> 'A') + (sa.`12` <=> 'A') +
                       (sa.`13` <=> 'A') + (sa.`14` <=> 'A') + (sa.`15` <=> 'A') + (sa.`16` <=> 'A') + (sa.`17` <=> 'A') + (sa.`18` <=> 'A') +
                       (sa.`19` <=> 'A') + (sa.`20` <=> 'A') + (sa.`21` <=> 'A') + (sa.`22` <=> 'A') + (sa.`23` <=> 'A') + (sa.`24` <=> 'A') +
                       (sa.`25` <=> 'A') + (sa.`26` <=> 'A') + (sa.`27` <=> 'A') + (sa.`28` <=> 'A') + (sa.`29` <=> 'A') + (sa.`30` <=> 'A') +
                       (sa.`31` <=> 'A')), 0) AS Absent,
                   COALESCE(SUM((sa.`1` <=> 'L') + (sa.`2` <=> 'L') + (sa.`3` <=> 'L') + (sa.`4` <=> 'L') + (sa.`5` <=> 'L') + (sa.`6` <=> 'L') +
                       (sa.`7` <=> 'L') + (sa.`8` <=> 'L') + (sa.`9` <=> 'L') + (sa.`10` <=> 'L') + (sa.`11` <=> 'L') + (sa.`12` <=> 'L') +
                       (sa.`13` <=> 'L') + (sa.`14` <=> 'L') + (sa.`15` <=> 'L') + (sa.`16` <=> 'L') + (sa.`17` <=> 'L') + (sa.`18` <=> 'L') +
                       (sa.`19` <=> 'L') + (sa.`20` <=> 'L') + (sa.`21` <=> 'L') + (sa.`22` <=> 'L') + (sa.`23` <=> 'L') + (sa.`24` <=> 'L') +
                       (sa.`25` <=> 'L') + (sa.`26` <=> 'L') + (sa.`27` <=> 'L') + (sa.`28` <=> 'L') + (sa.`29` <=> 'L') + (sa.`30` <=> 'L') +
                       (sa.`31` <=> 'L')), 0) AS `Leave`
            FROM tmpRptStudent t
            LEFT JOIN tblStudentAttendance sa
                   ON sa.AdmissionID = t.ID AND sa.FY = FY AND (sa.MonthID + 8) % 12 BETWEEN vFrom AND vTo
            GROUP BY t.ID, t.AdmissionNo, t.StudentName, t.ClassOrder, t.Class, t.Section
            ORDER BY t.ClassOrder, t.Class, t.Section, t.StudentName, t.ID;
        END IF;
        DROP TEMPORARY TABLE IF EXISTS tmpRptStudent;

    ELSEIF Identity IN ('Cancel', 'Dropout', 'Leaving') THEN
        -- The branch's cancelled admissions / dropped-out / left students (the classes and sections ticked; empty:
        -- all) whose date (CancelDate / DropOutDate / LeavingDate; none: the admission date) falls from FD to TD;
        -- of the year, and for Leaving with OFY other than 'True' of every year.
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT a.FY, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section,
               DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate,
               DATE_FORMAT(CASE Identity WHEN 'Cancel' THEN a.CancelDate WHEN 'Dropout' THEN a.DropOutDate ELSE a.LeavingDate END,
                           '%d/%m/%Y') AS StatusDate
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE (a.FY = FY OR (Identity = 'Leaving' AND COALESCE(OFY, '') <> 'True'))
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND ((Identity = 'Cancel' AND a.Cancel = TRUE)
               OR (Identity = 'Dropout' AND a.DropOut = TRUE AND a.Cancel = FALSE)
               OR (Identity = 'Leaving' AND a.Leaving = TRUE AND a.Cancel = FALSE))
          AND (vFD IS NULL OR COALESCE(CASE Identity WHEN 'Cancel' THEN a.CancelDate WHEN 'Dropout' THEN a.DropOutDate
                                        ELSE a.LeavingDate END, a.AdmissionDate) >= vFD)
          AND (vTD IS NULL OR COALESCE(CASE Identity WHEN 'Cancel' THEN a.CancelDate WHEN 'Dropout' THEN a.DropOutDate
                                        ELSE a.LeavingDate END, a.AdmissionDate) <= vTD)
        ORDER BY a.FY, c.OrderID, c.Class, s.FullName, a.StudentName, a.ID;

    ELSEIF Identity = 'StudentNotPro' THEN
        -- Students of the year before FY (its text one year back) of the branch and classes ticked (their class
        -- then) who have no admission in FY under the same admission no.
        SELECT a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section, a.FY
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = CONCAT(CAST(LEFT(FY, 4) AS SIGNED) - 1, '-', LEFT(FY, 4))
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND NOT EXISTS (SELECT 1 FROM tblAdmission n WHERE n.AdmissionNo = a.AdmissionNo AND n.FY = FY)
        ORDER BY c.OrderID, c.Class, s.FullName, a.StudentName, a.ID;

    ELSEIF Identity = 'StudentHistory' THEN
        -- Every year's admission of the admission no. StuAdmnNo.
        SELECT a.FY, a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section,
               DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate,
               CASE WHEN a.Cancel THEN 'Cancelled' WHEN a.Leaving THEN 'Leaving' WHEN a.DropOut THEN 'Dropout' ELSE 'Studying' END AS Status
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.AdmissionNo = StuAdmnNo
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
        ORDER BY a.FY, a.ID;

    ELSEIF Identity IN ('SICard', 'SICardQR') THEN
        -- Identity cards of the year's studying students: the admission nos. from StuAdmnNo to StuToAdmnNo (one
        -- when only StuAdmnNo is given), else the classes and sections ticked; SICardType the side printed.
        SELECT a.AdmissionNo, a.StudentName, a.FatherName, c.Class, s.FullName AS Section,
               DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB, a.FMobileNo, a.PAddress AS Address, a.SPhotoURl AS Photo,
               b.FullName AS BranchName, COALESCE(NULLIF(SICardType, ''), 'FRONT') AS CardSide, a.FY
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(StuAdmnNo, '') IS NULL
               OR (NULLIF(StuToAdmnNo, '') IS NULL AND a.AdmissionNo = StuAdmnNo)
               OR (NULLIF(StuToAdmnNo, '') IS NOT NULL AND a.AdmissionNo BETWEEN StuAdmnNo AND StuToAdmnNo))
          AND (NULLIF(StuAdmnNo, '') IS NOT NULL OR NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(StuAdmnNo, '') IS NOT NULL OR NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
        ORDER BY c.OrderID, c.Class, s.FullName, a.AdmissionNo, a.ID;

    ELSEIF Identity IN ('CharacterCertificate', 'BonafideCertificate', 'ProvisionalCertificate') THEN
        -- The certificate of the student of the year whose admission no. is StuAdmnNo (RSN: CC character, BC bonafide).
        SELECT a.AdmissionNo, a.SSrno, a.StudentName, a.FatherName, a.MotherName, DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB,
               a.Gender, c.Class, s.FullName AS Section, DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate,
               a.PAddress AS Address, b.FullName AS BranchName, a.FY, RSN AS Certificate,
               DATE_FORMAT(CURDATE(), '%d/%m/%Y') AS IssueDate
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstBranch b ON b.ID = a.BranchID
        WHERE a.FY = FY AND a.AdmissionNo = StuAdmnNo AND a.Cancel = FALSE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID);

    ELSEIF Identity IN ('RegistrationList', 'RegistrationPoints', 'RegistrationSummary') THEN
        -- Registrations for admission of the year and branch dated FD to TD, of the classes ticked (empty: all):
        -- one row each (RegistrationPoints: with the branch's admission criteria points they can be given), or
        -- (RegistrationSummary) their count by class.
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        IF Identity = 'RegistrationSummary' THEN
            SELECT c.Class, COUNT(*) AS Registrations
            FROM tblRegistration r
            LEFT JOIN mstClass c ON c.ID = r.ClassID
            WHERE r.FY = FY
              AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR r.BranchID = BranchID)
              AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(r.ClassID, ClassID) > 0)
              AND (vFD IS NULL OR r.RegDate >= vFD) AND (vTD IS NULL OR r.RegDate <= vTD)
            GROUP BY c.OrderID, c.Class
            ORDER BY c.OrderID, c.Class;
        ELSE
            SELECT r.RegnNo, DATE_FORMAT(r.RegDate, '%d/%m/%Y') AS RegDate, r.StudentName, r.FatherName, c.Class,
                   r.Gender, DATE_FORMAT(r.DOB, '%d/%m/%Y') AS DOB, r.FMobileNo
            FROM tblRegistration r
            LEFT JOIN mstClass c ON c.ID = r.ClassID
            WHERE r.FY = FY
              AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR r.BranchID = BranchID)
              AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(r.ClassID, ClassID) > 0)
              AND (vFD IS NULL OR r.RegDate >= vFD) AND (vTD IS NULL OR r.RegDate <= vTD)
            ORDER BY r.RegDate, r.RegnNo, r.ID;
        END IF;

    ELSEIF Identity IN ('AdmEnquiry', 'Enquiry') THEN
        -- Admission enquiries left from FD to TD.
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT DATE_FORMAT(e.EnquiryDate, '%d/%m/%Y') AS EnquiryDate, e.StudentName, e.Class, e.FatherName, e.MobileNO,
               e.Address, e.CurrentSchoolName, e.ReferenceBY, e.DateofBirth
        FROM tblAdmissionEnquiry e
        WHERE (vFD IS NULL OR COALESCE(e.EnquiryDate, DATE(e.EntryDate)) >= vFD)
          AND (vTD IS NULL OR COALESCE(e.EnquiryDate, DATE(e.EntryDate)) <= vTD)
        ORDER BY COALESCE(e.EnquiryDate, DATE(e.EntryDate)), e.ID;

    ELSEIF Identity IN ('SmsHistory', 'SmsHistorySummary') THEN
        -- Messages sent from FD to TD to the year's students of the branch (the admission no. StuAdmnNo only when
        -- given): each message, or (SmsHistorySummary) their count a student.
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        IF Identity = 'SmsHistorySummary' THEN
            SELECT a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, COUNT(*) AS Messages
            FROM tblMessageLog m
            JOIN tblAdmission a ON a.AdmissionNo = m.AdmissionNo AND a.FY = FY
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
              AND (NULLIF(StuAdmnNo, '') IS NULL OR m.AdmissionNo = StuAdmnNo)
              AND (vFD IS NULL OR DATE(m.SendDate) >= vFD) AND (vTD IS NULL OR DATE(m.SendDate) <= vTD)
            GROUP BY a.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName
            ORDER BY a.StudentName, a.ID;
        ELSE
            SELECT DATE_FORMAT(m.SendDate, '%d/%m/%Y %H:%i') AS SendDate, a.AdmissionNo, a.StudentName, c.Class,
                   s.FullName AS Section, m.MobileNo, m.Message, m.Type
            FROM tblMessageLog m
            JOIN tblAdmission a ON a.AdmissionNo = m.AdmissionNo AND a.FY = FY
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
              AND (NULLIF(StuAdmnNo, '') IS NULL OR m.AdmissionNo = StuAdmnNo)
              AND (vFD IS NULL OR DATE(m.SendDate) >= vFD) AND (vTD IS NULL OR DATE(m.SendDate) <= vTD)
            ORDER BY m.SendDate, m.ID;
        END IF;

    ELSEIF Identity IN ('StudentGatePassList', 'ParentRequest', 'ParentComplaint', 'PTMAttendanceSummary') THEN
        -- Student notes (tblStudentGatePass) dated FD to TD of the year's students of the branch (classes and
        -- sections ticked; empty: all): gate passes ('SGATEPASS'), parents' requests ('REQUEST') and complaints
        -- ('COMPLAINT') one row each; PTMAttendanceSummary the parents met at PTMs ('PTM') by class-section.
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        IF Identity = 'PTMAttendanceSummary' THEN
            SELECT c.Class, s.FullName AS Section, COUNT(DISTINCT a.ID) AS Students,
                   COUNT(DISTINCT g.AdmissionID) AS Attended, COUNT(DISTINCT a.ID) - COUNT(DISTINCT g.AdmissionID) AS NotAttended
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN tblStudentGatePass g ON g.AdmissionID = a.ID AND g.GPRCANType = 'PTM'
                  AND (vFD IS NULL OR g.Date >= vFD) AND (vTD IS NULL OR g.Date <= vTD)
            WHERE a.FY = FY AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
              AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
            GROUP BY c.OrderID, c.Class, s.FullName
            ORDER BY c.OrderID, c.Class, s.FullName;
        ELSE
            SELECT DATE_FORMAT(g.Date, '%d/%m/%Y') AS `Date`, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section,
                   g.PersonName, g.MobileNo, g.Subject, g.Description
            FROM tblStudentGatePass g
            JOIN tblAdmission a ON a.ID = g.AdmissionID
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE g.GPRCANType = CASE Identity WHEN 'StudentGatePassList' THEN 'SGATEPASS' WHEN 'ParentRequest' THEN 'REQUEST'
                                 ELSE 'COMPLAINT' END
              AND a.FY = FY
              AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
              AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
              AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
              AND (vFD IS NULL OR g.Date >= vFD) AND (vTD IS NULL OR g.Date <= vTD)
            ORDER BY g.Date, g.ID;
        END IF;

    ELSEIF Identity = 'ExpiredCertificate' THEN
        -- Documents (tblAdmissionDocument) of the year's students of the branch (classes and sections ticked) uploaded
        -- on or before FD ("expired till date").
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SELECT a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, dc.DocNo,
               DATE_FORMAT(dc.EntryDate, '%d/%m/%Y') AS UploadedOn
        FROM tblAdmissionDocument dc
        JOIN tblAdmission a ON a.ID = dc.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (vFD IS NULL OR DATE(dc.EntryDate) <= vFD)
        ORDER BY c.OrderID, c.Class, s.FullName, a.StudentName, dc.DocNo;

    ELSEIF Identity IN ('SalaryRegister', 'SalaryDetail', 'SalarySlip', 'SalarySummary', 'SalaryForBank', 'GrandSummary',
                        'PayRegisterGrandSummary') THEN
        -- Payroll report wizard's salary reports: the salaries generated (tblSalary, tblSalaryDetails) of the year FY
        -- for the month Month (its number, or its name as GrandSummary and PayRegisterGrandSummary send it) of the
        -- branch's staff (EmpID / Department '0' or empty: all), by code or name (Orderby 'EmpName'):
        --   SalaryRegister  table 0 a row an employee (days, earnings, deductions, net pay); table 1 their pay heads
        --   SalaryDetail    a row an employee's pay head
        --   SalarySlip      table 0 each employee's slip heading with the salary account; table 1 the slips' heads
        --   SalarySummary   a row a department: employees, earnings, deductions, net pay
        --   SalaryForBank   the net pay to each employee's bank account
        --   GrandSummary    a row a pay head: its total; PayRegisterGrandSummary the same by department
        SET vFrom = IF(Month REGEXP '^[0-9]+$', CAST(Month AS SIGNED),
                       MONTH(STR_TO_DATE(CONCAT('1 ', Month, ' 2000'), '%d %M %Y')));
        DROP TEMPORARY TABLE IF EXISTS tmpRptSalary;
        CREATE TEMPORARY TABLE tmpRptSalary AS
        SELECT sl.EmpID, sl.PayMonth, sl.FY, e.EmpCode, e.EmpFullName, d.FullName AS Department, dg.FullName AS Designation,
               bk.FullName AS Bank, e.BankAccountNo, sl.MonthDays, sl.PaidDays, sl.Earnings, sl.Deductions, sl.NetPay,
               DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (sl.PayMonth - 1) MONTH, '%M') AS MonthName,
               CASE WHEN Orderby = 'EmpName' THEN e.EmpFullName ELSE e.EmpCode END AS SortKey
        FROM tblSalary sl
        JOIN mstEmployee e ON e.ID = sl.EmpID
        LEFT JOIN mstMasters d ON d.ID = e.DepartmentID
        LEFT JOIN mstMasters dg ON dg.ID = e.DesignationID
        LEFT JOIN mstMasters bk ON bk.ID = e.Bank
        WHERE sl.FY = FY AND sl.PayMonth = vFrom
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR COALESCE(sl.BranchID, e.BranchID) IS NULL
               OR COALESCE(sl.BranchID, e.BranchID) = BranchID)
          AND (NULLIF(NULLIF(EmpID, ''), '0') IS NULL OR sl.EmpID = EmpID)
          AND (NULLIF(NULLIF(Department, ''), '0') IS NULL OR e.DepartmentID = Department);

        IF Identity IN ('SalaryRegister', 'SalarySlip') THEN
            SELECT t.EmpCode, t.EmpFullName, t.Department, t.Designation, t.Bank, t.BankAccountNo, t.MonthName,
                   t.MonthDays, t.PaidDays, t.Earnings, t.Deductions, t.NetPay
            FROM tmpRptSalary t
            ORDER BY t.SortKey, t.EmpFullName, t.EmpID;
        END IF;
        IF Identity IN ('SalaryRegister', 'SalaryDetail', 'SalarySlip') THEN
            SELECT t.EmpCode, t.EmpFullName, t.Department, t.MonthName, h.PayCode, h.PayDesc, sd.PayType, sd.Amount
            FROM tmpRptSalary t
            JOIN tblSalaryDetails sd ON sd.EmpID = t.EmpID AND sd.PayMonth = t.PayMonth AND sd.FY = t.FY
            JOIN mstPayHeads h ON h.ID = sd.PayHeadID
            ORDER BY t.SortKey, t.EmpFullName, t.EmpID, sd.PayType = 'Deduction', h.PrintOrderInPaySlip, h.PayCode;
        ELSEIF Identity = 'SalarySummary' THEN
            SELECT COALESCE(t.Department, '') AS Department, COUNT(*) AS Employees, SUM(t.Earnings) AS Earnings,
                   SUM(t.Deductions) AS Deductions, SUM(t.NetPay) AS NetPay
            FROM tmpRptSalary t
            GROUP BY t.Department
            ORDER BY t.Department;
        ELSEIF Identity = 'SalaryForBank' THEN
            SELECT t.EmpCode, t.EmpFullName, t.Bank, t.BankAccountNo, t.NetPay, t.MonthName
            FROM tmpRptSalary t
            ORDER BY t.SortKey, t.EmpFullName, t.EmpID;
        ELSEIF Identity IN ('GrandSummary', 'PayRegisterGrandSummary') THEN
            SELECT IF(Identity = 'PayRegisterGrandSummary', COALESCE(t.Department, ''), '') AS Department,
                   h.PayCode, h.PayDesc, sd.PayType, SUM(sd.Amount) AS Amount, COUNT(DISTINCT t.EmpID) AS Employees
            FROM tmpRptSalary t
            JOIN tblSalaryDetails sd ON sd.EmpID = t.EmpID AND sd.PayMonth = t.PayMonth AND sd.FY = t.FY
            JOIN mstPayHeads h ON h.ID = sd.PayHeadID
            GROUP BY IF(Identity = 'PayRegisterGrandSummary', COALESCE(t.Department, ''), ''), h.ID, h.PayCode, h.PayDesc,
                     sd.PayType, h.PrintOrderInPaySlip
            ORDER BY Department, sd.PayType = 'Deduction', h.PrintOrderInPaySlip, h.PayCode;
        END IF;
        DROP TEMPORARY TABLE IF EXISTS tmpRptSalary;

    ELSEIF Identity IN ('EmployeeList', 'EmpIcard') THEN
        -- Payroll report wizard: the branch's staff (EmpID / Department '0' or empty: all), by code or name (Orderby
        -- 'EmpName'); EmpIcard with the branch's name and the card's side (SICardType).
        SELECT e.EmpCode, e.EmpFullName, d.FullName AS Department, e.ServiceType, e.EmpMobileNo1,
               DATE_FORMAT(e.DateBirth, '%d/%m/%Y') AS DateBirth, b.FullName AS BranchName,
               COALESCE(NULLIF(SICardType, ''), 'FRONT') AS CardSide
        FROM mstEmployee e
        LEFT JOIN mstMasters d ON d.ID = e.DepartmentID
        LEFT JOIN mstBranch b ON b.ID = e.BranchID
        WHERE (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID)
          AND (NULLIF(NULLIF(EmpID, ''), '0') IS NULL OR e.ID = EmpID)
          AND (NULLIF(NULLIF(Department, ''), '0') IS NULL OR e.DepartmentID = Department)
          AND (NULLIF(NULLIF(Designation, ''), '0') IS NULL OR e.DesignationID = Designation)
        ORDER BY CASE WHEN Orderby = 'EmpName' THEN e.EmpFullName ELSE e.EmpCode END, e.EmpFullName, e.ID;

    ELSEIF Identity = 'PayStructure' THEN
        -- Each of the staff's active pay heads in force (the newest effective date of each head), Earning heads
        -- first (Types 'WihtoutDed': the same heads).
        SELECT e.EmpCode, e.EmpFullName, d.FullName AS Department, h.PayCode, h.PayDesc, h.PayType,
               COALESCE(NULLIF(ps.PayEquation, ''), h.PayEquation) AS PayEquation,
               DATE_FORMAT(ps.EffectiveDate, '%d/%m/%Y') AS EffectiveDate
        FROM mstPayStructure ps
        JOIN mstEmployee e ON e.ID = ps.EmpID
        JOIN mstPayHeads h ON h.ID = ps.PayHeadID
        LEFT JOIN mstMasters d ON d.ID = e.DepartmentID
        WHERE ps.Active = TRUE AND h.Active = TRUE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID)
          AND (NULLIF(NULLIF(EmpID, ''), '0') IS NULL OR e.ID = EmpID)
          AND (NULLIF(NULLIF(Department, ''), '0') IS NULL OR e.DepartmentID = Department)
          AND NOT EXISTS (SELECT 1 FROM mstPayStructure n
                          WHERE n.EmpID = ps.EmpID AND n.PayHeadID = ps.PayHeadID AND n.Active = TRUE
                            AND COALESCE(n.EffectiveDate, '1900-01-01') > COALESCE(ps.EffectiveDate, '1900-01-01'))
        ORDER BY CASE WHEN Orderby = 'EmpName' THEN e.EmpFullName ELSE e.EmpCode END, e.ID,
                 h.PayType = 'Deduction', h.PrintOrderInPaySlip, h.PayCode;

    ELSEIF Identity IN ('TeacherList', 'TTSubjectList') THEN
        -- Time table reports (elsaTec/TimeTableReportWizard.aspx): the teachers (TeacherID '0' or empty: all) with
        -- the class-section they are class teacher of and their subject; TTSubjectList the subjects.
        IF Identity = 'TeacherList' THEN
            SELECT t.TeacherCode, t.TeacherName, IF(t.ClassTeacher = 1, CONCAT(c.ClassCode, '-', s.Section), '') AS ClassTeacherOf,
                   sb.SubjectName
            FROM TTmstTeacher t
            LEFT JOIN TTmstClass c ON c.ID = t.ClassID
            LEFT JOIN TTmstSection s ON s.ID = t.SectionID
            LEFT JOIN TTmstSubject sb ON sb.ID = t.SubjectID
            WHERE NULLIF(NULLIF(TeacherID, ''), '0') IS NULL OR t.ID = TeacherID
            ORDER BY t.TeacherCode, t.ID;
        ELSE
            SELECT sb.SubjectCode, sb.SubjectName
            FROM TTmstSubject sb
            ORDER BY sb.SubjectName, sb.ID;
        END IF;

    ELSEIF Identity IN ('ClassTimeTable', 'TeacherTimeTable') THEN
        -- The week's time table, a row a period, a column a day: of a class-section (ClassID, SectionID; '0': all
        -- sections / classes) each cell the subject and teacher; of a teacher (TeacherID) the class-section and subject.
        SELECT p.ClassCode, p.Section, p.TeacherCode, p.Period,
               GROUP_CONCAT(IF(p.Day = 'Mon', p.Cell, NULL) SEPARATOR ', ') AS Mon,
               GROUP_CONCAT(IF(p.Day = 'Tue', p.Cell, NULL) SEPARATOR ', ') AS Tue,
               GROUP_CONCAT(IF(p.Day = 'Wed', p.Cell, NULL) SEPARATOR ', ') AS Wed,
               GROUP_CONCAT(IF(p.Day = 'Thu', p.Cell, NULL) SEPARATOR ', ') AS Thu,
               GROUP_CONCAT(IF(p.Day = 'Fri', p.Cell, NULL) SEPARATOR ', ') AS Fri,
               GROUP_CONCAT(IF(p.Day = 'Sat', p.Cell, NULL) SEPARATOR ', ') AS Sat,
               GROUP_CONCAT(IF(p.Day = 'Sun', p.Cell, NULL) SEPARATOR ', ') AS Sun
        FROM (
            SELECT IF(Identity = 'ClassTimeTable', c.ClassCode, '') AS ClassCode, IF(Identity = 'ClassTimeTable', s.Section, '') AS Section,
                   IF(Identity = 'TeacherTimeTable', t.TeacherCode, '') AS TeacherCode, al.Day, al.Period,
                   IF(Identity = 'ClassTimeTable', CONCAT(COALESCE(sb.SubjectName, ''), ' (', t.TeacherCode, ')'),
                      CONCAT(c.ClassCode, '-', s.Section, ' ', COALESCE(sb.SubjectName, ''))) AS Cell
            FROM TTtblAllocation al
            JOIN TTmstClass c ON c.ID = al.ClassID
            JOIN TTmstSection s ON s.ID = al.SectionID
            JOIN TTmstTeacher t ON t.ID = al.TeacherID
            LEFT JOIN TTmstSubject sb ON sb.ID = al.SubjectID
            WHERE (Identity = 'ClassTimeTable'
                   AND (NULLIF(NULLIF(ClassID, ''), '0') IS NULL OR al.ClassID = ClassID)
                   AND (NULLIF(NULLIF(SectionID, ''), '0') IS NULL OR al.SectionID = SectionID))
               OR (Identity = 'TeacherTimeTable' AND (NULLIF(NULLIF(TeacherID, ''), '0') IS NULL OR al.TeacherID = TeacherID))
        ) p
        GROUP BY p.ClassCode, p.Section, p.TeacherCode, p.Period
        ORDER BY p.ClassCode, p.Section, p.TeacherCode, p.Period;

    ELSEIF Identity = 'FreePeriod' THEN
        -- Each teacher's (TeacherID '0' or empty: all) periods allotted and free in the week, the week being every
        -- day-period the time table uses.
        SELECT t.TeacherCode, t.TeacherName,
               (SELECT COUNT(*) FROM (SELECT DISTINCT x.Day, x.Period FROM TTtblAllocation x) w) AS WeekPeriods,
               (SELECT COUNT(DISTINCT y.Day, y.Period) FROM TTtblAllocation y WHERE y.TeacherID = t.ID) AS Allotted,
               (SELECT COUNT(*) FROM (SELECT DISTINCT x.Day, x.Period FROM TTtblAllocation x) w)
                 - (SELECT COUNT(DISTINCT y.Day, y.Period) FROM TTtblAllocation y WHERE y.TeacherID = t.ID) AS FreePeriods
        FROM TTmstTeacher t
        WHERE NULLIF(NULLIF(TeacherID, ''), '0') IS NULL OR t.ID = TeacherID
        ORDER BY t.TeacherCode, t.ID;

    ELSEIF Identity = 'AccList' THEN
        -- Account reports (Reports/Account/AccountReportWizard.aspx): the year's payment (Types 'P') or receipt ('R')
        -- vouchers dated FD to TD, of the mode (Mode 'All': any) and ledger (Ledger '0' or empty: any).
        SET vFD = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
        SET vTD = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
        SELECT v.VoucherNo, DATE_FORMAT(v.Voucherdate, '%d/%m/%Y') AS Voucherdate, v.Amountgivento, l.FullName AS LedgerName,
               v.Amount, v.Paymentmode, bk.FullName AS Bank, v.Chequeno, v.Description
        FROM tblVoucher v
        LEFT JOIN mstMasters l ON l.ID = v.Vendorid
        LEFT JOIN mstMasters bk ON bk.ID = v.Bankid
        WHERE v.FY = FY
          AND v.Type = Types
          AND (vFD IS NULL OR v.Voucherdate >= vFD) AND (vTD IS NULL OR v.Voucherdate <= vTD)
          AND (NULLIF(Mode, '') IS NULL OR Mode = 'All' OR v.Paymentmode = Mode)
          AND (NULLIF(NULLIF(Ledger, ''), '0') IS NULL OR v.Vendorid = Ledger)
        ORDER BY v.Voucherdate, v.VoucherNo, v.ID;
    ELSEIF Identity IN ('EmpAttendancePunchDetails', 'AttendanceDetails', 'EmpAttendanceSummary', 'Attreport') THEN
        -- Staff attendance from the punches (Reports/Payroll/EmployeeWizard): the days FD..TD (dd/MM/yyyy) of
        -- EmpAttendancePunchDetails, else the month FD (1-12; Attreport: the month's name in Month) of the year FY. The
        -- branch's staff (EmpID, Department, ServiceType '0' or empty: all; not left before the first day), by code
        -- (Orderby 'EmpCode') or name. A day's Status: 'P' punched, 'S' Sunday, 'H' holiday (mstAttHoliday), 'A'
        -- absent, '' for days to come.
        --   EmpAttendancePunchDetails / AttendanceDetails  a row a day: EmpCode, EmpFullName, Department, AttendanceDate,
        --       DayName, PunchIn, PunchOut, Status (Criteria1 'Present' / 'Absent': only those days)
        --   EmpAttendanceSummary  a row an employee: EmpCode, EmpFullName, Department, Month, WorkingDays, PresentDays,
        --       AbsentDays
        --   Attreport  a row an employee: EmpCode, EmpFullName, Department, Month, the days "1".."31", PresentDays,
        --       AbsentDays
        BEGIN
            DECLARE vStart DATE DEFAULT NULL;
            DECLARE vEnd DATE DEFAULT NULL;
            DECLARE vMonth INT DEFAULT NULL;
            IF Identity = 'EmpAttendancePunchDetails' THEN
                SET vStart = STR_TO_DATE(NULLIF(FD, ''), '%d/%m/%Y');
                SET vEnd = STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y');
            ELSE
                SET vMonth = IF(Identity = 'Attreport', MONTH(STR_TO_DATE(CONCAT('1 ', Month, ' 2000'), '%d %M %Y')),
                                CAST(NULLIF(FD, '') AS INT));
                IF vMonth BETWEEN 1 AND 12 THEN
                    SET vStart = MAKEDATE(CAST(LEFT(FY, 4) AS INT) + IF(vMonth < 4, 1, 0), 1) + INTERVAL (vMonth - 1) MONTH;
                    SET vEnd = LAST_DAY(vStart);
                END IF;
            END IF;

            DROP TEMPORARY TABLE IF EXISTS tmpRptAtt;
            CREATE TEMPORARY TABLE tmpRptAtt AS
            WITH RECURSIVE days (dt) AS (SELECT vStart UNION ALL SELECT days.dt + INTERVAL 1 DAY FROM days
                                         WHERE days.dt < vEnd AND days.dt < vStart + INTERVAL 400 DAY)
            SELECT e.ID AS EmpID, e.EmpCode, e.EmpFullName, dp.FullName AS Department, days.dt,
                   TIME_FORMAT(p.PunchIn, '%H:%i') AS PunchIn, TIME_FORMAT(p.PunchOut, '%H:%i') AS PunchOut,
                   CASE WHEN p.PunchIn IS NOT NULL OR p.PunchOut IS NOT NULL THEN 'P'
                        WHEN DAYOFWEEK(days.dt) = 1 THEN 'S'
                        WHEN EXISTS (SELECT 1 FROM mstAttHoliday h
                                     WHERE days.dt BETWEEN h.FromDate AND h.ToDate
                                       AND (h.BranchID IS NULL OR h.BranchID = e.BranchID)) THEN 'H'
                        WHEN days.dt > CURDATE() THEN ''
                        ELSE 'A' END AS Status,
                   DAYOFWEEK(days.dt) <> 1
                   AND NOT EXISTS (SELECT 1 FROM mstAttHoliday h
                                   WHERE days.dt BETWEEN h.FromDate AND h.ToDate
                                     AND (h.BranchID IS NULL OR h.BranchID = e.BranchID)) AS Working
            FROM mstEmployee e
            CROSS JOIN days
            LEFT JOIN mstMasters dp ON dp.ID = e.DepartmentID
            LEFT JOIN tblAttStaffPunchDetails p ON p.EmpID = e.ID AND p.AttendanceDate = days.dt
            WHERE vStart IS NOT NULL AND vEnd IS NOT NULL
              AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID = BranchID)
              AND (NULLIF(NULLIF(EmpID, ''), '0') IS NULL OR e.ID = EmpID)
              AND (NULLIF(NULLIF(Department, ''), '0') IS NULL OR e.DepartmentID = Department)
              AND (NULLIF(NULLIF(ServiceType, ''), '0') IS NULL OR e.ServiceTypeID = ServiceType)
              AND (e.DateLeaving IS NULL OR e.DateLeaving >= vStart);

            IF Identity IN ('EmpAttendancePunchDetails', 'AttendanceDetails') THEN
                SELECT x.EmpCode, x.EmpFullName, x.Department, DATE_FORMAT(x.dt, '%d/%m/%Y') AS AttendanceDate,
                       DAYNAME(x.dt) AS DayName, x.PunchIn, x.PunchOut, x.Status
                FROM tmpRptAtt x
                WHERE Identity = 'AttendanceDetails' OR COALESCE(Criteria1, 'All') NOT IN ('Present', 'Absent')
                   OR (Criteria1 = 'Present' AND x.Status = 'P') OR (Criteria1 = 'Absent' AND x.Status = 'A')
                ORDER BY CASE WHEN Orderby = 'EmpCode' THEN LPAD(x.EmpCode, 50, '0') ELSE x.EmpFullName END, x.EmpID, x.dt;
            ELSEIF Identity = 'EmpAttendanceSummary' THEN
                SELECT x.EmpCode, x.EmpFullName, x.Department, DATE_FORMAT(MIN(x.dt), '%M %Y') AS Month,
                       SUM(x.Working) AS WorkingDays, SUM(x.Status = 'P') AS PresentDays, SUM(x.Status = 'A') AS AbsentDays
                FROM tmpRptAtt x
                GROUP BY x.EmpID, x.EmpCode, x.EmpFullName, x.Department
                ORDER BY CASE WHEN Orderby = 'EmpCode' THEN LPAD(x.EmpCode, 50, '0') ELSE x.EmpFullName END, x.EmpID;
            ELSE
                SELECT x.EmpCode, x.EmpFullName, x.Department, DATE_FORMAT(MIN(x.dt), '%M %Y') AS Month,
                       MAX(CASE WHEN DAY(x.dt) = 1 THEN x.Status END) AS "1",
                       MAX(CASE WHEN DAY(x.dt) = 2 THEN x.Status END) AS "2",
                       MAX(CASE WHEN DAY(x.dt) = 3 THEN x.Status END) AS "3",
                       MAX(CASE WHEN DAY(x.dt) = 4 THEN x.Status END) AS "4",
                       MAX(CASE WHEN DAY(x.dt) = 5 THEN x.Status END) AS "5",
                       MAX(CASE WHEN DAY(x.dt) = 6 THEN x.Status END) AS "6",
                       MAX(CASE WHEN DAY(x.dt) = 7 THEN x.Status END) AS "7",
                       MAX(CASE WHEN DAY(x.dt) = 8 THEN x.Status END) AS "8",
                       MAX(CASE WHEN DAY(x.dt) = 9 THEN x.Status END) AS "9",
                       MAX(CASE WHEN DAY(x.dt) = 10 THEN x.Status END) AS "10",
                       MAX(CASE WHEN DAY(x.dt) = 11 THEN x.Status END) AS "11",
                       MAX(CASE WHEN DAY(x.dt) = 12 THEN x.Status END) AS "12",
                       MAX(CASE WHEN DAY(x.dt) = 13 THEN x.Status END) AS "13",
                       MAX(CASE WHEN DAY(x.dt) = 14 THEN x.Status END) AS "14",
                       MAX(CASE WHEN DAY(x.dt) = 15 THEN x.Status END) AS "15",
                       MAX(CASE WHEN DAY(x.dt) = 16 THEN x.Status END) AS "16",
                       MAX(CASE WHEN DAY(x.dt) = 17 THEN x.Status END) AS "17",
                       MAX(CASE WHEN DAY(x.dt) = 18 THEN x.Status END) AS "18",
                       MAX(CASE WHEN DAY(x.dt) = 19 THEN x.Status END) AS "19",
                       MAX(CASE WHEN DAY(x.dt) = 20 THEN x.Status END) AS "20",
                       MAX(CASE WHEN DAY(x.dt) = 21 THEN x.Status END) AS "21",
                       MAX(CASE WHEN DAY(x.dt) = 22 THEN x.Status END) AS "22",
                       MAX(CASE WHEN DAY(x.dt) = 23 THEN x.Status END) AS "23",
                       MAX(CASE WHEN DAY(x.dt) = 24 THEN x.Status END) AS "24",
                       MAX(CASE WHEN DAY(x.dt) = 25 THEN x.Status END) AS "25",
                       MAX(CASE WHEN DAY(x.dt) = 26 THEN x.Status END) AS "26",
                       MAX(CASE WHEN DAY(x.dt) = 27 THEN x.Status END) AS "27",
                       MAX(CASE WHEN DAY(x.dt) = 28 THEN x.Status END) AS "28",
                       MAX(CASE WHEN DAY(x.dt) = 29 THEN x.Status END) AS "29",
                       MAX(CASE WHEN DAY(x.dt) = 30 THEN x.Status END) AS "30",
                       MAX(CASE WHEN DAY(x.dt) = 31 THEN x.Status END) AS "31",
                       SUM(x.Status = 'P') AS PresentDays, SUM(x.Status = 'A') AS AbsentDays
                FROM tmpRptAtt x
                GROUP BY x.EmpID, x.EmpCode, x.EmpFullName, x.Department
                ORDER BY CASE WHEN Orderby = 'EmpCode' THEN LPAD(x.EmpCode, 50, '0') ELSE x.EmpFullName END, x.EmpID;
            END IF;
            DROP TEMPORARY TABLE IF EXISTS tmpRptAtt;
        END;

    ELSEIF Identity = 'StaffGatePassList' THEN
        -- The staff gate passes (tblStudentGatePass 'EGATEPASS') dated FD..TD (dd/MM/yyyy) of the branch's staff
        -- (EmpID '0' or empty: all): EmpCode, EmpFullName, Date, Outtime, Description, AuthorizedPersonNActionTaken
        SELECT e.EmpCode, e.EmpFullName, DATE_FORMAT(g.Date, '%d/%m/%Y') AS Date, g.Outtime, g.Description,
               g.AuthorizedPersonNActionTaken
        FROM tblStudentGatePass g
        JOIN mstEmployee e ON e.ID = g.AdmissionID
        WHERE g.GPRCANType = 'EGATEPASS'
          AND g.Date BETWEEN STR_TO_DATE(FD, '%d/%m/%Y') AND STR_TO_DATE(TD, '%d/%m/%Y')
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID = BranchID)
          AND (NULLIF(NULLIF(EmpID, ''), '0') IS NULL OR e.ID = EmpID)
        ORDER BY g.Date, CASE WHEN Orderby = 'EmpCode' THEN LPAD(e.EmpCode, 50, '0') ELSE e.EmpFullName END, g.ID;

    ELSEIF Identity = 'ClassAllocation' THEN
        -- The year's class teachers and incharges (mstAssignClassTeacher) of the branch: Class, Section, EmpCode,
        -- EmpFullName, IsCT, IsIncharge
        SELECT c.Class, s.FullName AS Section, e.EmpCode, e.EmpFullName, t.IsCT, t.IsIncharge
        FROM mstAssignClassTeacher t
        JOIN mstEmployee e ON e.ID = t.EmpID
        LEFT JOIN mstClass c ON c.ID = t.ClassID
        LEFT JOIN mstMasters s ON s.ID = t.SectionID
        WHERE t.FY = FY
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR COALESCE(t.BranchID, e.BranchID) = BranchID)
        ORDER BY c.OrderID, c.Class, s.FullName,
                 CASE WHEN Orderby = 'EmpCode' THEN LPAD(e.EmpCode, 50, '0') ELSE e.EmpFullName END;

    ELSEIF Identity = 'EmployeeForm' THEN
        -- Payroll_Employee's print of one employee (EmpID): the record with the names of its masters
        SELECT e.EmpCode, e.OldEmpCode, e.BMMachineCode, e.EmpFullName, e.FName, e.MName, e.SName, e.Gender,
               e.MaritalStatus, e.EmpEmail, e.EmpMobileNo1, e.SpouseMobileNumber, e.EmeContactPerson,
               e.EmergencyContactNum, b.FullName AS BranchName, dp.FullName AS Department, dg.FullName AS Designation,
               gr.FullName AS Grade, sh.FullName AS Shift, e.ServiceType, e.Qualification,
               DATE_FORMAT(e.DateBirth, '%d/%m/%Y') AS DateBirth, DATE_FORMAT(e.DateJoining, '%d/%m/%Y') AS DateJoining,
               DATE_FORMAT(e.DateLeaving, '%d/%m/%Y') AS DateLeaving, bg.FullName AS BloodGroup,
               rl.FullName AS Religion, cm.FullName AS Community, e.CAddress, cc.FullName AS CCity,
               cs.FullName AS CState, e.CPinCode, e.PAddress, pc.FullName AS PCity, ps.FullName AS PState, e.PPinCode,
               e.PFNo, e.PANNo, e.ESINo, e.Uan, e.AadharNo, bk.FullName AS Bank, e.BankAccountNo, e.UserType
        FROM mstEmployee e
        LEFT JOIN mstBranch b ON b.ID = e.BranchID
        LEFT JOIN mstMasters dp ON dp.ID = e.DepartmentID
        LEFT JOIN mstMasters dg ON dg.ID = e.DesignationID
        LEFT JOIN mstMasters gr ON gr.ID = e.GradeID
        LEFT JOIN mstMasters sh ON sh.ID = e.ShiftID
        LEFT JOIN mstMasters bg ON bg.ID = e.BloodGroup
        LEFT JOIN mstMasters rl ON rl.ID = e.Religion
        LEFT JOIN mstMasters cm ON cm.ID = e.Community
        LEFT JOIN mstMasters cc ON cc.ID = e.CCityID
        LEFT JOIN mstMasters cs ON cs.ID = e.CStateID
        LEFT JOIN mstMasters pc ON pc.ID = e.PCityID
        LEFT JOIN mstMasters ps ON ps.ID = e.PStateID
        LEFT JOIN mstMasters bk ON bk.ID = e.Bank
        WHERE e.ID = EmpID;

    -- The front desk and transport pages:
    ELSEIF Identity = 'PTMAttendance' THEN
        -- Student_PTMAttendance's print: the class-section's current students of the year and their attendance at the
        -- parent-teacher meeting of ToMonth (the meeting's date, dd/MM/yyyy).
        SELECT a.RollNo, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, ToMonth AS PtmDate,
               COALESCE(p.Attendance, '') AS Attendance, p.TeacherRemarks, p.ParentRemarks
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN tblPTM p ON p.AdmissionID = a.ID AND p.PtmDate = STR_TO_DATE(ToMonth, '%d/%m/%Y')
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
        ORDER BY a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity = 'StudentGatePass' THEN
        -- Student_StudentGatePass's print: the student's gate passes of GatePassDate (dd/MM/yyyy).
        SELECT a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, a.FatherName,
               DATE_FORMAT(g.Date, '%d/%m/%Y') AS GatePassDate, g.Outtime, g.PersonName, g.MobileNo, g.Description,
               g.AuthorizedPersonNActionTaken
        FROM tblStudentGatePass g
        JOIN tblAdmission a ON a.ID = g.AdmissionID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE g.AdmissionID = AdmissionID AND g.GPRCANType = 'SGATEPASS'
          AND (NULLIF(GatePassDate, '') IS NULL OR g.Date = STR_TO_DATE(GatePassDate, '%d/%m/%Y'))
        ORDER BY g.Date, g.ID;

    ELSEIF Identity = 'EnquiryForm' THEN
        -- Student_Enquiry's print of one enquiry (ID).
        SELECT DATE_FORMAT(e.Date, '%d/%m/%Y') AS `Date`, e.EnquiryBy, e.MobileNo, e.Subject, e.Description, e.Address
        FROM tblEnquiry e
        WHERE e.ID = ID;

    ELSEIF Identity = 'TransportAttendance' THEN
        -- Student_StudentTransportAttendance's print: the month's (Month, calendar 1-12) marks of the students of the route
        -- (RouteID) in the mode (Mode PICK / DROP: the students whose pick / drop route it is).
        SELECT a.AdmissionNo, a.StudentName, c.Class, sc.FullName AS Section, r.FullName AS Route, t.`1` AS D1, t.`2` AS D2, t.`3` AS D3, t.`4` AS D4, t.`5` AS D5, t.`6` AS D6, t.`7` AS D7, t.`8` AS D8, t.`9` AS D9, t.`10` AS D10, t.`11` AS D11, t.`12` AS D12, t.`13` AS D13, t.`14` AS D14, t.`15` AS D15, t.`16` AS D16, t.`17` AS D17, t.`18` AS D18, t.`19` AS D19, t.`20` AS D20, t.`21` AS D21, t.`22` AS D22, t.`23` AS D23, t.`24` AS D24, t.`25` AS D25, t.`26` AS D26, t.`27` AS D27, t.`28` AS D28, t.`29` AS D29, t.`30` AS D30, t.`31` AS D31,
               COALESCE(t.Present, 0) AS Present, COALESCE(t.Absent, 0) AS Absent, COALESCE(t.Percentage, 0) AS Percentage
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters sc ON sc.ID = a.AdmitSectionID
        LEFT JOIN mstMasters r ON r.ID = RouteID
        LEFT JOIN tblTransportAttendance t ON t.FY = a.FY AND t.AdmissionID = a.ID AND t.MonthID = Month AND t.RouteID = RouteID
        WHERE a.FY = FY AND a.Cancel = FALSE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND IF(Mode = 'DROP', a.DropRouteID, a.PickRouteID) = RouteID
        ORDER BY c.OrderID, a.RollNo, a.StudentName, a.ID;

    ELSEIF Identity IN ('RouteWiseAttendancepick', 'RouteWiseAttendance') THEN
        -- The month's (Month) transport attendance by route (RouteID '0': every route) for pick-up
        -- (RouteWiseAttendancepick) or drop: Route, Students, Present, Absent, Percentage (the marks counted over the month).
        SELECT r.FullName AS Route, COUNT(DISTINCT a.ID) AS Students, COALESCE(SUM(t.Present), 0) AS Present,
               COALESCE(SUM(t.Absent), 0) AS Absent,
               IF(COALESCE(SUM(t.Present), 0) + COALESCE(SUM(t.Absent), 0) = 0, 0,
                  ROUND(SUM(t.Present) * 100 / (SUM(t.Present) + SUM(t.Absent)), 2)) AS Percentage
        FROM tblAdmission a
        JOIN mstMasters r ON r.ID = IF(Identity = 'RouteWiseAttendancepick', a.PickRouteID, a.DropRouteID)
        LEFT JOIN tblTransportAttendance t ON t.FY = a.FY AND t.AdmissionID = a.ID AND t.MonthID = Month AND t.RouteID = r.ID
        WHERE a.FY = FY AND a.Cancel = FALSE
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND (COALESCE(NULLIF(RouteID, ''), '0') = '0' OR r.ID = RouteID)
        GROUP BY r.ID, r.FullName
        ORDER BY r.FullName;
    -- Staff gate passes, the admission form and class attendance:
    --   StaffGatePass  (AdmissionID = the employee, GatePassDate dd/MM/yyyy) the employee's gate passes of that day:
    --       EmpCode, Employee, GatePassDate, Outtime, Description, AuthorizedPersonNActionTaken
    --   AdmissionForm / AdmissionInfo (BranchID, StuAdmnNo) / AdmissionForm2 (StuAdmnNo) the admission form of the
    --       year's (else the newest) admission of that number: table 0 the student (AdmissionNo, AdmissionDate, StudentName,
    --       Gender, DOB, DOBinWords, FatherName, MotherName, FMobileNo, MMobileNo, SMSALERT, Address, PAddress, Class,
    --       Section, Stream, RollNo, AdmissionCategory, Category, Religion, Nationality, BloodGroup, House, Club, FeeGroup,
    --       TransportMode, SAadharNo, SSrno, FY), table 1 the branch (ShortCode, FullName, ContactNos, Email, WebSite)
    --   StudentAttendance (ClassID, SectionID, BranchID, SubjectID, LectureID, ToMonth = the calendar month) /
    --   StudentFullAttendance (BranchID, ToMonth[, ClassID, SectionID; '0' or empty: all]) /
    --   StudentSubjectAttendance (ClassID, SectionID, BranchID, ToMonth, SubjectId) the month's attendance sheet of the
    --       year's current students: AdmissionNo, StudentName, RollNo, Class, Section, `1`..`31`, Present, Absent, Leave
    --   StudentAbsent (ClassID, SectionID, BranchID, TD = the day dd/MM/yyyy) the students marked absent that day:
    --       AdmissionNo, StudentName, FatherName, SMSALERT, Class, Section
    ELSEIF Identity = 'StaffGatePass' THEN
        SELECT e.EmpCode, e.EmpFullName AS Employee, DATE_FORMAT(g.Date, '%d/%m/%Y') AS GatePassDate, g.Outtime, g.Description,
               g.AuthorizedPersonNActionTaken
        FROM tblStudentGatePass g
        JOIN mstEmployee e ON e.ID = g.AdmissionID
        WHERE g.GPRCANType = 'EGATEPASS' AND g.AdmissionID = AdmissionID
          AND (STR_TO_DATE(NULLIF(GatePassDate, ''), '%d/%m/%Y') IS NULL OR g.Date = STR_TO_DATE(GatePassDate, '%d/%m/%Y'))
        ORDER BY g.Date, g.ID;

    ELSEIF Identity IN ('AdmissionForm', 'AdmissionInfo', 'AdmissionForm2') THEN
        BEGIN
            DECLARE vAdm INT DEFAULT (SELECT x.ID FROM tblAdmission x
                                      WHERE x.AdmissionNo = TRIM(StuAdmnNo) AND (NULLIF(BranchID, '') IS NULL OR x.BranchID = BranchID)
                                      ORDER BY x.FY = FY DESC, x.FY DESC, x.ID DESC LIMIT 1);
            SELECT a.AdmissionNo, DATE_FORMAT(a.AdmissionDate, '%d/%m/%Y') AS AdmissionDate, a.StudentName, a.Gender,
                   DATE_FORMAT(a.DOB, '%d/%m/%Y') AS DOB, a.DOBinWords, a.FatherName, a.MotherName, a.FMobileNo, a.MMobileNo,
                   a.SMSALERT, a.Address, a.PAddress, c.Class, s.FullName AS Section, st.FullName AS Stream, a.RollNo,
                   ac.FullName AS AdmissionCategory, ct.FullName AS Category, rl.FullName AS Religion, nt.FullName AS Nationality,
                   bg.FullName AS BloodGroup, hs.FullName AS House, cb.FullName AS Club, fg.FullName AS FeeGroup,
                   a.Transportmode AS TransportMode, a.SAadharNo, a.SSrno, a.FY
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN mstMasters st ON st.ID = a.StreamID
            LEFT JOIN mstMasters ac ON ac.ID = a.AdmissionCategoryID
            LEFT JOIN mstMasters ct ON ct.ID = a.CategoryID
            LEFT JOIN mstMasters rl ON rl.ID = a.ReligionID
            LEFT JOIN mstMasters nt ON nt.ID = a.NationalityID
            LEFT JOIN mstMasters bg ON bg.ID = a.BloodGroupID
            LEFT JOIN mstMasters hs ON hs.ID = a.HouseID
            LEFT JOIN mstMasters cb ON cb.ID = a.ClubID
            LEFT JOIN mstMasters fg ON fg.ID = a.FeeGroupID
            WHERE a.ID = vAdm;
            SELECT b.ShortCode, b.FullName, b.ContactNos, b.Email, b.WebSite
            FROM tblAdmission a JOIN mstBranch b ON b.ID = a.BranchID
            WHERE a.ID = vAdm;
        END;

    ELSEIF Identity IN ('StudentAttendance', 'StudentFullAttendance', 'StudentSubjectAttendance') THEN
        SELECT a.AdmissionNo, a.StudentName, a.RollNo, c.Class, s.FullName AS Section, t.`1`, t.`2`, t.`3`, t.`4`, t.`5`, t.`6`, t.`7`, t.`8`, t.`9`, t.`10`, t.`11`, t.`12`, t.`13`, t.`14`, t.`15`, t.`16`, t.`17`, t.`18`, t.`19`, t.`20`, t.`21`, t.`22`, t.`23`, t.`24`, t.`25`, t.`26`, t.`27`, t.`28`, t.`29`, t.`30`, t.`31`,
               ((t.`1` <=> 'P') + (t.`2` <=> 'P') + (t.`3` <=> 'P') + (t.`4` <=> 'P') + (t.`5` <=> 'P') + (t.`6` <=> 'P') + (t.`7` <=> 'P') + (t.`8` <=> 'P') + (t.`9` <=> 'P') + (t.`10` <=> 'P') + (t.`11` <=> 'P') + (t.`12` <=> 'P') + (t.`13` <=> 'P') + (t.`14` <=> 'P') + (t.`15` <=> 'P') + (t.`16` <=> 'P') + (t.`17` <=> 'P') + (t.`18` <=> 'P') + (t.`19` <=> 'P') + (t.`20` <=> 'P') + (t.`21` <=> 'P') + (t.`22` <=> 'P') + (t.`23` <=> 'P') + (t.`24` <=> 'P') + (t.`25` <=> 'P') + (t.`26` <=> 'P') + (t.`27` <=> 'P') + (t.`28` <=> 'P') + (t.`29` <=> 'P') + (t.`30` <=> 'P') + (t.`31` <=> 'P')) AS Present, ((t.`1` <=> 'A') + (t.`2` <=> 'A') + (t.`3` <=> 'A') + (t.`4` <=> 'A') + (t.`5` <=> 'A') + (t.`6` <=> 'A') + (t.`7` <=> 'A') + (t.`8` <=> 'A') + (t.`9` <=> 'A') + (t.`10` <=> 'A') + (t.`11` <=> 'A') + (t.`12` <=> 'A') + (t.`13` <=> 'A') + (t.`14` <=> 'A') + (t.`15` <=> 'A') + (t.`16` <=> 'A') + (t.`17` <=> 'A') + (t.`18` <=> 'A') + (t.`19` <=> 'A') + (t.`20` <=> 'A') + (t.`21` <=> 'A') + (t.`22` <=> 'A') + (t.`23` <=> 'A') + (t.`24` <=> 'A') + (t.`25` <=> 'A') + (t.`26` <=> 'A') + (t.`27` <=> 'A') + (t.`28` <=> 'A') + (t.`29` <=> 'A') + (t.`30` <=> 'A') + (t.`31` <=> 'A')) AS Absent, ((t.`1` <=> 'L') + (t.`2` <=> 'L') + (t.`3` <=> 'L') + (t.`4` <=> 'L') + (t.`5` <=> 'L') + (t.`6` <=> 'L') + (t.`7` <=> 'L') + (t.`8` <=> 'L') + (t.`9` <=> 'L') + (t.`10` <=> 'L') + (t.`11` <=> 'L') + (t.`12` <=> 'L') + (t.`13` <=> 'L') + (t.`14` <=> 'L') + (t.`15` <=> 'L') + (t.`16` <=> 'L') + (t.`17` <=> 'L') + (t.`18` <=> 'L') + (t.`19` <=> 'L') + (t.`20` <=> 'L') + (t.`21` <=> 'L') + (t.`22` <=> 'L') + (t.`23` <=> 'L') + (t.`24` <=> 'L') + (t.`25` <=> 'L') + (t.`26` <=> 'L') + (t.`27` <=> 'L') + (t.`28` <=> 'L') + (t.`29` <=> 'L') + (t.`30` <=> 'L') + (t.`31` <=> 'L')) AS `Leave`
        FROM tblAdmission a
        JOIN tblStudentAttendance t ON t.AdmissionID = a.ID AND t.FY = a.FY AND t.MonthID = ToMonth
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
          AND (COALESCE(NULLIF(ClassID, ''), '0') = '0' OR a.AdmitClassID = ClassID)
          AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR a.AdmitSectionID = SectionID)
          AND t.LectureSubjectID = IF(Identity = 'StudentFullAttendance', 0, COALESCE(NULLIF(SubjectID, ''), 0))
          AND t.AttendanceLectureID = IF(Identity = 'StudentAttendance', COALESCE(NULLIF(LectureID, ''), 0), t.AttendanceLectureID)
        ORDER BY c.OrderID, s.FullName, a.RollNo, a.StudentName;

    ELSEIF Identity = 'StudentAbsent' THEN
        BEGIN
            DECLARE vDay INT DEFAULT DAY(STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y'));
            SELECT a.AdmissionNo, a.StudentName, a.FatherName, a.SMSALERT, c.Class, s.FullName AS Section
            FROM tblAdmission a
            JOIN tblStudentAttendance t ON t.AdmissionID = a.ID AND t.FY = a.FY
                 AND t.MonthID = MONTH(STR_TO_DATE(NULLIF(TD, ''), '%d/%m/%Y')) AND t.LectureSubjectID = 0
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            WHERE a.FY = FY AND (NULLIF(BranchID, '') IS NULL OR a.BranchID = BranchID)
              AND (COALESCE(NULLIF(ClassID, ''), '0') = '0' OR a.AdmitClassID = ClassID)
              AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR a.AdmitSectionID = SectionID)
              AND ELT(vDay, t.`1`, t.`2`, t.`3`, t.`4`, t.`5`, t.`6`, t.`7`, t.`8`, t.`9`, t.`10`, t.`11`, t.`12`, t.`13`, t.`14`, t.`15`, t.`16`, t.`17`, t.`18`, t.`19`, t.`20`, t.`21`, t.`22`, t.`23`, t.`24`, t.`25`, t.`26`, t.`27`, t.`28`, t.`29`, t.`30`, t.`31`) = 'A'
            ORDER BY c.OrderID, s.FullName, a.RollNo, a.StudentName;
        END;
    -- FeedbackSummary (OnlineReports/PayrollWizard; FY, BranchID, EmpID = the teacher, SubjectID, ClassID,
    --   SectionID, '0' or empty: all; Excel) the parents' feedback of the year (tblFeedback, given for the students'
    --   class-sections), counted by answer: Class, Section, SubjectName, Teacher, GroupName, FeedbackQuestion,
    --   QuestionType, FeedBack (the answer), Responses
    ELSEIF Identity = 'FeedbackSummary' THEN
        SELECT c.Class, s.FullName AS Section, sb.SubjectName, e.EmpFullName AS Teacher, g.FullName AS GroupName,
               q.FeedbackQuestion, q.QuestionType, d.FeedBack, COUNT(*) AS Responses
        FROM tblFeedback f
        JOIN tblFeedbackDetails d ON d.FeedbackID = f.ID
        JOIN mstFeedbackQuestion q ON q.ID = d.QuestionID
        LEFT JOIN mstMasters g ON g.ID = f.GroupID
        LEFT JOIN tblAdmission a ON a.ID = f.UserID AND f.UserType = 'P'
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstExamSubject sb ON sb.ID = f.SubjectID
        LEFT JOIN mstEmployee e ON e.ID = f.TeacherID
        WHERE f.FY = FY
          AND (COALESCE(NULLIF(BranchID, ''), '0') = '0' OR f.BranchID = BranchID)
          AND (COALESCE(NULLIF(EmpID, ''), '0') = '0' OR f.TeacherID = EmpID)
          AND (COALESCE(NULLIF(SubjectID, ''), '0') = '0' OR f.SubjectID = SubjectID)
          AND (COALESCE(NULLIF(ClassID, ''), '0') = '0' OR a.AdmitClassID = ClassID)
          AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR a.AdmitSectionID = SectionID)
        GROUP BY c.OrderID, c.Class, s.FullName, sb.SubjectName, e.EmpFullName, g.FullName, q.QuesOrder, q.ID,
                 q.FeedbackQuestion, q.QuestionType, d.FeedBack
        ORDER BY c.OrderID, c.Class, s.FullName, sb.SubjectName, e.EmpFullName, q.QuesOrder, q.ID, d.FeedBack;

    -- SubstituteTT (TimeTable/Substitute.aspx; ToMonth = the date dd/MM/yyyy, Types 'SubstituteTT1' by period,
    --   'SubstituteTT2' by substitute teacher) the date's substitutes (TTtblSubstitute): Period, Class, Section, Subject,
    --   AbsentTeacher, Substitute ('No Substitute' when none was found)
    ELSEIF Identity = 'SubstituteTT' THEN
        SELECT CONCAT('P', st.Period) AS Period, c.ClassCode AS Class, se.Section, sb.SubjectCode AS Subject,
               ab.TeacherCode AS AbsentTeacher, COALESCE(t.TeacherCode, 'No Substitute') AS Substitute
        FROM TTtblSubstitute st
        JOIN TTmstClass c ON c.ID = st.ClassID
        JOIN TTmstSection se ON se.ID = st.SectionID
        JOIN TTmstTeacher ab ON ab.ID = st.AbsentTeacherID
        LEFT JOIN TTmstTeacher t ON t.ID = st.TeacherID
        LEFT JOIN TTmstSubject sb ON sb.ID = st.SubjectID
        WHERE st.SubDate = STR_TO_DATE(NULLIF(ToMonth, ''), '%d/%m/%Y')
        ORDER BY IF(Types = 'SubstituteTT2', COALESCE(t.TeacherCode, '~'), ''), st.Period, c.OrderID, c.ClassCode, se.Section;

    -- FeedbackForm (Masters/Event.aspx; FeedbackID = a feedback question, BranchID unused) the question with
    --   the answers given to it (tblFeedbackDetails) in the year: GroupName, FeedbackQuestion, QuestionType, Option1..
    --   Option5, FeedbackDate (dd/MM/yyyy), StudentName, Class, Section, FeedBack
    ELSEIF Identity = 'FeedbackForm' THEN
        SELECT g.FullName AS GroupName, q.FeedbackQuestion, q.QuestionType, q.Option1, q.Option2, q.Option3, q.Option4,
               q.Option5, DATE_FORMAT(f.FeedbackDate, '%d/%m/%Y') AS FeedbackDate, a.StudentName, c.Class, s.FullName AS Section,
               d.FeedBack
        FROM mstFeedbackQuestion q
        LEFT JOIN mstMasters g ON g.ID = q.GroupID
        LEFT JOIN tblFeedbackDetails d ON d.QuestionID = q.ID
             AND EXISTS (SELECT 1 FROM tblFeedback f2 WHERE f2.ID = d.FeedbackID AND f2.FY <=> FY)
        LEFT JOIN tblFeedback f ON f.ID = d.FeedbackID
        LEFT JOIN tblAdmission a ON f.UserType = 'P' AND a.ID = f.UserID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE q.ID = FeedbackID
        ORDER BY c.OrderID, c.Class, s.FullName, a.StudentName, d.ID;
    END IF;
END //
DELIMITER ;
