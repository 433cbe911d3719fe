/*
 * Runs a Web Forms page that sends text messages to a branch's students or staff and records them.
 * On first load it reads the user's rights and fills the lists through SmsServicesClient; each
 * call names a stored procedure and passes a Hashtable of parameters. Go loads recipients into one
 * of three grids by the chosen mode. Send puts escaped numbers and text into the branch's gateway
 * URL at [mob] and [msg], issues HTTP GETs and logs the messages. Rights, gateway URL, batch size,
 * active flag and MAC address live in ViewState and must be set on an earlier request before Send
 * reads them.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Text;
using System.IO;
using System.Net;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.Expressions;
using System.Drawing;

public partial class Communication_test_sms : System.Web.UI.Page
{
    /// <summary>
    /// Comma-joined class IDs from the checked rows of grdClass, built by SelectedClasses and sent
    /// as ClassID by every recipient loader. A page instance serves one request, so it starts empty
    /// on each postback.
    /// </summary>
    string CheckedClasses = string.Empty;
    /// <summary>
    /// Comma-joined section IDs from the checked rows of grdSection, built by SelectedSection and
    /// sent as SectionID beside CheckedClasses.
    /// </summary>
    string CheckedSection = string.Empty;
    string CheckedStudent = string.Empty;
    /// <summary>
    /// Gateway URL for the request being built. Each send first resets it from ViewState["API"],
    /// because Replace consumes the [mob] and [msg] placeholders and a used URL could not be filled
    /// again.
    /// </summary>
    string api;
    /// <summary>
    /// Message text for the row or batch being sent. The same text goes to the gateway and to
    /// SaveAllSMS, so the log holds what was sent, placeholders filled.
    /// </summary>
    string MessageMatter = "";
    /// <summary>
    /// Result of the last homework insert made by SaveHomework; a value above zero is reported as
    /// success, anything else as a duplicate.
    /// </summary>
    int IResult;

    /// <summary>
    /// Setup runs only on the first GET. Admins get every right; users get what CheckPermission
    /// returns. Without a UserID in session the page redirects to login, and the second argument
    /// true ends the response, so the rest of this method does not run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Only the user types ADMIN and USER, compared without regard to case, get any
                // setup. Any other type binds no lists and sets no message.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    // The staff dropdown stays off until the staff radio button is chosen;
                    // rbStaff_CheckedChanged turns it on and rbStudent_CheckedChanged turns it off
                    // again.
                    AllContent.Visible = true;
                    ddlStaff.Enabled = false;
                    // BindBranch must run first. BindClass and GetAPI read
                    // ddlBranch.SelectedValue, and after DataBind a list with no explicit
                    // selection reports its first item, so both use the first branch's ID.
                    this.BindBranch();
                    this.BindTemplate();
                    this.BindClass();
                    this.BindSection();
                    this.BindAdmissionCategory();
                    // BindRoute picks its table from ddlSelect's current text, so on first load it
                    // uses whatever choice the markup selects by default.
                    this.BindRoute();
                    // Loads the first branch's gateway settings, so Send works without the user
                    // touching the branch list.
                    GetAPI();
                    // The date is kept as dd/MM/yyyy text and sent unparsed to BindEmp, the
                    // date-based loaders, SaveAbsentSMS and SaveHomework.
                    txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    // GetMacAddress must run before any send, because SaveAllSMS reads
                    // ViewState["MacAddress"] for every log row.
                    GetMacAddress();
                    GetIPAddress();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills all five right flags; the check below and btnSend_Click compare them
                    // with the exact text "True".
                    this.CheckPermission();
                    // CheckPermission sets UVIEW on every path, to "False" when the lookup fails.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlStaff.Enabled = false;
                        // Same binding order as the admin branch, for the same reason: the branch
                        // list must exist before the class grid and gateway settings read it.
                        this.BindBranch();
                        this.BindTemplate();
                        this.BindClass();
                        this.BindSection();
                        this.BindAdmissionCategory();
                        this.BindRoute();
                        GetAPI();
                        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        GetMacAddress();
                        GetIPAddress();
                    }
                    else
                    {
                        // With no view right no lists are bound and no gateway settings are
                        // loaded, so Send stays blocked by the Active check in btnSend_Click.
                        lblContentMessage.ForeColor = Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }

        // Runs on every request, postbacks included, and before control events. An event later in
        // the same request, such as rbStudent_CheckedChanged, can still enable the list for that
        // response.
        if (ddlSelect.SelectedValue == "0")
        {
            ddlSelect.Enabled=false;
        }
    }

    /// <summary>
    /// Asks USP_login for the user's rights on the "Send SMS" menu, passing the session's user name
    /// and password. The first returned row's five flags are copied into ViewState as text.
    /// </summary>
    void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();

            obj.Add("Identity", "CheckPermission");
            obj.Add("UserName", Session["UserName"]);
            obj.Add("Password", Session["Password"]);
            obj.Add("MenuName", "Send SMS");
            _dt = proxy.GetTable("USP_login", obj);
            // No row means no rights: every flag becomes "False", which hides the page content and
            // makes btnSend_Click refuse to send.
            if (_dt.Rows.Count > 0)
            {
                // The flags keep the column's text. A boolean column gives "True" or "False"
                // through ToString, which matches the exact comparisons made elsewhere.
                ViewState["UADD"] = _dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = _dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = _dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = _dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = _dt.Rows[0]["UVIEW"].ToString();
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
            obj = null;
            _dt = null;

        }
        catch (Exception ex)
        {
            // A service failure also denies every right, so the page shows the denial message
            // rather than the content when the lookup cannot complete.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlBranch with short codes as text and branch IDs as values. No placeholder row is
    /// added, so once rows exist a real branch is always the selected value.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "BindBranch");
            _dt = proxy.GetTable("Usp_MasterBindData", obj);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = _dt;
            ddlBranch.DataBind();

            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            // On failure the list stays empty and the error shows as an alert. SelectedValue then
            // returns an empty string, which BindClass and GetAPI pass on as the branch ID.
            ShowMessage(ex.Message);
        }
    }

    private void BindTemplate()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "GetDataForBindingOnSMS");
            // Lists the templates offered on this page; the chosen item's value is the short code
            // that ddlTemplate_SelectedIndexChanged looks up.
            _dt = proxy.GetTable("USP_mstMessageTemplate", obj);
            // A placeholder row at index 0 carries the value "Null", so SelectedIndex 0 means no
            // template. SaveAllSMS relies on this and logs a template name only when the index is
            // above 0.
            DataRow dr = _dt.NewRow();
            dr["MessageName"] = "Select";
            dr["ShortCode"] = "Null";
            _dt.Rows.InsertAt(dr, 0);
            ddlTemplate.DataSource = _dt;
            ddlTemplate.DataTextField = "MessageName";
            ddlTemplate.DataValueField = "ShortCode";
            ddlTemplate.DataBind();

            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void BindClass()
    {
        try {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "mstBindClass");
            // Classes are per branch, which is why ddlBranch_SelectedIndexChanged calls this again
            // when the branch changes in student mode.
            obj.Add("BranchID", ddlBranch.SelectedValue);
            _dt = proxy.GetTable("USP_masterBindData", obj);
            // Each row's first data key is the class ID that SelectedClasses and SaveHomework read
            // from the checked rows.
            grdClass.DataSource = _dt;
            grdClass.DataBind();
            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void BindSection()
    {
        try {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            // Sections are loaded without a branch filter and only on first load; a branch change
            // leaves this grid and its checks as they are.
            obj.Add("Identity", "mstBindDD");
            obj.Add("TableName", "Section");
            _dt = proxy.GetTable("Usp_MasterBindData", obj);
            grdSection.DataSource = _dt;
            grdSection.DataBind();
            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void BindEmp()
    {
        try {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            // The branch value is converted to int here, unlike the other lookups, so an empty or
            // non-numeric value throws and ends in the catch with an alert.
            obj.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            obj.Add("Identity", "GetEmpSms");
            // The staff group goes by its display text, not its value, so the list's text must
            // match what the procedure expects.
            obj.Add("Tablename", ddlStaff.SelectedItem.Text);
            obj.Add("EnterDate", txtFromDate.Text);
            _dt = proxy.GetTable("USP_masterBindData", obj);
            // An empty result binds null so no rows from an earlier group or branch stay visible,
            // and the count shows 0.
            if (_dt.Rows.Count > 0)
            {
                grdEmployee.DataSource = _dt;
                grdEmployee.DataBind();
                lblRecordCount.Text = _dt.Rows.Count.ToString();
            }
            else
            {
                grdEmployee.DataSource = null;
                grdEmployee.DataBind();
                lblRecordCount.Text = "0";
            }
            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlRoute with areas for Area mode, using the AreaName column and the same "Select"/"0"
    /// placeholder at index 0 as BindRoute. GetArea sends the chosen ID as RouteID. Failures here
    /// are not caught in this method and reach the caller.
    /// </summary>
    private void BindArea()
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable obj = new Hashtable();
        DataTable _dt = new DataTable();
        obj.Add("Identity", "mstbindarea");
        _dt = proxy.GetTable("Usp_MasterBindData", obj);
        DataRow dr = _dt.NewRow();
        dr["AreaName"] = "Select";
        dr["ID"] = "0";
        _dt.Rows.InsertAt(dr, 0);
        ddlRoute.DataSource = _dt;
        ddlRoute.DataTextField = "AreaName";
        ddlRoute.DataValueField = "ID";
        ddlRoute.DataBind();

        proxy = null;
        obj = null;
        _dt = null;
    }

    private void BindAdmissionCategory()
    {
        try {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "mstBindDD");
            obj.Add("TableName", "AdmissionCategory");
            _dt = proxy.GetTable("Usp_MasterBindData", obj);
            // The placeholder at index 0 lets GetAdmissionCategory treat SelectedIndex 0 as no
            // category filter and leave the parameter out.
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            ddlAdmissionCategory.DataSource = _dt;
            ddlAdmissionCategory.DataTextField = "FullName";
            ddlAdmissionCategory.DataValueField = "ID";
            ddlAdmissionCategory.DataBind();

            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void BindRoute()
    {
        try {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "mstBindDD");
            // ddlRoute is shared by several modes. Club and House load their own tables; every
            // other mode, Transport Students included, loads routes.
            if (ddlSelect.SelectedItem.Text == "Club")
            {
                obj.Add("TableName", "Club");
            }
            else if (ddlSelect.SelectedItem.Text == "House")
            {
                obj.Add("TableName", "House");
            }
            else 
            {
                obj.Add("TableName", "Route");           
            }
            _dt = proxy.GetTable("Usp_MasterBindData", obj);
            // The "Select" row with value "0" at index 0 marks no choice. GetTransportStudents
            // sends RouteID only when SelectedIndex is above 0, while GetClub and GetHouse send
            // the value even when it is "0".
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = _dt;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();

            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void SelectedClasses()
    {
        // Collects the first data key of each checked row followed by a comma, then cuts from the
        // last comma. Example: rows keyed 3 and 7 checked give "3,7," and then "3,7"; no checked
        // row leaves the empty string, which is sent as is.
        foreach (GridViewRow grdRow in grdClass.Rows)
        {
            CheckBox chkClass = (CheckBox)grdRow.FindControl("chkChild");
            if (chkClass.Checked)
            {
                CheckedClasses += grdClass.DataKeys[grdRow.RowIndex].Values[0].ToString() + ',';
            }
        }
        // The check is needed because LastIndexOf returns -1 on an empty string, and Remove with
        // -1 throws.
        if (CheckedClasses != "")
        {
            CheckedClasses = CheckedClasses.Remove(CheckedClasses.LastIndexOf(','));
        }
    }

    private void SelectedSection()
    {
        // Same as SelectedClasses over grdSection, reading each row's chkSectionChild box.
        // Example: sections keyed 1 and 2 checked give "1,2".
        foreach (GridViewRow grdRow in grdSection.Rows)
        {
            CheckBox chkClass = (CheckBox)grdRow.FindControl("chkSectionChild");
            if (chkClass.Checked)
            {
                CheckedSection += grdSection.DataKeys[grdRow.RowIndex].Values[0].ToString() + ',';
            }
        }
        if (CheckedSection != "")
        {
            CheckedSection = CheckedSection.Remove(CheckedSection.LastIndexOf(','));
        }
    }
    private void SelectedStudent()
    {
        foreach (GridViewRow grdRow in grdData.Rows)
        {
            CheckBox chkClass = (CheckBox)grdRow.FindControl("chkGrdDataChild");
            if (chkClass.Checked)
            {
                CheckedStudent += grdData.DataKeys[grdRow.RowIndex].Values[0].ToString() + ',';
            }
        }
        if (chkMTM.Checked)
        {
            foreach (GridViewRow grdRow in grdData.Rows)
            {
                CheckBox chkClass = (CheckBox)grdRow.FindControl("chkGrdDataChild");
                if (chkClass.Checked)
                {
                    CheckedStudent += grdData.DataKeys[grdRow.RowIndex].Values[1].ToString() + ',';
                }
            }
        }
        CheckedStudent += txtMobile.Text + ',';
        if (CheckedStudent != "")
        {
            CheckedStudent = CheckedStudent.Remove(CheckedStudent.LastIndexOf(','));
            CheckedStudent = CheckedStudent.Replace(",,", ",");
        }
    }
    /// <summary>
    /// A branch change reloads the branch's gateway settings. In staff mode it then reloads
    /// employees and keeps the student controls off; in student mode it reloads the class grid.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // GetAPI runs first so the Active flag, URL and batch size match the new branch even when
        // the reload below fails.
        GetAPI();
        if (rbStaff.Checked)
        {
            this.BindEmp();
            grdEmployee.Visible = true;
            grdData.Visible = false;
            ddlSelect.Enabled = false;
            btnGo.Enabled = false;
            btnGo.Enabled = false;
        }
        else
        {
            // In student mode only the class grid is reloaded; the recipient grid keeps its rows
            // until Go is pressed again.
            this.BindClass();

        }
    }

    protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
    {
        try {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "GetTemplate");
            // Looks the template up by short code. With the placeholder chosen the code is the
            // text "Null"; if no row comes back, the body is left as it was.
            obj.Add("ShortCode", ddlTemplate.SelectedValue);
            _dt = proxy.GetTable("USP_mstMessageTemplate", obj);
            if (_dt.Rows.Count > 0)
            {
                // Replaces whatever was typed. Placeholders in the template text, such as [SNAME],
                // stay in the body for SendMessageStudent to fill per row.
                txtMessageBody.Text = _dt.Rows[0]["MessageMatter"].ToString();
            }

            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    void GetAPI()
    {
        try {
            // Active is reset to "NO" before the lookup, so a branch without settings, or a failed
            // call, blocks btnSend_Click.
            ViewState["Active"] = "NO";
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataTable _dt = new DataTable();
            obj.Add("Identity", "GetAPI");
            obj.Add("Branchid", ddlBranch.SelectedValue);
            _dt = proxy.GetTable("USP_mstMessageTemplate", obj);
            // Active can become "YES" only from a row, which sets API and MobCount too, so the
            // send methods can read both once btnSend_Click's Active check passes. With no row,
            // API and MobCount keep the previous branch's values while Active stays "NO".
            if (_dt.Rows.Count > 0)
            {
                ViewState["API"] = _dt.Rows[0]["URL"].ToString();
                ViewState["MobCount"] = _dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = _dt.Rows[0]["Active"].ToString();
            }

            proxy = null;
            obj = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads every student of the checked classes and sections for the session's FY and the chosen
    /// branch into grdData. btnGo_Click uses it for the no-filter choice and for the Homework, PTM
    /// and Holiday modes.
    /// </summary>
    void GetALL()
    {
        try
        {
            // These two calls must come first; they fill the ID lists sent as ClassID and
            // SectionID below.
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();

            obj.Add("Identity", "GetDataForSMS");
            // "All" is the flag; loaders of the other modes send the same parameters with their
            // own flag, and some with one extra filter.
            obj.Add("Flag", "All");
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            // Only a missing table counts as no record. A table with zero rows still binds, shows
            // an empty grid and sets the count to 0 without the alert.
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                // Binding a DataSet with no member name shows its first table, the same table
                // counted above.
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetAbsentStudent()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Absent Student");
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            // The date text limits the lookup to that day. In this mode the personalized send path
            // also calls SaveAbsentSMS, which records each sent notice.
            obj.Add("EnterDate", txtFromDate.Text);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetLateStudent()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            // Same request as GetAbsentStudent with the "Late Student" flag and the date text.
            obj.Add("Flag", "Late Student");
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            obj.Add("EnterDate", txtFromDate.Text);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetPresentStudent()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            // Same request as GetAbsentStudent with the "Present Student" flag and the date text.
            obj.Add("Flag", "Present Student");
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            obj.Add("EnterDate", txtFromDate.Text);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetTransportStudents()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Transport Students");
            // RouteID is added only in Transport Students mode with a real route chosen; otherwise
            // the key is left out, not sent as "0". ddlRoute_SelectedIndexChanged also calls this
            // method.
            if (ddlSelect.SelectedItem.Text == "Transport Students" && ddlRoute.SelectedIndex > 0)
            {
                obj.Add("RouteID", ddlRoute.SelectedValue);
            }
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetAdmissionCategory()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Admission Category");
            // The category ID is added only in Admission Category mode with a real category
            // chosen. ddlAdmissionCategory_SelectedIndexChanged calls this in any mode, and
            // outside that mode the ID is left out.
            if (ddlSelect.SelectedItem.Text == "Admission Category" && ddlAdmissionCategory.SelectedIndex > 0)
            {
                obj.Add("AdmissionCategoryID", ddlAdmissionCategory.SelectedValue);
            }
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            
            ShowMessage(ex.Message);
        }
    }

    void GetBirthday()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Birthday");
            obj.Add("FY", Session["FY"]);
            // The date text goes with the request; btnGo_Click calls this method only when the
            // date box is not empty.
            obj.Add("EnterDate", txtFromDate.Text);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetDefaulter() 
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Defaulter");
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            // Results go to grdDataDefaulter, whose rows carry the extra data keys 7 and 8 that
            // SendMessageStudent uses for [TFEE] and [FMONTH].
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdDataDefaulter.DataSource = dsdata.Tables[0];
                grdDataDefaulter.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }    
    }

    void GetClub() 
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Club");
            // RouteID is sent whenever the mode is Club, including the placeholder value "0";
            // ddlRoute holds club IDs from BindRoute in this mode.
            if (ddlSelect.SelectedItem.Text == "Club")
            {
                obj.Add("RouteID", ddlRoute.SelectedValue);
            }
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                // Binding Tables[0] directly shows the same rows as binding the DataSet would.
                grdData.DataSource = dsdata.Tables[0];
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetHouse()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "House");
            // RouteID is sent whenever the mode is House, placeholder included; ddlRoute holds
            // house IDs from BindRoute in this mode.
            if (ddlSelect.SelectedItem.Text == "House")
            {
                obj.Add("RouteID", ddlRoute.SelectedValue);
            }
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetArea()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            // The flag is "AREA", and RouteID carries the area ID that BindArea put in ddlRoute.
            obj.Add("Flag", "AREA");
            if (ddlSelect.SelectedItem.Text == "Area")
            {
                obj.Add("RouteID", ddlRoute.SelectedValue);
            }
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    void GetHomeWork()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Home Work");
            if (ddlSelect.SelectedItem.Text == "Home Work")
            {
                obj.Add("RouteID", ddlRoute.SelectedValue);
            }
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                grdData.DataSource = dsdata;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    void GetTransportDefaulter() 
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            DataSet dsdata = new DataSet();
            obj.Add("Identity", "GetDataForSMS");
            obj.Add("Flag", "Defaulter");
            obj.Add("FY", Session["FY"]);
            obj.Add("BranchID", ddlBranch.SelectedValue);
            obj.Add("ClassID", CheckedClasses);
            obj.Add("SectionID", CheckedSection);
            dsdata = proxy.GetDataset("USP_masterBindData", obj);
            if (dsdata.Tables.Count > 0)
            {
                lblRecordCount.Text = dsdata.Tables[0].Rows.Count.ToString();
                // Results go to grdDataDefaulter, so the send path reads the defaulter data keys,
                // including 7 and 8, for these rows.
                grdDataDefaulter.DataSource = dsdata.Tables[0];
                grdDataDefaulter.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
            }
            proxy = null;
            obj = null;
            dsdata = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        } 
    }
    protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Modes that use ddlRoute rebind it with their own table and clear the student grid, so
        // rows loaded under the old mode cannot be sent under the new one.
        if (ddlSelect.SelectedItem.Text == "Route" || ddlSelect.SelectedItem.Text == "Club" || ddlSelect.SelectedItem.Text == "House" || ddlSelect.SelectedItem.Text == "Transport Students")
        {
            ddlRoute.Enabled = true;
            this.BindRoute();
            grdData.DataSource = null;
            grdData.DataBind();
        }
        else if (ddlSelect.SelectedItem.Text == "Area")
        {
            ddlRoute.Enabled = true;
            // Area mode fills ddlRoute from BindArea instead of BindRoute.
            BindArea();
            grdData.DataSource = null;
            grdData.DataBind();
        }
        else
        {
            // SelectedIndex -1 clears the route choice before the list is disabled, and both
            // recipient grids are emptied.
            ddlRoute.SelectedIndex = -1;
            ddlRoute.Enabled = false;
            grdDataDefaulter.DataSource = null;
            grdDataDefaulter.DataBind();
            grdData.DataSource = null;
            grdData.DataBind();
        }
    }
    protected void rbStudent_CheckedChanged(object sender, EventArgs e)
    {
        // Switching to students hides the staff grid and clears the staff group choice. grdData is
        // not made visible here; btnGo_Click does that for the chosen mode.
        this.grdEmployee.Visible = false;
        this.ddlSelect.Enabled = true;
        this.btnGo.Enabled = true;
        this.btnGo.Enabled = true;
        this.ddlStaff.Enabled = false;
        ddlStaff.SelectedIndex = -1;
        this.chkMTM.Enabled = true;
    }

    protected void rbStaff_CheckedChanged(object sender, EventArgs e)
    {
        // Employees load at once for the current branch and group. chkMTM is cleared and disabled
        // because SendMessageEmployee never reads it.
        BindEmp();
        this.grdEmployee.Visible = true;
        this.grdData.Visible = false;
        this.ddlSelect.Enabled = false;
        this.btnGo.Enabled = false;
        this.btnGo.Enabled = false;
        this.ddlStaff.Enabled = true;
        this.chkMTM.Enabled = false;
        this.chkMTM.Checked = false;
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            // Each check below stands alone rather than as an else-if, so every mode text runs
            // only its own block and value "0" loads every student.
            if (ddlSelect.SelectedValue == "0")
            {
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GetALL();
            }
            // Homework, PTM and Holiday load all students like the "0" choice. Their mode text is
            // what SaveHomework checks before posting to the app.
            if (ddlSelect.SelectedItem.Text == "Homework")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetALL();
            }
            if (ddlSelect.SelectedItem.Text == "PTM")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetALL();
            }
            if (ddlSelect.SelectedItem.Text == "Holiday")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetALL();
            }
            // Date-based modes read the date text inside their loaders; only Birthday checks it
            // for emptiness here.
            if (ddlSelect.SelectedItem.Text == "Absent Student")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetAbsentStudent();
            }
            if (ddlSelect.SelectedItem.Text == "Late Student")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetLateStudent();
            }

            if (ddlSelect.SelectedItem.Text == "Present Student")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetPresentStudent();
            }

            if (ddlSelect.SelectedItem.Text == "Admission Category")
            {
                // Admission Category is the only mode that enables ddlAdmissionCategory; its
                // loader sends the category only when one is chosen.
                ddlAdmissionCategory.Enabled = true;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetAdmissionCategory();
            }

            if (ddlSelect.SelectedItem.Text == "Birthday")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                // Birthday needs a date because its lookup sends the date text; without one only
                // an alert is shown.
                if (txtFromDate.Text != null && txtFromDate.Text != "")
                {
                    this.GetBirthday();
                }
                else
                {
                    this.ShowMessage("Select a date first.");
                }
            }

            // Defaulter modes show grdDataDefaulter and hide grdData. SendMessageStudent picks its
            // source grid by grdData.Visible, so this visibility decides which rows are sent.
            if (ddlSelect.SelectedItem.Text == "Defaulter")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = false;
                grdData.DataSource = null;
                grdData.DataBind();
                grdData.Visible = false;
                grdDataDefaulter.Visible = true;
                this.GetDefaulter();
            }

            if (ddlSelect.SelectedItem.Text == "Transport Students")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetTransportStudents();
            }
            // Club, House and Area keep ddlRoute on, because its value is sent as the RouteID
            // filter.
            if (ddlSelect.SelectedItem.Text == "Club")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetClub();
            }
            if (ddlSelect.SelectedItem.Text == "House")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetHouse();
            }
            if (ddlSelect.SelectedItem.Text == "Area")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                this.GetArea();
            }
            // Transport Defaulter also uses grdDataDefaulter, so its rows are sent through the
            // defaulter branches of SendMessageStudent.
            if (ddlSelect.SelectedItem.Text == "Transport Defaulter")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdData.Visible = false;
                grdDataDefaulter.Visible = true;
                this.GetTransportDefaulter();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void ddlRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only Transport Students reloads when the route changes; the other modes that use
        // ddlRoute wait for Go.
        if (ddlSelect.SelectedItem.Text == "Transport Students")
        {
            this.GetTransportStudents();
        }
    }

    protected void ddlAdmissionCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Reloads right away in any mode. The loader adds the category ID only in Admission
        // Category mode, so in other modes this shows the unfiltered list.
        this.GetAdmissionCategory();
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        // UADD is the right to send; Page_Load or CheckPermission set it on first load, and it
        // travels in ViewState.
        if (ViewState["UADD"].ToString() == "True")
        {
            // Sending needs the current branch's gateway to be active, as set by GetAPI; this
            // check also ensures API and MobCount exist.
            if (ViewState["Active"].ToString().ToUpper() == "YES")
            {
                // rbBoth and rbSms send text messages. With neither checked, only SaveHomework
                // runs, and it acts only when rbBoth or rbApp is on.
                if (this.rbBoth.Checked || this.rbSms.Checked)
                {
                    if (this.rbStaff.Checked)
                    {
                        this.SendMessageEmployee();
                    }
                    else if (rbStudent.Checked)
                    {
                        // The MAC address is stored again before a student send, so SaveAllSMS
                        // logs the value read on this request.
                        GetMacAddress();
                        GetIPAddress();
                        this.SendMessageStudent();
                    }
                }
                else
                {
                    this.SaveHomework();
                }
            }
            else
            {
                ShowMessage("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.");
            }
        }
        else
        {
            ShowMessage("Permission Denied...");
        }
    }
    /// <summary>
    /// Sends the body to the checked rows of whichever student grid is visible, then to any extra
    /// numbers in txtMobile. A body containing [SNAME] goes out as one request per row with
    /// placeholders filled. Any other body goes out unchanged, batched by MobCount numbers per
    /// request.
    /// </summary>
    private void SendMessageStudent()
    {
        int SendSMSFalg = 0;
        string SmsTobeSent = null;
        string IndiMob = null;
        int maxMobile = 0;
        HttpWebResponse ResponseHeader = null;
        txtResponse.Text = string.Empty;
        // An empty MobCount leaves maxMobile at 0. Since k >= 0 holds after every row, each row is
        // then sent on its own in batch mode.
        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            maxMobile = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string SNAME = txtMessageBody.Text;
        if (SNAME != null && SNAME != "")
        {
            // Per-row mode. Data keys by index: 0 main mobile, 1 second mobile, 2 name, 3
            // admission number, 5 class, 6 section; the defaulter grid adds 7 and 8.
            if (SNAME.Contains("[SNAME]"))
            {
                if (grdData.Visible)
                {
                    foreach (GridViewRow grdRow in grdData.Rows)
                    {
                        CheckBox chkclass = (CheckBox)grdRow.FindControl("chkGrdDataChild");
                        if (chkclass.Checked)
                        {
                            // The URL is reset from ViewState for every row, because the previous
                            // row's Replace calls used up its placeholders.
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            // Example: body "Dear [SNAME] of [CSEC]" with keys 2 = "A", 5 = "5"
                            // and 6 = "B" becomes "Dear A of 5-B". Placeholders are checked
                            // against the original body, SNAME, not the partly filled text.
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[grdRow.RowIndex].Values[2].ToString());
                            if (SNAME.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[grdRow.RowIndex].Values[5].ToString());
                            }
                            if (SNAME.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[grdRow.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[grdRow.RowIndex].Values[6].ToString());
                            }
                            if (SNAME.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[grdRow.RowIndex].Values[3].ToString());
                            }
                            if (chkMTM.Checked)
                            {
                                // With chkMTM both numbers go in one request as "m1,m2". Each
                                // number is escaped on its own, so the comma stays a list
                                // separator.
                                api = api.Replace("[mob]", EscapeMobileNumbers(grdData.DataKeys[grdRow.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[grdRow.RowIndex].Values[1].ToString()));
                            }
                            else
                            {
                                api = api.Replace("[mob]", EscapeMobileNumbers(grdData.DataKeys[grdRow.RowIndex].Values[0].ToString()));
                            }
                            // The message is percent-encoded, so spaces, & and = in it cannot
                            // break the gateway's query string.
                            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));

                            // AppendFormat reads the URL as a format string, so any literal brace
                            // in the gateway template has to be doubled; the escaped message and
                            // numbers contain none.
                            StringBuilder url = new StringBuilder();
                            url.AppendFormat(api);
                            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                            // GetResponse throws on a network failure or an HTTP error status.
                            // The catch shows the error; this row is not logged and the loop
                            // goes on with the next row.
                            if (ResponseHeader != null) ResponseHeader.Close();
                            try
                            {
                                // On success the row is recorded three ways: the message log, the
                                // absence record (Absent Student mode only) and the app posting
                                // (app choices with Homework, Holiday or PTM only).
                                ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                                SendSMSFalg = 1;
                                this.SaveAllSMS(grdData.DataKeys[grdRow.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[grdRow.RowIndex].Values[0].ToString());
                                this.SaveAbsentSMS(grdData.DataKeys[grdRow.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[grdRow.RowIndex].Values[0].ToString());
                                SaveHomework();
                            }
                            catch (WebException ex)
                            {
                                ResponseHeader = null;
                                ShowMessage(ex.Message);
                            }
                        }
                    }
                }
                else
                {
                    // Same per-row sending over grdDataDefaulter, used when the Defaulter or
                    // Transport Defaulter mode made grdData invisible.
                    foreach (GridViewRow grdRow in grdDataDefaulter.Rows)
                    {
                        CheckBox chkclass = (CheckBox)grdRow.FindControl("chkGrdDataDefaulterChild");
                        if (chkclass.Checked)
                        {
                            // Defaulter rows fill the same placeholders plus [TFEE] from key 7 and
                            // [FMONTH] from key 8.
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[2].ToString());
                            if (SNAME.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[5].ToString());
                            }
                            if (SNAME.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[6].ToString());
                            }
                            if (SNAME.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[3].ToString());
                            }
                            if (SNAME.Contains("[TFEE]"))
                            {
                                MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[7].ToString());
                            }
                            if (SNAME.Contains("[FMONTH]"))
                            {
                                MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[8].ToString());
                            }
                            if (chkMTM.Checked)
                            {
                                api = api.Replace("[mob]", EscapeMobileNumbers(grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[1].ToString()));
                            }
                            else
                            {
                                api = api.Replace("[mob]", EscapeMobileNumbers(grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[0].ToString()));
                            }
                            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                            // In this branch the log and app posting run before the request, so a
                            // row is recorded whether or not the gateway call then succeeds.
                            this.SaveAllSMS(grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[3].ToString(), MessageMatter, grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[0].ToString());
                            SaveHomework();
                            StringBuilder url = new StringBuilder();
                            url.AppendFormat(api);
                            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                            if (ResponseHeader != null) ResponseHeader.Close();
                            try
                            {
                                ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                                SendSMSFalg = 1;
                            }
                            catch (WebException ex)
                            {
                                ResponseHeader = null;
                                ShowMessage(ex.Message);
                            }
                        }
                    }
                }
                // Extra numbers get the body as typed, with no placeholder filling, all in one
                // request.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;
                    api = api.Replace("[mob]", EscapeMobileNumbers(txtMobile.Text));
                    api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                    StringBuilder url = new StringBuilder();
                    url.AppendFormat(api);
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                    if (ResponseHeader != null) ResponseHeader.Close();
                    try
                    {
                        ResponseHeader = (HttpWebResponse)webRequest.GetResponse();

                        // After success each number is logged with an empty admission number.
                        // RemoveEmptyEntries skips blanks, so "111,,222" logs two rows.
                        String[] Arr1 = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (String A in Arr1)
                        {
                            this.SaveAllSMS("", MessageMatter, A);
                        }

                        SendSMSFalg = 1;
                    }
                    catch (WebException ex)
                    {
                        ResponseHeader = null;
                        ShowMessage(ex.Message);
                    }
                }
            }
            else
            {
                // Batch mode. k counts rows in the open batch and s shows a batch is still open;
                // both reset after each send.
                int k = 0, s = 0;
                string TotalNoMobileNo = null, LastMobile = null;
                if (chkMTM.Checked)
                {
                    // A row may add two numbers under chkMTM, so the row limit is halved by
                    // integer division. Example: MobCount 100 gives 50 rows per request, and 120
                    // checked rows go out as 50, 50 and a final 20. MobCount 1 gives 0, so each
                    // row goes alone.
                    maxMobile = maxMobile / 2;
                }
                if (grdData.Visible)
                {
                    foreach (GridViewRow grdRow in grdData.Rows)
                    {
                        CheckBox chkclass = (CheckBox)grdRow.FindControl("chkGrdDataChild");
                        if (chkclass.Checked)
                        {
                            k = k + 1; s = s + 1;
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (chkMTM.Checked)
                            {
                                // The second number is added only when present, so a row without
                                // one adds only its main mobile.
                                if (grdData.DataKeys[grdRow.RowIndex].Values[1].ToString() != null && grdData.DataKeys[grdRow.RowIndex].Values[1].ToString() != "")
                                {
                                    IndiMob = grdData.DataKeys[grdRow.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[grdRow.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    IndiMob = grdData.DataKeys[grdRow.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                IndiMob = grdData.DataKeys[grdRow.RowIndex].Values[0].ToString();
                            }
                            // Each row is logged as it joins the batch, before the batch itself is
                            // sent.
                            this.SaveAllSMS(grdData.DataKeys[grdRow.RowIndex].Values[3].ToString(), MessageMatter, IndiMob);
                            // Numbers gather with a trailing comma each; TrimEnd drops the last
                            // one before sending. Example: rows 111 and 222 give "111,222,", then
                            // "111,222".
                            SmsTobeSent = SmsTobeSent + IndiMob + ",";

                            if (k >= maxMobile)
                            {
                                LastMobile = SmsTobeSent;
                                TotalNoMobileNo = LastMobile.TrimEnd(',');
                                api = api.Replace("[mob]", EscapeMobileNumbers(TotalNoMobileNo));
                                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                                StringBuilder url = new StringBuilder();
                                url.AppendFormat(api);
                                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                                if (ResponseHeader != null) ResponseHeader.Close();
                                try
                                {
                                    ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                                }
                                catch (WebException ex)
                                {
                                    ResponseHeader = null;
                                    ShowMessage(ex.Message);
                                }
                                // Resetting s to 0 keeps the flush below from sending again a
                                // batch that closed on the last checked row.
                                k = 0;
                                s = 0;
                                SmsTobeSent = null;
                                IndiMob = null;
                                TotalNoMobileNo = null;
                                SendSMSFalg = 1;
                                this.SaveHomework();
                            }
                        }
                    }
                    // Sends the last partial batch. api still holds the unfilled URL read at the
                    // last checked row, because no send filled it after that read.
                    if (s > 0)
                    {
                        LastMobile = SmsTobeSent;
                        TotalNoMobileNo = LastMobile.TrimEnd(',');
                        api = api.Replace("[mob]", EscapeMobileNumbers(TotalNoMobileNo));
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                        StringBuilder url = new StringBuilder();
                        url.AppendFormat(api);
                        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                        if (ResponseHeader != null) ResponseHeader.Close();
                        try
                        {
                            ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                        }
                        catch (WebException ex)
                        {
                            ResponseHeader = null;
                            ShowMessage(ex.Message);
                        }
                        this.SaveHomework();
                        k = 0;
                        s = 0;
                        SmsTobeSent = null;
                        IndiMob = null;
                        TotalNoMobileNo = null;
                        SendSMSFalg = 1;
                    }
                }
                else
                {
                    // Same batching as above over grdDataDefaulter, with the same row limit and
                    // flush.
                    foreach (GridViewRow grdRow in grdDataDefaulter.Rows)
                    {
                        CheckBox chkclass = (CheckBox)grdRow.FindControl("chkGrdDataDefaulterChild");
                        if (chkclass.Checked)
                        {
                            k = k + 1; s = s + 1;
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (chkMTM.Checked)
                            {
                                if (grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[1].ToString() != "")
                                {
                                    IndiMob = grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    IndiMob = grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                IndiMob = grdDataDefaulter.DataKeys[grdRow.RowIndex].Values[0].ToString();
                            }
                            SmsTobeSent = SmsTobeSent + IndiMob + ",";

                            if (k >= maxMobile)
                            {
                                LastMobile = SmsTobeSent;
                                TotalNoMobileNo = LastMobile.TrimEnd(',');
                                api = api.Replace("[mob]", EscapeMobileNumbers(TotalNoMobileNo));
                                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                                StringBuilder url = new StringBuilder();
                                url.AppendFormat(api);
                                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                                if (ResponseHeader != null) ResponseHeader.Close();
                                try
                                {
                                    ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                                }
                                catch (WebException ex)
                                {
                                    ResponseHeader = null;
                                    ShowMessage(ex.Message);
                                }
                                SaveHomework();
                                k = 0;
                                s = 0;
                                SmsTobeSent = null;
                                IndiMob = null;
                                TotalNoMobileNo = null;
                                SendSMSFalg = 1;
                            }
                        }
                    }
                    if (s > 0)
                    {
                        LastMobile = SmsTobeSent;
                        TotalNoMobileNo = LastMobile.TrimEnd(',');
                        api = api.Replace("[mob]", EscapeMobileNumbers(TotalNoMobileNo));
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                        StringBuilder url = new StringBuilder();
                        url.AppendFormat(api);
                        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                        if (ResponseHeader != null) ResponseHeader.Close();
                        try
                        {
                            ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                        }
                        catch (WebException ex)
                        {
                            ResponseHeader = null;
                            ShowMessage(ex.Message);
                        }
                        k = 0;
                        s = 0;
                        SmsTobeSent = null;
                        IndiMob = null;
                        TotalNoMobileNo = null;
                        SendSMSFalg = 1;
                        this.SaveHomework();
                    }
                }
                // Extra numbers are handled as in per-row mode, then SaveHomework runs for app
                // postings.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;
                    api = api.Replace("[mob]", EscapeMobileNumbers(txtMobile.Text));
                    api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                    StringBuilder url = new StringBuilder();
                    url.AppendFormat(api);
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                    if (ResponseHeader != null) ResponseHeader.Close();
                    try
                    {
                        ResponseHeader = (HttpWebResponse)webRequest.GetResponse();

                        String[] Arr1 = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (String A in Arr1)
                        {
                            this.SaveAllSMS("", MessageMatter, A);
                        }

                        SendSMSFalg = 1;
                    }
                    catch (WebException ex)
                    {
                        ResponseHeader = null;
                        ShowMessage(ex.Message);
                    }
                    SaveHomework();
                }
            }
            // Only the response kept from the last request is read and shown. The responses of
            // earlier requests are closed unread, and a failed last request leaves none.
            if (SendSMSFalg == 1 && ResponseHeader != null)
            {
                ResponseHeader.GetResponseHeader("Content-Length");
                StreamReader Reader = new StreamReader(ResponseHeader.GetResponseStream());
                txtResponse.Text = "Message sent to the server. Server Response : " + Reader.ReadToEnd();
                ResponseHeader.Close();
            }
            SendSMSFalg = 0;
        }
        else
        {
            this.ShowMessage("Please write a message to send OR Select a template");
        }
    }

    /// <summary>
    /// Sends the unchanged body to checked employees in batches of MobCount numbers, then to any
    /// extra numbers in txtMobile. Employee data key 0 is the ID logged as the admission number and
    /// key 2 the mobile. There is no placeholder filling and no app posting here.
    /// </summary>
    private void SendMessageEmployee()
    {
        int SendSMSFalg = 0;
        int k = 0;
        int s = 0;
        string SmsTobeSent = null;
        string IndiMob = null;
        int maxMobile = 0;
        HttpWebResponse ResponseHeader = null;
        txtResponse.Text = string.Empty;
        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            maxMobile = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }
        string SNAME = txtMessageBody.Text;
        if (SNAME != null && SNAME != "")
        {
            foreach (GridViewRow grdRow in grdEmployee.Rows)
            {
                CheckBox chkclass = (CheckBox)grdRow.FindControl("chkGrdEmpChild");
                if (chkclass.Checked)
                {
                   
                    k = k + 1; s = s + 1;
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;
                    // When a row's mobile is empty, IndiMob stays empty, so the previous row's
                    // number is not logged or sent again for this row.
                    IndiMob = string.Empty;
                    if (grdEmployee.DataKeys[grdRow.RowIndex].Values[2].ToString() != null && grdEmployee.DataKeys[grdRow.RowIndex].Values[2].ToString() != "")
                    {
                        IndiMob = grdEmployee.DataKeys[grdRow.RowIndex].Values[2].ToString();
                    }
                    this.SaveAllSMS(grdEmployee.DataKeys[grdRow.RowIndex].Values[0].ToString(), MessageMatter, IndiMob);
                    SmsTobeSent = SmsTobeSent + IndiMob + ",";

                    // Example: MobCount 3 with 7 checked rows sends requests of 3, 3 and 1
                    // numbers, the last one from the flush below.
                    if (k >= maxMobile)
                    {
                        string LastMobile = SmsTobeSent;

                        string TotalNoMobileNo = LastMobile.TrimEnd(',');
                        api = api.Replace("[mob]", EscapeMobileNumbers(TotalNoMobileNo));
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                        StringBuilder url = new StringBuilder();
                        url.AppendFormat(api);
                        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                        if (ResponseHeader != null) ResponseHeader.Close();
                        try
                        {
                            ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                        }
                        catch (WebException ex)
                        {
                            ResponseHeader = null;
                            ShowMessage(ex.Message);
                        }
                        k = 0;
                        s = 0;
                        SmsTobeSent = null;
                        IndiMob = null;
                        TotalNoMobileNo = null;
                        SendSMSFalg = 1;
                    }
                }
            }
            // Flushes the open partial batch. api was last read from ViewState at the final
            // checked row and is still unfilled.
            if (s > 0)
            {
                string LastMobile = SmsTobeSent;
                string TotalNoMobileNo = LastMobile.TrimEnd(',');
                api = api.Replace("[mob]", EscapeMobileNumbers(TotalNoMobileNo));
                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                StringBuilder url = new StringBuilder();
                url.AppendFormat(api);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                if (ResponseHeader != null) ResponseHeader.Close();
                try
                {
                    ResponseHeader = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException ex)
                {
                    ResponseHeader = null;
                    ShowMessage(ex.Message);
                }
                k = 0;
                s = 0;
                SmsTobeSent = null;
                IndiMob = null;
                TotalNoMobileNo = null;
                SendSMSFalg = 1;
            }
            // Extra numbers go in one request with the body as typed, and each is logged after
            // success with an empty ID.
            if (txtMobile.Text != null && txtMobile.Text != "")
            {
                api = this.ViewState["API"].ToString();
                MessageMatter = txtMessageBody.Text;
                api = api.Replace("[mob]", EscapeMobileNumbers(txtMobile.Text));
                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                StringBuilder url = new StringBuilder();
                url.AppendFormat(api);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
                if (ResponseHeader != null) ResponseHeader.Close();
                try
                {
                    ResponseHeader = (HttpWebResponse)webRequest.GetResponse();

                    String[] Arr1 = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (String A in Arr1)
                    {
                        this.SaveAllSMS("", MessageMatter, A);
                    }

                    SendSMSFalg = 1;
                }
                catch (WebException ex)
                {
                    ResponseHeader = null;
                    ShowMessage(ex.Message);
                }
            }
            if (SendSMSFalg == 1 && ResponseHeader != null)
            {
                ResponseHeader.GetResponseHeader("Content-Length");
                StreamReader Reader = new StreamReader(ResponseHeader.GetResponseStream());
                txtResponse.Text = "Message sent to the server. Server Response : " + Reader.ReadToEnd();
                ResponseHeader.Close();
            }
            SendSMSFalg = 0;
        }
        else
        {
            this.ShowMessage("Please write a message to send OR Select a template");
        }
    }

    /// <summary>
    /// Records a sent message in USP_tblStudentGatePass as an absence notice, only when the mode
    /// text is "Absent Student" in any case; in other modes it does nothing.
    /// </summary>
    private void SaveAbsentSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            if (this.ddlSelect.SelectedItem.Text.ToUpper() == "ABSENT STUDENT")
            {
                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                Hashtable obj = new Hashtable();
                obj.Add("Identity", "InsertAbsentSms");
                obj.Add("FY", Session["FY"].ToString());
                obj.Add("AdmissionNo", AdmnNo);
                // UserID is converted to int from the session, and the date is the trimmed date
                // text. A failure shows an alert instead of stopping the send loop.
                obj.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                obj.Add("Date", this.txtFromDate.Text.Trim());
                obj.Add("Description", Desc);
                obj.Add("GPRCANType", "AbsentSms");
                obj.Add("MobileNo", MobileNo);
                obj.Add("Subject", "Absent Sms");
                proxy.GetExecuteQuery("USP_tblStudentGatePass", obj);
                proxy = null;
                obj = null;
            }
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Posts the body to the app once for every pair of checked class and checked section, when an
    /// app choice is on and the mode is Homework, Holiday or PTM. Example: 2 classes and 3 sections
    /// checked give 6 inserts, each setting the result alert.
    /// </summary>
    public void SaveHomework()
    {
        if (this.rbBoth.Checked || this.rbApp.Checked)
        {
            if (ddlSelect.SelectedItem.Text == "Homework" || ddlSelect.SelectedItem.Text == "Holiday" || ddlSelect.SelectedItem.Text == "PTM")
            {
                foreach (GridViewRow grdRow in grdClass.Rows)
                {
                    CheckBox chkclass = (CheckBox)grdRow.FindControl("chkChild");
                    if (chkclass.Checked)
                    {
                        foreach (GridViewRow sectionRow in grdSection.Rows)
                        {
                            CheckBox chkSection = (CheckBox)sectionRow.FindControl("chkSectionChild");
                            if (chkSection.Checked)
                            {
                                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                                Hashtable obj = new Hashtable();
                                obj.Add("Identity", "InsertHomeWork");
                                obj.Add("FY", Session["FY"].ToString());
                                obj.Add("Classid", grdClass.DataKeys[grdRow.RowIndex].Values[0].ToString());
                                obj.Add("Sectionid", grdSection.DataKeys[sectionRow.RowIndex].Values[0].ToString());
                                obj.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                                obj.Add("Date", this.txtFromDate.Text.Trim());
                                obj.Add("HomeWork", this.txtMessageBody.Text);
                                // The mode text becomes the posting type, so it matches one of the
                                // three texts checked above.
                                obj.Add("Type", ddlSelect.SelectedItem.Text);
                                obj.Add("Subject", "All");
                                IResult = proxy.GetExecuteQuery("USP_tblStudentGatePass", obj); 
                                
                                // A result of zero or less is reported as a duplicate message.
                                if (IResult > 0)
                                {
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
    /// Logs one sent message to USP_TblMessageLog with the user, stored MAC address, text and
    /// mobile. ViewState["MacAddress"] must have been set by GetMacAddress on this or an earlier
    /// request.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable obj = new Hashtable();
            obj.Add("identity", "Insert");
            obj.Add("AdmissionNo", AdmnNo.ToString());
            obj.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            obj.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            obj.Add("Message", Desc.ToString());
            // The type is "E" for staff, the template name when a real template is chosen (index
            // above the placeholder), and "-" otherwise.
            if (rbStaff.Checked)
            {
                obj.Add("Type", "E");
            }
            else if (ddlTemplate.SelectedIndex > 0)
            {
                obj.Add("Type", ddlTemplate.SelectedItem.Text);
            }
            else
            {
                obj.Add("Type", "-");
            }
            obj.Add("Mobileno", MobileNo.ToString());
            proxy.GetExecuteQuery("USP_TblMessageLog", obj);
            proxy = null;
            obj = null;
        }
        catch (Exception ex)
        {
            // A logging failure shows an alert and lets the calling send loop continue.
            ShowMessage(ex.Message);
        }
    }
    private void SendSMS(string MobileNo)
    {
        try
        {
            
            api = this.ViewState["API"].ToString();
            MessageMatter = txtMessageBody.Text;
            api = api.Replace("[mob]", EscapeMobileNumbers(MobileNo));
            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
            StringBuilder url = new StringBuilder();
            url.AppendFormat(api);
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url.ToString());
            HttpWebResponse ResponseHeader = (HttpWebResponse)webRequest.GetResponse();

            ResponseHeader.GetResponseHeader("Content-Length");
            StreamReader Reader = new StreamReader(ResponseHeader.GetResponseStream());
            ShowMessage(Reader.ReadToEnd());
            ResponseHeader.Close();


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Percent-encodes each comma-separated number separately and joins them with plain commas, so
    /// the gateway still sees a list. Example: "98 1,+44" becomes "98%201,%2B44"; an empty input
    /// returns the empty string.
    /// </summary>
    private static string EscapeMobileNumbers(string mobiles)
    {
        string[] parts = mobiles.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = Uri.EscapeDataString(parts[i]);
        }
        return string.Join(",", parts);
    }

    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the text cannot end the alert
        // string early.
        string scriptString = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // The script key is fixed, and a startup script with the same type and key is registered
        // once per response, so only the first message of a request appears.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", scriptString, true);
    }
    #region DDL Dropdown
    protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the staff group reloads employees, because BindEmp passes the group's text as
        // the table name.
        this.BindEmp();
    }
    #endregion

    #region GET_IP_MAC Address
    //[Method of getting the MAC Address]
    private string GetMacAddress()
    {
        // Reads the first operational network interface of the machine running the page, not the
        // browser's. Its PhysicalAddress text is hex digits without separators; with no interface
        // up the result is empty.
        string MACAdd = string.Empty;
        foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {

                MACAdd += nic.GetPhysicalAddress();
                break;
            }
        }
        // Stored for SaveAllSMS, which reads it for every log row.
        this.ViewState["MacAddress"] = MACAdd;
        return MACAdd;
    }
    //[Method of Getting the IP Address]
    protected String GetIPAddress()
    {

        string ip = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (ip == null)
        {
            ip = Request.ServerVariables["REMOTE_ADDR"];
        }
        ip = ip.Split(new char[] { ',' })[0].Trim();

        HttpContext context = HttpContext.Current;
        string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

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
    #endregion
}
