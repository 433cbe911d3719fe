/*
 * On the first request only, loads a report DataSet from the web service's USP_GetReportsData
 * procedure, keyed by the query-string Id and the session's FY value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;

public partial class Inventory_ReportTest : System.Web.UI.Page
{
    /// <summary>
    /// Filled only on the first request; on postbacks it stays a fresh, empty DataSet.
    /// </summary>
    public DataSet ds = new DataSet();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                var id = Request.QueryString["Id"];

                WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
                System.Collections.Hashtable hshIn = new System.Collections.Hashtable();
                hshIn.Add("identity", "particalpay");
                hshIn.Add("FY", Session["FY"].ToString());
                // Convert.ToInt32 gives 0 for a missing Id and throws on non-numeric text.
                hshIn.Add("ID", Convert.ToInt32(id));
                ds = objModel.GetDataset("USP_GetReportsData", hshIn);  
            
            }
            catch (Exception)
            { 
                throw;
            
            }
        }


    }
}
