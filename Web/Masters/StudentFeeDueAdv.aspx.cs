/*
 * Lists, adds and deletes per-student fee due and advance amounts, mostly through
 * SmsServicesClient calls that pass a Hashtable of named parameters to stored procedures.
 * Page_Load first requires a logged-in session, then stores the five rights flags in ViewState as
 * the text "True" or "False". Those flags gate viewing, adding and deleting. The main grid is
 * paged through the ViewState keys PageNumber and CountRecord, which every pager and filter
 * handler resets or advances before calling BindgrdFee. The entry form and the student search form
 * are overlays shown and hidden by setting their CSS display style; a chosen student fills the
 * form's labels and fee-header list before Save posts the amounts.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;

public partial class Masters_StudentFeeDueAdv : System.Web.UI.Page
{
    /// <summary>
    /// Filled only by GetInstututionType and read right after it in Page_Load; a new page object is
    /// built for each request, so the value is not kept across postbacks.
    /// </summary>
    private string Branchtype = string.Empty;
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.TextBox txtSearchStuName;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.RadioButton rbDueAdvance;
    protected global::System.Web.UI.WebControls.Label lblDueAdvance;
    protected global::System.Web.UI.WebControls.RadioButton rbReceived;
    protected global::System.Web.UI.WebControls.Label lblReceived;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView grdshowConcessionFee;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.ImageButton imgPrev;
    protected global::System.Web.UI.WebControls.ImageButton imgNext;
    protected global::System.Web.UI.WebControls.Label lblTotal;
    protected global::System.Web.UI.WebControls.Label lbltotalgrdDue;
    protected global::System.Web.UI.WebControls.Label lbltotalgrdAdv;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.ImageButton imgClose;
    protected global::System.Web.UI.WebControls.Label lblAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.ImageButton btnAddmissionSearch;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblSection;
    protected global::System.Web.UI.WebControls.Label lblStream;
    protected global::System.Web.UI.WebControls.Label lblAdmissionID;
    protected global::System.Web.UI.WebControls.Label lblFeeDescription;
    protected global::System.Web.UI.WebControls.DropDownList ddlFeeDescription;
    protected global::System.Web.UI.WebControls.Label lblDue;
    protected global::System.Web.UI.WebControls.TextBox txtDue;
    protected global::System.Web.UI.WebControls.Label lblAdv;
    protected global::System.Web.UI.WebControls.TextBox txtAdv;
    protected global::System.Web.UI.WebControls.Label lblFromMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlFromMonth;
    protected global::System.Web.UI.WebControls.Label lblToMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlToMonth;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.ImageButton ImgCloseDiv;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmnNo;
    protected global::System.Web.UI.WebControls.TextBox txtSarchFatherName;
    protected global::System.Web.UI.WebControls.ImageButton imgbtnSearchAdmnoNo;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Without Session["UserID"] the request is redirected to the login page and the response ends.
    /// Setup runs only on the first GET, because ViewState carries the rights and page number
    /// across postbacks. A UserType other than ADMIN or USER gets nothing bound and no message.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at the first page; BindgrdFee falls back to this value whenever
                // txtPageNo is blank or "0".
                this.ViewState["PageNumber"] = 1;

                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    // An admin starts with every right, but when the branch type is "College"
                    // CheckPermission overwrites all five flags with the stored rights for the
                    // "Due/Advance" menu.
                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        CheckPermission();

                    }
                    // The flags are compared as text, so only the exact string "True" grants the
                    // right.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindgrdFee();
                        bindDdlMonthName();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Permission Denied...You can't see the Page!  " + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindgrdFee();
                        bindDdlMonthName();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Permission Denied...You can't see the Page!" + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Reads the branch type from the first row returned by the "GetBranchType" call; with no rows
    /// Branchtype stays empty and Page_Load skips the permission lookup for admins.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetBranchType");
        dt = wc.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /// <summary>
    /// Copies the five permission flags from the first returned row into ViewState as the text
    /// "True" or "False". With no row, every right is denied. If the service call throws, every
    /// right is denied too and the message is shown in lblMsgSearch.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Due/Advance");
            dt = wc.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();

            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";

            }
            wc = null;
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
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the branch filter with ShortCode as the shown text and ID as the value, for the
    /// current user and financial year. Any failure is swallowed and leaves the list empty, which
    /// sends an empty BranchID to BindgrdFee.
    /// </summary>
    private void BindBranch()
    {

        try
        {
            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = wc.GetTable("Usp_MasterBindData", ht);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();

            wc = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Fetches one page of the grid plus totals. Table 0 holds the rows, and the "count" column of
    /// its first row is the total match count that the pager uses. Table 1 holds the due and
    /// advance sums for the footer labels. Any exception, including a missing second table, only
    /// shows its message in lblMsgSearch.
    /// </summary>
    private void BindgrdFee()
    {
        try
        {
            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Idintity", "GridBindClg");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("Userid", Session["Userid"]);
            // The two radio buttons pick the data set: checking Received sends "1", otherwise "0"
            // is sent for the due/advance view.
            if (rbReceived.Checked == true)
            {
                ht.Add("Received", "1");
            }
            else
            {
                ht.Add("Received", "0");
            }
            // A typed page number takes priority over ViewState; this is why the pager buttons
            // clear txtPageNo before rebinding. Non-numeric text throws in Convert.ToInt32 and
            // lands in the catch.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            // The name filter is sent only when the box has text; otherwise the parameter is left
            // out of the call.
            if (txtSearchStuName.Text != null && txtSearchStuName.Text != string.Empty && txtSearchStuName.Text != "")
            {
                ht.Add("search", txtSearchStuName.Text.Trim());
            }
            ds = wc.GetDataset("USP_tblFeeDueAdv", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdshowConcessionFee.DataSource = ds.Tables[0];
                grdshowConcessionFee.DataBind();
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
                // Saved for btnGo_Click, which works out the last page from this total at ten rows
                // per page.
                this.ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"];
            }
            else
            {

                // The empty table is still bound so the rows from an earlier search are cleared
                // from the grid.
                grdshowConcessionFee.DataSource = ds.Tables[0];
                grdshowConcessionFee.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "No Record Found" + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            // When table 1 has no rows the footer totals keep their previous text.
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalgrdDue.Text = ds.Tables[1].Rows[0]["dueamount"].ToString();
                lbltotalgrdAdv.Text = ds.Tables[1].Rows[0]["AdvAmount"].ToString();

            }
            wc = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the entry overlay (light over fade) with a cleared form, but only when the add right
    /// is "True"; otherwise it shows a denial message in its place.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
        }
        else
        {
            lblMsgSearch.Style.Add("display", "block");
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Loads the fee headers for a branch with a "Select" placeholder at index 0 and value "0".
    /// With one real header the list has two rows and that header is selected; for example, a
    /// single "Tuition" row becomes ["Select", "Tuition"] and index 1 is chosen. With no rows the
    /// list keeps whatever it held before.
    /// </summary>
    private void bindDdlFeeDescription(int BranchID)
    {

        WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Idintity", "BindDdlHeaderClg");
        ht.Add("BranchID", BranchID);
        dt = wc.GetTable("USP_tblFeeDueAdv", ht);
        if (dt.Rows.Count > 0)
        {
            DataRow dr = dt.NewRow();
            dr["FeeHeaderName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlFeeDescription.DataTextField = "FeeHeaderName";
            ddlFeeDescription.DataValueField = "ID";
            ddlFeeDescription.DataSource = dt;
            ddlFeeDescription.DataBind();
            if (dt.Rows.Count == 2)
            {
                ddlFeeDescription.SelectedIndex = 1;
            }
        }
        wc = null;
        ht = null;
        dt = null;

    }
    /// <summary>
    /// One month table is bound to both the From and To lists, so both share the same entries and
    /// the same "Select" placeholder with value "0".
    /// </summary>
    private void bindDdlMonthName()
    {

        WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Idintity", "BindMonth");
        dt = wc.GetTable("USP_tblFeeDueAdv", ht);
        if (dt.Rows.Count > 0)
        {
            DataRow dr = dt.NewRow();
            dr["MonthName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlFromMonth.DataTextField = "MonthName";
            ddlFromMonth.DataValueField = "ID";
            ddlFromMonth.DataSource = dt;
            ddlFromMonth.DataBind();

            ddlToMonth.DataTextField = "MonthName";
            ddlToMonth.DataValueField = "ID";
            ddlToMonth.DataSource = dt;
            ddlToMonth.DataBind();

        }
        wc = null;
        ht = null;
        dt = null;

    }
    /// <summary>
    /// Fills the student labels from the first match for the typed admission number and loads the
    /// fee headers for that student's branch. A blank box does nothing; no match shows "Record Not
    /// Exists".
    /// </summary>
    protected void btnAddmissionSearch_Click(object sender, EventArgs e)
    {
        try
        {

            if (txtAdmissionNo.Text != null && txtAdmissionNo.Text != string.Empty && txtAdmissionNo.Text != "")
            {
                WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                ht.Add("FY", Session["FY"]);
                ht.Add("AdmissionNo ", txtAdmissionNo.Text.Trim());
                ht.Add("Identity", "SearchAddmission1");
                ht.Add("EmpId", Session["Userid"]);
                dt = wc.GetTable("USP_SearchAdmission", ht);
                if (dt.Rows.Count > 0)
                {
                    lblName.Text = dt.Rows[0]["StudentName"].ToString();
                    lblClass.Text = dt.Rows[0]["Class"].ToString();
                    lblSection.Text = dt.Rows[0]["Section"].ToString();
                    lblStream.Text = dt.Rows[0]["Stream"].ToString();
                    // The admission record ID is kept in a label so btnSave_Click can send it back
                    // as AdmissionID.
                    lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();
                    lblShowMsg.Style.Add("display", "none");
                    bindDdlFeeDescription(Convert.ToInt32(dt.Rows[0]["BranchID"].ToString()));
                }
                else
                {
                    lblShowMsg.Style.Add("display", "block");
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Not Exists" + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                wc = null;
                ht = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Saves only when the button reads "Save" and the add right is "True"; any other case shows
    /// the denial message. The amount boxes are parsed with Convert.ToInt32, so text that is not a
    /// whole number throws and its message is shown.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                // With no student chosen (empty lblAdmissionID) nothing is saved and no message
                // text is set.
                if (lblAdmissionID.Text != "" && btnSave.Text == "Save")
                {
                    // Exactly one of the two amounts must be positive. For example, Due 0 and Adv
                    // 0 is rejected, Due 500 and Adv 200 is rejected, and Due 500 with Adv 0 is
                    // saved.
                    if (Convert.ToInt32(txtAdv.Text) == 0 && Convert.ToInt32(txtDue.Text) == 0 || Convert.ToInt32(txtAdv.Text) > 0 && Convert.ToInt32(txtDue.Text) > 0)
                    {
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Due or Adv Can't be " + ">0" + " and Both Amount > 0" + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        ht.Add("FY", Session["FY"]);
                        ht.Add("FeeHeaderID", Convert.ToInt32(ddlFeeDescription.SelectedValue));
                        ht.Add("DueAmount", Convert.ToInt32(txtDue.Text.Trim()));
                        ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text.Trim()));
                        ht.Add("AdvAmount", Convert.ToInt32(txtAdv.Text.Trim()));
                        ht.Add("UserID", Session["UserID"]);
                        // Sent as the text of both month choices joined by a hyphen, so "Select"
                        // can appear here when a month was not picked; the To month's ID is sent
                        // separately.
                        ht.Add("FeeMonths", ddlFromMonth.SelectedItem.Text.Trim() + "-" + ddlToMonth.SelectedItem.Text.Trim());
                        ht.Add("FeeMonthss", ddlToMonth.SelectedValue);
                        ht.Add("Idintity", "Insert");
                        int i = wc.GetExecuteQuery("USP_tblFeeDueAdv", ht);

                        // A result of zero or less is reported as a duplicate fee header. Only a
                        // positive result refreshes the grid.
                        if (i > 0)
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Saved Successfully" + "</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            BindgrdFee();
                        }
                        else
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "FeeDescription already in use. Try other one!" + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        wc = null;
                        ht = null;
                    }
                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles only the "Deletes" command; its argument is parsed as the record ID and deleted only
    /// when the delete right is "True".
    /// </summary>
    protected void grdshowConcessionFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Deletes")
        {
            lblMsgSearch.Style.Add("display", "none");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                String Id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(Id));

            }
            else
            {
                lblMsgSearch.Style.Add("display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Deletes the record for the current financial year and user. A positive result shows a
    /// success message and reloads the current page of the grid; any other result leaves the grid
    /// and message as they were.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {

            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            ht.Add("Idintity", "Delete");
            ht.Add("UserId", Session["UserID"]);
            ht.Add("ID", ID);
            int i = wc.GetExecuteQuery("USP_tblFeeDueAdv", ht);
            if (i > 0)
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>" + "Data Deleted Successfully" + "</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdFee();
            }
            wc = null;
            ht = null;

        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblMsgSearch.Style.Add("display", "none"); lblShowMsg.Style.Add("display", "none");
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Clears the entry form. SelectedIndex -1 drops each list's selection, and the amounts go back
    /// to "0" so btnSave_Click can still parse them.
    /// </summary>
    private void Reset()
    {
        txtAdmissionNo.Text = string.Empty;
        txtSearchStuName.Text = string.Empty;
        ddlFeeDescription.SelectedIndex = -1;
        ddlFromMonth.SelectedIndex = -1;
        ddlToMonth.SelectedIndex = -1;
        lblAdmissionID.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblName.Text = string.Empty;
        lblSection.Text = string.Empty;
        lblClass.Text = string.Empty;
        lblStream.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
        txtAdv.Text = "0";
        txtDue.Text = "0";
    }
    /// <summary>
    /// Jumps to a typed page only when it is not beyond the last page, at ten rows per page. For
    /// example, CountRecord 25 gives 2.5, rounded up to 3, so page 3 loads and page 4 rebinds
    /// nothing.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {

                double pageCount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double no = Math.Ceiling(pageCount);
                if (no >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMsgSearch.Style.Add("display", "none");
                    // Storing the page in ViewState keeps it for later rebinds, such as after a
                    // save or delete, once txtPageNo is cleared.
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgrdFee();
                }
            }
            else
            {
                lblMsgSearch.Style.Add("display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Can't go by Zero(0) or blank text." + "</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }

    }
    /// <summary>
    /// Hides the entry overlay and its backdrop together with both message labels.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Opens the student search overlay with an empty result grid and cleared search boxes.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
    }
    /// <summary>
    /// Clears the typed page so BindgrdFee uses the ViewState page, then steps back one page; on
    /// page 1 nothing is rebound.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindgrdFee();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the typed page for the same reason as imgPrev_Click before it may move forward one
    /// page.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double pageCount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double no = Math.Ceiling(pageCount);
            if (no > Convert.ToDouble(10))
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"])) + 1;
                BindgrdFee();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new branch filter restarts paging at page 1 so the page number stays within the new
    /// result.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdFee();
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Runs the name search from page 1 and also closes the student search overlay and backdrop.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdFee();
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Closes the student search overlay and brings the entry overlay back; the backdrop stays
    /// shown because the entry form is still open.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");


    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
    }
    /// <summary>
    /// Searches students through a direct MySQL stored-procedure call instead of the web service,
    /// using the connection string "myConnectionString". The admission-number and mobile filters
    /// are added only when their boxes have text. The command goes through the business layer's
    /// AddOmittedParameters before the adapter fills the table. Errors are shown in
    /// lblContentMessage.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        DataTable dt = new DataTable();
        using (MySqlConnector.MySqlConnection sqlCon = new MySqlConnector.MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {
                String query = "USP_masterBindData";
                using (MySqlConnector.MySqlCommand sqlCmd = new MySqlConnector.MySqlCommand(query, sqlCon))
                {
                    sqlCmd.CommandType = CommandType.StoredProcedure;

                    sqlCmd.Parameters.AddWithValue("@Identity", "SearchAllStudent");
                    sqlCmd.Parameters.AddWithValue("@FY", Session["FY"]);
                    sqlCmd.Parameters.AddWithValue("@Userid", Session["Userid"]);
                    if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
                    {
                        sqlCmd.Parameters.AddWithValue("Search", txtSearchAdmnNo.Text);
                    }
                    if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
                    {
                        sqlCmd.Parameters.AddWithValue("SearchMob", txtSarchFatherName.Text);
                    }
                    sqlCon.Open();
                    BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(sqlCmd);
                    using (MySqlConnector.MySqlDataAdapter adapt = new MySqlConnector.MySqlDataAdapter(sqlCmd))
                    {
                        adapt.Fill(dt);
                    }
                    if (sqlCon != null)
                        sqlCon.Close();
                    sqlCon.Dispose();
                }
                if (dt.Rows.Count > 0)
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();
                    // The fee headers are loaded for the branch of the first result row, before
                    // the user picks a student.
                    bindDdlFeeDescription(Convert.ToInt32(dt.Rows[0]["BranchID"].ToString()));
                }
                else
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();
                }
            }
            catch (Exception ex)
            {
                lblContentMessage.Text = ex.Message;
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close(); sqlCon.Dispose();
            }
        }

    }

    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();

    }
    /// <summary>
    /// Closes the search overlay and copies the admission number of the checked row into
    /// txtAdmissionNo. If several rows are checked the last one wins. If none are checked, the box
    /// keeps its earlier text, and that text is looked up anyway.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        foreach (GridViewRow r in grdShowAllStudent.Rows)
        {
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[r.RowIndex].Cells[0].FindControl("chk");
            Label lbl2 = (Label)grdShowAllStudent.Rows[r.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            if (chk.Checked == true)
            {
                txtAdmissionNo.Text = lbl2.Text;
            }
        }
        BindStudentInfo(txtAdmissionNo.Text);
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
    }

    /// <summary>
    /// Fills the entry form's labels for an admission number and loads the fee headers for that
    /// student's branch; lblStream takes the "FullName" column. No match changes nothing, and any
    /// exception is swallowed without a message.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        try
        {
            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("FY", Session["FY"]);
            ht.Add("AdmissionNo ", ADMNO);
            ht.Add("Identity", "SearchStudent");
            ds = wc.GetDataset("USP_SearchAdmission", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblName.Text = ds.Tables[0].Rows[0]["StudentName"].ToString();
                lblClass.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                lblAdmissionID.Text = ds.Tables[0].Rows[0]["ID"].ToString();
                lblClass.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                lblSection.Text = ds.Tables[0].Rows[0]["Section"].ToString();
                lblStream.Text = ds.Tables[0].Rows[0]["FullName"].ToString();
                bindDdlFeeDescription(Convert.ToInt32(ds.Tables[0].Rows[0]["BranchID"].ToString()));

            }
            wc = null;
            ht = null;
            ds = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Switching the view rebinds the grid with the new Received flag but keeps the current page
    /// number.
    /// </summary>
    protected void rbDueAdvance_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        BindgrdFee();
    }
    protected void rbReceived_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        BindgrdFee();
    }
}
