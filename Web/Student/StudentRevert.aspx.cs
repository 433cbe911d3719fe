/*
 * Lets a user pick source and target branch, class, section and fee group, list the students
 * placed in the target class, and revert the checked ones. All data comes from
 * WebService.SmsServicesClient calls, each given a Hashtable whose "Identity" entry chooses the
 * operation inside the named stored procedure. Page_Load checks the session, sets the ViewState
 * permission flags (UADD, UDELETE, UEDIT, UPRINT, UVIEW) and binds the dropdowns once, in an order
 * where later lists read earlier selections. The selection handlers then lock the dropdowns step
 * by step and fill grdPrmoteTo, which is the grid that btnRevert_Click checks row by row before
 * Revert sends each checked admission to USP_tblAdmission.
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
using System.Data.SqlClient;

public partial class Student_StudentRevert : System.Web.UI.Page
{
    /// <summary>
    /// i holds the count returned for the latest reverted row and j the running total that Revert
    /// shows; a new page instance is built for each request, so j starts at 0 on every postback.
    /// </summary>
    int i; int j; string BlankAdm; string NoFeeGroupAdm;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the target section list stays locked
        // unless a handler that runs after Page_Load (ddlToClass_SelectedIndexChanged) enables it
        // again.
        ddlToSec.Enabled = false;
        if (Session["Userid"] != null)
        {
            if (!IsPostBack)
            {
                // Session["UserType"] is read with ToString() and no null check, so any session
                // that has Userid must also have UserType set.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Administrators get every flag set to "True" without a service call;
                    // btnRevert_Click later reads UDELETE from here.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    // The order matters: branches must be bound before either class list reads a
                    // branch's SelectedValue, and ddlFromClass must be bound before
                    // BindClassWiseSection reads it. BindClassWiseSection runs after
                    // BindClassSection and rebinds ddlToSec, so its class-wise list is the one
                    // that stays.
                    AllContent.Visible = true; ddlBindBranch(); BindToClass(); BindFromClass(); ddlBindFY(); BindClassSection(); BindClassWiseSection(); BindFeeGroup();

                    // Text on a list control returns its SelectedValue, so this compares the two
                    // selected year IDs set by ddlBindFY.
                    if (ddlFromSession.Text != ddlToSession.Text)
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        ShowMessage("Please Create New Financial Year");
                        // For administrators a year mismatch hides the whole form; the user branch
                        // below keeps it visible and only locks the target dropdowns.
                        AllContent.Visible = false;
                        lblContentMessage.Text = "Permission Denied !Please Login In Current Session!";

                        return;
                    }
                }

                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // CheckPermission always sets UVIEW: from a returned row, or forced to "False"
                    // when no row comes back or the service call throws.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch(); BindToClass(); BindFromClass(); ddlBindFY(); BindClassSection(); BindClassWiseSection(); BindFeeGroup();
                        if (ddlFromSession.Text != ddlToSession.Text)
                        {
                            lblMsg.ForeColor = System.Drawing.Color.Red; ShowMessage("PLEASE LOGIN IN CURRENT SESSION");
                            lblMsg.ForeColor = System.Drawing.Color.Red;
                            ShowMessage("PLEASE LOGIN IN CURRENT SESSION");
                            ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false;
                            return;
                        }
                    }
                    else
                    {
                        AllContent.Visible = false;
                        // The markup is written into the label as raw HTML, so it renders as an
                        // overlay popup in place of the hidden form.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied....</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response here, so no event handler runs for the request.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #region BindControl
    /// <summary>
    /// Sends the session's user name and password with the fixed menu name "StudentRevert" to
    /// USP_login and copies the first returned row's flags into ViewState. An empty result or any
    /// exception sets all five flags to "False", so Page_Load can read UVIEW without a null check;
    /// the exception text goes to lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htControllerPermissions = new Hashtable();
            DataTable dtPermission = new DataTable();

            htControllerPermissions.Add("Identity", "CheckPermission");
            htControllerPermissions.Add("UserName", Session["UserName"]);
            htControllerPermissions.Add("Password", Session["Password"]);
            htControllerPermissions.Add("MenuName", "StudentRevert");

            dtPermission = proxy.GetTable("USP_login", htControllerPermissions);

            if (dtPermission.Rows.Count > 0)
            {
                ViewState["UADD"] = dtPermission.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtPermission.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtPermission.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtPermission.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtPermission.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";

            }
            proxy = null;
            htControllerPermissions = null;
            dtPermission = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds both year lists from the second table (index 1) of the GetFY dataset. From is set to
    /// the year whose text equals Session["FY"], and To to the item one position before it in list
    /// order; for example with items 2022-23, 2023-24 and the session on 2023-24, From shows
    /// 2023-24 and To shows 2022-23.
    /// </summary>
    private void ddlBindFY()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htcombo = new Hashtable();
        DataSet dscombo = new DataSet();

        htcombo.Add("Identity", "GetFY");


        dscombo = proxy.GetDataset("USP_Login", htcombo);
        if (dscombo.Tables[1].Rows.Count > 0)
        {
            ddlFromSession.DataSource = dscombo.Tables[1];
            ddlFromSession.DataTextField = "FY";
            ddlFromSession.DataValueField = "ID";
            ddlFromSession.DataBind();


            ddlToSession.DataSource = dscombo.Tables[1];
            ddlToSession.DataTextField = "FY";
            ddlToSession.DataValueField = "ID";
            ddlToSession.DataBind();

            // FindByText returns null when Session["FY"] matches no item text, so the session year
            // must be present in the GetFY list.
            ddlFromSession.Items.FindByText(Session["FY"].ToString()).Selected = true;
            ddlToSession.SelectedIndex = ddlToSession.Items.IndexOf(ddlToSession.Items.FindByText(Session["FY"].ToString())) - 1;

        }
        proxy = null;
        htcombo = null;
        dscombo = null;
    }
    /// <summary>
    /// Both branch lists share one table, so From and To offer the same branches, keyed by ID and
    /// shown by ShortCode. When no rows come back, neither list is bound.
    /// </summary>
    private void ddlBindBranch()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htcombo = new Hashtable();
        DataTable dtddl = new DataTable();

        htcombo.Add("Identity", "BindBranch");
        htcombo.Add("UserID", Session["Userid"].ToString());
        htcombo.Add("FY", Session["FY"].ToString());
        dtddl = proxy.GetTable("USP_masterBindData", htcombo);
        if (dtddl.Rows.Count > 0)
        {

            ddlFromBranch.DataSource = dtddl;
            ddlFromBranch.DataTextField = "ShortCode";
            ddlFromBranch.DataValueField = "ID";
            ddlFromBranch.DataBind();

            ddlToBranch.DataSource = dtddl;
            ddlToBranch.DataTextField = "ShortCode";
            ddlToBranch.DataValueField = "ID";
            ddlToBranch.DataBind();

            proxy = null;
            htcombo = null;
            dtddl = null;
        }
    }

    /// <summary>
    /// Loads the classes of the branch chosen in ddlFromBranch and puts a "Class" row with ID "0"
    /// first, so the list opens on a prompt and not on a real class.
    /// </summary>
    private void BindFromClass()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htClass = new Hashtable();
        DataTable dtClass = new DataTable();

        htClass.Add("Identity", "mstBindClass");
        htClass.Add("BranchID", ddlFromBranch.SelectedValue);

        dtClass = proxy.GetTable("USP_masterBindData", htClass);
        DataRow row2 = dtClass.NewRow();
        row2["Class"] = "Class";
        row2["ID"] = "0";
        dtClass.Rows.InsertAt(row2, 0);

        ddlFromClass.DataSource = dtClass;
        ddlFromClass.DataTextField = "Class";
        ddlFromClass.DataValueField = "ID";
        ddlFromClass.DataBind();

        proxy = null;
        htClass = null;
        dtClass = null;
    }

    /// <summary>
    /// Same as BindFromClass but keyed on ddlToBranch and bound to ddlToClass.
    /// </summary>
    private void BindToClass()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htClass = new Hashtable();
        DataTable dtClass = new DataTable();

        htClass.Add("Identity", "mstBindClass");
        htClass.Add("BranchID", ddlToBranch.SelectedValue);

        dtClass = proxy.GetTable("USP_masterBindData", htClass);
        DataRow row2 = dtClass.NewRow();
        row2["Class"] = "Class";
        row2["ID"] = "0";
        dtClass.Rows.InsertAt(row2, 0);

        ddlToClass.DataSource = dtClass;
        ddlToClass.DataTextField = "Class";
        ddlToClass.DataValueField = "ID";
        ddlToClass.DataBind();

        proxy = null;
        htClass = null;
        dtClass = null;
    }

    /// <summary>
    /// Despite reading ddlFromClass, this fills the target section list with the sections of that
    /// class for the session year, under a "Section"/"0" prompt row.
    /// </summary>
    private void BindClassWiseSection()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htSection = new Hashtable();
        DataTable dtSection = new DataTable();

        htSection.Add("Identity", "SectionClassWise");
        htSection.Add("ClassID", ddlFromClass.SelectedValue);
        htSection.Add("FY", Session["FY"]);

        dtSection = proxy.GetTable("Usp_MasterBindData", htSection);
        DataRow row2 = dtSection.NewRow();
        row2["Section"] = "Section";
        row2["ID"] = "0";
        dtSection.Rows.InsertAt(row2, 0);

        ddlToSec.DataSource = dtSection;
        ddlToSec.DataTextField = "Section";
        ddlToSec.DataValueField = "ID";
        ddlToSec.DataBind();

        proxy = null;
        htSection = null;
        dtSection = null;
    }

    /// <summary>
    /// Fills ddlToSec with every row of the Section master table (text column FullName), not only
    /// one class's sections; it replaces whatever BindClassWiseSection bound before.
    /// </summary>
    private void BindClassSection()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htSection = new Hashtable();
        DataTable dtSection = new DataTable();

        htSection.Add("Identity", "mstBindDD");
        htSection.Add("TableName", "Section");
        dtSection = proxy.GetTable("Usp_MasterBindData", htSection);
        DataRow row2 = dtSection.NewRow();
        row2["FullName"] = "Section";
        row2["ID"] = "0";
        dtSection.Rows.InsertAt(row2, 0);

        ddlToSec.DataSource = dtSection;
        ddlToSec.DataTextField = "FullName";
        ddlToSec.DataValueField = "ID";
        ddlToSec.DataBind();

        proxy = null;
        htSection = null;
        dtSection = null;
    }

    /// <summary>
    /// Lists students for the target year text, class and section in the order named by OrderBy and
    /// binds them to grdPrmoteTo. The procedure puts a "count" column on each row; the first row's
    /// value becomes the record count, and an empty result clears the grid and shows 0.
    /// </summary>
    private void GridStudentLoad(string OrderBy)
    {

        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htGrid = new Hashtable();
        DataTable dtGrid = new DataTable();
        DataSet dsstudentlist = new DataSet();

        htGrid.Add("Identity", "BindFromPromotionGrid");
        htGrid.Add("OrderBy", OrderBy);
        // FY is sent as the year's display text, such as "2022-23", not its ID.
        htGrid.Add("FY", ddlToSession.SelectedItem.ToString());
        htGrid.Add("ClassID", ddlToClass.SelectedValue);
        htGrid.Add("SectionID", ddlToSec.SelectedValue);
        dtGrid = proxy.GetTable("USP_masterBindData", htGrid);
        dtGrid.AsEnumerable();

        if (dtGrid.Rows.Count > 0)
        {
            grdPrmoteTo.DataSource = dtGrid;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = dtGrid.Rows[0]["count"].ToString();
        }
        else
        {
            grdPrmoteTo.DataSource = null;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = "0";

        }

        proxy = null;
        htGrid = null;
        dtGrid = null;
    }

    // To BindFee Group
    private void BindFeeGroup()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htcombo = new Hashtable();
        DataTable dtddl = new DataTable();

        htcombo.Add("Identity", "mstBindDD");
        htcombo.Add("FY", Session["FY"]);
        htcombo.Add("TableName", "FeeGroup");
        dtddl = proxy.GetTable("Usp_MasterBindData", htcombo);

        DataRow row1 = dtddl.NewRow();
        row1["FullName"] = "Select";
        row1["ID"] = 0;
        dtddl.Rows.InsertAt(row1, 0);

        ddlToFee.DataSource = dtddl;
        ddlToFee.DataTextField = "FullName";
        ddlToFee.DataValueField = "ID";
        ddlToFee.DataBind();

        proxy = null;
        htcombo = null;
        dtddl = null;
    }

    /// <summary>
    /// Queries the old fee groups of the session year from USP_SearchAdmission; the returned table
    /// is not bound to any control.
    /// </summary>
    private void BindOldFeeGroup()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htcombo = new Hashtable();
        DataTable dtddl = new DataTable();

        htcombo.Add("Identity", "OLDFEEGROUP");
        htcombo.Add("FY", Session["FY"]);

        dtddl = proxy.GetTable("USP_SearchAdmission", htcombo);


        proxy = null;
        htcombo = null;
    }

    // To GridLoad
    private void GridToStudentLoad()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htGrid = new Hashtable();
        DataTable dtGrid = new DataTable();
        DataSet dsstudentlist = new DataSet();

        htGrid.Add("Identity", "BindPromotionGrid");
        htGrid.Add("FY", ddlToSession.SelectedItem.Text);

        htGrid.Add("ClassID", ddlToClass.SelectedValue);
        htGrid.Add("SectionID", ddlToSec.SelectedValue);

        dtGrid = proxy.GetTable("USP_masterBindData", htGrid);

        if (dtGrid.Rows.Count > 0)
        {
            grdPrmoteTo.DataSource = dtGrid;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = dtGrid.Rows[0]["Count"].ToString();
        }
        else
        {
            grdPrmoteTo.DataSource = null;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = "0";
        }
        proxy = null;
        htGrid = null;
        dtGrid = null;
    }

    //To move Student
    private void MoveStudent()
    {
        DataTable dtItemTo = new DataTable();
        DataRow dr = null;
        dtItemTo.Columns.Add(new DataColumn("AdmissionID", typeof(string)));
        dtItemTo.Columns.Add(new DataColumn("AdmissionNo", typeof(string)));
        dtItemTo.Columns.Add(new DataColumn("StudentName", typeof(string)));
        dtItemTo.Columns.Add(new DataColumn("Category", typeof(string)));

        foreach (GridViewRow row in grdPrmoteFrom.Rows)
        {
            CheckBox chkChild = (CheckBox)row.FindControl("chkChildFrom");

            if (chkChild.Checked)
            {
                Label lbladmno = (Label)row.FindControl("lblIDFrom");
                Label lbladmno1 = (Label)row.FindControl("lblAdmNoFrom");
                Label lblStudentName = (Label)row.FindControl("lblStdNameFrom");
                Label lblcategory = (Label)row.FindControl("lblAdmCatFrom");
                dr = dtItemTo.NewRow();
                dr["AdmissionID"] = lbladmno.Text;
                dr["AdmissionNo"] = lbladmno1.Text;
                dr["StudentName"] = lblStudentName.Text;
                dr["Category"] = lblcategory.Text;

                dtItemTo.Rows.Add(dr);
            }
        }

        grdPrmoteTo.DataSource = dtItemTo;

        grdPrmoteTo.DataBind();
    }
    #endregion

    #region Event

    /// <summary>
    /// Both paths copy the checked students across. Branches are compared by selected ID; a move to
    /// another branch clears and enables each new admission number box, while a move within one
    /// branch disables it. All target dropdowns and the fee list are then locked.
    /// </summary>
    protected void btnMove_Click(object sender, EventArgs e)/*Moving students From Class to To Class*/
    {
        lblMsg.Style.Add("display", "none");
        if (ddlFromBranch.Text != ddlToBranch.Text)
        {

            MoveStudent();
            foreach (GridViewRow row in grdPrmoteTo.Rows)
            {
                TextBox lbladmno = (TextBox)row.Cells[0].FindControl("lblNewAdmNoTo");
                lbladmno.Enabled = true;
                lbladmno.Text = string.Empty;
            }
        }
        else
        {
            MoveStudent();
            foreach (GridViewRow row in grdPrmoteTo.Rows)
            {
                TextBox lbladmno = (TextBox)row.Cells[0].FindControl("lblNewAdmNoTo");
                lbladmno.Enabled = false;
            }
        }
        ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false; ddlToFee.Enabled = false;
    }
    /// <summary>
    /// A new source branch invalidates the class list and anything shown, so both grids are
    /// emptied.
    /// </summary>
    protected void ddlFromBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindFromClass();
        lblMsg.Style.Add("display", "none");
        grdPrmoteTo.DataSource = null;
        grdPrmoteTo.DataBind();
        grdPrmoteFrom.DataSource = null;
        grdPrmoteFrom.DataBind();
    }
    /// <summary>
    /// GridStudentLoad and BindClassWiseSection both read the just-chosen source class, so they run
    /// before the source dropdowns are locked.
    /// </summary>
    protected void ddlFromClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFromBranch.Enabled = false;
        GridStudentLoad("rollno");
        BindClassWiseSection();
        lblMsg.Style.Add("display", "none");
        grdPrmoteTo.DataSource = null;
        grdPrmoteTo.DataBind();
        grdPrmoteFrom.DataSource = null;
        grdPrmoteFrom.DataBind();
        ddlFromSec.Enabled = true;
        ddlFromClass.Enabled = false;
    }
    /// <summary>
    /// Shows the students already in the chosen target class and section with their admission
    /// number boxes disabled, then locks every branch, class and section dropdown on both sides;
    /// btnReset_Click is what unlocks them again.
    /// </summary>
    protected void ddlToSec_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridToStudentLoad();
        lblMsg.Style.Add("display", "none");
        foreach (GridViewRow row in grdPrmoteTo.Rows)
        {
            TextBox lbladmno = (TextBox)row.Cells[0].FindControl("lblNewAdmNoTo");
            lbladmno.Enabled = false;
        }
        ddlFromClass.Enabled = false;
        ddlFromBranch.Enabled = false; ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlFromSec.Enabled = false; ddlToSec.Enabled = false;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Every existing target row's new admission number box is enabled and cleared, then the target
    /// class list is rebuilt for the new branch and the branch list is locked.
    /// </summary>
    protected void ddlToBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlToClass.Enabled = true;
        foreach (GridViewRow row in grdPrmoteTo.Rows)
        {
            TextBox lbladmno = (TextBox)row.Cells[0].FindControl("lblNewAdmNoTo");
            lbladmno.Enabled = true;
            lbladmno.Text = string.Empty;
        }
        BindToClass();
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        ddlToBranch.Enabled = false;
    }
    /// <summary>
    /// Rebinds ddlToSec from the full Section table and unlocks it; Page_Load disabled it earlier
    /// in this same request.
    /// </summary>
    protected void ddlToClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSection();
        ddlToSec.Enabled = true;
        ddlToClass.Enabled = false;
        ddlToBranch.Enabled = false;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Needs UDELETE to be "True". Each checked row of grdPrmoteTo is checked through
    /// BeforeRevertCHKFeeMarksAtt, which returns three tables read as fee, attendance and marks
    /// records in that order; the first table with rows decides the message and the row is
    /// unchecked. For example, with three checked rows where only the second has fee rows, rows 1
    /// and 3 stay checked, canRevert becomes true and Revert handles just those two. If every
    /// checked row is blocked, nothing is reverted.
    /// </summary>
    protected void btnRevert_Click(object sender, EventArgs e)
    {

        if (ViewState["UDELETE"].ToString() == "True")
        {

            lblMsg.Style.Add("display", "Block");
            bool checkIfChecked = false;
            bool canRevert = false;
            foreach (GridViewRow row in grdPrmoteTo.Rows)
            {
                CheckBox chkChild = (CheckBox)row.FindControl("chkChildTo");
                if (chkChild.Checked)
                {
                    checkIfChecked = true;

                    WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                    Hashtable htCheck = new Hashtable();
                    DataSet dsCheck = new DataSet();
                    htCheck.Add("AdmissionID", ((Label)row.FindControl("lblIDTo")).Text);
                    htCheck.Add("FY", ddlToSession.SelectedItem.Text);
                    // Convert.ToInt32 throws when the target branch list has no numeric selected
                    // value, so a branch must be chosen before reverting.
                    htCheck.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                    htCheck.Add("Identity", "BeforeRevertCHKFeeMarksAtt");
                    dsCheck = proxy.GetDataset("USP_tblAdmission", htCheck);
                    if (dsCheck.Tables[0].Rows.Count == 0 && dsCheck.Tables[1].Rows.Count == 0 && dsCheck.Tables[2].Rows.Count == 0)
                    {
                        // Revert() walks every checked row of grdPrmoteTo itself after this loop;
                        // blocked rows are unchecked so it skips them.
                        canRevert = true;
                    }
                    else if (dsCheck.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("Can not Revert becouse Student Fees Exists");
                        chkChild.Checked = false;

                    }
                    else if (dsCheck.Tables[1].Rows.Count > 0)
                    {
                        ShowMessage("Can not Revert becouse Student Attendance Exists");
                        chkChild.Checked = false;

                    }
                    else if (dsCheck.Tables[2].Rows.Count > 0)
                    {
                        ShowMessage("Can not Revert becouse Student Marks Exists");
                        chkChild.Checked = false;

                    }

                    proxy = null;
                    htCheck = null;
                    dsCheck = null;
                }
            }

            // Reached when no row was checked at all; rows that were checked and then blocked
            // still count as checked.
            if (!checkIfChecked)
            {
                ShowMessage("Atleast one Student must be selected");
                return;
            }
            if (canRevert)
            {
                Revert();
            }
        }
        else
        {
            ShowMessage("Permission Denied...");
        }
    }

    /// <summary>
    /// Walks grdPrmoteTo again and sends each still-checked row to the "Revert" operation of
    /// USP_tblAdmission with the target year text and branch ID. Only positive results are added to
    /// j, so with two rows returning 1 each the message reads "1 STUDENT/S REVERTED SUCCESSFULLY"
    /// after the first and "2 STUDENT/S REVERTED SUCCESSFULLY" after the second.
    /// </summary>
    private void Revert()
    {
        bool checkIfChecked = false;
        foreach (GridViewRow row in grdPrmoteTo.Rows)
        {
            CheckBox chkChild = (CheckBox)row.FindControl("chkChildTo");
            if (chkChild.Checked)
            {
                checkIfChecked = true;

                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                Hashtable htRevert = new Hashtable();

                htRevert.Add("AdmissionID", ((Label)row.FindControl("lblIDTo")).Text);
                htRevert.Add("FY", ddlToSession.SelectedItem.Text);
                htRevert.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));

                htRevert.Add("Identity", "Revert");

                i = proxy.GetExecuteQuery("USP_tblAdmission", htRevert);
                if (i > 0)
                {
                    j = j + i;
                }

                proxy = null;
                htRevert = null;

                // Because j is a total, once one row has succeeded later rows that return 0 still
                // show the success text; the failure overlay appears only while nothing has
                // succeeded yet.
                if (j > 0)
                {
                    lblMsg.ForeColor = System.Drawing.Color.Green;
                    lblMsg.Text = j + " STUDENT/S REVERTED SUCCESSFULLY";
                    GridToStudentLoad();
                    GridStudentLoad("rolllno");
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Revert Not Successfully..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
            }
        }
        if (!checkIfChecked)
        {
            ShowMessage("Atleast one Student must be selected");

        }
    }
    /// <summary>
    /// Reloads the target class and section students and disables their admission number boxes, the
    /// same as choosing a target section.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        GridToStudentLoad();
        lblMsg.Style.Add("display", "none");
        foreach (GridViewRow row in grdPrmoteTo.Rows)
        {
            TextBox lbladmno = (TextBox)row.Cells[0].FindControl("lblNewAdmNoTo");
            lbladmno.Enabled = false;
        }

    }
    /// <summary>
    /// The class and section lists are rebound before their selections are cleared, and the source
    /// and target dropdowns, except the target section, are unlocked so the user can start over.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblRecordCount.Text = "0";
        BindToClass(); BindClassSection();
        ddlToBranch.SelectedIndex = -1;
        ddlToClass.SelectedIndex = -1;
        ddlToSec.SelectedIndex = -1;
        ddlFromSec.SelectedIndex = -1;
        ddlFromClass.SelectedIndex = -1;
        ddlFromBranch.SelectedIndex = -1;
        grdPrmoteTo.DataSource = null;
        grdPrmoteTo.DataBind();
        grdPrmoteFrom.DataSource = null;
        grdPrmoteFrom.DataBind();
        ddlToFee.SelectedIndex = -1;
        ddlToBranch.Enabled = true; ddlToClass.Enabled = true; ddlToSec.Enabled = false; ddlFromClass.Enabled = true; ddlFromBranch.Enabled = true;
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    /// <summary>
    /// msg is placed inside a single-quoted JavaScript string, so callers pass fixed texts without
    /// apostrophes. Every call uses the same type and the key "Confirmation".
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// The header links of the source grid re-sort through GridStudentLoad, which reads the target
    /// dropdowns and binds grdPrmoteTo.
    /// </summary>
    protected void lblAdmNoFrom_Click(object sender, EventArgs e)
    {

        GridStudentLoad("AdmNo");
    }
    protected void lblStdNameFrom_Click(object sender, EventArgs e)
    {

        GridStudentLoad("StdName");
    }
    protected void lblRollNoFrom_Click(object sender, EventArgs e)
    {

        GridStudentLoad("rollno");
    }
    protected void lblAdmCatFrom_Click(object sender, EventArgs e)
    {

        GridStudentLoad("Category");
    }
    /// <summary>
    /// Makes one service call for each data row to fill that row's ddltoNewFeeGroup with the
    /// session year's fee groups; if the call returns no rows, the row's list is left unbound.
    /// </summary>
    protected void grdPrmoteFrom_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htcombo = new Hashtable();
            DataTable dtddl = new DataTable();

            htcombo.Add("Identity", "mstBindDD");
            htcombo.Add("FY", Session["FY"]);
            htcombo.Add("TableName", "FeeGroup");
            dtddl = proxy.GetTable("Usp_MasterBindData", htcombo);

            DataRow row = dtddl.NewRow();

            if (dtddl.Rows.Count > 0)
            {
                DropDownList Fee = ((DropDownList)e.Row.FindControl("ddltoNewFeeGroup"));
                Fee.DataSource = dtddl;
                Fee.DataTextField = "FullName";
                Fee.DataValueField = "ID";
                Fee.DataBind();
            }
        }
    }
    /// <summary>
    /// Fills each data row's fee group list with a fresh service call, puts a "Select"/"0" item
    /// first, and preselects ddlToFee's value. If that value is not in the list, FindByValue gives
    /// null, IndexOf gives -1 and the selection is cleared.
    /// </summary>
    protected void grdPrmoteTo_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htcombo = new Hashtable();

            DataTable dtddl = new DataTable();

            htcombo.Add("Identity", "mstBindDD");
            htcombo.Add("FY", Session["FY"]);
            htcombo.Add("TableName", "FeeGroup");
            dtddl = proxy.GetTable("Usp_MasterBindData", htcombo);

            DataRow row = dtddl.NewRow();

            if (dtddl.Rows.Count > 0)
            {
                DropDownList ddlFeeGroupTo = (DropDownList)e.Row.FindControl("ddlFeeGroupTo");
                ddlFeeGroupTo.DataSource = dtddl;
                ddlFeeGroupTo.DataTextField = "FullName";
                ddlFeeGroupTo.DataValueField = "ID";
                ddlFeeGroupTo.DataBind();

                ddlFeeGroupTo.Items.Insert(0, new ListItem("Select", "0"));
                ddlFeeGroupTo.SelectedIndex = ddlFeeGroupTo.Items.IndexOf(ddlFeeGroupTo.Items.FindByValue(ddlToFee.SelectedValue));


            }
        }
    }

    /// <summary>
    /// Branches are compared here by ShortCode text, not ID. Both paths load the target students
    /// sorted by roll number; only a different target branch also enables and clears the new
    /// admission number boxes. Every dropdown, the fee list included, is then locked.
    /// </summary>
    protected void ddlToFee_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFromBranch.Enabled = false; ddlFromClass.Enabled = false; ddlFromSec.Enabled = false; ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false;
        if (ddlToBranch.SelectedItem.Text == ddlFromBranch.SelectedItem.Text)
        {
            GridStudentLoad("rollno");
        }
        else
        {
            GridStudentLoad("rollno");

            foreach (GridViewRow row in grdPrmoteTo.Rows)
            {
                TextBox lbladmno = (TextBox)row.Cells[0].FindControl("lblNewAdmNoTo");
                lbladmno.Enabled = true;
                lbladmno.Text = string.Empty;
            }
        }

        ddlToFee.Enabled = false;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// The target grid's header links re-sort through the same GridStudentLoad, keyed by the sort
    /// name each passes.
    /// </summary>
    protected void LinkAdmNoTo_Click(object sender, EventArgs e)
    {
        GridStudentLoad("Admno");
    }
    protected void lblAdmCatTo_Click(object sender, EventArgs e)
    {
        GridStudentLoad("Category");
    }
    protected void LinkStdNameTO_Click(object sender, EventArgs e)
    {
        GridStudentLoad("StdName");
    }
}
