DROP PROCEDURE IF EXISTS USP_mstExamUnit;
DELIMITER //
-- Exam units of the exam groups (mstExamUnit, the table USP_mstExamUnit_New keeps), chosen by Identity:
--   BindUnitEP  (ExamClassGroupID, FY) the group's units of the year: ID, UnitName
CREATE PROCEDURE USP_mstExamUnit(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN FYID VARCHAR(20),
    IN ExamClassGroupID VARCHAR(20)
)
BEGIN
    IF Identity = 'BindUnitEP' THEN
        SELECT u.ID, u.UnitName
        FROM mstExamUnit u
        WHERE u.ExamClassGroupID = ExamClassGroupID
          AND u.FY = FY
        ORDER BY u.OrderID, u.ID;
    END IF;
END //
DELIMITER ;
