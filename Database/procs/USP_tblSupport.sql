DROP PROCEDURE IF EXISTS USP_tblSupport;
DELIMITER //
-- Support complaints:
--   GetNotification  (customerName) the counts of its OPEN and RE-OPEN complaints, as columns OPEN and RE-OPEN
CREATE PROCEDURE USP_tblSupport(
    IN Identity VARCHAR(50),
    IN customerName VARCHAR(200)
)
BEGIN
    IF Identity = 'GetNotification' THEN
        SELECT COUNT(CASE WHEN s.ComplaintStatus = 'OPEN' THEN 1 END) AS `OPEN`,
               COUNT(CASE WHEN s.ComplaintStatus = 'RE-OPEN' THEN 1 END) AS `RE-OPEN`
        FROM tblSupport s
        WHERE s.customerName = customerName;
    END IF;
END //
DELIMITER ;
