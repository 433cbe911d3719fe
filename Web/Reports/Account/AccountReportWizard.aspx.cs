/*
 * The page collects a date range, a mode, a ledger and a payment or receipt choice, then redirects
 * to a report viewer page for on-screen preview or Excel export. On the first request it reads the
 * session: admins get every permission flag set to "True", users get flags from the login
 * procedure through the web service client, and a request without a session goes to the login
 * page. The five flags are kept in ViewState as the strings "True" or "False", so they last across
 * postbacks. Preview and export read only UPRINT.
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
using System.Drawing;

public partial class Reports_Account_AccountReportWizard : System.Web.UI.Page
{
    private string IsCheckedClassesVal = string.Empty;
    private string IsCheckedSectionVal = string.Empty;
    #region " PAGE LOAD "
    /// <summary>
    /// Setup runs only on the first request, and postbacks reuse the flags stored then. A user type
    /// other than ADMIN or USER sets no flags and leaves AllContent as it is.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                if (Session["UserType"].ToString().ToUpper() == ("ADMIN"))
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindLedger();
                    // Both dates default to today in day/month/year form, so an untouched form
                    // covers a single day.
                    this.txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    this.txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                }
                else if (Session["UserType"].ToString().ToUpper() == ("USER"))
                {
                    // This call must come before the UVIEW test below, because that test reads the
                    // flag it writes.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindLedger();
                        this.txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        this.txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                    }
                    else
                    {
                        lblContentMessage.ForeColor = Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can\'t see the Page!";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks the login procedure for this user's rights on the "Account Reports" menu, sending the
    /// session credentials. The UADD through UVIEW columns of the first returned row become the
    /// flags. If no row comes back or anything throws, all five flags are set to "False", and an
    /// exception's message is also shown in lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Account Reports");

            dt = obj.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.lblMsg.Text = ex.Message;
        }
    }
    #endregion
   
    /// <summary>
    /// Hides the message label through a CSS display:none rule whenever the mode changes.
    /// </summary>
    protected void ddlMode_Changed(object sender, EventArgs e)
    {
        this.lblMsg.Style.Add("display", "none");
    }
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Choosing payment or receipt shows the mode label and its dropdown.
    /// </summary>
    protected void rbPayment_CheckedChanged(object sender, EventArgs e)
    {
        this.lblMode.Visible = true;
        this.ddlMode.Visible = true;
    }
    protected void rbReceipt_CheckedChanged(object sender, EventArgs e)
    {
        this.lblMode.Visible = true;
        this.ddlMode.Visible = true;
    }
    /// <summary>
    /// Builds the viewer query from the form. FD and TD are the trimmed date texts, Mode and Ledger
    /// are the selected values, Types is P or R, and Excel is "FALSE". For example, payment with
    /// ledger 7 ends in "&amp;Ledger=7&amp;Types=P&amp;Excel=FALSE". If neither radio button is
    /// checked, no redirect happens. Passing false lets the rest of the page lifecycle run.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string strHost = System.Web.HttpContext.Current.Request.Url.Authority;
            String rptExl = "FALSE";
            if (rbPayment.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AccList&FD=" + this.txtFromDate.Text.Trim() + "&TD=" + this.txtToDate.Text.Trim() + "&Mode=" + ddlMode.SelectedValue + "&Ledger=" + ddlLedger.SelectedValue + "&Types=P&Excel=" + rptExl, false);
            }
            else if (rbReceipt.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AccList&FD=" + this.txtFromDate.Text.Trim() + "&TD=" + this.txtToDate.Text.Trim() + "&Mode=" + ddlMode.SelectedValue + "&Ledger=" + ddlLedger.SelectedValue + "&Types=R&Excel=" + rptExl, false);
            }
        }
        else
        {
            this.lblMsg.ForeColor = Color.Red;
            this.lblMsg.Text = "Permission Denied...";
        }
    }
    /// <summary>
    /// Shows msg as a browser alert once the page loads. JavaScriptStringEncode escapes quotes and
    /// line breaks so the text stays inside the script string.
    /// </summary>
    public void ShowMessage(string msg)
    {
        string script = "alert(\'" + HttpUtility.JavaScriptStringEncode(msg) + "\');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    /// <summary>
    /// Works like preview, except that Excel is "TRUE" so the viewer is asked for a spreadsheet.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string strHost = System.Web.HttpContext.Current.Request.Url.Authority;
            String rptExl = "TRUE";
            if (rbPayment.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AccList&FD=" + this.txtFromDate.Text.Trim() + "&TD=" + this.txtToDate.Text.Trim() + "&Mode=" + ddlMode.SelectedValue + "&Ledger=" + ddlLedger.SelectedValue + "&Types=P&Excel=" + rptExl, false);
            }
            else if (rbReceipt.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AccList&FD=" + this.txtFromDate.Text.Trim() + "&TD=" + this.txtToDate.Text.Trim() + "&Mode=" + ddlMode.SelectedValue + "&Ledger=" + ddlLedger.SelectedValue + "&Types=R&Excel=" + rptExl, false);
            }
        }
        else
        {
            this.lblMsg.ForeColor = Color.Red;
            this.lblMsg.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// Loads ledgers from the master-data procedure and inserts a "Select" row with ID 0 at the
    /// top, so the value 0 means no ledger was chosen. The returned table needs FullName and ID
    /// columns for that row to be filled. Any failure only puts its message in lblMsg and leaves
    /// the dropdown unbound.
    /// </summary>
    private void BindLedger()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindLedger");
            ht.Add("TableName", "Ledger");

            dt = obj.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            this.ddlLedger.DataSource = dt;
            this.ddlLedger.DataTextField = "FullName";
            this.ddlLedger.DataValueField = "ID";
            this.ddlLedger.DataBind();
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Keeps the ledger label and dropdown visible after a selection.
    /// </summary>
    protected void ddlLedger_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.lblLedger.Visible = true;
        this.ddlLedger.Visible = true;
    }     
}
