DROP FUNCTION IF EXISTS udf_DateInWords;
DELIMITER //
-- A date in words, e.g. 'Fifth March Two Thousand Eighteen' (USP_tblAdmission SaveAndGetAge: the admission form's
-- birth date in words).
CREATE FUNCTION udf_DateInWords(d DATE) RETURNS VARCHAR(300) DETERMINISTIC
BEGIN
    DECLARE y INT;
    DECLARE r INT;
    DECLARE w VARCHAR(200) DEFAULT '';
    IF d IS NULL THEN
        RETURN NULL;
    END IF;
    SET y = YEAR(d);
    IF y DIV 1000 > 0 THEN
        SET w = CONCAT(ELT(y DIV 1000, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine'), ' Thousand');
    END IF;
    IF (y MOD 1000) DIV 100 > 0 THEN
        SET w = CONCAT(w, ' ', ELT((y MOD 1000) DIV 100, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine'), ' Hundred');
    END IF;
    SET r = y MOD 100;
    IF r > 0 AND r < 20 THEN
        SET w = CONCAT(w, ' ', ELT(r, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine', 'Ten', 'Eleven',
                                  'Twelve', 'Thirteen', 'Fourteen', 'Fifteen', 'Sixteen', 'Seventeen', 'Eighteen', 'Nineteen'));
    ELSEIF r >= 20 THEN
        SET w = CONCAT(w, ' ', ELT(r DIV 10 - 1, 'Twenty', 'Thirty', 'Forty', 'Fifty', 'Sixty', 'Seventy', 'Eighty', 'Ninety'),
                       IF(r MOD 10 > 0, CONCAT(' ', ELT(r MOD 10, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine')), ''));
    END IF;
    RETURN CONCAT(ELT(DAY(d), 'First', 'Second', 'Third', 'Fourth', 'Fifth', 'Sixth', 'Seventh', 'Eighth', 'Ninth', 'Tenth',
                      'Eleventh', 'Twelfth', 'Thirteenth', 'Fourteenth', 'Fifteenth', 'Sixteenth', 'Seventeenth', 'Eighteenth',
                      'Nineteenth', 'Twentieth', 'Twenty First', 'Twenty Second', 'Twenty Third', 'Twenty Fourth', 'Twenty Fifth',
                      'Twenty Sixth', 'Twenty Seventh', 'Twenty Eighth', 'Twenty Ninth', 'Thirtieth', 'Thirty First'),
                  ' ', MONTHNAME(d), ' ', TRIM(w));
END //
DELIMITER ;
