-- The online fee log under the name the code's own SQL text spells (Fees_OnlineFeeLog's import: Update
-- pelderix_tblonlinefeelog Set Status='SUCCESS' ...). Loaded after tblOnlineFeeLog.sql (file order).
CREATE OR REPLACE VIEW PELDERIX_tblOnlineFeeLog AS SELECT * FROM tblOnlineFeeLog;
