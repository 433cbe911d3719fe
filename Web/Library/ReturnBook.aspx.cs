/*
 * Drives a library return-book page on which staff pick a student or employee book issue from a
 * paged grid, review the borrower and book in a popup, settle any student fine and submit the
 * return. Every data operation builds a Hashtable of named parameters, with an "Identity" entry
 * choosing the operation, and sends it to a stored procedure through SmsServicesClient. Shared
 * state sits in three places: the page number, record count, permission flags and employee issue
 * ID in ViewState; the student issue ID in Session["ID1"]; and the student/employee radio buttons,
 * which pick the grid and popup layout that each handler uses. A grid row command must run before
 * the fine handlers and the submit button, because it loads the popup fields and stores the issue
 * ID that they read.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;

public partial class Library_ReturnBook : System.Web.UI.Page
{
    /// <summary>
    /// Rows per page; only the employee grid binder sends this to the procedure.
    /// </summary>
    int pageSize = 10;
    /// <summary>
    /// On the first request, sets up paging, permissions and the grid and lists; any later request
    /// only refocuses the search box, since controls keep their state across postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Pages without a logged-in user ID in Session go to the login page.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1; the grid binders and Prev/Next handlers read and update
                // this ViewState value.
                this.ViewState["PageNumber"] = 1;

                // Admins get every permission flag as the string "True" without a database check;
                // other handlers compare these flags as text.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // BindBranch must run before BindClass, because BindClass reads the selected
                    // value of the branch list that BindBranch fills.
                    BindgrdBookIsssuedStudent();
                    BindBranch();
                    BindClass(Convert.ToInt32(ddlBranchId.SelectedValue));
                    BindClassSection();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Users get their flags from the database, and the page only loads when UVIEW
                    // is "True"; a UserType that is neither ADMIN nor USER gets no content and no
                    // message.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {

                        AllContent.Visible = true;

                        BindgrdBookIsssuedStudent();
                        BindBranch();
                        BindClass(Convert.ToInt32(ddlBranchId.SelectedValue));
                        BindClassSection();

                    }
                    else
                    {
                        // Shows a denial popup instead of the content; no grid or list is bound in
                        // this case.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            // Runs on every request, postbacks included, so the search box keeps focus after each
            // action.
            txtSearch.Focus();
        }
        else
        {
            // Passing true ends the response here, so no code after the redirect runs.
            Response.Redirect("~/Login.aspx", true);
        }

    }
    /// <summary>
    /// Loads the five permission flags for the "Return Book" menu by sending the session's user
    /// name and password to USP_login; the flags come from the first row as text.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Return Book");
            dt = ws.GetTable("USP_login", ht);
            // If no row comes back, every flag becomes "False", so the user can neither view the
            // page nor return books.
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
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure also denies every permission and shows the exception message in
            // lblShowMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the student grid for the selected class, section and session financial year, with an
    /// optional search term and a page number; failures only show their message in lblShowMsg.
    /// </summary>
    private void BindgrdBookIsssuedStudent()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            // The search term is sent only when the box has text, trimmed of spaces; with no
            // "search" key the procedure gets no filter.
            if ((txtSearch.Text != null) && (txtSearch.Text != string.Empty) && (txtSearch.Text != ""))
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            // A page number typed in the Go box overrides the stored page, becomes the new
            // ViewState page and the box is cleared, so the number is used only once; a blank box
            // or "0" falls back to the stored page, and non-numeric text throws and is caught
            // below.
            if ((txtPagenoGo.Text != null) && (txtPagenoGo.Text != string.Empty) && (txtPagenoGo.Text != "") && (txtPagenoGo.Text != "0"))
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPagenoGo.Text.Trim()));
                this.ViewState["PageNumber"] = Convert.ToInt32(txtPagenoGo.Text.Trim());
                txtPagenoGo.Text = string.Empty;
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            ht.Add("Identity", "GridBindStudReturn");
            ht.Add("ClassId", ddlClass.SelectedValue);
            ht.Add("SectionId", ddlSection.SelectedValue);
            ht.Add("FY", Session["FY"]);
            // ClassId and SectionId are sent as list values, so the "Select" placeholder sends
            // "0".
            dt = ws.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                grdRetrunBookStudent.DataSource = dt;
                grdRetrunBookStudent.DataBind();
                // The "count" column of the first row is shown as the record count and kept in
                // CountRecord, which btnNext_Click uses to decide whether to advance.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = (dt.Rows[0]["count"]);
            }
            else
            {
                // An empty result is still bound so the grid clears instead of showing the
                // previous page.
                grdRetrunBookStudent.DataSource = dt;
                grdRetrunBookStudent.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Employee version of the grid binder: it sends the search term, pageSize and only the
    /// ViewState page number, so the Go box is not read here, and it updates the same record count
    /// label and CountRecord.
    /// </summary>
    private void BindgrdBookIsssuedEmp()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            if ((txtSearch.Text != null) && (txtSearch.Text != string.Empty) && (txtSearch.Text != ""))
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            ht.Add("pageSize", pageSize);
            ht.Add("PageNumber", this.ViewState["PageNumber"]);
            ht.Add("Identity", "GridBindEmpReturn");
            dt = ws.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                grdReturnBookEmp.DataSource = dt;
                grdReturnBookEmp.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = (dt.Rows[0]["count"]);
            }
            else
            {
                grdReturnBookEmp.DataSource = dt;
                grdReturnBookEmp.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the "BookReturn" button in a grid row: if the user has UEDIT, it opens the popup
    /// (light and fade) and fills it for the borrower type picked by the radio buttons.
    /// </summary>
    protected void grdRetrunBookIsssued_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "BookReturn")
        {
            if (this.ViewState["UEDIT"].ToString() == "True")
            {
                // Student layout: shows the student detail labels and the fine, discount, paid,
                // due and advance fields.
                if (RbStudent.Checked)
                {
                    light.Style.Add("display", "block");
                    fade.Style.Add("display", "block");
                    ddlEmployee.Visible = false;
                    lblEmployeeName.Visible = false;
                    Label2.Style.Add("display", "block");
                    Label3.Style.Add("display", "block");
                    Label4.Style.Add("display", "block");
                    Label5.Style.Add("display", "block");
                    Label6.Style.Add("display", "block");
                    lblAdmissionid.Style.Add("display", "block");
                    lblStudentName.Style.Add("display", "block");
                    lblClass.Style.Add("display", "block");
                    lblSection.Style.Add("display", "block");
                    lblGender.Style.Add("display", "block");
                    lblAdmID.Style.Add("display", "block");
                    lblFine.Style.Add("display", "block");
                    txtFine.Style.Add("display", "block");
                    lblDiscount.Style.Add("display", "block");
                    txtDiscount.Style.Add("display", "block");
                    lblPaidFine.Style.Add("display", "block");
                    txtPaidFine.Style.Add("display", "block");
                    lblDueFine.Style.Add("display", "block");
                    txtDueFine.Style.Add("display", "block");
                    lblAdvanceFine.Style.Add("display", "block");
                    txtAdvanceFine.Style.Add("display", "block");
                    string id = e.CommandArgument.ToString();
                    // The row's issue ID is kept in Session["ID1"]; GetRowDetailsbyid,
                    // StudentFineCollect and btnSubmit_Click all read it from there.
                    Session["ID1"] = id;
                    GetRowDetailsbyid(Convert.ToInt32(id));
                }
                else if (RbEmployee.Checked)
                {
                    // Employee layout: hides the student labels and all fine fields and shows the
                    // employee drop-down instead, so no fine is handled for employees.
                    light.Style.Add("display", "block");
                    fade.Style.Add("display", "block");

                    Label2.Style.Add("display", "None");
                    Label3.Style.Add("display", "None");
                    Label4.Style.Add("display", "None");
                    Label5.Style.Add("display", "None");
                    Label6.Style.Add("display", "None");

                    //Emp Show Name

                    ddlEmployee.Visible = true;
                    lblEmployeeName.Visible = true;

                    lblAdmissionid.Style.Add("display", "None");
                    lblStudentName.Style.Add("display", "None");
                    lblClass.Style.Add("display", "None");
                    lblSection.Style.Add("display", "None");
                    lblGender.Style.Add("display", "None");
                    lblAdmID.Style.Add("display", "None");

                    //Fine Visiblity
                    lblFine.Style.Add("display", "None");
                    txtFine.Style.Add("display", "None");
                    lblDiscount.Style.Add("display", "None");
                    txtDiscount.Style.Add("display", "None");
                    lblPaidFine.Style.Add("display", "None");
                    txtPaidFine.Style.Add("display", "None");
                    lblDueFine.Style.Add("display", "None");
                    txtDueFine.Style.Add("display", "None");
                    lblAdvanceFine.Style.Add("display", "None");
                    txtAdvanceFine.Style.Add("display", "None");

                    // The employee list is bound before the details are loaded, so
                    // EmpReturnBookDetail can select the borrower's ID in it.
                    BindDDLEmployees();
                    string id = e.CommandArgument.ToString();
                    // Kept in ViewState["Eid"] for EmpReturnBookDetail and for the employee branch
                    // of btnSubmit_Click.
                    this.ViewState["Eid"] = (id);
                    EmpReturnBookDetail(Convert.ToInt32(id));
                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

    }
    /// <summary>
    /// Fills the employee drop-down from the issue procedure, with names as text and IDs as values.
    /// </summary>
    private void BindDDLEmployees()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindDDLEmployees");
            dt = ws.GetTable("USP_libTblBookIssue", ht);
            // A "Select" row with ID "0" is put first so the list starts on a placeholder; the
            // same pattern is used for the class and section lists.
            DataRow dr = dt.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlEmployee.DataSource = dt;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one employee issue into the popup: issue and return dates as dd/MM/yyyy, access
    /// number, barcode and book name, and selects the borrower in the employee list.
    /// </summary>
    private void EmpReturnBookDetail(int id)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "EmpBookreturnDetail");
            ht.Add("FY", Session["FY"]);
            // The issue is looked up by ViewState["Eid"], which the row command sets just before
            // this call.
            ht.Add("Id", this.ViewState["Eid"]);
            dt = ws.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                txtIssueDate.Text = Convert.ToDateTime(dt.Rows[0]["EnterDate"]).ToString("dd/MM/yyyy");
                txtReturnDate.Text = Convert.ToDateTime(dt.Rows[0]["ReturnDate"]).ToString("dd/MM/yyyy");
                txtAccesnNo.Text = dt.Rows[0]["AccessNo"].ToString();
                txtbarcode.Text = dt.Rows[0]["BarcodeNo"].ToString();
                lblBookName.Text = dt.Rows[0]["FullName"].ToString();
                // If no row comes back, the popup fields keep their earlier values.
                ddlEmployee.SelectedValue = dt.Rows[0]["AdmissionIdEmpID"].ToString();
            }
            ws = null;
            dt = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    private void BookRetruns(int id)
    {
        SmsServicesClient ws = new SmsServicesClient();

        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", id);
        ht.Add("Identity", "BookReturn");
        ht.Add("IssueStatus", "Returned");
        ht.Add("ReturnDate", "ReturnDate");
        int i = ws.GetExecuteQuery("USP_libTblBookIssue", ht);
        if (i > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Book Returned..!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        ws = null;
        ht = null;
        BindgrdBookIsssuedStudent();
    }
    /// <summary>
    /// Searches from page 1 with the Go box cleared, so a stale page number cannot skip past the
    /// new results; only the student path also hides the message labels.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        if (RbStudent.Checked)
        {
            BindgrdBookIsssuedStudent();
            lblContentMessage.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
        }
        else if (RbEmployee.Checked)
        {
            BindgrdBookIsssuedEmp();
        }
    }
    /// <summary>
    /// Switches to student mode: rebinds and shows the student grid, hides the employee grid and
    /// shows the class and section filters again.
    /// </summary>
    protected void RbStudent_CheckedChanged(object sender, EventArgs e)
    {

        // The grid is bound before the search box is cleared, so this bind still filters by the
        // text that was in the box.
        BindgrdBookIsssuedStudent();
        grdRetrunBookStudent.Visible = true;
        grdReturnBookEmp.Visible = false;
        txtSearch.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        ddlSection.Visible = true;
        ddlClass.Visible = true;
    }
    /// <summary>
    /// Switches to employee mode; it mirrors the student handler but hides the class and section
    /// filters, which the employee binder does not send.
    /// </summary>
    protected void RbEmployee_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdBookIsssuedEmp();
        grdRetrunBookStudent.Visible = false;
        grdReturnBookEmp.Visible = true;
        txtSearch.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        ddlSection.Visible = false;
        ddlClass.Visible = false;
    }
    /// <summary>
    /// Fills the branch list for the session user and financial year, showing each branch's
    /// ShortCode with its ID as value; unlike the other lists, it has no "Select" placeholder.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);
            ddlBranchId.DataTextField = "ShortCode";
            ddlBranchId.DataValueField = "ID";
            ddlBranchId.DataSource = dt;
            ddlBranchId.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the class list for the given branch ID, with a "Select"/0 placeholder first.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindClass");
            ht.Add("BranchID", BranchID);
            dt = ws.GetTable("USP_masterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads all sections, not filtered by class, for the first page load; text comes from the
    /// "FullName" column.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Section");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reloads the section list with only the sections of the selected class in the session year,
    /// text from the "Section" column, and then rebinds the student grid so it matches the new
    /// class.
    /// </summary>
    private void BindClassWiseSection()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "SectionClassWise");
            ht.Add("ClassID", ddlClass.SelectedValue);
            ht.Add("FY", Session["FY"]);
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["Section"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            ws = null;
            ht = null;
            dt = null;
            BindgrdBookIsssuedStudent();
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A branch change only reloads the class list; the section list and grid keep their current
    /// contents.
    /// </summary>
    protected void ddlBranchId_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass(Convert.ToInt32(ddlBranchId.SelectedValue));
        lblContentMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Paging resets to page 1 before the sections and grid are rebound for the new class.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        BindClassWiseSection();
        lblContentMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Rebinds the student grid from page 1 for the new section.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        BindgrdBookIsssuedStudent();
        lblContentMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    protected void Imgbtn_Click(object sender, ImageClickEventArgs e)
    {
        GetRowDetailsbyid(Convert.ToInt32(Session["ID1s"]));
    }
    /// <summary>
    /// Loads a student issue into the popup and then its fine; the lookup reads the issue ID from
    /// Session["ID1"] and the year from Session["Fy"].
    /// </summary>
    public void GetRowDetailsbyid(int id)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            // Paid and due fine start at 0, so values from an earlier popup do not carry over;
            // StudentFineCollect later sets the due fine.
            txtPaidFine.Text = "0";
            txtDueFine.Text = "0";
            ht.Add("@Identity", "BookReturnDetails");
            ht.Add("fy", Session["Fy"]);
            ht.Add("@ID", Session["ID1"]);
            dt = ws.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {

                // Borrower and book details are filled only when the issue is to a student; the
                // section name comes from "FullName" and the book name from "FullName1".
                if (dt.Rows[0]["IssueTo"].ToString() == "Student")
                {
                    lblAdmissionid.Text = dt.Rows[0]["admissionno"].ToString();
                    lblStudentName.Text = dt.Rows[0]["StudentName"].ToString();
                    lblClass.Text = dt.Rows[0]["Class"].ToString();
                    lblSection.Text = dt.Rows[0]["FullName"].ToString();
                    lblGender.Text = dt.Rows[0]["Gender"].ToString();
                    txtIssueDate.Text = Convert.ToDateTime(dt.Rows[0]["IssueDate"]).ToString("dd/MM/yyyy");
                    txtReturnDate.Text = Convert.ToDateTime(dt.Rows[0]["ReturnDate"]).ToString("dd/MM/yyyy");
                    txtAccesnNo.Text = dt.Rows[0]["AccessNo"].ToString();
                    txtbarcode.Text = dt.Rows[0]["BarCodeNo"].ToString();
                    lblBookName.Text = dt.Rows[0]["FullName1"].ToString();
                }
                // Runs for any issue that is found, whatever its IssueTo value.
                StudentFineCollect();
            }
            ws = null;
            dt = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reads the fine for the issue in Session["ID1"] and puts it in both Fine and Due Fine, so
    /// before any discount or payment the whole fine is due.
    /// </summary>
    public void StudentFineCollect()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("@Identity", "StudentFine");
            ht.Add("ID", Session["ID1"]);
            ht.Add("Fy", Session["FY"]);
            dt = ws.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                txtFine.Text = dt.Rows[0]["Fine"].ToString();
                txtDueFine.Text = dt.Rows[0]["Fine"].ToString();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and both message labels.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Sets Paid Fine to Fine minus Discount and Due Fine to 0; for example, fine 50 and discount
    /// 10 give paid 40. Text that is not a whole number throws and is caught, leaving the fields
    /// unchanged.
    /// </summary>
    public void fnCalculateFine()
    {

        try
        {
            int Fine = int.Parse(txtFine.Text);
            int PaidFine = int.Parse(txtPaidFine.Text);
            int AmountAfterDiscount;
            int Discount = int.Parse(txtDiscount.Text);
            AmountAfterDiscount = (Fine - Discount);
            txtPaidFine.Text = AmountAfterDiscount.ToString();
            // The discounted amount is kept in the hidden field, because txtPaidFine_TextChanged
            // compares the paid amount with it after the user edits Paid Fine.
            hdnAmountAfterDiscount.Value = txtPaidFine.Text;
            txtDueFine.Text = "0";
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    protected void Imgbtn_Click1(object sender, ImageClickEventArgs e)
    {
    }
    /// <summary>
    /// Updates the issue status through the "BookReturn" operation; for students it then records
    /// the return and fine details, and it shows a success popup and refreshes the active grid.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            // Choosing "Available" sends "Return" as issueStatus1, while any other status is sent
            // unchanged in both keys.
            if (ddlBookStatus.SelectedItem.Text == "Available")
            {
                ht.Add("issueStatus1", "Return");
                ht.Add("IssueStatus", ddlBookStatus.SelectedItem.Text);
            }
            else
            {
                ht.Add("issueStatus1", ddlBookStatus.SelectedItem.Text);
                ht.Add("IssueStatus", ddlBookStatus.SelectedItem.Text);
            }
            // The issue ID comes from Session["ID1"] for students and ViewState["Eid"] for
            // employees, both set by the row command.
            if (RbStudent.Checked)
            {
                ht.Add("ID", Session["ID1"]);
            }
            else if (RbEmployee.Checked)
            {
                ht.Add("ID", this.ViewState["Eid"]);
            }
            ht.Add("Identity", "BookReturn");
            int i = ws.GetExecuteQuery("USP_libTblBookIssue", ht);
            if (RbStudent.Checked)
            {
                // Runs after the status update, so a failure while recording the fine is shown in
                // lblShowMsg after the status change has already been sent.
                fnInsertReturnBook();
            }
            if (i > 0)
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Book Returned..!!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            ht = null;
            // The return date box is cleared only after fnInsertReturnBook has read it.
            txtBookReturnDate.Text = string.Empty;
            if (RbEmployee.Checked)
            {
                BindgrdBookIsssuedEmp();
            }
            else if (RbStudent.Checked)
            {
                BindgrdBookIsssuedStudent();
            }

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Records a student return with the admission number, dates, access number, the five fine
    /// amounts, the return date and the discount reason from the popup.
    /// </summary>
    protected void fnInsertReturnBook()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();

            Hashtable ht = new Hashtable();
            ht.Add("Identity", "BookReturnInsert");
            ht.Add("AdmissionId", lblAdmissionid.Text);
            ht.Add("IssueDate", txtIssueDate.Text.Trim());
            ht.Add("ReturnDate", txtReturnDate.Text.Trim());
            ht.Add("AccessNo", txtAccesnNo.Text.Trim());
            // Each amount must be whole-number text; an empty or non-numeric box throws, so the
            // insert is skipped and the message is shown.
            ht.Add("Fine", Convert.ToInt32(txtFine.Text.Trim()));
            ht.Add("Discount", Convert.ToInt32(txtDiscount.Text.Trim()));
            ht.Add("PaidFine", Convert.ToInt32(txtPaidFine.Text.Trim()));
            ht.Add("DueFine", Convert.ToInt32(txtDueFine.Text.Trim()));
            ht.Add("AdvanceFine", Convert.ToInt32(txtAdvanceFine.Text.Trim()));
            ht.Add("BookReturnDate", txtBookReturnDate.Text);
            ht.Add("DiscountReason", txtDiscountReason.Text.Trim());
            ws.GetExecuteQuery("USP_libTblBookIssue", ht);
            ws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// A changed discount clears Advance Fine and then recalculates Paid Fine and the hidden
    /// discounted amount.
    /// </summary>
    protected void txtDiscount_TextChanged(object sender, EventArgs e)
    {
        txtAdvanceFine.Text = "0";
        fnCalculateFine();
    }
    /// <summary>
    /// Splits the gap between the amount paid and the amount owed into Due Fine or Advance Fine;
    /// each box must hold a whole number, otherwise the message is shown and nothing changes.
    /// </summary>
    protected void txtPaidFine_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // The discounted amount comes from the hidden field that fnCalculateFine sets.
            int fineAfterDiscount = int.Parse(hdnAmountAfterDiscount.Value);
            int paidfine = int.Parse(txtPaidFine.Text);
            int duefine = int.Parse(txtDueFine.Text);
            int discount = int.Parse(txtDiscount.Text);
            int fine = int.Parse(txtFine.Text);
            // Underpayment: with 40 owed and 30 paid, due becomes 10 and advance 0.
            if (fineAfterDiscount > paidfine)
            {
                txtAdvanceFine.Text = "0";
                int dueFine = fineAfterDiscount - paidfine;
                txtDueFine.Text = dueFine.ToString();
            }
            // Overpayment: with 40 owed and 45 paid, due becomes 0 and advance 5; when the two are
            // equal, neither branch runs.
            if (fineAfterDiscount < paidfine)
            {
                txtDueFine.Text = "0";
                int advanceFine = paidfine - fineAfterDiscount;
                txtAdvanceFine.Text = advanceFine.ToString();
            }

            // With no discount, the gap is worked out again from the full fine: fine 50 and paid
            // 60 set advance to 10, while paid 50 takes the else branch and sets due to 0.
            if (discount.ToString() == "0")
            {
                if (paidfine > fine)
                {
                    int paidAmount = paidfine - fine;
                    txtAdvanceFine.Text = paidAmount.ToString();
                }
                else
                {
                    int paidAmount = fine - paidfine;
                    txtDueFine.Text = paidAmount.ToString();
                }
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves back one page and rebinds the active grid; nothing happens on page 1.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
        {
            this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
            if (RbStudent.Checked)
            {
                BindgrdBookIsssuedStudent();

            }
            else
            {
                BindgrdBookIsssuedEmp();
            }


        }
    }
    /// <summary>
    /// Moves forward one page when the rounded-up record count divided by the current page number
    /// is more than 10.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        // For example, 35 records on page 1 give 35, which advances; on page 3 they give 11.67,
        // rounded up to 12, which advances; on page 4 they give 8.75, rounded up to 9, which does
        // not advance.
        double pgsize = Convert.ToInt32(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
        double totalCount = Math.Ceiling(pgsize);
        if (totalCount > 10)
        {
            this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
            if (RbStudent.Checked)
            {
                BindgrdBookIsssuedStudent();

            }
            else
            {
                BindgrdBookIsssuedEmp();

            }


        }
    }
    /// <summary>
    /// Rebinds the active grid; the student binder takes the page from the Go box, while the
    /// employee binder uses only the stored page.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        if (RbStudent.Checked)
        {
            BindgrdBookIsssuedStudent();
        }
        else
        {
            BindgrdBookIsssuedEmp();
        }
    }
    /// <summary>
    /// Each search change resets to page 1, but the grid only rebinds once the text is longer than
    /// 4 characters: "abcd" does not rebind, while "abcde" does.
    /// </summary>
    protected void txtSearch_TextChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        string search = txtSearch.Text;
        if (search.Length > 4)
        {
            if (RbStudent.Checked)
            {
                BindgrdBookIsssuedStudent();
            }
            else
            {
                BindgrdBookIsssuedEmp();
            }
        }
    }
}
