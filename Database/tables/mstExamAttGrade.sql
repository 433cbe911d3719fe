-- Attendance grades of a financial year (USP_mstExamAttGrade): the grade given for an attendance percentage
-- from FromPer to ToPer.
CREATE TABLE mstExamAttGrade (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    Grade VARCHAR(50) NOT NULL,
    FromPer DECIMAL(10,2) NOT NULL,
    ToPer DECIMAL(10,2) NOT NULL
);
