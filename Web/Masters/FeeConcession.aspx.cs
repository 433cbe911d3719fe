/*
 * Manages fee concessions for the financial year in Session["FY"]. It shows a paged grid of
 * existing concessions, a popup for a common concession on one fee header, and a popup for a
 * per-student concession spread over several fee headers. Every read and write goes through
 * WebService.SmsServicesClient with a Hashtable of parameters, and the "Identity" entry picks the
 * action inside a stored procedure, mostly USP_mstFeeConcession. Permission flags and paging state
 * are kept in ViewState as strings: the first load fills them and the click handlers test them.
 * Labels such as lbladmissionID and lblfeegrouid carry the chosen student between postbacks, and
 * the rbcommon/rbindividual pair decides which popup, grid filter and edit path each handler
 * takes.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class Masters_FeeConcession : System.Web.UI.Page
{
    /// <summary>
    /// Page title taken from the query string on first load. It is also kept in
    /// ViewState["TableName"], because this field starts empty on every request.
    /// </summary>
    string TableName;
    /// <summary>
    /// Filled by GetInstututionType and read once in Page_Load. As a plain field it is empty again
    /// on every postback.
    /// </summary>
    string Branchtype = string.Empty;

    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    /// <summary>
    /// Branch filter for the grid. BindGrdFee, GetData and Delete all send its value as BranchID.
    /// </summary>
    protected DropDownList ddlSerachBranch;
    /// <summary>
    /// Concession category filter for the grid. rbcommon_CheckedChanged shows it and
    /// rbindividual_CheckedChanged hides it.
    /// </summary>
    protected DropDownList ddlSearch;
    /// <summary>
    /// Admission number filter for the grid, sent as Admissionno. It is visible only after
    /// rbindividual_CheckedChanged.
    /// </summary>
    protected TextBox txtSearchStudentName;
    protected ImageButton imgbtnSearch;
    protected RadioButton rbcommon;
    protected Label lblcommon;
    protected RadioButton rbindividual;
    protected Label lblindividual;
    protected Label lblErrormsg;
    protected Button btnAddNew;
    protected GridView grdshowConcessionFee;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    /// <summary>
    /// Typed page number. When it holds anything other than blank or "0", BindGrdFee uses it
    /// instead of ViewState["PageNumber"], so every navigation and filter handler clears it first.
    /// </summary>
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected Panel panelShowFee;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblBranch;
    /// <summary>
    /// Branch of the common popup. Its value picks the fee headers loaded into ddlHeader and is the
    /// BranchID saved by btnSave_Click and UpdateGrd.
    /// </summary>
    protected DropDownList ddlBranch;
    protected Label lblConcession;
    protected DropDownList ddlConcession;
    protected Label lblHeader;
    protected DropDownList ddlHeader;
    protected Label lblAmountType;
    protected DropDownList ddlAmountType;
    protected Label lblAmount;
    protected TextBox txtAmount;
    protected Label lblShowMsg;
    protected Button btnSave;
    protected Panel Panel1;
    protected Button btnReset;
    /// <summary>
    /// Common concession popup. It is shown and hidden by setting its CSS display, together with
    /// the fade backdrop.
    /// </summary>
    protected HtmlGenericControl light;
    protected ImageButton ImageBtnClose1;
    protected Label lblBranch1;
    protected DropDownList ddlBranch1;
    protected Label lblAdmissionNo;
    protected TextBox txtAdmissionNo;
    protected ImageButton imgbtnSearchOneAdmission;
    protected Button btnSearch;
    /// <summary>
    /// Admission ID of the chosen student, kept in a label so it survives postbacks. Empty text is
    /// sent to the procedures as a null AdmissionID.
    /// </summary>
    protected Label lbladmissionID;
    /// <summary>
    /// Fee group of the chosen student. BindFeeStructure sends it to pick the headers listed in
    /// Gridviewmonth.
    /// </summary>
    protected Label lblfeegrouid;
    protected Label lblFirstName;
    protected Label lblXA;
    protected Label lblSec;
    protected Label Label7;
    protected DropDownList ddlConcession1;
    protected Label lblamt;
    protected DropDownList ddlAmt;
    /// <summary>
    /// Lists one fee header per row in the individual popup. btnSaveStudent_Click reads each row's
    /// ChkChild, lblheaderID1 and txtAmount controls by ID.
    /// </summary>
    protected GridView Gridviewmonth;
    protected Label Label11;
    protected Button btnReset1;
    protected Button btnSaveStudent;
    /// <summary>
    /// Individual concession popup, shown by setting its CSS display like light.
    /// </summary>
    protected HtmlGenericControl DivStudent;
    protected ImageButton ImgCloseDiv;
    protected TextBox txtSearchAdmnNo;
    protected TextBox txtSarchFatherName;
    protected ImageButton imgbtnSearchAdmnoNo;
    protected GridView grdShowAllStudent;
    /// <summary>
    /// Student search popup that btnSearch_Click opens from the individual popup.
    /// </summary>
    protected HtmlGenericControl Div1;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    /// Sessions without UserID are sent to login. Passing true ends the response there, so the
    /// rest of the page does not run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. BindGrdFee falls back to this value while txtPageNo is
                // empty.
                this.ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // The value is HTML-encoded because it comes straight from the URL and is
                    // written into the page.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Admins start with every flag set to "True". Only a College branch type sends
                // admins through the database permission check, which then replaces those flags.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    // Flags are stored as strings, so they are compared with the exact text
                    // "True".
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // BindBranch runs before the grid and header binds because those read the
                        // first branch it leaves selected in ddlSerachBranch and ddlBranch.
                        BindBranch();
                        BindGrdFee();
                        bindDdlHeader();
                        bindDdlHeader1();
                        BindddlConcession();
                        // The admission-number grid search is hidden on first load.
                        // rbindividual_CheckedChanged shows it.
                        txtSearchStudentName.Visible = false;
                        imgbtnSearch.Visible = false;
                    }
                    else
                    {
                        // On denial the popup markup goes into lblContentMessage and none of the
                        // lists or the grid are bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindGrdFee();
                        bindDdlHeader();
                        bindDdlHeader();
                        bindDdlHeader1();
                        BindddlConcession();
                        txtSearchStudentName.Visible = false;
                        imgbtnSearch.Visible = false;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Reads the branch type from the first row of USP_masterBindData with Identity GetBranchType.
    /// With no rows Branchtype stays empty, which Page_Load treats as not College.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable hash = new Hashtable();
        DataTable dt = new DataTable();
        hash.Add("Identity", "GetBranchType");
        dt = obj.GetTable("USP_masterBindData", hash);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /*Check User Permission----------------------------------------------*/
    private void CheckPermission()
    {
        // Looks up the rights for the "Concession Detail" menu using the user name and password
        // held in session. The first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns become
        // the ViewState flags, and a boolean column converts to the "True"/"False" text the
        // handlers test.
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dt = new DataTable();
            hashTable.Add("Identity", "CheckPermission");
            hashTable.Add("UserName", Session["UserName"]);
            hashTable.Add("Password", Session["Password"]);
            hashTable.Add("MenuName", "Concession Detail");
            dt = SmsClient.GetTable("USP_login", hashTable);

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
                // No matching row denies every action, including viewing the page.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            SmsClient = null;
            hashTable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A failed lookup also denies everything and puts the exception text in lblErrormsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads concession categories once and binds the same table to the grid filter and to both
    /// popups' category lists.
    /// </summary>
    private void BindddlConcession()
    {
        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
        Hashtable hashTable = new Hashtable();
        DataTable dt = new DataTable();
        hashTable.Add("Identity", "mstBindDD");
        hashTable.Add("TableName", "ConcCategory");
        dt = SmsClient.GetTable("USP_masterBindData", hashTable);
        if (dt.Rows.Count > 0)
        {
            // The placeholder row goes in at index 0 with ID 0, and btnSaveStudent_Click treats
            // value "0" as no category chosen. With no rows returned, no placeholder is added and
            // the three lists keep their previous items.
            DataRow dr1 = dt.NewRow();
            dr1["FullName"] = "Select";
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);
            ddlConcession.DataTextField = "FullName";
            ddlConcession.DataValueField = "ID";
            ddlConcession.DataSource = dt;
            ddlConcession.DataBind();

            ddlSearch.DataTextField = "FullName";
            ddlSearch.DataValueField = "ID";
            ddlSearch.DataSource = dt;
            ddlSearch.DataBind();
            ddlConcession1.DataTextField = "FullName";
            ddlConcession1.DataValueField = "ID";
            ddlConcession1.DataSource = dt;
            ddlConcession1.DataBind();
        }
        SmsClient = null;
        hashTable = null;
        dt = null;
    }

    /// <summary>
    /// Fetches one page of concessions from USP_mstFeeConcession with Identity GridBind, filtered
    /// by year, search branch, category, admission number and mode. Every save, delete, filter
    /// change and page move calls it to refresh the grid.
    /// </summary>
    private void BindGrdFee()
    {

        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dt = new DataTable();
            hashTable.Add("FY", Session["FY"]);
            hashTable.Add("BranchID", ddlSerachBranch.SelectedValue);
            hashTable.Add("ConcCategoryID", ddlSearch.SelectedValue);
            hashTable.Add("Admissionno", txtSearchStudentName.Text.Trim());
            // Common mode sends Type "False" and individual mode sends "True". With neither radio
            // checked, no Type entry is sent.
            if (rbcommon.Checked == true)
            {
                hashTable.Add("Type", "False");
            }
            else if (rbindividual.Checked == true)
            {
                hashTable.Add("Type", "True");
            }


            // A typed page number wins over ViewState["PageNumber"]. For example, txtPageNo "3"
            // requests page 3 even while ViewState still holds 1. Blank or "0" falls back to the
            // stored page.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Non-numeric text makes Convert.ToInt32 throw, and the catch below shows the
                // message in lblErrormsg.
                hashTable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hashTable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            hashTable.Add("Identity", "GridBind");
            dt = SmsClient.GetTable("USP_mstFeeConcession", hashTable);
            if (dt.Rows.Count > 0)
            {
                grdshowConcessionFee.DataSource = dt;
                grdshowConcessionFee.DataBind();
                // The total record count comes from the first row's count column. It is kept in
                // ViewState["CountRecord"], which btnGo_Click and imgNext_Click use to limit
                // paging.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so the grid is cleared. The count becomes 0,
                // which also stops imgNext_Click from moving forward.
                grdshowConcessionFee.DataSource = dt;
                grdshowConcessionFee.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            SmsClient = null;
            hashTable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the user's branches for the year to the popup, search and individual branch lists from
    /// one table. No placeholder row is added, so each list starts on its first branch. Any
    /// exception is swallowed and the lists stay unbound.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dt = new DataTable();
            hashTable.Add("Identity", "BindBranch");
            hashTable.Add("UserID", Session["Userid"].ToString());
            hashTable.Add("FY", Session["FY"].ToString());
            dt = SmsClient.GetTable("Usp_MasterBindData", hashTable);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();

            ddlBranch1.DataTextField = "ShortCode";
            ddlBranch1.DataValueField = "ID";
            ddlBranch1.DataSource = dt;
            ddlBranch1.DataBind();
            SmsClient = null;
            hashTable = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Loads the fee headers of the branch selected in ddlBranch into ddlHeader, headed by a Select
    /// row with ID 0. With no headers returned, ddlHeader keeps its previous items.
    /// </summary>
    private void bindDdlHeader()
    {
        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
        Hashtable hashTable = new Hashtable();
        DataTable dt = new DataTable();
        hashTable.Add("BranchID", ddlBranch.SelectedValue);
        hashTable.Add("Identity", "BindDdlHeader");
        dt = SmsClient.GetTable("USP_mstFeeConcession", hashTable);
        if (dt.Rows.Count > 0)
        {
            DataRow dr1 = dt.NewRow();
            dr1["FeeHeaderName"] = "Select";
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);

            ddlHeader.DataTextField = "FeeHeaderName";
            ddlHeader.DataValueField = "ID";
            ddlHeader.DataSource = dt;
            ddlHeader.DataBind();
        }
        SmsClient = null;
        hashTable = null;
        dt = null;
    }
    private void bindDdlHeader1()
    {
        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
        Hashtable hashTable = new Hashtable();
        DataTable dt = new DataTable();
        hashTable.Add("BranchID", ddlBranch1.SelectedValue);
        hashTable.Add("Identity", "BindDdlHeader");
        dt = SmsClient.GetTable("USP_mstFeeConcession", hashTable);
        if (dt.Rows.Count > 0)
        {
            DataRow dr1 = dt.NewRow();
            dr1["FeeHeaderName"] = "Select";
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);
        }
        SmsClient = null;
        hashTable = null;
        dt = null;
    }
    /// <summary>
    /// Same header load as bindDdlHeader, but keyed on the search branch, which is the branch the
    /// grid rows come from. It runs before GetData so GetData can select the record's FeeHeaderID.
    /// Setting a value that is not in the list throws, and GetData's catch shows that in
    /// lblShowMsg.
    /// </summary>
    private void bindGetDataDdlHeader()
    {
        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
        Hashtable hashTable = new Hashtable();
        DataTable dt = new DataTable();
        hashTable.Add("BranchID", ddlSerachBranch.SelectedValue);
        hashTable.Add("Identity", "BindDdlHeader");
        dt = SmsClient.GetTable("USP_mstFeeConcession", hashTable);
        if (dt.Rows.Count > 0)
        {
            DataRow dr1 = dt.NewRow();
            dr1["FeeHeaderName"] = "Select";
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);

            ddlHeader.DataTextField = "FeeHeaderName";
            ddlHeader.DataValueField = "ID";
            ddlHeader.DataSource = dt;
            ddlHeader.DataBind();

        }
        SmsClient = null;
        hashTable = null;
        dt = null;
    }

    /// <summary>
    /// Opens the popup for the selected mode, but only when the add flag is "True". Otherwise the
    /// denial popup goes to lblErrormsg.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            // Common mode clears the form, puts btnSave back in Save mode and unlocks the header
            // and category lists that an earlier edit disabled.
            if (rbcommon.Checked == true)
            {
                Reset();
                btnSave.Text = "Save";
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");

                ddlHeader.Enabled = true;
                ddlConcession.Enabled = true;
                lblShowMsg.Text = string.Empty;
                lblShowMsg.Style.Add("display", "none");

                lblAdmissionNo.Text = string.Empty;



            }
            // Individual mode clears the student fields first. BindFeeStructure then runs with the
            // emptied lblfeegrouid, so Gridviewmonth shows whatever the procedure returns for no
            // fee group.
            if (rbindividual.Checked == true)
            {
                Reset1();
                DivStudent.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                BindFeeStructure();
            }

        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            // The button text chooses the action. "Save" inserts, and "Update" edits the record in
            // ViewState["ID"]; each path is guarded by its own permission flag, and everything
            // else gets the denial popup.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
                Hashtable hashTable = new Hashtable();
                hashTable.Add("BranchID", ddlBranch.SelectedValue);
                hashTable.Add("FY", Session["FY"]);

                // An empty lbladmissionID sends a null AdmissionID. A student loaded by an earlier
                // lookup or edit is sent as its numeric ID.
                if (lbladmissionID.Text == "" || lbladmissionID.Text == null)
                {
                    hashTable.Add("AdmissionID", null);
                }
                else
                {
                    hashTable.Add("AdmissionID", Convert.ToInt32(lbladmissionID.Text.Trim()));
                }

                hashTable.Add("ConcCategoryID", Convert.ToInt32(ddlConcession.SelectedValue));

                hashTable.Add("FeeHeaderID", ddlHeader.SelectedValue);
                // The value in txtAmount goes to the column named by the amount type, and the
                // other column gets "0". For example, Percent with 15 sends ConcessionPercent 15
                // and ConcessionAmount "0". Text that is not a whole number throws, and the catch
                // shows the message.
                if (ddlAmountType.SelectedItem.Text == "Amount")
                {
                    hashTable.Add("ConcessionAmount", Convert.ToInt32(txtAmount.Text.Trim()));
                    hashTable.Add("ConcessionPercent", "0");
                }
                else if (ddlAmountType.SelectedItem.Text == "Percent")
                {
                    hashTable.Add("ConcessionPercent", Convert.ToInt32(txtAmount.Text.Trim()));
                    hashTable.Add("ConcessionAmount", "0");
                }
                hashTable.Add("Identity", "Insert");
                int affectedRows = SmsClient.GetExecuteQuery("USP_mstFeeConcession", hashTable);

                // Only a positive affected row count counts as saved, and the grid is then
                // refreshed to show the new row.
                if (affectedRows > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrdFee();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                SmsClient = null;
                hashTable = null;

            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                UpdateGrd();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Updates the record whose ID GetData stored in ViewState. Category and fee header are not
    /// sent, which matches the lists GetData locks in edit mode.
    /// </summary>
    private void UpdateGrd()
    {
        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
        Hashtable hashTable = new Hashtable();
        int ID = Convert.ToInt32(this.ViewState["ID"]);
        hashTable.Add("ID", ID);
        hashTable.Add("FY", Session["FY"]);

        if (lbladmissionID.Text == "" || lbladmissionID.Text == null)
        {
            hashTable.Add("AdmissionID", null);
        }
        else
        {
            hashTable.Add("AdmissionID", Convert.ToInt32(lbladmissionID.Text.Trim()));
        }
        hashTable.Add("BranchID", ddlBranch.SelectedValue);
        if (ddlAmountType.SelectedItem.Text == "Amount")
        {
            hashTable.Add("ConcessionAmount", Convert.ToInt32(txtAmount.Text.Trim()));
            hashTable.Add("ConcessionPercent", "0");
        }
        else if (ddlAmountType.SelectedItem.Text == "Percent")
        {
            hashTable.Add("ConcessionPercent", Convert.ToInt32(txtAmount.Text.Trim()));
            hashTable.Add("ConcessionAmount", "0");
        }
        hashTable.Add("Identity", "Update");
        int affectedRows = SmsClient.GetExecuteQuery("USP_mstFeeConcession", hashTable);
        // A count of zero or more shows the updated message and refreshes the grid. Only a
        // negative count shows the failure message.
        if (affectedRows > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Seccessfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindGrdFee();
        }
        else if (affectedRows == 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Seccessfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindGrdFee();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated Seccessfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        SmsClient = null;
        hashTable = null;

    }

    /// <summary>
    /// Handles the grid's Edits and Deletes commands. CommandArgument carries the concession ID, so
    /// the markup's command names must match these strings.
    /// </summary>
    protected void grdshowConcessionFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            // A common edit reloads the header list for the search branch so GetData can select
            // the stored header, then locks the branch. Edit rights are not checked here but when
            // btnSave_Click or btnSaveStudent_Click saves the Update.
            if (rbcommon.Checked == true)
            {
                bindGetDataDdlHeader();
                string ID = e.CommandArgument.ToString();
                this.ViewState["ID"] = ID;
                GetData(Convert.ToInt32(ID));
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                lblShowMsg.Style.Add("display", "none");
                ddlBranch.Enabled = false;
            }
            else
            {
                // An individual edit opens the student popup, where GetData fills Gridviewmonth
                // from the record.
                string ID = e.CommandArgument.ToString();
                this.ViewState["ID"] = ID;
                GetData(Convert.ToInt32(ID));
                DivStudent.Style.Add("Display", "Block");
                fade.Style.Add("Display", "block");
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            // Delete runs only with the delete flag. Its outcome message goes to lblErrormsg,
            // which is made visible first.
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one concession by ID, year and search branch and copies the first row into the popup
    /// for the current mode.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dtbl = new DataTable();

            hashTable.Add("ID", ID);
            hashTable.Add("FY", Session["FY"]);
            hashTable.Add("BranchID", ddlSerachBranch.SelectedValue);
            hashTable.Add("Identity", "GetData");
            dtbl = SmsClient.GetTable("USP_mstFeeConcession", hashTable);
            if (dtbl.Rows.Count > 0)
            {
                if (rbcommon.Checked == true)
                {
                    ddlBranch.SelectedValue = dtbl.Rows[0]["BranchID"].ToString();
                    ddlConcession.SelectedValue = dtbl.Rows[0]["ConcCategoryID"].ToString();
                    ddlHeader.SelectedValue = dtbl.Rows[0]["FeeHeaderID"].ToString();
                    txtAdmissionNo.Text = dtbl.Rows[0]["AdmissionNo"].ToString();
                    lbladmissionID.Text = dtbl.Rows[0]["AdmissionID"].ToString();
                    lblXA.Text = dtbl.Rows[0]["Class"].ToString();
                    lblSec.Text = dtbl.Rows[0]["Section"].ToString();
                    lblFirstName.Text = dtbl.Rows[0]["StudentName"].ToString();
                    // A stored amount of "0" means a percent concession: the percent fills
                    // txtAmount and the type list is set to value "2", the Percent item. A stored
                    // percent of "0" selects value "1", the Amount item. If neither is "0", the
                    // amount fields are left unchanged.
                    if (dtbl.Rows[0]["ConcessionAmount"].ToString() == "0")
                    {
                        txtAmount.Text = dtbl.Rows[0]["ConcessionPercent"].ToString();
                        lblAmount.Text = "Percent";
                        ddlAmountType.SelectedValue = "2";
                    }
                    else if (dtbl.Rows[0]["ConcessionPercent"].ToString() == "0")
                    {
                        txtAmount.Text = dtbl.Rows[0]["ConcessionAmount"].ToString();
                        lblAmount.Text = "Amount";
                        ddlAmountType.SelectedValue = "1";
                    }
                }
                else
                {
                    // Individual mode fills the student popup and binds every returned row to
                    // Gridviewmonth. It then locks category, branch and admission lookup so that
                    // only the amounts can change.
                    ddlBranch1.SelectedValue = dtbl.Rows[0]["BranchID"].ToString();
                    ddlConcession1.SelectedValue = dtbl.Rows[0]["ConcCategoryID"].ToString();
                    txtAdmissionNo.Text = dtbl.Rows[0]["AdmissionNo"].ToString();
                    lbladmissionID.Text = dtbl.Rows[0]["AdmissionID"].ToString();
                    lblXA.Text = dtbl.Rows[0]["Class"].ToString();
                    lblSec.Text = dtbl.Rows[0]["Section"].ToString();
                    lblFirstName.Text = dtbl.Rows[0]["StudentName"].ToString();
                    if (dtbl.Rows[0]["ConcessionAmount"].ToString() == "0")
                    {
                        txtAmount.Text = dtbl.Rows[0]["ConcessionPercent"].ToString();
                        lblamt.Text = "Percent";
                        ddlAmt.SelectedValue = "2";
                    }
                    else if (dtbl.Rows[0]["ConcessionPercent"].ToString() == "0")
                    {
                        txtAmount.Text = dtbl.Rows[0]["ConcessionAmount"].ToString();
                        lblamt.Text = "Amount";
                        ddlAmt.SelectedValue = "1";
                    }
                    Gridviewmonth.DataSource = dtbl;
                    Gridviewmonth.DataBind();
                    btnSaveStudent.Text = "Update";
                    ddlConcession1.Enabled = false;
                    ddlBranch1.Enabled = false;
                    txtAdmissionNo.Enabled = false;
                    btnSearch.Enabled = false;
                    imgbtnSearchOneAdmission.Enabled = false;


                }
            }
            // Runs for both modes, even when no row was found. It switches btnSave to Update and
            // locks the header and category lists.
            btnSave.Text = "Update";
            ddlHeader.Enabled = false;
            ddlConcession.Enabled = false;
            SmsClient = null;
            hashTable = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes by ID and also sends year, search branch and the admission ID in lbladmissionID. A
    /// positive count shows a message and refreshes the grid; otherwise nothing is shown.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dt = new DataTable();
            hashTable.Add("FY", Session["FY"]);
            hashTable.Add("BranchID", ddlSerachBranch.SelectedValue);
            if (lbladmissionID.Text == "" || lbladmissionID.Text == null)
            {
                hashTable.Add("AdmissionID", null);
            }
            else
            {
                hashTable.Add("AdmissionID", Convert.ToInt32(lbladmissionID.Text.Trim()));
            }
            hashTable.Add("Identity", "Delete");
            hashTable.Add("ID", ID);
            int affectedRows = SmsClient.GetExecuteQuery("USP_mstFeeConcession", hashTable);
            if (affectedRows > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdFee();
            }
            SmsClient = null;
            hashTable = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// A filter change restarts at page 1 and clears txtPageNo, since a typed page number would
    /// otherwise override the reset.
    /// </summary>
    protected void ddlSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdFee();
    }

    /// <summary>
    /// Returns the common popup to Save mode and makes the amount type and student fields visible
    /// and editable again.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        btnSave.Text = "Save";
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

        ddlHeader.Enabled = true;
        ddlConcession.Enabled = true;
        ddlAmountType.Visible = true;
        lblAmountType.Visible = true;

        lblAdmissionNo.Visible = true;
        txtAdmissionNo.Visible = true;
        lblSec.Visible = true;
        lblXA.Visible = true;
        lblFirstName.Visible = true;
        txtAdmissionNo.Enabled = true;
    }
    /// <summary>
    /// Clears the common popup fields. SelectedIndex -1 clears each list's selection, so the list
    /// shows its first item, which is the Select row wherever one was added. The student labels go
    /// back to green placeholder texts, and lbladmissionID is emptied so later saves send a null
    /// AdmissionID.
    /// </summary>
    private void Reset()
    {
        lblAmount.Text = "Amount";
        txtAmount.Text = string.Empty;
        ddlHeader.SelectedIndex = -1;
        ddlSearch.SelectedIndex = -1;
        ddlAmountType.SelectedIndex = -1;
        ddlConcession.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        ddlBranch.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        lblXA.ForeColor = Color.Green;
        lblXA.Text = "Class";
        lblFirstName.ForeColor = Color.Green;
        lblFirstName.Text = "Name";
        lblSec.ForeColor = Color.Green;
        lblSec.Text = "Sec";
        lbladmissionID.Text = string.Empty;

    }
    /// <summary>
    /// Clears the shared fields and the individual popup, returns btnSaveStudent to Save, and
    /// unlocks the controls GetData disabled for an individual edit. lblfeegrouid is emptied too,
    /// so the next BindFeeStructure runs with no fee group.
    /// </summary>
    private void Reset1()
    {
        lblAmount.Text = "Amount";
        txtAmount.Text = string.Empty;
        ddlHeader.SelectedIndex = -1;
        ddlSearch.SelectedIndex = -1;
        ddlAmountType.SelectedIndex = -1;
        ddlConcession.SelectedIndex = -1;
        ddlConcession1.SelectedIndex = -1;
        ddlConcession1.Enabled = true;
        btnSearch.Enabled = true;
        btnSaveStudent.Text = "Save";


        ddlBranch.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        ddlBranch1.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        lblXA.ForeColor = Color.Green;
        lblXA.Text = "Class";
        lblFirstName.ForeColor = Color.Green;
        lblFirstName.Text = "Name";
        lblSec.ForeColor = Color.Green;
        lblSec.Text = "Sec";
        lbladmissionID.Text = string.Empty;
        lblfeegrouid.Text = string.Empty;





        txtAdmissionNo.Enabled = true;
        imgbtnSearchOneAdmission.Enabled = true;
    }

    #region Page Navigation



    protected void btnGo_Click(object sender, EventArgs e)
    {

        try
        {
            // Blank or "0" gets an error popup. Other non-numeric text throws in Convert.ToInt32,
            // and the catch shows the exception text.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages are counted at 10 records each, rounded up. For example, CountRecord 25
                // gives 2.5, rounded up to 3 pages, so entering 4 is ignored without a message.
                double a = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double b = Math.Ceiling(a);
                if (b >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblShowMsg.Style.Add("display", "none");
                    lblErrormsg.Style.Add("display", "none");
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdFee();
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    #endregion

    /// <summary>
    /// Closes the common popup and backdrop after clearing its fields, so the next open starts
    /// blank.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        Reset();
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Only relabels the amount box. The save handlers read the chosen type again from
    /// SelectedItem.Text.
    /// </summary>
    protected void ddlAmountType_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        if (ddlAmountType.SelectedItem.Text == "Percent")
        {
            lblAmount.Text = "Percent";
        }
        if (ddlAmountType.SelectedItem.Text == "Amount")
        {
            lblAmount.Text = "Amount";
        }

    }


    /// <summary>
    /// A branch filter change goes back to page 1 with the page box cleared, then refreshes the
    /// grid.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdFee();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Reloads ddlHeader for the newly chosen branch so the header list matches the branch being
    /// saved.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindDdlHeader();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");


    }

    #region Page Navigation
    /// <summary>
    /// Clears the page box so BindGrdFee uses ViewState, then steps back one page unless already on
    /// page 1.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGrdFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }


    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            // Moves forward only while there are more records than fit in the pages so far at 10
            // per page, because ceiling(CountRecord / PageNumber) > 10 holds exactly when
            // CountRecord > 10 × PageNumber. With 25 records, page 1 gives 25 and page 2 gives 13,
            // so the user reaches page 3. On page 3 the result is 9, and the button stops.
            double a = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double b = Math.Ceiling(a);

            if (b > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGrdFee();
            }

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }


    #endregion

    /// <summary>
    /// Looks up a student by the typed admission number through USP_mstDriver with Identity
    /// AdmissionSearch. It fills the labels, fee group and admission ID from the first row before
    /// loading the fee structure.
    /// </summary>
    protected void imgbtnSearchOneAdmission_Click(object sender, ImageClickEventArgs e)
    {
        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
        Hashtable hashTable = new Hashtable();
        DataTable dt = new DataTable();
        hashTable.Add("FY", Session["FY"]);
        hashTable.Add("AdmissionNo ", txtAdmissionNo.Text.Trim());
        hashTable.Add("Identity", "AdmissionSearch");
        dt = SmsClient.GetTable("USP_mstDriver", hashTable);
        if (dt.Rows.Count > 0)
        {
            lblFirstName.Text = dt.Rows[0]["StudentName"].ToString();
            lblXA.Text = dt.Rows[0]["Class"].ToString();
            lblSec.Text = dt.Rows[0]["Section"].ToString();
            lblfeegrouid.Text = dt.Rows[0]["feegroupid"].ToString();
            lbladmissionID.Text = dt.Rows[0]["ID"].ToString();
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            BindFeeStructure();
        }
        else
        {
            // With no match, the labels return to placeholders and the fee group and admission ID
            // become "0". The fee structure is reloaded for group 0 and an alert is shown. Because
            // lbladmissionID now holds "0" rather than empty text, a later save sends AdmissionID
            // 0 instead of null.
            lblFirstName.Text = "Name";
            lblXA.Text = "Class";
            lblSec.Text = "Sec";
            lblfeegrouid.Text = "0";
            lbladmissionID.Text = "0";
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            BindFeeStructure();
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Admission No. Not Exists');", true);
        }
    }
    /// <summary>
    /// Lists the fee headers for the group in lblfeegrouid and the branch in ddlBranch1 in
    /// Gridviewmonth, so callers must set lblfeegrouid first. An empty result still rebinds and
    /// clears the grid. Exceptions are swallowed, leaving the grid as it was.
    /// </summary>
    private void BindFeeStructure()
    {
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dt = new DataTable();
            hashTable.Add("FY", Session["FY"]);
            hashTable.Add("FeeGroupid", lblfeegrouid.Text.Trim());
            hashTable.Add("BranchID", ddlBranch1.SelectedValue);
            hashTable.Add("Identity", "BindFeeStructure");
            dt = SmsClient.GetTable("USP_mstFeeConcession", hashTable);
            if (dt.Rows.Count > 0)
            {
                Gridviewmonth.DataSource = dt;
                Gridviewmonth.DataBind();
            }
            else
            {
                Gridviewmonth.DataSource = dt;
                Gridviewmonth.DataBind();
            }

        }
        catch (Exception)
        {

        }
    }



    /// <summary>
    /// Switches the grid to individual concessions. It clears the category filter, restarts paging
    /// and refreshes, then swaps the category filter for the admission number search.
    /// </summary>
    protected void rbindividual_CheckedChanged(object sender, EventArgs e)
    {
        this.ddlSearch.SelectedIndex = -1;
        this.ViewState["PageNumber"] = 1;
        this.txtPageNo.Text = string.Empty;
        this.BindGrdFee();
        this.txtSearchStudentName.Visible = true;
        this.imgbtnSearch.Visible = true;
        this.txtAdmissionNo.Visible = true;
        this.imgbtnSearch.Visible = true;
        this.ddlSearch.Visible = false;
        this.ddlSearch.SelectedIndex = -1;
        this.btnSearch.Visible = true;
        this.lblShowMsg.Style.Add("display", "none");
        this.lblErrormsg.Style.Add("display", "none");

    }

    /// <summary>
    /// Switches the grid back to common concessions: it restarts paging, refreshes, hides the
    /// admission search and shows the category filter. Unlike rbindividual_CheckedChanged, it
    /// leaves ddlSearch's selection as it is.
    /// </summary>
    protected void rbcommon_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        this.txtPageNo.Text = string.Empty;
        this.BindGrdFee();
        this.txtSearchStudentName.Visible = false;
        this.imgbtnSearch.Visible = false;
        this.txtAdmissionNo.Visible = false;
        this.imgbtnSearch.Visible = false;
        this.ddlSearch.Visible = true;
        this.btnSearch.Visible = false;
        this.lblShowMsg.Style.Add("display", "none");
        this.lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Opens the student search popup over the backdrop.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

    }

    /// <summary>
    /// Closes the student search popup but keeps the backdrop and shows the common popup element
    /// light.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Runs the grid search on the admission number in txtSearchStudentName, starting from page 1.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdFee();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Searches students. Each filter is sent only when its box is non-empty. With no match the
    /// grid is emptied.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataTable dt = new DataTable();
            // Both search boxes go to USP_masterBindData with Identity SearchAllStudent. The
            // admission box is sent as Search and txtSarchFatherName as SearchMob, so with both
            // blank only FY is sent.
            hashTable.Add("Identity", "SearchAllStudent");
            hashTable.Add("FY", Session["FY"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                hashTable.Add("Search", txtSearchAdmnNo.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                hashTable.Add("SearchMob", txtSarchFatherName.Text);
            }
            dt = SmsClient.GetTable("USP_masterBindData", hashTable);
            if (dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            SmsClient = null;
            hashTable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Runs the student search popup's query and fills grdShowAllStudent.
    /// </summary>
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }

    /// <summary>
    /// Fills the student labels from the first table of the USP_SearchAdmission dataset.
    /// lblfeegrouid is set before BindFeeStructure runs, because that call reads it. With no match
    /// the labels are left unchanged, and exceptions are swallowed.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        try
        {
            WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
            Hashtable hashTable = new Hashtable();
            DataSet ds = new DataSet();
            hashTable.Add("FY", Session["FY"]);
            hashTable.Add("AdmissionNo ", ADMNO);
            hashTable.Add("Identity", "SearchStudent");
            ds = SmsClient.GetDataset("USP_SearchAdmission", hashTable);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblFirstName.Text = ds.Tables[0].Rows[0]["StudentName"].ToString();
                lblXA.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                lbladmissionID.Text = ds.Tables[0].Rows[0]["ID"].ToString();
                lblSec.Text = ds.Tables[0].Rows[0]["Section"].ToString();
                lblfeegrouid.Text = ds.Tables[0].Rows[0]["feegroupid"].ToString();
                BindFeeStructure();
            }
            SmsClient = null;
            hashTable = null;
            ds = null;
        }
        catch (Exception)
        {
        }
    }

    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "none");
        // Takes the admission number from the checked rows of the search result. The loop
        // overwrites txtAdmissionNo each time, so the last checked row wins; with none checked,
        // the previous text is kept.
        foreach (GridViewRow grdrows in grdShowAllStudent.Rows)
        {
            // Both controls are found by ID in the row's first cell, so the grid template must
            // keep chk and lblAdmissionNo there.
            var chk = (CheckBox)grdShowAllStudent.Rows[grdrows.RowIndex].Cells[0].FindControl("chk");
            var lbl = (Label)grdShowAllStudent.Rows[grdrows.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            if (chk.Checked)
            {
                txtAdmissionNo.Text = lbl.Text;
            }
        }

        // Loads the chosen student, then empties the search grid and the admission search box for
        // the next search.
        BindStudentInfo(txtAdmissionNo.Text);
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;

    }
    /// <summary>
    /// Hides the individual popup and the backdrop without clearing its fields.
    /// </summary>
    protected void ImageBtnClose1_Click(object sender, ImageClickEventArgs e)
    {
        DivStudent.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }

    protected void ddlBranch1_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindDdlHeader1();
    }
    protected void imgsearchoneadm1_Click(object sender, ImageClickEventArgs e)
    {

    }

    protected void btnsearchi_Click(object sender, EventArgs e)
    {

    }

    protected void btnSaveStudent_Click(object sender, EventArgs e)
    {
        try
        {
            // Saves one concession per checked Gridviewmonth row, each with that row's fee header
            // ID and amount, the student in lbladmissionID and the category in ddlConcession1.
            // btnSaveStudent's text picks Insert or Update, each guarded by its permission flag.
            if (btnSaveStudent.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                // res holds only the count from the last executed row. With no row checked it
                // stays 0, and the not-saved alert is shown.
                int res = 0;
                foreach (GridViewRow rows in Gridviewmonth.Rows)
                {
                    var chk = (CheckBox)rows.FindControl("ChkChild");
                    if (chk.Checked == true)
                    {
                        var lblheader = (Label)rows.FindControl("lblheaderID1");
                        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
                        Hashtable hashTable = new Hashtable();
                        hashTable.Add("BranchID", ddlBranch1.SelectedValue);
                        hashTable.Add("FY", Session["FY"]);
                        hashTable.Add("FYid", Session["ID"]);
                        if (lbladmissionID.Text == "" || lbladmissionID.Text == null)
                        {
                            hashTable.Add("AdmissionID", null);
                        }
                        else
                        {
                            hashTable.Add("AdmissionID", Convert.ToInt32(lbladmissionID.Text.Trim()));
                        }
                        // The category check is inside the loop but comes before the first call. A
                        // Select category therefore returns at the first checked row, and nothing
                        // is written.
                        if (ddlConcession1.SelectedValue == "0") { ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Please Select Category ');", true); return; }
                        hashTable.Add("ConcCategoryID", Convert.ToInt32(ddlConcession1.SelectedValue));
                        hashTable.Add("FeeHeaderID", lblheader.Text);
                        var txtamt = (TextBox)rows.FindControl("txtAmount");
                        // Unlike btnSave_Click, the row's amount text is sent as typed, not
                        // converted to an integer, and the other column gets "0".
                        if (ddlAmt.SelectedItem.Text == "Amount")
                        {
                            hashTable.Add("ConcessionAmount", txtamt.Text);
                            hashTable.Add("ConcessionPercent", "0");
                        }
                        else if (ddlAmt.SelectedItem.Text == "Percent")
                        {
                            hashTable.Add("ConcessionPercent", txtamt.Text);
                            hashTable.Add("ConcessionAmount", "0");
                        }
                        hashTable.Add("Identity", "Insert");
                        res = SmsClient.GetExecuteQuery("USP_mstFeeConcession", hashTable);
                    }
                }
                if (res > 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Record Saved Successfully');", true);
                    BindGrdFee();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Record  Not Saved ');", true);
                }
            }
            else if (btnSaveStudent.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                // The update repeats the same per-row loop with Identity Update. Rows are keyed by
                // branch, year, student, category and header rather than by a record ID.
                int res = 0;
                foreach (GridViewRow rows in Gridviewmonth.Rows)
                {
                    var chk = (CheckBox)rows.FindControl("ChkChild");
                    if (chk.Checked == true)
                    {
                        var lblheader = (Label)rows.FindControl("lblheaderID1");
                        WebService.SmsServicesClient SmsClient = new WebService.SmsServicesClient();
                        Hashtable hashTable = new Hashtable();
                        hashTable.Add("BranchID", ddlBranch1.SelectedValue);
                        hashTable.Add("FY", Session["FY"]);
                        hashTable.Add("FYid", Session["ID"]);
                        if (lbladmissionID.Text == "" || lbladmissionID.Text == null)
                        {
                            hashTable.Add("AdmissionID", null);
                        }
                        else
                        {
                            hashTable.Add("AdmissionID", Convert.ToInt32(lbladmissionID.Text.Trim()));
                        }
                        if (ddlConcession1.SelectedValue == "0") { ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Please Select Category ');", true); return; }
                        hashTable.Add("ConcCategoryID", Convert.ToInt32(ddlConcession1.SelectedValue));
                        hashTable.Add("FeeHeaderID", lblheader.Text);
                        var txtamt = (TextBox)rows.FindControl("txtAmount");
                        if (ddlAmt.SelectedItem.Text == "Amount")
                        {
                            hashTable.Add("ConcessionAmount", txtamt.Text);
                            hashTable.Add("ConcessionPercent", "0");
                        }
                        else if (ddlAmt.SelectedItem.Text == "Percent")
                        {
                            hashTable.Add("ConcessionPercent", txtamt.Text);
                            hashTable.Add("ConcessionAmount", "0");
                        }
                        hashTable.Add("Identity", "Update");
                        res = SmsClient.GetExecuteQuery("USP_mstFeeConcession", hashTable);
                    }
                }

                if (res > 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Record Updated Successfully');", true);
                    BindGrdFee();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Record Not Updated ');", true);
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Permission Denied..');", true);
            }
        }
        catch (Exception ex)
        {
            // Any exception from the loop is shown in lblErrormsg, which is made visible first.
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the individual popup and reloads the fee structure, which with the emptied fee group
    /// shows the procedure's result for no group.
    /// </summary>
    protected void btnReset1_Click(object sender, EventArgs e)
    {
        Reset1();
        BindFeeStructure();
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
