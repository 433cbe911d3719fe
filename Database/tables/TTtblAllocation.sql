-- The periods of the week allotted in the time table (custom / auto allocation): one row a period a class-section
-- is taught on a day (Day 'Mon'..'Sun', Period n: the weekly matrix's period Pn, 0..9) by a teacher in a subject. The time table reports
-- (USP_GetReportsData ClassTimeTable, TeacherTimeTable, FreePeriod) read it.
CREATE TABLE TTtblAllocation (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TeacherID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    SubjectID INT NULL,
    Day VARCHAR(3) NOT NULL,
    Period INT NOT NULL,
    -- The distribution (TTtblTeacherDistribution) and its group the period is allotted for; IsCustom 1 when allotted by
    -- hand (TimeTable_CustomAllocation), 0 by the generator (USP_TTRegenerateAutoTimeTable).
    DistributionID INT NULL,
    GroupID VARCHAR(50) NULL,
    IsCustom INT NOT NULL DEFAULT 0,
    KEY IX_TTtblAllocation_Teacher (TeacherID),
    KEY IX_TTtblAllocation_Class (ClassID, SectionID)
);
