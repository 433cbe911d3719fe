/*
 * Maintains employee master records through a web service whose GetTable, GetDataset and execute
 * calls run stored procedures chosen by an "Identity" entry in a Hashtable of named parameters. On
 * the first load the handler fills every drop-down, then lists employees page by page in
 * GridView1; picking a row loads it into a popup form with tabs for personal data, qualifications,
 * work experience and pay structure. Shared state lives in ViewState: the permission flags as
 * "True"/"False" strings, ID for the employee being edited, PageNumber and CountRecord for paging,
 * and PayGradeID for the pay group. Saving an employee must come before adding its qualifications,
 * work experience or pay heads, because those read ViewState["ID"] or PayGradeID set by the save
 * or by opening a row.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Linq;

public partial class Payroll_Employee : System.Web.UI.Page 
{
     
    #region Declaration
    /// <summary>
    /// Rows per page assumed by the paging buttons: btnGrdGO divides the stored total by it to get
    /// the page count, btnNext compares against it, and SearchGridBind sends it to the service.
    /// GridBind itself does not send a page size, so the service decides how many rows it returns
    /// for a page.
    /// </summary>
    int pageSize = 10;
    /// <summary>
    /// Page number sent only by SearchGridBind. Fields start over on every request, so the main
    /// grid keeps its page in ViewState["PageNumber"] instead of here.
    /// </summary>
    int PageNumber = 1;
    /// <summary>
    /// Characters SetBracketsPS treats as operators when it wraps the operands of a pay equation in
    /// brackets; every other character is copied through as part of an operand.
    /// </summary>
    String[] BsymbolsPD = new string[] { "/", "*", "-", "+", ")", "(" };
    string txforequation = "0";
    /// <summary>
    /// Set by GetInstututionType from the branch type the service returns. It lasts only for the
    /// current request, because each request is served by a new page object.
    /// </summary>
    string Branchtype = String.Empty;
    /// <summary>
    /// Total row count written by SearchGridBind and Countbind from the service's result.
    /// </summary>
    double count;
    #endregion

    #region Page Events
    /// <summary>
    /// Chooses the master page from the "Page" query value. This has to happen in PreInit, since
    /// ASP.NET rejects a MasterPageFile change once the control tree has been built. Only the
    /// exact, case-sensitive value "Payroll" selects the payroll layout; any other value, or no
    /// value at all, selects the general layout.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        string Page = Request.QueryString["Page"];

        if(Page=="Payroll")
        {
            this.MasterPageFile = "~/PayrollHome.master";
        }
        else
        {
            this.MasterPageFile = "~/All.master";
        }

       
    }
    /// <summary>
    /// Checks the session and, on the first GET only, fills every list and grid. Postbacks do
    /// nothing here, so list contents and the permission flags in ViewState carry over from the
    /// first load, and every event handler relies on them being there.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region Authentication
        if (Session["UserID"] != null)
        {
            // A session that has a UserID but none of the full name, financial year or user name
            // is treated as unusable and sent to login. Passing true to Redirect ends the response
            // at once, so nothing below it runs for that request.
            if (Session["FullName"] == null && Session["FY"] == null && Session["UserName"] == null)
            {
                Response.Redirect("~/Login.aspx", true);
            }

            #region Page Load
            if (!IsPostBack)
            {
                // The grid starts on page one; GridBind and the paging buttons read and change
                // this value on later postbacks.
                ViewState["PageNumber"] = 1;
                // Admins get every permission without asking the service. The flags are stored as
                // strings, and every handler tests them against exactly "True", so the spelling
                // here must not change.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    Tab1.CssClass = "Clicked";
                    Tab2.CssClass = "Initial";
                    MainView.ActiveViewIndex = 0;
                    // BindBranch has to run before BindClass further down, which reads the branch
                    // this binding leaves selected. The branch list gets no placeholder row, so
                    // its first entry is selected and also becomes the search branch for GridBind.
                    BindBranch();
                    Dropdowndepartment();
                    Dropdowndepart();
                    Dropdowndesignation();
                    Dropdowndesig();
                    Dropdownshift();
                    Dropdowngrade();
                    Dropdowncity();
                    Dropdownstate();
                    DropdownCountry();
                    Dropdownccity();
                    Dropdowncstate();
                    DropdowncCountry();
                    Relation();
                    BindPayAccountType();
                    BindOccupation();
                    dropdownbank();
                    dropdownbloodgroup();
                    DropdownReligion();
                    Dropdownservicetype();
                    Dropdowncommunity();
                    // On the first load the search box, filters and page box are all empty, so
                    // this lists page one of current employees ordered by name within the first
                    // branch.
                    GridBind("Name");
                    GridBindPS();
                    // buttonADD resets the form and shows the edit panel, but Panel1 is hidden
                    // again a few calls later, so the first load ends with the panel closed and
                    // the form in add mode.
                    buttonADD();
                    GridviewbindPS();
                    // Classes are loaded for the branch selected by BindBranch above; changing the
                    // branch later reloads them through ddlBranch_SelectedIndexChanged.
                    BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                    BindClassSection();
                    Panel1.Visible = false;
                    // PayGroup decides whether the grade list is enabled. Btnsave_Click later
                    // loads the employee's pay group and pay heads only while that list is
                    // disabled.
                    PayGroup();
                    BindQualification();
                    GetInstututionType();                
                    // Class and section stay disabled until ddlIsClassTeacher is set to "Yes",
                    // which is the rule Btnsave_Click and Update check before saving.
                    ddlClass.Enabled = false;
                    ddlSection.Enabled = false;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Users get their five flags from the service. If the lookup fails or returns
                    // no row, every flag is "False", so the view check below denies the page
                    // rather than granting it.
                    CheckPermission();
                    // Only the view flag decides whether the lists are loaded; the add, edit and
                    // delete flags are tested again in the handlers that perform those actions.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        Tab1.CssClass = "Clicked";
                        Tab2.CssClass = "Initial";
                        MainView.ActiveViewIndex = 0;
                        BindBranch();
                        Dropdowndepartment();
                        Dropdowndepart();
                        Dropdowndesignation();
                        Dropdowndesig();
                        Dropdownshift();
                        Dropdowngrade();
                        Dropdowncity();
                        Dropdownstate();
                        BindPayAccountType();
                        DropdownCountry();
                        Dropdownccity();
                        Dropdowncstate();
                        DropdowncCountry();
                        dropdownbank();
                        dropdownbloodgroup();
                        DropdownReligion();
                        Dropdownservicetype();
                        Dropdowncommunity();
                        GridBind("Name");
                        GridBindPS();
                        PayGroup();
                        buttonADD();
                        GridviewbindPS();
                        BindOccupation();
                        Relation();
                        BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                        BindClassSection();
                        BindQualification();
                        GetInstututionType();
                        Panel1.Visible = false;
                        ddlClass.Enabled = false;
                        ddlSection.Enabled = false;
                    }
                    else
                    {
                        // The denial is written as HTML into the label so it renders as a popup.
                        // None of the lists are loaded for this user, so the rest of the page
                        // stays empty.
                        this.lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>"
                                           + "<h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            #endregion Page Load
        }
        else
        {
            // With no UserID in the session, the visitor is sent to login and the response ends
            // here.
            Response.Redirect("~/Login.aspx", true);
        }
        #endregion Authentication
    }
    
    #endregion

    #region USER DEFINE FUNCTION
    /// <summary>
    /// Asks USP_login for this user's rights on the "Employee" menu, passing the user name and
    /// password held in the session. The first returned row's five columns are copied into
    /// ViewState as strings. No row, or any exception, sets all five to "False", and an exception's
    /// message is also shown in lblErrormsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "CheckPermission");
            HshIn.Add("UserName", Session["UserName"]);
            HshIn.Add("Password", Session["Password"]);
            HshIn.Add("MenuName", "Employee");

            dt = WebClient.GetTable("USP_login", HshIn);
            if (dt.Rows.Count > 0)
            {
                // ToString keeps whatever text the service returns for each right; only a value of
                // exactly "True" opens the matching action in the handlers later on.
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
            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception e)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.lblErrormsg.Text = e.Message;
        }
    }
    /// <summary>
    /// Fills the code box with the value the CheckEmpCode operation returns when a new employee is
    /// being added. A DBNull code falls back to "1"; when the service returns no row at all, the
    /// box keeps whatever text it had.
    /// </summary>
    private void FillEmpCode()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "CheckEmpCode");
            dt = WebClient.GetTable("USP_mstEmployee", HshIn);
            if (dt.Rows.Count > 0)
            {
                // The DBNull test matters because ToString on DBNull gives an empty string, which
                // would leave the code blank and make Btnsave_Click reject the save with its
                // "Enter code" message.
                if (dt.Rows[0]["EmpCode"] != null && dt.Rows[0]["EmpCode"] != DBNull.Value)
                {
                    TxtCode.Text = dt.Rows[0]["EmpCode"].ToString();
                }
                else if (dt.Rows[0]["EmpCode"] == DBNull.Value)
                {
                    TxtCode.Text = "1";
                }
                else if (TxtCode.Text == null)
                {
                    TxtCode.Text = "1";
                }
            }
            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception e)
        {
            Lblmessage.Text = e.Message;
        }
    }
    /// <summary>
    /// Same pattern as FillEmpCode for the machine code box, using the CheckEmpBMCode operation.
    /// The fallback for a DBNull value is "00000001", and with no row returned the box keeps its
    /// earlier text.
    /// </summary>
    private void FillEmpBMCode()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "CheckEmpBMCode");
            dt = WebClient.GetTable("USP_mstEmployee", HshIn);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["BMMachineCode"] != null && dt.Rows[0]["BMMachineCode"] != DBNull.Value)
                {
                    txtMachine.Text = dt.Rows[0]["BMMachineCode"].ToString();
                }
                else if (dt.Rows[0]["BMMachineCode"] == DBNull.Value)
                {
                    txtMachine.Text = "00000001";
                }
                else if (txtMachine.Text == null)
                {
                    txtMachine.Text = "00000001";
                }
            }
            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception e)
        {
            Lblmessage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Loads the classes of one branch into ddlClass and puts a "Select" row with ID "0" at the
    /// top. Index 0 therefore means no class chosen, which is how the class-teacher checks in
    /// Btnsave_Click and Update detect a missing class. An error is shown as a browser alert
    /// through ShowMessagePS and leaves the list unchanged.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {

            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindClass");
            HshIn.Add("BranchID", BranchID);
            dt = WebClient.GetTable("USP_masterBindData", HshIn);
            // The placeholder row is inserted into the table before binding, so it becomes item 0
            // and the service's rows follow in the order they were returned.
            DataRow dr = dt.NewRow(); dr["Class"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception e)
        {
            ShowMessagePS(e.Message);
        }
    }

    /// <summary>
    /// Loads every section from the master table, with no branch or class filter, under the same
    /// "Select"/"0" placeholder at index 0.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Section");
            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
            DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception e)
        {
            lblErrormsg.Text = e.Message;
        }
    }

    /// <summary>
    /// Fetches the branches this user may see in the session's financial year and binds the same
    /// table to the form's branch list and to the search filter. Without a placeholder row, both
    /// lists open on the first branch, and GridBind filters by that branch from the first load
    /// onward.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "BindBranch");
            // Session["Userid"] here and Session["UserID"] in Page_Load name the same value,
            // because ASP.NET session keys are compared without regard to case.
            HshIn.Add("UserID", Session["Userid"].ToString());
            HshIn.Add("FY", Session["FY"].ToString());
            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception e)
        {
            lblErrormsg.Text = e.Message;
        }
    }

    /// <summary>
    /// Department list for the employee form. Its "Select" placeholder sits at index 0, and
    /// Btnsave_Click refuses to save while that index is selected.
    /// </summary>
    private void Dropdowndepartment()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Department");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLdepartment.DataSource = dt;
        DDLdepartment.DataTextField = "FullName";
        DDLdepartment.DataValueField = "ID";
        DDLdepartment.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// Binds the same department table to DDldepart, the grid's department filter, under its own
    /// "--Department--" placeholder whose value is "0". GridBind passes this list's selected value
    /// on as the DepartmentID filter.
    /// </summary>
    private void Dropdowndepart()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Department");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "--Department--"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDldepart.DataSource = dt;
        DDldepart.DataTextField = "FullName";
        DDldepart.DataValueField = "ID";
        DDldepart.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Asks whether branch pay rows exist. Any returned row disables the grade list, and that
    /// disabled state is the flag Btnsave_Click tests before loading the pay group and pay heads
    /// after a save. With no rows, the grade stays selectable by hand.
    /// </summary>
    private void PayGroup()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBranchPay");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        if (dt.Rows.Count > 0)
        {
            DDLgrade.Enabled = false;
        }
        else
        {
            DDLgrade.Enabled = true;
        }

        WebClient = null;
        HshIn = null;
        dt = null;
    }


    /// <summary>
    /// Binds the designation table twice: to the form's designation list, where index 0 blocks
    /// saving, and to txtDesignation, whose selected value the work-experience section saves as
    /// JobDesc and GetWEData selects again when a row is edited.
    /// </summary>
    private void Dropdowndesignation()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Designation");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLdesignation.DataSource = dt;
        DDLdesignation.DataTextField = "FullName";
        DDLdesignation.DataValueField = "ID";
        DDLdesignation.DataBind();

        txtDesignation.DataSource = dt;
        txtDesignation.DataTextField = "FullName";
        txtDesignation.DataValueField = "ID";
        txtDesignation.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Designation filter for the employee grid, with a "--Designation--" placeholder whose value
    /// "0" is what GridBind sends when no designation is chosen.
    /// </summary>
    private void Dropdowndesig()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Designation");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "--Designation--"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDldesig.DataSource = dt;
        DDldesig.DataTextField = "FullName";
        DDldesig.DataValueField = "ID";
        DDldesig.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Shift list for the form. Btnsave_Click does not require a shift, so the placeholder value
    /// "0" is sent as ShiftID when none is picked.
    /// </summary>
    private void Dropdownshift()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Shift");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLshift.DataSource = dt;
        DDLshift.DataTextField = "FullName";
        DDLshift.DataValueField = "ID";
        DDLshift.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Grade list. It is rebound when the add popup opens and when a grid row is opened, so the
    /// previous employee's grade is dropped before GetData selects the stored grade for the new
    /// one.
    /// </summary>
    private void Dropdowngrade()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "GRADE");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLgrade.DataSource = dt;
        DDLgrade.DataTextField = "FullName";
        DDLgrade.DataValueField = "ID";
        DDLgrade.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Full city list for the permanent address. BindPCity replaces it with only the cities of the
    /// chosen state whenever DDLstate changes.
    /// </summary>
    private void Dropdowncity()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "City");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        ddlCity.DataSource = dt;
        ddlCity.DataTextField = "FullName";
        ddlCity.DataValueField = "ID";
        ddlCity.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// States for the permanent address; a change here runs DDLstate_SelectedIndexChanged, which
    /// narrows ddlCity to that state's cities.
    /// </summary>
    private void Dropdownstate()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "State");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLstate.DataSource = dt;
        DDLstate.DataTextField = "FullName";
        DDLstate.DataValueField = "ID";
        DDLstate.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Countries for the permanent address; GetData later selects the stored PCountryID by value.
    /// </summary>
    private void DropdownCountry()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Country");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLcountry.DataSource = dt;
        DDLcountry.DataTextField = "FullName";
        DDLcountry.DataValueField = "ID";
        DDLcountry.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Full city list for the current address; BindCCity narrows it to one state's cities when
    /// DDLcstate changes.
    /// </summary>
    private void Dropdownccity()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "City");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLccity.DataSource = dt;
        DDLccity.DataTextField = "FullName";
        DDLccity.DataValueField = "ID";
        DDLccity.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// States for the current address; changing it runs DDLcstate_SelectedIndexChanged and narrows
    /// DDLccity.
    /// </summary>
    private void Dropdowncstate()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "State");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLcstate.DataSource = dt;
        DDLcstate.DataTextField = "FullName";
        DDLcstate.DataValueField = "ID";
        DDLcstate.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Countries for the current address; its value is sent as CCountryID and restored by GetData.
    /// </summary>
    private void DropdowncCountry()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Country");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLccountry.DataSource = dt;
        DDLccountry.DataTextField = "FullName";
        DDLccountry.DataValueField = "ID";
        DDLccountry.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// Religion list; like the other optional lists it is not checked before saving, so the
    /// placeholder value "0" is stored when nothing is chosen.
    /// </summary>
    private void DropdownReligion()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Religion");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLreligion.DataSource = dt;
        DDLreligion.DataTextField = "FullName";
        DDLreligion.DataValueField = "ID";
        DDLreligion.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Service type list, sent by value as ServiceType and restored by value in GetData.
    /// </summary>
    private void Dropdownservicetype()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "ServiceType");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLservicetype.DataSource = dt;
        DDLservicetype.DataTextField = "FullName";
        DDLservicetype.DataValueField = "ID";
        DDLservicetype.DataBind();
        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Community list, sent by value as Community and restored by value in GetData.
    /// </summary>
    private void Dropdowncommunity()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Community");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLcommunity.DataSource = dt;
        DDLcommunity.DataTextField = "FullName";
        DDLcommunity.DataValueField = "ID";
        DDLcommunity.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// Bank list. GetData selects the stored bank by its ID, so a saved ID that no longer appears
    /// in this table makes that selection raise an exception inside GetData.
    /// </summary>
    private void dropdownbank()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "Bank");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLbank.DataSource = dt;
        DDLbank.DataTextField = "FullName";
        DDLbank.DataValueField = "ID";
        DDLbank.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Blood group list, sent by value and restored by value in GetData.
    /// </summary>
    private void dropdownbloodgroup()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "BloodGroup");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLbloodgroup.DataSource = dt;
        DDLbloodgroup.DataTextField = "FullName";
        DDLbloodgroup.DataValueField = "ID";
        DDLbloodgroup.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }


    /// <summary>
    /// Fills ddlRelation from the LivingWith table, whose value is saved as Relation. Any failure
    /// is swallowed and leaves the list as it was.
    /// </summary>
    private void Relation()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "LivingWith");
            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
            DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = 0; dt.Rows.InsertAt(dr, 0);
            ddlRelation.DataSource = dt;
            ddlRelation.DataTextField = "FullName";
            ddlRelation.DataValueField = "ID";
            ddlRelation.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {

        }

    }

    /// <summary>
    /// Fills ddlPOS, whose value is saved as ProfessionOfSpouse, from the occupation table with a
    /// "Select" row of ID 0 at the top; any failure is swallowed.
    /// </summary>
    private void BindOccupation()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "occupation");
            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);



            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPOS.DataSource = dt;
            ddlPOS.DataSource = dt;
            Int32 ro = dt.Rows.Count;
            ddlPOS.DataTextField = "FullName";
            ddlPOS.DataValueField = "ID";
            ddlPOS.DataBind();
            ddlPOS.DataTextField = "FullName";
            ddlPOS.DataValueField = "ID";
            ddlPOS.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Qualification names for the qualification entry form; GetQuliData selects one of them by
    /// QualID when an existing qualification row is edited.
    /// </summary>
    private void BindQualification()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "QUALIFICATION");
            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
            DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = 0; dt.Rows.InsertAt(dr, 0);
            ddlQualification.DataSource = dt;
            ddlQualification.DataTextField = "FullName";
            ddlQualification.DataValueField = "ID";
            ddlQualification.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Reloads the qualification grid for the employee in ViewState["ID"]. That ID exists only
    /// after a save or after opening a row; before then ToString throws on the null value, the
    /// empty catch absorbs it and the grid keeps its earlier rows.
    /// </summary>
    private void BindQualificationGrid()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindQualificationGrid");
            HshIn.Add("EmpID", ViewState["ID"].ToString());
            dt = WebClient.GetTable("USP_mstEmployee", HshIn);

            grdEmpQualification.DataSource = dt;
            grdEmpQualification.DataBind();


            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Reloads the work-experience grid for ViewState["ID"], with the same precondition as
    /// BindQualificationGrid: without a current employee the exception is swallowed and the grid is
    /// left as it was.
    /// </summary>
    private void BindWorkExperianceGrid()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindWorkExperiance");
            HshIn.Add("EmpID", ViewState["ID"].ToString());
            dt = WebClient.GetTable("USP_mstEmployee", HshIn);

            grdWorkExpe.DataSource = dt;
            grdWorkExpe.DataBind();


            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }

    #endregion

     

    #region Postings
    /// <summary>
    /// The tab handlers only switch MainView's visible view and the tab styles; no data is
    /// reloaded, so unsaved entries on other tabs stay in place.
    /// </summary>
    protected void Tab1_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Clicked";
        Tab2.CssClass = "Initial";
        MainView.ActiveViewIndex = 0;
    }
    protected void Tab2_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Clicked";
        MainView.ActiveViewIndex = 1;
    }
    /// <summary>
    /// Shows the third view and marks both styled tab buttons as not selected.
    /// </summary>
    protected void Tab3_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Initial";
        MainView.ActiveViewIndex = 2;
    }
    /// <summary>
    /// The three edit links only reopen the panel; Txtstatus records that the panel is shown, and
    /// close sets it back to "Hide".
    /// </summary>
    protected void lnkEditView1_Click(object sender, EventArgs e)
    {
        Panel1.Visible = true;
        Txtstatus.Text = "Show";
    }
    protected void lnkEditView2_Click(object sender, EventArgs e)
    {
        Panel1.Visible = true;
        Txtstatus.Text = "Show";
    }
    protected void lnkEditView3_Click(object sender, EventArgs e)
    {
        Panel1.Visible = true;
        Txtstatus.Text = "Show";
    }
    protected void imgbtnclose_Click(object sender, ImageClickEventArgs e)
    {
        close();
    }
    /// <summary>
    /// Hides the panel and clears the qualification box and the message labels. The other form
    /// fields keep their values until Reset runs.
    /// </summary>
    private void close()
    {
        Panel1.Visible = false;
        Txtstatus.Text = "Hide";
        txtQualification.Text = String.Empty;
        Labelpayhead.Text = string.Empty;
        Lblmessage.Text = string.Empty;
    }
    /// <summary>
    /// Opens the popup for a new employee. All message labels are hidden first so an earlier result
    /// does not appear over the fresh form. Without the add right, only a denial is shown and the
    /// form is left unchanged.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            
            buttonADD();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // Reset inside buttonADD has just blanked the code boxes, so these refill them from
            // the service and a new record starts with suggested codes.
            FillEmpCode();
            FillEmpBMCode(); 
            // Puts the placeholder picture back so the previous employee's photo is not shown on
            // the new form.
            imgEMP.ImageUrl = "../img/upload-image.jpg";
            Dropdowngrade();
        }
        else
        {
            this.lblErrormsg.Style.Add("display", "block");
            this.lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                     + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Puts the form into add mode: first tab, blank fields, the "Save" caption set by Reset, and
    /// no pay grade. Clearing PayGradeID before GridBindPS sends a null PayGroupID, so the
    /// pay-structure grid shows whatever the service returns for no group.
    /// </summary>
    private void buttonADD()
    {
        Tab1.CssClass = "Clicked";
        Tab2.CssClass = "Initial";
        MainView.ActiveViewIndex = 0;
        Reset();
        Panel1.Visible = true;
        Tab1.Enabled = true;
        Tab2.Enabled = true;
        Txtstatus.Text = "Show";
        ViewState["PayGradeID"] = null;
        GridBindPS();

    }
    /// <summary>
    /// Reopens the panel with both class-teacher and substitute set to "No", which also means no
    /// class or section is required for a save.
    /// </summary>
    protected void ImgbtnEdit_Click(object sender, EventArgs e)
    {
        Panel1.Visible = true;
        Tab2.Enabled = true;
        Txtstatus.Text = "Show";
        ddlIsClassTeacher.SelectedValue = "No";
        ddlIsSubsitude.SelectedValue = "No";
    }
    /// <summary>
    /// Saves or updates depending on the button caption: "Save" inserts through the code below,
    /// "Update" hands over to Update. Each failed check returns early with its message, which also
    /// skips the grid refresh at the end. Afterwards, if the grade list is disabled, the employee's
    /// pay group and pay heads are loaded for the pay-structure tab.
    /// </summary>
    protected void Btnsave_Click(object sender, EventArgs e)
    {
        Lblmessage.Style.Add("display", "block");
        try
        {
            #region save
            // Both the caption and the add right must match; a "Save" caption without the right
            // falls through to the denial message further down.
            if (Btnsave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // Required fields are checked in form order, and the first missing one stops the
                // save with its own message. Dates are only tested for being empty here; their
                // format is not checked before they reach the service.
                if (TxtCode.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                     + "<h4>Enter code !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (Txtfname.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                     + "<h4>Enter Employee Name !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }


                else if (DDLGender.SelectedValue == "Select")
                {
                    // Gender is compared by value, so this catches the placeholder only if that
                    // item's value is the text "Select".
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                    + "<h4>Please Select Gender !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (TxtMobile.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                     + "<h4>Enter Mobile !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (DDLdepartment.SelectedIndex == 0)
                {
                    // Index 0 is the "Select" row that Dropdowndepartment inserts, so this means
                    // no department has been picked.
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                     + "<h4>Please Select Department !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (DDLdesignation.SelectedIndex == 0)
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                     + "<h4>Please Select Designation !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (Txtpaddress.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please Enter Permanent Address !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (Txtaddress.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please Enter Current Address !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else if (DDLccity.SelectedIndex == 0)
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please select city in current address !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (ddlCity.SelectedIndex == 0)
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please select city in permanent address !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (DDLcstate.SelectedIndex == 0)
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please select state in current address !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (DDLstate.SelectedIndex == 0)
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please select state in permanent address !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (Txtdob.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                    + "<h4>Please Select Birth Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (Txtdoj.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                    + "<h4>Please Select Joining Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (txtQualification.Text == "")
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Please Enter Employee Qualification !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if ((ddlIsClassTeacher.SelectedValue == "Yes" && ddlClass.SelectedIndex > 0 && ddlSection.SelectedIndex > 0) || (ddlIsClassTeacher.SelectedValue == "No"))
                {

                    #region save

                    // Parameters are collected in a Hashtable keyed by stored-procedure parameter
                    // name; the "Identity" entry added further down tells USP_mstEmployee which
                    // operation to run.
                    WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
                    Hashtable HshIn = new Hashtable();

                    HshIn.Add("FY", Session["FY"]);
                    HshIn.Add("UserID", Session["UserID"]);
                    HshIn.Add("EmpCode", TxtCode.Text.Trim());
                    // Names are trimmed and stored in upper case, so " abc def " is saved as "ABC
                    // DEF".
                    HshIn.Add("EmpFullName", Txtfname.Text.ToUpper().Trim());
                    HshIn.Add("FName", Txtlname.Text.ToUpper().Trim());
                    HshIn.Add("Disease", txtDisease.Text.ToUpper().Trim());
                    HshIn.Add("MName", Txtmname.Text.ToUpper().Trim());
                    HshIn.Add("SName", txtSpouse.Text.ToUpper().Trim());
                    HshIn.Add("SpouseMobileNumber", txtPMobileNumber.Text.Trim());
                    HshIn.Add("EmeContactPerson", txtEmContactPerson.Text.ToUpper().Trim());
                    HshIn.Add("EmergencyContactNum", txtEmContectNumber.Text.Trim());
                    // Gender is sent as the displayed text, while most other lists send their ID
                    // value.
                    HshIn.Add("Gender", DDLGender.SelectedItem.Text);
                    HshIn.Add("Relation", ddlRelation.SelectedValue);
                    HshIn.Add("ProfessionOfSpouse", ddlPOS.SelectedValue);

                    // The placeholder text is replaced by an empty string so "Select" is never
                    // stored as a marital status.
                    if (DDLstatus.SelectedItem.Text == "Select")
                    {
                        HshIn.Add("MaritalStatus", "");
                    }
                    else
                    {
                        HshIn.Add("MaritalStatus", DDLstatus.SelectedItem.Text);
                    }

                    HshIn.Add("EmpEmail", Txtemail.Text.Trim());
                    HshIn.Add("EmpMobileNo1", TxtMobile.Text.Trim());
                    HshIn.Add("DepartmentID", DDLdepartment.SelectedValue);
                    HshIn.Add("DesignationID", DDLdesignation.SelectedValue);
                    HshIn.Add("Qualification", txtQualification.Text.Trim());
                    HshIn.Add("BranchID", ddlBranch.SelectedValue);
                    HshIn.Add("GradeID", DDLgrade.SelectedValue);
                    HshIn.Add("ShiftID", DDLshift.SelectedValue);
                    HshIn.Add("IsUnderFPS", ddlFps.SelectedValue);
                    HshIn.Add("Uan", txtUAN.Text.Trim());
                    // Optional dates are added only when filled, so an empty box leaves the key
                    // out of the Hashtable instead of passing an empty string. Birth and joining
                    // dates were already required above, so their tests always pass here.
                    if (Txtdob.Text != "")
                    {
                        HshIn.Add("DateBirth", Txtdob.Text.Trim());
                    }
                    if (Txtmarriage.Text != "")
                    {
                        HshIn.Add("DateMarriage", Txtmarriage.Text.Trim());
                    }
                    if (Txtdoj.Text != "")
                    {
                        HshIn.Add("DateJoining", Txtdoj.Text.Trim());
                    }
                    if (Txtleaving.Text != "")
                    {
                        HshIn.Add("DateLeaving", Txtleaving.Text.Trim());
                    }
                    HshIn.Add("ServiceType", DDLservicetype.SelectedValue);
                    HshIn.Add("Religion", DDLreligion.SelectedValue);
                    HshIn.Add("Community", DDLcommunity.SelectedValue);
                    HshIn.Add("BloodGroup", DDLbloodgroup.SelectedValue);

                    // As with marital status, the placeholder is stored as an empty string rather
                    // than the word "Select".
                    if (DDLPH.SelectedItem.Text == "Select")
                    {
                        HshIn.Add("PhysicalHandicap", "");
                    }
                    else
                    {
                        HshIn.Add("PhysicalHandicap", DDLPH.SelectedItem.Text);
                    }
                    HshIn.Add("CAddress", Txtaddress.Text.Trim());
                    HshIn.Add("CStateID", DDLcstate.SelectedValue);
                    HshIn.Add("CCityID", DDLccity.SelectedValue);
                    HshIn.Add("CCountryID", DDLccountry.SelectedValue);
                    HshIn.Add("CPinCode", Txtpincode.Text.Trim());
                    HshIn.Add("PAddress", Txtpaddress.Text.Trim());
                    HshIn.Add("PCityID", ddlCity.SelectedValue);
                    HshIn.Add("PStateID", DDLstate.SelectedValue);
                    HshIn.Add("PCountryID", DDLcountry.SelectedValue);
                    HshIn.Add("PPinCode", TxtpPincode.Text.Trim());
                    HshIn.Add("PFNo", Txtpfnumber.Text.Trim());
                    HshIn.Add("PANNo", Txtpannumber.Text.Trim());
                    HshIn.Add("ESINo", Txtesinumber.Text.Trim());
                    HshIn.Add("SalPayMode", DDLsalorypaymode.SelectedValue);

                    // Any text other than exactly "No" is stored as "Yes"; the substitute flag
                    // below follows the same rule.
                    if (ddlIsClassTeacher.SelectedItem.Text == "No")
                    {
                        HshIn.Add("IsCT", "No");
                    }
                    else
                    {
                        HshIn.Add("IsCT", "Yes");
                    }

                    if (ddlIsSubsitude.SelectedItem.Text == "No")
                    {
                        HshIn.Add("IsSubstitute", "No");
                    }
                    else
                    {
                        HshIn.Add("IsSubstitute", "Yes");
                    }

                    // Class and section are sent even for non-teachers; when a list shows its
                    // placeholder, the value sent is "0".
                    HshIn.Add("ClassID", ddlClass.SelectedValue);
                    HshIn.Add("SectionID", ddlSection.SelectedValue);


                    HshIn.Add("AadharNo", txtAadharNo.Text.Trim());
                    HshIn.Add("Bank", DDLbank.SelectedValue);
                    HshIn.Add("BankAccountNo", Txtbankaccountnumber.Text.Trim());
                    HshIn.Add("UserType", ddlUserType.SelectedValue);
                    HshIn.Add("IsIncharge", ddlincharge.SelectedValue);
                    HshIn.Add("LocationVerification", ddlLocationVerification.SelectedValue);                   
                    HshIn.Add("BMMachineCode", txtMachine.Text);
                    HshIn.Add("ResearchWork", txtResearch.Text.Trim());
                    HshIn.Add("OldEmpCode", txtOldEmpCode.Text.Trim());

                    #region Photo upload

                    // The insert operation is chosen here, but the photo checks below can still
                    // return early, and then nothing is sent to the service.
                    HshIn.Add("Identity", "Insert");
                    if (EFile.HasFile)
                    {
                        if (EFile.PostedFile != null)
                        {
                            System.Web.HttpPostedFile file = EFile.PostedFile;
                            int iLength = EFile.PostedFile.ContentLength;
                            // Size is measured in kilobytes rounded to two places. For example,
                            // 256,000 bytes is exactly 250.00 and passes, while 256,006 bytes is
                            // 250.0059, rounds to 250.01 and is rejected.
                            decimal sizeInKb = Math.Round(((decimal)EFile.PostedFile.ContentLength / 1024), 2);
                            if (sizeInKb > 250)
                            {
                                this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                  + "<h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                return;
                            }

                            // Path.GetFileName keeps only the last segment, because some browsers
                            // post the whole client path as the file name.
                            string photoFileName = Path.GetFileName(EFile.FileName);
                            // Only names whose extension maps to an image MIME type pass; see
                            // IsImageFile.
                            if (!IsImageFile(photoFileName))
                            {
                                this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                  + "<h4>Only image files can be uploaded.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                return;
                            }

                            #region Photo path generate
                            string randomString = string.Empty;
                            // The random prefix keeps two uploads with the same file name from
                            // landing on the same path on disk.
                            randomString = GetRandomAlphanumericString(5);
                            string PhotoPath = string.Empty;
                            if (photoFileName != string.Empty)
                            {
                                // The stored path and the saved file use the same prefix and name,
                                // so the database row refers to the file written below.
                                PhotoPath = "\\Media\\Photos\\" + randomString + photoFileName;
                            }
                            #endregion

                            HshIn.Add("EmpPic", PhotoPath);

                            // The file is written before the insert runs, so it is on disk even
                            // when the service then reports a duplicate.
                            EFile.SaveAs(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Photos/" + randomString + photoFileName));

                        }

                    }
                    #endregion Photo upload


                    // The procedure returns the new row's ID; any value of zero or less is
                    // reported as a duplicate employee code, name or mobile number.
                    int FID = WebClient.GetExecuteQueryWithReturnID("USP_mstEmployee", HshIn);


                    if (FID > 0)
                    {
                        // Storing the new ID lets the qualification, work-experience, print and
                        // pay actions attach to this employee without reopening it from the grid.
                        ViewState["ID"] = FID.ToString();
                        this.hdID.Value = FID.ToString();
                        this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                               + "<h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        GridBind("Name");

                    }
                    else
                    {
                        this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Employee Code /Name/Mobile No Already  Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                    WebClient = null;
                    HshIn = null;
                    #endregion Save
                }
                else
                {
                    // Reached when "Yes" is chosen for class teacher but class or section is still
                    // on its placeholder; nothing is saved and only an alert is shown.
                    ShowMessagePS("Class section must be selected out.");
                }


            }
            else if (Btnsave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // The label is cleared and shown before Update writes its own result into it.
                Lblmessage.Text = string.Empty;
                Lblmessage.Style.Add("display", "block");
                this.Update();
            }
            else
            {
                // Reached when the caption has no matching right, or when the caption is neither
                // "Save" nor "Update".
                this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                                + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            #endregion

            #region PayStructure
            // A disabled grade list means pay groups come from branch pay data (see PayGroup), so
            // the group is looked up by code and name and the pay-head list is loaded with today's
            // date as the default effective date. This also runs after a permission denial,
            // because that branch does not return.
            if (DDLgrade.Enabled == false)
            {
                GetPayGroups();
                BindPayHead();
                TxtcalenderPS.Text = DateTime.Now.ToString("dd/MM/yyyy");

            }
            #endregion PayStructure

        }
        catch (Exception ex)
        {
            // Any exception's message replaces the label text; the grid below is still rebound.
            Lblmessage.Text = ex.Message;
        }
        // Refreshes the list after every path that did not return early.
        GridBind("Name");
    }

    /// <summary>
    /// Clears the form, then refills the code boxes from the service so the next new record starts
    /// with suggested codes.
    /// </summary>
    protected void Btnreset_Click(object sender, EventArgs e)
    {
        Reset();
        FillEmpCode();
        FillEmpBMCode(); 
      }
    /// <summary>
    /// Clears only controls whose names appear among the posted form keys: text boxes become empty
    /// and drop-downs lose their selection. Controls that were not posted, such as disabled ones,
    /// keep their values. It then returns the save button to add mode and unlocks the branch list.
    /// </summary>
    private void Reset()
    {
        //To Clear all the Textboxes
        foreach (string str in Request.Form)
        {
            // FindControl is called with each posted key, and only text boxes and drop-downs found
            // that way are touched; other posted fields are skipped.
            if (this.Page.FindControl(str) is TextBox)
            {
                var textBox = (TextBox)this.Page.FindControl(str);
                textBox.Text = string.Empty;
            }
            else if (this.Page.FindControl(str) is DropDownList)
            {
                var dropDown = (DropDownList)this.Page.FindControl(str);
                // A value of -1 clears the selection, so the list renders its first item, which is
                // the placeholder in most lists on this page.
                dropDown.SelectedIndex = -1;
            }
        }
        Lblmessage.Text = string.Empty;
        Btnsave.Text = "Save";
        ddlBranch.Enabled = true;
    }
    #endregion

    #region Grid Functions
    /// <summary>
    /// Lists employees through the GridBind operation, passing the search text, sort key, search
    /// branch, department and designation filters and a page number. The service returns one page;
    /// the count column of its first row holds the total across all pages, and that total is kept
    /// in ViewState for the paging buttons.
    /// </summary>
    private void GridBind(string OrderBy)
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("Identity", "GridBind");
        // The leaving radio switches the list between former employees ("1") and current ones
        // ("0").
        if (rbLeave.Checked == true)
        {
            HshIn.Add("Leaving", "1");
        }
        else
        {
            HshIn.Add("Leaving", "0");
        }


        HshIn.Add("search", TxtSearch.Text.Trim());
        HshIn.Add("OrderBy", OrderBy);
        HshIn.Add("BranchID", ddlSerachBranch.SelectedValue);

        int typedPage;
        // A typed page number takes priority when it parses and is not "0"; otherwise the page
        // stored in ViewState is used. For example, "3" in the box lists page 3 even if ViewState
        // holds 1, while "abc" or an empty box falls back to ViewState.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            HshIn.Add("PageNumber", typedPage);
        }
        else
        {
            HshIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }


        if (DDldepart.SelectedValue == "Select")
        {
            HshIn.Add("DepartmentID", "");
        }
        else
        {
            HshIn.Add("DepartmentID", DDldepart.SelectedValue);
        }

        if (DDldesig.SelectedValue == "Select")
        {
            HshIn.Add("DesignationID", "");
        }
        else
        {
            HshIn.Add("DesignationID", DDldesig.SelectedValue);
        }

        dt = WebClient.GetTable("USP_mstEmployee", HshIn);
        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();
            // Every returned row carries the same total, so row 0 is enough. With 23 matches the
            // label shows 23, and btnGrdGO then allows pages 1 to 3 at ten per page.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            // An empty result is still bound so the rows of the previous search disappear, and the
            // stored total becomes 0.
            GridView1.DataSource = dt;
            GridView1.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Opening a row needs no right; the edit right is checked only when Btnsave_Click runs with
    /// the "Update" caption. Deleting checks the delete right before anything is removed.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            Tab1.CssClass = "Clicked";
            Tab2.CssClass = "Initial";
            MainView.ActiveViewIndex = 0;
            string id = e.CommandArgument.ToString();
            // ViewState["ID"] becomes the employee every later update, print, qualification and
            // work-experience action works on.
            ViewState["ID"] = id;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Lblmessage.Text = string.Empty;
            ddlBranch.Enabled = true;
            imgEMP.ImageUrl = "../img/upload-image.jpg";

            // Rebinding grades first drops any earlier selection before GetData selects this
            // employee's stored grade.
            Dropdowngrade();
            this.hdID.Value = id.ToString();
            GetData(Convert.ToInt32(id));
           
        }
        if (e.CommandName == "Deletes")
        {
            this.lblErrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
                GridBind("Name");
            }
            else
            {
                this.lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                 + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    
    }

    /// <summary>
    /// Loads one work-experience row into the entry boxes and switches their button to "Update";
    /// btnSaveWorkE_Click then updates the row whose ID grdWorkExpe_RowCommand stored in hdQualId.
    /// Any error is swallowed and the boxes keep their values.
    /// </summary>
    private void GetWEData(int ID)
    {
        try
        {

            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet Ds = new DataSet();

            HshIn.Add("ID", ID);
            HshIn.Add("Identity", "GetWEData");
            Ds = WebClient.GetDataset("USP_mstEmployee", HshIn);
            if (Ds.Tables[0].Rows.Count > 0)
            {
                txtOrganization.Text = Ds.Tables[0].Rows[0]["Employer"].ToString();
                txtDesignation.SelectedValue = Ds.Tables[0].Rows[0]["JobDesc"].ToString();
                txtFrom.Text = Ds.Tables[0].Rows[0]["FromDate"].ToString();
                txtTo.Text = Ds.Tables[0].Rows[0]["ToDate"].ToString();
                txtStartSalary.Text = Ds.Tables[0].Rows[0]["StartSalary"].ToString();
                txtLastSalary.Text = Ds.Tables[0].Rows[0]["LastSalary"].ToString();
                txtReason.Text = Ds.Tables[0].Rows[0]["ReasonForLeaving"].ToString();
                btnSaveWorkE.Text = "Update";
            }

            WebClient = null;
            HshIn = null;
            Ds = null;
        }
        catch (Exception)
        {

        }


    }
    /// <summary>
    /// Loads one qualification row into its entry boxes and switches btnAddQual to "Update"; the
    /// row's ID was already stored in hdQualId by grdEmpQualification_RowCommand. Errors are
    /// swallowed.
    /// </summary>
    private void GetQuliData(int ID)
    {
        try
        {

            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet Ds = new DataSet();

            HshIn.Add("ID", ID);
            HshIn.Add("Identity", "GetQuliData");
            Ds = WebClient.GetDataset("USP_mstEmployee", HshIn);
            if (Ds.Tables[0].Rows.Count > 0)
            {
                ddlQualification.SelectedValue = Ds.Tables[0].Rows[0]["QualID"].ToString();
                txtboard.Text = Ds.Tables[0].Rows[0]["QualFrom"].ToString();
                txtYearofpass.Text = Ds.Tables[0].Rows[0]["QualYear"].ToString();
                txtSubjects.Text = Ds.Tables[0].Rows[0]["Subject"].ToString();
                txtMarks.Text = Ds.Tables[0].Rows[0]["Percentage"].ToString();
                btnAddQual.Text = "Update";
            }

            WebClient = null;
            HshIn = null;
            Ds = null;
        }
        catch (Exception)
        {

        }


    }
    /// <summary>
    /// Loads one employee for editing. The dataset holds four tables in a fixed order: the employee
    /// row, the pay group name, qualifications and work experience. List selections are set by
    /// value, and a stored value missing from its list raises an exception; the catch shows its
    /// message, fields after that point keep their old values and the caption stays unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {

            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet Ds = new DataSet();

            HshIn.Add("ID", ID);
            // The search branch is sent along with the ID, so the row is looked up within the
            // branch chosen in the grid filter.
            HshIn.Add("BranchID", ddlSerachBranch.SelectedValue);

            HshIn.Add("Identity", "GetData");
            Ds = WebClient.GetDataset("USP_mstEmployee", HshIn);
            if (Ds.Tables[0].Rows.Count > 0)
            {
                ddlBranch.SelectedValue = Ds.Tables[0].Rows[0]["BranchID"].ToString();
                txtMachine.Text = Ds.Tables[0].Rows[0]["BMMachineCode"].ToString();
                txtQualification.Text = Ds.Tables[0].Rows[0]["Qualification"].ToString();              
                TxtCode.Text = Ds.Tables[0].Rows[0]["EmpCode"].ToString();
                Txtmname.Text = Ds.Tables[0].Rows[0]["MName"].ToString();
                Txtfname.Text = Ds.Tables[0].Rows[0]["EmpFullName"].ToString();
                Txtlname.Text = Ds.Tables[0].Rows[0]["FName"].ToString();
                txtSpouse.Text = Ds.Tables[0].Rows[0]["SName"].ToString();
                txtUAN.Text = Ds.Tables[0].Rows[0]["Uan"].ToString();
                DDLGender.SelectedValue = Ds.Tables[0].Rows[0]["Gender"].ToString();
                // Marital status is stored as text, so it is matched against item text rather than
                // value; text that matches no item leaves the current selection.
                for (int i = 0; i < DDLstatus.Items.Count; i++)
                {
                    if (DDLstatus.Items[i].Text == Ds.Tables[0].Rows[0]["MaritalStatus"].ToString())
                    {
                        DDLstatus.SelectedIndex = i;
                        break;
                    }
                }
                txtEmContectNumber.Text = Ds.Tables[0].Rows[0]["EmergencyContactNum"].ToString();
                txtDisease.Text = Ds.Tables[0].Rows[0]["Disease"].ToString();
                txtResearch.Text = Ds.Tables[0].Rows[0]["ResearchWork"].ToString();
                ddlPOS.SelectedValue = Ds.Tables[0].Rows[0]["ProfessionOfSpouse"].ToString();
                ddlRelation.SelectedValue = Ds.Tables[0].Rows[0]["Relation"].ToString();
                txtEmContactPerson.Text = Ds.Tables[0].Rows[0]["EmeContactPerson"].ToString();
                txtPMobileNumber.Text = Ds.Tables[0].Rows[0]["SpouseMobileNumber"].ToString();
                Txtemail.Text = Ds.Tables[0].Rows[0]["EmpEmail"].ToString();
                TxtMobile.Text = Ds.Tables[0].Rows[0]["EmpMobileNo1"].ToString();
                DDLbloodgroup.SelectedValue = Ds.Tables[0].Rows[0]["BloodGroup"].ToString();
                DDLdepartment.SelectedValue = Ds.Tables[0].Rows[0]["DepartmentID"].ToString();
                DDLdesignation.SelectedValue = Ds.Tables[0].Rows[0]["DesignationID"].ToString();
                DDLshift.SelectedValue = Ds.Tables[0].Rows[0]["ShiftID"].ToString();
                DDLgrade.SelectedValue = Ds.Tables[0].Rows[0]["GradeID"].ToString();
                Txtaddress.Text = Ds.Tables[0].Rows[0]["CAddress"].ToString();
                DDLccity.SelectedValue = Ds.Tables[0].Rows[0]["CCityID"].ToString();
                DDLcstate.SelectedValue = Ds.Tables[0].Rows[0]["CStateID"].ToString();
                DDLccountry.SelectedValue = Ds.Tables[0].Rows[0]["CCountryID"].ToString();
                Txtpincode.Text = Ds.Tables[0].Rows[0]["CPinCode"].ToString();
                txtOldEmpCode.Text = Ds.Tables[0].Rows[0]["OldEmpCode"].ToString();
                Txtdob.Text = Ds.Tables[0].Rows[0]["DateBirth"].ToString();
                Txtmarriage.Text = Ds.Tables[0].Rows[0]["DateMarriage"].ToString();
                Txtdoj.Text = Ds.Tables[0].Rows[0]["DateJoining"].ToString();
                Txtleaving.Text = Ds.Tables[0].Rows[0]["DateLeaving"].ToString();

                Txtpaddress.Text = Ds.Tables[0].Rows[0]["PAddress"].ToString();
                ddlCity.SelectedValue = Ds.Tables[0].Rows[0]["PCityID"].ToString();
                DDLstate.SelectedValue = Ds.Tables[0].Rows[0]["PStateID"].ToString();
                DDLcountry.SelectedValue = Ds.Tables[0].Rows[0]["PCountryID"].ToString();
                TxtpPincode.Text = Ds.Tables[0].Rows[0]["PPinCode"].ToString(); 

                DDLservicetype.SelectedValue = Ds.Tables[0].Rows[0]["ServiceType"].ToString();
                DDLreligion.SelectedValue = Ds.Tables[0].Rows[0]["Religion"].ToString();
                DDLcommunity.SelectedValue = Ds.Tables[0].Rows[0]["Community"].ToString();
                ddlIsSubsitude.SelectedValue = Ds.Tables[0].Rows[0]["IsSubstitute"].ToString();
                ddlUserType.SelectedValue = Ds.Tables[0].Rows[0]["UserType"].ToString();
                ddlincharge.SelectedValue = Ds.Tables[0].Rows[0]["IsIncharge"].ToString();
                ddlLocationVerification.SelectedValue = Ds.Tables[0].Rows[0]["LocationVerification"].ToString();
                txtAadharNo.Text = Ds.Tables[0].Rows[0]["AadharNo"].ToString();
                // Section is set before the class list is rebound, since the section list does not
                // depend on branch.
                ddlSection.SelectedValue = Ds.Tables[0].Rows[0]["sectionid"].ToString();
                // Classes are rebound for the employee's branch before the class is chosen;
                // DataBind replaces the items, so a class selected earlier would be lost.
                BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                ddlClass.SelectedValue = Ds.Tables[0].Rows[0]["ClassID"].ToString();
                // Any stored value other than "Yes" counts as "No", and class and section are
                // enabled only for class teachers, matching
                // ddlIsClassTeacher_SelectedIndexChanged.
                ddlIsClassTeacher.SelectedValue = Ds.Tables[0].Rows[0]["IsCT"].ToString() == "Yes" ? "Yes" : "No";
                ddlClass.Enabled = ddlIsClassTeacher.SelectedValue == "Yes";
                ddlSection.Enabled = ddlClass.Enabled;
                // Table 1 holds the pay group name; with no row the pay group box keeps its
                // earlier text.
                DataTable dt1 = Ds.Tables[1];
                if (dt1.Rows.Count > 0)
                {
                    txtPayGroupsPS.Text = Ds.Tables[1].Rows[0]["FullName"].ToString();

                }
                BindPayHead();
                // The employee's grade is used as the pay group for the structure grid, and
                // keeping it in PayGradeID makes later pay-structure saves go to the same group.
                GridBindPSUpdate(Ds.Tables[0].Rows[0]["GradeID"].ToString());
                ViewState["PayGradeID"] = Ds.Tables[0].Rows[0]["GradeID"].ToString();

                // Tables 2 and 3 are bound as returned, so their columns must match the grids'
                // bound fields.
                grdEmpQualification.DataSource = Ds.Tables[2];
                grdEmpQualification.DataBind();

                grdWorkExpe.DataSource = Ds.Tables[3];
                grdWorkExpe.DataBind();
                for (int i = 0; i < DDLPH.Items.Count; i++)
                {
                    if (DDLPH.Items[i].Text == Ds.Tables[0].Rows[0]["PhysicalHandicap"].ToString())
                    {
                        DDLPH.SelectedIndex = i;
                        break;
                    }
                }
                Txtpfnumber.Text = Ds.Tables[0].Rows[0]["PFNo"].ToString();
                Txtpannumber.Text = Ds.Tables[0].Rows[0]["PANNo"].ToString();
                Txtesinumber.Text = Ds.Tables[0].Rows[0]["ESINo"].ToString();
                // Pay mode is first matched by item text and then selected again by value from the
                // same stored field.
                for (int i = 0; i < DDLsalorypaymode.Items.Count; i++)
                {
                    if (DDLsalorypaymode.Items[i].Text == Ds.Tables[0].Rows[0]["SalPayMode"].ToString())
                    {
                        DDLsalorypaymode.SelectedIndex = i;
                        break;
                    }
                }

                DDLsalorypaymode.SelectedValue = Ds.Tables[0].Rows[0]["SalPayMode"].ToString();
                if (Ds.Tables[0].Rows[0]["SalPayMode"].ToString() == "")
                {
                    Txtbankaccountnumber.Text = Ds.Tables[0].Rows[0]["BankAccountNo"].ToString();
                    DDLbank.SelectedValue = Ds.Tables[0].Rows[0]["Bank"].ToString();
                }
                Txtbankaccountnumber.Text = Ds.Tables[0].Rows[0]["BankAccountNo"].ToString();
                DDLbank.SelectedValue = Ds.Tables[0].Rows[0]["Bank"].ToString();

                ddlFps.SelectedValue = Ds.Tables[0].Rows[0]["IsUnderFPS"].ToString();
                txtOldEmpCode.Text = Ds.Tables[0].Rows[0]["OldEmpCode"].ToString();

                // A null photo URL leaves the placeholder picture that GridView1_RowCommand set
                // before calling this method.
                if (Ds.Tables[0].Rows[0]["PhotoURl"] != DBNull.Value)
                {
                    imgEMP.ImageUrl = Ds.Tables[0].Rows[0]["PhotoURl"].ToString();
                }
                // Switching the caption makes the next click on Btnsave an update of
                // ViewState["ID"] instead of an insert.
                Btnsave.Text = "Update";
            }
            WebClient = null;
            HshIn = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            Lblmessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Deletes one work-experience row. The service returns the number of affected rows, and zero
    /// or less is reported as "Record Used".
    /// </summary>
    private void DeleteWeData(int ID)
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        HshIn.Add("ID", ID);
        HshIn.Add("Identity", "DeleteWorkExperiance");
        int i = WebClient.GetExecuteQuery("USP_mstEmployee", HshIn);
        if (i > 0)
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                            + "<h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        WebClient = null;
        HshIn = null;
    }

    /// <summary>
    /// Deletes one qualification row with the same result handling as DeleteWeData; the caller
    /// rebinds the grid afterwards.
    /// </summary>
    private void DeleteQuliData(int ID)
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        HshIn.Add("ID", ID);
        HshIn.Add("Identity", "DeleteQuliData");
        int i = WebClient.GetExecuteQuery("USP_mstEmployee", HshIn);
        if (i > 0)
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                            + "<h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        WebClient = null;
        HshIn = null;
    }

    /// <summary>
    /// Deletes an employee by ID and rebinds the list. A return of zero or less, such as when the
    /// service refuses the delete, is shown as the record being in use.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        HshIn.Add("ID", ID);
        HshIn.Add("Identity", "Delete");
        int i = WebClient.GetExecuteQuery("USP_mstEmployee", HshIn);
        if (i > 0)
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                            + "<h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        WebClient = null;
        HshIn = null;
        GridBind("Name");
    }

    private void Update()
    {
        // Same class-teacher rule as a new save: "Yes" needs both class and section beyond the
        // placeholder, "No" needs neither.
        if ((ddlIsClassTeacher.SelectedValue == "Yes" && ddlClass.SelectedIndex > 0 && ddlSection.SelectedIndex > 0) || (ddlIsClassTeacher.SelectedValue == "No"))
        {

        // ViewState["ID"] comes from GridView1_RowCommand or an earlier save; Convert.ToInt32
        // gives 0 when it is missing.
        Int32 ID = Convert.ToInt32(ViewState["ID"]);
        string EmpCode = TxtCode.Text;
        // Only the names are upper-cased and trimmed; most other text fields are sent as typed.
        string EmpFullName = Txtfname.Text.ToUpper().Trim(); ;
        string MName = Txtmname.Text.ToUpper().Trim();
        string Fname = Txtlname.Text.ToUpper().Trim();
        string SpouseName = txtSpouse.Text.ToUpper().Trim();
        string Gender = DDLGender.SelectedItem.Text;
        string MaritalStatus = DDLstatus.SelectedItem.Text;
        string Email = Txtemail.Text;
        string Mobile = TxtMobile.Text;
        string EmContectNumber = txtEmContectNumber.Text.Trim();
        string EmContactPerson = txtEmContactPerson.Text.Trim();
        string PMobileNumber = txtPMobileNumber.Text.Trim();
        string txtDiseaseC = txtDisease.Text.Trim();
        string ProfessionOfSpouse = ddlPOS.SelectedValue;
        string Relation = ddlRelation.SelectedValue;
        string DepartmentID = DDLdepartment.SelectedValue;
        string DesignationID = DDLdesignation.SelectedValue;
        string FY = Session["FY"].ToString();
        int UserID = Convert.ToInt32(Session["BranchID"]);
        string GradeID = DDLgrade.SelectedValue;
        string ShiftID = DDLshift.SelectedValue;
        string DateBirth = Txtdob.Text;
        string DateMarriage = Txtmarriage.Text;
        string DateJoining = Txtdoj.Text;
        string DateLeaving = Txtleaving.Text;
        string ServiceType = DDLservicetype.SelectedValue;
        string Religion = DDLreligion.SelectedValue;
        string Community = DDLcommunity.SelectedValue;
        string BloodGroup = DDLbloodgroup.SelectedValue;
        string PhysicalHandicap = DDLPH.SelectedItem.Text;
        string Caddress = Txtaddress.Text;
        string Cstate = DDLcstate.SelectedValue;
        string Ccity = DDLccity.SelectedValue;
        string Ccountry = DDLccountry.SelectedValue;
        string Cpincode = Txtpincode.Text;
        string Paddress = Txtpaddress.Text;
        string Pcity = ddlCity.SelectedValue;
        string Pstate = DDLstate.SelectedValue;
        string Pcountry = DDLcountry.SelectedValue;
        string Ppincode = TxtpPincode.Text;
        string Pfnumber = Txtpfnumber.Text;
        string Pannumber = Txtpannumber.Text;
        string Esinumber = Txtesinumber.Text;
        string Salarypaymode = DDLsalorypaymode.SelectedValue;
        string Bank = DDLbank.SelectedValue;
        string Bankaccountnumber = Txtbankaccountnumber.Text;
        string UserType = ddlUserType.SelectedValue;

        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();

        HshIn.Add("Identity", "Update");
        HshIn.Add("ID", ID);
        HshIn.Add("EmpCode", EmpCode);
        HshIn.Add("EmpFullName", EmpFullName);
        HshIn.Add("MName", MName);
        HshIn.Add("FName", Fname);
        HshIn.Add("SName", SpouseName);
        HshIn.Add("Gender", Gender);
        HshIn.Add("EmergencyContactNum", EmContectNumber);
        HshIn.Add("EmeContactPerson", EmContactPerson);
        HshIn.Add("SpouseMobileNumber", PMobileNumber);
        HshIn.Add("Disease", txtDiseaseC);
        HshIn.Add("ProfessionOfSpouse", ProfessionOfSpouse);
        HshIn.Add("Relation", Relation);
        // Marital status, handicap and pay mode are left out of the parameters when their selected
        // value is "Select", rather than sent as empty text as the insert does.
        if (DDLstatus.SelectedValue != "Select")
        {
            HshIn.Add("MaritalStatus", MaritalStatus);
        }
        HshIn.Add("EmpEmail", Email);
        HshIn.Add("EmpMobileNo1", Mobile);
        HshIn.Add("DepartmentID", DepartmentID);
        HshIn.Add("DesignationID", DesignationID);
        HshIn.Add("Qualification", txtQualification.Text.Trim());
        HshIn.Add("BranchID", ddlBranch.SelectedValue);
        HshIn.Add("GradeID", GradeID);
        HshIn.Add("ShiftID", ShiftID);
        // Birth date is always sent, even when empty, while the other dates below are added only
        // when filled.
        HshIn.Add("DateBirth", DateBirth);
        HshIn.Add("Uan", txtUAN.Text.Trim());
        if (Txtmarriage.Text != "")
        {
            HshIn.Add("DateMarriage", DateMarriage);
        }
        if (Txtdoj.Text != "")
        {
            HshIn.Add("DateJoining", DateJoining);
        }
        if (Txtleaving.Text != "")
        {
            HshIn.Add("DateLeaving", DateLeaving);
        }
        HshIn.Add("ServiceType", ServiceType);
        HshIn.Add("Religion", Religion);
        HshIn.Add("Community", Community);
        HshIn.Add("BloodGroup", BloodGroup);
        if (DDLPH.SelectedValue != "Select")
        {
            HshIn.Add("PhysicalHandicap", PhysicalHandicap);
        }
        HshIn.Add("CAddress", Caddress);
        HshIn.Add("CStateID", Cstate);
        HshIn.Add("CCityID", Ccity);
        HshIn.Add("CCountryID", Ccountry);
        HshIn.Add("CPinCode", Cpincode);
        HshIn.Add("PAddress", Paddress);
        HshIn.Add("PCityID", Pcity);
        HshIn.Add("PStateID", Pstate);
        HshIn.Add("PCountryID", Pcountry);
        HshIn.Add("PPinCode", Ppincode);
        HshIn.Add("PFNo", Pfnumber);
        HshIn.Add("PANNo", Pannumber);
        HshIn.Add("ESINo", Esinumber);
        HshIn.Add("IsIncharge", ddlincharge.SelectedValue);
        HshIn.Add("ResearchWork", txtResearch.Text.Trim());
        HshIn.Add("LocationVerification", ddlLocationVerification.SelectedValue);
        HshIn.Add("IsUnderFPS", ddlFps.SelectedValue);
        if (DDLsalorypaymode.SelectedValue != "Select")
        {
            HshIn.Add("SalPayMode", Salarypaymode);
        }
        HshIn.Add("Bank", Bank);
        HshIn.Add("BankAccountNo", Bankaccountnumber);

        HshIn.Add("BMMachineCode", txtMachine.Text);

        if (ddlIsClassTeacher.SelectedItem.Text == "No")
        {
            HshIn.Add("IsCT", "No");
        }
        else
        {
            HshIn.Add("IsCT", "Yes");
        }

        if (ddlIsSubsitude.SelectedItem.Text == "No")
        {
            HshIn.Add("IsSubstitute", "No");
        }
        else
        {
            HshIn.Add("IsSubstitute", "Yes");
        }
        // User type is sent from the displayed text. "Accounts" is stored as "Account", and any
        // text not listed here, the placeholder included, is stored as "Other".
        if (ddlUserType.SelectedItem.Text == "Admin")
        {
            HshIn.Add("UserType", "Admin");
        }
        else if (ddlUserType.SelectedItem.Text == "User")
        {
            HshIn.Add("UserType", "User");
        }
        else if (ddlUserType.SelectedItem.Text == "Principal")
        {
            HshIn.Add("UserType", "Principal");
        }
        else if (ddlUserType.SelectedItem.Text == "Chairman")
        {
            HshIn.Add("UserType", "Chairman");
        }
        else if (ddlUserType.SelectedItem.Text == "Teacher")
        {
            HshIn.Add("UserType", "Teacher");
        }
        else if (ddlUserType.SelectedItem.Text == "Management")
        {
            HshIn.Add("UserType", "Management");
        }
        else if (ddlUserType.SelectedItem.Text == "Accounts")
        {
            HshIn.Add("UserType", "Account");
        }
        else
        {
            HshIn.Add("UserType", "Other");
        }
        // Class and section are sent whatever the class-teacher choice; with placeholders
        // selected, they carry "0".
        HshIn.Add("ClassID", ddlClass.SelectedValue);
        HshIn.Add("SectionID", ddlSection.SelectedValue);
        HshIn.Add("AadharNo", txtAadharNo.Text.Trim());
        HshIn.Add("OldEmpCode", txtOldEmpCode.Text.Trim());

        #region Photo upload

        // A new photo is optional on update; when none is chosen, EmpPic is not sent at all.
        if (EFile.HasFile)
        {
            if (EFile.PostedFile != null)
            {
                System.Web.HttpPostedFile file = EFile.PostedFile;
                int iLength = EFile.PostedFile.ContentLength;
                // Same 250 KB limit as a new record: 256,000 bytes gives 250.00 and passes,
                // 256,006 bytes gives 250.01 and is rejected before anything is written.
                decimal sizeInKb = Math.Round(((decimal)EFile.PostedFile.ContentLength / 1024), 2);
                if (sizeInKb > 250)
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>"
                      + "<h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }

                string photoFileName = Path.GetFileName(EFile.FileName);
                if (!IsImageFile(photoFileName))
                {
                    this.Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>"
                      + "<h4>Only image files can be uploaded.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }

                byte[] ImageByte = new byte[iLength];
                file.InputStream.Read(ImageByte, 0, iLength);

                #region Photo path generate
                string randomString = string.Empty;
                // A fresh random prefix is used, so a replaced photo is saved under a new name
                // rather than over the previous file.
                randomString = GetRandomAlphanumericString(5);
                string PhotoPath = string.Empty;
                if (photoFileName != string.Empty)
                {
                    PhotoPath = "\\Media\\Photos\\" + randomString + photoFileName;
                }
                #endregion

                HshIn.Add("EmpPic", PhotoPath);

                // The file is written before the update runs, and the path stored in EmpPic names
                // the same prefixed file.
                EFile.SaveAs(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Photos/" + randomString + photoFileName));

            }

        }
        #endregion Photo upload

        // The return is a count of affected rows; zero or less is reported as a duplicate employee
        // code, name or mobile number.
        int i = WebClient.GetExecuteQuery("USP_mstEmployee", HshIn);
        if (i > 0)
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                            + "<h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBind("Name");
        }
        else
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Employee Code /Name/Mobile No Already  Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        WebClient = null;
        HshIn = null;
        }
        else
        {
            ShowMessagePS("Class section must be selected out.");
        }

    }
    /// <summary>
    /// Search button: rebinds with the current filters without resetting the page number.
    /// </summary>
    protected void BtnGO_Click(object sender, EventArgs e)
    {
        GridBind("Name");
    }
    /// <summary>
    /// Sets the grid's own page index and rebinds; the service is still asked for the page held in
    /// ViewState or typed in the page box.
    /// </summary>
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        GridBind("Name");
    }
    /// <summary>
    /// Runs the Search operation with the search text, the pageSize field and page 1 from the
    /// PageNumber field, and keeps the total from the first row's count column. With no rows the
    /// grid is not rebound, so its previous rows stay visible.
    /// </summary>
    private void SearchGridBind()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("search", TxtSearch.Text.Trim());
        HshIn.Add("pageSize", pageSize);
        HshIn.Add("PageNumber", PageNumber);
        HshIn.Add("Identity", "Search");
        dt = WebClient.GetTable("USP_mstEmployee", HshIn);
        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();
            ViewState["Count"] = dt.Rows[0]["count"];
            count = Convert.ToInt32(ViewState["Count"]);
        }
        else
        {
            ViewState["Count"] = 0;
        }
        WebClient = null;
        HshIn = null;
        dt = null;
    }
    /// <summary>
    /// Reads a single count from the Countbind operation into the count field and
    /// ViewState["Count"], then rebinds the main grid.
    /// </summary>
    private void Countbind()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        HshIn.Add("Identity", "Countbind");
        HshIn.Add("TableName", "Bank");
        count = Convert.ToDouble(WebClient.GetScalerValue("USP_mstEmployee", HshIn));
        ViewState["Count"] = count;
        WebClient = null;
        HshIn = null;
        GridBind("Name");
    }
    #endregion
    protected void DDLsalorypaymode_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Hides the calendar once a date has been picked.
    /// </summary>
    protected void CalendarAddition_SelectionChanged(object sender, EventArgs e)
    {
        CalendarAddition.Visible = false;
    }
    /// <summary>
    /// Closes the popup and clears the hidden employee ID and both child grids. ViewState["ID"] is
    /// kept, so printing or child saves still refer to the last employee opened.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Panel1.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");
        hdID.Value = "";
        grdEmpQualification.DataSource = null;
        grdEmpQualification.DataBind();
        grdWorkExpe.DataSource = null;
        grdWorkExpe.DataBind();
    }
    /// <summary>
    /// Copies the current address into the permanent one. Setting Text on a drop-down selects the
    /// item with that value, so the permanent city, state and country take the current ones' IDs; a
    /// city ID missing from ddlCity after a state filter raises an exception.
    /// </summary>
    protected void btnCopyaddress_Click(object sender, EventArgs e)
    {
        Txtpaddress.Text = Txtaddress.Text;
        ddlCity.Text = DDLccity.Text;
        DDLstate.Text = DDLcstate.Text;
        DDLcountry.Text = DDLccountry.Text;
        TxtpPincode.Text = Txtpincode.Text;
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");
    }
    /// <summary>
    /// Changing the search branch returns to page one and clears the page box, so GridBind takes
    /// the page from ViewState.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind("Name");
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to a typed page after checking it against the page count. For example, 25 records at
    /// 10 per page give Ceiling(2.5) = 3 pages: "3" is accepted, while "4" is ignored without a
    /// message. Non-numeric text makes Convert.ToInt32 throw, and its message is shown.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        this.lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The total comes from ViewState["CountRecord"], written by the last GridBind, so
                // the count reflects the filters of the last search.
                Double pages = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(pageSize);
                Double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind("Name");
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                  + "<h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }

    }

    /// <summary>
    /// Clearing the page box makes GridBind use the page in ViewState. Page 1 is the lower limit,
    /// so Prev on the first page does nothing.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind("Name");
            }

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// The page is advanced only while the total divided by the current page, rounded up, is above
    /// pageSize. With 25 records: page 1 gives 25 and page 2 gives 13, both above 10, so Next moves
    /// on; page 3 gives 9, so Next stops there.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;

            Double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            Double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > pageSize)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;

                GridBind("Name");
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #region userdefined
    /// <summary>
    /// Reloads the classes for the newly chosen branch so a class teacher can only pick classes of
    /// that branch.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none"); BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
    }
    /// <summary>
    /// Switching back to current employees rebinds without resetting the page number.
    /// </summary>
    protected void rbNormal_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none"); GridBind("Name");
    }
    /// <summary>
    /// Switching to former employees rebinds with the leaving flag set; the page number is kept.
    /// </summary>
    protected void rbLeave_CheckedChanged(object sender, EventArgs e)
    {
        GridBind("Name");
        lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        Labelpayhead.Style.Add("display", "none");
    }
    /// <summary>
    /// A new designation filter returns the list to page one and clears the page box before
    /// rebinding.
    /// </summary>
    protected void DDldesig_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind("Name"); lblContentMessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
    }
    /// <summary>
    /// A new department filter returns the list to page one and clears the page box before
    /// rebinding.
    /// </summary>
    protected void DDldepart_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind("Name");
        lblContentMessage.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            Lblmessage.Style.Add("display", "none");
    }
    #region Pay Structure
    /// <summary>
    /// Looks up the pay grade for the employee by code and name and shows its name. Its ID goes
    /// into PayGradeID, which btnSavePS_Click and GridBindPS send as PayGroupID. With no row, both
    /// the box and PayGradeID keep their earlier values; errors show in Lblmessage.
    /// </summary>
    public void GetPayGroups()
    {
        try
        {

            DataTable dt = new DataTable();
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            HshIn.Add("Identity", "BindGrade");
            HshIn.Add("EmpCode", TxtCode.Text.Trim());
            HshIn.Add("EmpFullName", Txtfname.Text.Trim());
            dt = WebClient.GetTable("USP_mstEmployee", HshIn);
            if (dt.Rows.Count > 0)
            {
                txtPayGroupsPS.Text = dt.Rows[0]["FullName"].ToString();               
                ViewState["PayGradeID"] = dt.Rows[0]["ID"].ToString();
            }
        }
        catch (Exception ex)
        {
            Lblmessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Lists the pay-structure rows of the group in PayGradeID. With no rows the grid is bound to
    /// null so an earlier group's rows disappear.
    /// </summary>
    private void GridBindPS()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "GridBindI");
            HshIn.Add("PayGroupID", ViewState["PayGradeID"]);
            dt = WebClient.GetTable("USP_mstPayStructure", HshIn);
            if (dt.Rows.Count > 0)
            {
                GridViewPS1.DataSource = dt;
                GridViewPS1.DataBind();
            }
            else
            {
                GridViewPS1.DataSource = null;
                GridViewPS1.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblmessagePS.Text = ex.Message;
        }

    }

    /// <summary>
    /// Lists the pay-structure rows of the given group, used by GetData with the employee's grade.
    /// Unlike GridBindPS, it leaves the grid as it was when no rows come back.
    /// </summary>
    public void GridBindPSUpdate(string PayGroupID)
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "GridBindI");
            HshIn.Add("PayGroupID", PayGroupID);
            dt = WebClient.GetTable("USP_mstPayStructure", HshIn);
            if (dt.Rows.Count > 0)
            {
                GridViewPS1.DataSource = dt;
                GridViewPS1.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblmessagePS.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the pay-head list with a "Select" row of ID "0" at the top; GetDataPS later selects an
    /// existing row's head by value.
    /// </summary>
    private void BindPayHead()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("Identity", "BindPayHead");
        dt = WebClient.GetTable("USP_mstPayStructure", HshIn);
        DataRow dr = dt.NewRow(); dr["PayDesc"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLPayCodePS.DataSource = dt;
        DDLPayCodePS.DataTextField = "PayDesc";
        DDLPayCodePS.DataValueField = "ID";
        DDLPayCodePS.DataBind();
    }
    /// <summary>
    /// Reads pay heads through USP_MstPayHeads. Table 1 fills Gview, with its first column hidden,
    /// only when table 0 has rows, and the first row of table 0 supplies the PayCode shown in
    /// TxtServerFormula.
    /// </summary>
    private void GridviewbindPS()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataSet Ds = new DataSet();
        HshIn.Add("Identity", "Gridviewbind");
        Ds = WebClient.GetDataset("USP_MstPayHeads", HshIn);
        if (Ds.Tables[0].Rows.Count > 0)
        {
            Gview.DataSource = Ds.Tables[1];
            Gview.Columns[0].Visible = false;
            Gview.DataBind();

        }
        if (Ds.Tables[0].Rows.Count > 0)
        {
            TxtServerFormula.Text = Ds.Tables[0].Rows[0]["PayCode"].ToString();
        }
    }
    #endregion pay structure        
    #region pay structure
    /// <summary>
    /// Edit loads a pay-structure row into the form and reopens the popup; delete needs the delete
    /// right.
    /// </summary>
    protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Edits")
        {
            lblContentMessage.Style.Add("display", "none");
            lblmessagePS.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");

            string id = e.CommandArgument.ToString();
            // The pay head is locked while editing, so an update changes only the date, equation,
            // active state and employee; Clear unlocks it.
            DDLPayCodePS.Enabled = false;
            ViewState["PSID"] = id;
            GetDataPS(Convert.ToInt32(id));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

        }
        if (e.CommandName == "Deletes")
        {
            this.lblmessagePS.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                DeletePS(Convert.ToInt32(id));

            }
            else
            {
                this.lblmessagePS.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                                + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one pay-structure row into the form, stores its ID in lblIDPS for UpdatePS and
    /// switches the button to "Update". With no row, the form is left unchanged.
    /// </summary>
    private void GetDataPS(int ID)
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("ID", ID);
        HshIn.Add("Identity", "GetEmployeePayHeadData");
        dt = WebClient.GetTable("USP_mstPayStructure", HshIn);
        if (dt.Rows.Count > 0)
        {
            TxtcalenderPS.Text = dt.Rows[0]["EffectiveDate"].ToString();
            DDLPayCodePS.SelectedValue = dt.Rows[0]["PayHeadID"].ToString();
            TxtPayEquationPS.Text = dt.Rows[0]["PayEquation"].ToString();
            lblIDPS.Text = dt.Rows[0]["ID"].ToString();
            // The active flag arrives as text, and only "True" ticks the box.
            if (dt.Rows[0]["Active"].ToString() == "True")
            {
                ChkActivePS.Checked = true;
            }
            else
            {
                ChkActivePS.Checked = false;
            }
            // The common/individual radio decides whether the employee selector is shown; in
            // individual mode the row's EmpID is selected and must exist in ddlEmployeePS.
            if (rbCommon.Checked == true)
            {
                ddlEmployeePS.Visible = false;
                lblEmpNamePS.Visible = false;
            }
            else
            {
                ddlEmployeePS.Visible = true;
                lblEmpNamePS.Visible = true;
                ddlEmployeePS.SelectedValue = dt.Rows[0]["EmpID"].ToString();
            }
            btnSavePS.Text = "Update";
        }
    }
    /// <summary>
    /// Deletes one pay-structure row and reports the result; the grid is not rebound here, so
    /// callers refresh whatever list they show.
    /// </summary>
    private void DeletePS(int ID)
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        HshIn.Add("Identity", "Delete");
        HshIn.Add("ID", ID);
        int i = WebClient.GetExecuteQuery("USP_mstPayStructure", HshIn);
        if (i > 0)
        {
            lblmessagePS.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                             + "<h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblmessagePS.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Record Can Not Be Deleted!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Updates the row whose ID GetDataPS put into lblIDPS. Active is sent as 1 or 0, and the
    /// bracketed equation from txtforequationPS goes along with the raw one.
    /// </summary>
    private void UpdatePS()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        HshIn.Add("ID", lblIDPS.Text);
        HshIn.Add("EffectiveDate", TxtcalenderPS.Text);
        HshIn.Add("PayHeadID", DDLPayCodePS.SelectedValue);
        HshIn.Add("PayEquation", TxtPayEquationPS.Text);
        if (ChkActivePS.Checked == true)
        {
            HshIn.Add("Active", 1);
        }
        else
        {
            HshIn.Add("Active", 0);
        }
        HshIn.Add("TxtForEquation", txtforequationPS.Text);
        HshIn.Add("EmpID", ddlEmployeePS.SelectedValue);

        HshIn.Add("Identity", "Update");
        int i = WebClient.GetExecuteQuery("USP_mstPayStructure", HshIn);
        if (i > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                            + "<h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBindPS();
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                         + "<h4>Record Not Updated !</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Returns the pay-structure form to add mode with today's date, an equation of "0", active
    /// ticked and no head or employee selected.
    /// </summary>
    private void Clear()
    {
        TxtcalenderPS.Text = DateTime.Now.ToString("dd/MM/yyyy");
        DDLPayCodePS.SelectedIndex = -1;
        TxtPayEquationPS.Text = "0";
        ChkActivePS.Checked = true;
        lblmsg.Text = string.Empty;
        lblmessagePS.Text = string.Empty;
        btnSavePS.Text = "Save";
        DDLPayCodePS.Enabled = true;
        ddlEmployeePS.SelectedIndex = -1;
    }
    /// <summary>
    /// Rewrites a pay equation with brackets around the operands that follow its operators and puts
    /// the result in txtforequationPS. For example, "A+B*C" becomes "A+(B)*(C)", and "A+B*C-D"
    /// becomes "A+(B)*(C)-(D)".
    /// </summary>
    private void SetBracketsPS(String v)
    {

        string TxtforequationPS = string.Empty;

        Int32 Rank = 0;
        char[] Values = v.ToCharArray();
        foreach (char letter in Values)
        {
            // Each operator flips Rank. From 0 or 1 it writes the operator and opens a bracket,
            // closing the open one first when Rank is 1; from 2 it closes, writes the operator and
            // opens again.
            if (BsymbolsPD.Contains(letter.ToString())) // check for Symbols
            {
                if (Rank < 2) // Check for Previous Bracket
                {
                    if (Rank == 1)
                    {
                        TxtforequationPS = TxtforequationPS + ")";

                    }
                    TxtforequationPS = TxtforequationPS + letter + "(";
                    Rank = 2;
                }
                else // Same line Previous Bracket()()()
                {
                    TxtforequationPS = TxtforequationPS + ")" + letter;
                    if (Rank == 2)
                    {
                        TxtforequationPS = TxtforequationPS + "(";
                    }
                    Rank = 1;
                }

            }
            else
            {
                TxtforequationPS = TxtforequationPS + letter; // Append letters

            }
        }
        // Any bracket still open at the end is closed, so the brackets written always balance.
        if (Rank == 2 || Rank == 1) // check for Last bracket
        {
            TxtforequationPS = TxtforequationPS + ")";
        }
        // Empty pairs appear when two operators follow each other, as in "A*-B" → "A*()-(B)" →
        // "A*-(B)".
        txtforequationPS.Text = TxtforequationPS.Replace("()", "");

    }

    /// <summary>
    /// Shows the pay-structure grid and reloads it for the group in PayGradeID.
    /// </summary>
    protected void ddlPayGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblmessagePS.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        GridViewPS1.Visible = true;
        GridBindPS();
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the alert's
    /// string literal. Registering under the fixed key "Confirmation" means a second call in the
    /// same request is ignored and only the first alert appears.
    /// </summary>
    private void ShowMessagePS(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(),
                                              "Confirmation", script, true);
    }
    /// <summary>
    /// Common mode shows the group's structure grid after reloading it.
    /// </summary>
    protected void rbCommon_CheckedChanged(object sender, EventArgs e)
    {
        GridBindPS();
        GridViewPS1.Visible = true;
        lblContentMessage.Style.Add("display", "none");
        lblmessagePS.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Individual mode hides the group grid without reloading anything.
    /// </summary>
    protected void rbInd_CheckedChanged(object sender, EventArgs e)
    {
        GridViewPS1.Visible = false;
        lblContentMessage.Style.Add("display", "none");
        lblmessagePS.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Inserts a pay-structure row when the caption is "Save" and the add right is held, or hands
    /// over to UpdatePS when the edit right is held; otherwise a denial is shown.
    /// </summary>
    protected void btnSavePS_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        if (btnSavePS.Text == "Save")
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
                Hashtable HshIn = new Hashtable();
                // PayGradeID is set by GetPayGroups or GetData and cleared by buttonADD; when it
                // is null, the row is sent with a null PayGroupID.
                HshIn.Add("PayGroupID", ViewState["PayGradeID"]);
                HshIn.Add("EffectiveDate", TxtcalenderPS.Text);
                HshIn.Add("PayHeadID", DDLPayCodePS.SelectedValue);
                HshIn.Add("PayEquation", TxtPayEquationPS.Text);
                if (ChkActivePS.Checked == true)
                {
                    HshIn.Add("Active", 1);
                }
                else
                {
                    HshIn.Add("Active", 0);
                }
                HshIn.Add("TxtForEquation", txtforequationPS.Text);


                // Common mode sends EmpID "0" in place of a selected employee; individual mode
                // sends ddlEmployeePS's value.
                if (rbCommon.Checked == true)
                {
                    HshIn.Add("EmpID", "0");
                }
                else
                {
                    HshIn.Add("EmpID", ddlEmployeePS.SelectedValue);
                }

                HshIn.Add("Identity", "Insert");
                int i = WebClient.GetExecuteQuery("USP_mstPayStructure", HshIn);
                if (i > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                                             + "<h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridBindPS();
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                            + "<h4>Record Not Saved!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                   + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        else
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                UpdatePS();
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                   + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Resets the pay-structure form to add mode.
    /// </summary>
    protected void btnResetPS_Click(object sender, EventArgs e)
    {
        Clear();
    }
    #endregion Pay Structure

    /// <summary>
    /// Same edit and delete handling as GridView2_RowCommand for GridViewPS1; after a delete it
    /// rebinds the employee list, not the pay-structure grid.
    /// </summary>
    protected void GridViewPS1_RowCommand1(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblContentMessage.Style.Add("display", "none");
            lblmessagePS.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");


            string id = e.CommandArgument.ToString();
            DDLPayCodePS.Enabled = false;
            ViewState["PSID"] = id;
            GetDataPS(Convert.ToInt32(id));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

        }
        if (e.CommandName == "Deletes")
        {
            this.lblmessagePS.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                DeletePS(Convert.ToInt32(id));
                GridBind("Name");

            }
            else
            {
                this.lblmessagePS.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                                                + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    /// <summary>
    /// "Yes" enables class and section; any other choice clears and disables them, so the save
    /// checks need no class or section.
    /// </summary>
    protected void ddlIsClassTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlIsClassTeacher.Text == "Yes")
        {
            Lblmessage.Style.Add("display", "none");
            lblContentMessage.Style.Add("display", "none");
            lblmessagePS.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");
            ddlSection.Enabled = true;
            ddlClass.Enabled = true;
        }
        else
        {
            Lblmessage.Style.Add("display", "none");
            lblContentMessage.Style.Add("display", "none");
            lblmessagePS.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");
            // A value of -1 drops the selection, so the lists fall back to their "Select" items
            // and send "0" on save.
            ddlClass.SelectedIndex = -1;
            ddlSection.SelectedIndex = -1;
            ddlSection.Enabled = false;
            ddlClass.Enabled = false;
        }
    }

    /// <summary>
    /// Decides from the file extension through MimeMapping: "photo.JPG" maps to image/jpeg and
    /// passes, "notes.pdf" maps to application/pdf and fails. A null or empty name fails before the
    /// lookup is made.
    /// </summary>
    private static bool IsImageFile(string fileName)
    {
        return !string.IsNullOrEmpty(fileName)
            && MimeMapping.GetMimeMapping(fileName).StartsWith("image/", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds a string by picking each character at random from the 26 upper-case letters, 26
    /// lower-case letters and 10 digits. The result is used as a photo file-name prefix, so only
    /// letters and digits can appear in it.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        char[] chars = new char[8];
        var random = new Random();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = alphanumericCharacters[random.Next(alphanumericCharacters.Length)];
        }
        return new string(chars);

    }
    /// <summary>
    /// Appends a message with the current time to a daily text file in a fixed folder, creating the
    /// folder and the file when missing. The file is named from today's date in dd-MM-yy form, so
    /// one file collects a day's entries. Any failure is swallowed, so logging never interrupts the
    /// caller.
    /// </summary>
    private void WriteOnlineLog(string message)
    {
        try
        {
            string path = "C:\\\\OnlineFeeLog";
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            path = path + "\\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!System.IO.File.Exists(path))
            {
                System.IO.File.Create(path).Dispose();
            }
            using (System.IO.StreamWriter writer = System.IO.File.AppendText(path))
            {
                writer.WriteLine(message + " " + DateTime.Now.ToString());
                writer.Flush();
                writer.Close();
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Opens the employee form report for ViewState["ID"] and the selected branch. Passing false to
    /// Redirect lets the request finish normally instead of ending it at once. Without an opened or
    /// saved employee, ViewState["ID"] is null and ToString throws.
    /// </summary>
    protected void btnPrintInfo_Click(object sender, EventArgs e)
    {
        string StrUrl = HttpContext.Current.Request.Url.Authority;

        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmployeeForm&EmpID=" + ViewState["ID"].ToString() + "&BranchID=" + ddlBranch.SelectedValue, false);

    }
    /// <summary>
    /// Adds or updates a qualification of the employee in ViewState["ID"], depending on the caption
    /// GetQuliData sets. Any non-positive ID from the service shows "Already Exists". Both paths
    /// end by running the client function OnClickLbrad with the stored tab name, so the page
    /// returns to the tab in use after the postback.
    /// </summary>
    protected void btnAddQual_Click(object sender, EventArgs e)
    {
        if (btnAddQual.Text == "Save")
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();

            HshIn.Add("EmpID", ViewState["ID"].ToString());
            HshIn.Add("QualID", ddlQualification.SelectedValue);
            HshIn.Add("QualYear", txtYearofpass.Text.Trim());
            HshIn.Add("QualFrom", txtboard.Text.ToUpper().Trim());
            HshIn.Add("Percentage", txtMarks.Text.ToUpper().Trim());
            HshIn.Add("Subject", txtSubjects.Text.ToUpper().Trim());
            HshIn.Add("Identity", "SaveQualification");
            int ID = WebClient.GetExecuteQueryWithReturnID("USP_mstEmployee", HshIn);
            if (ID > 0)
            {
                BindQualificationGrid();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Already Exists');", true);
            }
        }
        else if (btnAddQual.Text == "Update")
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();

            HshIn.Add("EmpID", ViewState["ID"].ToString());
            HshIn.Add("QualID", ddlQualification.SelectedValue);
            HshIn.Add("QualYear", txtYearofpass.Text.Trim());
            HshIn.Add("QualFrom", txtboard.Text.ToUpper().Trim());
            HshIn.Add("Percentage", txtMarks.Text.ToUpper().Trim());
            HshIn.Add("Subject", txtSubjects.Text.ToUpper().Trim());
            // hdQualId holds the row chosen in grdEmpQualification_RowCommand.
            // grdWorkExpe_RowCommand writes the same field, so the last edit clicked in either
            // grid decides which ID is sent.
            HshIn.Add("ID", hdQualId.Value);
            HshIn.Add("Identity", "UpdateQualification");
            int ID = WebClient.GetExecuteQueryWithReturnID("USP_mstEmployee", HshIn);
            if (ID > 0)
            {
                BindQualificationGrid();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Already Exists');", true);
            }
        }

        // The tab name is encoded so quotes in it cannot break out of the script's string literal.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Edit loads the chosen qualification into the form; delete needs the delete right and rebinds
    /// the grid. The tab script runs in both cases to keep the user on the qualification tab.
    /// </summary>
    protected void grdEmpQualification_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Editq")
        {
            string id = e.CommandArgument.ToString();
            hdQualId.Value = id;
            GetQuliData(Convert.ToInt32(id));
        }
        if (e.CommandName == "Deleteq")
        {
            this.lblErrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                DeleteQuliData(Convert.ToInt32(id));
                BindQualificationGrid();
            }
            else
            {
                this.lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                 + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Adds or updates a work-experience row for ViewState["ID"], depending on the caption
    /// GetWEData sets. The grid is rebound only when the service returns a positive ID; otherwise
    /// nothing is shown.
    /// </summary>
    protected void btnSaveWorkE_Click(object sender, EventArgs e)
    {
        if (btnSaveWorkE.Text == "Save")
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            HshIn.Add("EmpID", ViewState["ID"].ToString());
            HshIn.Add("Employer", txtOrganization.Text.Trim());
            HshIn.Add("FromDate", txtFrom.Text.Trim());
            HshIn.Add("ToDate", txtTo.Text.ToUpper().Trim());
            HshIn.Add("LastSalary", txtLastSalary.Text.ToUpper().Trim());
            HshIn.Add("StartSalary", txtStartSalary.Text.ToUpper().Trim());
            HshIn.Add("JobDesc", txtDesignation.SelectedValue);
            HshIn.Add("ReasonForLeaving", txtReason.Text.ToUpper().Trim());
            HshIn.Add("Identity", "SaveWorkExperiance");
            int ID = WebClient.GetExecuteQueryWithReturnID("USP_mstEmployee", HshIn);
            if (ID > 0)
            {
                BindWorkExperianceGrid();
            }
        }
        else if (btnSaveWorkE.Text == "Update")
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            HshIn.Add("EmpID", ViewState["ID"].ToString());
            HshIn.Add("Employer", txtOrganization.Text.Trim());
            HshIn.Add("FromDate", txtFrom.Text.Trim());
            HshIn.Add("ToDate", txtTo.Text.ToUpper().Trim());
            HshIn.Add("LastSalary", txtLastSalary.Text.ToUpper().Trim());
            HshIn.Add("StartSalary", txtStartSalary.Text.ToUpper().Trim());
            HshIn.Add("JobDesc", txtDesignation.SelectedValue);
            HshIn.Add("ReasonForLeaving", txtReason.Text.ToUpper().Trim());
            // The row ID comes from hdQualId, the same hidden field the qualification grid writes,
            // so it holds whichever row was last opened for editing.
            HshIn.Add("Id", hdQualId.Value);
            HshIn.Add("Identity", "UpdateWorkExperiance");
            int ID = WebClient.GetExecuteQueryWithReturnID("USP_mstEmployee", HshIn);
            if (ID > 0)
            {
                BindWorkExperianceGrid();
            }
        }

        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Edit loads the chosen work-experience row; delete needs the delete right and rebinds the
    /// grid. The tab script keeps the user on the same tab after the postback.
    /// </summary>
    protected void grdWorkExpe_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditW")
        {
            string id = e.CommandArgument.ToString();
            hdQualId.Value = id;
            GetWEData(Convert.ToInt32(id));
        }
        if (e.CommandName == "DeleteW")
        {
            this.lblErrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                DeleteWeData(Convert.ToInt32(id));
                BindWorkExperianceGrid();
            }
            else
            {
                this.lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                 + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    #region Extra

    /// <summary>
    /// Reads the institution type and relabels both city fields: "School" shows "City", "College"
    /// shows "District", and any other value leaves the labels as the markup sets them. The type is
    /// also kept in Branchtype for the rest of the request.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "GetBranchType");
        dt = WebClient.GetTable("USP_masterBindData", HshIn);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
            if (dt.Rows[0]["BranchType"].ToString() == "School")
            {
                lblCity.Text = "City";
                lblPCity.Text = "City";
            }
            else if (dt.Rows[0]["BranchType"].ToString() == "College")
            {
                lblCity.Text = "District";
                lblPCity.Text = "District";
            }
        }
    }


    /// <summary>
    /// Reloads the current-address city list with only the cities of the state chosen in DDLcstate,
    /// under a "Select" row of ID "0". Errors are swallowed and the list keeps its items.
    /// </summary>
    private void BindCCity()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDDStateWise");
            HshIn.Add("StateID", DDLcstate.SelectedValue);
            HshIn.Add("TableName", "City");

            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
            DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
            DDLccity.DataSource = dt;
            DDLccity.DataTextField = "FullName";
            DDLccity.DataValueField = "ID";
            DDLccity.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reloads the permanent-address city list with only the cities of the state chosen in
    /// DDLstate, under the same placeholder. Errors are swallowed.
    /// </summary>
    private void BindPCity()
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDDStateWise");
            HshIn.Add("StateID", DDLstate.SelectedValue);
            HshIn.Add("TableName", "City");

            dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
            DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();

            WebClient = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Fills the salary pay-mode list from the PAYACCOUNT table under a "Select" row whose value is
    /// "0".
    /// </summary>
    private void BindPayAccountType()
    {
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "mstBindDD");
        HshIn.Add("TableName", "PAYACCOUNT");
        dt = WebClient.GetTable("Usp_MasterBindData", HshIn);
        DataRow dr = dt.NewRow(); dr["FullName"] = "Select"; dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        DDLsalorypaymode.DataSource = dt;
        DDLsalorypaymode.DataTextField = "FullName";
        DDLsalorypaymode.DataValueField = "ID";
        DDLsalorypaymode.DataBind();

        WebClient = null;
        HshIn = null;
        dt = null;
    }



    #endregion

    #region Events

    /// <summary>
    /// A new permanent-address state narrows ddlCity to that state's cities, dropping the earlier
    /// city choice.
    /// </summary>
    protected void DDLstate_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindPCity();
    }
    /// <summary>
    /// A new current-address state narrows DDLccity to that state's cities.
    /// </summary>
    protected void DDLcstate_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindCCity();
    }
    #endregion

    #region ExtraGrid

    /// <summary>
    /// The column header buttons only change the sort key passed to GridBind; the filters and page
    /// number stay as they are.
    /// </summary>
    protected void Code_Click(object sender, EventArgs e)
    {
        GridBind("Code");
    }


    protected void Name_Click(object sender, EventArgs e)
    {
        GridBind("Name");
    }

  

    #endregion ExtragridEvent
}
