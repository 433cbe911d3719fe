DROP PROCEDURE IF EXISTS USP_mstBranch;
DELIMITER //
-- Branches, chosen by Identity:
--   CheckTranFeeType (fy) how the year's transport fee is taken (mstBranchFYSetting TransportFeeType; 'C': with the
--                    regular fee, 'I': on its own): TransportFeeType
CREATE PROCEDURE USP_mstBranch(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN fy VARCHAR(20)
)
BEGIN
    IF Identity = 'CheckTranFeeType' THEN
        -- TransportFeeType is its own setting ('C' common: with the regular fee; 'I' individual: on Fees_FeeCollection),
        -- 'I' while the year has none; TransportType is the charge basis ('Area Wise' / 'RS').
        SELECT COALESCE((SELECT s.TransportFeeType FROM mstBranchFYSetting s
                         WHERE s.FY = fy AND s.TransportFeeType IS NOT NULL
                         ORDER BY s.BranchID LIMIT 1), 'I') AS TransportFeeType;
    END IF;
END //
DELIMITER ;
