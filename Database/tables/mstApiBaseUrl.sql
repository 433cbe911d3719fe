-- Base address of the school's web API (USP_Login GetBaseUrl: ApiBaseUrl).
CREATE TABLE mstApiBaseUrl (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ApiBaseUrl VARCHAR(500) NOT NULL
);
