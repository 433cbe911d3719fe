DROP PROCEDURE IF EXISTS USP_libTblBookIssue;
DELIMITER //
-- Issuing library books (libTblBookIssue; books in libMstBook, titles etc. in libMstMasters; the books picked
-- before issuing in libTblBookIssueList). Dates come and go as dd/MM/yyyy. Chosen by Identity:
--   BindDDLEmployees   the staff: ID, EmpFullName
--   GridBindStudent    (FY, ClassId, SectionId ('0' or empty: all), search = admission no., student, book or
--                      access no., PageNumber) the books out with the year's students, ten a page: ID, AdmissionNo,
--                      StudentName, Class, Section, BookName, AccessNO, IssueDate, ReturnDate, IssueStatus, count
--   GridBindEmployee   (search = staff member, book or access no., PageNumber, pageSize) the books out with staff:
--                      ID, EmpCode, EmpFullName, BookName, AccessNO, IssueDate, ReturnDate, IssueStatus, count
--   SearchStudAdmNo    (FY, AdmissionNo) the year's current student of that number: ID, AdmissionNo, StudentName,
--                      Gender, Class, Section, SMobileNo, SEmailAddress, Course, SPhotoURl
--   SearchByAccessNo   (AccessNo, or BarCode when AccessNo is empty) the copy: ID, AccessNO, barcodeno, BookName,
--                      Status, Issuable, CategoryName, SubjectName, RackName, AuthorName, PurchaseRate
--   LibSaverecord      (AdmissionIDEmpID, IssueFor 'S'/'E', AccessNO, Barcode, IssueDate, ReturnDate) puts the copy
--                      on the person's list unless it is on a list already
--   BindSaverecord     (AdmissionIDEmpID, IssueFor) the person's list: ID, BookID, AccessNO, BookName, IssueDate,
--                      ReturnDate
--   DeleteSaverecord   (ID) takes one copy off a list; Deletesaveclick (AdmissionIDEmpID, IssueFor) clears the
--                      person's list; DeleteReset clears every list
--   Insert             (FY, AdmissionIDEmpID, IssueTo 'Student'/'Employee', BookID, IssueDate, ReturnDate,
--                      IssueStatus) issues the copy when it is Available and issuable (Status becomes 'Issued',
--                      the copy leaves the lists)
--   BindGridEmpStudentIssuedBook (AdmissionIDEmpID, IssueTo) the books out with that person: ID, BookID,
--                      BookName, AccessNO, IssueDate, ReturnDate, IssueStatus, count
CREATE PROCEDURE USP_libTblBookIssue(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN search VARCHAR(200),
    IN PageNumber INT,
    IN pageSize INT,
    IN ClassId VARCHAR(20),
    IN SectionId VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN AdmissionId VARCHAR(20),
    IN AdmissionIDEmpID VARCHAR(20),
    IN IssueTo VARCHAR(20),
    IN IssueFor VARCHAR(5),
    IN AccessNo VARCHAR(50),
    IN BarCode VARCHAR(100),
    IN BookID VARCHAR(20),
    IN IssueDate VARCHAR(30),
    IN ReturnDate VARCHAR(30),
    IN IssueStatus VARCHAR(20),
    IN issueStatus1 VARCHAR(20),
    IN BookReturnDate VARCHAR(30),
    IN Fine VARCHAR(20),
    IN DueFine VARCHAR(20),
    IN AdvanceFine VARCHAR(20),
    IN PaidFine VARCHAR(20),
    IN Discount VARCHAR(20),
    IN DiscountReason VARCHAR(500)
)
BEGIN
    DECLARE vSize INT DEFAULT 10;
    DECLARE vOffset INT DEFAULT 0;
    SET vSize = GREATEST(COALESCE(pageSize, 10), 1);
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * vSize;

    IF Identity = 'BindDDLEmployees' THEN
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity IN ('GridBindStudent', 'GridBindStudReturn') THEN
        SELECT bi.ID, a.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, t.FullName AS BookName,
               b.AccessNO, DATE_FORMAT(bi.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(bi.ReturnDate, '%d/%m/%Y') AS ReturnDate, bi.IssueStatus, COUNT(*) OVER () AS count
        FROM libTblBookIssue bi
        JOIN tblAdmission a ON a.ID = bi.AdmissionIDEmpID
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE bi.IssueTo = 'Student'
          AND bi.IssueStatus = 'Issued'
          AND (NULLIF(FY, '') IS NULL OR a.FY = FY)
          AND (COALESCE(NULLIF(ClassId, ''), '0') = '0' OR a.AdmitClassID = ClassId)
          AND (COALESCE(NULLIF(SectionId, ''), '0') = '0' OR a.AdmitSectionID = SectionId)
          AND (NULLIF(search, '') IS NULL
               OR a.AdmissionNo LIKE CONCAT('%', search, '%')
               OR a.StudentName LIKE CONCAT('%', search, '%')
               OR t.FullName LIKE CONCAT('%', search, '%')
               OR b.AccessNO LIKE CONCAT('%', search, '%'))
        ORDER BY bi.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity IN ('GridBindEmployee', 'GridBindEmpReturn') THEN
        SELECT bi.ID, e.EmpCode, e.EmpFullName, t.FullName AS BookName, b.AccessNO,
               DATE_FORMAT(bi.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(bi.ReturnDate, '%d/%m/%Y') AS ReturnDate, bi.IssueStatus, COUNT(*) OVER () AS count
        FROM libTblBookIssue bi
        JOIN mstEmployee e ON e.ID = bi.AdmissionIDEmpID
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        WHERE bi.IssueTo = 'Employee'
          AND bi.IssueStatus = 'Issued'
          AND (NULLIF(search, '') IS NULL
               OR e.EmpFullName LIKE CONCAT('%', search, '%')
               OR t.FullName LIKE CONCAT('%', search, '%')
               OR b.AccessNO LIKE CONCAT('%', search, '%'))
        ORDER BY bi.ID DESC
        LIMIT vSize OFFSET vOffset;

    ELSEIF Identity = 'SearchStudAdmNo' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.Gender, c.Class, s.FullName AS Section, a.SMobileNo,
               a.SEmailAddress, cg.FullName AS Course, a.SPhotoURl
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        LEFT JOIN mstMasters cg ON cg.ID = c.ClassGroupID
        WHERE a.FY = FY
          AND a.AdmissionNo = TRIM(AdmissionNo)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ORDER BY a.ID
        LIMIT 1;

    ELSEIF Identity = 'SearchByAccessNo' THEN
        SELECT b.ID, b.AccessNO, b.BarCodeNo AS barcodeno, t.FullName AS BookName, b.Status, b.Issuable,
               ca.FullName AS CategoryName, su.FullName AS SubjectName, ra.FullName AS RackName,
               au.FullName AS AuthorName, b.PurchaseRate
        FROM libMstBook b
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN libMstMasters ca ON ca.ID = b.CategoryID
        LEFT JOIN libMstMasters su ON su.ID = b.SubjectD
        LEFT JOIN libMstMasters ra ON ra.ID = b.RackID
        LEFT JOIN libMstMasters au ON au.ID = b.AuthorID
        WHERE (NULLIF(TRIM(AccessNo), '') IS NOT NULL AND b.AccessNO = TRIM(AccessNo))
           OR (NULLIF(TRIM(AccessNo), '') IS NULL AND NULLIF(TRIM(BarCode), '') IS NOT NULL
               AND b.BarCodeNo = TRIM(BarCode))
        ORDER BY b.ID
        LIMIT 1;

    ELSEIF Identity = 'LibSaverecord' THEN
        INSERT INTO libTblBookIssueList (IssueFor, AdmissionIDEmpID, BookID, AccessNO, Barcode, IssueDate,
                                         ReturnDate, EntryDate)
        SELECT IssueFor, AdmissionIDEmpID, b.ID, b.AccessNO, NULLIF(BarCode, ''),
               STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(ReturnDate, ''), '%d/%m/%Y'), NOW()
        FROM libMstBook b
        WHERE b.AccessNO = TRIM(AccessNo)
          AND NULLIF(AdmissionIDEmpID, '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM libTblBookIssueList l WHERE l.BookID = b.ID)
        LIMIT 1;

    ELSEIF Identity = 'BindSaverecord' THEN
        SELECT l.ID, l.BookID, l.AccessNO, t.FullName AS BookName, DATE_FORMAT(l.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(l.ReturnDate, '%d/%m/%Y') AS ReturnDate
        FROM libTblBookIssueList l
        JOIN libMstBook b ON b.ID = l.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        WHERE l.AdmissionIDEmpID = AdmissionIDEmpID
          AND l.IssueFor = IssueFor
        ORDER BY l.ID;

    ELSEIF Identity = 'DeleteSaverecord' THEN
        DELETE l FROM libTblBookIssueList l
        WHERE l.ID = ID;

    ELSEIF Identity = 'Deletesaveclick' THEN
        DELETE l FROM libTblBookIssueList l
        WHERE l.AdmissionIDEmpID = AdmissionIDEmpID
          AND l.IssueFor = IssueFor;

    ELSEIF Identity = 'DeleteReset' THEN
        DELETE FROM libTblBookIssueList;

    ELSEIF Identity = 'Insert' THEN
        UPDATE libMstBook b
        SET b.Status = 'Issued'
        WHERE b.ID = BookID
          AND b.Status = 'Available'
          AND COALESCE(b.Issuable, 'Yes') <> 'No'
          AND NULLIF(AdmissionIDEmpID, '') IS NOT NULL;
        IF ROW_COUNT() > 0 THEN
            DELETE l FROM libTblBookIssueList l WHERE l.BookID = BookID;
            INSERT INTO libTblBookIssue (FY, IssueTo, AdmissionIDEmpID, BookID, IssueDate, ReturnDate, IssueStatus,
                                         EntryDate)
            VALUES (FY, IssueTo, AdmissionIDEmpID, BookID, STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'),
                    STR_TO_DATE(NULLIF(ReturnDate, ''), '%d/%m/%Y'), COALESCE(NULLIF(IssueStatus, ''), 'Issued'), NOW());
        END IF;

    ELSEIF Identity = 'BindGridEmpStudentIssuedBook' THEN
        SELECT bi.ID, bi.BookID, t.FullName AS BookName, b.AccessNO, DATE_FORMAT(bi.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(bi.ReturnDate, '%d/%m/%Y') AS ReturnDate, bi.IssueStatus, COUNT(*) OVER () AS count
        FROM libTblBookIssue bi
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        WHERE bi.AdmissionIDEmpID = AdmissionIDEmpID
          AND bi.IssueTo = IssueTo
          AND bi.IssueStatus = 'Issued'
        ORDER BY bi.ID DESC;
    -- Return page (Library/ReturnBook.aspx) and due / advance fine page (Library/DueAdvanceFine.aspx);
    -- the returns and their fines in libTblBookReturn:
    --   GridBindStudReturn / GridBindEmpReturn  as GridBindStudent / GridBindEmployee (above)
    --   BookReturnDetails  (ID) the student's issue: IssueTo, admissionno, StudentName, Class, FullName (section),
    --                      Gender, IssueDate, ReturnDate, AccessNo, BarCodeNo, FullName1 (book)
    --   EmpBookreturnDetail (ID) the staff issue: EnterDate, ReturnDate, AccessNo, BarcodeNo, FullName (book),
    --                      AdmissionIdEmpID
    --   StudentFine        (ID) Fine: the days past the due date times the year's student late fine per day
    --   BookReturn         (ID, IssueStatus = the copy's new status, issueStatus1 = the issue's) takes back a copy
    --                      still out
    --   BookReturnInsert   (AdmissionId = admission no., AccessNo, IssueDate, ReturnDate, Fine, Discount, PaidFine,
    --                      DueFine, AdvanceFine, BookReturnDate, DiscountReason) records the fine of that return
    --   BindLibDueFine / BindLibAdvanceFine (FY, search, PageNumber) the year's returns with a due / advance fine
    --                      left: ID, AdmissionNo, StudentName, Class, Section, BookName, AccessNo, IssueDate,
    --                      ReturnDate, BookReturnDate, DueFine / AdvanceFine, Count
    --   GetLibDueFineDetails / GetLibAdvFineDetails (ID) that return: AdmissionNo, StudentName, Class, Section,
    --                      IssueDate, ReturnDate, BookReturnDate, AccessNo, BarCodeNo, DueFine, AdvanceFine, Booktitle
    --   LibRecieveFine     (ID, DueFine = the due left after the payment) / LibPaidAdvanceFine (ID, AdvanceFine =
    --                      the advance left); LibDeleteDueFine / LibDeleteAdvFine (ID) write the due / advance off
    ELSEIF Identity = 'BookReturnDetails' THEN
        SELECT bi.IssueTo, a.AdmissionNo AS admissionno, a.StudentName, c.Class, s.FullName, a.Gender,
               bi.IssueDate, bi.ReturnDate, b.AccessNO AS AccessNo, b.BarCodeNo, t.FullName AS FullName1
        FROM libTblBookIssue bi
        JOIN tblAdmission a ON a.ID = bi.AdmissionIDEmpID
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE bi.ID = ID AND bi.IssueTo = 'Student';

    ELSEIF Identity = 'EmpBookreturnDetail' THEN
        SELECT bi.IssueDate AS EnterDate, bi.ReturnDate, b.AccessNO AS AccessNo, b.BarCodeNo AS BarcodeNo,
               t.FullName, bi.AdmissionIDEmpID AS AdmissionIdEmpID
        FROM libTblBookIssue bi
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        WHERE bi.ID = ID AND bi.IssueTo = 'Employee';

    ELSEIF Identity = 'StudentFine' THEN
        SELECT CAST(GREATEST(COALESCE(DATEDIFF(CURDATE(), bi.ReturnDate), 0), 0)
                    * COALESCE((SELECT f.LateFinePerDay FROM libMstFineCharge f
                                WHERE f.FY = bi.FY AND f.ForWhom = 'Student' ORDER BY f.ID DESC LIMIT 1), 0)
                    AS SIGNED) AS Fine
        FROM libTblBookIssue bi
        WHERE bi.ID = ID;

    ELSEIF Identity = 'BookReturn' THEN
        UPDATE libTblBookIssue bi
        JOIN libMstBook b ON b.ID = bi.BookID
        SET b.Status = IF(NULLIF(issueStatus1, '') IS NULL, 'Available', IssueStatus),
            b.ScrapDate = IF(IssueStatus = 'Scrap', CURDATE(), b.ScrapDate),
            bi.IssueStatus = COALESCE(NULLIF(issueStatus1, ''), IssueStatus),
            bi.BookReturnDate = CURDATE()
        WHERE bi.ID = ID
          AND bi.IssueStatus = 'Issued'
          AND NULLIF(IssueStatus, '') IS NOT NULL;

    ELSEIF Identity = 'BookReturnInsert' THEN
        INSERT INTO libTblBookReturn (FY, BookIssueID, AdmissionNo, AccessNo, IssueDate, ReturnDate, BookReturnDate,
                                      Fine, Discount, PaidFine, DueFine, AdvanceFine, DiscountReason, EntryDate)
        SELECT bi.FY, bi.ID, AdmissionId, AccessNo, COALESCE(STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'), bi.IssueDate),
               COALESCE(STR_TO_DATE(NULLIF(ReturnDate, ''), '%d/%m/%Y'), bi.ReturnDate),
               COALESCE(STR_TO_DATE(NULLIF(BookReturnDate, ''), '%d/%m/%Y'), bi.BookReturnDate, CURDATE()),
               COALESCE(NULLIF(Fine, ''), 0), COALESCE(NULLIF(Discount, ''), 0), COALESCE(NULLIF(PaidFine, ''), 0),
               COALESCE(NULLIF(DueFine, ''), 0), COALESCE(NULLIF(AdvanceFine, ''), 0), DiscountReason, NOW()
        FROM libTblBookIssue bi
        JOIN tblAdmission a ON a.ID = bi.AdmissionIDEmpID
        JOIN libMstBook b ON b.ID = bi.BookID
        WHERE bi.IssueTo = 'Student'
          AND a.AdmissionNo = AdmissionId
          AND b.AccessNO = AccessNo
          AND bi.IssueStatus <> 'Issued'
          AND NOT EXISTS (SELECT 1 FROM libTblBookReturn r WHERE r.BookIssueID = bi.ID)
        ORDER BY bi.ID DESC
        LIMIT 1;

    ELSEIF Identity IN ('BindLibDueFine', 'BindLibAdvanceFine') THEN
        SELECT r.ID, r.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section, t.FullName AS BookName,
               r.AccessNo, DATE_FORMAT(r.IssueDate, '%d/%m/%Y') AS IssueDate,
               DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate,
               DATE_FORMAT(r.BookReturnDate, '%d/%m/%Y') AS BookReturnDate,
               CAST(r.DueFine AS SIGNED) AS DueFine, CAST(r.AdvanceFine AS SIGNED) AS AdvanceFine,
               COUNT(*) OVER () AS Count
        FROM libTblBookReturn r
        JOIN libTblBookIssue bi ON bi.ID = r.BookIssueID
        JOIN tblAdmission a ON a.ID = bi.AdmissionIDEmpID
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE IF(Identity = 'BindLibDueFine', r.DueFine, r.AdvanceFine) > 0
          AND (NULLIF(FY, '') IS NULL OR r.FY = FY)
          AND (NULLIF(search, '') IS NULL
               OR r.AdmissionNo LIKE CONCAT('%', search, '%')
               OR a.StudentName LIKE CONCAT('%', search, '%')
               OR t.FullName LIKE CONCAT('%', search, '%')
               OR r.AccessNo LIKE CONCAT('%', search, '%'))
        ORDER BY r.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity IN ('GetLibDueFineDetails', 'GetLibAdvFineDetails') THEN
        SELECT r.AdmissionNo, a.StudentName, c.Class, s.FullName AS Section,
               DATE_FORMAT(r.IssueDate, '%d/%m/%Y') AS IssueDate, DATE_FORMAT(r.ReturnDate, '%d/%m/%Y') AS ReturnDate,
               DATE_FORMAT(r.BookReturnDate, '%d/%m/%Y') AS BookReturnDate, r.AccessNo, b.BarCodeNo,
               CAST(r.DueFine AS SIGNED) AS DueFine, CAST(r.AdvanceFine AS SIGNED) AS AdvanceFine,
               t.FullName AS Booktitle
        FROM libTblBookReturn r
        JOIN libTblBookIssue bi ON bi.ID = r.BookIssueID
        JOIN tblAdmission a ON a.ID = bi.AdmissionIDEmpID
        JOIN libMstBook b ON b.ID = bi.BookID
        LEFT JOIN libMstMasters t ON t.ID = b.BookTitleID
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE r.ID = ID;

    ELSEIF Identity = 'LibRecieveFine' THEN
        UPDATE libTblBookReturn r
        SET r.PaidFine = r.PaidFine + (r.DueFine - CAST(TRIM(DueFine) AS DECIMAL(12,2))),
            r.DueFine = CAST(TRIM(DueFine) AS DECIMAL(12,2))
        WHERE r.ID = ID
          AND r.DueFine > 0
          AND TRIM(DueFine) REGEXP '^[0-9]+([.][0-9]+)?$'
          AND CAST(TRIM(DueFine) AS DECIMAL(12,2)) <= r.DueFine;

    ELSEIF Identity = 'LibPaidAdvanceFine' THEN
        UPDATE libTblBookReturn r
        SET r.AdvanceFine = CAST(TRIM(AdvanceFine) AS DECIMAL(12,2))
        WHERE r.ID = ID
          AND r.AdvanceFine > 0
          AND TRIM(AdvanceFine) REGEXP '^[0-9]+([.][0-9]+)?$'
          AND CAST(TRIM(AdvanceFine) AS DECIMAL(12,2)) <= r.AdvanceFine;

    ELSEIF Identity = 'LibDeleteDueFine' THEN
        UPDATE libTblBookReturn r SET r.DueFine = 0 WHERE r.ID = ID AND r.DueFine > 0;

    ELSEIF Identity = 'LibDeleteAdvFine' THEN
        UPDATE libTblBookReturn r SET r.AdvanceFine = 0 WHERE r.ID = ID AND r.AdvanceFine > 0;
    END IF;
END //
DELIMITER ;
