/*
 * Master page for the timetable area. On first load it fills the session drop-down with financial
 * years, then shows the user name and selects the year held in session. Choosing another year
 * stores its text in Session["FY"] and reloads the page, and logging out clears the session keys
 * and returns to login.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class TimeTable : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // There is no UserID check here, so a missing user name makes BindData throw, and the
            // message is shown as an alert.
            BindFY();
            BindData();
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

            // The years come from the second table of the result; if that table is absent, the
            // error goes to the alert.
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

    private void BindData()
    {
        try
        {
            lblUserName.Text = Session["UserName"].ToString();
            // If no item matches the session year, IndexOf receives null, returns -1 and the
            // selection is cleared.
            ddlSession.SelectedIndex = (ddlSession.Items.IndexOf(ddlSession.Items.FindByText(Session["FY"].ToString())));

        }
        catch (Exception ex)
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
        // Passing false to Redirect lets the rest of the request finish instead of ending it at
        // once.
        Session["BranchName"] = null;
        Response.Redirect("~/Login.aspx", false);

    }

    protected void ddlSession_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
            // Redirect with one argument ends the response, and the new request rebinds the list
            // and reselects the stored year.
            Response.Redirect(Request.RawUrl);

        }
        else
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
        }

    }
    private void ShowMessage(string msg)
    {
        System.Text.StringBuilder sbr = new System.Text.StringBuilder();
        // JavaScriptStringEncode escapes quotes and line breaks so the message fits inside the
        // single-quoted alert; a second script with the key "Confirmation" in the same request is
        // ignored.
        sbr.Append("alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sbr.ToString(), true);
    }
}
