/*
 * Master page that shows the signed-in user and lets them switch the financial year stored in
 * Session["FY"]. On first load it fills the year list from the USP_Login "GetFY" call, then
 * selects the entry matching the session value. Changing the year reloads the current URL, and
 * logout clears the session keys.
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


public partial class InventoryHome : System.Web.UI.MasterPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // BindFY must run before BindData, because BindData selects an item that must already be
        // in the list.
        if (!IsPostBack) 
        {
            this.BindFY();
            this.BindData();
        }
    }
    private void BindData()
    {
        try
        {
            lblUserName.Text = Session["UserName"].ToString();
            // The list item is matched by its displayed text, not by its ID value, because
            // Session["FY"] holds the text.
            ddlSession.SelectedIndex = ddlSession.Items.IndexOf(ddlSession.Items.FindByText((Session["FY"]).ToString()));
        }

        catch (System.Exception Ex)
        {
            // If either session value is missing, ToString throws and the message is shown as an
            // alert.
            ShowMessage(Ex.Message);
        }
    }
    private void BindFY()
    {
        try
        {
            SmsServicesClient objData = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataSet dsR = new DataSet();

            htIn.Add("Identity", "GetFY");
            dsR = objData.GetDataset("USP_Login", htIn);

            // The years are in the second result table; the first table holds the licence details
            // used by the login page.
            if (dsR.Tables[1].Rows.Count > 0)
            {
                ddlSession.DataSource = dsR.Tables[1];
                ddlSession.DataTextField = "FY";
                ddlSession.DataValueField = "ID";
                ddlSession.DataBind();
            }

            objData = null;
            htIn = null;
            dsR = null;
        }
        catch (System.Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Session["UserID"] = null;
        Session["UserType"] = null;
        Session["UserName"] = null;
        Session["Password"] = null;
        Session["FY"] = null;
        Session["BranchName"] = null;
        // Passing false stops the redirect from aborting the rest of the request.
        Response.Redirect("~/Login.aspx", false);
    }
    private void ShowMessage(string msg)
    {
        String Script;
        // The message is encoded so that quotes in it cannot break the alert string.
        Script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", Script, true);
    }
    protected void ddlSession_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.IsPostBack)
        {
            Session["FY"] = this.ddlSession.SelectedItem.Text;
            // Reloading the URL makes the content page bind again under the newly chosen year.
            Response.Redirect(Request.RawUrl);
        }
        else
        {
            Session["FY"] = this.ddlSession.SelectedItem.Text;
        }
    }
}
