DROP PROCEDURE IF EXISTS USP_DOB_InWords;
DELIMITER //
-- A birth date in words and the age it gives (the admission and registration pages), for DBODate (dd/MM/yyyy) and
-- FY (the year text): age = the date in words, e.g. 'Fifth June Two Thousand Eighteen'; DOBW = the age on the year's
-- age-on date (mstBranchFYSetting AgeOnDate, else 1 April of the year's first calendar year), e.g.
-- '6 Years 9 Months 27 Days'. No row for a date that is not dd/MM/yyyy.
CREATE PROCEDURE USP_DOB_InWords(
    IN FY VARCHAR(20),
    IN DBODate VARCHAR(20)
)
BEGIN
    DECLARE vDob DATE DEFAULT STR_TO_DATE(DBODate, '%d/%m/%Y');
    DECLARE vOn DATE;
    DECLARE vYear INT;
    DECLARE vRest INT;
    DECLARE vYearWords VARCHAR(200);
    DECLARE vY INT;
    DECLARE vM INT;
    DECLARE vD INT;

    IF vDob IS NOT NULL THEN
        SET vOn = COALESCE((SELECT MIN(s.AgeOnDate) FROM mstBranchFYSetting s WHERE s.FY = FY AND s.AgeOnDate IS NOT NULL),
                           STR_TO_DATE(CONCAT(LEFT(FY, 4), '-04-01'), '%Y-%m-%d'), CURDATE());
        SET vYear = YEAR(vDob);
        SET vRest = vYear % 100;
        SET vYearWords = CONCAT_WS(' ',
            IF(vYear >= 2000 OR vRest = 0,
               CONCAT(ELT(vYear DIV 1000, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine'), ' Thousand',
                      IF(vYear DIV 100 % 10 > 0, CONCAT(' ', ELT(vYear DIV 100 % 10, 'One', 'Two', 'Three', 'Four', 'Five', 'Six',
                                                               'Seven', 'Eight', 'Nine'), ' Hundred'), '')),
               CONCAT(ELT(vYear DIV 100 - 9, 'Ten', 'Eleven', 'Twelve', 'Thirteen', 'Fourteen', 'Fifteen', 'Sixteen',
                          'Seventeen', 'Eighteen', 'Nineteen'), ' Hundred')),
            IF(vRest = 0, NULL,
               IF(vRest < 20,
                  ELT(vRest, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine', 'Ten', 'Eleven', 'Twelve',
                      'Thirteen', 'Fourteen', 'Fifteen', 'Sixteen', 'Seventeen', 'Eighteen', 'Nineteen'),
                  CONCAT_WS(' ', ELT(vRest DIV 10 - 1, 'Twenty', 'Thirty', 'Forty', 'Fifty', 'Sixty', 'Seventy', 'Eighty', 'Ninety'),
                            ELT(vRest % 10, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine')))));
        SET vY = TIMESTAMPDIFF(YEAR, vDob, vOn);
        SET vM = TIMESTAMPDIFF(MONTH, vDob, vOn) % 12;
        SET vD = DATEDIFF(vOn, DATE_ADD(vDob, INTERVAL TIMESTAMPDIFF(MONTH, vDob, vOn) MONTH));

        SELECT CONCAT_WS(' ',
                   ELT(DAY(vDob), 'First', 'Second', 'Third', 'Fourth', 'Fifth', 'Sixth', 'Seventh', 'Eighth', 'Ninth', 'Tenth',
                       'Eleventh', 'Twelfth', 'Thirteenth', 'Fourteenth', 'Fifteenth', 'Sixteenth', 'Seventeenth', 'Eighteenth',
                       'Nineteenth', 'Twentieth', 'Twenty First', 'Twenty Second', 'Twenty Third', 'Twenty Fourth',
                       'Twenty Fifth', 'Twenty Sixth', 'Twenty Seventh', 'Twenty Eighth', 'Twenty Ninth', 'Thirtieth',
                       'Thirty First'),
                   ELT(MONTH(vDob), 'January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September',
                       'October', 'November', 'December'),
                   vYearWords) AS age,
               CONCAT(vY, ' Years ', vM, ' Months ', vD, ' Days') AS DOBW;
    END IF;
END //
DELIMITER ;
