-- The class-sections a student calendar entry holds for (USP_mstStudentCalendar; SectionID 0 = a class without
-- sections).
CREATE TABLE mstStudentCalendarClass (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    CalendarID INT NOT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL DEFAULT 0,
    KEY IX_mstStudentCalendarClass_Calendar (CalendarID)
);
