/*
 * Loads the recipient lists for a messaging page: classes, sections and students filtered by
 * admission, registration, gender, attendance or app status, and staff by department. On the first
 * request, Page_Load checks the session and fills five permission flags in ViewState. Admins get
 * all flags set, and other users get them from the login procedure. It then fills the branch,
 * template, class, section, category, route and department lists and reads the branch's messaging
 * settings. Each lookup puts named parameters, led by an Identity key, into a Hashtable, calls the
 * SMS service client and binds the returned table to a list or grid. The student queries first
 * turn checked grid rows into comma lists held in instance fields. Every service call except
 * BindArea's sits in a try block that passes the error text to ShowMessage instead of throwing.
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
using System.IO;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.Profile;

public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// Server-control fields tied by ID to the page markup. Each name has to match a control ID
    /// there, or the field stays null and the first use throws.
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    protected global::System.Web.UI.WebControls.HiddenField ImgUrl;
    protected global::System.Web.UI.WebControls.HiddenField PdfUrl;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.Label lblBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.Label lblSelect;
    protected global::System.Web.UI.WebControls.DropDownList ddlSelect;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlAdmissionCategory;
    protected global::System.Web.UI.WebControls.RadioButton rbwhatsapp;
    protected global::System.Web.UI.WebControls.RadioButton rbApp;
    protected global::System.Web.UI.WebControls.RadioButton rbSms;
    protected global::System.Web.UI.WebControls.RadioButton rbBoth;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.RadioButton rbStudent;
    protected global::System.Web.UI.WebControls.RadioButton rbStaff;
    protected global::System.Web.UI.WebControls.DropDownList ddlStaff;
    protected global::System.Web.UI.WebControls.DropDownList ddldept;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.WebControls.CheckBox chkMTM;
    protected global::System.Web.UI.WebControls.Label lblTemplate;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.GridView grdClass;
    protected global::System.Web.UI.WebControls.GridView grdSection;
    protected global::System.Web.UI.WebControls.GridView grdData;
    protected global::System.Web.UI.WebControls.GridView grdDataDefaulter;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.GridView grdEmployee;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtMessageBody;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Button Upload;
    protected global::System.Web.UI.WebControls.Label lblAttachment;
    protected global::System.Web.UI.WebControls.Label lblAttachmentVal;
    protected global::System.Web.UI.WebControls.Image NormalImage;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.WebControls.Label lblMobile;
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
    protected global::System.Web.UI.WebControls.Label Label10;
    protected global::System.Web.UI.WebControls.TextBox txtCountCharacter;
    protected global::System.Web.UI.WebControls.Label Label9;
    protected global::System.Web.UI.WebControls.TextBox txtMessageCount;
    protected global::System.Web.UI.WebControls.Button btnSend;
    protected global::System.Web.UI.WebControls.Button btnSend2;
    protected global::System.Web.UI.WebControls.TextBox txtResponse;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    #region [Defining Global Variables]
    private String api = "";
    private Int32 i = 0;
    String MessageMatter = "";
    /// <summary>
    /// CheckedSection, CheckedClasses and CheckedStudent are comma lists built by SelectedSection,
    /// SelectedClasses and SelectedStudent. As instance fields they start empty on every request,
    /// because a new page object serves each request. Each builder appends to the current value, so
    /// each should run once per request before its list is read.
    /// </summary>
    String CheckedSection = "";
    String CheckedClasses = "";
    string CheckedStudent = "";
    /// <summary>
    /// Filled only by GetAPI. As a plain field it keeps a value only in a request where GetAPI has
    /// run, unlike the ViewState copy GetAPI also stores.
    /// </summary>
    String CountryCode = "";
    #endregion
    #region ..........Page Load.............
    //-------------- Page Load Start ------------------------ //
    protected void Page_Load(object sender, EventArgs e)
    {
        #region [Check the Session]
        // Once UserID is present, the code below also calls ToString on UserType (and on FY in
        // BindBranch), so those session entries must be set as well.
        if (Session["UserID"] != null)
        {
            #region [Page level permission checking ]
            // Binding runs only on the first request. On postback the lists, grids and flags come
            // back from view state, and binding again here would wipe the user's checks and
            // selections before the event handlers read them.
            if (!IsPostBack)
            {
                // ToUpper makes the role test ignore case, so "admin" matches too. Admins get all
                // five flags without a service call. A UserType that is neither ADMIN nor USER
                // matches no branch, so nothing is bound and no message is shown.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    ddlStaff.Enabled = false;
                    ddldept.Enabled = false;
                    // BindBranch has to run before BindClass and GetAPI, because both read
                    // ddlBranch.SelectedValue. That value is empty until the list has items, and
                    // after DataBind it is the first branch's ID.
                    BindBranch();
                    BindTemplate();
                    BindClass();
                    BindSection();
                    BindAdmissionCategory();
                    BindRoute();
                    GetAPI();
                    // The date is stored as day/month/year text. BindEmp, GetAbsentStudent and
                    // GetLateStudent send this text to the procedure without parsing it, so the
                    // procedure receives exactly this layout.
                    txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    GetMacAddress();
                    GetIPAddress();
                    Binddept();
                }
                else
                {
                    if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Every path through CheckPermission writes all five flags: from the first
                        // row, or "False" when there is no row or on error. The UVIEW read below
                        // therefore never meets a null. The test is an exact match on "True",
                        // which is what a bit value gives through ToString.
                        CheckPermission();
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            ddlStaff.Enabled = false;
                            ddldept.Enabled = false;
                            BindBranch();
                            BindTemplate();
                            BindClass();
                            BindSection();
                            BindAdmissionCategory();
                            BindRoute();
                            GetAPI();
                            txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                            GetMacAddress();
                            GetIPAddress();
                            Binddept();
                        }
                        else
                        {
                            lblContentMessage.ForeColor = System.Drawing.Color.Red;
                            lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                        }
                    }
                }
            }
            #endregion
        }
        else
        {
            // Passing true ends the request so that no postback handler runs without a user.
            Response.Redirect("~/Login.aspx", true);
        }
        #endregion
    }
    //-------- Page Load End -------------------- //
    #endregion
    #region..............Check Permission..............
    //--------- Check Permission Start -------------- //
    private void CheckPermission()
    {
        // Asks the login procedure for the current user's rights on the "Send SMS" menu, sending
        // the session's user name and password, and stores the UADD, UDELETE, UEDIT, UPRINT and
        // UVIEW columns as strings. When no row comes back, the user has no rights at all.
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "CheckPermission");
            hstInput.Add("UserName", Session["UserName"]);
            hstInput.Add("Password", Session["Password"]);
            hstInput.Add("MenuName", "Send SMS");
            #endregion
            #region [Call Service]
            // Only the first row is read, and any further rows are ignored.
            dtbl = objWebService.GetTable("USP_login", hstInput);
            if (dtbl.Rows.Count > 0)
            {
                ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // A service failure is shown to the user rather than thrown, and every view-state
            // flag is set to "False".
            ShowMessage(ex.Message);
        }
    }
    //------------ Check Permission End -------------------- //
    #endregion
    #region ..............Binding Data ..............
    //----------------- Bind Branch Start ---------------------- //
    private void BindBranch()
    {
        // Fills the branch list for the session's FY, showing ShortCode with ID as the value. No
        // "Select" row is added here, so a branch is always selected once rows exist, and that
        // branch drives BindClass and GetAPI on the first load. A missing FY entry makes ToString
        // throw, which ends in ShowMessage with the list unbound.
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "BindBranch");
            hstInput.Add("FY", Session["FY"].ToString());
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtbl;
            ddlBranch.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //---------- Bind Branch End ------------------- //
    private void BindTemplate()
    {
        // Loads message templates and inserts a placeholder at index 0 with the text "Select" and
        // the literal string "Null" as its value, so the list opens on the placeholder. The result
        // must have MessageName and ShortCode columns. Otherwise the row assignment throws, the
        // catch reports it and the list stays unbound.
        try
        {
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #region [Binding SMS Template]
            hstInput.Add("Identity", "GetDataForBindingOnSMS");
            dtbl = objWebService.GetTable("USP_mstMessageTemplate", hstInput);
            DataRow dr = dtbl.NewRow();
            dr["MessageName"] = "Select";
            dr["ShortCode"] = "Null";
            dtbl.Rows.InsertAt(dr, 0);
            ddlTemplate.DataSource = dtbl;
            ddlTemplate.DataTextField = "MessageName";
            ddlTemplate.DataValueField = "ShortCode";
            ddlTemplate.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    // -------- Bind Class Start ---------- //
    private void BindClass()
    {
        // Binds the classes of the selected branch into grdClass. SelectedClasses later reads the
        // first data key of each row whose chkChild box is checked, so the grid's DataKeyNames
        // decide what ends up in CheckedClasses.
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstBindClass");
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("USP_masterBindData", hstInput);
            grdClass.DataSource = dtbl;
            grdClass.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //------------- Bind Class End ---------------- //
    //----------- Bind Section Start ---------------- //
    private void BindSection()
    {
        // Binds every section, with no branch filter, into grdSection. SelectedSection reads the
        // first data key of each row whose chkSectionChild box is checked.
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstBindDD");
            hstInput.Add("TableName", "Section");
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            grdSection.DataSource = dtbl;
            grdSection.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //-------- Bind Section End ------------ //
    private void BindEmp()
    {
        // Loads staff for the selected branch, staff type, department and date into grdEmployee
        // and shows the row count. The branch value is converted to Int64 first, so an empty or
        // non-numeric value throws before the service is called. ddlStaff needs a selected item,
        // because its text rather than its value is sent as Tablename.
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("BranchID", Convert.ToInt64(ddlBranch.SelectedValue));
            hstInput.Add("Identity", "GetEmpSms");
            hstInput.Add("Tablename", ddlStaff.SelectedItem.Text);
            hstInput.Add("Deptid", ddldept.SelectedValue);
            hstInput.Add("EnterDate", txtFromDate.Text);
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("USP_masterBindData", hstInput);
            // With zero rows, the grid is still bound to a null source. This clears rows from an
            // earlier search and puts "0" in the count label.
            if (dtbl.Rows.Count > 0)
            {
                grdEmployee.DataSource = dtbl;
                grdEmployee.DataBind();
                lblRecordCount.Text = dtbl.Rows.Count.ToString();
            }
            else
            {
                grdEmployee.DataSource = null;
                grdEmployee.DataBind();
                lblRecordCount.Text = "0";
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //------------ Bind Area Start ------------- //
    private void BindArea()
    {
        #region [Define Variable]
        // Fills ddlRoute with areas and puts a "Select" row valued "0" first. This method has no
        // try block, so a service failure or a missing AreaName or ID column reaches the caller.
        WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
        Hashtable hstInput = new Hashtable();
        DataTable dtbl = new DataTable();
        #endregion
        #region [Preparing Input Parameters]
        hstInput.Add("Identity", "mstbindarea");
        #endregion
        #region [Call Service]
        dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
        DataRow dr = dtbl.NewRow();
        dr["AreaName"] = "Select";
        dr["ID"] = "0";
        dtbl.Rows.InsertAt(dr, 0);
        ddlRoute.DataSource = dtbl;
        ddlRoute.DataTextField = "AreaName";
        ddlRoute.DataValueField = "ID";
        ddlRoute.DataBind();
        #endregion
        #region [Destroy]
        objWebService = null;
        hstInput = null;
        dtbl = null;
        #endregion
    }
    //------- Bind Area End --------------- //
    private void Binddept()
    {
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstbinddept");
            hstInput.Add("TableName", "department");
            // departmentID is sent only when an entry after the placeholder is chosen. When the
            // list has no items (SelectedIndex -1) or sits on "Select" (0), the key is left out of
            // the table entirely.
            if (ddldept.SelectedIndex > 0)
            {
                hstInput.Add("departmentID", ddldept.SelectedValue);
            }
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            // The placeholder row needs FullName and ID columns in the result. Rebinding replaces
            // every item, so any earlier selection falls back to the first item.
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddldept.DataSource = dtbl;
            ddldept.DataTextField = "FullName";
            ddldept.DataValueField = "ID";
            ddldept.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //--------- Bind Admission Category Start -------------- //
    private void BindAdmissionCategory()
    {
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstBindDD");
            hstInput.Add("TableName", "AdmissionCategory");
            #endregion
            #region [Call Service]
            // Same lookup shape as the section query with a different TableName. The prepended row
            // makes the list open on "Select" with value "0".
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlAdmissionCategory.DataSource = dtbl;
            ddlAdmissionCategory.DataTextField = "FullName";
            ddlAdmissionCategory.DataValueField = "ID";
            ddlAdmissionCategory.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //-------- Bind Admission Category End ------------ //
    //------------- Bind Route Start-------------- //
    private void BindRoute()
    {
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstBindDD");
            // ddlRoute holds different lists depending on ddlSelect. Here the table name comes
            // from the text of ddlSelect's chosen item: "Club" asks for Club, "House" for House,
            // and any other text falls back to Route. With no selected item, SelectedItem is null,
            // the text read throws and the catch reports it.
            if (ddlSelect.SelectedItem.Text == "Club")
            {
                hstInput.Add("TableName", "Club");
            }
            else if (ddlSelect.SelectedItem.Text == "House")
            {
                hstInput.Add("TableName", "House");
            }
            else
            {
                hstInput.Add("TableName", "Route");
            }
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = dtbl;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //---------- Bind Route End --------------- //
    //-------- Bind New Admission Start ------- //
    private void BindNewAdmissionStudents()
    {
        try
        {
            // The class and section lists are built first because the ClassID and SectionID
            // parameters take the field strings at this moment. With nothing checked, both are
            // sent as empty strings. The query uses Flag "NewAdm" with the branch and FY and fills
            // grdData.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "NewAdm");
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            #endregion
            #region [Call Service]
            // GetDataset lets the check below tell a missing result table apart from an empty one
            // through Tables.Count.
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            // A returned table with zero rows shows "0" and an empty grid without a message. "No
            // Record Found" appears only when no table comes back. Binding the DataSet shows its
            // first table, which is the same table the count is taken from.
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dset;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //------------- Bind New Admission End ---------- //
    //------------------- Bind Gender Start ------------ //
    private void BindGender()
    {
        // Replaces ddlRoute's items with four fixed entries. Items added as plain strings carry
        // the same text as their value, which is why GetGender can compare SelectedValue with
        // "Male", "Female" and "Other".
        ddlRoute.Enabled = true;
        ddlRoute.Items.Clear();
        ddlRoute.Items.Add("Select");
        ddlRoute.Items.Add("Male");
        ddlRoute.Items.Add("Female");
        ddlRoute.Items.Add("Other");
    }
    //-------------- Bind Gender End ------------- //
    //------------------ Bind Stream Start ---------------- //
    private void BindStream()
    {
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstBindDD");
            hstInput.Add("TableName", "Stream");
            // RouteID is read from ddlRoute before ddlRoute is rebound with streams below, so the
            // new list depends on the entry that was chosen in the old one.
            hstInput.Add("RouteID", ddlRoute.SelectedValue);
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = dtbl;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //------------ Bind Stream End ------------------ //
    //------------ Bind Caste Start -------------- //
    private void BindCaste()
    {
        try
        {
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "mstBindDD");
            hstInput.Add("TableName", "Caste");
            // Unlike BindStream, RouteID here comes from ddlSelect's value, not ddlRoute's. The
            // result then replaces ddlRoute's items in the same way.
            hstInput.Add("RouteID", ddlSelect.SelectedValue);
            #endregion
            #region [Call Service]
            dtbl = objWebService.GetTable("Usp_MasterBindData", hstInput);
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = dtbl;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //---------------- Bind Caste End --------- //
    //-------------------- Get Gender Start ------------------ //
    private void GetGender()
    {
        try
        {
            // Lists students of the checked classes and sections, in the branch and FY, filtered
            // by the gender chosen in ddlRoute, and binds them to grdData.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Binding the Gender]
            ddlRoute.Enabled = true;
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "Gender");
            // Gender is added only for the three fixed choices, so on "Select" the key is absent
            // from the table. "Other" is sent in lowercase as "other", while Male and Female keep
            // their capital letter.
            if (ddlRoute.SelectedValue == "Male")
            {
                hstInput.Add("Gender", "Male");
            }
            else if (ddlRoute.SelectedValue == "Female")
            {
                hstInput.Add("Gender", "Female");
            }
            else if (ddlRoute.SelectedValue == "Other")
            {
                hstInput.Add("Gender", "other");
            }
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            
            #endregion
            #region [Call Service]
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dset;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //-------------------- Get Gender End --------------------- //
    private void BindNewRegistrationStudents()
    {
        try
        {
            // Same query shape as new admissions but with Flag "NewReg". The results and the
            // empty-result message go to GridView2 instead of grdData.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "NewReg");
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            #endregion
            #region [Call Service]
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                GridView2.DataSource = dset;
                GridView2.DataBind();
            }
            else
            {
                ShowMessage("No Record Found new registration !");
                GridView2.DataSource = null;
                GridView2.DataBind();
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //--------------------Bind App not Installed Student Start------------//
    private void AppNotInstallStudent()
    {
        try
        {
            // Queries with Flag "NOTINSTALL" into GridView1 and then hides grdData, whether or not
            // a table came back. After this call only GridView1's list is shown.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "NOTINSTALL");
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            // ddlRoute's text chooses the parent. "Father" sends its value as RouteID, shows
            // column 3 and hides column 4, and "Mother" does the reverse. Any other text sends no
            // RouteID and leaves both columns as they were. The indexes are zero-based, so
            // GridView1 needs at least five columns or the catch reports an out-of-range error.
            if (ddlRoute.SelectedItem.Text == "Father")
            {
                hstInput.Add("RouteID", ddlRoute.SelectedValue);
                GridView1.Columns[4].Visible = false;
                GridView1.Columns[3].Visible = true;
            }
            if (ddlRoute.SelectedItem.Text == "Mother")
            {
                hstInput.Add("RouteID", ddlRoute.SelectedValue);
                GridView1.Columns[4].Visible = true;
                GridView1.Columns[3].Visible = false;
            }
            #endregion
            #region [Call Service]
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                GridView1.DataSource = dset;
                GridView1.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                GridView1.DataSource = null;
                GridView1.DataBind();
            }
            grdData.Visible = false;
            #endregion
            
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region ..............Getting Checked Values From GridView..............
    private void SelectedClasses()
    {
        // Walks grdClass in row order and appends the first data key of each checked row. Example:
        // keys 3, 5 and 7 with 3 and 7 checked give "3,7,", then "3,7" once the trailing comma is
        // cut. Nothing checked leaves the field empty. A row without a chkChild CheckBox makes
        // FindControl return null and the Checked read throw, and this method has no try block.
        foreach (GridViewRow grdRow in grdClass.Rows)
        {
            CheckBox chkBxSelect = (CheckBox)grdRow.FindControl("chkChild");
            if (chkBxSelect.Checked == true)
            {
                CheckedClasses = CheckedClasses + grdClass.DataKeys[grdRow.RowIndex].Values[0].ToString() + ",";
            }
        }
        if (CheckedClasses != "")
        {
            // Remove with one argument drops everything from the last comma to the end, which here
            // is only the trailing comma.
            CheckedClasses = CheckedClasses.Remove(CheckedClasses.LastIndexOf(','));
        }
    }
    private void SelectedSection()
    {
        // Mirrors SelectedClasses for grdSection: it reads chkSectionChild boxes into
        // CheckedSection, in row order, without the trailing comma.
        foreach (GridViewRow grdRow in grdSection.Rows)
        {
            CheckBox chkBxSelect = (CheckBox)grdRow.FindControl("chkSectionChild");
            if (chkBxSelect.Checked == true)
            {
                CheckedSection = CheckedSection + grdSection.DataKeys[grdRow.RowIndex].Values[0].ToString() + ",";
            }
        }
        if (CheckedSection != "")
        {
            CheckedSection = CheckedSection.Remove(CheckedSection.LastIndexOf(','));
        }
    }
    private void SelectedStudent()
    {
      
            // Collects the first data key of each checked grdData row into CheckedStudent. Nothing
            // here catches errors, so a row without a chkGrdDataChild box, or mobile text that is
            // not a whole number, throws to the caller.
            foreach (GridViewRow grdRow in grdData.Rows)
            {
                CheckBox chkBxSelect = (CheckBox)grdRow.FindControl("chkGrdDataChild");
                if (chkBxSelect.Checked == true)
                {
                    CheckedStudent = CheckedStudent + grdData.DataKeys[grdRow.RowIndex].Values[0].ToString() + ",";
                }
            }
            // With chkMTM checked, a second pass appends the second data key of the same checked
            // rows, after all first keys. Example: checked rows with keys (5, 8) and (9, 4) give
            // "5,9,8,4," before trimming.
            if (chkMTM.Checked == true)
            {
                foreach (GridViewRow grd in grdData.Rows)
                {
                    CheckBox chk = (CheckBox)grd.FindControl("chkGrdDataChild");
                    if (chk.Checked == true)
                    {
                        CheckedStudent = CheckedStudent + grdData.DataKeys[grd.RowIndex].Values[1].ToString() + ",";
                    }

                }
            }
            // The typed number passes through Int64, which drops leading zeros and accepts
            // surrounding spaces or a sign. CountryCode is then put in front with no separator.
            // Example: CountryCode "12" and text " 0987 " add "12987,".
            if (txtMobile.Text.Trim() != "")
            {
                CheckedStudent = CheckedStudent + CountryCode + Convert.ToInt64(txtMobile.Text).ToString() + ",";
            }
            // The list is empty here only when no row is checked and no mobile was typed.
            // Replace collapses one level of doubled commas left by empty keys,
            // for example "5,,9" becomes "5,9".
            if (CheckedStudent != "")
            {
                CheckedStudent = CheckedStudent.Remove(CheckedStudent.LastIndexOf(','));
                CheckedStudent = CheckedStudent.Replace(",,", ",");
            }
        
    }
    #endregion
    #region ...............Get API...............
    private void GetAPI()
    {
        try
        {
            // Set before the call so that Active reads "NO" when no settings row comes back or the
            // call throws partway.
            ViewState["Active"] = "NO";

            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataTable dtbl = new DataTable();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetAPI");
            hstInput.Add("Branchid", ddlBranch.SelectedValue);
            #endregion
            #region [Call Service]
            // Only the first row's settings are used. The ViewState keys do not all match their
            // columns: WhatsappAPI takes BalanceURL and TokenID takes SENDERID.
            dtbl = objWebService.GetTable("USP_mstMessageTemplate", hstInput);
            if (dtbl.Rows.Count > 0)
            {
                ViewState["API"] = dtbl.Rows[0]["URL"].ToString();
                ViewState["WhatsappAPI"] = dtbl.Rows[0]["BalanceURL"].ToString();
                ViewState["MobCount"] = dtbl.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dtbl.Rows[0]["Active"].ToString();
                ViewState["CountryCode"] = dtbl.Rows[0]["CountryCode"].ToString();
                ViewState["TokenID"] = dtbl.Rows[0]["SENDERID"].ToString();
                ViewState["WhatsappType"] = dtbl.Rows[0]["WhatsappType"].ToString();
                CountryCode = dtbl.Rows[0]["CountryCode"].ToString();
                // A WhatsappType of "O" shows btnSend2 and hides btnSend, and any other value does
                // the opposite. With no row neither button is touched, so both keep the visibility
                // the markup gives them.
                if (ViewState["WhatsappType"].ToString() == "O")
                {
                    btnSend2.Visible = true;
                    btnSend.Visible = false;
                }
                else
                {
                    btnSend.Visible = true;
                    btnSend2.Visible = false;
                }

            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dtbl = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion

    #region [ALL Classwise]
    private void GetALL()
    {
        try
        {
            // Flag "All" returns every student of the checked classes and sections for the branch
            // and FY. The results replace grdData's rows and the count label.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "All");
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            #endregion
            #region [Call Service]
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dset;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    //----------------- ALL Class ----------- //
    private void GetAbsentStudent()
    {
        try
        {
            // Flag "Absent Student" also sends txtFromDate's text as EnterDate, so the list is for
            // the date shown in that box, as typed.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "Absent Student");
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            hstInput.Add("EnterDate", txtFromDate.Text);
            #endregion
            #region [Call Service]
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dset;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    private void GetLateStudent()
    {
        try
        {
            // Same as GetAbsentStudent but with Flag "Late Student". It uses the same date text
            // and replaces whatever grdData showed before.
            SelectedClasses();
            SelectedSection();
            #region [Define Variable]
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable hstInput = new Hashtable();
            DataSet dset = new DataSet();
            #endregion
            #region [Preparing Input Parameters]
            hstInput.Add("Identity", "GetDataForSMS");
            hstInput.Add("Flag", "Late Student");
            hstInput.Add("FY", Session["FY"]);
            hstInput.Add("BranchID", ddlBranch.SelectedValue);
            hstInput.Add("ClassID", CheckedClasses);
            hstInput.Add("SectionID", CheckedSection);
            hstInput.Add("EnterDate", txtFromDate.Text);
            #endregion
            #region [Call Service]
            dset = objWebService.GetDataset("USP_masterBindData", hstInput);
            if (dset.Tables.Count > 0)
            {
                lblRecordCount.Text = dset.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dset;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            #endregion
            #region [Destroy]
            objWebService = null;
            hstInput = null;
            dset = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
}
