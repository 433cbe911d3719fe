// Stand-in for the Atom (atomtech) transaction check (https://payment.atomtech.in/paynetz/vfts, Fees_OnlineFeeLog's
// status update), which cannot be reached from here. The setting AtomVerifyUrl points the page at this handler
// (Web/AtomStandIn/vfts.ashx). No payment is ever taken through this machine, so the transaction asked about is
// answered as unpaid (VERIFIED FAILED) in Atom's VerifyOutput form (one element whose attributes are MerchantID,
// MerchantTxnID, AMT, VERIFIED, BID, bankname, atomtxnId, discriminator, surcharge, CardNumber, TxnDate, UDF9,
// reconstatus, sdt). A request without merchantid, merchanttxnid, amt or tdate gets VERIFIED NODATA.
using System;
using System.Web;
using System.Xml;

namespace Atom
{
    public class VerifyHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            var f = context.Request.Form;
            string merchantid = f["merchantid"], txnid = f["merchanttxnid"], amt = f["amt"], tdate = f["tdate"];
            bool complete = !String.IsNullOrEmpty(merchantid) && !String.IsNullOrEmpty(txnid)
                            && !String.IsNullOrEmpty(amt) && !String.IsNullOrEmpty(tdate);
            context.Response.ContentType = "text/xml";
            using (XmlWriter w = XmlWriter.Create(context.Response.Output))
            {
                w.WriteStartElement("VerifyOutput");
                w.WriteAttributeString("MerchantID", merchantid ?? "");
                w.WriteAttributeString("MerchantTxnID", txnid ?? "");
                w.WriteAttributeString("AMT", amt ?? "");
                w.WriteAttributeString("VERIFIED", complete ? "FAILED" : "NODATA");
                w.WriteAttributeString("BID", "");
                w.WriteAttributeString("bankname", "");
                w.WriteAttributeString("atomtxnId", "");
                w.WriteAttributeString("discriminator", "");
                w.WriteAttributeString("surcharge", "0");
                w.WriteAttributeString("CardNumber", "");
                w.WriteAttributeString("TxnDate", tdate ?? "");
                w.WriteAttributeString("UDF9", "");
                w.WriteAttributeString("reconstatus", "");
                w.WriteAttributeString("sdt", "");
                w.WriteEndElement();
            }
        }
    }
}
