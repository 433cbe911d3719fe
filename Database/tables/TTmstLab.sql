-- The laboratories a teacher distribution (TTtblTeacherDistribution.LabID) can be taught in (USP_TTTeacherDistribution
-- BindLab).
CREATE TABLE TTmstLab (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Labname VARCHAR(200) NOT NULL
);
