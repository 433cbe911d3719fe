/*
 * Reads a merchant id, transaction id and key from the page's text boxes and posts them as a
 * form-encoded request to a URL taken from app settings. It shows the reply's transaction fields
 * in labels. The submit click handler drives the whole path through GetResponse. The reply is
 * parsed as XML into a DataSet, and only the first row of its first table is read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class GetApiData : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    public void GetResponse()
    {
        string s = mercid.Text.ToString();
        string m = merchant_txnId.Text.ToString();
        string p = privatekey.Text.ToString();

        System.Net.ServicePointManager.Expect100Continue = true;
        // These ServicePointManager settings are static, so they apply to later requests in the
        // application domain, not only this one.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        // A relative setting resolves against the current page's address; an absolute one is used
        // as it stands.
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(Request.Url, WebConfigurationManager.AppSettings["AirpayVerifyUrl"]));
        var postdata = "mercid=" + Uri.EscapeDataString(s.ToString());
        postdata = postdata + "&merchant_txnId=" + Uri.EscapeDataString(m.ToString());
        postdata = postdata + "&privatekey=" + Uri.EscapeDataString(p.ToString());

        // EscapeDataString leaves only ASCII characters, so ASCII encoding keeps each one as one
        // byte, and ContentLength matches.
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(postdata);

        httpWebRequest.Method = "POST";
        httpWebRequest.ContentType = "application/x-www-form-urlencoded";
        httpWebRequest.ContentLength = bytes.Length;
        using (Stream requestStream = httpWebRequest.GetRequestStream())
            requestStream.Write(bytes, 0, bytes.Length);

        using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
        {
            String final_res = streamReader.ReadToEnd();

            //Set Up the Reader
            StringReader theReader = new StringReader(final_res);

            //Create DataSet 
            DataSet theDataSet = new DataSet();
            theDataSet.ReadXml(theReader);
            DataTable dt = new DataTable();
            // A reply with no table or no rows makes this index, or the Rows[0] reads below,
            // throw.
            dt = theDataSet.Tables[0];

                // A column missing from the reply throws ArgumentException here or on a later
                // line.
                TRANSACTIONSTATUS1.Text = dt.Rows[0]["TRANSACTIONSTATUS"].ToString();
                TRANSACTIONID2.Text = dt.Rows[0]["TRANSACTIONID"].ToString();
                CUSTOMVAR2.Text = dt.Rows[0]["CUSTOMVAR"].ToString();
                BANKNAME2.Text = dt.Rows[0]["BANKNAME"].ToString();
                CARDTYPE2.Text = dt.Rows[0]["CARDTYPE"].ToString();
                TRANSACTIONTIME2.Text = dt.Rows[0]["TRANSACTIONTIME"].ToString();
                TRANSACTIONPAYMENTSTATUS2.Text = dt.Rows[0]["TRANSACTIONPAYMENTSTATUS"].ToString();
                BILLEDAMOUNT2.Text = dt.Rows[0]["BILLEDAMOUNT"].ToString();

        }
    }

    protected void btnsubmit_Click(object sender, EventArgs e)
    {
        GetResponse();
    }
}
