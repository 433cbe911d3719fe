-- PELDERIX_tblAdmission: the admissions table under the name the code's own SQL text spells
-- (Parent_forgetpassword: select SMSALERT,SPassword,StudentName from PELDERIX_tbladmission ...).
-- Loaded after tblAdmission.sql (file order).
CREATE OR REPLACE VIEW PELDERIX_tblAdmission AS SELECT * FROM tblAdmission;
