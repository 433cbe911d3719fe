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
CREATE PROCEDURE USP_GetReportsData(
    IN Identity VARCHAR(100),
    IN FY VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN Month VARCHAR(10),
    IN ToMonth VARCHAR(10),
    IN TD VARCHAR(20),
    IN FD VARCHAR(20)
)
BEGIN
    -- Position of a month in the financial year: April = 0 .. March = 11.
    DECLARE vFrom INT DEFAULT NULL;
    DECLARE vTo INT DEFAULT NULL;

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
    END IF;
END //
DELIMITER ;
