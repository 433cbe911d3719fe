/*
 * Fills a financial-year drop-down from the login service. When Go is clicked, it stores the
 * chosen year's text in Session["FY"] and redirects to Parent/Student.aspx. The list loads only on
 * the first request, so view state keeps it and the selection across postbacks. Load errors appear
 * as a browser alert.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;

/// <summary>
/// The financial year a parent chooses after setting a new password (Parent/passwordchange): the years the parent
/// sign-in lists; the chosen one goes into Session["FY"] and the portal's student page opens for it.
/// </summary>
public partial class Parent_FySellection : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindFinancialYear();
        }
    }
    private void BindFinancialYear()
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataSet ds = new System.Data.DataSet();
            System.Data.DataTable DT = new System.Data.DataTable();
            htable.Add("Identity", "GetFY");
            ds = AD.GetDataset("USP_Login", htable);

            // The years come from the second result table; when it has no rows, the drop-down
            // stays unbound.
            if (ds.Tables[1].Rows.Count > 0)
            {
                var query = from row in ds.Tables[1].AsEnumerable()
                            orderby row["FY"] descending
                            select row;
                // Sorting descending, then keeping four rows, lists only the four greatest FY
                // values.
                DT = query.Take(4).CopyToDataTable<DataRow>();

                ddlFY.DataSource = DT;
                ddlFY.DataTextField = "FY";
                ddlFY.DataValueField = "ID";
                ddlFY.DataBind();
            }
            AD = null;
            htable = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // The session gets the displayed FY text, not the ID bound as the item value.
        Session["FY"] = ddlFY.SelectedItem.Text;
        Response.Redirect("../Parent/Student.aspx", false);
    }
    private void ShowMessage(string msg)
    {
        string strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";

        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }
}
