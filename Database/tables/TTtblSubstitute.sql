-- The substitutes generated for a date (USP_TTSubstitute SubstituteGenerate): the absent teacher's period (Day,
-- Period of TTtblAllocation) in a class-section taken by TeacherID.
CREATE TABLE TTtblSubstitute (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SubDate DATE NOT NULL,
    Day VARCHAR(3) NOT NULL,
    Period INT NOT NULL,
    AbsentTeacherID INT NOT NULL,
    TeacherID INT NULL,
    ClassID INT NOT NULL,
    SectionID INT NOT NULL,
    SubjectID INT NULL,
    KEY IX_TTtblSubstitute_Date (SubDate)
);
