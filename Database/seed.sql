-- The least that signing in needs: one financial year, one branch, the admin user and its module rights.
-- No licence row and no payment-status row: the sign-in page's licence and payment checks stay in force.
INSERT INTO mstFinancialYear (ID, FY) VALUES (1, '2025-2026');

INSERT INTO mstBranch (ID, ShortCode, FullName, BranchType) VALUES (1, 'MAIN', 'Main Branch', 'School');

INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active)
VALUES (1, 1, 'admin', 'admin123', 'Admin', NULL, TRUE);

-- An Admin gets every page right from USP_Login CheckPermission without role rows; its module row opens all modules.
INSERT INTO mstModulePermission (UserID, FrontDesk, Result, Library, Payroll, Attendance, Inventory, TimeTable)
VALUES (1, TRUE, TRUE, TRUE, TRUE, TRUE, TRUE, TRUE);
