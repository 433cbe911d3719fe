-- A shift's timings in a branch from a date (Exam_ShiftTimings; USP_mstAttShiftTimings). ShiftID is a shift master
-- (mstMasters 'Shift'). GraceTime: minutes after InTime a punch still counts as in time; WorkingDuration: the hours
-- of a full day; FDelseHDduration: the hours worked below which a day counts as a half day; LateCountAbsent1/2:
-- after that many late days LateCutSalary1/2 days' pay is cut (USP_MarkAttendance).
CREATE TABLE mstAttShiftTimings (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BranchID INT NOT NULL,
    ShiftID INT NOT NULL,
    DateFrom DATE NOT NULL,
    InTime TIME NOT NULL,
    OutTime TIME NOT NULL,
    GraceTime INT NOT NULL DEFAULT 0,
    WorkingDuration DECIMAL(5,2) NOT NULL DEFAULT 0,
    FDelseHDduration DECIMAL(5,2) NOT NULL DEFAULT 0,
    LateCountAbsent1 INT NOT NULL DEFAULT 0,
    LateCountAbsent2 INT NOT NULL DEFAULT 0,
    LateCutSalary1 DECIMAL(5,2) NOT NULL DEFAULT 0,
    LateCutSalary2 DECIMAL(5,2) NOT NULL DEFAULT 0,
    UNIQUE KEY UQ_mstAttShiftTimings (BranchID, ShiftID, DateFrom)
);
