DROP PROCEDURE IF EXISTS USP_mstVehicle;
DELIMITER //
-- Vehicles (mstVehicle; DriverCond_Vehicle), chosen by Identity (dates are dd/MM/yyyy text):
--   GridBind  (PageNumber[, Search = part of the regn no., model or owner]) ten a page: ID, RegnNo, VehicleType,
--             VehicleTypeName, Model, SeatingCapacity, OwnerName, OwnerContactNo, InsuranceTo, count (all matching)
--   GetData   (ID) every field, dates as dd/MM/yyyy
--   Insert    (the fields) adds the vehicle unless its regn no. is taken (no row then)
--   Update    (ID, the fields) unless the regn no. is another vehicle's
--   Delete    (ID)
CREATE PROCEDURE USP_mstVehicle(
    IN Identity VARCHAR(50),
    IN ID INT,
    IN PageNumber INT,
    IN Search VARCHAR(200),
    IN VehicleType VARCHAR(10),
    IN RegnNo VARCHAR(50),
    IN RegnDate VARCHAR(20),
    IN RegnUptoDate VARCHAR(20),
    IN RegnAuthority VARCHAR(200),
    IN Model VARCHAR(100),
    IN SeatingCapacity INT,
    IN ChasisNo VARCHAR(100),
    IN EngineNo VARCHAR(100),
    IN ColourName VARCHAR(50),
    IN MFGCo VARCHAR(200),
    IN MFGYear VARCHAR(10),
    IN VehicleClass VARCHAR(100),
    IN OwnerName VARCHAR(200),
    IN OwnerFather VARCHAR(200),
    IN OwnerAddress VARCHAR(500),
    IN OwnerCityID INT,
    IN OwnerStateID INT,
    IN OwnerPinCode VARCHAR(20),
    IN OwnerContactNo VARCHAR(50),
    IN InsuranceFrom VARCHAR(20),
    IN InsuranceTo VARCHAR(20)
)
BEGIN
    DECLARE vOffset INT DEFAULT 0;
    SET vOffset = (GREATEST(COALESCE(PageNumber, 1), 1) - 1) * 10;

    IF Identity = 'GridBind' THEN
        SELECT v.ID, v.RegnNo, v.VehicleType,
               CASE v.VehicleType WHEN 'SV' THEN 'School' WHEN 'PV' THEN 'Private' ELSE v.VehicleType END AS VehicleTypeName,
               v.Model, v.SeatingCapacity, v.OwnerName, v.OwnerContactNo,
               DATE_FORMAT(v.InsuranceTo, '%d/%m/%Y') AS InsuranceTo, COUNT(*) OVER () AS count
        FROM mstVehicle v
        WHERE NULLIF(Search, '') IS NULL
           OR v.RegnNo LIKE CONCAT('%', Search, '%') OR v.Model LIKE CONCAT('%', Search, '%')
           OR v.OwnerName LIKE CONCAT('%', Search, '%')
        ORDER BY v.RegnNo, v.ID
        LIMIT 10 OFFSET vOffset;

    ELSEIF Identity = 'GetData' THEN
        SELECT v.ID, v.VehicleType, v.RegnNo, DATE_FORMAT(v.RegnDate, '%d/%m/%Y') AS RegnDate,
               DATE_FORMAT(v.RegnUptoDate, '%d/%m/%Y') AS RegnUptoDate, v.RegnAuthority, v.Model, v.SeatingCapacity,
               v.ChasisNo, v.EngineNo, v.ColourName, v.MFGCo, v.MFGYear, v.VehicleClass, v.OwnerName, v.OwnerFather,
               v.OwnerAddress, v.OwnerCityID, v.OwnerStateID, v.OwnerPinCode, v.OwnerContactNo,
               DATE_FORMAT(v.InsuranceFrom, '%d/%m/%Y') AS InsuranceFrom, DATE_FORMAT(v.InsuranceTo, '%d/%m/%Y') AS InsuranceTo
        FROM mstVehicle v
        WHERE v.ID = ID;

    ELSEIF Identity = 'Insert' THEN
        INSERT INTO mstVehicle (VehicleType, RegnNo, RegnDate, RegnUptoDate, RegnAuthority, Model, SeatingCapacity, ChasisNo,
                                EngineNo, ColourName, MFGCo, MFGYear, VehicleClass, OwnerName, OwnerFather, OwnerAddress,
                                OwnerCityID, OwnerStateID, OwnerPinCode, OwnerContactNo, InsuranceFrom, InsuranceTo)
        SELECT VehicleType, TRIM(RegnNo), STR_TO_DATE(NULLIF(RegnDate, ''), '%d/%m/%Y'),
               STR_TO_DATE(NULLIF(RegnUptoDate, ''), '%d/%m/%Y'), RegnAuthority, Model, SeatingCapacity, ChasisNo, EngineNo,
               ColourName, MFGCo, MFGYear, VehicleClass, OwnerName, OwnerFather, OwnerAddress, NULLIF(OwnerCityID, 0),
               NULLIF(OwnerStateID, 0), OwnerPinCode, OwnerContactNo, STR_TO_DATE(NULLIF(InsuranceFrom, ''), '%d/%m/%Y'),
               STR_TO_DATE(NULLIF(InsuranceTo, ''), '%d/%m/%Y')
        FROM (SELECT 1 AS One) x
        WHERE NOT EXISTS (SELECT 1 FROM mstVehicle o WHERE o.RegnNo = TRIM(RegnNo));

    ELSEIF Identity = 'Update' THEN
        UPDATE mstVehicle v
        SET v.VehicleType = VehicleType, v.RegnNo = TRIM(RegnNo), v.RegnDate = STR_TO_DATE(NULLIF(RegnDate, ''), '%d/%m/%Y'),
            v.RegnUptoDate = STR_TO_DATE(NULLIF(RegnUptoDate, ''), '%d/%m/%Y'), v.RegnAuthority = RegnAuthority,
            v.Model = Model, v.SeatingCapacity = SeatingCapacity, v.ChasisNo = ChasisNo, v.EngineNo = EngineNo,
            v.ColourName = ColourName, v.MFGCo = MFGCo, v.MFGYear = MFGYear, v.VehicleClass = VehicleClass,
            v.OwnerName = OwnerName, v.OwnerFather = OwnerFather, v.OwnerAddress = OwnerAddress,
            v.OwnerCityID = NULLIF(OwnerCityID, 0), v.OwnerStateID = NULLIF(OwnerStateID, 0), v.OwnerPinCode = OwnerPinCode,
            v.OwnerContactNo = OwnerContactNo, v.InsuranceFrom = STR_TO_DATE(NULLIF(InsuranceFrom, ''), '%d/%m/%Y'),
            v.InsuranceTo = STR_TO_DATE(NULLIF(InsuranceTo, ''), '%d/%m/%Y')
        WHERE v.ID = ID
          AND NOT EXISTS (SELECT 1 FROM (SELECT o.ID, o.RegnNo FROM mstVehicle o) x WHERE x.RegnNo = TRIM(RegnNo) AND x.ID <> ID);

    ELSEIF Identity = 'Delete' THEN
        DELETE v FROM mstVehicle v
        WHERE v.ID = ID;
    END IF;
END //
DELIMITER ;
