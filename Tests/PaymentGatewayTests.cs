/*
 * Simulates the payment gateway's two answers to the school site: the callback handler's
 * server-side notice and the success page the parent returns to. Payment seeds an admission, its
 * first online-fee log row carrying the merchant key, and the kept amount. All of these are keyed
 * by a unique merchant transaction number, MerTxn. Dispose removes them together with any fee
 * receipt an answer posted. Answer signs a success-page query the way the tests expect the page to
 * verify it, so swapping the key shows that a mis-signed answer posts nothing. Registration
 * payments are checked the same way against tblOnlineRegLog, whose rows are seeded and deleted
 * inline.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Tests;

/// <summary>A student whose parent has left for the payment gateway: its tblAdmission row, the transaction's first
/// tblOnlineFeeLog row (USP_Parent SaveLog, with the merchant's key) and the amount kept for it (TempAmountSave).</summary>
sealed class Payment : IDisposable
{
    public const string FY = "2025-2026";
    public readonly long AdmissionID;
    /// <summary>
    /// "MAT017" plus ten uppercase hex digits; the log row stores it as mihpayid and the temp
    /// amount row as txnid, which is how an answer is matched to its student.
    /// </summary>
    public readonly string MerTxn = "MAT017" + Guid.NewGuid().ToString("N")[..10].ToUpper();
    /// <summary>
    /// Stored as the log row's PrivateKey, so Answer must be given this exact string for the
    /// signature to match.
    /// </summary>
    public readonly string Key = "key017-" + Guid.NewGuid().ToString("N")[..8];

    public Payment(decimal amount = 1500)
    {
        AdmissionID = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, SMSALERT) VALUES (@fy, 1, @no, 'P017 Student', '9876543210')",
            ("@fy", FY), ("@no", "P017" + Guid.NewGuid().ToString("N")[..8]));
        // Months '4,5' and PayableAmount are what a posted receipt is expected to carry; the
        // status columns start as '-' until an answer fills them.
        Site.Sql("INSERT INTO tblOnlineFeeLog (FY, BranchID, AdmissionID, ReceiptDate, PayableAmount, Months, FeeType, mihpayid, mode, status, txnid, Paystatus, MerchantId, PrivateKey) " +
            "VALUES (@fy, 1, @a, CURDATE(), @amt, '4,5', 'Regular', @m, 'Online', '-', '-', '-', 'M017', @k)",
            ("@fy", FY), ("@a", AdmissionID), ("@amt", amount), ("@m", MerTxn), ("@k", Key));
        Site.Sql("INSERT INTO tblOnlineTempAmount (AdmissionID, Amount, txnid) VALUES (@a, @amt, @m)", ("@a", AdmissionID), ("@amt", amount), ("@m", MerTxn));
    }

    /// <summary>The gateway's answer (query string of AtomPay/FundTransferSuccess.aspx), signed as the gateway signs it:
    /// HMAC-SHA512 with the merchant's key over mmp_txn, mer_txn, f_code, prod, discriminator, amt, bank_txn.</summary>
    public string Answer(string mmpTxn, string fCode, string amt, string key)
    {
        // The bank transaction number is derived from mmpTxn, so each answer has its own, and the
        // success page is expected to show it.
        string bankTxn = "BT" + mmpTxn;
        using var hmac = new HMACSHA512(Encoding.UTF8.GetBytes(key));
        // The fields are joined with no separators, in the order the summary lists, with NSE and
        // NB as prod and discriminator, and hashed to lowercase hex. The query below carries the
        // same prod, discriminator and amt, so changing one place without the other breaks the
        // signature.
        string signature = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(mmpTxn + MerTxn + fCode + "NSE" + "NB" + amt + bankTxn))).ToLower();
        return "/AtomPay/FundTransferSuccess.aspx?mmp_txn=" + mmpTxn + "&mer_txn=" + MerTxn + "&amt=" + amt + "&prod=NSE&date=" +
            Uri.EscapeDataString(DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy")) + "&bank_txn=" + bankTxn + "&f_code=" + Uri.EscapeDataString(fCode) +
            "&bank_name=TestBank&signature=" + signature + "&discriminator=NB&UDF9=P017";
    }

    public void Dispose()
    {
        // Children are deleted before the admission: receipts posted by a success answer, the kept
        // amount, and log rows matched by either the admission or MerTxn.
        Site.Sql("DELETE FROM tblFee WHERE AdmissionID = @a", ("@a", AdmissionID));
        Site.Sql("DELETE FROM tblOnlineTempAmount WHERE AdmissionID = @a", ("@a", AdmissionID));
        Site.Sql("DELETE FROM tblOnlineFeeLog WHERE AdmissionID = @a OR mihpayid = @m", ("@a", AdmissionID), ("@m", MerTxn));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", AdmissionID));
    }
}

public class CallbackHandlerTests
{
    /// <summary>
    /// Builds the handler's query for MerchantID M017, matching the seeded log row, with
    /// VERIFIED=F. Passing withBank false drops BankName, so the answer lacks one field.
    /// </summary>
    static string Callback(string merTxn, string atomTxn, bool withBank = true) =>
        "/AtomPay/CallbackHandler.aspx?MerchantID=M017&MerchantTxnID=" + merTxn + "&AMT=1500.00&VERIFIED=F&BID=B017" +
        (withBank ? "&BankName=TestBank" : "") + "&AtomTxnId=" + atomTxn + "&Discriminator=NB&Surcharge=0&CardNumber=0&TxnDate=" +
        Uri.EscapeDataString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + "&CustomerAccNo=100000036600&Clientcode=001";

    [Fact]
    public void LogsTheGatewaysAnswerForTheTransactionsStudent()
    {
        using var payment = new Payment();
        string atomTxn = "AT" + Guid.NewGuid().ToString("N")[..10];
        // The signed-in dashboard must link to the handler before the handler is called directly.
        var site = Site.SignIn().Get("/Dashboard.aspx");
        Assert.Contains("AtomPay/CallbackHandler.aspx", site.Html);
        site.Get(Callback(payment.MerTxn, atomTxn));
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        // Site.Count is used here to read the logged row's AdmissionID, so a match proves the
        // answer was logged against the transaction's student with both statuses F. The next
        // assertion checks that this unverified answer posts no receipt.
        Assert.Equal(payment.AdmissionID, Site.Count(
            "SELECT AdmissionID FROM tblOnlineFeeLog WHERE mihpayid = @m AND txnid = @t AND status = 'F' AND Paystatus = 'F'", ("@m", payment.MerTxn), ("@t", atomTxn)));
        Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", payment.AdmissionID)));
    }

    [Fact]
    public void AnAnswerLackingAFieldIsNotLogged()
    {
        using var payment = new Payment();
        string atomTxn = "AT" + Guid.NewGuid().ToString("N")[..10];
        // The handler still answers 200 but must write no log row for the incomplete query.
        var site = Site.SignIn().Get(Callback(payment.MerTxn, atomTxn, withBank: false));
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblOnlineFeeLog WHERE txnid = @t", ("@t", atomTxn)));
    }
}

public class FundTransferSuccessTests
{
    [Fact]
    public void ASignedPaidAnswerPostsTheReceiptAndPrintsIt()
    {
        using var payment = new Payment();
        // "9" plus nine digits gives a ten-digit gateway transaction number; the posted receipt's
        // TxnId must equal it.
        string mmp = "9" + Random.Shared.NextInt64(100000000, 999999999);
        var site = Site.SignIn().Get("/Dashboard.aspx");
        Assert.Contains("AtomPay/FundTransferSuccess.aspx", site.Html);
        site.Get(payment.Answer(mmp, "Ok", "1500.00", payment.Key));
        Assert.Contains("Payment document number BT" + mmp, site.Html);
        Assert.Contains("Payment successful", site.Html);
        // Count returns the matching receipt's ID, and that receipt's ReceiptNo must then appear
        // in the printed report.
        long feeId = Site.Count("SELECT ID FROM tblFee WHERE AdmissionID = @a AND TxnId = @t AND PaidAmount = 1500 AND Months = '4,5' AND PayMode = 'Online'",
            ("@a", payment.AdmissionID), ("@t", mmp));
        string receiptNo = Site.Text("SELECT ReceiptNo FROM tblFee WHERE ID = @id", ("@id", feeId));

        site.Click("btnPrint");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(receiptNo, site.Html);
    }

    [Fact]
    public void AnAnswerSignedWithAnotherKeyPostsNoReceipt()
    {
        using var payment = new Payment();
        string mmp = "9" + Random.Shared.NextInt64(100000000, 999999999);
        // The same answer signed with another key must report failure, offer no print button and
        // post no tblFee row.
        var site = Site.SignIn().Get(payment.Answer(mmp, "Ok", "1500.00", "not-the-merchants-key"));
        Assert.Contains("Payment failed", site.Html);
        Assert.DoesNotContain("Payment successful", site.Html);
        Assert.DoesNotContain("btnPrint", site.Html);
        Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", payment.AdmissionID)));
    }

    /// <summary>
    /// Each row gives the f_code, the key used to sign and the Status expected on the log: a failed
    /// code stays F, an Ok signed with the log's key k017 becomes Ok, and an Ok signed with any
    /// other key is kept as F.
    /// </summary>
    [Theory]
    [InlineData("F", "k017", "F")]
    [InlineData("Ok", "k017", "Ok")]
    [InlineData("Ok", "not-the-merchants-key", "F")]
    public void ARegistrationAnswerIsKeptOnTheRegistrationsLogAsPaidOnlyWhenSignedWithItsKey(string fCode, string signedWith, string kept)
    {
        long regId = Site.Insert("INSERT INTO tblRegistration (FY, BranchID, RegnNo, StudentName) VALUES (@fy, 1, @no, 'P017 Applicant')",
            ("@fy", Payment.FY), ("@no", "R017" + Guid.NewGuid().ToString("N")[..6]));
        // "REGNO_", then the registration ID, then ten hex digits, e.g. REGNO_42_ followed by the
        // digits; the answer carries it as mer_txn.
        string merTxn = "REGNO_" + regId + "_" + Guid.NewGuid().ToString("N")[..10];
        long logId = Site.Insert("INSERT INTO tblOnlineRegLog (RegID, ReceiptDate, PayableAmount, Mihpayid, MerchantId, PrivateKey) VALUES (@r, CURDATE(), 500, @m, 'M017', 'k017')",
            ("@r", regId), ("@m", merTxn));
        try
        {
            string mmp = "8" + Random.Shared.NextInt64(100000000, 999999999);
            using var hmac = new HMACSHA512(Encoding.UTF8.GetBytes(signedWith));
            // Signed the same way Payment.Answer signs, with amount 500.00 and bank transaction BT
            // plus mmp; here the date is the literal "today".
            string signature = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(mmp + merTxn + fCode + "NSE" + "NB" + "500.00" + "BT" + mmp))).ToLower();
            var site = Site.SignIn().Get("/AtomPay/FundTransferSuccess.aspx?mmp_txn=" + mmp + "&mer_txn=" + merTxn + "&amt=500.00&prod=NSE&date=today" +
                "&bank_txn=BT" + mmp + "&f_code=" + fCode + "&bank_name=TestBank&signature=" + signature + "&discriminator=NB&UDF9=P017");
            Assert.Contains(kept == "Ok" ? "Payment successful" : "Payment failed", site.Html);
            // The row must also record the gateway number as Txnid, the bank number as
            // bank_ref_num and bank_name as PG_TYPE, so a row differing in any of them would not
            // be found.
            Assert.Equal(kept, Site.Text("SELECT Status FROM tblOnlineRegLog WHERE ID = @id AND Txnid = @t AND bank_ref_num = @b AND PG_TYPE = 'TestBank'",
                ("@id", logId), ("@t", mmp), ("@b", "BT" + mmp)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblOnlineRegLog WHERE RegID = @r", ("@r", regId));
            Site.Sql("DELETE FROM tblRegistration WHERE ID = @r", ("@r", regId));
        }
    }
}
