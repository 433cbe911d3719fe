DROP PROCEDURE IF EXISTS USP_mstBranchPrintDetails;
DELIMITER //
-- Address lines a branch prints on a kind of print-out (Type):
--   CheckAddress (Type[, BranchID]) the latest saved lines for that type: Address1, Address2, Address3
--   Insert       (BranchID, Type, Address1..3) saves the branch's lines for the type (replacing earlier ones)
CREATE PROCEDURE USP_mstBranchPrintDetails(
    IN Identity VARCHAR(50),
    IN BranchID INT,
    IN Type VARCHAR(100),
    IN Address1 VARCHAR(300),
    IN Address2 VARCHAR(300),
    IN Address3 VARCHAR(300)
)
BEGIN
    IF Identity = 'CheckAddress' THEN
        SELECT p.Address1, p.Address2, p.Address3
        FROM mstBranchPrintDetails p
        WHERE p.Type = Type AND (BranchID IS NULL OR p.BranchID = BranchID)
        ORDER BY p.ID DESC
        LIMIT 1;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstBranchPrintDetails (BranchID, Type, Address1, Address2, Address3)
        SELECT b.ID, Type, Address1, Address2, Address3
        FROM mstBranch b
        WHERE b.ID = BranchID
        ON DUPLICATE KEY UPDATE mstBranchPrintDetails.Address1 = Address1,
                                mstBranchPrintDetails.Address2 = Address2,
                                mstBranchPrintDetails.Address3 = Address3;
    END IF;
END //
DELIMITER ;
