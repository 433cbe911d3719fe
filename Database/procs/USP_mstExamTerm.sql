DROP PROCEDURE IF EXISTS USP_mstExamTerm;
DELIMITER //
-- Exam terms (mstExamTerm), chosen by Identity:
--   BindTerm  the terms: ID, TermName, Round, DecimalPoint, PercentageRound
--   GetData      (ID) the term: ID, TermName, Round, DecimalPoint, PercentageRound, FeePaiduptoMonth, AlertMessage
--   Insert       (TermName, Round, DecimalPoint, PercentageRound, feePaidUptoMonth, AlertMessage) adds the term unless one has
--                that name (then nothing is saved)
--   Update       (ID, the same and DecimalPoint) changes the term unless the name is empty or another term has it
--   mstBindMonth the twelve months from April: ID (1-12), MonthName
CREATE PROCEDURE USP_mstExamTerm(
    IN Identity VARCHAR(50),
    IN ID VARCHAR(20),
    IN TermName VARCHAR(100),
    IN Round VARCHAR(10),
    IN PercentageRound VARCHAR(10),
    IN DecimalPoint VARCHAR(10),
    IN AlertMessage VARCHAR(500),
    IN feePaidUptoMonth VARCHAR(20)
)
BEGIN
    IF Identity = 'BindTerm' THEN
        SELECT t.ID, t.TermName, t.Round, t.DecimalPoint, t.PercentageRound
        FROM mstExamTerm t
        ORDER BY t.OrderID, t.ID;

    ELSEIF Identity = 'GetData' THEN
        SELECT t.ID, t.TermName, t.Round, t.DecimalPoint, t.PercentageRound, t.FeePaiduptoMonth, t.AlertMessage
        FROM mstExamTerm t
        WHERE t.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstExamTerm (TermName, OrderID, Round, DecimalPoint, PercentageRound, FeePaiduptoMonth, AlertMessage)
        SELECT TRIM(TermName), (SELECT COALESCE(MAX(t.OrderID), 0) + 1 FROM mstExamTerm t), Round, DecimalPoint, PercentageRound,
               NULLIF(feePaidUptoMonth, ''), AlertMessage
        FROM DUAL
        WHERE NULLIF(TRIM(TermName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamTerm t WHERE t.TermName = TRIM(TermName));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstExamTerm t
        SET t.TermName = TRIM(TermName), t.Round = Round, t.DecimalPoint = DecimalPoint, t.PercentageRound = PercentageRound,
            t.FeePaiduptoMonth = NULLIF(feePaidUptoMonth, ''), t.AlertMessage = AlertMessage
        WHERE t.ID = ID AND NULLIF(TRIM(TermName), '') IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM mstExamTerm o WHERE o.TermName = TRIM(TermName) AND o.ID <> t.ID);

    ELSEIF Identity = 'mstBindMonth' THEN
        SELECT m.ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.ID - 1) MONTH, '%M') AS MonthName
        FROM (SELECT 4 AS ID UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8
              UNION ALL SELECT 9 UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12 UNION ALL SELECT 1
              UNION ALL SELECT 2 UNION ALL SELECT 3) m
        ORDER BY (m.ID + 8) % 12;
    END IF;
END //
DELIMITER ;
