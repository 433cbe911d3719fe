/*
 * Master page for the library area that shows the signed-in user's name and a year selector filled
 * from the USP_Login procedure through SmsServicesClient. On the first request of a signed-in
 * session, BindFY fills the selector and then BindData selects the item matching Session["FY"], so
 * the two must run in that order. Changing the selector writes its text back to Session["FY"] and
 * reloads the same URL, and the image button clears the session keys and goes to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Data;
using System.Collections;



public partial class LibraryHome : System.Web.UI.MasterPage
{
    #region Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        // With no UserID in session nothing is bound, and the page renders without a redirect.
        if (Session["UserID"] != null)
        {
            if (!this.IsPostBack)
            {
                BindFY();
                BindData();
            }
        }
        
    }


    private void BindData()
    {
        try
        {
            lblUserName.Text = Session["UserName"].ToString();
            // FindByText returns null when no item's text equals Session["FY"], so IndexOf gives
            // -1 and no item stays selected.
            ddlSession.SelectedIndex = ddlSession.Items.IndexOf(ddlSession.Items.FindByText(Session["FY"].ToString()));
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
        Session["BranchName"] = null;
        // Passing false lets the rest of the page lifecycle run instead of ending the response
        // here.
        Response.Redirect("~/Login.aspx", false);
    }

    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and backslashes so the message cannot end the
        // alert's string literal early.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }

    private void BindFY()
    {
        try
        {

            SmsServicesClient objclient = new SmsServicesClient();  
            Hashtable Parameters = new Hashtable();
            DataSet dset = new DataSet();
            Parameters.Add("Identity", "GetFY");
            dset = objclient.GetDataset("USP_Login",Parameters);
            // The years are read from the second table of the result, and a result with fewer than
            // two tables throws into the catch below.
            if (dset.Tables[1].Rows.Count > 0)
            {
                ddlSession.DataSource = dset.Tables[1];
                ddlSession.DataTextField = "FY";
                ddlSession.DataValueField = "ID";
                ddlSession.DataBind();
            }
            objclient = null;
            Parameters = null;
            dset = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void ddlSession_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.IsPostBack == true)
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
            Response.Redirect(Request.RawUrl);
        }
        else
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
            Response.Redirect(Request.RawUrl);
        }
    }
    #endregion
}
