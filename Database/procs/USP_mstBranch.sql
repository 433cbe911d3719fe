DROP PROCEDURE IF EXISTS USP_mstBranch;
DELIMITER //
-- Branches, chosen by Identity:
--   CheckTranFeeType (fy) how the year's transport fee is taken (mstBranchFYSetting TransportType; 'C': with the
--                    regular fee): TransportFeeType
CREATE PROCEDURE USP_mstBranch(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN fy VARCHAR(20)
)
BEGIN
    IF Identity = 'CheckTranFeeType' THEN
        SELECT COALESCE(s.TransportType, '') AS TransportFeeType
        FROM mstBranchFYSetting s
        WHERE s.FY = fy
        ORDER BY s.BranchID
        LIMIT 1;
    END IF;
END //
DELIMITER ;
