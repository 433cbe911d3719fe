DROP PROCEDURE IF EXISTS USP_tblAdmission;
DELIMITER //
-- Admissions (tblAdmission), chosen by Identity:
--   UpdateFStu  (ID and the student's fields; Fees_FeeRefund / Fees_FeeCollection edit the student beside the fee):
--               updates the admission's number and date (dd/MM/yyyy), name, parents, class, section, roll no., stream,
--               mobiles, admission and concession category, fee group, birth date (dd/MM/yyyy), address, gender, and
--               its transport (TransportMode; for 'School'/'Private': TransportType, AreaID, PickRouteID as RouteID,
--               TransportMonthID, the month numbers comma separated)
CREATE PROCEDURE USP_tblAdmission(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN UserID VARCHAR(20),
    IN FY VARCHAR(20),
    IN BranchID VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN AdmissionDate VARCHAR(30),
    IN StudentName VARCHAR(200),
    IN SFirstName VARCHAR(100),
    IN SLastName VARCHAR(100),
    IN Fsalute VARCHAR(20),
    IN FatherName VARCHAR(200),
    IN Msalute VARCHAR(20),
    IN MotherName VARCHAR(200),
    IN AdmitClassID VARCHAR(20),
    IN AdmitSectionID VARCHAR(20),
    IN ClassID VARCHAR(20),
    IN SectionID VARCHAR(20),
    IN RollNo VARCHAR(20),
    IN AdmitRollno VARCHAR(20),
    IN StreamID VARCHAR(20),
    IN FMobileNo VARCHAR(20),
    IN AdmissionCategoryID VARCHAR(20),
    IN DOB VARCHAR(30),
    IN DOBinWords VARCHAR(500),
    IN AgeYYMMDD VARCHAR(100),
    IN CategoryID VARCHAR(20),
    IN ReligionID VARCHAR(20),
    IN SAadharNo VARCHAR(50),
    IN ConcessionID VARCHAR(20),
    IN FeeGroupID VARCHAR(20),
    IN Address VARCHAR(500),
    IN PAddress VARCHAR(500),
    IN Gender VARCHAR(20),
    IN ContactNo VARCHAR(20),
    IN SMSALERT VARCHAR(20),
    IN TransportMode VARCHAR(50),
    IN TransportType VARCHAR(20),
    IN PickRouteID VARCHAR(20),
    IN PickStandID VARCHAR(20),
    IN DropRouteID VARCHAR(20),
    IN DropStandID VARCHAR(20),
    IN PrivateDriverID VARCHAR(20),
    IN AreaID VARCHAR(20),
    IN PAreaID VARCHAR(20),
    IN TransportMonthID VARCHAR(100)
)
BEGIN
    IF Identity = 'UpdateFStu' THEN
        UPDATE tblAdmission a
        SET a.BranchID = COALESCE(NULLIF(BranchID, ''), a.BranchID),
            a.AdmissionNo = COALESCE(NULLIF(AdmissionNo, ''), a.AdmissionNo),
            a.AdmissionDate = COALESCE(STR_TO_DATE(NULLIF(AdmissionDate, ''), '%d/%m/%Y'), a.AdmissionDate),
            a.StudentName = COALESCE(NULLIF(TRIM(StudentName), ''), a.StudentName),
            a.FatherName = FatherName, a.MotherName = MotherName,
            a.AdmitClassID = NULLIF(COALESCE(AdmitClassID, ClassID), '0'),
            a.AdmitSectionID = NULLIF(COALESCE(AdmitSectionID, SectionID), '0'),
            a.RollNo = NULLIF(COALESCE(RollNo, AdmitRollno), ''),
            a.StreamID = NULLIF(StreamID, '0'),
            a.FMobileNo = FMobileNo, a.SMSALERT = COALESCE(SMSALERT, ContactNo),
            a.AdmissionCategoryID = NULLIF(AdmissionCategoryID, '0'),
            a.ConcessionID = NULLIF(ConcessionID, '0'),
            a.FeeGroupID = NULLIF(FeeGroupID, '0'),
            a.DOB = STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y'),
            a.PAddress = COALESCE(PAddress, Address),
            a.Gender = COALESCE(Gender, a.Gender),
            a.Transportmode = TransportMode,
            a.TransportType = IF(TransportMode IN ('School', 'Private'), TransportType, NULL),
            a.AreaID = IF(TransportMode IN ('School', 'Private'), NULLIF(AreaID, '0'), NULL),
            a.RouteID = IF(TransportMode IN ('School', 'Private'), NULLIF(NULLIF(PickRouteID, ''), '0'), NULL),
            a.TransportMonthID = IF(TransportMode IN ('School', 'Private'), TRIM(TRAILING ',' FROM TransportMonthID), NULL)
        WHERE a.ID = ID;
    END IF;
END //
DELIMITER ;
