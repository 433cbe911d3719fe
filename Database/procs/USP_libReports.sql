DROP PROCEDURE IF EXISTS USP_libReports;
DELIMITER //
-- Data of the library reports (Lib_Reports/Lib_ReportViewer.aspx), one result set per table of the report, in
-- the order the viewer names them. fromD / ToD are dd/MM/yyyy; ClassID / SectionID are comma-separated lists
-- (empty: all); BranchID the students' branch (empty: all); FY the year of the students' admissions.
--   RptBookIssuedStud  (fromD, ToD, ClassID, SectionID, BranchID, FY) books issued to students in those days:
--                      issues, their books, the books' masters, the students, the students' class-section of
--                      the year (AdmissionID, FY, ClassID, SectionID, RollNo), their classes, their sections
--   RptBookIssuedEmp   (fromD, ToD) books issued to staff in those days: issues, books, masters, staff
--   RptBookReturned    (fromD, ToD, FY, ClassID, SectionID) books students brought back (IssueStatus no longer
--                      'Issued', BookReturnDate) in those days: the same seven tables as RptBookIssuedStud
--   ItemList           (TypeId, SubjectID (0 or empty: all), Status ('All' or empty: all)) the books: books, then
--                      the titles, publishers, categories, authors and types they name
--   LibDueAdvanceList  (fromD, ToD, FY, ClassID, SectionID) fines left due or held in advance on students' books
--                      returned in those days (libTblBookReturn): the returns (ID, BookIssueID, AdmissionID, BookID,
--                      AdmissionNo, AccessNo, BookReturnDate, Fine, Discount, PaidFine, DueFine, AdvanceFine),
--                      students, books, masters, class-sections, classes, sections, issues
--   EmpBookReturned    (fromD, ToD, FY) books staff brought back in those days: issues, books, staff, masters
CREATE PROCEDURE USP_libReports(
    IN Identity VARCHAR(50),
    IN fromD VARCHAR(20),
    IN ToD VARCHAR(20),
    IN ClassID VARCHAR(2000),
    IN SectionID VARCHAR(2000),
    IN BranchID VARCHAR(20),
    IN FY VARCHAR(20),
    IN TypeId VARCHAR(20),
    IN SubjectID VARCHAR(20),
    IN Status VARCHAR(20)
)
BEGIN
    DECLARE vFrom DATE DEFAULT NULL;
    DECLARE vTo DATE DEFAULT NULL;
    SET vFrom = STR_TO_DATE(NULLIF(fromD, ''), '%d/%m/%Y');
    SET vTo = STR_TO_DATE(NULLIF(ToD, ''), '%d/%m/%Y');

    -- The issues a report covers, with their book and person.
    DROP TEMPORARY TABLE IF EXISTS tmpLibRptIssue;
    CREATE TEMPORARY TABLE tmpLibRptIssue (IssueID INT PRIMARY KEY, BookID INT, PersonID INT);
    DROP TEMPORARY TABLE IF EXISTS tmpLibRptBook;
    CREATE TEMPORARY TABLE tmpLibRptBook (BookID INT PRIMARY KEY);

    IF Identity IN ('RptBookIssuedStud', 'RptBookReturned', 'LibDueAdvanceList') THEN
        INSERT INTO tmpLibRptIssue (IssueID, BookID, PersonID)
        SELECT i.ID, i.BookID, i.AdmissionIDEmpID
        FROM libTblBookIssue i
        JOIN tblAdmission a ON a.ID = i.AdmissionIDEmpID
        WHERE i.IssueTo = 'Student'
          AND ((Identity = 'RptBookIssuedStud' AND i.IssueDate BETWEEN vFrom AND vTo)
            OR (Identity = 'RptBookReturned' AND i.IssueStatus <> 'Issued' AND i.BookReturnDate BETWEEN vFrom AND vTo)
            OR (Identity = 'LibDueAdvanceList'
                AND EXISTS (SELECT 1 FROM libTblBookReturn r
                            WHERE r.BookIssueID = i.ID AND r.BookReturnDate BETWEEN vFrom AND vTo
                              AND (r.DueFine > 0 OR r.AdvanceFine > 0))))
          AND (NULLIF(FY, '') IS NULL OR a.FY = FY)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID);
    ELSEIF Identity IN ('RptBookIssuedEmp', 'EmpBookReturned') THEN
        INSERT INTO tmpLibRptIssue (IssueID, BookID, PersonID)
        SELECT i.ID, i.BookID, i.AdmissionIDEmpID
        FROM libTblBookIssue i
        WHERE i.IssueTo = 'Employee'
          AND ((Identity = 'RptBookIssuedEmp' AND i.IssueDate BETWEEN vFrom AND vTo)
            OR (Identity = 'EmpBookReturned' AND i.IssueStatus <> 'Issued' AND i.BookReturnDate BETWEEN vFrom AND vTo))
          AND (Identity = 'RptBookIssuedEmp' OR NULLIF(FY, '') IS NULL OR i.FY IS NULL OR i.FY = FY);
    END IF;

    IF Identity = 'ItemList' THEN
        INSERT INTO tmpLibRptBook (BookID)
        SELECT b.ID
        FROM libMstBook b
        WHERE (COALESCE(NULLIF(TypeId, ''), '0') = '0' OR b.TypeID = TypeId)
          AND (COALESCE(NULLIF(SubjectID, ''), '0') = '0' OR b.SubjectD = SubjectID)
          AND (COALESCE(NULLIF(Status, ''), 'All') = 'All' OR b.Status = Status);
    ELSE
        INSERT IGNORE INTO tmpLibRptBook (BookID) SELECT t.BookID FROM tmpLibRptIssue t;
    END IF;

    IF Identity IN ('RptBookIssuedStud', 'RptBookReturned') THEN
        SELECT i.* FROM libTblBookIssue i JOIN tmpLibRptIssue t ON t.IssueID = i.ID ORDER BY i.IssueDate, i.ID;
        SELECT b.* FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID ORDER BY b.AccessNO;
        SELECT m.* FROM libMstMasters m
        WHERE EXISTS (SELECT 1 FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID
                      WHERE m.ID IN (b.BookTitleID, b.TypeID, b.CategoryID, b.SubjectD, b.LanguageID, b.PublisherID,
                                     b.EditionID, b.AuthorID, b.RackID, b.SourceID, b.Volume))
        ORDER BY m.ID;
        SELECT a.ID, a.FY, a.BranchID, a.AdmissionNo, a.StudentName, a.FatherName, a.FMobileNo, a.AdmitClassID, a.AdmitSectionID, a.RollNo
        FROM tblAdmission a WHERE a.ID IN (SELECT t.PersonID FROM tmpLibRptIssue t) ORDER BY a.StudentName, a.ID;
        SELECT a.ID AS AdmissionID, a.FY, a.AdmitClassID AS ClassID, a.AdmitSectionID AS SectionID, a.RollNo
        FROM tblAdmission a WHERE a.ID IN (SELECT t.PersonID FROM tmpLibRptIssue t) ORDER BY a.ID;
        SELECT c.ID, c.Class FROM mstClass c
        WHERE c.ID IN (SELECT a.AdmitClassID FROM tblAdmission a JOIN tmpLibRptIssue t ON t.PersonID = a.ID)
        ORDER BY c.OrderID, c.ID;
        SELECT s.ID, s.ShortName, s.FullName AS Section FROM mstMasters s
        WHERE s.TableName = 'Section'
          AND s.ID IN (SELECT a.AdmitSectionID FROM tblAdmission a JOIN tmpLibRptIssue t ON t.PersonID = a.ID)
        ORDER BY s.FullName, s.ID;

    ELSEIF Identity = 'RptBookIssuedEmp' THEN
        SELECT i.* FROM libTblBookIssue i JOIN tmpLibRptIssue t ON t.IssueID = i.ID ORDER BY i.IssueDate, i.ID;
        SELECT b.* FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID ORDER BY b.AccessNO;
        SELECT m.* FROM libMstMasters m
        WHERE EXISTS (SELECT 1 FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID
                      WHERE m.ID IN (b.BookTitleID, b.TypeID, b.CategoryID, b.SubjectD, b.LanguageID, b.PublisherID,
                                     b.EditionID, b.AuthorID, b.RackID, b.SourceID, b.Volume))
        ORDER BY m.ID;
        SELECT e.ID, e.EmpCode, e.EmpFullName, e.DepartmentID, e.EmpMobileNo1
        FROM mstEmployee e WHERE e.ID IN (SELECT t.PersonID FROM tmpLibRptIssue t) ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'EmpBookReturned' THEN
        SELECT i.* FROM libTblBookIssue i JOIN tmpLibRptIssue t ON t.IssueID = i.ID ORDER BY i.BookReturnDate, i.ID;
        SELECT b.* FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID ORDER BY b.AccessNO;
        SELECT e.ID, e.EmpCode, e.EmpFullName, e.DepartmentID, e.EmpMobileNo1
        FROM mstEmployee e WHERE e.ID IN (SELECT t.PersonID FROM tmpLibRptIssue t) ORDER BY e.EmpFullName, e.ID;
        SELECT m.* FROM libMstMasters m
        WHERE EXISTS (SELECT 1 FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID
                      WHERE m.ID IN (b.BookTitleID, b.TypeID, b.CategoryID, b.SubjectD, b.LanguageID, b.PublisherID,
                                     b.EditionID, b.AuthorID, b.RackID, b.SourceID, b.Volume))
        ORDER BY m.ID;

    ELSEIF Identity = 'ItemList' THEN
        SELECT b.* FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID ORDER BY b.AccessNO;
        SELECT m.ID, m.FullName FROM libMstMasters m
        WHERE m.TableName = 'Title' AND m.ID IN (SELECT b.BookTitleID FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID)
        ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m
        WHERE m.TableName = 'Publisher' AND m.ID IN (SELECT b.PublisherID FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID)
        ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m
        WHERE m.TableName = 'Category' AND m.ID IN (SELECT b.CategoryID FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID)
        ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m
        WHERE m.TableName = 'Author' AND m.ID IN (SELECT b.AuthorID FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID)
        ORDER BY m.FullName, m.ID;
        SELECT m.ID, m.FullName FROM libMstMasters m
        WHERE m.TableName = 'Type' AND m.ID IN (SELECT b.TypeID FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID)
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'LibDueAdvanceList' THEN
        SELECT r.ID, r.BookIssueID, i.AdmissionIDEmpID AS AdmissionID, i.BookID, r.AdmissionNo, r.AccessNo,
               r.BookReturnDate, r.Fine, r.Discount, r.PaidFine, r.DueFine, r.AdvanceFine
        FROM libTblBookReturn r
        JOIN libTblBookIssue i ON i.ID = r.BookIssueID
        WHERE i.ID IN (SELECT t.IssueID FROM tmpLibRptIssue t)
          AND r.BookReturnDate BETWEEN vFrom AND vTo AND (r.DueFine > 0 OR r.AdvanceFine > 0)
        ORDER BY r.BookReturnDate, r.ID;
        SELECT a.ID, a.FY, a.BranchID, a.AdmissionNo, a.StudentName, a.FatherName, a.FMobileNo, a.AdmitClassID, a.AdmitSectionID, a.RollNo
        FROM tblAdmission a WHERE a.ID IN (SELECT t.PersonID FROM tmpLibRptIssue t) ORDER BY a.StudentName, a.ID;
        SELECT b.* FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID ORDER BY b.AccessNO;
        SELECT m.* FROM libMstMasters m
        WHERE EXISTS (SELECT 1 FROM libMstBook b JOIN tmpLibRptBook t ON t.BookID = b.ID
                      WHERE m.ID IN (b.BookTitleID, b.TypeID, b.CategoryID, b.SubjectD, b.LanguageID, b.PublisherID,
                                     b.EditionID, b.AuthorID, b.RackID, b.SourceID, b.Volume))
        ORDER BY m.ID;
        SELECT a.ID AS AdmissionID, a.FY, a.AdmitClassID AS ClassID, a.AdmitSectionID AS SectionID, a.RollNo
        FROM tblAdmission a WHERE a.ID IN (SELECT t.PersonID FROM tmpLibRptIssue t) ORDER BY a.ID;
        SELECT c.ID, c.Class FROM mstClass c
        WHERE c.ID IN (SELECT a.AdmitClassID FROM tblAdmission a JOIN tmpLibRptIssue t ON t.PersonID = a.ID)
        ORDER BY c.OrderID, c.ID;
        SELECT s.ID, s.ShortName, s.FullName AS Section FROM mstMasters s
        WHERE s.TableName = 'Section'
          AND s.ID IN (SELECT a.AdmitSectionID FROM tblAdmission a JOIN tmpLibRptIssue t ON t.PersonID = a.ID)
        ORDER BY s.FullName, s.ID;
        SELECT i.* FROM libTblBookIssue i JOIN tmpLibRptIssue t ON t.IssueID = i.ID ORDER BY i.IssueDate, i.ID;
    END IF;

    DROP TEMPORARY TABLE IF EXISTS tmpLibRptIssue;
    DROP TEMPORARY TABLE IF EXISTS tmpLibRptBook;
END //
DELIMITER ;
