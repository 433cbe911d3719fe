/*
 * Runs a form for creating and editing exam questions, with a paged grid and popup messages.
 * Page_Load sends users without a session UserID to the login page. On the first load it writes
 * five permission flags into ViewState: all "True" for ADMIN, or read from the service through
 * CheckPermission for USER. It then fills the class, section and subject drop-downs. Later
 * handlers read those flags before saving or deleting. Choosing a subject loads exam titles, and
 * choosing an option count builds the option rows and answer radios that btnSave_Click reads.
 * ViewState also carries the page number, record count and edited ID across postbacks.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Collections;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using WebService;

/// <summary>
/// IRequiresSessionState gives the page read-write session access, which Page_Load, CheckPermission
/// and btnSave_Click need for UserID, UserType, UserName and Password.
/// </summary>
public class SchoolOnline_SetQuestion : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// These protected fields are matched by ID to the server controls in the markup, so renaming
    /// one on only one side leaves it null at runtime.
    /// </summary>
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected Label lblErrorMsg;
    protected TextBox txtEventTitle;
    protected TextBox txtEventTime;
    protected Label lblSearch;
    protected TextBox txtTitle;
    protected Label Label1;
    protected TextBox txtDateSelect;
    protected Button btnSearch;
    protected Button btnAddNew;
    protected GridView grdEventShow;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected DropDownList ddlclass;
    protected DropDownList ddlsection;
    protected DropDownList ddlexamsubject;
    protected DropDownList ddlexamtitle;
    protected TextBox txtQsnDesc;
    protected DropDownList ddlQuesType;
    protected Label Lbloption;
    protected DropDownList ddlOptions;
    protected GridView GrdOptions;
    protected Label lblchooseans;
    /// <summary>
    /// There are exactly four answer radios, so at most four options can be marked correct;
    /// btnSave_Click maps them to the strings "1" to "4".
    /// </summary>
    protected RadioButton rbtnOpt1;
    protected RadioButton rbtnOpt2;
    protected RadioButton rbtnOpt3;
    protected RadioButton rbtnOpt4;
    /// <summary>
    /// This table row holds the answer radios; ddlQuesType_SelectedIndexChanged and
    /// ddlOptions_SelectedIndexChanged both toggle it.
    /// </summary>
    protected HtmlTableRow trOptAns;
    protected TextBox txtMarks;
    protected Label lblMsg;
    protected Button btnSave;
    protected Button btnReset;
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;
    /// <summary>
    /// After each save attempt, its text is handed to the client function OnClickLbrad.
    /// </summary>
    protected TextBox txtTabHidden;

    /// <summary>
    /// The cast throws InvalidCastException if the configured profile is not a DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Session presence is the only login check here. Binding and permission setup happen only on
    /// the first GET, because on postback ViewState restores the flags and drop-down selections,
    /// and rebinding would reset them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Page 1 is the fallback that grdShowEventDetails uses when txtPageNo is blank or
                // "0".
                ViewState["PageNumber"] = 1;
                // ToUpper makes the role match case-insensitive, so "admin" and "Admin" both take
                // this branch; Session["UserType"] must be non-null or ToString throws.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // The flags are stored as the exact strings "True" and "False", because every
                    // later check compares against "True" with ordinal, case-sensitive equality.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindClass();
                    BindSection();
                    BindSubjectTitle();
                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before UVIEW is read, since for USER accounts it is
                    // the only code that writes the flags.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindClass();
                        BindSection();
                        BindSubjectTitle();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                        // Only the message is set here; the drop-downs are not bound and
                        // AllContent is not made visible by this branch.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // With endResponse true, Response.Redirect ends the request, so none of the page setup
            // below runs for anonymous requests.
            Response.Redirect("~/Login.aspx", true);
        }

    }

    /// <summary>
    /// Sends the session credentials with a fixed MenuName to USP_login and copies the first row's
    /// five columns into ViewState. Both an empty result and any exception set every flag to
    /// "False", so a failed lookup denies access instead of leaving the flags unset.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
          
            SmsServicesClient objSms = new SmsServicesClient();
            Hashtable HtSave = new Hashtable();
            DataTable Dt = new DataTable();
            HtSave.Add("Identity", "CheckPermission");
            HtSave.Add("UserName", Session["UserName"]);
            HtSave.Add("Password", Session["Password"]);
            HtSave.Add("MenuName", "FeedBack");
            // Only row 0 is read; any further rows are ignored.
            Dt = objSms.GetTable("USP_login", HtSave);
            if (Dt.Rows.Count > 0)
            {
                ViewState["UADD"] = Dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = Dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = Dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = Dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = Dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objSms = null;
            HtSave = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// The mode comes from btnSave.Text: "Save" inserts and needs UADD, while "Update" updates and
    /// needs UEDIT. Both branches send the same field keys to USP_OnlineCreateTestQuestion, and
    /// Update adds ID. Any other combination, such as "Save" without UADD, falls to the
    /// permission-denied message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The label is forced visible because Reset, imgClose and the row commands may have hidden
        // it with display:none.
        lblMsg.Style.Add("display", "block");
        string text = "";
        string correct = "";
        try
        {
            {
                if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
                {
                     

                    SmsServicesClient objSms = new SmsServicesClient();
                    Hashtable HtSave = new Hashtable();

                    // The selected values are sent as strings; "0" is the value of the "Select"
                    // placeholder row the Bind methods insert.
                    HtSave.Add("SubjectID", ddlexamsubject.SelectedValue);
                    HtSave.Add("ClassID", ddlclass.SelectedValue);
                    HtSave.Add("SectionID", ddlsection.SelectedValue);
                    HtSave.Add("ExamTitleID", ddlexamtitle.SelectedValue);
                    HtSave.Add("QuestionDesc", txtQsnDesc.Text.Trim());
                    HtSave.Add("QuesType", ddlQuesType.SelectedValue);
                    // Marks is passed as raw text, with no parsing or range check in this method.
                    HtSave.Add("Marks", txtMarks.Text);
                    // Option and CorrectAns keys are added only when the second item of
                    // ddlQuesType is selected. For any other index the Hashtable carries no option
                    // keys at all, so this depends on the item order in the markup.
                    if (ddlQuesType.SelectedIndex == 1)
                    {

                        // Rows map by position to Option1 to Option4. Three rows produce Option1
                        // to Option3 with no Option4 key, and rows past the fourth are ignored.
                        // The row count comes from the grid that ddlOptions_SelectedIndexChanged
                        // binds, and each row's text box is found by the ID txtText.
                        for (int i = 0; i < GrdOptions.Rows.Count; i++)
                        {
                            text = ((TextBox)GrdOptions.Rows[i].FindControl("txtText")).Text.Trim();
                           
                            if (i == 0)
                            {
                                HtSave.Add("Option1", text);
                            }
                            if (i == 1)
                            {
                                HtSave.Add("Option2", text);
                            }
                            if (i == 2)
                            {
                                HtSave.Add("Option3", text);
                            }
                            if (i == 3)
                            {
                                HtSave.Add("Option4", text);
                            }
                        }
                        // The first checked radio in order 1 to 4 wins. If none is checked,
                        // correct stays "" and CorrectAns is sent as an empty string.
                        if (rbtnOpt1.Checked)
                        {
                            correct = "1";
                        }
                        else if (rbtnOpt2.Checked)
                        {
                            correct = "2";
                        }
                        else if (rbtnOpt3.Checked)
                        {
                            correct = "3";
                        }
                        else if (rbtnOpt4.Checked)
                        {
                            correct = "4";
                        }
                        HtSave.Add("CorrectAns", correct);
                    }
                    // Hashtable.Add throws ArgumentException on a duplicate key, so each key must
                    // be added exactly once per request.
                    HtSave.Add("UserID", Session["UserID"].ToString());
                    HtSave.Add("Identity", "InsertQuestion");

                    // A return above 0 counts as success; 0 or less is reported as an existing
                    // record, so the meaning rests on the row count the procedure returns.
                    int result = objSms.GetExecuteQuery("USP_OnlineCreateTestQuestion", HtSave);
                    if (result > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                    objSms = null;
                    HtSave = null;
                }
                else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
                {
                    // Repeats the visibility step so the update result is shown as well.
                    lblMsg.Style.Add("display", "block");
                    SmsServicesClient objSms = new SmsServicesClient();
                    Hashtable HtSave = new Hashtable();
                    // ViewState["ID"] is set by the Edites row command. If it was never set,
                    // Convert.ToInt32 of null gives 0.
                    int ID = Convert.ToInt32(ViewState["ID"]);
                    HtSave.Add("ID", ID);
                    HtSave.Add("SubjectID", ddlexamsubject.SelectedValue);
                    HtSave.Add("ClassID", ddlclass.SelectedValue);
                    HtSave.Add("SectionID", ddlsection.SelectedValue);
                    HtSave.Add("ExamTitleID", ddlexamtitle.SelectedValue);
                    HtSave.Add("QuestionDesc", txtQsnDesc.Text.Trim());
                    HtSave.Add("QuesType", ddlQuesType.SelectedValue);
                    HtSave.Add("Marks", txtMarks.Text);
                    if (ddlQuesType.SelectedIndex == 1)
                    {
                        for (int i = 0; i < GrdOptions.Rows.Count; i++)
                        {
                            text = ((TextBox)GrdOptions.Rows[i].FindControl("txtText")).Text.Trim();
                           
                            if (i == 0)
                            {
                                HtSave.Add("Option1", text);
                            }
                            if (i == 1)
                            {
                                HtSave.Add("Option2", text);
                            }
                            if (i == 2)
                            {
                                HtSave.Add("Option3", text);
                            }
                            if (i == 3)
                            {
                                HtSave.Add("Option4", text);
                            }
                        }
                        if (rbtnOpt1.Checked)
                        {
                            correct = "1";
                        }
                        else if (rbtnOpt2.Checked)
                        {
                            correct = "2";
                        }
                        else if (rbtnOpt3.Checked)
                        {
                            correct = "3";
                        }
                        else if (rbtnOpt4.Checked)
                        {
                            correct = "4";
                        }
                        HtSave.Add("CorrectAns", correct);
                    }
                    HtSave.Add("UserID", Session["UserID"].ToString());
                    // The same procedure as insert is used, and the Identity value selects the
                    // update path.
                    HtSave.Add("Identity", "UpdateQuestion");
                    int result = objSms.GetExecuteQuery("USP_OnlineCreateTestQuestion", HtSave);
                    if (result > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    objSms = null;
                    HtSave = null;
                }
                else
                {
                    // This is also reached when the button says "Save" but UADD is not "True", or
                    // says "Update" without UEDIT.
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            // The raw exception message replaces the popup HTML, so errors show as plain text in
            // lblMsg.
            lblMsg.Text = ex.Message;
        }
        // Runs after every save attempt, whether it succeeded, failed or threw.
        // JavaScriptStringEncode escapes quotes and backslashes, so a value such as it's stays
        // inside the single-quoted script literal.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Opens the popup by showing the light and fade elements. It switches the button to "Save" so
    /// the next btnSave_Click inserts rather than updates, and all of this only happens when UADD
    /// is "True".
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
            Reset();
            lblMsg.Text = string.Empty;
        }
        else
        {

            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
   
    #region GRIDVIEW EVENT
    /// <summary>
    /// Calls USP_mstEvent with Identity GridBind and a page number, binds the grid, and stores the
    /// total in ViewState CountRecord, which btnGo_Click uses as its page bound. The page number is
    /// taken from txtPageNo when it holds a non-zero value, otherwise from ViewState. Non-numeric
    /// box text makes Convert.ToInt32 throw FormatException, which the catch shows in lblErrorMsg.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
           
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new System.Data.DataTable();

            ht.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // An empty result is still bound so the grid clears, and the count drops to 0.
            dt = objsms.GetTable("USP_mstEvent", ht);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                // The total record count is read from the count column of the first row only.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            objsms = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// The command names "Edites" and "Deletes" must match the CommandName values in the grid
    /// markup exactly. Edit stores the row ID for a later Update and opens the popup, and UEDIT is
    /// checked only when saving. Delete checks UDELETE before calling Delete.
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            // CommandArgument must be an integer string; Convert.ToInt32 throws FormatException
            // otherwise, and this handler has no catch.
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            grdShowEventDetails();
        }
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else 
            {

                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
    }
    private void GetData(int ID)
    {
    }
    /// <summary>
    /// Sends Identity Delete with the ID to USP_mstEvent. On a positive result the grid is rebound
    /// so the deleted row disappears. On 0 or less a failure popup is shown, and any exception
    /// message goes to lblErrorMsg.
    /// </summary>
    private void Delete(int ID)
    {
        
        try
        {
           
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);
            int result = objsms.GetExecuteQuery("USP_mstEvent", ht);
            if (result > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                grdShowEventDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objsms = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    #endregion


    #region ========BUTTON EVENT==========
    /// <summary>
    /// Returns the form to insert mode, so a popup opened through Edit saves as a new record after
    /// reset.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    #region =========GROUP METHOD=========
    /// <summary>
    /// Clears only txtEventTime, txtEventTitle and txtTitle and hides both message labels. The
    /// question drop-downs, txtQsnDesc, txtMarks and the option grid keep their values.
    /// </summary>
    private void Reset()
    {
        txtEventTime.Text = string.Empty;
        txtEventTitle.Text = string.Empty;
        txtTitle.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion
    #region PaggingEvent SHOWN

    /// <summary>
    /// Pages hold 10 records, so the page count is the ceiling of CountRecord divided by 10. For
    /// example, 25 records gives 2.5, rounded up to 3 pages: entering 3 binds page 3, while 4 is
    /// ignored without a message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double count = (Convert.ToDouble(ViewState["CountRecord"]) / 10);
                double TotalPage = Math.Ceiling(count);
                if (TotalPage >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowEventDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Non-numeric page text throws FormatException at Convert.ToInt32 and ends up here.
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and clears and hides both message labels, so stale results do not reappear
    /// when the popup is next opened.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Clearing txtPageNo makes later binds use the ViewState page instead of the typed one. The
    /// decrement only happens above page 1, so the stored page never goes below 1.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                btnSearch_Click1(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // The test divides the record count by the current page number. For example, with 35
            // records on page 1, 35 / 1 = 35, which is above 10, so the page becomes 2. On page 4,
            // 35 / 4 = 8.75, rounded up to 9, so the page does not advance.
            double count = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double TotalPage = Math.Ceiling(count);
            if (TotalPage > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
                btnSearch_Click1(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }



    }
    private void ShowMessage(string msg)
    {
        string fnName = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", fnName, true);
    }
    #endregion

    protected void btnSearch_Click1(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// ListControl.Text returns the selected value, so the match is against the item values
    /// "Objective" and "Subjective"; any other value leaves the option controls as they were.
    /// </summary>
    protected void ddlQuesType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlQuesType.Text == "Objective")
        {
            ddlOptions.Visible = true;
            Lbloption.Visible = true;
            GrdOptions.Visible = true;
            trOptAns.Visible = true;
        }
        if (ddlQuesType.Text == "Subjective")
        {
            ddlOptions.Visible = false;
            Lbloption.Visible = false;
            GrdOptions.Visible = false;
            trOptAns.Visible = false;
        }
    }
    /// <summary>
    /// Loads sections through Usp_MasterBindData with TableName Section and prepends a "Select" row
    /// with ID "0" at index 0, so the placeholder is the default selection. The result must have
    /// FullName and ID columns, or setting them on the new row throws and the message goes to
    /// lblErrorMsg.
    /// </summary>
    private void BindSection()
    {
        try
        {
            
            SmsServicesClient objSessionMasterBal = new SmsServicesClient();
            Hashtable HtSessionMasterBal = new Hashtable();
            DataTable DtSessionMasterBal = new DataTable();
            HtSessionMasterBal.Add("Identity", "mstBindDD");
            HtSessionMasterBal.Add("TableName", "Section");
            DtSessionMasterBal = objSessionMasterBal.GetTable("Usp_MasterBindData", HtSessionMasterBal);
            DataRow dr = DtSessionMasterBal.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            DtSessionMasterBal.Rows.InsertAt(dr, 0);
            
            ddlsection.DataSource = DtSessionMasterBal;

            ddlsection.DataTextField = "FullName";

            ddlsection.DataValueField = "ID";

            ddlsection.DataBind();
            objSessionMasterBal = null;
            HtSessionMasterBal = null;
            DtSessionMasterBal = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same pattern as BindSection, but it uses Identity BindClass and needs a Class column for the
    /// text.
    /// </summary>
    private void BindClass()
    {
        try
        {
            SmsServicesClient objSessionMasterBal = new SmsServicesClient();
            Hashtable HtSessionMasterBal = new Hashtable();
            DataTable DtSessionMasterBal = new DataTable();
            HtSessionMasterBal.Add("Identity", "BindClass");
            DtSessionMasterBal = objSessionMasterBal.GetTable("Usp_MasterBindData", HtSessionMasterBal);
            DataRow dr = DtSessionMasterBal.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            DtSessionMasterBal.Rows.InsertAt(dr, 0);
            ddlclass.DataTextField = "Class";
            ddlclass.DataValueField = "ID";
            ddlclass.DataSource = DtSessionMasterBal;
            ddlclass.DataBind();
            objSessionMasterBal = null;
            HtSessionMasterBal = null;
            DtSessionMasterBal = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same pattern again, filling the subject list from a SubjectName column; its value drives
    /// BindExamTitle.
    /// </summary>
    private void BindSubjectTitle()
    {
        try
        {
            SmsServicesClient objSessionMasterBal = new SmsServicesClient();
            Hashtable HtSessionMasterBal = new Hashtable();
            DataTable DtSessionMasterBal = new DataTable();
            HtSessionMasterBal.Add("Identity", "BindSubjectTitle");
            DtSessionMasterBal = objSessionMasterBal.GetTable("Usp_MasterBindData", HtSessionMasterBal);
            DataRow dr = DtSessionMasterBal.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = "0";
            DtSessionMasterBal.Rows.InsertAt(dr, 0);
            ddlexamsubject.DataTextField = "SubjectName";
            ddlexamsubject.DataValueField = "ID";
            ddlexamsubject.DataSource = DtSessionMasterBal;
            ddlexamsubject.DataBind();
            objSessionMasterBal = null;
            HtSessionMasterBal = null;
            DtSessionMasterBal = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Filters exam titles by the current subject, class and section selections. While a list is
    /// still on its placeholder, Convert.ToInt32("0") sends 0 for that ID. Only the subject change
    /// handler calls this, so changing class or section afterwards does not reload the titles.
    /// </summary>
    private void BindExamTitle()
    {
        try
        {
            SmsServicesClient objSessionMasterBal = new SmsServicesClient();
            Hashtable HtSessionMasterBal = new Hashtable();
            DataTable DtSessionMasterBal = new DataTable();
            HtSessionMasterBal.Add("Identity", "BindExamTitle");
            HtSessionMasterBal.Add("SubjectID", Convert.ToInt32(ddlexamsubject.SelectedValue));
            HtSessionMasterBal.Add("ClassID", Convert.ToInt32(ddlclass.SelectedValue));
            HtSessionMasterBal.Add("SectionID", Convert.ToInt32(ddlsection.SelectedValue));
            DtSessionMasterBal = objSessionMasterBal.GetTable("USP_OnlineCreateTestQuestion", HtSessionMasterBal);
            DataRow dr = DtSessionMasterBal.NewRow();
            dr["ExamTitle"] = "Select";
            dr["ID"] = "0";
            DtSessionMasterBal.Rows.InsertAt(dr, 0);
            ddlexamtitle.DataTextField = "ExamTitle";
            ddlexamtitle.DataValueField = "ID";
            ddlexamtitle.DataSource = DtSessionMasterBal;
            ddlexamtitle.DataBind();
            objSessionMasterBal = null;
            HtSessionMasterBal = null;
            DtSessionMasterBal = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void ddlexamsubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindExamTitle();
    }
    /// <summary>
    /// Builds a one-column table with one row per option, labelled "1" to N, and binds GrdOptions
    /// so its row count matches the chosen count that btnSave_Click reads. Index 0 gives N = 0,
    /// which leaves an empty grid and hides the answer row.
    /// </summary>
    protected void ddlOptions_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataTable dtRadioTable = new DataTable();
        DataRow dr = null;
        dtRadioTable.Columns.Add("HeaderTt");
        int NumberOfOptions = 0;
        if (ddlOptions.SelectedIndex > 0)
        {
             // The selected value must be an integer string; otherwise Convert.ToInt32 throws
             // here, because this handler has no catch.
             NumberOfOptions = Convert.ToInt32(ddlOptions.SelectedValue);
        }
          
            for (int i = 0; i < NumberOfOptions; i++)
            {
                dr = dtRadioTable.NewRow();
                dr[0] = (i + 1).ToString();
                dtRadioTable.Rows.Add(dr);
            }
            GrdOptions.DataSource = dtRadioTable;
            GrdOptions.DataBind();

        // Radio visibility follows SelectedIndex, not the numeric value. Index 1 shows two radios,
        // 2 shows three, and 3 shows all four. Any higher index hides all four while trOptAns
        // stays visible.
        if (ddlOptions.SelectedIndex>0)
        {
            trOptAns.Visible = true;
            if (ddlOptions.SelectedIndex==1)
            {
                rbtnOpt1.Visible = true;
                rbtnOpt2.Visible = true;
                rbtnOpt3.Visible = false;
                rbtnOpt4.Visible = false;

            }
            else if (ddlOptions.SelectedIndex == 2)
            {
                rbtnOpt1.Visible = true;
                rbtnOpt2.Visible = true;
                rbtnOpt3.Visible = true;
                rbtnOpt4.Visible = false;
            }
            else if (ddlOptions.SelectedIndex == 3)
            {
                rbtnOpt1.Visible = true;
                rbtnOpt2.Visible = true;
                rbtnOpt3.Visible = true;
                rbtnOpt4.Visible = true;
            }
            else
            {
                rbtnOpt1.Visible = false;
                rbtnOpt2.Visible = false;
                rbtnOpt3.Visible = false;
                rbtnOpt4.Visible = false;
            }
        }
        else
        {
            trOptAns.Visible = false;
        }
    }
}
