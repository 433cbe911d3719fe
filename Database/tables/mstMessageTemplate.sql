-- SMS message templates (Masters_Template, USP_mstMessageTemplate): ShortCode names the template for the pages
-- that send it, MessageMatter is its text with [Field] placeholders, PID/TID the sender's registered
-- entity and template ids.
CREATE TABLE mstMessageTemplate (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ShortCode VARCHAR(100) NOT NULL,
    MessageName VARCHAR(200) NULL,
    MessageMatter TEXT NULL,
    PID VARCHAR(100) NULL,
    TID VARCHAR(100) NULL
);
