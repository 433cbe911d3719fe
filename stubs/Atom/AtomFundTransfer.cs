// Stand-in for the Atom (atomtech) payment page the parent portal sends a parent to
// (https://payment.atomtech.in/paynetz/epi/fts, parent_student TransferFundAtom), which cannot be reached
// from here. The setting AtomPaymentUrl points the portal at this handler (Web/AtomStandIn/fts.ashx). No payment is
// ever taken through this machine: the transaction is answered as unpaid (f_code F) on a page whose form posts the
// answer back to the return address (ru) with the fields Atom sends (mmp_txn, mer_txn, amt, prod, date, bank_txn,
// f_code, bank_name, signature, discriminator, udf9). A request without login, txnid, amt or ru gets an error.
using System;
using System.Web;

namespace Atom
{
    public class FundTransferHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            var q = context.Request.QueryString;
            string login = q["login"], txnid = q["txnid"], amt = q["amt"], ru = q["ru"];
            context.Response.ContentType = "text/html";
            if (String.IsNullOrEmpty(login) || String.IsNullOrEmpty(txnid) || String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(ru))
            {
                context.Response.StatusCode = 400;
                context.Response.Write("<html><body><p>login, txnid, amt and ru are required.</p></body></html>");
                return;
            }
            var answer = new System.Collections.Specialized.NameValueCollection
            {
                { "mmp_txn", "0" }, { "mer_txn", txnid }, { "amt", amt }, { "prod", q["prodid"] ?? "" },
                { "date", q["date"] ?? "" }, { "bank_txn", "" }, { "f_code", "F" }, { "bank_name", "" },
                { "signature", "" }, { "discriminator", "" }, { "udf9", q["udf9"] ?? "" }
            };
            var w = context.Response.Output;
            w.Write("<html><body><p id=\"status\">Transaction " + HttpUtility.HtmlEncode(txnid) + " of " + HttpUtility.HtmlEncode(amt)
                + ": unpaid (no payment is taken on this machine).</p>");
            w.Write("<form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(ru) + "\">");
            foreach (string key in answer.AllKeys)
                w.Write("<input type=\"hidden\" name=\"" + key + "\" value=\"" + HttpUtility.HtmlAttributeEncode(answer[key]) + "\" />");
            w.Write("<input type=\"submit\" value=\"Return to the school\" /></form></body></html>");
        }
    }
}
