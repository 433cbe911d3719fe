/*
 * Drives the payment voucher page through the test browser and checks the row each save leaves in
 * tblVoucher, or that no row is left when the save is refused. Every test names its rows with
 * VoucherDb.Unique, so the count queries and the deletes in finally match only that test's data.
 * One test pays an employee in cash against a ledger, one pays another person by cheque from a
 * bank, and one chooses cheque without any cheque details and expects the refusal message.
 */
using System;
using Xunit;

namespace Tests;

// These tests use the helpers of VoucherDb (Tests/ReceiptVoucherTests.cs): both pages keep vouchers.

public class PaymentVoucherTests
{
    /// <summary>
    /// Adds an employee in branch 1 and reads its ID back by the name just inserted, so the name
    /// must be unique or the lookup could return another employee's row.
    /// </summary>
    static int AddEmployee(string name)
    {
        Site.Sql("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @n)", ("@n", name));
        return Convert.ToInt32(Site.Scalar("SELECT ID FROM mstEmployee WHERE EmpFullName = @n", ("@n", name)));
    }

    [Fact]
    public void CashPaymentToAnEmployeeSaves()
    {
        string ledger = VoucherDb.Unique("P024 Salary");
        string employee = VoucherDb.Unique("P024 Emp");
        string desc = VoucherDb.Unique("P024 payment");
        try
        {
            int ledgerId = VoucherDb.Ledger(ledger);
            int empId = AddEmployee(employee);
            // The dropdowns take the IDs inserted above, and no payment mode is picked, so the
            // count below expects Cash with a NULL Bankid.
            var site = Site.SignIn().Get("/Masters/PaymentVoucher.aspx").Click("btnAddNew")
                .Set("ddlEmp", empId.ToString()).Set("DDLAccount", ledgerId.ToString())
                .Set("txtamount", "1200").Set("txtdesc", desc).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(desc, site.Html);
            // Amountgivento is expected to hold the employee's name even though only the
            // employee's ID was chosen on the form.
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM tblVoucher WHERE Description = @d AND Type = 'P' AND StudentEmpID = @e AND Amountgivento = @n AND Vendorid = @l AND Amount = 1200 AND Paymentmode = 'Cash' AND Bankid IS NULL",
                ("@d", desc), ("@e", empId), ("@n", employee), ("@l", ledgerId)));
        }
        finally
        {
            // The voucher goes first, then the employee and the ledger it refers to.
            Site.Sql("DELETE FROM tblVoucher WHERE Description = @d", ("@d", desc));
            Site.Sql("DELETE FROM mstEmployee WHERE EmpFullName = @n", ("@n", employee));
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Ledger' AND FullName = @n", ("@n", ledger));
        }
    }

    [Fact]
    public void ChequePaymentToAnotherPersonSavesItsBank()
    {
        string bank = VoucherDb.Unique("P024 Bank");
        string desc = VoucherDb.Unique("P024 cheque");
        try
        {
            Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Bank', 'P024', @n)", ("@n", bank));
            int bankId = Convert.ToInt32(Site.Scalar("SELECT ID FROM mstMasters WHERE TableName = 'Bank' AND FullName = @n", ("@n", bank)));
            // Each option is followed by its Event call before the fields that depend on it are
            // set: other person first, then cheque.
            var site = Site.SignIn().Get("/Masters/PaymentVoucher.aspx").Click("btnAddNew").Pick("rbother").Event("rbother");
            site.Pick("RBcheque").Event("RBcheque");
            site.Set("txtpersname", "P024 Contractor").Set("txtamount", "900").Set("txtdesc", desc)
                .Set("ddlBank", bankId.ToString()).Set("txtchequeno", "402401").Set("txtChequeDate", "15/05/2025").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM tblVoucher WHERE Description = @d AND Type = 'P' AND StudentEmpID IS NULL AND Amountgivento = 'P024 Contractor' AND Paymentmode = 'Cheque' AND Bankid = @b AND Chequeno = '402401' AND Chequedate = '2025-05-15'",
                ("@d", desc), ("@b", bankId)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblVoucher WHERE Description = @d", ("@d", desc));
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Bank' AND FullName = @n", ("@n", bank));
        }
    }

    [Fact]
    public void ChequePaymentWithoutChequeDetailsIsRefused()
    {
        string desc = VoucherDb.Unique("P024 refused");
        try
        {
            var site = Site.SignIn().Get("/Masters/PaymentVoucher.aspx").Click("btnAddNew").Pick("rbother").Event("rbother");
            // RBcheque is picked without its Event call, and no bank, cheque number or date is
            // set, so the save must show the message and store nothing.
            site.Set("txtpersname", "P024 Nobody").Set("txtamount", "50").Set("txtdesc", desc).Pick("RBcheque").Click("btnSave");
            Assert.Contains("Cheque no. and Cheque date and Bank must be selected out.!", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblVoucher WHERE Description = @d", ("@d", desc)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblVoucher WHERE Description = @d", ("@d", desc));
        }
    }
}
