/*
 * Runs the student registration page: it admits only signed-in users, works out what each user may
 * do, fills the form's drop-down lists and a paged list of registrations, and saves, updates or
 * deletes one registration at a time. Every data call goes through WebService.SmsServicesClient
 * with a Hashtable of parameters, and an "Identity" entry picks the operation inside the named
 * procedure. Permission flags, the current page, the record count, the registration number and
 * MacAddress live in ViewState as strings, while FY, UserID, UserType and the login details come
 * from Session. btnSave.Text acts as the form's mode ("Save" or "Update"), and HiddenID holds the
 * record being edited. The branch list must be bound before the class list and the grid, because
 * both read the branch list's selected value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Net;
using System.IO;
using System.Collections;
using System.Text;

public partial class Student_StudentReg : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request of a signed-in user. Postbacks keep the ViewState flags
    /// and bound lists from that first load, so event handlers depend on them without binding
    /// again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // With no UserID in Session the page sends the user to the login page. The true argument
        // ends the response, so no code after the redirect runs.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Starts paging at page 1. BindGrdStudentReg falls back to this value whenever the
                // page-number box is empty or "0".
                this.ViewState["PageNumber"] = 1;
                // The user type is compared in upper case, so "Admin" and "admin" both match. A
                // type that is neither ADMIN nor USER sets no flags and binds nothing, and on
                // later postbacks any handler that reads a flag would then fail on a null
                // ViewState entry.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    // Admins get every flag set to "True" without asking the service. The light
                    // and light1 popup panels start hidden until Add New or an Edit command opens
                    // them.
                    AllContent.Visible = true;
                    light.Style.Add("display", "none");
                    light1.Style.Add("display", "none");
                    // BindBranch has to run first: BindClass reads ddlBranchID.SelectedValue and
                    // BindGrdStudentReg reads ddlSerachBranch.SelectedValue, and both lists get
                    // their first branch as the default only once BindBranch has filled them.
                    BindBranch();
                    BindBloodGroup();
                    BindAdmissionCategory();
                    BindClass();
                    BindGrdStudentReg();
                    BindCategory();
                    BindReligion();
                    BindCity();
                    BindSalute();
                    BindState();

                    // FindByText returns null when the Salute table has no item with exactly this
                    // text, and setting Selected on that null throws outside any try block. The
                    // Salute list must therefore contain "Mr." and "Mrs.", and BindSalute must run
                    // before these lines.
                    ddlFather.Items.FindByText("Mr.").Selected = true;
                    ddlMother.Items.FindByText("Mrs.").Selected = true;

                }

                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For ordinary users the five flags come from the service. If the lookup fails
                    // or returns no row, all five are "False" and the branch below shows the
                    // denial message.
                    CheckPermission();
                    // UVIEW decides whether the form and grid are shown at all. The order of the
                    // Bind calls still keeps BindBranch ahead of BindGrdStudentReg and BindClass.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {

                        AllContent.Visible = true;
                        light.Style.Add("display", "none");
                        light1.Style.Add("Display", "none");
                        BindBranch();
                        BindGrdStudentReg();
                        BindClass();
                        BindCategory();
                        BindAdmissionCategory();
                        BindReligion();
                        BindBloodGroup();
                        BindCity();
                        BindState();
                        BindSalute();
                        ddlFather.Items.FindByText("Mr.").Selected = true;
                        ddlMother.Items.FindByText("Mrs.").Selected = true;

                    }
                    else
                    {
                        // Without view rights no list is bound and AllContent keeps the visibility
                        // set in the markup. Only this popup markup is written into the label.
                        lblContentMessage.Text = @"<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }


                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }




    }
    #region "All function"
    /// <summary>
    /// Loads the five permission flags for this page from the login procedure, using the user name
    /// and password held in Session and the menu name written exactly as in the literal. Each flag
    /// is stored as the string the service returns, and callers compare it with "True" exactly.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htPermission = new Hashtable();
            DataTable dtPermission = new DataTable();
            htPermission.Add("Identity", "CheckPermission");
            htPermission.Add("UserName", Session["UserName"]);
            htPermission.Add("Password", Session["Password"]);
            htPermission.Add("MenuName", "Registration  ");
            dtPermission = ws.GetTable("USP_login", htPermission);
            // Only the first returned row is read. With zero rows every flag becomes "False", so a
            // user with no entry for this menu can neither view nor change anything.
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
            ws = null;
            htPermission = null;
            dtPermission = null;
        }
        catch (Exception ex)
        {
            // If the service call throws, every right is denied as in the empty case, and the
            // exception text is shown in lblShowMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Fills the State list from the master-data procedure, selecting the "State" table. A "Select"
    /// row with ID "0" is put at the top, so an untouched list posts "0".
    /// </summary>
    private void BindState()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindDD");
            htparms.Add("TableName", "State");
            dt = ws.GetTable("Usp_MasterBindData", htparms);
            // The placeholder row is built from the returned table's own schema, so the procedure
            // must return columns named FullName and ID. Assigning the string "0" to ID is
            // converted to that column's type by the DataTable.
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // InsertAt with index 0 puts the placeholder ahead of the service rows, so it is the
            // default selection after DataBind.
            dt.Rows.InsertAt(dr, 0);
            ddlState.DataSource = dt;
            ddlState.DataTextField = "FullName";
            ddlState.DataValueField = "ID";
            ddlState.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }


    }
    /// <summary>
    /// Same pattern as BindState for the City table: a "Select"/"0" row goes on top, so saving with
    /// no city chosen sends CityID 0.
    /// </summary>
    private void BindCity()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindDD");
            htparms.Add("TableName", "City");
            dt = ws.GetTable("Usp_MasterBindData", htparms);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }


    }
    /// <summary>
    /// Binds one branch table to both the form's branch list and the grid's search branch list. No
    /// placeholder row is added, so each list starts on the first returned branch, and that value
    /// drives the first BindClass and grid load.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "BindBranch");
            dt = ws.GetTable("USP_tblRegistrationOnline", htparms);
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataTextField = "FullName";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataBind();
            // Both lists share the same DataTable instance. Each DataBind copies the rows into
            // list items, so later changes to one list's selection do not affect the other.
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataTextField = "FullName";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of registrations for the session's FY, the chosen search branch and the
    /// search text, and records the total number of matches for the paging handlers.
    /// </summary>
    private void BindGrdStudentReg()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htGrdStudent = new Hashtable();
            DataTable dt = new DataTable();
            htGrdStudent.Add("FY", Session["FY"]);
            htGrdStudent.Add("BranchID", ddlSerachBranch.SelectedValue);
            htGrdStudent.Add("Identity", "GridBind");
            // A non-empty page box other than "0" wins over the stored page number. For example
            // "3" requests page 3, while "" or "0" falls back to ViewState["PageNumber"].
            // Non-numeric text makes Convert.ToInt32 throw, and the catch shows the message.
            if (!string.IsNullOrEmpty(txtPageNo.Text) && txtPageNo.Text != "0")
            {

                htGrdStudent.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htGrdStudent.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            htGrdStudent.Add("search", txtSearch.Text.Trim());
            dt = ws.GetTable("USP_tblRegistrationOnline", htGrdStudent);
            if (dt.Rows.Count > 0)
            {
                grdStudentReg.DataSource = dt;
                grdStudentReg.DataBind();
                // The total count is read from the first row's "count" column, so each returned
                // row is expected to carry the overall match count rather than a per-page count.
                // btnGo_Click and imgNext_Click read this value back from
                // ViewState["CountRecord"].
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so the grid clears its old rows, and the count is
                // reset to 0 so the paging handlers see no pages.
                grdStudentReg.DataSource = dt;
                grdStudentReg.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;

            }

            ws = null;
            htGrdStudent = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;

        }
    }
    /// <summary>
    /// Fills the class list for the branch currently selected in ddlBranchID, with a "Select"/"0"
    /// placeholder on top. Any code that changes ddlBranchID must call this again to keep the
    /// classes matching, as the branch change handler, the edit command and GetData do.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindClassReg");
            htparms.Add("BranchID", ddlBranchID.SelectedValue);
            dt = ws.GetTable("USP_tblRegistrationOnline", htparms);
            DataRow dr;
            dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Stores the FY value of the first row of the first returned table in Session. When there are
    /// no rows Session["FY"] keeps its old value. There is no try block, so service errors reach
    /// the caller.
    /// </summary>
    public void getfy()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htparms = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        htparms.Add("Identity", "GetFY");
        ds = ws.GetDataset("USP_tblRegistrationOnline", htparms);
        if (ds.Tables[0].Rows.Count > 0)
        {
            Session["FY"] = ds.Tables[0].Rows[0]["FY"].ToString();
        }
        ws = null;
        htparms = null;
    }
    /// <summary>
    /// Same placeholder-and-bind pattern for blood groups, except the placeholder ID is the integer
    /// 0 rather than the string "0"; both reach the list as value "0".
    /// </summary>
    private void BindBloodGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindDD");
            htparms.Add("TableName", "BloodGroup");
            dt = ws.GetTable("Usp_MasterBindData", htparms);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlBloodGroupID.DataSource = dt;
            int count = dt.Rows.Count;
            ddlBloodGroupID.DataTextField = "FullName";
            ddlBloodGroupID.DataValueField = "ID";
            ddlBloodGroupID.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the Category list with a "Select"/"0" row on top. Errors here go to lblShowMsg rather
    /// than lblMessage. GetData calls this again before selecting the stored category.
    /// </summary>
    private void BindCategory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparams = new Hashtable();
            DataTable dt = new DataTable();
            htparams.Add("Identity", "mstBindDD");
            htparams.Add("TableName", "Category");
            dt = ws.GetTable("Usp_MasterBindData", htparams);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataSource = dt;
            ddlCategory.DataTextField = "FullName";
            ddlCategory.DataValueField = "ID";
            ddlCategory.DataBind();
            ws = null;
            htparams = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Fills the Religion list with a "Select"/0 placeholder first, so an unchosen religion saves
    /// as ReligionID 0.
    /// </summary>
    private void BindReligion()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindDD");
            htparms.Add("TableName", "Religion");
            dt = ws.GetTable("Usp_MasterBindData", htparms);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlReligionID.DataSource = dt;
            int count = dt.Rows.Count;
            ddlReligionID.DataTextField = "FullName";
            ddlReligionID.DataValueField = "ID";
            ddlReligionID.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Uses the "mstBindDDGeneral" identity instead of "mstBindDD" for the admission category
    /// table. It still expects FullName and ID columns for the placeholder row and the bindings.
    /// </summary>
    private void BindAdmissionCategory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindDDGeneral");
            htparms.Add("TableName", "AdmissionCategory");
            dt = ws.GetTable("Usp_MasterBindData", htparms);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlAdmissionCategory.DataSource = dt;
            int count = dt.Rows.Count;
            ddlAdmissionCategory.DataTextField = "FullName";
            ddlAdmissionCategory.DataValueField = "ID";
            ddlAdmissionCategory.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds one Salute table to both the father and mother salutation lists. Page_Load and Clear
    /// later pick "Mr." and "Mrs." in them by text, so those labels must be in this table.
    /// </summary>
    private void BindSalute()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            DataTable dt = new DataTable();
            htparms.Add("Identity", "mstBindDD");
            htparms.Add("TableName", "Salute");
            dt = ws.GetTable("Usp_MasterBindData", htparms);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlFather.DataSource = dt;
            ddlFather.DataTextField = "FullName";
            ddlFather.DataValueField = "ID";
            ddlFather.DataBind();


            ddlMother.DataSource = dt;
            ddlMother.DataTextField = "FullName";
            ddlMother.DataValueField = "ID";
            ddlMother.DataBind();
            ws = null;
            htparms = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion
    /// <summary>
    /// A new search always starts on page 1. The page box is emptied so BindGrdStudentReg uses the
    /// ViewState page instead of a leftover typed value.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdStudentReg();
    }

    /// <summary>
    /// Saves the form as a new registration or as an update to the record in HiddenID, choosing by
    /// the button's current text. Each branch also needs the matching ViewState right, so a mode
    /// without its right does nothing and shows no message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        lblMessage.Style.Add("display", "block");
        try
        {
            // The text is "Save" after Add New or Reset and "Update" after GetData has loaded a
            // record. A different text, or a missing right, skips both branches.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {

                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable htRegister = new Hashtable();
                htRegister.Add("Identity", "Insert");
                htRegister.Add("FY", Session["FY"]);
                htRegister.Add("BranchID", ddlBranchID.SelectedValue);
                htRegister.Add("SFirstName", txtFirstName.Text.Trim());
                htRegister.Add("SLastName", txtLastName.Text.Trim());
                htRegister.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
                // Gender is added only when one of the two radio buttons is checked. If neither is
                // checked the key is absent and the procedure gets no Gender parameter.
                if (rbMale.Checked)
                {
                    htRegister.Add("Gender", "Male");
                }
                else if (rbFemale.Checked)
                {
                    htRegister.Add("Gender", "Female");
                }
                htRegister.Add("DOB", txtDateOfBirth.Text.Trim());
                // Each list posts the ID of its item, and the "Select" placeholder posts "0", so
                // unchosen fields reach the procedure as 0. A non-numeric value would throw and
                // end up in lblMessage.
                htRegister.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));
                htRegister.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue));
                htRegister.Add("ClassID", Convert.ToInt32(ddlClass.SelectedValue));
                htRegister.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
                htRegister.Add("BloodGroupID", Convert.ToInt32(ddlBloodGroupID.SelectedValue));
                // SingleParent is sent as the visible text of the selected item, while GetData
                // restores it by value, so the two must be the same in the markup for a round trip
                // to work.
                htRegister.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
                htRegister.Add("ContactNo", txtContactNo.Text.Trim());
                htRegister.Add("SEmailAddreses", txtEmail.Text.Trim());
                htRegister.Add("Address", txtPresentaddress.Text.Trim());
                htRegister.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
                htRegister.Add("StateID", Convert.ToInt32(ddlState.SelectedValue));
                htRegister.Add("PinCode", txtPincode.Text.Trim());
                htRegister.Add("SAadharNo", txtAdhaStNo.Text.Trim());
                htRegister.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
                htRegister.Add("FatherName", txtFatherName.Text.Trim());
                htRegister.Add("FMobileNo", txtFatherMobNo.Text.Trim());
                htRegister.Add("FEmailAddress", txtFEmail.Text.Trim());
                htRegister.Add("FAadharNo", txtAdharFathNo.Text.Trim());
                htRegister.Add("RegnCharge", txtRegCharge.Text.Trim());
                if (chkIsFSE.Checked)
                {
                    htRegister.Add("FatherEmp", "True");
                }
                else
                {
                    htRegister.Add("FatherEmp", "False");
                }
                htRegister.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
                htRegister.Add("MotherName", txtMotherName.Text.Trim());
                htRegister.Add("MMobileNo", txtMobileNo.Text.Trim());
                htRegister.Add("MEmailAddress", txtMEmail.Text.Trim());
                htRegister.Add("MAadharNo", txtAdharMothNo.Text.Trim());
                if (chkIsMSE.Checked)
                {
                    htRegister.Add("MotherEmp", "True");
                }
                else
                {
                    htRegister.Add("MotherEmp", "False");
                }
                // The insert returns the new record ID. Any value above zero counts as success,
                // and zero or less is reported as a failed registration.
                int ID = ws.GetExecuteQueryWithReturnID("USP_tblRegistrationOnline", htRegister);
                if (ID > 0)
                {
                    // The new ID is kept as RegnNo for btnPrintInfo_Click. Hiding Save prevents
                    // the same form from being inserted twice; Reset brings Save back with a
                    // cleared form.
                    ViewState["RegnNo"] = ID;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Registration  Successful  Registration NO is= " + ID + "');", true);
                    btnSave.Visible = false;
                    btnReset.Visible = true;
                    btnPrintInfo.Visible = true;
                    BindGrdStudentReg();
                }
                else
                {

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Registration not Successful');", true);
                }
                ws = null;
                htRegister = null;

            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {

                // The update reuses every insert field and adds the record ID from HiddenID, which
                // only GetData sets. Success means the procedure reports more than zero affected
                // rows.
                lblMessage.Style.Add("display", "block");
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable htRegisterUpdate = new Hashtable();
                htRegisterUpdate.Add("Identity", "Update");
                htRegisterUpdate.Add("FY", Session["FY"]);
                htRegisterUpdate.Add("BranchID", ddlBranchID.SelectedValue);
                htRegisterUpdate.Add("ID", HiddenID.Value);
                htRegisterUpdate.Add("SFirstName", txtFirstName.Text.Trim());
                htRegisterUpdate.Add("SLastName", txtLastName.Text.Trim());
                htRegisterUpdate.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
                if (rbMale.Checked)
                {
                    htRegisterUpdate.Add("Gender", "Male");
                }
                else if (rbFemale.Checked)
                {
                    htRegisterUpdate.Add("Gender", "Female");
                }
                htRegisterUpdate.Add("DOB", txtDateOfBirth.Text.Trim());
                htRegisterUpdate.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));
                htRegisterUpdate.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue));
                htRegisterUpdate.Add("ClassID", Convert.ToInt32(ddlClass.SelectedValue));
                htRegisterUpdate.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
                htRegisterUpdate.Add("BloodGroupID", Convert.ToInt32(ddlBloodGroupID.SelectedValue));
                htRegisterUpdate.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
                htRegisterUpdate.Add("ContactNo", txtContactNo.Text.Trim());
                htRegisterUpdate.Add("SEmailAddreses", txtEmail.Text.Trim());
                htRegisterUpdate.Add("Address", txtPresentaddress.Text.Trim());
                htRegisterUpdate.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
                htRegisterUpdate.Add("StateID", Convert.ToInt32(ddlState.SelectedValue));
                htRegisterUpdate.Add("PinCode", txtPincode.Text.Trim());
                htRegisterUpdate.Add("SAadharNo", txtAdhaStNo.Text.Trim());
                htRegisterUpdate.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
                htRegisterUpdate.Add("FatherName", txtFatherName.Text.Trim());
                htRegisterUpdate.Add("FMobileNo", txtFatherMobNo.Text.Trim());
                htRegisterUpdate.Add("FEmailAddress", txtFEmail.Text.Trim());
                htRegisterUpdate.Add("FAadharNo", txtAdharFathNo.Text.Trim());
                htRegisterUpdate.Add("RegnCharge", txtRegCharge.Text.Trim());
                if (chkIsFSE.Checked)
                {
                    htRegisterUpdate.Add("FatherEmp", "True");
                }
                else
                {
                    htRegisterUpdate.Add("FatherEmp", "False");
                }
                htRegisterUpdate.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
                htRegisterUpdate.Add("MotherName", txtMotherName.Text.Trim());
                htRegisterUpdate.Add("MMobileNo", txtMobileNo.Text.Trim());
                htRegisterUpdate.Add("MEmailAddress", txtMEmail.Text.Trim());
                htRegisterUpdate.Add("MAadharNo", txtAdharMothNo.Text.Trim());
                if (chkIsMSE.Checked)
                {
                    htRegisterUpdate.Add("MotherEmp", "True");
                }
                else
                {
                    htRegisterUpdate.Add("MotherEmp", "False");
                }
                int count = ws.GetExecuteQuery("USP_tblRegistrationOnline", htRegisterUpdate);
                if (count > 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('updated  Successful ');", true);
                    BindGrdStudentReg();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Not updated  Successful');", true);
                }

            }

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }



    }
    /// <summary>
    /// Looks up the "RegSms" template for this registration and, when the first table's
    /// RegistrationSMS column is "Yes", fills in the message and sends it with an HTTP GET to the
    /// stored URL, then logs it. Exceptions are not caught here.
    /// </summary>
    private void SendSMS(int RegID, string StuName, string MobileNo)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htparms = new Hashtable();
        DataSet ds = new DataSet();
        htparms.Add("Identity", "GetDataForMessageSending");
        htparms.Add("ShortCode", "RegSms");
        htparms.Add("RegID", RegID);
        htparms.Add("FY", Session["FY"]);
        htparms.Add("BranchID", ddlBranchID.SelectedValue);
        ds = ws.GetDataset("USP_mstMessageTemplate", htparms);
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["RegistrationSMS"].ToString() == "Yes")
            {
                string UrL = ds.Tables[0].Rows[0]["URL"].ToString();
                string MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                // Registration number and class come from the second result table, so that table
                // must have at least one row whenever the template is enabled.
                string RegnNo = ds.Tables[1].Rows[0]["RegnNo"].ToString();
                string Class = ds.Tables[1].Rows[0]["Class"].ToString();
                // Placeholders are replaced by plain string replacement: [CLASS], [SNAME] and
                // [REGNO] in the message, then [mob] and [msg] in the URL, so the finished message
                // is dropped into the URL as it is.
                MessageMatter = MessageMatter.Replace("[CLASS]", Class);
                MessageMatter = MessageMatter.Replace("[SNAME]", StuName);
                MessageMatter = MessageMatter.Replace("[REGNO]", RegnNo);
                UrL = UrL.Replace("[mob]", MobileNo);
                UrL = UrL.Replace("[msg]", MessageMatter);
                StringBuilder Stbr = new StringBuilder();
                // AppendFormat treats the URL as a format string, so any brace in the stored URL
                // or the message text makes it throw FormatException. With no braces it appends
                // the text unchanged.
                Stbr.AppendFormat(UrL);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Stbr.ToString());

                // Only the fact that a response came back is used; its body is never read, and
                // Close releases the connection. Error status codes make GetResponse throw, so
                // SaveAllSMS is then skipped.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                response.Close();
                // Logging runs only after the request has returned, and it needs
                // ViewState["MacAddress"], which only GetMacAddress sets.
                SaveAllSMS(System.Convert.ToString(RegID), MessageMatter, MobileNo);


            }
        }
        ws = null;
        htparms = null;
        ds = null;

    }
    /// <summary>
    /// Asks the service for the age of the entered birth date in the session's FY and puts the
    /// first row's "age" value into hfDOBInWords. An empty box skips the call and leaves the hidden
    /// field as it was.
    /// </summary>
    protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable htparms = new Hashtable();
                DataTable dt = new DataTable();
                htparms.Add("FY", Session["FY"]);
                htparms.Add("DBODate", txtDateOfBirth.Text.Trim());
                dt = ws.GetTable("USP_DOB_InWords", htparms);
                if (dt.Rows.Count > 0)
                {
                    hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                }
                ws = null;
                htparms = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the popup form for a new registration only when UADD is "True". Otherwise a denial
    /// popup is written into lblShowMsg and the form stays closed.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            // light, light1 and fade are shown by setting display to Block; imgClose_Click hides
            // the same three elements.
            light.Style.Add("display", "Block");
            light1.Style.Add("Display", "Block");
            fade.Style.Add("Display", "Block");
            // Clear empties the posted inputs first, and then the button is put back in Save mode,
            // so a form last used to edit a record no longer carries that record's values into an
            // insert.
            Clear();
            btnSave.Text = "Save";
            btnSave.Visible = true;
            btnReset.Visible = true;
            // The registration charge box is emptied again here after Clear.
            txtRegCharge.Text = "";
        }
        else
        {
            lblShowMsg.Text = @"<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Returns the form to Save mode with cleared fields and hides the print button, so a
    /// registration just saved can't be printed from a blank form. The class list is then rebound
    /// for whatever branch ddlBranchID now holds.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        btnSave.Visible = true;
        btnPrintInfo.Visible = false;
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Text = string.Empty;
        BindClass();
    }
    /// <summary>
    /// Handles grid row buttons. CommandArgument carries the record ID, and "Edites" and "Deletes"
    /// are the command names expected from the grid markup.
    /// </summary>
    protected void grdStudentReg_RowCommand(object sender, GridViewCommandEventArgs e)

    {
        try
        {
            // Editing opens the popup without checking UEDIT. The edit right is checked only when
            // the update is saved in btnSave_Click.
            if (e.CommandName == "Edites")
            {

                lblMessage.Style.Add("display", "none");
                string StrID = e.CommandArgument.ToString();
                light.Style.Add("display", "Block");
                light1.Style.Add("Display", "Block");
                fade.Style.Add("Display", "block");
                // Copies the search branch into the form branch so the first BindClass loads that
                // branch's classes. GetData then sets the record's own branch and binds the
                // classes again.
                ddlBranchID.SelectedValue = ddlSerachBranch.SelectedValue;
                BindClass();
                GetData(Convert.ToInt32(StrID));
                btnSave.Visible = true;
                btnReset.Visible = true;
                btnPrintInfo.Visible = true;
            }
            // Deleting needs UDELETE to be "True". A non-numeric CommandArgument makes
            // Convert.ToInt32 throw, and the catch shows it in lblShowMsg.
            if (e.CommandName == "Deletes")
            {
                if (ViewState["UDELETE"].ToString() == "True")
                {
                    string StrID = e.CommandArgument.ToString();
                    Delete(Convert.ToInt32(StrID));
                }
                else
                {
                    lblShowMsg.Text = @"<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                       "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {

            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one registration by ID for the session's FY and copies every field into the form, then
    /// puts the button in Update mode. Nothing changes when no row comes back.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htUpdate = new Hashtable();
            DataSet ds = new DataSet();
            htUpdate.Add("FY", Session["FY"]);
            htUpdate.Add("ID", ID);
            htUpdate.Add("Identity", "GetData");
            ds = ws.GetDataset("USP_tblRegistrationOnline", htUpdate);
            // Only the first row of the first table is used. Setting SelectedValue to a value
            // missing from a list throws ArgumentOutOfRangeException; the catch then leaves the
            // remaining fields unfilled and the button not switched to Update.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The branch is set before BindClass below, so the class list holds the record's
                // branch classes when the stored AdmitClassID is selected.
                ddlBranchID.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();
                txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                // A stored gender other than "Male" or "Female" leaves both radio buttons as they
                // were.
                if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Male")
                {
                    rbMale.Checked = true;
                    rbFemale.Checked = false;
                }
                else if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Female")
                {
                    rbFemale.Checked = true;
                    rbMale.Checked = false;
                }
                HiddenID.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                // Category is bound again before its value is set, so the stored CategoryID is
                // found among the current list items.
                BindCategory();
                ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["CategoryID"].ToString();
                ddlReligionID.SelectedValue = ds.Tables[0].Rows[0]["ReligionID"].ToString();
                BindClass();
                ddlClass.SelectedValue = ds.Tables[0].Rows[0]["AdmitClassID"].ToString();
                ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0]["AdmissionCategoryID"].ToString();
                ddlBloodGroupID.SelectedValue = ds.Tables[0].Rows[0]["BloodGroupID"].ToString();
                ddlSingleParent.SelectedValue = ds.Tables[0].Rows[0]["SingleParent"].ToString();
                txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                txtEmail.Text = ds.Tables[0].Rows[0]["SEmailAddreses"].ToString();
                txtPresentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                ddlCity.SelectedValue = ds.Tables[0].Rows[0]["CityID"].ToString();
                ddlState.SelectedValue = ds.Tables[0].Rows[0]["StateID"].ToString();
                txtPincode.Text = ds.Tables[0].Rows[0]["PinCode"].ToString();
                txtAdhaStNo.Text = ds.Tables[0].Rows[0]["SAadharNo"].ToString();
                ddlFather.SelectedValue = ds.Tables[0].Rows[0]["Fsalute"].ToString();
                txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();
                txtFEmail.Text = ds.Tables[0].Rows[0]["FEmailAddress"].ToString();
                txtAdharFathNo.Text = ds.Tables[0].Rows[0]["FAadharNo"].ToString();
                txtRegCharge.Text = ds.Tables[0].Rows[0]["RegnCharge"].ToString();
                // RegnNo is saved for the print button, which opens the report for this record
                // after an edit as well as after an insert.
                ViewState["RegnNo"] = ds.Tables[0].Rows[0]["RegnNo"].ToString();
                ddlMother.SelectedValue = ds.Tables[0].Rows[0]["Msalute"].ToString();
                txtMotherName.Text = ds.Tables[0].Rows[0]["MotherName"].ToString();
                txtMobileNo.Text = ds.Tables[0].Rows[0]["MMobileNo"].ToString();
                txtMEmail.Text = ds.Tables[0].Rows[0]["MEmailAddress"].ToString();
                txtAdharMothNo.Text = ds.Tables[0].Rows[0]["MAadharNo"].ToString();
                // The flags are compared with the string "True", which is how a boolean column
                // value turns into text; anything else, including DBNull, unchecks the box.
                string IsFatherEmp = ds.Tables[0].Rows[0]["ISFatherEmployee"].ToString();
                if (IsFatherEmp == "True")
                {
                    chkIsFSE.Checked = true;
                }
                else
                {
                    chkIsFSE.Checked = false;
                }
                string IsMotherEmp = ds.Tables[0].Rows[0]["ISMotherEmployee"].ToString();
                if (IsMotherEmp == "True")
                {
                    chkIsMSE.Checked = true;
                }
                else
                {
                    chkIsMSE.Checked = false;
                }
                // Switching the text is what makes the next Save click run the update branch with
                // HiddenID.
                btnSave.Text = "Update";
            }
            ws = null;
            htUpdate = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;

        }

    }
    /// <summary>
    /// Deletes a registration by ID alone, without FY or branch. More than zero affected rows shows
    /// a success popup and reloads the current grid page; otherwise a failure popup is shown.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htDelete = new Hashtable();
            htDelete.Add("ID", ID);
            htDelete.Add("Identity", "Delete");
            int count = ws.GetExecuteQuery("USP_tblRegistrationOnline", htDelete);
            if (count > 0)
            {
                lblShowMsg.Text = @"<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record deleted successfully.</h4>" +
                            "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdStudentReg();
            }
            else
            {

                lblShowMsg.Text = @"<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record not deleted.</h4>" +
                           "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            ws = null;
            htDelete = null;
        }
        catch (Exception ex)
        {
            // Service errors go to lblMessage in red, not to lblShowMsg where the success and
            // failure popups appear.
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = ex.Message;

        }
    }
    protected void grdCriteria_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo when it is within the number of pages. Pages hold 10
    /// records here: a CountRecord of 35 gives 3.5, rounded up to 4 pages.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            // Blank or "0" input gets an error popup. Text that is not a number throws in
            // Convert.ToInt32 below, and the catch shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {

                double count = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double TotalPageCount = Math.Ceiling(count);
                // A page beyond the last one is ignored with no message. With 4 pages, typing 5
                // leaves the grid unchanged, while typing 4 stores 4 and loads it.
                if (TotalPageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblShowMsg.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdStudentReg();
                }


            }
            else
            {
                lblShowMsg.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" +
                           "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets the form by walking the posted form keys and clearing every TextBox and DropDownList
    /// that Page.FindControl resolves from a key. The checkboxes are cleared first, then the
    /// salutations and gender get their defaults.
    /// </summary>
    private void Clear()
    {
        chkIsFSE.Checked = false;
        chkIsMSE.Checked = false;
        // Only controls that took part in the posted form are visited, and only those
        // Page.FindControl can resolve from their key name. Any other control keeps its value,
        // which is why the checkboxes and radio buttons are set by hand.
        foreach (string ctrl in Request.Form.AllKeys)
        {
            Control c = Page.FindControl(ctrl);
            if (c is TextBox)
            {
                TextBox Tb = (TextBox)c;
                Tb.Text = string.Empty;
            }
            else if (c is DropDownList)
            {
                DropDownList ddl = (DropDownList)c;
                // SelectedIndex -1 clears the list's selection. The lines below then pick "Mr."
                // and "Mrs." again and need those texts in the Salute list, just as Page_Load
                // does.
                ddl.SelectedIndex = -1;
            }
        }
        ddlFather.Items.FindByText("Mr.").Selected = true;
        ddlMother.Items.FindByText("Mrs.").Selected = true;
        rbMale.Checked = true;
        rbFemale.Checked = false;
    }
    /// <summary>
    /// Opens the report page on the same host over http with RegnNo and FY in the query string.
    /// ViewState["RegnNo"] must already be set by a successful insert or by GetData. The false
    /// argument lets the rest of the page run after the redirect is set.
    /// </summary>
    protected void btnPrintInfo_Click(object sender, EventArgs e)
    {
        string url = HttpContext.Current.Request.Url.Authority;
        Response.Redirect("http://" + url + "/elsaTec/ReportViewer.aspx?value=Reginfo&RegnNo=" + ViewState["RegnNo"].ToString() + "&FY=" + Session["FY"].ToString(), false);
    }
    /// <summary>
    /// Changing the search branch starts again from page 1 and clears the page box so the new
    /// branch's first page loads.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdStudentReg();
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Steps back one page only while the stored page is above 1, so the page number never drops
    /// below 1. The page box is emptied first so BindGrdStudentReg uses the stored page.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGrdStudentReg();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Steps forward one page, reading the record count saved by the last grid load.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // The test divides CountRecord by the current page number and rounds up, and it
            // advances only while that result is above 10. For example 35 records on page 1 gives
            // 35, so it moves to page 2; on page 4 it gives 8.75, rounded to 9, so it stays.
            double count = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double TotalPageCount = Math.Ceiling(count);
            if (TotalPageCount > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGrdStudentReg();
            }


        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Shows msg in a browser alert after the page loads. JavaScriptStringEncode escapes quotes and
    /// control characters so the text stays inside the alert's string literal. Every call uses the
    /// same "Confirmation" key, and ScriptManager keeps one script per key and type in a response.
    /// </summary>
    public void ShowMessage(string msg)
    {
        string sc = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sc, true);

    }
    /// <summary>
    /// Writes a sent message to the message log with the registration ID, the current user, the
    /// stored MAC address, the text, the "REGSMS" type and the mobile number. Failures are shown
    /// with ShowMessage instead of being thrown.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htparms = new Hashtable();
            htparms.Add("identity", "Insert");
            htparms.Add("AdmissionNo", AdmnNo.ToString());
            htparms.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            // ViewState["MacAddress"] must have been set by GetMacAddress earlier; otherwise
            // ToString on the null entry throws, and the catch reports it.
            htparms.Add("Macaddress", ViewState["MacAddress"].ToString());
            htparms.Add("Message", Desc.ToString());
            htparms.Add("Type", "REGSMS");
            htparms.Add("Mobileno", MobileNo.ToString());
            ws.GetExecuteQuery("USP_TblMessageLog", htparms);
            ws = null;
            htparms = null;
        }
        catch (Exception ex)
        {

            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Returns the physical address of the first network interface that is up on the machine
    /// running this code, and stores it in ViewState for SaveAllSMS. It returns an empty string
    /// when no interface is up.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        // Interfaces are visited in the order GetAllNetworkInterfaces returns them. The break
        // after the first match means only one address is ever added, despite the +=.
        foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                break;
            }
        }
        this.ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }


    /// <summary>
    /// Closes the popup form by hiding the same three elements that btnAddNew_Click and the edit
    /// command show. The form's values are left as they are.
    /// </summary>
    protected void imgClose_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "none");
        light1.Style.Add("Display", "none");
        fade.Style.Add("Display", "none");
    }
    /// <summary>
    /// Does the same reset as ddlSerachBranch_SelectedIndexChanged, except that it leaves
    /// lblMessage's display style as it was.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged1(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdStudentReg();
    }
    /// <summary>
    /// Rebinds the class list whenever the form's branch changes, so only that branch's classes can
    /// be chosen. The class selection falls back to the "Select" placeholder.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
    }
}
