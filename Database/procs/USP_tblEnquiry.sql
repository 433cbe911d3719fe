DROP PROCEDURE IF EXISTS USP_tblEnquiry;
DELIMITER //
-- Enquiries at the front desk (tblEnquiry; Student_Enquiry), chosen by Identity (Date is dd/MM/yyyy text):
--   GridBind (FY, PageNumber[, Date: that day's only][, search = part of the name, mobile or subject]) ten a page,
--            newest first: ID, Date, EnquiryBy, MobileNo, Subject, Description, Address, count (all matching rows)
--   Insert   (FY, Date, EnquiryBy, MobileNo, Subject, Description, Address);  Update (ID and the same)
--   GetData  (ID) Date, EnquiryBy, MobileNo, Subject, Description, Address, Photo
--   Delete   (ID)
CREATE PROCEDURE USP_tblEnquiry(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN FY VARCHAR(20),
    IN PageNumber INT,
    IN search VARCHAR(200),
    IN Date VARCHAR(20),
    IN EnquiryBy VARCHAR(200),
    IN MobileNo VARCHAR(20),
    IN Subject VARCHAR(500),
    IN Description TEXT,
    IN Address VARCHAR(500)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT e.ID, DATE_FORMAT(e.Date, '%d/%m/%Y') AS Date, e.EnquiryBy, e.MobileNo, e.Subject, e.Description, e.Address,
               COUNT(*) OVER () AS count
        FROM tblEnquiry e
        WHERE (e.FY = FY OR e.FY IS NULL)
          AND (NULLIF(Date, '') IS NULL OR e.Date = STR_TO_DATE(Date, '%d/%m/%Y'))
          AND (NULLIF(search, '') IS NULL OR e.EnquiryBy LIKE CONCAT('%', search, '%')
               OR e.MobileNo LIKE CONCAT('%', search, '%') OR e.Subject LIKE CONCAT('%', search, '%'))
        ORDER BY e.Date DESC, e.ID DESC
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO tblEnquiry (FY, Date, EnquiryBy, MobileNo, Subject, Description, Address)
        VALUES (FY, STR_TO_DATE(NULLIF(Date, ''), '%d/%m/%Y'), EnquiryBy, MobileNo, Subject, Description, Address);

    ELSEIF Identity = 'Update' THEN
        UPDATE tblEnquiry e
        SET e.FY = COALESCE(FY, e.FY), e.Date = STR_TO_DATE(NULLIF(Date, ''), '%d/%m/%Y'), e.EnquiryBy = EnquiryBy,
            e.MobileNo = MobileNo, e.Subject = Subject, e.Description = Description, e.Address = Address
        WHERE e.ID = ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT DATE_FORMAT(e.Date, '%d/%m/%Y') AS Date, e.EnquiryBy, e.MobileNo, e.Subject, e.Description, e.Address, e.Photo
        FROM tblEnquiry e
        WHERE e.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE e FROM tblEnquiry e
        WHERE e.ID = ID;
    END IF;
END //
DELIMITER ;
