-- The teachers' distributions (TimeTable_TeacherDistribution; USP_TTTeacherDistribution): a teacher teaches a subject
-- in a class-section (in a lab, LabID, 0 none) Period periods a week. DistributionType: 'I' independent, 'IP'
-- independent with parallel teachers (PTIDS, the teachers' IDs 'a,b,'), 'IC' combined (the rows of one group are
-- taught together, the same periods), 'PC' combined with parallel teachers. GroupID ('<type>-<teacher>-<first row>')
-- names the rows taught together; the time table (TTtblAllocation) allots a group's periods.
CREATE TABLE TTtblTeacherDistribution (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TeacherID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    SubjectID INT NOT NULL,
    LabID INT NULL,
    Period INT NOT NULL DEFAULT 0,
    DistributionType VARCHAR(5) NOT NULL,
    GroupID VARCHAR(50) NULL,
    PTIDS VARCHAR(500) NULL,
    KEY IX_TTtblTeacherDistribution_Teacher (TeacherID),
    KEY IX_TTtblTeacherDistribution_Group (GroupID)
);
