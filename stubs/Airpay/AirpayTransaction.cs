// Stand-in for the Airpay payment gateway's transaction page (~/airpay/transaction.aspx), where OnlineReg,
// Student/OnlineReg2, Student/OnlineAdm and the parent portal's fee payment send the payer when the school's gateway
// is AIRPAY; the real page comes with the gateway and hands the payer to Airpay, which cannot be reached from here.
// No payment is ever taken through this machine: the transaction in the session (MTxtID, CoKls) is answered as
// unpaid, with a link back to the school's return address (SUCCESS_URL, or the site when there is none). Without a
// transaction in the session the page answers 400.
using System;
using System.Web;
using System.Web.UI;

namespace Airpay
{
    public class TransactionPage : Page
    {
        protected override void Render(HtmlTextWriter w)
        {
            string txnid = Convert.ToString(Session["MTxtID"]), amt = Convert.ToString(Session["CoKls"]);
            string back = String.IsNullOrEmpty(Convert.ToString(Session["SUCCESS_URL"])) ? ResolveUrl("~/") : Convert.ToString(Session["SUCCESS_URL"]);
            Response.ContentType = "text/html";
            w.Write("<html><body>");
            if (String.IsNullOrEmpty(txnid))
            {
                Response.StatusCode = 400;
                w.Write("<p id=\"status\">No transaction to pay.</p>");
            }
            else
                w.Write("<p id=\"status\">Transaction " + HttpUtility.HtmlEncode(txnid) + " of " + HttpUtility.HtmlEncode(amt)
                    + ": unpaid (no payment is taken on this machine).</p>");
            w.Write("<p><a href=\"" + HttpUtility.HtmlAttributeEncode(back) + "\">Return to the school</a></p></body></html>");
        }
    }
}
