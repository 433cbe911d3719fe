-- The fee receipts under the names the code's own SQL text spells (Fees_OnlineFeeLog's import: select * from
-- PELDERIX_tblFee ... / PELDERIX_tblFeeReceiptMonth ...). Loaded after tblFee.sql (file order).
CREATE OR REPLACE VIEW PELDERIX_tblFee AS SELECT * FROM tblFee;
-- One row per month a receipt not cancelled pays (FeeMonthID: the calendar month number), from the receipt's month
-- numbers (FeeMonthIDs; an online receipt keeps them in Months).
CREATE OR REPLACE VIEW PELDERIX_tblFeeReceiptMonth AS
SELECT f.ID AS FeeID, f.FY, f.BranchID, f.AdmissionID, f.FeeType, m.seq AS FeeMonthID
FROM tblFee f
JOIN seq_1_to_12 m ON FIND_IN_SET(m.seq, COALESCE(NULLIF(f.FeeMonthIDs, ''), REPLACE(f.Months, ' ', ''))) > 0
WHERE f.Cancel = FALSE;
