/*
 * Picks student or employee recipients for one message category named by the "value" query string,
 * fills the body from a stored template and sends it through the branch's HTTP gateway URL,
 * replacing its [mob] and [msg] markers, while SmsServicesClient calls log each recipient.
 * Page_Load turns permissions into ViewState flags, binds the branch, template, class and section
 * lists, loads gateway settings with GetAPI and routes to a loader that queries USP_masterBindData
 * with the checked classes and sections. Handlers reload through DataBindAll or a loader.
 * btnSend_Click checks UADD and Active before a send method reads recipients by position from grid
 * DataKeys.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Text;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;

public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// Gateway URL template copied from ViewState["API"] and then filled in. Each recipient or
    /// batch reloads it from ViewState first, because String.Replace removes the [mob] and [msg]
    /// markers and a filled URL could not take new numbers.
    /// </summary>
    private string api;
    /// <summary>
    /// Comma-separated class IDs of the checked grdClass rows, built by SelectedClasses and sent as
    /// ClassID. For classes 3 and 5 it holds "3,5", and it stays empty when no class is checked.
    /// The page object is new on each request, so the field starts empty per request and the
    /// Selected* methods append to it.
    /// </summary>
    private string CheckedClasses = string.Empty;
    /// <summary>
    /// Section counterpart of CheckedClasses, built by SelectedSection from grdSection and sent as
    /// SectionID to every loader.
    /// </summary>
    private string CheckedSection = string.Empty;
    private string CheckedStudent = string.Empty;
    /// <summary>
    /// Message text for the current recipient or batch: the raw body from txtMessageBody, with row
    /// values put in for [SNAME], [CLASS] and the other markers when the body is personalised. It
    /// is also the text handed to SaveAllSMS for the log row.
    /// </summary>
    private string MessageMatter;
    /// <summary>
    /// Receives the affected-row count returned by GetExecuteQuery in SaveHomework.
    /// SendMessageEmployee and AppMessageEmployee declare locals of the same name that hide this
    /// field inside those methods.
    /// </summary>
    private int i;

    /// <summary>
    /// Builds the page only on the first GET. Postbacks skip all binding and rely on ViewState for
    /// list contents, grid rows and the permission and gateway flags, so the event handlers find
    /// the data that was bound here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the page redirects to login and builds nothing else. The true
        // argument ends the request so that no postback handler runs afterwards.
        if (Session["UserID"] == null)
        {
            this.Response.Redirect("~/Login.aspx", true);
        }
        else
        {
            // TableName is refreshed from the query string on every request, postbacks included,
            // so DataBindAll always branches on the category in the current URL.
            this.ViewState["TableName"] = this.Request.QueryString["value"];
            if (!this.IsPostBack)
            {
                // The user type is upper-cased before comparing, so "admin" and "Admin" both
                // match. A type other than ADMIN or USER gets no binding and no message.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get all five flags as the string "True" without asking the service.
                    // btnSend_Click compares UADD with "True" exactly, so these strings must keep
                    // that spelling and case.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    // AllContent is shown only on the permitted paths; the denial path leaves it
                    // as the markup renders it.
                    AllContent.Visible = true;

                    // The character and part counters are output only; the template handlers and
                    // GetTemplate write them.
                    this.txtCountCharacter.Enabled = false;
                    this.txtMessageCount.Enabled = false;
                    lblSelect.Visible = false;
                    // BindBranch runs first because BindClass, GetAPI and the loaders read
                    // ddlBranch.SelectedValue. That list has no placeholder row, so the first
                    // branch returned is the selected one on first load.
                    this.BindBranch();
                    this.BindTemplate();
                    this.BindClass();
                    this.BindSection();
                    // Stores the gateway URL, batch size and Active flag of the selected branch in
                    // ViewState, where btnSend_Click and the send methods read them on later
                    // postbacks.
                    this.GetAPI();
                    this.ddlRoute.Enabled = true;
                    // Sets the page title for the category and hides ddlSelect for some
                    // categories; the branches below may change ddlSelect visibility again.
                    PANELNAMECHANGE();
                    // Fills ddlRoute with routes and a "Select" row at index 0. Later branches
                    // hide it, clear it or rebind it with areas or another criterion, so which
                    // list ddlRoute holds depends on the category.
                    this.BindRoute();
                    // The date is kept as dd/MM/yyyy text and passed unparsed as EnterDate or Date
                    // to the service, so the procedures receive it in whatever form is in the box
                    // at the time of the call.
                    this.txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    // GetMacAddress saves the address of the server's first active network adapter
                    // in ViewState["MacAddress"], which SaveAllSMS writes into each log row; the
                    // value GetIPAddress returns is not kept.
                    this.GetMacAddress();
                    this.GetIPAddress();
                    // May fill the message body from the category's stored template and lock
                    // ddlTemplate; it relies on ddlTemplate having been bound by BindTemplate
                    // above.
                    this.GetTemplate();
                    // ddlRoute starts hidden; only the category branches below that need a
                    // criterion list show it again.
                    this.ddlRoute.Visible = false;

                    // This if stands apart from the chain below, so for ALLS the chain's final
                    // else also runs and DataBindAll calls GetALL a second time. Clearing ddlRoute
                    // leaves it empty until a criterion type is chosen in ddlSelect, whose handler
                    // binds the matching options.
                    if (this.Request.QueryString["value"].ToString() == "ALLS")
                    {
                        ddlRoute.Items.Clear();
                        ddlSelect.Visible = true;
                        rbfather.Visible = false;
                        rbmother.Visible = false;
                        lblSelect.Visible = false;
                        lblSelect.Text = "Category";
                        ddlRoute.Visible = true;
                        this.ddlSelect.Visible = true;
                        this.ddlRoute.Enabled = true;
                        this.GetALL();
                    }
                    // APPNOTINSTALL hides rbBoth and rbApp and shows the father and mother radios,
                    // whose CheckedChanged handlers reload the list with the matching Mob
                    // parameter.
                    if (this.Request.QueryString["value"].ToString() == "APPNOTINSTALL")
                    {
                        this.rbBoth.Visible = false;
                        this.rbApp.Visible = false;
                        rbfather.Visible = true;
                        rbmother.Visible = true;
                        lblSelect.Visible = false;
                        lblSelect.Text = "Category";
                        this.ddlRoute.Visible = true;
                        this.ddlRoute.Enabled = true;
                        this.AppNotInstallStudent();
                    }
                    else if (this.Request.QueryString["value"].ToString() == "TransportStudents")
                    {
                        lblall.Visible = false;
                        Criteria.Visible = false;
                        rbfather.Visible = false;
                        rbmother.Visible = false;
                        this.lblSelect.Visible = true;
                        lblSelect.Text = "Category";
                        this.ddlRoute.Visible = true;
                        this.ddlRoute.Enabled = true;
                        this.BindRoute();
                        this.DataBindAll();
                    }
                    else if (this.Request.QueryString["value"].ToString() == "Area")
                    {
                        lblall.Visible = false;
                        Criteria.Visible = false;
                        rbfather.Visible = false;
                        rbmother.Visible = false;
                        this.lblSelect.Visible = true;
                        lblSelect.Text = "Category";
                        this.ddlRoute.Visible = true;
                        this.ddlRoute.Enabled = true;
                        this.BindArea();
                        this.GetArea();
                    }
                    else if (this.Request.QueryString["value"].ToString() == "Anniversary" || this.Request.QueryString["value"].ToString() == "EmpBirthday" || Request.QueryString["value"].ToString() == "EmpHoliday")
                    {
                        lblall.Visible = false;
                        Criteria.Visible = false;
                        ddlSelect.Visible = false;
                        ddlRoute.Visible = false;
                        rbfather.Visible = false;
                        rbmother.Visible = false;
                        this.grdData.Visible = false;
                        this.grdClass.Visible = false;
                        this.grdSection.Visible = false;
                        chkMTM.Visible = false;
                        this.BindEmp();
                        this.grdEmployee.Visible = true;
                    }
                    else
                    {
                        this.ddlRoute.Enabled = false;
                        this.lblSelect.Visible = false;
                        DataBindAll();
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // From here the USER path repeats the ADMIN setup step for step, except that
                    // its ALLS branch leaves ddlRoute's items in place; a change to one path needs
                    // the same change in the other.
                    this.CheckPermission();
                    // The flag is compared with "True" exactly, so the service must return that
                    // spelling for the page to open.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;

                        this.txtCountCharacter.Enabled = false;
                        this.txtMessageCount.Enabled = false;
                        lblSelect.Visible = false;
                        this.BindBranch();
                        this.BindTemplate();
                        this.BindClass();
                        this.BindSection();
                        this.GetAPI();
                        this.ddlRoute.Enabled = true;
                        this.PANELNAMECHANGE();
                        this.BindRoute();
                        this.txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        this.GetMacAddress();
                        this.GetIPAddress();
                        this.GetTemplate();
                        this.ddlRoute.Visible = false;

                        if (this.Request.QueryString["value"].ToString() == "ALLS")
                        {
                            ddlSelect.Visible = true;
                            rbfather.Visible = false;
                            rbmother.Visible = false;
                            lblSelect.Visible = false;
                            lblSelect.Text = "Category";
                            ddlRoute.Visible = true;
                            this.ddlSelect.Visible = true;
                            this.ddlRoute.Enabled = true;
                            this.GetALL();
                        }
                        if (this.Request.QueryString["value"].ToString() == "APPNOTINSTALL")
                        {
                            this.rbBoth.Visible = false;
                            this.rbApp.Visible = false;
                            rbfather.Visible = true;
                            rbmother.Visible = true;
                            lblSelect.Visible = false;
                            lblSelect.Text = "Category";
                            this.ddlRoute.Visible = true;
                            this.ddlRoute.Enabled = true;
                            this.AppNotInstallStudent();
                        }
                        else if (this.Request.QueryString["value"].ToString() == "TransportStudents")
                        {
                            lblall.Visible = false;
                            Criteria.Visible = false;
                            rbfather.Visible = false;
                            rbmother.Visible = false;
                            this.lblSelect.Visible = true;
                            lblSelect.Text = "Category";
                            this.ddlRoute.Visible = true;
                            this.ddlRoute.Enabled = true;
                            this.BindRoute();
                            this.DataBindAll();
                        }
                        else if (this.Request.QueryString["value"].ToString() == "Area")
                        {
                            lblall.Visible = false;
                            Criteria.Visible = false;
                            rbfather.Visible = false;
                            rbmother.Visible = false;
                            this.lblSelect.Visible = true;
                            lblSelect.Text = "Category";
                            this.ddlRoute.Visible = true;
                            this.ddlRoute.Enabled = true;
                            this.BindArea();
                            this.GetArea();
                        }
                        else if (this.Request.QueryString["value"].ToString() == "Anniversary" || this.Request.QueryString["value"].ToString() == "EmpBirthday" || Request.QueryString["value"].ToString() == "EmpHoliday")
                        {
                            lblall.Visible = false;
                            Criteria.Visible = false;
                            ddlSelect.Visible = false;
                            ddlRoute.Visible = false;
                            rbfather.Visible = false;
                            rbmother.Visible = false;
                            this.grdData.Visible = false;
                            this.grdClass.Visible = false;
                            this.grdSection.Visible = false;
                            chkMTM.Visible = false;
                            this.BindEmp();
                            this.grdEmployee.Visible = true;
                        }
                        else
                        {
                            this.ddlRoute.Enabled = false;
                            this.lblSelect.Visible = false;
                            DataBindAll();
                        }
                    }
                    else
                    {
                        // Only the message is set here; no lists are bound and AllContent is not
                        // made visible.
                        this.lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        this.lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Asks USP_login for the "Send SMS" menu rights of the session's UserName and Password and
    /// copies the five flags from the first returned row into ViewState as strings. No row, or any
    /// exception, turns all five flags into "False", so later reads of these keys never meet a
    /// missing entry.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Send SMS");

            dt = obj.GetTable("USP_login", ht);
            // Only the first row counts; further rows are ignored. Each column is converted with
            // ToString, so a DBNull becomes an empty string, which then fails every "True"
            // comparison.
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

            obj = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            // Denies everything on failure, then shows the exception text as an alert.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlBranch with ID values and ShortCode text. There is no "Select" row, so the first
    /// branch becomes SelectedValue; an empty result leaves SelectedValue empty, which BindEmp's
    /// Convert.ToInt32 then rejects with a FormatException shown as an alert.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindBranch");
            dt = obj.GetTable("Usp_MasterBindData", ht);

            this.ddlBranch.DataTextField = "ShortCode";
            this.ddlBranch.DataValueField = "ID";
            this.ddlBranch.DataSource = dt;
            this.ddlBranch.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the templates and puts a "Select" row with value "Null" at index 0. SaveAllSMS treats
    /// SelectedIndex above 0 as a real template, and ddlTemplate_SelectedIndexChanged looks up the
    /// "Null" short code when the placeholder is picked.
    /// </summary>
    private void BindTemplate()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetDataForBindingOnSMS");
            dt = obj.GetTable("USP_mstMessageTemplate", ht);

            // NewRow and the column assignments need MessageName and ShortCode columns in the
            // returned table; if either is absent the ArgumentException is caught and shown.
            DataRow dr = dt.NewRow();
            dr["MessageName"] = "Select";
            dr["ShortCode"] = "Null";
            dt.Rows.InsertAt(dr, 0);

            ddlTemplate.DataSource = dt;
            ddlTemplate.DataTextField = "MessageName";
            ddlTemplate.DataValueField = "ShortCode";
            ddlTemplate.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Lists the classes of the selected branch in grdClass. DataKeys Values[0] of each row is read
    /// as the class ID by SelectedClasses and SaveHomework, so the grid's key order matters to
    /// both.
    /// </summary>
    private void BindClass()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindClass");
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            dt = obj.GetTable("USP_masterBindData", ht);

            grdClass.DataSource = dt;
            grdClass.DataBind();

            obj = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Sections are fetched without a branch filter, so the same list appears whatever branch is
    /// chosen. Values[0] of each row is the section ID read by SelectedSection and SaveHomework.
    /// </summary>
    private void BindSection()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Section");
            dt = obj.GetTable("Usp_MasterBindData", ht);

            grdSection.DataSource = dt;
            grdSection.DataBind();

            obj = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills grdEmployee for the employee categories, filtered by branch, category and the
    /// txtFromDate text. The send methods read DataKeys Values[0] as the ID written to the log and
    /// Values[2] as the mobile number.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // The branch ID is sent as an int; an empty or non-numeric SelectedValue throws
            // FormatException here, which the catch shows as an alert.
            ht.Add("BranchID", Convert.ToInt32(this.ddlBranch.SelectedValue.ToString()));
            ht.Add("Identity", "GetEmpSms");
            // Maps the query value to Tablename: Anniversary stays Anniversary, EmpBirthday
            // becomes Birthday and EmpHoliday becomes Leaving. Any other value adds no Tablename,
            // as when ddlBranch_SelectedIndexChanged calls this on a student category.
            if (Request.QueryString["value"].ToString() == "Anniversary")
            {
                ht.Add("Tablename", "Anniversary");
            }
            if (Request.QueryString["value"].ToString() == "EmpBirthday")
            {
                ht.Add("Tablename", "Birthday");
            }
            if (Request.QueryString["value"].ToString() == "EmpHoliday")
            {
                ht.Add("Tablename", "Leaving");
            }
            ht.Add("EnterDate", txtFromDate.Text.ToString());
            dt = obj.GetTable("USP_masterBindData", ht);

            // An empty result binds null so the grid renders no rows and the count shows 0 instead
            // of keeping the previous employees.
            if (dt.Rows.Count > 0)
            {
                this.grdEmployee.DataSource = dt;
                this.grdEmployee.DataBind();
                this.lblRecordCount.Text = dt.Rows.Count.ToString();
            }
            else
            {
                this.grdEmployee.DataSource = null;
                this.grdEmployee.DataBind();
                this.lblRecordCount.Text = "0";
            }

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlRoute with areas and a "Select" row valued "0". Unlike the other binders it has no
    /// try/catch, so a service failure propagates to Page_Load.
    /// </summary>
    private void BindArea()
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "mstbindarea");
        dt = obj.GetTable("Usp_MasterBindData", ht);

        DataRow dr = dt.NewRow();
        dr["AreaName"] = "Select";
        dr["ID"] = "0";
        dt.Rows.InsertAt(dr, 0);
        this.ddlRoute.DataSource = dt;
        this.ddlRoute.DataTextField = "AreaName";
        this.ddlRoute.DataValueField = "ID";
        this.ddlRoute.DataBind();

        obj = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Rebinds ddlRoute with admission categories. AdmissionCategoryID is read from ddlRoute before
    /// the rebind, so it carries whatever was selected in the previous list, such as "0" from a
    /// placeholder row.
    /// </summary>
    private void BindAdmissionCategory()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "AdmissionCategory");
            ht.Add("AdmissionCategoryID", this.ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            // The placeholder row with ID "0" sits at index 0; loaders send that 0 as the
            // criterion when nothing else is chosen, and the grid shows whatever the procedure
            // returns for it.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Same pattern as BindAdmissionCategory for religions, sending the previous ddlRoute value as
    /// ReligionID before ddlRoute is rebound.
    /// </summary>
    private void BindReligion()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Religion");
            ht.Add("ReligionID", this.ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlRoute with routes and a "Select" row valued "0" at index 0. GetTransportStudents
    /// depends on that row sitting at index 0, since it sends RouteID only for higher indexes.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Route");
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Collects the class IDs of checked grdClass rows into CheckedClasses. The checkbox state
    /// comes from the posted form, so a loader called from a CheckedChanged handler already sees
    /// the box just ticked.
    /// </summary>
    private void SelectedClasses()
    {
        CheckBox chkChild;
        foreach (GridViewRow row in this.grdClass.Rows)
        {
            chkChild = (CheckBox)row.FindControl("chkChild");
            if (chkChild.Checked)
            {
                // Each ID is followed by a comma, so classes 3 and 5 give "3,5," before the
                // trailing comma is removed.
                CheckedClasses += this.grdClass.DataKeys[row.RowIndex].Values[0].ToString() + ',';
            }
        }
        if (CheckedClasses != "")
        {
            // Remove cuts from the last comma to the end: "3,5," becomes "3,5". The empty-string
            // check keeps Remove from being called with -1 when no class is checked.
            CheckedClasses = CheckedClasses.Remove(CheckedClasses.LastIndexOf(','));
        }
    }

    /// <summary>
    /// Same as SelectedClasses for grdSection, whose checkbox is named chkSectionChild, producing
    /// CheckedSection.
    /// </summary>
    private void SelectedSection()
    {
        CheckBox chkSectionChild;
        foreach (GridViewRow row in this.grdSection.Rows)
        {
            chkSectionChild = (CheckBox)row.FindControl("chkSectionChild");
            if (chkSectionChild.Checked)
            {
                CheckedSection += this.grdSection.DataKeys[row.RowIndex].Values[0].ToString() + ',';
            }
        }
        if (CheckedSection != "")
        {
            CheckedSection = CheckedSection.Remove(CheckedSection.LastIndexOf(','));
        }
    }

    private void SelectedStudent()
    {
        CheckBox chkChild;
        foreach (GridViewRow row in this.grdData.Rows)
        {
            chkChild = (CheckBox)row.FindControl("chkGrdDataChild");
            if (chkChild.Checked)
            {
                CheckedStudent += this.grdData.DataKeys[row.RowIndex].Values[0].ToString() + ',';
            }
        }

        CheckBox chkMTMChild;
        if (chkMTM.Checked)
        {
            foreach (GridViewRow row in this.grdData.Rows)
            {
                chkMTMChild = (CheckBox)row.FindControl("chkGrdDataChild");
                if (chkMTMChild.Checked)
                {
                    CheckedStudent += this.grdData.DataKeys[row.RowIndex].Values[1].ToString() + ',';
                }
            }
        }

        CheckedStudent += this.txtMobile.Text.ToString() + ',';

        if (CheckedStudent != "")
        {
            CheckedStudent = CheckedStudent.Remove(CheckedStudent.LastIndexOf(','));
            CheckedStudent = CheckedStudent.Replace(",,", ",");
        }
    }

    /// <summary>
    /// A branch change reloads the gateway settings, employees, classes, sections and the current
    /// group's students for the new branch.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // grdDataDefaulter is made visible first; DataBindAll then sets the grids' visibility
        // again for the categories it handles.
        grdDataDefaulter.Visible = true;
        this.GetAPI();
        this.BindEmp();
        this.BindClass();
        this.BindSection();
        this.DataBindAll();
        // Rebinds grdData after the loader so it renders whatever DataSource the loader left for
        // the new branch.
        grdData.DataBind();
    }

    /// <summary>
    /// Copies the chosen template's text into the body and shows its length and the number of
    /// 160-character parts. The part count is integer division plus one when there is a remainder:
    /// 170 characters give 1 with remainder 10, so 2 parts; 320 give exactly 2; an empty body gives
    /// 0.
    /// </summary>
    protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
    {
        int Charcount = 0;
        int MaxCharcount = 160;
        double Messagecount = 0;
        int count = 1;

        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetTemplate");
            // The placeholder row sends "Null" as ShortCode. With no matching row the body keeps
            // its current text, and the counters below are recomputed from that text.
            ht.Add("ShortCode", this.ddlTemplate.SelectedValue.ToString());
            dt = obj.GetTable("USP_mstMessageTemplate", ht);

            if (dt.Rows.Count > 0)
            {
                this.txtMessageBody.Text = dt.Rows[0]["MessageMatter"].ToString();
            }

            Charcount = Convert.ToInt32(txtMessageBody.Text.Length);
            txtCountCharacter.Text = Charcount.ToString();
            // Charcount / MaxCharcount is integer division done before the result is stored in the
            // double, so 170 / 160 yields 1, not 1.06; the remainder test supplies the extra part.
            Messagecount = Charcount / MaxCharcount;
            int remainder = Charcount % MaxCharcount;


            if (remainder > 0)
            {
                Messagecount++;
                txtMessageCount.Text = Math.Ceiling(Messagecount).ToString();
            }
            else if (remainder == 0)
            {
                txtMessageCount.Text = Math.Ceiling(Messagecount).ToString();
            }
            else
            {
                txtMessageCount.Text = count.ToString();
            }

            obj = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the gateway settings for the selected branch: URL holds the request template with
    /// [mob] and [msg] markers, MobCount the number of mobile numbers per batched request, and
    /// Active the switch btnSend_Click checks.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            // Active is set to "NO" before the call, so a branch without a row, or a failed call,
            // blocks sending in btnSend_Click. API and MobCount keep the previous branch's values
            // in that case, but the send methods that read them are not reached.
            this.ViewState["Active"] = "NO";
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetAPI");
            ht.Add("Branchid", this.ddlBranch.SelectedValue.ToString());
            dt = obj.GetTable("USP_mstMessageTemplate", ht);
            if (dt.Rows.Count > 0)
            {
                // URL, MobCount and Active are stored as strings; the send methods convert
                // MobCount with Convert.ToInt32 and btnSend_Click upper-cases Active before
                // comparing it with "YES".
                this.ViewState["API"] = dt.Rows[0]["URL"].ToString();
                this.ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = dt.Rows[0]["Active"].ToString();
            }

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads every student of the branch and Session["FY"] for the checked classes and sections
    /// with Flag "All" and binds the result to grdData. Empty ClassID or SectionID strings are sent
    /// as they are when nothing is checked; the procedure decides what an empty list selects.
    /// </summary>
    private void GetALL()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "All");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);
            // The "No Record Found" alert only appears when the service returns no table at all;
            // an empty table still binds and the count shows 0.
            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                // The whole DataSet is bound, so grdData shows its first table, the same table
                // counted above.
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Lists students with Flag NOTINSTALL. Mob is "Father" or "Mother" from the radios; with
    /// neither checked the key is left out of the request.
    /// </summary>
    private void AppNotInstallStudent()
    {

        // These selectors are hidden on each call, including the calls from the two radio
        // handlers.
        ddlSelect.Visible = false;
        ddlRoute.Visible = false;
        lblall.Visible = false;
        Criteria.Visible = false;

        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "NOTINSTALL");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            if (rbfather.Checked)
            {
                ht.Add("Mob", "Father");
            }
            else if (rbmother.Checked)
            {
                ht.Add("Mob", "Mother");
            }

            ds = obj.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Chooses the template short code from the query value; categories not listed, such as Holiday
    /// or ALLS, add no ShortCode and get whatever the procedure returns without it. Defaulter,
    /// LateStudent, SBirthday and PresentStudent also hide ddlSelect.
    /// </summary>
    private void GetTemplate()
    {
        try
        {
            int Charcount = 0;
            int MaxCharcount = 160;
            double Messagecount = 0;
            int count = 1;

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetSMSTemplate");

            if (Request.QueryString["value"].ToString() == "EmpBirthday")
            {
                ht.Add("ShortCode", "EmpBD");
            }
            else if (Request.QueryString["value"].ToString() == "Anniversary")
            {
                ht.Add("ShortCode", "ANNIV");
            }
            else if (Request.QueryString["value"].ToString() == "AbsentStudent")
            {
                ht.Add("ShortCode", "ABSENT");
            }
            else if (Request.QueryString["value"].ToString() == "Defaulter")
            {
                ht.Add("ShortCode", "FDEFAULTER");
                ddlSelect.Visible = false;
            }
            else if (Request.QueryString["value"].ToString() == "LateStudent")
            {
                ht.Add("ShortCode", "LATE");
                ddlSelect.Visible = false;
            }
            else if (Request.QueryString["value"].ToString() == "SBirthday")
            {
                ht.Add("ShortCode", "STDBD");
                ddlSelect.Visible = false;
            }
            else if (Request.QueryString["value"].ToString() == "PresentStudent")
            {
                ht.Add("ShortCode", "PRESENT");
                ddlSelect.Visible = false;
            }


            dt = obj.GetTable("USP_mstMessageTemplate", ht);

            if (dt.Rows.Count > 0)
            {
                // A non-null template fills the body and disables ddlTemplate, so that category's
                // text cannot be swapped for another template. Because this method runs only on
                // first load, the disabled state is carried through ViewState on later postbacks.
                if (dt.Rows[0]["MessageMatter"] != null && dt.Rows[0]["MessageMatter"] != DBNull.Value)
                {
                    this.txtMessageBody.Text = dt.Rows[0]["MessageMatter"].ToString();
                    this.ddlTemplate.Enabled = false;

                    Charcount = Convert.ToInt32(txtMessageBody.Text.Length);
                    txtCountCharacter.Text = Charcount.ToString();
                    // The part count takes Charcount / 160 by integer division and adds one
                    // whenever the quotient is above zero: 100 characters show 1, 200 show 2 and
                    // 320 show 3.
                    Messagecount = Charcount / MaxCharcount;
                    if (Messagecount > 0)
                    {
                        Messagecount++;
                        txtMessageCount.Text = Math.Ceiling(Messagecount).ToString();
                    }
                    else
                    {
                        txtMessageCount.Text = count.ToString();
                    }
                }
                else
                {
                    // No template text clears the body and enables both the body and ddlTemplate
                    // so the user can type a message or pick a template.
                    this.txtMessageBody.Text = "";
                    this.txtMessageBody.Enabled = true;
                    this.ddlTemplate.Enabled = true;
                }
            }
            else
            {
                this.txtMessageBody.Text = "";
                this.txtMessageBody.Enabled = true;
                this.ddlTemplate.Enabled = true;
            }

            obj = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Like GetALL but with Flag "Absent Student" and the txtFromDate text as EnterDate, so the
    /// list depends on the date in the box when the reload runs.
    /// </summary>
    private void GetAbsentStudent()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Absent Student");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ht.Add("EnterDate", this.txtFromDate.Text.ToString());
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Late students for the txtFromDate date, with the same binding and empty-result handling as
    /// GetAbsentStudent.
    /// </summary>
    private void GetLateStudent()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Late Student");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ht.Add("EnterDate", this.txtFromDate.Text.ToString());
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Present students for the txtFromDate date, following the same pattern as GetAbsentStudent.
    /// </summary>
    private void GetPresentStudent()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Present Student");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ht.Add("EnterDate", this.txtFromDate.Text.ToString());
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Transport students of the checked classes and sections, narrowed to one route when a route
    /// is chosen.
    /// </summary>
    private void GetTransportStudents()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Transport Students");
            // RouteID is sent only for a real route: index 0 is the "Select" row and an empty list
            // gives -1, and both leave the key out so every route is listed.
            if (this.ddlRoute.SelectedIndex > 0)
            {
                ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the admission category selected in ddlRoute. The ID is sent even when it is the
    /// placeholder "0".
    /// </summary>
    private void GetAdmissionCategory()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Admission Category");
            ht.Add("AdmissionCategoryID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the religion selected in ddlRoute; the placeholder "0" is passed as it is.
    /// </summary>
    private void GetReligion()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Religion");
            ht.Add("ReligionID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students whose birthday matches the txtFromDate text; DataBindAll calls this only when that
    /// text is not empty.
    /// </summary>
    private void GetBirthday()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Birthday");
            ht.Add("FY", Session["FY"]);
            ht.Add("EnterDate", this.txtFromDate.Text.ToString());
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fee defaulters go into grdDataDefaulter, and grdData is hidden in both outcomes. The send
    /// methods pick the grid by grdData.Visible, so afterwards they read recipients from
    /// grdDataDefaulter, whose DataKeys also carry the [TFEE] value at index 7 and [FMONTH] at
    /// index 8.
    /// </summary>
    private void GetDefaulter()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Defaulter");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                // Only the first table is bound, which is also the table counted above.
                this.grdDataDefaulter.DataSource = ds.Tables[0];
                grdDataDefaulter.DataBind();
                grdData.Visible = false;
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                grdData.Visible = false;
            }
            obj = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the club selected in ddlRoute, passed as RouteID even when it is the placeholder
    /// "0".
    /// </summary>
    private void GetClub()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Club");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds.Tables[0];
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students by house. RouteID is added only when ddlSelect's value is "House", so on the House
    /// category page with ddlSelect showing another value every house is listed.
    /// </summary>
    private void GetHouse()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "House");
            if (ddlSelect.SelectedValue.ToString() == "House")
            {
                ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the area selected in ddlRoute, which BindArea filled with area IDs; the ID
    /// travels under the RouteID key.
    /// </summary>
    private void GetArea()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "AREA");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    private void GetHomeWork()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Home Work");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Sends the same Flag "Defaulter" request as GetDefaulter but leaves grid visibility to
    /// DataBindAll, which shows grdDataDefaulter and hides grdData for the Transport Defaulter
    /// category before calling it.
    /// </summary>
    private void GetTransportDefaulter()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Defaulter");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdDataDefaulter.DataSource = ds.Tables[0];
                grdDataDefaulter.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
            }
            obj = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Reloads the recipients when the criterion in ddlRoute changes. The category checks are
    /// separate ifs on distinct query values, so at most one matches; "Route" only shows the list
    /// and loads nothing.
    /// </summary>
    protected void ddlRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlRoute.Enabled = true;

        if (this.Request.QueryString["value"].ToString() == "TransportStudents")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            // TransportStudents goes through DataBindAll, which also clears the defaulter grid
            // before GetTransportStudents runs.
            this.DataBindAll();
        }
        if (this.Request.QueryString["value"].ToString() == "Area")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            this.GetArea();
        }
        if (this.Request.QueryString["value"].ToString() == "Route")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
        }
        if (this.Request.QueryString["value"].ToString() == "Religion")
        {
            this.GetReligion();
        }
        if (this.Request.QueryString["value"].ToString() == "Club")
        {
            this.GetClub();
        }
        if (this.Request.QueryString["value"].ToString() == "House")
        {
            this.GetHouse();
        }
        if (this.Request.QueryString["value"].ToString() == "AdmissionCategory")
        {
            this.GetAdmissionCategory();
        }
        // On the ALLS page the criterion type comes from ddlSelect.SelectedValue, while
        // ddlSelect_SelectedIndexChanged compares SelectedItem.Text; the two agree only while each
        // item's value equals its text.
        if (this.Request.QueryString["value"].ToString() == "ALLS")
        {
            if (ddlSelect.SelectedValue == "Admission Category")
            {
                this.GetAdmissionCategory();
            }
            else if (ddlSelect.SelectedValue == "Category")
            {
                this.GetCategory();
            }
            else if (ddlSelect.SelectedValue == "Club")
            {
                this.GetClub();
            }
            else if (ddlSelect.SelectedValue == "House")
            {
                this.GetHouse();
            }
            else if (ddlSelect.SelectedValue == "Caste")
            {
                this.GetCaste();
            }
            else if (ddlSelect.SelectedValue == "Gender")
            {
                this.GetGender();
            }
            else if (ddlSelect.SelectedValue == "Blood Group")
            {
                this.GetBloodGroup();
            }
            else if (ddlSelect.SelectedValue == "Stream")
            {
                this.GetStream();
            }
            else if (ddlSelect.SelectedValue == "Religion")
            {
                this.GetReligion();
            }
            else
            {
                // Any unlisted value, "Select" included, hides and disables ddlSelect, and that
                // state is carried in ViewState across later postbacks.
                ddlSelect.Visible = false;
                ddlSelect.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Sends only when ViewState["UADD"] is "True" and the branch gateway's Active flag reads YES.
    /// Employee categories go to SendMessageEmployee; student categories with rbBoth or rbSms
    /// checked go to SendMessageStudent; otherwise AppMessageStudent records the messages and
    /// SaveHomework stores homework entries.
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        // UADD was set on first load by the admin shortcut or by CheckPermission and survives in
        // ViewState; a user without it gets only the denial alert.
        if (this.ViewState["UADD"].ToString() == "True")
        {
            // Active is upper-cased, so "yes" and "Yes" also pass; GetAPI stored "NO" when the
            // branch had no gateway row.
            if (this.ViewState["Active"].ToString().ToUpper() == "YES")
            {
                if (this.Request.QueryString["value"].ToString() == "Anniversary" || this.Request.QueryString["value"].ToString() == "EmpBirthday" || this.Request.QueryString["value"].ToString() == "EmpHoliday")
                {
                    this.SendMessageEmployee();
                }
                else if (rbBoth.Checked || rbSms.Checked)
                {
                    // The MAC address is read again into ViewState right before the sends, because
                    // SaveAllSMS writes it into each log row.
                    this.GetMacAddress();
                    this.GetIPAddress();
                    this.SendMessageStudent();
                }
                else if (this.Request.QueryString["value"].ToString() == "Anniversary" || this.Request.QueryString["value"].ToString() == "EmpBirthday" || this.Request.QueryString["value"].ToString() == "EmpHoliday")
                {
                    this.AppMessageEmployee();
                }
                else
                {
                    // SaveHomework runs once more after AppMessageStudent; it does nothing unless
                    // rbBoth or rbApp is checked and the category is Homework, Holiday or PTM.
                    this.AppMessageStudent();
                    this.SaveHomework();
                }
            }
            else
            {
                this.ShowMessage("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.");
                return;
            }

        }
        else
        {
            this.ShowMessage("Permission Denied...");
        }
    }

    /// <summary>
    /// Sends the body to the checked students through the gateway in one of two modes. A body
    /// containing [SNAME] is personalised and sent with one request per checked row; any other body
    /// is sent unchanged in batches of up to MobCount numbers per request. Numbers typed in
    /// txtMobile get one further request in both modes. Errors from GetResponse are not caught here
    /// and end the click handler.
    /// </summary>
    private void SendMessageStudent()
    {
        int flag = 0;
        int count = 0;
        int mobcount = 0;

        HttpWebResponse myHttpWebResponse = null;

        this.txtResponse.Text = string.Empty;

        // An empty MobCount leaves mobcount at 0; in batch mode every row then satisfies count >=
        // 0 and goes out on its own, one request per student.
        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            mobcount = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MessageBody = this.txtMessageBody.Text.ToString();
        if (MessageBody != null && MessageBody != "")
        {
            CheckBox chkChild;
            // The [SNAME] marker alone picks the personalised mode; [CLASS], [ADMNO] and the other
            // markers are replaced only in that mode and go out literally in batch mode.
            if (MessageBody.Contains("[SNAME]"))
            {
                // grdData.Visible decides the source grid: Defaulter and Transport Defaulter hide
                // grdData, so their rows come from grdDataDefaulter and its checkbox
                // chkGrdDataDefaulterChild.
                if (grdData.Visible)
                {
                    foreach (GridViewRow row in this.grdData.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chkChild.Checked)
                        {
                            // The URL template is reloaded for every row because the previous
                            // row's Replace calls consumed the markers.
                            this.api = this.ViewState["API"].ToString();
                            this.MessageMatter = this.txtMessageBody.Text.ToString();
                            // DataKeys are read by position: 0 is the number for [mob], 1 the
                            // second number used with chkMTM, 2 the [SNAME] value, 3 the [ADMNO]
                            // value and the admission number logged, 5 and 6 the class and section
                            // values. The key list in the markup must keep this order.
                            this.MessageMatter = this.MessageMatter.Replace("[SNAME]", this.grdData.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                this.MessageMatter = this.MessageMatter.Replace("[CLASS]", this.grdData.DataKeys[row.RowIndex].Values[5].ToString());
                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                // [CSEC] joins index 5 and index 6 with a hyphen, so class 5 and
                                // section B give "5-B".
                                this.MessageMatter = this.MessageMatter.Replace("[CSEC]", this.grdData.DataKeys[row.RowIndex].Values[5].ToString() + "-" + this.grdData.DataKeys[row.RowIndex].Values[6].ToString());
                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                this.MessageMatter = this.MessageMatter.Replace("[ADMNO]", this.grdData.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                // [DATED] takes the txtFromDate text exactly as typed.
                                this.MessageMatter = this.MessageMatter.Replace("[DATED]", this.txtFromDate.Text.ToString());
                            }
                            if (chkMTM.Checked)
                            {
                                // With chkMTM checked both numbers of the row go into [mob],
                                // comma-separated; EncodeMobileList escapes each number but keeps
                                // the commas.
                                this.api = this.api.Replace("[mob]", EncodeMobileList(this.grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + this.grdData.DataKeys[row.RowIndex].Values[1].ToString()));
                            }
                            else
                            {
                                this.api = this.api.Replace("[mob]", EncodeMobileList(this.grdData.DataKeys[row.RowIndex].Values[0].ToString()));
                            }
                            // The finished text is percent-encoded so spaces, ampersands and other
                            // reserved characters cannot end the query parameter: "Hi & bye"
                            // becomes Hi%20%26%20bye.
                            this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            // The previous row's response is closed before the next request;
                            // CloseResponse ignores the null held before the first one.
                            CloseResponse(myHttpWebResponse);
                            // GetResponse blocks until the gateway answers and throws WebException
                            // for error statuses. In this grid path the row is logged only after
                            // that call returns, so a failed request leaves no log row for it.
                            myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                            flag = 1;
                            // Logs the row with its admission number, the personalised text and
                            // the first number only, even when chkMTM sent to two. SaveAbsentSMS
                            // then writes a gate-pass record, and SaveHomework runs once per
                            // checked row, performing its class and section inserts on each call.
                            this.SaveAllSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveAbsentSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveHomework();
                        }
                    }
                }
                else
                {
                    foreach (GridViewRow row in grdDataDefaulter.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chkChild.Checked)
                        {
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text.ToString();
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString());
                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[row.RowIndex].Values[6].ToString());
                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            // [TFEE] and [FMONTH] are replaced only in this defaulter path, from
                            // DataKeys indexes 7 and 8 of grdDataDefaulter.
                            if (MessageBody.Contains("[TFEE]"))
                            {
                                MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[row.RowIndex].Values[7].ToString());
                            }
                            if (MessageBody.Contains("[FMONTH]"))
                            {
                                MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[row.RowIndex].Values[8].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text.ToString());
                            }
                            if (chkMTM.Checked)
                            {
                                api = api.Replace("[mob]", EncodeMobileList(grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString()));
                            }
                            else
                            {
                                api = api.Replace("[mob]", EncodeMobileList(grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString()));
                            }
                            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                            // In the defaulter grid the log, gate-pass and homework records are
                            // written before the request, so a row stays logged even when its
                            // request then throws.
                            SaveAllSMS(this.grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveAbsentSMS(this.grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveHomework();

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            CloseResponse(myHttpWebResponse);
                            myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                            flag = 1;
                        }
                    }
                }
                // Numbers typed in txtMobile get one request with the raw body, so row markers are
                // not replaced for them; each number is then logged with an empty admission
                // number.
                if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
                {
                    this.api = this.ViewState["API"].ToString();
                    this.MessageMatter = this.txtMessageBody.Text.ToString();
                    this.api = this.api.Replace("[mob]", EncodeMobileList(this.txtMobile.Text.ToString()));
                    this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    CloseResponse(myHttpWebResponse);
                    myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                    // RemoveEmptyEntries skips blanks, so "111,,222" logs two rows; whitespace
                    // around numbers is kept as typed.
                    string[] MobileNo = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in MobileNo)
                    {
                        this.SaveAllSMS("", this.MessageMatter, s);
                    }
                    flag = 1;
                }
            }
            else
            {
                int ch = 0;
                string CheckedMult = null;
                string temp = null;
                string checkrep = null;

                // With chkMTM a row can add two numbers, so the batch size in rows is halved to
                // keep requests within MobCount numbers: MobCount 100 gives 50 rows per request,
                // and MobCount 1 gives 0, which sends each row alone.
                if (chkMTM.Checked)
                {
                    mobcount = mobcount / 2;
                }

                if (grdData.Visible)
                {

                    foreach (GridViewRow row in this.grdData.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chkChild.Checked)
                        {
                            // ch counts rows waiting in the current batch and triggers the
                            // leftover send after the loop; count is compared with mobcount; both
                            // reset at each send.
                            ch++;
                            count++;
                            this.api = this.ViewState["API"].ToString();
                            this.MessageMatter = this.txtMessageBody.Text.ToString();
                            if (chkMTM.Checked)
                            {
                                // The second number is appended only when present, so rows without
                                // one add no empty entry to the batch.
                                if (this.grdData.DataKeys[row.RowIndex].Values[1].ToString() != null && this.grdData.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                {
                                    temp = this.grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + this.grdData.DataKeys[row.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    temp = this.grdData.DataKeys[row.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                temp = this.grdData.DataKeys[row.RowIndex].Values[0].ToString();
                            }
                            // Each checked row is logged before its batch is sent, with temp
                            // holding one or both numbers; its gate-pass record uses the first
                            // number only.
                            this.SaveAllSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, temp);
                            this.SaveAbsentSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            CheckedMult = CheckedMult + temp + ",";
                            // Sends when the batch reaches mobcount rows. With MobCount 3 and
                            // seven checked rows, requests go after rows 3 and 6, and row 7 waits
                            // for the leftover send.
                            if (count >= mobcount)
                            {
                                // TrimEnd drops the trailing comma added after the last number.
                                checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                                this.api = this.api.Replace("[mob]", EncodeMobileList(checkrep));
                                this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);
                                HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                CloseResponse(myHttpWebResponse);
                                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                                count = 0;
                                ch = 0;
                                CheckedMult = null;
                                temp = null;
                                checkrep = null;
                                flag = 1;
                                // SaveHomework runs after every batch request, so homework
                                // categories insert their class and section entries once per
                                // batch.
                                this.SaveHomework();
                            }
                        }
                    }
                    // Sends the rows left after the last full batch. The api field still has its
                    // markers here because the last checked row reloaded it from ViewState after
                    // the last full send.
                    if (ch > 0)
                    {
                        checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                        this.api = this.api.Replace("[mob]", EncodeMobileList(checkrep));
                        this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        CloseResponse(myHttpWebResponse);
                        myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

                        this.SaveHomework();
                        count = 0;
                        ch = 0;
                        CheckedMult = null;
                        temp = null;
                        checkrep = null;
                        flag = 1;
                    }
                }
                else
                {
                    // Defaulter rows are batched the same way, but this loop writes no per-row log
                    // or gate-pass records.
                    foreach (GridViewRow row in grdDataDefaulter.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chkChild.Checked)
                        {
                            ch++;
                            count++;
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text.ToString();
                            if (chkMTM.Checked)
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                {
                                    temp = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    temp = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                temp = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                            }

                            CheckedMult = CheckedMult + temp + ",";
                            if (count >= mobcount)
                            {
                                checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                                api = api.Replace("[mob]", EncodeMobileList(checkrep));
                                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);
                                HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                CloseResponse(myHttpWebResponse);
                                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

                                SaveHomework();
                                count = 0;
                                ch = 0;
                                CheckedMult = null;
                                temp = null;
                                checkrep = null;
                                flag = 1;
                            }
                        }
                    }
                    if (ch > 0)
                    {
                        checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                        api = api.Replace("[mob]", EncodeMobileList(checkrep));
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));

                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        CloseResponse(myHttpWebResponse);
                        myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

                        count = 0;
                        ch = 0;
                        CheckedMult = null;
                        temp = null;
                        checkrep = null;
                        flag = 1;
                        SaveHomework();
                    }
                }

                // The txtMobile numbers go as one extra request after the batches and are logged
                // one row per number.
                if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
                {
                    api = ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text.ToString();
                    api = api.Replace("[mob]", EncodeMobileList(txtMobile.Text.ToString()));
                    api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    CloseResponse(myHttpWebResponse);
                    myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                    string[] MobileNo = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in MobileNo)
                    {
                        SaveAllSMS("", MessageMatter, s);
                    }
                    flag = 1;
                    SaveHomework();
                }
            }
            // Only the last response is read and shown. Earlier responses are closed before each
            // next request.
            if (flag == 1)
            {
                myHttpWebResponse.GetResponseHeader("Content-Length");
                // flag is set only after a GetResponse call returned, so the reader always has a
                // response to read; its whole body goes into txtResponse.
                StreamReader strm = new StreamReader(myHttpWebResponse.GetResponseStream());             
                txtResponse.Text = "Message sent to the server. Server Response : " + strm.ReadToEnd();
                myHttpWebResponse.Close();
            }
            flag = 0;
        }
        else
        {
            // An empty body sends nothing and logs nothing.
            ShowMessage("Please write a message to send OR Select a template");
        }
    }

    /// <summary>
    /// Sends the unchanged body to the checked employees in batches of MobCount numbers, the same
    /// batching as the student batch mode but without markers, grid choice or chkMTM halving. Each
    /// checked employee is logged before its batch goes out, and numbers in txtMobile get one
    /// further request.
    /// </summary>
    private void SendMessageEmployee()
    {
        int flag = 0;
        int count = 0;
        int i = 0;
        string CheckedMult = null;
        string temp = null;
        string checkrep = null;
        int mobcount = 0;

        HttpWebResponse myHttpWebResponse = null;

        this.txtResponse.Text = string.Empty;

        // An empty MobCount leaves mobcount at 0, so each checked employee gets a request of its
        // own.
        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            mobcount = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MessageBody = this.txtMessageBody.Text.ToString();
        if (MessageBody != null && MessageBody != "")
        {
            CheckBox chkChild;
            foreach (GridViewRow row in this.grdEmployee.Rows)
            {
                chkChild = (CheckBox)row.FindControl("chkGrdEmpChild");
                if (chkChild.Checked)
                {
                    // count and the local i both count rows since the last send; i decides whether
                    // the leftover send after the loop runs.
                    count++;
                    i++;
                    this.api = this.ViewState["API"].ToString();
                    this.MessageMatter = this.txtMessageBody.Text.ToString();
                    // A row with an empty mobile leaves temp empty, which adds only a bare comma.
                    temp = string.Empty;
                    if (this.grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != null && this.grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != "")
                    {
                        temp = this.grdEmployee.DataKeys[row.RowIndex].Values[2].ToString();
                    }
                    // Logs the employee's DataKeys index 0 in the AdmissionNo field with the
                    // number from index 2; SaveAllSMS tags these rows with Type E.
                    this.SaveAllSMS(this.grdEmployee.DataKeys[row.RowIndex].Values[0].ToString(), this.MessageMatter, temp);
                    CheckedMult = CheckedMult + temp + ',';
                    // With MobCount 2 and five checked employees, requests go after the second and
                    // fourth, and the fifth goes in the leftover send.
                    if (count >= mobcount)
                    {
                        checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                        this.api = this.api.Replace("[mob]", EncodeMobileList(checkrep));
                        this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        CloseResponse(myHttpWebResponse);
                        myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                        count = 0;
                        i = 0;
                        CheckedMult = null;
                        temp = null;
                        checkrep = null;
                        flag = 1;
                    }

                }
               
            }
            // The api field still holds its markers here because the last checked employee
            // reloaded it after the last full send.
            if (i > 0)
            {
                checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                this.api = this.api.Replace("[mob]", EncodeMobileList(checkrep));
                this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(api);
                HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                CloseResponse(myHttpWebResponse);
                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                count = 0;
                i = 0;
                CheckedMult = null;
                temp = null;
                checkrep = null;
                flag = 1;
            }
            // Extra numbers from txtMobile get one request, then one log row per non-empty entry.
            if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
            {
                this.api = this.ViewState["API"].ToString();
                this.MessageMatter = this.txtMessageBody.Text.ToString();
                this.api = this.api.Replace("[mob]", EncodeMobileList(this.txtMobile.Text.ToString()));
                this.api = this.api.Replace("[msg]", Uri.EscapeDataString(this.MessageMatter));
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(api);
                HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
                CloseResponse(myHttpWebResponse);
                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                string[] MobileNo = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in MobileNo)
                {
                    this.SaveAllSMS("", this.MessageMatter, s);
                }
                flag = 1;
            }

            if (flag == 1)
            {
                myHttpWebResponse.GetResponseHeader("Content-Length");
                // flag is set only after a request returned, so a response is present; the
                // gateway's reply body is shown in txtResponse.
                StreamReader strm = new StreamReader(myHttpWebResponse.GetResponseStream());
                txtResponse.Text = "Message sent to the server. Server Response : " + strm.ReadToEnd();
                myHttpWebResponse.Close();
            }
            flag = 0;
        }
        else
        {
            ShowMessage("Please write a message to send OR Select a template");
        }
    }

    /// <summary>
    /// Writes one USP_tblStudentGatePass record per student send, under Identity InsertAbsentSms
    /// for every category. Only GPRCANType and Subject vary: "AbsentSms" and "Absent Sms" on the
    /// AbsentStudent page, "SMS" and "SMS" on all others.
    /// </summary>
    private void SaveAbsentSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            if (Request.QueryString["value"].ToString() == "AbsentStudent")
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("Identity", "InsertAbsentSms");
                // FY and UserID come from the session; a null FY or a non-numeric UserID throws
                // inside the try, is shown as an alert, and the calling send loop carries on.
                ht.Add("FY", Session["FY"].ToString());
                ht.Add("AdmissionNo", AdmnNo);
                ht.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                // Date is the txtFromDate text trimmed of surrounding spaces, in the format typed.
                ht.Add("Date", this.txtFromDate.Text.ToString().Trim());
                ht.Add("Description", Desc);
                ht.Add("GPRCANType", "AbsentSms");
                ht.Add("MobileNo", MobileNo);
                ht.Add("Subject", "Absent Sms");

                obj.GetExecuteQuery("USP_tblStudentGatePass", ht);

                obj = null;
                ht = null;
            }
            else
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("Identity", "InsertAbsentSms");
                ht.Add("FY", Session["FY"].ToString());
                ht.Add("AdmissionNo", AdmnNo);
                ht.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                ht.Add("Date", this.txtFromDate.Text.ToString().Trim());
                ht.Add("Description", Desc);
                ht.Add("GPRCANType", "SMS");
                ht.Add("MobileNo", MobileNo);
                ht.Add("Subject", "SMS");

                obj.GetExecuteQuery("USP_tblStudentGatePass", ht);
                obj = null;
                ht = null;
            }
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Stores the body as homework for each checked class and section pair when rbBoth or rbApp is
    /// checked and the category is Homework, Holiday or PTM; otherwise it does nothing. Two checked
    /// classes and three checked sections give six inserts per call, and the send methods call it
    /// per row or per batch. It has no try/catch, so a service failure propagates to the send
    /// method and the click handler.
    /// </summary>
    public void SaveHomework()
    {
        SmsServicesClient objHomeWorks;
        Hashtable htHomework;
        if (rbBoth.Checked || rbApp.Checked)
        {
            if (this.Request.QueryString["value"].ToString() == "Homework" || this.Request.QueryString["value"].ToString() == "Holiday" || this.Request.QueryString["value"].ToString() == "PTM")
            {
                // Nested loops pair every checked class with every checked section; the section
                // checkboxes apply to all checked classes alike.
                foreach (GridViewRow gridRow in this.grdClass.Rows)
                {
                    CheckBox chkChild = (CheckBox)gridRow.FindControl("chkChild");
                    if (chkChild.Checked)
                    {
                        foreach (GridViewRow gridRowSection in this.grdSection.Rows)
                        {
                            CheckBox chkSectionChild = (CheckBox)gridRowSection.FindControl("chkSectionChild");
                            if (chkSectionChild.Checked)
                            {
                                objHomeWorks = new SmsServicesClient();
                                htHomework = new Hashtable();

                                htHomework.Add("Identity", "InsertHomeWork");
                                htHomework.Add("FY", Session["FY"].ToString());
                                htHomework.Add("Classid", this.grdClass.DataKeys[gridRow.RowIndex].Values[0].ToString());
                                htHomework.Add("Sectionid", this.grdSection.DataKeys[gridRowSection.RowIndex].Values[0].ToString());
                                htHomework.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                                htHomework.Add("Date", this.txtFromDate.Text.ToString().Trim());
                                htHomework.Add("HomeWork", this.txtMessageBody.Text.ToString());
                                // Type carries the query value itself, so the procedure receives
                                // Homework, Holiday or PTM.
                                htHomework.Add("Type", this.Request.QueryString["value"].ToString());
                                htHomework.Add("Subject", "All");
                                // The result goes into the field i; a positive count shows the
                                // success alert, zero or less shows the duplicate alert.
                                i = objHomeWorks.GetExecuteQuery("USP_tblStudentGatePass", htHomework);

                                if (i > 0)
                                {
                                    // ShowMessage registers every alert under the same key, so
                                    // only the first alert registered in a request reaches the
                                    // browser.
                                    ShowMessage("Updated on Application..!");
                                }
                                else
                                {
                                    ShowMessage("Error Occour! Duplicate Message..");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes one row to USP_TblMessageLog per recipient or typed number, with the user, the server
    /// MAC address, the message text, the number and a Type. Failures are caught and shown, so the
    /// send continues without that log row.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("identity", "Insert");
            ht.Add("AdmissionNo", AdmnNo);
            ht.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            // MacAddress must already be in ViewState; GetMacAddress puts it there on first load
            // and again in btnSend_Click before student sends.
            ht.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            ht.Add("Message", Desc);

            // Type is E for the employee categories, the template's display text when a real
            // template is chosen (index 0 is the "Select" row), and "-" for a typed message.
            if (Request.QueryString["value"].ToString() == "Anniversary" || Request.QueryString["value"].ToString() == "EmpBirthday" || Request.QueryString["value"].ToString() == "EmpHoliday")
            {
                ht.Add("Type", "E");
            }
            else if (ddlTemplate.SelectedIndex > 0)
            {
                ht.Add("Type", ddlTemplate.SelectedItem.Text.ToString());
            }
            else
            {
                ht.Add("Type", "-");
            }
            ht.Add("Mobileno", MobileNo);

            obj.GetExecuteQuery("USP_TblMessageLog", ht);

            obj = null;
            ht = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    private void SendSMS(string MobileNo)
    {
        try
        {
            api = ViewState["API"].ToString();
            MessageMatter = txtMessageBody.Text.ToString();
            api = api.Replace("[mob]", EncodeMobileList(MobileNo));
            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(api);
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(sb.ToString());
            HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
            myHttpWebResponse.GetResponseHeader("Content-Length");
            StreamReader strm = new StreamReader(myHttpWebResponse.GetResponseStream());

            ShowMessage(strm.ReadToEnd());
            myHttpWebResponse.Close();
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Percent-encodes each comma-separated number on its own and joins them again with literal
    /// commas, so the gateway still sees the separators: "12 34,+56" becomes "12%2034,%2B56". An
    /// empty string stays empty, and empty entries stay empty.
    /// </summary>
    private static string EncodeMobileList(string mobiles)
    {
        string[] parts = mobiles.Split(',');
        for (int k = 0; k < parts.Length; k++)
        {
            parts[k] = Uri.EscapeDataString(parts[k]);
        }
        return string.Join(",", parts);
    }

    /// <summary>
    /// Closes a response if there is one; the send loops pass null before their first request.
    /// </summary>
    private static void CloseResponse(HttpWebResponse response)
    {
        if (response != null)
        {
            response.Close();
        }
    }

    /// <summary>
    /// Shows msg as a browser alert after the page loads. JavaScriptStringEncode escapes quotes and
    /// backslashes so text such as "can't" cannot end the string literal. The fixed key
    /// "Confirmation" means a second registration in the same request is ignored by ScriptManager,
    /// so only the first message of a request is shown.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }

    /// <summary>
    /// Reloads the employee grid for the current branch, category and date.
    /// </summary>
    protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.BindEmp();
    }

    /// <summary>
    /// Reads the physical address of the web server's first network interface that is up, not the
    /// client's, as hex digits without separators, stores it in ViewState["MacAddress"] for
    /// SaveAllSMS and returns it. With no interface up it stores an empty string.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                // break keeps only the first interface that is up, so the order in which the
                // system reports interfaces decides which address is logged.
                break;
            }
        }

        ViewState["MacAddress"] = macAddresses;

        return macAddresses;
    }

    protected string GetIPAddress()
    {
        string ipad = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (ipad == null)
        {
            ipad = Request.ServerVariables["REMOTE_ADDR"];
        }


        System.Web.HttpContext context = System.Web.HttpContext.Current;
        string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

        // X-Forwarded-For can list several comma-separated addresses; the first entry is returned,
        // and REMOTE_ADDR is used when the header is absent or empty.
        if (!string.IsNullOrEmpty(ipAddress))
        {
            string[] addresses = ipAddress.Split(',');
            if (addresses.Length != 0)
            {
                return addresses[0];
            }
        }

        return context.Request.ServerVariables["REMOTE_ADDR"];
    }

    /// <summary>
    /// Loads the recipient grid for the category held in ViewState["TableName"], setting which grid
    /// and selectors are visible first. The checks are separate ifs on exact, case-sensitive
    /// values, so a value listed nowhere binds nothing; "Transport Defaulter" contains a space.
    /// Loaders read the checked classes and sections, so calls from the checkbox handlers pick up
    /// the new selection.
    /// </summary>
    private void DataBindAll()
    {
        // Each student branch that uses grdData clears grdDataDefaulter and shows grdData, because
        // the send methods choose the grid by grdData.Visible.
        if (this.ViewState["TableName"].ToString() == "ALLS")
        {
            this.ddlRoute.Enabled = true;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetALL();
        }
        // AbsentStudent also hides ddlSelect and ddlRoute, since its list depends only on the
        // classes, sections and date.
        if (this.ViewState["TableName"].ToString() == "AbsentStudent")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlSelect.Visible = false;
            this.ddlRoute.Visible = false;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetAbsentStudent();
        }
        // Late and present students keep ddlRoute disabled, since their lists depend on the date
        // rather than a criterion.
        if (this.ViewState["TableName"].ToString() == "LateStudent")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlRoute.Enabled = false;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetLateStudent();
        }
        if (this.ViewState["TableName"].ToString() == "PresentStudent")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlRoute.Enabled = false;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetPresentStudent();
        }
        if (this.ViewState["TableName"].ToString() == "AdmissionCategory")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            // BindAdmissionCategory refills ddlRoute before the load, so GetAdmissionCategory
            // reads ddlRoute after that rebind.
            this.BindAdmissionCategory();
            this.GetAdmissionCategory();
        }
        if (this.ViewState["TableName"].ToString() == "Religion")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetReligion();
        }
        if (this.ViewState["TableName"].ToString() == "APPNOTINSTALL")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.AppNotInstallStudent();
        }
        if (this.ViewState["TableName"].ToString() == "SBirthday")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlRoute.Enabled = false;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            // The birthday list is loaded only when a date is entered; an empty date only shows
            // the alert.
            if (this.txtFromDate.Text != null && this.txtFromDate.Text != "")
            {
                this.GetBirthday();
            }
            else
            {
                this.ShowMessage("Select a date first.");
            }
        }
        // Defaulter clears grdData and shows grdDataDefaulter; GetDefaulter then hides grdData, so
        // sends read from the defaulter grid.
        if (this.ViewState["TableName"].ToString() == "Defaulter")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlRoute.Enabled = false;
            grdData.DataSource = null;
            grdData.DataBind();
            grdDataDefaulter.Visible = true;
            this.GetDefaulter();
        }
        // TransportStudents shows ddlRoute so a route can narrow the list, and resets the
        // defaulter grid before loading into grdData.
        if (this.ViewState["TableName"].ToString() == "TransportStudents")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            this.ddlRoute.Enabled = true;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetTransportStudents();
        }

        if (this.ViewState["TableName"].ToString() == "Club")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            this.ddlRoute.Enabled = true;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetClub();
        }

        // House clears grdData before GetHouse and sets the visibility after it; the send methods
        // see grdData visible either way.
        if (this.ViewState["TableName"].ToString() == "House")
        {
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            this.ddlRoute.Enabled = true;
            grdData.DataSource = null;
            grdData.DataBind();

            this.GetHouse();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
        }

        // Area clears grdData and loads by the area selected in ddlRoute.
        if (this.ViewState["TableName"].ToString() == "Area")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            this.ddlRoute.Enabled = true;
            grdData.DataSource = null;
            grdData.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetArea();
        }
        // Transport Defaulter shows grdDataDefaulter and hides grdData before the load, so sends
        // read recipients from the defaulter grid.
        if (this.ViewState["TableName"].ToString() == "Transport Defaulter")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlSelect.Visible = false;
            this.ddlRoute.Visible = true;
            this.ddlRoute.Enabled = true;
            this.ddlRoute.Enabled = true;
            grdData.DataSource = null;
            grdData.DataBind();
            grdDataDefaulter.Visible = true;
            grdData.Visible = false;
            this.GetTransportDefaulter();
        }
        // Holiday, Homework and PTM list all students of the checked classes and sections through
        // GetALL; SaveHomework later pairs the same class and section checkboxes when storing the
        // entry.
        if (this.ViewState["TableName"].ToString() == "Holiday" || this.ViewState["TableName"].ToString() == "Homework" || this.ViewState["TableName"].ToString() == "PTM")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.ddlSelect.Visible = false;
            grdData.DataSource = null;
            grdData.DataBind();
            grdDataDefaulter.Visible = false;
            grdData.Visible = true;
            this.GetALL();
            grdData.DataBind();
        }
        // The employee categories rebind grdEmployee without setting a source here; BindEmp is the
        // method that loads it.
        if (this.ViewState["TableName"].ToString() == "Anniversary" || this.ViewState["TableName"].ToString() == "EmpBirthday" || this.ViewState["TableName"].ToString() == "EmpHoliday")
        {
            lblall.Visible = false;
            Criteria.Visible = false;
            rbfather.Visible = false;
            rbmother.Visible = false;
            this.grdEmployee.Visible = true;
            grdData.Visible = false;
            grdEmployee.DataBind();
            ddlSelect.Visible = false;
        }
    }

    /// <summary>
    /// Sets lblPageName from the query value and hides ddlSelect for Anniversary, Area,
    /// TransportStudents, EmpHoliday and EmpBirthday. Values not listed, such as ALLS or
    /// APPNOTINSTALL, keep the title from the markup.
    /// </summary>
    private void PANELNAMECHANGE()
    {
        if (Request.QueryString["value"].ToString() == "AbsentStudent")
            lblPageName.Text = "Send Sms For Absent Student";
        else if (Request.QueryString["value"].ToString() == "Defaulter")
            lblPageName.Text = "Send Sms For Fee Due Students";
        else if (Request.QueryString["value"].ToString() == "Holiday")
            lblPageName.Text = "Send Sms For Holiday";
        else if (Request.QueryString["value"].ToString() == "Homework")
            lblPageName.Text = "Send Sms For Homework";
        else if (Request.QueryString["value"].ToString() == "LateStudent")
            lblPageName.Text = "Send Sms For Late Student";
        else if (Request.QueryString["value"].ToString() == "PTM")
            lblPageName.Text = "Send Sms For Parent Teacher Meeting(PTM)";
        else if (Request.QueryString["value"].ToString() == "AdmissionCategory")
            lblPageName.Text = "Send Sms According to Admission Category";
        else if (Request.QueryString["value"].ToString() == "Religion")
            lblPageName.Text = "Send Sms According to Religion";
        else if (Request.QueryString["value"].ToString() == "Anniversary")
        {
            lblPageName.Text = "Send Sms For Empolyee Anniversary";
            ddlSelect.Visible = false;
        }
        else if (Request.QueryString["value"].ToString() == "Area")
        {
            lblPageName.Text = "Send Sms According to Area Category";
            ddlSelect.Visible = false;
        }
        else if (Request.QueryString["value"].ToString() == "Club")
            lblPageName.Text = "Send Sms According To Club Category";
        else if (Request.QueryString["value"].ToString() == "SBirthday")
            lblPageName.Text = "Send Sms For Student Birthday";
        else if (Request.QueryString["value"].ToString() == "TransportStudents")
        {
            lblPageName.Text = "Send Sms For Transport Students";
            ddlSelect.Visible = false;
        }
        else if (Request.QueryString["value"].ToString() == "House")
            lblPageName.Text = "Send Sms For According To House Category";
        else if (Request.QueryString["value"].ToString() == "PresentStudent")
            lblPageName.Text = "Send Sms Present Student";
        else if (Request.QueryString["value"].ToString() == "EmpHoliday")
        {
            lblPageName.Text = "Send Sms For Employee Holiday";
            ddlSelect.Visible = false;
        }
        else if (Request.QueryString["value"].ToString() == "EmpBirthday")
        {
            lblPageName.Text = "Send Sms For Employee Birthday";
            ddlSelect.Visible = false;
        }
    }

    /// <summary>
    /// A class checkbox change reloads the recipients. grdData is hidden and grdDataDefaulter shown
    /// first, then DataBindAll sets the grids again for the category; categories it does not handle
    /// stay with grdData hidden. The final DataBind renders whatever source the loader set.
    /// </summary>
    protected void chkChild_CheckedChanged(object sender, EventArgs e)
    {
        this.grdData.DataSource = null;
        grdData.Visible = false;
        grdDataDefaulter.Visible = true;
        DataBindAll();
        grdData.DataBind();
    }

    /// <summary>
    /// Section checkbox counterpart of chkChild_CheckedChanged, with the same reload order.
    /// </summary>
    protected void chkSectionChild_CheckedChanged(object sender, EventArgs e)
    {
        this.grdData.DataSource = null;
        grdData.Visible = false;
        grdDataDefaulter.Visible = true;
        DataBindAll();
        grdData.DataBind();
    }

    protected void chkGrdDataDefaulterChild_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// App-side counterpart of SendMessageStudent: it walks the same grids and modes but makes no
    /// gateway request. Its effects are the log rows from SaveAllSMS, the gate-pass rows from
    /// SaveAbsentSMS and the homework rows from SaveHomework.
    /// </summary>
    private void AppMessageStudent()
    {
        int mobcount = 0;
        this.txtResponse.Text = string.Empty;
        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            mobcount = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MessageBody = this.txtMessageBody.Text.ToString();
        if (MessageBody != null && MessageBody != "")
        {
            CheckBox chkChild;
            // In the [SNAME] mode each checked row is logged with its personalised text and first
            // number, and SaveHomework runs once per row.
            if (MessageBody.Contains("[SNAME]"))
            {
                if (grdData.Visible)
                {
                    foreach (GridViewRow row in this.grdData.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chkChild.Checked)
                        {
                            this.api = this.ViewState["API"].ToString();
                            this.MessageMatter = this.txtMessageBody.Text.ToString();
                            this.MessageMatter = this.MessageMatter.Replace("[SNAME]", this.grdData.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                this.MessageMatter = this.MessageMatter.Replace("[CLASS]", this.grdData.DataKeys[row.RowIndex].Values[5].ToString());
                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                this.MessageMatter = this.MessageMatter.Replace("[CSEC]", this.grdData.DataKeys[row.RowIndex].Values[5].ToString() + "-" + this.grdData.DataKeys[row.RowIndex].Values[6].ToString());
                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                this.MessageMatter = this.MessageMatter.Replace("[ADMNO]", this.grdData.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                this.MessageMatter = this.MessageMatter.Replace("[DATED]", this.txtFromDate.Text.ToString());
                            }
                            if (chkMTM.Checked)
                            {
                                this.api = this.api.Replace("[mob]", this.grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + this.grdData.DataKeys[row.RowIndex].Values[1].ToString());
                            }
                            else
                            {
                                this.api = this.api.Replace("[mob]", this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            }
                            this.api = this.api.Replace("[msg]", this.MessageMatter);
                            this.SaveAllSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveAbsentSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveHomework();

                        }
                    }
                }
                else
                {
                    foreach (GridViewRow row in this.grdDataDefaulter.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chkChild.Checked)
                        {
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text.ToString();
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString());
                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[row.RowIndex].Values[6].ToString());
                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[TFEE]"))
                            {
                                MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[row.RowIndex].Values[7].ToString());
                            }
                            if (MessageBody.Contains("[FMONTH]"))
                            {
                                MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[row.RowIndex].Values[8].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text.ToString());
                            }
                            if (chkMTM.Checked)
                            {
                                api = api.Replace("[mob]", grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString());
                            }
                            else
                            {
                                api = api.Replace("[mob]", grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                            }
                            api = api.Replace("[msg]", MessageMatter);
                            this.SaveAllSMS(this.grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveAbsentSMS(this.grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                            this.SaveHomework();
                        }
                    }
                }
                // Typed numbers are logged one row per non-empty entry with the raw body.
                if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text.ToString();
                    api = api.Replace("[mob]", this.txtMobile.Text.ToString());
                    api = api.Replace("[msg]", MessageMatter);
                    string[] MobileNo = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in MobileNo)
                    {
                        this.SaveAllSMS("", MessageMatter, s);
                    }
                }
            }
            else
            {
                int ch = 0;
                int count = 0;
                string CheckedMult = null;
                string temp = null;
                string checkrep = null;

                if (chkMTM.Checked)
                {
                    mobcount = mobcount / 2;
                }
                if (grdData.Visible)
                {
                    foreach (GridViewRow row in this.grdData.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chkChild.Checked)
                        {
                            ch++;
                            api = this.ViewState["API"].ToString();
                            this.MessageMatter = this.txtMessageBody.Text.ToString();
                            if (chkMTM.Checked)
                            {
                                if (this.grdData.DataKeys[row.RowIndex].Values[1].ToString() != null && this.grdData.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                {
                                    temp = this.grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + this.grdData.DataKeys[row.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    temp = this.grdData.DataKeys[row.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                temp = this.grdData.DataKeys[row.RowIndex].Values[0].ToString();
                            }
                            // Each checked grdData row is logged with one or both numbers and
                            // given a gate-pass record with its first number.
                            this.SaveAllSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, temp);
                            this.SaveAbsentSMS(this.grdData.DataKeys[row.RowIndex].Values[3].ToString(), this.MessageMatter, this.grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            CheckedMult = CheckedMult + temp + ",";
                            if (count >= mobcount)
                            {
                                checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                                this.api = this.api.Replace("[mob]", checkrep);
                                this.api = this.api.Replace("[msg]", this.MessageMatter);
                                count = 0;
                                ch = 0;
                                CheckedMult = null;
                                temp = null;
                                checkrep = null;

                                SaveHomework();
                            }
                        }
                    }
                    if (ch > 0)
                    {
                        checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                        this.api = this.api.Replace("[mob]", checkrep);
                        this.api = this.api.Replace("[msg]", this.MessageMatter);
                        SaveHomework();
                        count = 0;
                        ch = 0;
                        CheckedMult = null;
                        temp = null;
                        checkrep = null;
                    }

                }
                else
                {
                    // The defaulter loop writes no per-row log or gate-pass records; only
                    // SaveHomework runs for it.
                    foreach (GridViewRow row in grdDataDefaulter.Rows)
                    {
                        chkChild = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chkChild.Checked)
                        {
                            ch++;
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text.ToString();
                            if (chkMTM.Checked)
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                {
                                    temp = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    temp = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                temp = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                            }

                            CheckedMult = CheckedMult + temp + ",";
                            if (count >= mobcount)
                            {
                                checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                                api = api.Replace("[mob]", checkrep);
                                api = api.Replace("[msg]", MessageMatter);
                                SaveHomework();
                                count = 0;
                                ch = 0;
                                CheckedMult = null;
                                temp = null;
                                checkrep = null;
                            }
                        }
                    }
                    if (ch > 0)
                    {
                        checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                        api = api.Replace("[mob]", checkrep);
                        api = api.Replace("[msg]", MessageMatter);
                        count = 0;
                        ch = 0;
                        CheckedMult = null;
                        temp = null;
                        checkrep = null;
                        SaveHomework();
                    }
                }

                // Typed numbers are logged one row per entry, then SaveHomework runs once more.
                if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text.ToString();
                    api = api.Replace("[mob]", this.txtMobile.Text.ToString());
                    api = api.Replace("[msg]", MessageMatter);
                    string[] MobileNo = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in MobileNo)
                    {
                        this.SaveAllSMS("", MessageMatter, s);
                    }
                    SaveHomework();
                }
            }
        }
        else
        {
            ShowMessage("Please write a message to send OR Select a template");
        }
    }

    private void AppMessageEmployee()
    {
        int flag = 0;
        int count = 0;
        int i = 0;
        string CheckedMult = null;
        string temp = null;
        string checkrep = null;
        int mobcount = 0;

        HttpWebResponse myHttpWebResponse = null;

        this.txtResponse.Text = string.Empty;

        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            mobcount = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MessageBody = this.txtMessageBody.Text.ToString();
        if (MessageBody != null && MessageBody != "")
        {
            CheckBox chkChild;
            foreach (GridViewRow row in this.grdEmployee.Rows)
            {
                chkChild = (CheckBox)row.FindControl("chkGrdEmpChild");
                if (chkChild.Checked)
                {
                    count++;
                    i++;
                    api = ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text.ToString();
                    if (grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != null && grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != "")
                    {
                        temp = grdEmployee.DataKeys[row.RowIndex].Values[2].ToString();
                    }
                    SaveAllSMS(grdEmployee.DataKeys[row.RowIndex].Values[0].ToString(), MessageMatter, temp);
                    CheckedMult = CheckedMult + temp + ',';
                    if (count >= mobcount)
                    {
                        checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                        api = api.Replace("[mob]", checkrep);
                        api = api.Replace("[msg]", MessageMatter);
                        count = 0;
                        i = 0;
                        CheckedMult = null;
                        temp = null;
                        checkrep = null;
                        flag = 1;
                    }
                }
            }
            if (i > 0)
            {
                checkrep = CheckedMult.TrimEnd(new char[] { ',' });
                api = api.Replace("[mob]", checkrep);
                api = api.Replace("[msg]", MessageMatter);
                count = 0;
                i = 0;
                CheckedMult = null;
                temp = null;
                checkrep = null;
                flag = 1;
            }
            if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
            {
                this.api = ViewState["API"].ToString();
                MessageMatter = txtMessageBody.Text.ToString();
                api = api.Replace("[mob]", txtMobile.Text.ToString());
                api = api.Replace("[msg]", MessageMatter);
                string[] MobileNo = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in MobileNo)
                {
                    this.SaveAllSMS("", this.MessageMatter, s);
                }
                flag = 1;
            }
            if (flag == 1)
            {
                myHttpWebResponse.GetResponseHeader("Content-Length");
                StreamReader strm = new StreamReader(myHttpWebResponse.GetResponseStream());
              
                txtResponse.Text = "Message sent to the server. Server Response : " + strm.ReadToEnd();
                myHttpWebResponse.Close();
            }
            flag = 0;
        }
        else
        {
            ShowMessage("Please write a message to send OR Select a template");
        }
    }

    private void AppAbsentSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            if (Request.QueryString["value"].ToString() == "AbsentStudent")
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("Identity", "InsertAbsentSms");
                ht.Add("FY", Session["FY"].ToString());
                ht.Add("AdmissionNo", AdmnNo);
                ht.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                ht.Add("Date", this.txtFromDate.Text.ToString().Trim());
                ht.Add("Description", Desc);
                ht.Add("GPRCANType", "AbsentSms");
                ht.Add("MobileNo", MobileNo);
                ht.Add("Subject", "Absent Sms");

                obj.GetExecuteQuery("USP_tblStudentGatePass", ht);

                obj = null;
                ht = null;
            }
            else
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("Identity", "InsertAbsentSms");
                ht.Add("FY", Session["FY"].ToString());
                ht.Add("AdmissionNo", AdmnNo);
                ht.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                ht.Add("Date", this.txtFromDate.Text.ToString().Trim());
                ht.Add("Description", Desc);
                ht.Add("GPRCANType", "SMS");
                ht.Add("MobileNo", MobileNo);
                ht.Add("Subject", "SMS");

                obj.GetExecuteQuery("USP_tblStudentGatePass", ht);
                obj = null;
                ht = null;
            }
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Switches the criterion type for ALLS: each known text rebinds ddlRoute with that type's
    /// options and reloads grdData. The Bind* call runs before the load, so the load reads the
    /// freshly bound ddlRoute, whose selection falls on its first item: the "Select" row with value
    /// "0", or the text "Select" for gender.
    /// </summary>
    protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        rbmother.Visible = false;
        rbfather.Visible = false;

        if (ddlSelect.SelectedItem.Text == "Admission Category")
        {
            BindAdmissionCategory();
            GetAdmissionCategory();
        }
        else if (ddlSelect.SelectedItem.Text == "Category")
        {
            BindCategory();
            GetCategory();
        }
        else if (ddlSelect.SelectedItem.Text == "Club")
        {
            BindClub();
            GetClub();
        }
        else if (ddlSelect.SelectedItem.Text == "House")
        {
            BindHouse();
            GetHouse();

        }
        else if (ddlSelect.SelectedItem.Text == "Religion")
        {
            BindReligion();
            GetReligion();

        }
        else if (ddlSelect.SelectedItem.Text == "Blood Group")
        {
            BindBloodGroup();
            GetBloodGroup();

        }
        else if (ddlSelect.SelectedItem.Text == "Stream")
        {
            BindStream();
            GetStream();

        }
        else if (ddlSelect.SelectedItem.Text == "Caste")
        {
            BindCaste();
            GetCaste();

        }
        else if (ddlSelect.SelectedItem.Text == "Gender")
        {
            BindGender();
            GetGender();

        }
        else if (ddlSelect.SelectedItem.Text == "Select")
        {
            // Choosing "Select" empties ddlRoute and lists every student of the checked classes
            // and sections through GetALL.
            ddlRoute.SelectedIndex = 0;
            ddlRoute.Items.Clear();
            GetALL();
        }
        else
        {
            // Any other text clears both grids and leaves ddlRoute enabled with no selection.
            ddlRoute.SelectedIndex = -1;
            ddlRoute.Enabled = false;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdData.DataSource = null;
            grdData.DataBind();

            ddlRoute.Enabled = true;
        }
    }

    /// <summary>
    /// Rebinds ddlRoute with houses, sending the previous ddlRoute value as HouseID; the "Select"
    /// row valued "0" goes first.
    /// </summary>
    private void BindHouse()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "House");
            ht.Add("HouseID", this.ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Rebinds ddlRoute with clubs; the previous selection travels as RouteID, and the "Select" row
    /// valued "0" goes first.
    /// </summary>
    private void BindClub()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Club");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Rebinds ddlRoute with categories in the same pattern as BindClub.
    /// </summary>
    private void BindCategory()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Category");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the category selected in ddlRoute, sent as RouteID with Flag "Category".
    /// </summary>
    private void GetCategory()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Category");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Rebinds ddlRoute with blood groups, sending the previous selection as BloodGroupID.
    /// </summary>
    private void BindBloodGroup()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "BloodGroup");
            ht.Add("BloodGroupID", ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = dt;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Gender options are fixed items whose values equal their texts, which GetGender compares
    /// against; "Select" comes first.
    /// </summary>
    private void BindGender()
    {
        ddlRoute.Items.Clear();
        ddlRoute.Items.Add("Select");
        ddlRoute.Items.Add("Male");
        ddlRoute.Items.Add("Female");
        ddlRoute.Items.Add("Other");
    }

    /// <summary>
    /// Rebinds ddlRoute with streams; the previous selection travels as RouteID.
    /// </summary>
    private void BindStream()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Stream");
            ht.Add("RouteID", ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = dt;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the stream selected in ddlRoute, sent as RouteID.
    /// </summary>
    private void GetStream()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Stream");
            ht.Add("RouteID", ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the blood group selected in ddlRoute, sent as BloodGroupID.
    /// </summary>
    private void GetBloodGroup()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "BloodGroup");
            ht.Add("BloodGroupID", ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Rebinds ddlRoute with castes; the previous selection travels as RouteID.
    /// </summary>
    private void BindCaste()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Caste");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            dt = obj.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlRoute.DataSource = dt;
            this.ddlRoute.DataTextField = "FullName";
            this.ddlRoute.DataValueField = "ID";
            this.ddlRoute.DataBind();

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students of the caste selected in ddlRoute, sent as RouteID.
    /// </summary>
    private void GetCaste()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Caste");
            ht.Add("RouteID", this.ddlRoute.SelectedValue.ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Students filtered by the gender chosen in ddlRoute, with the same binding as the other
    /// loaders.
    /// </summary>
    private void GetGender()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Gender");
            // Male and Female are passed as they are and Other as lowercase "other"; "Select" or
            // an empty list adds no Gender key, so every gender is listed.
            if (ddlRoute.SelectedValue == "Male") ht.Add("Gender", "Male");
            else if (ddlRoute.SelectedValue == "Female") ht.Add("Gender", "Female");
            else if (ddlRoute.SelectedValue == "Other") ht.Add("Gender", "other");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue.ToString());
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = obj.GetDataset("USP_masterBindData", ht);

            if (ds.Tables.Count > 0)
            {
                this.lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                this.grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                this.ShowMessage("No Record Found !");
                this.grdData.DataSource = null;
                this.grdData.DataBind();
            }

            obj = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Choosing the mother radio reloads the APPNOTINSTALL list with Mob "Mother".
    /// </summary>
    protected void rbmother_CheckedChanged(object sender, EventArgs e)
    {
        this.AppNotInstallStudent();
    }

    /// <summary>
    /// Choosing the father radio reloads the APPNOTINSTALL list with Mob "Father".
    /// </summary>
    protected void rbfather_CheckedChanged(object sender, EventArgs e)
    {
        this.AppNotInstallStudent();
    }

    /// <summary>
    /// Same reload sequence as chkChild_CheckedChanged, run when the class parent checkbox changes.
    /// </summary>
    protected void chkParent_CheckedChanged(object sender, EventArgs e)
    {
        this.grdData.DataSource = null;
        grdData.Visible = false;
        grdDataDefaulter.Visible = true;

        DataBindAll();
        grdData.DataBind();
    }

    /// <summary>
    /// Same reload sequence as chkSectionChild_CheckedChanged, run when the section parent checkbox
    /// changes.
    /// </summary>
    protected void chkSectionParent_CheckedChanged(object sender, EventArgs e)
    {
        this.grdData.DataSource = null;
        grdData.Visible = false;
        grdDataDefaulter.Visible = true;

        DataBindAll();
        grdData.DataBind();
    }
}
