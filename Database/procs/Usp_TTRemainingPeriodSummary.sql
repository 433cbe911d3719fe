DROP PROCEDURE IF EXISTS Usp_TTRemainingPeriodSummary;
DELIMITER //
-- What is left to allot in the time table (TimeTable_AutoAllocation). Table 0: a row a class-section that has
-- distributions: Class, Section, Distribution (its periods a week), Allotted (its day-periods allotted), Remaining;
-- table 1: RemainingPeriod (all class-sections'); table 2: TotalDistribution (all class-sections' periods a week),
-- TotalNoOfPeriods (the weekly matrix's teaching day-periods), ClassSecCount (the class-sections),
-- TotalMatrixPeriod (TotalNoOfPeriods x ClassSecCount).
CREATE PROCEDURE Usp_TTRemainingPeriodSummary()
BEGIN
    DECLARE vWeek INT DEFAULT COALESCE((SELECT st.TotalNoOfPeriods FROM TTSetup st ORDER BY st.ID LIMIT 1), 0);

    SELECT c.ClassCode AS Class, s.Section, x.Distribution, x.Allotted,
           GREATEST(x.Distribution - x.Allotted, 0) AS Remaining
    FROM (SELECT d.ClassID, d.SectionID, SUM(d.Period) AS Distribution,
                 (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al
                  WHERE al.ClassID = d.ClassID AND al.SectionID = d.SectionID) AS Allotted
          FROM TTtblTeacherDistribution d
          GROUP BY d.ClassID, d.SectionID) x
    JOIN TTmstClass c ON c.ID = x.ClassID
    JOIN TTmstSection s ON s.ID = x.SectionID
    ORDER BY c.OrderID, c.ClassCode, s.Section;

    SELECT COALESCE(SUM(GREATEST(x.Distribution - x.Allotted, 0)), 0) AS RemainingPeriod
    FROM (SELECT d.ClassID, d.SectionID, SUM(d.Period) AS Distribution,
                 (SELECT COUNT(DISTINCT al.Day, al.Period) FROM TTtblAllocation al
                  WHERE al.ClassID = d.ClassID AND al.SectionID = d.SectionID) AS Allotted
          FROM TTtblTeacherDistribution d
          GROUP BY d.ClassID, d.SectionID) x;

    SELECT COALESCE(SUM(x.Distribution), 0) AS TotalDistribution, vWeek AS TotalNoOfPeriods,
           COUNT(*) AS ClassSecCount, vWeek * COUNT(*) AS TotalMatrixPeriod
    FROM (SELECT d.ClassID, d.SectionID, SUM(d.Period) AS Distribution
          FROM TTtblTeacherDistribution d
          GROUP BY d.ClassID, d.SectionID) x;
END //
DELIMITER ;
