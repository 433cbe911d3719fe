DROP PROCEDURE IF EXISTS USP_mstDriver;
DELIMITER //
-- Chosen by Identity:
--   feesbind  (FY, AdmissionNo) the student's admission of the year: ID, AdmissionNo, StudentName, FeeGroupID
--             (Masters_FeeStructure: a college student's fee group)
-- The drivers and conductors (mstDriver; DriverCond_DriverConductor, Student_TransportStudent):
--   GridBind  (PageNumber[, Search = part of the name, mobile or licence no.]) ten a page: ID, EmpName, FatherName,
--             DriverType, DriverTypeName, MobileNo, LicenceNo, Validity (dd/MM/yyyy), count (all matching rows)
--   GetData   (ID) every field, dates as dd/MM/yyyy, EmpPic the photo's bytes
--   Insert / Update (ID) the fields (dates dd/MM/yyyy; Update keeps the photo when EmpPic is NULL);  Delete (ID)
--   AdmissionSearch (FY, AdmissionNo) table 0: the year's student with that number and their transport: StudentName,
--             Class, Section, TransportMode, PrivateDriverID, AreaID, PAreaID, TransportType, PickRouteID, DropRouteID,
--             PickStandID, DropStandID, PickTime, DropTime (the stands' arrival times on the routes, mstRouteDetails),
--             PickStaff, DropStaff (the routes' staff, mstRouteStaff); table 1: the twelve months from April: ID,
--             MonthName, Chk (1 for a month the student uses the transport); no rows when there is no such student
--   BindSchDriver / BindPvtDriver  the school's / private drivers (mstDriver DriverType 'S' / 'P'): ID, EmpName
CREATE PROCEDURE USP_mstDriver(
    IN Identity VARCHAR(50),
    IN FY VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN EmpName VARCHAR(200),
    IN FatherName VARCHAR(200),
    IN BloodGroup INT,
    IN MobileNo VARCHAR(20),
    IN Designation VARCHAR(10),
    IN DriverType VARCHAR(10),
    IN ContactNos VARCHAR(100),
    IN CAddress VARCHAR(500),
    IN CCityID INT,
    IN CStateID INT,
    IN CPinCode VARCHAR(20),
    IN PAddress VARCHAR(500),
    IN PCityID INT,
    IN PStateID INT,
    IN PPinCode VARCHAR(20),
    IN DOB VARCHAR(20),
    IN DOJ VARCHAR(20),
    IN LicenceNo VARCHAR(50),
    IN IssueDate VARCHAR(20),
    IN Validity VARCHAR(20),
    IN IssueAuthority VARCHAR(200),
    IN PanCard VARCHAR(20),
    IN AdharCard VARCHAR(20),
    IN EmpPic LONGBLOB,
    IN TransportMode VARCHAR(50)
)
BEGIN
    IF Identity = 'feesbind' THEN
        SELECT a.ID, a.AdmissionNo, a.StudentName, a.FeeGroupID
        FROM tblAdmission a
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;
    ELSEIF Identity IN ('BindSchDriver', 'BindPvtDriver') THEN
        -- the school's drivers / private drivers (Driver / Conductor page, mstDriver DriverType 'S' / 'P'):
        -- ID, EmpName (Fees_FeeCollection's and Student_TransportStudent's student transport)
        SELECT d.ID, d.EmpName
        FROM mstDriver d
        WHERE d.DriverType = IF(Identity = 'BindSchDriver', 'S', 'P')
        ORDER BY d.EmpName, d.ID;

    ELSEIF Identity = 'GridBind' THEN
        BEGIN
            DECLARE vOffset INT DEFAULT (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;
            SELECT d.ID, d.EmpName, d.FatherName, d.DriverType,
                   CASE d.DriverType WHEN 'S' THEN 'School' WHEN 'P' THEN 'Private' ELSE d.DriverType END AS DriverTypeName,
                   d.MobileNo, d.LicenceNo, DATE_FORMAT(d.Validity, '%d/%m/%Y') AS Validity, COUNT(*) OVER () AS count
            FROM mstDriver d
            WHERE NULLIF(Search, '') IS NULL
               OR d.EmpName LIKE CONCAT('%', Search, '%') OR d.MobileNo LIKE CONCAT('%', Search, '%')
               OR d.LicenceNo LIKE CONCAT('%', Search, '%')
            ORDER BY d.EmpName, d.ID
            LIMIT 10 OFFSET vOffset;
        END;

    ELSEIF Identity = 'GetData' THEN
        SELECT d.ID, d.EmpName, d.FatherName, d.BloodGroup, d.MobileNo, d.ContactNos, d.Designation, d.DriverType,
               d.CAddress, d.CCityID, d.CStateID, d.CPinCode, d.PAddress, d.PCityID, d.PStateID, d.PPinCode,
               DATE_FORMAT(d.DOB, '%d/%m/%Y') AS DOB, DATE_FORMAT(d.DOJ, '%d/%m/%Y') AS DOJ, d.LicenceNo,
               DATE_FORMAT(d.IssueDate, '%d/%m/%Y') AS IssueDate, DATE_FORMAT(d.Validity, '%d/%m/%Y') AS Validity,
               d.IssueAuthority, d.PanCard, d.AdharCard, d.EmpPic
        FROM mstDriver d
        WHERE d.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstDriver (EmpName, FatherName, BloodGroup, MobileNo, ContactNos, Designation, DriverType, CAddress,
                               CCityID, CStateID, CPinCode, PAddress, PCityID, PStateID, PPinCode, DOB, DOJ, LicenceNo,
                               IssueDate, Validity, IssueAuthority, PanCard, AdharCard, EmpPic)
        VALUES (EmpName, FatherName, NULLIF(BloodGroup, 0), MobileNo, ContactNos, Designation, DriverType, CAddress,
                NULLIF(CCityID, 0), NULLIF(CStateID, 0), CPinCode, PAddress, NULLIF(PCityID, 0), NULLIF(PStateID, 0), PPinCode,
                STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(DOJ, ''), '%d/%m/%Y'), LicenceNo,
                STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'), STR_TO_DATE(NULLIF(Validity, ''), '%d/%m/%Y'),
                IssueAuthority, PanCard, AdharCard, EmpPic);

    ELSEIF Identity = 'Update' THEN
        UPDATE mstDriver d
        SET d.EmpName = EmpName, d.FatherName = FatherName, d.BloodGroup = NULLIF(BloodGroup, 0), d.MobileNo = MobileNo,
            d.ContactNos = ContactNos, d.Designation = Designation, d.DriverType = DriverType, d.CAddress = CAddress,
            d.CCityID = NULLIF(CCityID, 0), d.CStateID = NULLIF(CStateID, 0), d.CPinCode = CPinCode, d.PAddress = PAddress,
            d.PCityID = NULLIF(PCityID, 0), d.PStateID = NULLIF(PStateID, 0), d.PPinCode = PPinCode,
            d.DOB = STR_TO_DATE(NULLIF(DOB, ''), '%d/%m/%Y'), d.DOJ = STR_TO_DATE(NULLIF(DOJ, ''), '%d/%m/%Y'),
            d.LicenceNo = LicenceNo, d.IssueDate = STR_TO_DATE(NULLIF(IssueDate, ''), '%d/%m/%Y'),
            d.Validity = STR_TO_DATE(NULLIF(Validity, ''), '%d/%m/%Y'), d.IssueAuthority = IssueAuthority,
            d.PanCard = PanCard, d.AdharCard = AdharCard, d.EmpPic = COALESCE(EmpPic, d.EmpPic)
        WHERE d.ID = ID;

    ELSEIF Identity = 'Delete' THEN
        DELETE d FROM mstDriver d
        WHERE d.ID = ID;

    ELSEIF Identity = 'AdmissionSearch' THEN
        SELECT a.StudentName, c.Class, s.FullName AS Section, a.Transportmode AS TransportMode, a.PrivateDriverID,
               a.AreaID, a.PAreaID, a.TransportType, a.PickRouteID, a.DropRouteID, a.PickStandID, a.DropStandID,
               (SELECT rd.ArrivalTime FROM mstRouteDetails rd
                WHERE rd.RouteID = a.PickRouteID AND rd.StandID = a.PickStandID AND (rd.FY IS NULL OR rd.FY = a.FY)
                ORDER BY rd.ID LIMIT 1) AS PickTime,
               (SELECT rd.ArrivalTime FROM mstRouteDetails rd
                WHERE rd.RouteID = a.DropRouteID AND rd.StandID = a.DropStandID AND (rd.FY IS NULL OR rd.FY = a.FY)
                ORDER BY rd.ID LIMIT 1) AS DropTime,
               (SELECT rs.RouteStaff FROM mstRouteStaff rs
                WHERE rs.RouteID = a.PickRouteID AND (rs.FY IS NULL OR rs.FY = a.FY) ORDER BY rs.ID DESC LIMIT 1) AS PickStaff,
               (SELECT rs.RouteStaff FROM mstRouteStaff rs
                WHERE rs.RouteID = a.DropRouteID AND (rs.FY IS NULL OR rs.FY = a.FY) ORDER BY rs.ID DESC LIMIT 1) AS DropStaff,
               -- Masters_FeeConcession: the admission's ID and fee group
               a.ID, a.FeeGroupID AS feegroupid
        FROM tblAdmission a
        LEFT JOIN mstClass c ON c.ID = a.AdmitClassID
        LEFT JOIN mstMasters s ON s.ID = a.AdmitSectionID
        WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE
        ORDER BY a.ID DESC
        LIMIT 1;
        SELECT m.seq AS ID, DATE_FORMAT(MAKEDATE(2000, 1) + INTERVAL (m.seq - 1) MONTH, '%M') AS MonthName,
               IF(FIND_IN_SET(m.seq, REPLACE(COALESCE((SELECT a.TransportMonthID FROM tblAdmission a
                                                         WHERE a.FY = FY AND a.AdmissionNo = TRIM(AdmissionNo) AND a.Cancel = FALSE
                                                         ORDER BY a.ID DESC LIMIT 1), ''), ' ', '')) > 0, 1, 0) AS Chk
        FROM seq_1_to_12 m
        ORDER BY (m.seq + 8) % 12;
    END IF;
END //
DELIMITER ;
