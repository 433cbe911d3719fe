-- Exam grade bands read and written by SMS_DataSetTableAdapters.PELDERIX_mstExamGradeTableAdapter (003).
CREATE TABLE PELDERIX_mstExamGrade (
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FY VARCHAR(20) NOT NULL,
    ExamClassGroupID BIGINT NOT NULL,
    Grade VARCHAR(50) NOT NULL,
    FromPer DECIMAL(18,2) NOT NULL,
    ToPer DECIMAL(18,2) NOT NULL,
    GradePoints DECIMAL(18,1) NOT NULL,
    BranchId BIGINT NOT NULL,
    -- Exam_Grading (USP_mstExamGrade): performance (mstMasters 'ExamPerformance'), pass/fail and final remarks.
    PerformanceID INT NULL,
    PassFail VARCHAR(20) NULL,
    ExamFinalRemarks VARCHAR(500) NULL
);
