DROP PROCEDURE IF EXISTS Usp_MasterBindData;
DELIMITER //
-- Lists and counts for the pages, chosen by Identity (FY is the year text, e.g. '2025-2026'):
--   AdmissioCount    (FY) table 0: StuCount, the admissions of the year; table 1: CSttuCount, its current students
--   ClassCount       (FY) class-wise current students: Class, Students
--   CurrentCount     (FY) today's admissions by class: Class, Admissions
--   CurrentAtt       (FY) today's attendance by class and section: Class, Section, Students, Present, Absent, Leave
--   GetBranchType    BranchType of the first branch ('School' or 'College')
--   SearchAllStudent (FY, Search = admission no. or name, SearchMob = mobile or father's name[, Userid])
--                    the year's students that match: ID, AdmissionNo, StudentName, FatherName, FMobileNo, Class, Section,
--                    BranchID
--   mstBindFeeHeader (BranchID) the branch's fee heads: ID, FeeHeaderName
--   BindBranch       (UserID, FY) the branches: ID, ShortCode, FullName
--   mstBindBranch    (FY) the branches: ID, ShortCode, FullName, BranchType
--   mstBindSymbol    the attendance symbols: ID, ShortCode (the symbol's code), Description
--   mstBindDD        (TableName[, droppick]) the masters kept under TableName (droppick: only those whose
--                    ShortName is it, e.g. a route's pick/drop mode): ID, ShortName, FullName
--   mstBindClass     (BranchID) the branch's classes: ID, Class (BindClass: the same)
--   SectionClassWise (ClassID, FY) the sections the class has in the year (its students' and class teachers'):
--                    ID, Section
--   BindSubjectTitle the exam subjects (not indicators): ID, SubjectName (BindSubjectDatesheet: the same)
--   DDLStudent       (FY, BranchID, ClassID, SectionID) the class-section's current students:
--                    AdmissionID, StudentName, AdmissionNo
--   DDLStudentwithLeaving  the same, left students included (cancelled ones not)
--   bindclassstudent (FY, BranchID) the classes that have students in the year: ID, class
--   BindExamSubject  (ClassID) the subjects of the exam groups the class is in: ID, SubjectName
--   BindQBExamTitle  (ClassID, SubjectID) the question bank chapters: ID, TitleName, Questions
--   mstbindarea      the transport areas: ID, AreaName
--   GetEmpSms        (BranchID, TableName = 'All', 'Birthday' (EnterDate dd/MM/yyyy) or a ServiceType such as
--                    'Teaching') the branch's staff: ID, EmpCode, EmpFullName, EmpMobileNo1, ServiceType
--   GetDataForSMS    (FY, BranchID, ClassID/SectionID = comma lists or '' for all, Flag[, EnterDate dd/MM/yyyy,
--                    RouteID, AdmissionCategoryID]) the current students to send an SMS to: FMobileNo, MMobileNo,
--                    StudentName, AdmissionNo, ID, Class, Section, FatherName. Flag 'All'/'Home Work': all;
--                    'Absent Student'/'Present Student'/'Late Student': marked A / P / a symbol described
--                    'Late...' on EnterDate; 'Birthday': born on EnterDate's day; 'Transport Students', 'Club',
--                    'House', 'AREA': those with a route / club / house / area, the one RouteID names unless
--                    it is '0'; 'Admission Category': of AdmissionCategoryID when given
--   mstbinddept      (TableName = 'Department'[, departmentID]) the departments (that one only when given): ID, FullName
--   GetEmpSms        takes Deptid too: only that department's staff unless it is '0' or empty
--   GetDataForSMS    (Communication/sms.aspx) Flag 'NewAdm': current students in their first year (no admission
--                    of the same number in an earlier year); 'NOTINSTALL': current students without the parents'
--                    app (no TokenID); 'Gender' (Gender = Male/Female/other, none: all); 'Dropout' / 'Leaving':
--                    the year's dropped-out / left students; 'BloodGroup' (BloodGroupID), 'Concession'
--                    (ConcessionID), 'Caste' / 'Stream' (RouteID): those of that master unless it is '0';
--                    'NewReg': the year's registrations (tblRegistration), AdmissionNo = registration number
--                    'Defaulter': current students whose fee structure from April up to this month is more than
--                    their regular receipts of the year pay: also TFEE (the due) and FMONTH (this month's name)
-- A current student is one not cancelled, dropped out or left.
CREATE PROCEDURE Usp_MasterBindData(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN Search VARCHAR(200),
    IN SearchMob VARCHAR(200),
    IN Userid VARCHAR(20),
    IN TableName VARCHAR(100),
    IN droppick VARCHAR(50),
    IN BranchID VARCHAR(20),
    IN ClassID VARCHAR(4000),
    IN SectionID VARCHAR(4000),
    IN SubjectID VARCHAR(20),
    IN EnterDate VARCHAR(30),
    IN Flag VARCHAR(50),
    IN RouteID VARCHAR(20),
    IN AdmissionCategoryID VARCHAR(20),
    IN Gender VARCHAR(20),
    IN BloodGroupID VARCHAR(20),
    IN ConcessionID VARCHAR(20),
    IN Deptid VARCHAR(20),
    IN departmentID VARCHAR(20),
    IN StateID VARCHAR(20),
    IN ClassGroupID VARCHAR(20),
    IN StandId VARCHAR(20),
    IN OrderBy VARCHAR(20),
    IN NFY VARCHAR(20)
)
BEGIN
    IF Identity = 'AdmissioCount' THEN
        SELECT COUNT(*) AS StuCount
        FROM tblAdmission a
        WHERE a.FY = FY;
        SELECT COUNT(*) AS CSttuCount
        FROM tblAdmission a
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE;

    ELSEIF Identity = 'ClassCount' THEN
        SELECT c.Class, COUNT(*) AS Students
        FROM tblAdmission a
        JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE a.FY = FY
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        GROUP BY c.ID, c.Class, c.OrderID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'CurrentCount' THEN
        SELECT c.Class, COUNT(*) AS Admissions
        FROM tblAdmission a
        JOIN mstClass c ON c.ID = a.AdmitClassID
        WHERE a.FY = FY
          AND a.AdmissionDate = CURDATE()
          AND a.Cancel = FALSE
        GROUP BY c.ID, c.Class, c.OrderID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'CurrentAtt' THEN
        SELECT t.Class, t.Section, COUNT(*) AS Students,
               COUNT(CASE WHEN t.Mark = 'P' THEN 1 END) AS Present,
               COUNT(CASE WHEN t.Mark = 'A' THEN 1 END) AS Absent,
               COUNT(CASE WHEN t.Mark = 'L' THEN 1 END) AS `Leave`
        FROM (
            SELECT c.ID AS ClassID, c.OrderID, c.Class, s.FullName AS Section,
                   CASE DAY(CURDATE())
                       WHEN 1 THEN sa.`1` WHEN 2 THEN sa.`2` WHEN 3 THEN sa.`3`
                       WHEN 4 THEN sa.`4` WHEN 5 THEN sa.`5` WHEN 6 THEN sa.`6`
                       WHEN 7 THEN sa.`7` WHEN 8 THEN sa.`8` WHEN 9 THEN sa.`9`
                       WHEN 10 THEN sa.`10` WHEN 11 THEN sa.`11` WHEN 12 THEN sa.`12`
                       WHEN 13 THEN sa.`13` WHEN 14 THEN sa.`14` WHEN 15 THEN sa.`15`
                       WHEN 16 THEN sa.`16` WHEN 17 THEN sa.`17` WHEN 18 THEN sa.`18`
                       WHEN 19 THEN sa.`19` WHEN 20 THEN sa.`20` WHEN 21 THEN sa.`21`
                       WHEN 22 THEN sa.`22` WHEN 23 THEN sa.`23` WHEN 24 THEN sa.`24`
                       WHEN 25 THEN sa.`25` WHEN 26 THEN sa.`26` WHEN 27 THEN sa.`27`
                       WHEN 28 THEN sa.`28` WHEN 29 THEN sa.`29` WHEN 30 THEN sa.`30`
                       WHEN 31 THEN sa.`31`
                   END AS Mark
            FROM tblAdmission a
            JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN tblStudentAttendance sa
                   ON sa.AdmissionID = a.ID AND sa.FY = a.FY AND sa.MonthID = MONTH(CURDATE())
            WHERE a.FY = FY
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
        ) t
        GROUP BY t.ClassID, t.OrderID, t.Class, t.Section
        ORDER BY t.OrderID, t.ClassID, t.Section;

    ELSEIF Identity = 'GetBranchType' THEN
        SELECT b.BranchType
        FROM mstBranch b
        ORDER BY b.ID
        LIMIT 1;

    ELSEIF Identity = 'SearchAllStudent' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, a.FMobileNo, c.Class, s.FullName AS Section, a.BranchID
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY
          AND (NULLIF(Search, '') IS NULL
               OR a.AdmissionNo LIKE CONCAT('%', Search, '%')
               OR a.StudentName LIKE CONCAT('%', Search, '%'))
          AND (NULLIF(SearchMob, '') IS NULL
               OR a.FMobileNo LIKE CONCAT('%', SearchMob, '%')
               OR a.FatherName LIKE CONCAT('%', SearchMob, '%'))
        ORDER BY a.StudentName, a.ID;
    ELSEIF Identity = 'BindBranch' THEN
        SELECT b.ID, b.ShortCode, b.FullName
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'mstBindBranch' THEN
        SELECT b.ID, b.ShortCode, b.FullName, b.BranchType
        FROM mstBranch b
        ORDER BY b.ID;

    ELSEIF Identity = 'mstBindSymbol' THEN
        SELECT sy.ID, sy.Code AS ShortCode, sy.Description
        FROM mstAttSymbol sy
        ORDER BY sy.OrderID, sy.ID;

    ELSEIF Identity = 'mstBindDDGeneral' THEN
        -- (TableName) the masters kept under TableName, as mstBindDD (Student/StudentReg.aspx: 'AdmissionCategory').
        SELECT m.ID, m.ShortName, m.FullName
        FROM mstMasters m
        WHERE m.TableName = TableName
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'mstBindDD' THEN
        -- TableName 'Routeatt' (the transport attendance, route staff): the routes (TableName 'Route').
        SELECT m.ID, m.ShortName, m.FullName
        FROM mstMasters m
        WHERE m.TableName = IF(TableName = 'Routeatt', 'Route', TableName)
          AND (NULLIF(droppick, '') IS NULL OR m.ShortName = droppick)
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'BindSection' THEN
        -- (BranchID) the sections (mstMasters 'Section') of the branch or of none (OnlineReg.aspx): ID, FullName.
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'Section'
          AND (NULLIF(BranchID, '') IS NULL OR m.BranchID IS NULL OR m.BranchID = BranchID)
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'SectionClassWise' THEN
        SELECT s.ID, s.FullName AS Section
        FROM mstMasters s
        WHERE s.TableName = 'Section'
          AND (EXISTS (SELECT 1 FROM tblAdmission a
                       WHERE a.AdmitSectionID = s.ID AND a.AdmitClassID = ClassID AND a.FY = FY)
               OR EXISTS (SELECT 1 FROM mstAssignClassTeacher ct
                          WHERE ct.SectionID = s.ID AND ct.ClassID = ClassID AND ct.FY = FY))
        ORDER BY s.FullName, s.ID;

    ELSEIF Identity IN ('mstBindClass', 'BindClass') THEN
        -- BindClass (no branch: every class; SchoolOnline online tests and their questions).
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity IN ('BindSubjectTitle', 'BindSubjectDatesheet') THEN
        SELECT s.ID, s.SubjectName
        FROM mstExamSubject s
        LEFT JOIN mstExamSubjectGroup g ON g.ID = s.SubjectGroupID
        WHERE COALESCE(g.SubjectOrIndicator, 'Subject') = 'Subject'
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity IN ('DDLStudent', 'DDLStudentwithLeaving') THEN
        SELECT a.ID AS AdmissionID, a.StudentName, a.AdmissionNo
        FROM tblAdmission a
        WHERE a.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND a.AdmitClassID = ClassID AND a.AdmitSectionID = SectionID
          AND a.Cancel = FALSE
          AND (Identity = 'DDLStudentwithLeaving' OR (a.DropOut = FALSE AND a.Leaving = FALSE))
        ORDER BY a.StudentName, a.ID;

    ELSEIF Identity = 'bindclassstudent' THEN
        SELECT c.ID, c.Class AS class
        FROM mstClass c
        WHERE (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
          AND EXISTS (SELECT 1 FROM tblAdmission a
                      WHERE a.AdmitClassID = c.ID AND a.FY = FY AND a.Cancel = FALSE)
        ORDER BY c.OrderID, c.ID;

    ELSEIF Identity = 'BindExamSubject' THEN
        SELECT DISTINCT s.ID, s.SubjectName, s.OrderID
        FROM mstExamClassGroup cg
        JOIN mstExamClassSubject cs ON cs.ExamClassGroupID = cg.ExamGroupID AND cs.FY = cg.FY
        JOIN mstExamSubject s ON s.ID = cs.SubjectID
        WHERE cg.ClassID = ClassID
        ORDER BY s.OrderID, s.SubjectName;

    ELSEIF Identity = 'BindQBExamTitle' THEN
        SELECT t.ID, t.TitleName,
               (SELECT COUNT(*) FROM tblExamQuestionBank q WHERE q.TitleID = t.ID) AS Questions
        FROM tblExamQBTitle t
        WHERE t.ClassID = ClassID AND t.SubjectID = SubjectID
        ORDER BY t.TitleName, t.ID;

    ELSEIF Identity = 'mstBindMonth' THEN
        -- the twelve months of the year from April: ID (calendar month 1-12), MonthName (Fees_FeeCollection)
        SELECT m.seq AS ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;

    ELSEIF Identity = 'mstbindarea' THEN
        SELECT ar.ID, ar.AreaName
        FROM mstArea ar
        ORDER BY ar.AreaName, ar.ID;

    ELSEIF Identity = 'GetEmpSms' THEN
        SELECT e.ID, e.EmpCode, e.EmpFullName, e.EmpMobileNo1, e.ServiceType
        FROM mstEmployee e
        WHERE (NULLIF(BranchID, '') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID)
          AND (NULLIF(NULLIF(Deptid, ''), '0') IS NULL OR e.DepartmentID = Deptid)
          AND (TableName = 'All'
               OR (TableName = 'Birthday'
                   AND DAY(e.DateBirth) = DAY(STR_TO_DATE(EnterDate, '%d/%m/%Y'))
                   AND MONTH(e.DateBirth) = MONTH(STR_TO_DATE(EnterDate, '%d/%m/%Y')))
               OR e.ServiceType = TableName)
        ORDER BY e.EmpFullName, e.ID;

    ELSEIF Identity = 'mstbinddept' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = TableName
          AND (NULLIF(departmentID, '') IS NULL OR m.ID = departmentID)
        ORDER BY m.FullName, m.ID;

    ELSEIF Identity = 'GetDataForSMS' AND Flag = 'NewReg' THEN
        SELECT r.FMobileNo, r.MMobileNo, r.StudentName, r.RegnNo AS AdmissionNo, r.ID, c.Class,
               '' AS Section, r.FatherName
        FROM tblRegistration r
        LEFT JOIN mstClass c ON c.ID = r.ClassID
        WHERE r.FY = FY
          AND (NULLIF(BranchID, '') IS NULL OR r.BranchID IS NULL OR r.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(r.ClassID, ClassID) > 0)
        ORDER BY c.OrderID, c.ID, r.StudentName, r.ID;

    ELSEIF Identity = 'GetDataForSMS' AND Flag = 'Defaulter' THEN
        SELECT d.FMobileNo, d.MMobileNo, d.StudentName, d.AdmissionNo, d.ID, d.Class, d.Section, d.FatherName,
               d.Fee - d.Paid AS TFEE, MONTHNAME(CURDATE()) AS FMONTH
        FROM (SELECT a.FMobileNo, a.MMobileNo, a.StudentName, a.AdmissionNo, a.ID, c.Class, s.FullName AS Section,
                     a.FatherName, c.OrderID, c.ID AS ClassOrder,
                     (SELECT COALESCE(SUM(fs.FeeAmount), 0) FROM mstFeeStructure fs
                      WHERE fs.FeeGroupID = a.FeeGroupID AND fs.FY = a.FY AND (fs.BranchID IS NULL OR fs.BranchID = a.BranchID)
                        AND (fs.MonthSemesterID + 8) % 12 <= (MONTH(CURDATE()) + 8) % 12) AS Fee,
                     (SELECT COALESCE(SUM(f.PaidAmount), 0) FROM tblFee f
                      WHERE f.AdmissionID = a.ID AND f.FY = a.FY AND f.Cancel = FALSE
                        AND COALESCE(f.FeeType, '') <> 'Transport') AS Paid
              FROM tblAdmission a
              LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
              LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
              WHERE a.FY = FY AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
                AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
                AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
                AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)) d
        WHERE d.Fee > d.Paid
        ORDER BY d.OrderID, d.ClassOrder, d.Section, d.StudentName, d.ID;

    ELSEIF Identity = 'GetDataForSMS'
           AND Flag IN ('NewAdm', 'NOTINSTALL', 'Gender', 'Dropout', 'Leaving', 'BloodGroup', 'Concession',
                        'Caste', 'Stream') THEN
        SELECT a.FMobileNo, a.MMobileNo, a.StudentName, a.AdmissionNo, a.ID, c.Class,
               s.FullName AS Section, a.FatherName
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY
          AND a.Cancel = FALSE
          AND (CASE Flag WHEN 'Dropout' THEN a.DropOut = TRUE
                         WHEN 'Leaving' THEN a.Leaving = TRUE
                         ELSE a.DropOut = FALSE AND a.Leaving = FALSE END)
          AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
          AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
          AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
          AND (Flag IN ('Dropout', 'Leaving')
               OR (Flag = 'NewAdm' AND NOT EXISTS (SELECT 1 FROM tblAdmission p
                                                   WHERE p.AdmissionNo = a.AdmissionNo AND p.FY < a.FY))
               OR (Flag = 'NOTINSTALL' AND COALESCE(a.TokenID, '') = '')
               OR (Flag = 'Gender' AND (NULLIF(Gender, '') IS NULL OR a.Gender = Gender))
               OR (Flag = 'BloodGroup' AND a.BloodGroupID > 0
                   AND (NULLIF(BloodGroupID, '0') IS NULL OR a.BloodGroupID = BloodGroupID))
               OR (Flag = 'Concession' AND a.ConcessionID > 0
                   AND (NULLIF(ConcessionID, '0') IS NULL OR a.ConcessionID = ConcessionID))
               OR (Flag = 'Caste' AND a.CasteID > 0 AND (NULLIF(RouteID, '0') IS NULL OR a.CasteID = RouteID))
               OR (Flag = 'Stream' AND a.StreamID > 0 AND (NULLIF(RouteID, '0') IS NULL OR a.StreamID = RouteID)))
        ORDER BY c.OrderID, c.ID, s.FullName, a.StudentName, a.ID;

    ELSEIF Identity = 'GetDataForSMS' THEN
        BEGIN
            DECLARE vDate DATE DEFAULT STR_TO_DATE(EnterDate, '%d/%m/%Y');
            SELECT a.FMobileNo, a.MMobileNo, a.StudentName, a.AdmissionNo, a.ID, c.Class,
                   s.FullName AS Section, a.FatherName
            FROM tblAdmission a
            LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
            LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
            LEFT JOIN tblStudentAttendance sa
                   ON sa.AdmissionID = a.ID AND sa.FY = a.FY AND sa.MonthID = MONTH(vDate)
            WHERE a.FY = FY
              AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
              AND (NULLIF(BranchID, '') IS NULL OR a.BranchID IS NULL OR a.BranchID = BranchID)
              AND (NULLIF(ClassID, '') IS NULL OR FIND_IN_SET(a.AdmitClassID, ClassID) > 0)
              AND (NULLIF(SectionID, '') IS NULL OR FIND_IN_SET(a.AdmitSectionID, SectionID) > 0)
              AND (Flag IN ('All', 'Home Work')
                   OR (Flag = 'Absent Student' AND ELT(DAY(vDate), sa.`1`, sa.`2`, sa.`3`, sa.`4`, sa.`5`, sa.`6`,
                        sa.`7`, sa.`8`, sa.`9`, sa.`10`, sa.`11`, sa.`12`, sa.`13`, sa.`14`, sa.`15`, sa.`16`,
                        sa.`17`, sa.`18`, sa.`19`, sa.`20`, sa.`21`, sa.`22`, sa.`23`, sa.`24`, sa.`25`, sa.`26`,
                        sa.`27`, sa.`28`, sa.`29`, sa.`30`, sa.`31`) = 'A')
                   OR (Flag = 'Present Student' AND ELT(DAY(vDate), sa.`1`, sa.`2`, sa.`3`, sa.`4`, sa.`5`, sa.`6`,
                        sa.`7`, sa.`8`, sa.`9`, sa.`10`, sa.`11`, sa.`12`, sa.`13`, sa.`14`, sa.`15`, sa.`16`,
                        sa.`17`, sa.`18`, sa.`19`, sa.`20`, sa.`21`, sa.`22`, sa.`23`, sa.`24`, sa.`25`, sa.`26`,
                        sa.`27`, sa.`28`, sa.`29`, sa.`30`, sa.`31`) = 'P')
                   OR (Flag = 'Late Student' AND ELT(DAY(vDate), sa.`1`, sa.`2`, sa.`3`, sa.`4`, sa.`5`, sa.`6`,
                        sa.`7`, sa.`8`, sa.`9`, sa.`10`, sa.`11`, sa.`12`, sa.`13`, sa.`14`, sa.`15`, sa.`16`,
                        sa.`17`, sa.`18`, sa.`19`, sa.`20`, sa.`21`, sa.`22`, sa.`23`, sa.`24`, sa.`25`, sa.`26`,
                        sa.`27`, sa.`28`, sa.`29`, sa.`30`, sa.`31`)
                        IN (SELECT sy.Code FROM mstAttSymbol sy WHERE sy.Description LIKE 'Late%'))
                   OR (Flag = 'Birthday' AND DAY(a.DOB) = DAY(vDate) AND MONTH(a.DOB) = MONTH(vDate))
                   OR (Flag = 'Transport Students' AND a.RouteID > 0
                       AND (NULLIF(RouteID, '0') IS NULL OR a.RouteID = RouteID))
                   OR (Flag = 'Club' AND a.ClubID > 0 AND (NULLIF(RouteID, '0') IS NULL OR a.ClubID = RouteID))
                   OR (Flag = 'House' AND a.HouseID > 0 AND (NULLIF(RouteID, '0') IS NULL OR a.HouseID = RouteID))
                   OR (Flag = 'AREA' AND a.AreaID > 0 AND (NULLIF(RouteID, '0') IS NULL OR a.AreaID = RouteID))
                   OR (Flag = 'Admission Category'
                       AND (NULLIF(AdmissionCategoryID, '') IS NULL OR a.AdmissionCategoryID = AdmissionCategoryID)))
            ORDER BY c.OrderID, c.ID, s.FullName, a.StudentName, a.ID;
        END;
    ELSEIF Identity = 'mstBindFeeHeader' THEN
        -- Student_OptionalFees: the branch's fee heads (ID, FeeHeaderName).
        SELECT h.ID, h.FeeHeaderName
        FROM mstFeeHeader h
        WHERE NULLIF(BranchID, '') IS NULL OR h.BranchID IS NULL OR h.BranchID = BranchID
        ORDER BY h.OrderID, h.FeeHeaderName;
    ELSEIF Identity = 'mstAssignment' THEN
        -- The kinds of assignment (mstMasters 'Assignment'): ID, FullName.
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'Assignment'
        ORDER BY m.FullName;
    ELSEIF Identity = 'MstBindEmployee' THEN
        -- The branch's staff (all staff without a branch): ID, EmpFullName (payroll and student report wizards).
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID IS NULL OR e.BranchID = BranchID
        ORDER BY e.EmpFullName, e.ID;
    ELSEIF Identity = 'mstBindClassGroupWise' THEN
        -- (BranchID, ClassGroupID) the branch's classes of the class group (mstMasters 'ClassGroup'; '0' or empty:
        -- all the branch's classes): ID, Class.
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE (NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
          AND (COALESCE(NULLIF(ClassGroupID, ''), '0') = '0' OR c.ClassGroupID = ClassGroupID)
        ORDER BY c.OrderID, c.ID;
    ELSEIF Identity = 'mstBindLedger' THEN
        -- The ledgers (mstMasters under TableName, 'Ledger'): ID, FullName (Reports/Account/AccountReportWizard).
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = TableName
        ORDER BY m.FullName, m.ID;
    ELSEIF Identity = 'MstBindEmployeeDeptWise' THEN
        -- (BranchID, Deptid) the branch's staff of the department ('0' or empty: all): ID, EmpFullName
        -- (Exam/StaffPunchDetails).
        SELECT e.ID, e.EmpFullName
        FROM mstEmployee e
        WHERE (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR e.BranchID = BranchID)
          AND (COALESCE(NULLIF(Deptid, ''), '0') = '0' OR e.DepartmentID = Deptid)
        ORDER BY e.EmpFullName, e.ID;
    ELSEIF Identity IN ('ServiceType', 'BindDesignation') THEN
        -- (BranchID) the service types / designations (mstMasters 'ServiceType' / 'Designation', those of no
        -- branch or of this one): ID, FullName (Payroll report wizards).
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = IF(Identity = 'ServiceType', 'ServiceType', 'Designation')
          AND (NULLIF(NULLIF(BranchID, ''), '0') IS NULL OR m.BranchID IS NULL OR m.BranchID = BranchID)
        ORDER BY m.FullName, m.ID;
    ELSEIF Identity = 'mstBranchPay' THEN
        -- The pay groups kept for the branches (mstMasters 'BranchPay'): ID, FullName; any row makes
        -- Payroll_Employee take an employee's pay group from the record instead of the grade list.
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = 'BranchPay'
        ORDER BY m.FullName, m.ID;
    ELSEIF Identity = 'mstBindDDStateWise' THEN
        -- (StateID, TableName = 'City') the masters under TableName that lie in the state, or in no state set
        -- ('0' or empty: all of them): ID, ShortName, FullName.
        SELECT m.ID, m.ShortName, m.FullName
        FROM mstMasters m
        WHERE m.TableName = TableName AND (COALESCE(NULLIF(StateID, ''), '0') = '0' OR m.StateID = StateID OR m.StateID IS NULL)
        ORDER BY m.FullName, m.ID;
    -- The admission form and the promotion:
    --   BindCopyBranch (BranchID) the other branches a student can be copied to: ID, ShortCode
    --   BindStandWiseRoute (StandId, Fy) the routes (mstMasters 'Route') that stop at the bus stop in the year: ID, FullName
    --   PickArrivalTime (FY, RouteID, StandID) the route's time at the stop: ArrivalTime, EmpName (the route's driver:
    --                  routes record none, so empty)
    --   mstBindClassPromote (BranchID) the classes students can be promoted to: ID, Class
    --   BindFromPromotionGrid (FY, NFY, ClassID, SectionID, OrderBy 'rollno'/'AdmNo'/'StdName'/'Category') the
    --                  class-section's current students of FY not yet in year NFY: ID, AdmissionNo, StudentName,
    --                  FatherName, RollNo, AdmissionCategory, FeeGroupID, count
    --   BindPromotionGrid (FY, ClassID, SectionID) the class-section's students of year FY: the same columns, Count
    ELSEIF Identity = 'BindCopyBranch' THEN
        SELECT b.ID, b.ShortCode
        FROM mstBranch b
        WHERE b.ID <> COALESCE(NULLIF(BranchID, ''), 0)
        ORDER BY b.ID;
    ELSEIF Identity = 'BindStandWiseRoute' THEN
        SELECT r.ID, r.FullName
        FROM mstMasters r
        WHERE r.TableName = 'Route'
          AND EXISTS (SELECT 1 FROM mstRouteDetails d
                      WHERE d.RouteID = r.ID AND d.StandID = StandId AND (d.FY IS NULL OR d.FY = FY))
        ORDER BY r.FullName, r.ID;
    ELSEIF Identity = 'PickArrivalTime' THEN
        SELECT d.ArrivalTime, '' AS EmpName
        FROM mstRouteDetails d
        WHERE d.RouteID = RouteID AND d.StandID = StandId AND (d.FY IS NULL OR d.FY = FY)
        ORDER BY d.ID DESC
        LIMIT 1;
    ELSEIF Identity = 'mstBindClassPromote' THEN
        SELECT c.ID, c.Class
        FROM mstClass c
        WHERE NULLIF(BranchID, '') IS NULL OR c.BranchID = BranchID
        ORDER BY c.OrderID, c.ID;
    ELSEIF Identity IN ('BindFromPromotionGrid', 'BindPromotionGrid') THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FatherName, a.RollNo, ac.FullName AS AdmissionCategory, a.FeeGroupID,
               COUNT(*) OVER () AS count,
               -- Student_StudentRevert binds the same grid from these names too
               a.ID AS AdmissionID, ac.FullName AS Category
        FROM tblAdmission a
        LEFT JOIN mstMasters ac ON ac.ID = a.AdmissionCategoryID
        WHERE a.FY = FY AND a.AdmitClassID = ClassID AND (COALESCE(NULLIF(SectionID, ''), '0') = '0' OR a.AdmitSectionID = SectionID)
          AND a.Cancel = FALSE AND a.DropOut = FALSE AND a.Leaving = FALSE
          AND (Identity = 'BindPromotionGrid'
               OR NOT EXISTS (SELECT 1 FROM tblAdmission n
                              WHERE n.FY = NFY AND n.AdmissionNo = a.AdmissionNo AND n.BranchID <=> a.BranchID))
        ORDER BY CASE OrderBy WHEN 'AdmNo' THEN a.AdmissionNo WHEN 'StdName' THEN a.StudentName
                              WHEN 'Category' THEN ac.FullName ELSE NULL END,
                 a.RollNo, a.StudentName;
    -- The transport and the update of student details:
    --   BindRouteWiseStand (RouteID, FY) the bus stops (mstMasters 'Busstop') of the route in the year: ID, FullName
    --   MINORITY (TableName) the minority categories (mstMasters of that TableName): ID, Name
    ELSEIF Identity = 'BindRouteWiseStand' THEN
        SELECT b.ID, b.FullName
        FROM mstMasters b
        WHERE b.TableName = 'Busstop'
          AND EXISTS (SELECT 1 FROM mstRouteDetails d
                      WHERE d.StandID = b.ID AND d.RouteID = RouteID AND (d.FY IS NULL OR d.FY = FY))
        ORDER BY b.FullName, b.ID;
    ELSEIF Identity = 'MINORITY' THEN
        SELECT m.ID, m.FullName AS Name
        FROM mstMasters m
        WHERE m.TableName = TableName
        ORDER BY m.FullName, m.ID;
    -- The online school (assignments, notes, online test questions, feedback summary). A user "teaches" a
    -- class-section in the year when mstExamTeacherSubject or mstAssignClassTeacher says so; an Admin user
    -- (mstUser.UserType of the employee Userid) may post to every one:
    --   mstBindClassAssigner (BranchID, FY, Userid) the branch's classes the user may post to: ID, Class
    --   mstBindDDAssigner    (TableName = 'Section', BranchID, FY, Userid) the sections the user may post to: ID, FullName
    --   BindFeedbackClass    (Userid, FY) the classes whose feedback the user may see: ClassID, FullName
    --   BindFeedbackSection  (Userid, FY, ClassID) their sections (those with the class's students or teachers in the
    --                        year): ID, FullName
    --   BindSubjectCS        (ClassID, SectionID, FY) the subjects of the class-section's exam group and those taught
    --                        there in the year: ID, SubjectName
    --   ExamTitle            (SubjectID; '0': all) the online tests of the subject: ID, ExamTitle
    ELSEIF Identity IN ('mstBindClassAssigner', 'BindFeedbackClass') THEN
        SELECT c.ID, c.Class, c.ID AS ClassID, c.Class AS FullName
        FROM mstClass c
        WHERE (Identity = 'BindFeedbackClass' OR NULLIF(BranchID, '') IS NULL OR c.BranchID IS NULL OR c.BranchID = BranchID)
          AND (EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = Userid AND u.UserType = 'Admin')
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject t WHERE t.EmpID = Userid AND t.FY = FY AND t.ClassID = c.ID)
               OR EXISTS (SELECT 1 FROM mstAssignClassTeacher ct WHERE ct.EmpID = Userid AND ct.FY = FY AND ct.ClassID = c.ID))
        ORDER BY c.OrderID, c.ID;
    ELSEIF Identity = 'mstBindDDAssigner' THEN
        SELECT m.ID, m.FullName
        FROM mstMasters m
        WHERE m.TableName = TableName
          AND (NULLIF(BranchID, '') IS NULL OR m.BranchID IS NULL OR m.BranchID = BranchID)
          AND (EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = Userid AND u.UserType = 'Admin')
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject t WHERE t.EmpID = Userid AND t.FY = FY AND t.SectionID = m.ID)
               OR EXISTS (SELECT 1 FROM mstAssignClassTeacher ct WHERE ct.EmpID = Userid AND ct.FY = FY AND ct.SectionID = m.ID))
        ORDER BY m.FullName, m.ID;
    ELSEIF Identity = 'BindFeedbackSection' THEN
        SELECT s.ID, s.FullName
        FROM mstMasters s
        WHERE s.TableName = 'Section'
          AND ((EXISTS (SELECT 1 FROM mstUser u WHERE u.EmpID = Userid AND u.UserType = 'Admin')
                AND (EXISTS (SELECT 1 FROM tblAdmission a
                             WHERE a.AdmitSectionID = s.ID AND a.AdmitClassID = ClassID AND a.FY = FY)
                     OR EXISTS (SELECT 1 FROM mstExamTeacherSubject t
                                WHERE t.SectionID = s.ID AND t.ClassID = ClassID AND t.FY = FY)
                     OR EXISTS (SELECT 1 FROM mstAssignClassTeacher ct
                                WHERE ct.SectionID = s.ID AND ct.ClassID = ClassID AND ct.FY = FY)))
               OR EXISTS (SELECT 1 FROM mstExamTeacherSubject t
                          WHERE t.EmpID = Userid AND t.SectionID = s.ID AND t.ClassID = ClassID AND t.FY = FY)
               OR EXISTS (SELECT 1 FROM mstAssignClassTeacher ct
                          WHERE ct.EmpID = Userid AND ct.SectionID = s.ID AND ct.ClassID = ClassID AND ct.FY = FY))
        ORDER BY s.FullName, s.ID;
    ELSEIF Identity = 'BindSubjectCS' THEN
        SELECT sb.ID, sb.SubjectName
        FROM mstExamSubject sb
        WHERE EXISTS (SELECT 1 FROM mstExamClassGroup cg
                      JOIN mstExamClassSubject cs ON cs.ExamClassGroupID = cg.ExamGroupID AND cs.FY = cg.FY
                      WHERE cg.ClassID = ClassID AND cg.SectionID = SectionID AND cg.FY = FY AND cs.SubjectID = sb.ID)
           OR EXISTS (SELECT 1 FROM mstExamTeacherSubject t
                      WHERE t.ClassID = ClassID AND t.SectionID = SectionID AND t.FY = FY AND t.SubjectID = sb.ID)
        ORDER BY sb.OrderID, sb.SubjectName;
    ELSEIF Identity = 'ExamTitle' THEN
        SELECT t.ID, t.ExamTitle
        FROM tblOnlineTestTitle t
        WHERE COALESCE(NULLIF(SubjectID, ''), '0') = '0' OR t.SubjectID = SubjectID
        ORDER BY t.ExamTitle, t.ID;
    END IF;
END //
DELIMITER ;
