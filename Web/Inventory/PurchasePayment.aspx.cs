/*
 * Loads purchase-payment report data on the first request. The Id query-string value is sent to
 * USP_GetReportsData with identity PurchasePayment, and the resulting DataSet is kept in the
 * public ds field.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;
using System.Data.SqlClient;


public partial class Inventory_PurchasePayment : System.Web.UI.Page
{
    public DataSet ds = new DataSet();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                string Id = Request.QueryString["Id"];
                SmsServicesClient service = new SmsServicesClient();
                Hashtable HT = new Hashtable();               
                HT.Add("identity", "PurchasePayment");
                // Convert.ToInt32 turns a missing Id into 0 and throws a FormatException on
                // non-numeric text, which the catch below rethrows unchanged.
                HT.Add("ID", Convert.ToInt32(Id));
                ds = service.GetDataset("USP_GetReportsData", HT);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
