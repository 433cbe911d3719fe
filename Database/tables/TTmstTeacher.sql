-- The time table's teachers (TimeTable Teacher page; USP_TTmstTeacher): TeacherCode is the short name the time
-- table shows; a class teacher (ClassTeacher 1) has the class-section (TTmstClass, TTmstSection) it is
-- class teacher of; SubjectID is the teacher's main subject (TTmstSubject).
CREATE TABLE TTmstTeacher (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ClassGroupID INT NULL,
    TeacherCode VARCHAR(50) NOT NULL,
    TeacherName VARCHAR(200) NULL,
    ClassTeacher INT NOT NULL DEFAULT 0,
    ClassID INT NULL,
    SectionID INT NULL,
    SubjectID INT NULL,
    -- Whether the teacher takes substitute periods (TimeTable_Substitute) and at most how many a month.
    IsSubstitution INT NOT NULL DEFAULT 0,
    LimitSubstitution INT NULL
);
