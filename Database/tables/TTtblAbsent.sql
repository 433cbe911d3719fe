-- Teachers away on a date (TimeTable_Substitute; USP_TTSubstitute): AbsentType 'AB' absent, 'OD' on duty, 'OW' other
-- work; Type the periods away ('P1,P2,...').
CREATE TABLE TTtblAbsent (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TeacherID INT NOT NULL,
    AbsentDate DATE NOT NULL,
    AbsentType VARCHAR(10) NULL,
    Type VARCHAR(200) NULL
);
