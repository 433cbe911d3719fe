-- The least the site needs: one financial year, one branch, the school's details row, the admin user and its
-- module rights. The school's details row (mstLicense) holds the branch's name and no contacts until the school enters
-- them (Control/LincenseTo.aspx, the sign-in page's details pop-up). No payment-status row: the sign-in page's payment
-- check stays in force.
INSERT INTO mstFinancialYear (ID, FY) VALUES (1, '2025-2026');

INSERT INTO mstBranch (ID, ShortCode, FullName, BranchType) VALUES (1, 'MAIN', 'Main Branch', 'School');

INSERT INTO mstLicense (ID, LicenceTo, LicenceAddress, ContactNo, Email, Website) VALUES (1, 'Main Branch', '', '', '', '');

INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active)
VALUES (1, 1, 'admin', 'admin123', 'Admin', NULL, TRUE);

-- An Admin gets every page right from USP_Login CheckPermission without role rows; its module row opens all modules.
INSERT INTO mstModulePermission (UserID, FrontDesk, Result, Library, Payroll, Attendance, Inventory, TimeTable)
VALUES (1, TRUE, TRUE, TRUE, TRUE, TRUE, TRUE, TRUE);
