-- Question bank chapters (titles) of a class and exam subject (Usp_MasterBindData BindQBExamTitle).
CREATE TABLE tblExamQBTitle (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ClassID INT NOT NULL,
    SubjectID INT NOT NULL,
    TitleName VARCHAR(200) NOT NULL
);
