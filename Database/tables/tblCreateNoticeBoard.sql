-- Notices posted from NoticeForm (SP_CreateNoticeBoard). NoticeTo: 'P' students, 'S' staff, 'B' both;
-- Userid is the posting teacher (mstEmployee.ID).
CREATE TABLE tblCreateNoticeBoard (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    PostDate DATE NULL,
    NoticeTo CHAR(1) NULL,
    Subject VARCHAR(500) NULL,
    Matter TEXT NULL,
    Userid INT NULL
);
