/*
 * Lets a permitted user roll the session's financial year forward for selected branches. Page_Load
 * checks the session and sets the UADD, UDELETE, UEDIT, UPRINT and UVIEW flags in ViewState. ADMIN
 * gets all of them as "True", and USER gets them through CheckPermission. Page_Load then binds the
 * branch grid with BindDocument and shows the next year in Label2. btnSave_Click collects the keys
 * of the checked rows and makes one CreateFinancialYear call per branch, sending the next year and
 * the current year. Later handlers read the ViewState flags, so they rely on a first load that set
 * them. Results and errors appear as HTML popups in lblMessage or as a script alert.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;

public class CreateFinancialYear : System.Web.UI.Page
{
    protected Label lblPageName;
    protected Label Label1;
    protected Label Label2;
    protected Label lblBranchID;
    protected GridView grdDocumentList;
    protected Label lblMessage;
    protected Button btnSave;
    protected Label lblNewCount;
    protected Panel panelShowFee;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;

    private string CheckedClasses = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the request goes to the login page, and Redirect with true
        // ends the response there.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Session UserType must be set whenever UserID is, or ToString throws here. A type
                // other than ADMIN or USER runs neither branch, so no flags are set and the grid
                // is not bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindDocument();
                    // Session FY must be two integers joined by a hyphen; a missing part or
                    // non-numeric text throws, and Page_Load has no catch. Each part is
                    // incremented, so "1-2" is shown as "2-3", and any parts after the second are
                    // ignored.
                    string FY = Session["FY"].ToString();
                    string[] Val = FY.Split('-');
                    string ValFirst = Val[0].ToString();
                    string ValSecond = Val[1].ToString();
                    int SValF = Convert.ToInt32(ValSecond);
                    int nextFirstYear = Convert.ToInt32(ValFirst) + 1;
                    int nextSecondYear = Convert.ToInt32(ValSecond) + 1;
                    string result = nextFirstYear + "-" + nextSecondYear;
                    Label2.Text = result.ToString();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always leaves UVIEW set, falling back to "False", so the
                    // ToString below has a value to read.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindDocument();
                        string FY = Session["FY"].ToString();
                        string[] Val = FY.Split('-');
                        string ValFirst = Val[0].ToString();
                        string ValSecond = Val[1].ToString();
                        int SValF = Convert.ToInt32(ValSecond);
                        int nextFirstYear = Convert.ToInt32(ValFirst) + 1;
                        int nextSecondYear = Convert.ToInt32(ValSecond) + 1;
                        string result = nextFirstYear + "-" + nextSecondYear;
                        Label2.Text = result.ToString();
                    }
                    else
                    {
                        // The label text is raw HTML that forms a popup overlay with a close
                        // button.
                        lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                                         "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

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
    /// Check Permission
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            // Asks USP_login for this user's rights on the CreateFinancialYear menu, passing the
            // session user name and password. Only the first row is read, and each column is kept
            // as a string, so later checks compare against "True".
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "CreateFinancialYear");
            dt = SMSServices.GetTable("USP_login", ht);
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
                // No matching row denies every action.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            SMSServices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any service failure also denies every action and shows the error text in a browser
            // alert through ShowMessage.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(ex.Message);
        }
    }
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // UADD must already be in ViewState from the first load; its string form is compared with
        // "True".
        if (ViewState["UADD"].ToString() == "True")
        {
            string classIDs = string.Empty;
            // Builds a comma-separated list from the first data key of each checked row; for
            // example, keys 3 and 7 give "3,7,".
            foreach (GridViewRow i in grdDocumentList.Rows)
            {
                CheckBox ChkBoxRows = (CheckBox)i.FindControl("chkDocumentChild");
                if (ChkBoxRows.Checked)
                {
                    classIDs += grdDocumentList.DataKeys[i.RowIndex].Values[0].ToString() + ',';
                }

            }
            if (classIDs.Length > 0)
            {

                // Remove cuts from the last comma to the end, turning "3,7," into "3,7" so that
                // Split yields no empty entry.
                classIDs = classIDs.Remove(classIDs.LastIndexOf(','));
                string[] testClassParams;
                testClassParams = classIDs.Split(',');
                int Num = testClassParams.Count();
                int saveBit = 0;
                foreach (var classIds in testClassParams)
                {

                    // Each branch gets its own client and call, sending BranchID, the next year as
                    // FY and the current session year as LFY.
                    WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

                    Hashtable ht = new Hashtable();
                    ht.Add("BranchID", classIds.ToString());
                    string FYy = Session["FY"].ToString();
                    string[] Val = FYy.Split('-');
                    string ValFirst = Val[0].ToString();
                    string ValSecond = Val[1].ToString();
                    int SValF = Convert.ToInt32(ValSecond);
                    int nextFirstYear = Convert.ToInt32(ValFirst) + 1;
                    int nextSecondYear = Convert.ToInt32(ValSecond) + 1;
                    // Same derivation as in Page_Load: a session FY of "1-2" sends FY "2-3", while
                    // LFY stays "1-2".
                    string result = nextFirstYear + "-" + nextSecondYear;
                    ht.Add("FY", result);
                    ht.Add("LFY", Session["FY"]);
                    ht.Add("Identity", "CreateFinancialYear");
                    saveBit = SMSServices.GetExecuteQuery("USP_mstBranchFYSetting", ht);


                    ht = null;
                    SMSServices = null;
                }
                // saveBit is the affected count returned by GetExecuteQuery; zero is reported as
                // the year already existing.
                if (saveBit > 0)
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Saved Sucessfully</h4>" +
                                  "<button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {

                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Already Exists</h4>" +
                                "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }


            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                              "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


        }
    }

    /// <summary>
    /// Edites only stores the row's command argument in ViewState ID and hides the message. Deletes
    /// checks UDELETE before calling Delete.
    /// </summary>
    protected void grdLateFesMonth_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
        }

        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                // The command argument must parse as an int, or Convert throws before Delete's own
                // try block is reached.
                Delete(Convert.ToInt32(ID));


            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                    "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


            }

        }
    }
    /// <summary>
    /// Deletes by ID through the service. A positive affected count shows a success popup, zero
    /// shows a not-deleted popup, and an exception's raw message is shown in red.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();

            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int count = SMSServices.GetExecuteQuery("USP_mstFeeLateChargeMonth", ht);

            if (count > 0)
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>" +
                                    "<button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {

                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4>" +
                                    "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }


            SMSServices = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = ex.Message;
        }
    }

    private void Clear()
    {

        // Hiding is done with an inline display style, so the label is still rendered but not
        // visible.
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Clears the message area and puts the save button back to its Save text.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        lblMessage.Style.Add("display", "none");
        btnSave.Text = "Save";


    }
    /// <summary>
    /// ShowMessage in Sever Side Call MessageBox
    /// </summary>
    /// <param name="msg"></param>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the message stays inside the
        // single-quoted alert argument. Because the key "Confirmation" is fixed, ScriptManager
        // registers only one such script per response.
        string strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strScript, true);
    }
    private void BindDocument()
    {
        try
        {
            // Loads the branch list for the session FY from Usp_MasterBindData. Any failure,
            // including a missing FY, is swallowed and leaves the grid unbound.
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "mstBindBranch");
            ht.Add("FY", Session["FY"].ToString());
            DataTable dt = SMSServices.GetTable("Usp_MasterBindData", ht);
            grdDocumentList.DataSource = dt;
            grdDocumentList.DataBind();
            SMSServices = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
}
