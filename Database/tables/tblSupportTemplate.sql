-- Support ticket messages (USP_tblSupport GetSupportTemplate), one per ComplaintStatus the page sends
-- them for (Open, NewComplain, CLOSE, RE-OPEN); MessageMatter holds [CLIENT], [TICKETID], [STATUS] … tags.
CREATE TABLE tblSupportTemplate (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ComplaintStatus VARCHAR(20) NOT NULL,
    MessageName VARCHAR(200) NULL,
    ShortCode VARCHAR(200) NULL,
    MessageMatter TEXT NULL
);
