/*
 * Master page for the payroll area. On first load it sends visitors with no UserID in session to
 * the login page; otherwise it fills the session drop-down with financial years and then shows the
 * user name and selects the year held in session. Changing the year writes its text to
 * Session["FY"] and reloads the same URL, and logging out clears the session keys. Errors reach
 * the browser as a JavaScript alert through ShowMessage.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Security;

public partial class PayrollHome : System.Web.UI.MasterPage
{
    void Page_PreInit(object sender, EventArgs e)
    {

        // Only the exact text "Payroll" selects PayrollHome.master; a missing parameter or any
        // other value, including other casing, falls to AttendanceHome.master.
        string value = Request.QueryString["Page"]; ;
        if (value == "Payroll")
        {
            this.MasterPageFile = "~/PayrollHome.master";
        }
        else
        {
            this.MasterPageFile = "~/AttendanceHome.master";

        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["UserID"] != null)
            {

                // BindFY has to run first, because BindData picks the selected item by its text
                // and so needs the list already filled.
                BindFY();
                BindData();
            }
            else
            {
                Response.Redirect("~/Login.aspx", false);

            }
        }
    }

    private void BindData()
    {
        try
        {
            lblUserName.Text = Session["UserName"].ToString();
            // If no item text equals Session["FY"], FindByText gives null, IndexOf returns -1 and
            // the selection is cleared; a null session value throws and is shown as an alert.
            ddlSession.SelectedIndex = (ddlSession.Items.IndexOf(ddlSession.Items.FindByText(Session["FY"].ToString())));

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void BindFY()
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet DS = new DataSet();

            ht.Add("Identity", "GetFY");
            DS = objservice.GetDataset("USP_Login", ht);

            // The year list is read from the second table of the result; if that table is missing,
            // the exception goes to the alert.
            if (DS.Tables[1].Rows.Count > 0)
            {
                ddlSession.DataSource = DS.Tables[1];
                ddlSession.DataTextField = "FY";
                ddlSession.DataValueField = "ID";
                ddlSession.DataBind();
            }
            #region Garbage Collection

            objservice = null;
            ht = null;
            DS = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void ImgbtnLogOut_Click(object sender, ImageClickEventArgs e)
    {
        Session["UserID"] = null;
        Session["UserType"] = null;
        Session["UserName"] = null;
        Session["Password"] = null;
        Session["FY"] = null;
        Session["BranchName"] = null;
        Response.Redirect("~/Login.aspx", false);
    }

    private void ShowMessage(string msg)
    {
        System.Text.StringBuilder sbr = new System.Text.StringBuilder();
        sbr.Append("alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sbr.ToString(), true);
    }

    protected void ddlSession_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
            // The reload runs Page_Load afresh as a first load, so BindData reselects the new year
            // from session.
            Response.Redirect(Request.RawUrl);

        }
        else
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
        }
    }
}
