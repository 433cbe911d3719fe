DROP PROCEDURE IF EXISTS USP_mstPic;
DELIMITER //
-- Photos uploaded in bulk (Student_UploadPic): each file is named after its student, by admission no.
-- (Uploadby 'Admissionno': every admission of that number) or by admission ID (Uploadby 'Admissionid'); the path is the
-- file's on the FTP server. Chosen by Identity:
--   InsertSImage (SPhoto) the student's photo (SPhotoURl);  InsertFImage (FPhoto) the father's (FPhotoURl);
--   InsertMImage (MPhoto) the mother's (MPhotoURl);  InsertGImage (GPhoto) the guardian's (GPhotoURl)
--   InsertDImage (DPhoto) a document handed in (tblAdmissionDocument, the next DocNo of the newest admission)
CREATE PROCEDURE USP_mstPic(
    IN Identity VARCHAR(50),
    IN Uploadby VARCHAR(20),
    IN AdmissionNo VARCHAR(50),
    IN Admissionid VARCHAR(20),
    IN SPhoto VARCHAR(500),
    IN FPhoto VARCHAR(500),
    IN MPhoto VARCHAR(500),
    IN GPhoto VARCHAR(500),
    IN DPhoto VARCHAR(500)
)
BEGIN
    DECLARE vAdm INT DEFAULT NULL;

    IF Identity IN ('InsertSImage', 'InsertFImage', 'InsertMImage', 'InsertGImage') THEN
        UPDATE tblAdmission a
        SET a.SPhotoURl = IF(Identity = 'InsertSImage', SPhoto, a.SPhotoURl),
            a.FPhotoURl = IF(Identity = 'InsertFImage', FPhoto, a.FPhotoURl),
            a.MPhotoURl = IF(Identity = 'InsertMImage', MPhoto, a.MPhotoURl),
            a.GPhotoURl = IF(Identity = 'InsertGImage', GPhoto, a.GPhotoURl)
        WHERE (Uploadby = 'Admissionno' AND a.AdmissionNo = TRIM(AdmissionNo))
           OR (Uploadby = 'Admissionid' AND a.ID = TRIM(Admissionid));

    ELSEIF Identity = 'InsertDImage' THEN
        SET vAdm = (SELECT MAX(a.ID) FROM tblAdmission a
                    WHERE (Uploadby = 'Admissionno' AND a.AdmissionNo = TRIM(AdmissionNo))
                       OR (Uploadby = 'Admissionid' AND a.ID = TRIM(Admissionid)));
        INSERT INTO tblAdmissionDocument (AdmissionID, DocNo, DPhoto)
        SELECT vAdm, COALESCE((SELECT MAX(d.DocNo) FROM tblAdmissionDocument d WHERE d.AdmissionID = vAdm), 0) + 1, DPhoto
        FROM (SELECT 1 AS One) x
        WHERE vAdm IS NOT NULL;
    -- BindDocImages (AdmissionNo) the documents handed in for the admissions of that number
    -- (Student_Admission's document list): ID, DocNo, DPhoto (tblAdmissionDocument)
    ELSEIF Identity = 'BindDocImages' THEN
        SELECT d.ID, d.DocNo, d.DPhoto
        FROM tblAdmissionDocument d
        JOIN tblAdmission a ON a.ID = d.AdmissionID
        WHERE a.AdmissionNo = TRIM(AdmissionNo)
        ORDER BY d.DocNo, d.ID;
    END IF;
END //
DELIMITER ;
