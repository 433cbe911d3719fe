// Stand-in for the Airpay payment gateway's transaction check (https://payments.airpay.co.in/order/verify.php),
// which cannot be reached from here. GetApiData posts mercid, merchant_txnId and privatekey to the address in
// the setting AirpayVerifyUrl, which points at this handler (Web/AirpayStandIn/verify.ashx). No payment is ever
// taken through this machine, so the transaction asked about is answered as unpaid; a request that lacks the
// merchant id, the transaction id or the private key is answered with an error and no transaction.
using System;
using System.Web;
using System.Xml;

namespace Airpay
{
    public class VerifyHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string mercid = context.Request.Form["mercid"];
            string txnId = context.Request.Form["merchant_txnId"];
            string privatekey = context.Request.Form["privatekey"];

            context.Response.ContentType = "text/xml";
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(context.Response.Output, settings))
            {
                w.WriteStartElement("RESPONSE");
                if (String.IsNullOrEmpty(mercid) || String.IsNullOrEmpty(txnId) || String.IsNullOrEmpty(privatekey))
                {
                    w.WriteStartElement("ERROR");
                    w.WriteElementString("CODE", "400");
                    w.WriteElementString("MESSAGE", "mercid, merchant_txnId and privatekey are required");
                    w.WriteEndElement();
                }
                else
                {
                    w.WriteStartElement("TRANSACTION");
                    w.WriteElementString("TRANSACTIONID", txnId);
                    w.WriteElementString("TRANSACTIONSTATUS", "503");
                    w.WriteElementString("MESSAGE", "No payment received for this transaction");
                    w.WriteElementString("CUSTOMVAR", "");
                    w.WriteElementString("BANKNAME", "");
                    w.WriteElementString("CARDTYPE", "");
                    w.WriteElementString("TRANSACTIONTIME", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"));
                    w.WriteElementString("TRANSACTIONPAYMENTSTATUS", "UNPAID");
                    w.WriteElementString("BILLEDAMOUNT", "0.00");
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }
    }
}
