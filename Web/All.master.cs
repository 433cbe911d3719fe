/*
 * Runs the shared page frame. On first load it gets financial-year data from the SMS web service
 * through the USP_Login procedure, fills the year dropdown, and shows the branch and user names
 * held in session state. The calls run in a fixed order because ddlBindChanged stores BranchName
 * in session before BindData reads it. BindData can select the saved year only after the dropdown
 * has items. Picking another year saves it to Session["FY"] and reloads the current URL, and the
 * image button clears the session and returns to login.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;

public class All : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder head;
    protected HtmlHead Head1;
    protected Label lblBranchName;
    protected Label Label1;
    protected Label lblUserName;
    protected Label Label4;
    protected DropDownList ddlSession;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            BindFY();
            ddlBindChanged();
            BindData();
        }
    }
    /// <summary>
    /// The first row of table 0 supplies the LicenceTo text, which is kept as BranchName. The rows
    /// of table 1 fill the dropdown, with FY as the text and ID as the value.
    /// </summary>
    private void ddlBindChanged()
    {
        try
        {

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetFY");
            ds = obj.GetDataset("USP_Login", ht);


            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["BranchName"] = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
            }

            if (ds.Tables[1].Rows.Count > 0)
            {
                ddlSession.DataSource = ds.Tables[1];
                ddlSession.DataTextField = "FY";
                ddlSession.DataValueField = "ID";
                ddlSession.DataBind();

            }

            obj = null;
            ht = null;
            ds = null;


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
            // If a session value is missing, ToString throws, and the catch shows an alert and
            // skips the remaining assignments.
            lblBranchName.Text = Session["BranchName"].ToString();
            lblUserName.Text = Session["UserName"].ToString();

            // If no item's text equals Session["FY"], FindByText returns null and IndexOf gives
            // -1, which clears the selection.
            ddlSession.SelectedIndex = ddlSession.Items.IndexOf(ddlSession.Items.FindByText(Session["FY"].ToString()));
           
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

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetFY");
            ds = obj.GetDataset("USP_Login", ht);

            if (ds.Tables[1].Rows.Count > 0)
            {
                ddlSession.DataSource = ds.Tables[1];
                ddlSession.DataTextField = "FY";
                ddlSession.DataValueField = "ID";
                ddlSession.DataBind();

            }

            obj = null;
            ht = null;
            ds = null;


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void ddlSession_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            // Redirecting to the same raw URL runs the page again as a first load, so it binds
            // with the newly chosen year.
            Session["FY"] = ddlSession.SelectedItem.Text;
            Response.Redirect(Request.RawUrl);
        }

        else
        {
            Session["FY"] = ddlSession.SelectedItem.Text;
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
        // Passing false lets the current request finish instead of ending the response at once.
        Response.Redirect("~/Login.aspx", false);
    }
    private void ShowMessage(string msg)
    {
        // Encoding escapes quotes and line breaks so the message stays inside the single-quoted
        // alert literal.
        string s1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", s1, true);
    }
}
