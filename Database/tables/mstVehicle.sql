-- Vehicles (DriverCond_Vehicle, USP_mstVehicle): VehicleType 'SV' a school vehicle, 'PV' a private one; the owner's
-- city / state are mstMasters IDs (City, State); dates are kept as dates (dd/MM/yyyy on the page).
CREATE TABLE mstVehicle (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    VehicleType VARCHAR(10) NULL,
    RegnNo VARCHAR(50) NOT NULL,
    RegnDate DATE NULL,
    RegnUptoDate DATE NULL,
    RegnAuthority VARCHAR(200) NULL,
    Model VARCHAR(100) NULL,
    SeatingCapacity INT NULL,
    ChasisNo VARCHAR(100) NULL,
    EngineNo VARCHAR(100) NULL,
    ColourName VARCHAR(50) NULL,
    MFGCo VARCHAR(200) NULL,
    MFGYear VARCHAR(10) NULL,
    VehicleClass VARCHAR(100) NULL,
    OwnerName VARCHAR(200) NULL,
    OwnerFather VARCHAR(200) NULL,
    OwnerAddress VARCHAR(500) NULL,
    OwnerCityID INT NULL,
    OwnerStateID INT NULL,
    OwnerPinCode VARCHAR(20) NULL,
    OwnerContactNo VARCHAR(50) NULL,
    InsuranceFrom DATE NULL,
    InsuranceTo DATE NULL,
    EntryDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
