using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
public partial class Library_IssueBook : System.Web.UI.Page
{
    /// <summary>
    /// Sent as "pageSize" only by the employee grid bind; the student grid sends no page size, and
    /// btnNext compares against its own literal 10 rather than this field.
    /// </summary>
    int pageSize = 10;
    /// <summary>
    /// Gate and first-time setup: a request without UserID or FY in Session is sent to the login
    /// page, and only the first GET sets permissions and binds the lists; postbacks rely on
    /// ViewState and control state for everything bound here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (Session["FY"] != null)
            {
                if (!IsPostBack)
                {
                    // Paging handlers read and change this value on later postbacks, so it must
                    // exist before any grid bind runs.
                    ViewState["PageNumber"] = 1;
                  
                    // UserType is compared upper-cased, so "admin" and "Admin" both match; a value
                    // that is neither ADMIN nor USER binds nothing and sets no permission flags.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        // Admins get every flag as the string "True" without a service call; every
                        // later permission check compares against exactly that string.
                        ViewState["UADD"] = "True";
                        ViewState["UDELETE"] = "True";
                        ViewState["UEDIT"] = "True";
                        ViewState["UPRINT"] = "True";
                        ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;
                        // The employee list is bound now but hidden until btnAddNew opens the
                        // issue popup and shows it.
                        BindDDLEmployees();
                        DDLEmployees.Visible = false;
                        // On first load the class and section lists are still empty at this point,
                        // so this grid query receives empty ClassId and SectionId values.
                        BindgrdBookIsssuedStudent();
                        // BindBranch has to run before BindClass: after DataBind the first branch
                        // becomes SelectedValue, and that ID is what BindClass is given.
                        BindBranch();
                        BindClass(Convert.ToInt32(ddlBranchId.SelectedValue));
                        // Starts with the full section list; choosing a class later replaces it
                        // through BindClassWiseSection.
                        BindClassSection();
                        // Written as dd/MM/yyyy with the invariant culture, the same pattern
                        // txtIssueDate_TextChanged parses back with ParseExact.
                        txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Must run before the UVIEW check below, because for USER accounts it is
                        // the only place the flags are written.
                        CheckPermission();
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            BindDDLEmployees();
                            DDLEmployees.Visible = false;
                            BindgrdBookIsssuedStudent();
                            BindBranch();
                            BindClass(Convert.ToInt32(ddlBranchId.SelectedValue));
                            BindClassSection();
                            txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // The label renders this markup as a popup overlay; nothing else on
                            // the page is bound for this user.
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
                // Runs on every request, postbacks included, so focus returns to the grid search
                // box after each round trip.
                txtSearch.Focus();
            }
            else
            {
                // Passing true ends the response, so no code after the redirect runs for this
                // request.
                Response.Redirect("~/Login.aspx", true);
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Loads the add, delete, edit, print and view flags for the "Issue Book" menu from USP_login
    /// using the user name and password kept in Session. Values are copied as strings from the
    /// first row and later compared with "True", so any other spelling counts as denied. No rows,
    /// or any exception, sets all five flags to "False", so a failed lookup always leaves the page
    /// locked rather than open.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtb = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Issue Book");
            // Only the first row is read even if the procedure returns several.
            dtb = obj.GetTable("USP_login", ht);
            if (dtb.Rows.Count > 0)
            {
                ViewState["UADD"] = dtb.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtb.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtb.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtb.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtb.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            obj = null;
            ht = null;
            dtb = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;

        }
    }
    /// <summary>
    /// Fills the branch list for the user and financial year. Unlike the other lists it gets no
    /// "Select" placeholder, so the first branch is selected by default, which Page_Load depends on
    /// when it binds classes.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());

            // DataTextField and DataValueField must match the ShortCode and ID columns returned,
            // or DataBind throws and the catch shows the message instead.
            dtbl = obj.GetTable("Usp_MasterBindData", ht);
            ddlBranchId.DataTextField = "ShortCode";
            ddlBranchId.DataValueField = "ID";
            ddlBranchId.DataSource = dtbl;
            ddlBranchId.DataBind();
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the classes of one branch and inserts a "Select" row with ID "0" at the top. The
    /// returned table must have Class and ID columns, because NewRow and the indexers use them;
    /// otherwise the exception is caught and shown in lblShowMsg and the list keeps its earlier
    /// items.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "mstBindClass");
            ht.Add("BranchID", BranchID);
            dtbl = obj.GetTable("USP_masterBindData", ht);
            // NewRow gives a row shaped like the returned table; InsertAt index 0 puts the
            // placeholder first, so SelectedIndex 0 always means nothing chosen.
            DataRow drow = dtbl.NewRow();
            drow["Class"] = "Select";
            drow["ID"] = "0";
            dtbl.Rows.InsertAt(drow, 0);
            ddlClass.DataSource = dtbl;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds every row of the Section master table, shown by FullName, with a "Select" row of ID
    /// "0" first; used only for the first load before any class is chosen.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Section");
            dtbl = obj.GetTable("Usp_MasterBindData", ht);
            DataRow drow = dtbl.NewRow();
            drow["FullName"] = "Select";
            drow["ID"] = "0";
            dtbl.Rows.InsertAt(drow, 0);
            ddlSection.DataSource = dtbl;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Replaces the section list with the sections of the selected class for the current year,
    /// shown by the Section column. Choosing the class placeholder sends ClassID "0", and whatever
    /// the procedure returns for that is bound with the placeholder on top.
    /// </summary>
    private void BindClassWiseSection()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "SectionClassWise");
            // SelectedValue is passed as a string; the other binds pass typed values, so the
            // procedure receives mixed types for similar keys.
            ht.Add("ClassID", ddlClass.SelectedValue);
            ht.Add("FY", Session["FY"]);
            dtbl = obj.GetTable("Usp_MasterBindData", ht);
            DataRow drow = dtbl.NewRow();
            drow["Section"] = "Select";
            drow["ID"] = "0";
            dtbl.Rows.InsertAt(drow, 0);
            ddlSection.DataSource = dtbl;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds employees shown by EmpFullName with a placeholder of ID "0" at index 0. btnSave and
    /// btnSaverecord treat SelectedIndex &gt; 0 as "an employee is chosen", and Reset selects the
    /// placeholder by value "0", so that row has to stay at the top.
    /// </summary>
    private void BindDDLEmployees()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "BindDDLEmployees");
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            DataRow drow = dtbl.NewRow();
            drow["EmpFullName"] = "Select";
            drow["ID"] = "0";
            dtbl.Rows.InsertAt(drow, 0);
            DDLEmployees.DataSource = dtbl;
            DDLEmployees.DataTextField = "EmpFullName";
            DDLEmployees.DataValueField = "ID";
            DDLEmployees.DataBind();
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the issued-to-students grid for one page, filtered by search text, class and section.
    /// The page comes from txtPagenoGo when it holds something other than empty or "0", otherwise
    /// from ViewState; for example "3" in the box loads page 3 while ViewState still says 1, so
    /// Prev and Next carry on from 1. Text that is not a number throws in Convert.ToInt32, and the
    /// catch shows the message.
    /// </summary>
    private void BindgrdBookIsssuedStudent()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            // The three tests together only mean "not empty"; whitespace-only text still passes
            // and is sent as an empty string after Trim.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }

            // "0" is excluded so a zero in the box falls back to the ViewState page instead of
            // requesting page 0.
            if (txtPagenoGo.Text != null && txtPagenoGo.Text != string.Empty && txtPagenoGo.Text != "" && txtPagenoGo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPagenoGo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("ClassId", ddlClass.SelectedValue);
            ht.Add("SectionId", ddlSection.SelectedValue);

            ht.Add("Identity", "GridBindStudent");
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            if (dtbl.Rows.Count > 0)
            {
                grdBookIsssued.DataSource = dtbl;
                grdBookIsssued.DataBind();
                // The total match count is read from the "count" column of the first row, so the
                // procedure must repeat the total on each row it returns; CountRecord is what
                // btnNext pages against.
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                // The empty table is still bound so rows from an earlier search disappear and the
                // count shows 0.
                grdBookIsssued.DataSource = dtbl;
                grdBookIsssued.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;

        }
    }
    /// <summary>
    /// Searches all students for the picker popup. Text in txtSearchAdmnNo is sent as "Search" and
    /// text in txtSarchFatherName as "SearchMob"; an empty box omits its key. The grid is rebound
    /// whether or not rows came back, so an empty result clears earlier matches.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "SearchAllStudent");
            ht.Add("FY", Session["FY"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                ht.Add("Search", txtSearchAdmnNo.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                ht.Add("SearchMob", txtSarchFatherName.Text);
            }

            dtbl = obj.GetTable("USP_masterBindData", ht);
            if (dtbl.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dtbl;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dtbl;
                grdShowAllStudent.DataBind();
            }
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;

        }
    }
    /// <summary>
    /// Binds the issued-to-employees grid. Unlike the student grid it ignores txtPagenoGo, class,
    /// section and FY, always pages from ViewState, and sends the pageSize field.
    /// </summary>
    private void BindgrdBookIsssuedEmp()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }

            ht.Add("pageSize", pageSize);
            // The ViewState value is passed as the raw object; it is an int after Page_Load or any
            // paging handler has set it.
            ht.Add("PageNumber", ViewState["PageNumber"]);

            ht.Add("Identity", "GridBindEmployee");
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            if (dtbl.Rows.Count > 0)
            {
                grdBIEmployee.DataSource = dtbl;
                grdBIEmployee.DataBind();
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                grdBIEmployee.DataSource = dtbl;
                grdBIEmployee.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;

        }
    }

    /// <summary>
    /// Issues every book in the pending grid to the current borrower. It needs the button text
    /// "Save" and the UADD flag. The checks inside the loop read page-level labels from the last
    /// borrower and book lookups, so they give the same outcome for every row; only the BookID
    /// changes, taken from each row's HiddenField1. The message label shows the outcome of the last
    /// row, and an empty pending grid issues nothing.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        // The label is made visible before any branch runs, so every outcome below, including the
        // caught exception, is shown.
        lblMessage.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // grdWorkExpe holds the books added by btnSaverecord; each row becomes one insert
                // call.
                foreach (GridViewRow row in grdWorkExpe.Rows)
                {
                    HiddenField lblID = (HiddenField)(row.FindControl("HiddenField1"));
                    // The borrower is valid when the typed admission number equals lblAdmno,
                    // compared upper-cased, which admissionsearch fills, or when an employee other
                    // than the placeholder is chosen.
                    if (txtAdmissionIDEmpID.Text.ToUpper().Equals(lblAdmno.Text.ToUpper()) || DDLEmployees.SelectedIndex > 0)
                    {
                        // The typed access number must equal lblAccessNo from the last book
                        // lookup, so changing the box after searching fails this test until the
                        // book is searched again.
                        if (txtAccesnNo.Text.ToUpper().Equals(lblAccessNo.Text.ToUpper()))
                        {
                            // lblStatus and lblIssuable describe the last looked-up book, not the
                            // book in the current grid row.
                            if (lblStatus.Text != "Issued")
                            {
                                if (lblIssuable.Text != "No")
                                {
                                    WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                                    Hashtable ht = new Hashtable();
                                    ht.Add("Identity", "Insert");
                                    ht.Add("FY", Session["FY"]);
                                    if (RbStudent.Checked)
                                    {
                                        // lblAdmID holds the internal student ID written by
                                        // admissionsearch; if it is empty Convert.ToInt32 throws
                                        // and the outer catch shows the message in red.
                                        ht.Add("AdmissionIDEmpID", Convert.ToInt32(lblAdmID.Text));
                                        ht.Add("IssueTo", "Student");
                                    }

                                    else
                                    {
                                        // For employees the chosen list value is the ID sent to
                                        // the procedure.
                                        ht.Add("AdmissionIDEmpID", Convert.ToInt32(DDLEmployees.SelectedValue));
                                        ht.Add("IssueTo", "Employee");
                                    }
                                    // Both dates are sent as the typed dd/MM/yyyy text; nothing
                                    // here parses or compares them.
                                    ht.Add("IssueDate", txtIssueDate.Text.Trim());
                                    ht.Add("BookID", lblID.Value);
                                    ht.Add("IssueStatus", "Issued");
                                    ht.Add("ReturnDate", txtReturnDate.Text.Trim());
                                    // A positive affected count means the issue row was written;
                                    // zero is reported as a scrap, lost or already issued book.
                                    int i = obj.GetExecuteQuery("USP_libTblBookIssue", ht);
                                    if (i > 0)
                                    {
                                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Book Issued !!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                        // The grid radio buttons are set to match the refreshed
                                        // grid because btnPrev and btnNext choose which list to
                                        // page by RbStudentgrd.
                                        if (RbStudent.Checked)
                                        {
                                            BindgrdBookIsssuedStudent();
                                            grdBIEmployee.Visible = false;
                                            RbStudentgrd.Checked = true;
                                            RbEmployeegrd.Checked = false;

                                        }
                                        else
                                        {
                                            BindgrdBookIsssuedEmp();
                                            grdBookIsssued.Visible = false;
                                            RbEmployeegrd.Checked = true;


                                        }
                                    }
                                    else
                                    {
                                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Book is Scrap Or Lost or Already Issued !!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                    }
                                    obj = null;
                                    ht = null;
                                }
                                else
                                {
                                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>This Book is Not Issuable.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                }
                            }
                            else
                            {
                                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>This Book is Already Issued.!Try Another..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }
                        }
                        else
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Invalid AdmissionID OR Access No.! Search to Validate..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }

                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Invalid AdmissionID OR Access No.! Search to Validate..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Any failure in the loop stops the remaining rows; rows already inserted stay issued.
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;

        }
    }
    /// <summary>
    /// Opens the issue popup after the UADD check. Reset runs first and then the fields are cleared
    /// and shown again, with the issue date set to today. The return date is always filled from the
    /// student loan period here, whichever borrower radio button is checked.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
              Reset();
            // The popup and its backdrop are shown through CSS display, so they stay in the markup
            // and keep their state across postbacks.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            txtAdmissionIDEmpID.Focus();
            txtAdmissionIDEmpID.Text = string.Empty;
            txtAccesnNo.Text = string.Empty;
            lblBookName.Text = string.Empty;

            DDLEmployees.Visible = true;
            imgbtnSearchS.Visible = true;
            txtAdmissionIDEmpID.Visible = true;
            lblAdmissionIDEmpID.Visible = true;
            btnSearch.Visible = true;

            divEmpSearch.Visible = false;
            dvAdmiSearch.Visible = true;
            btnSave.Text = "Save";
            txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Fills txtReturnDate as today plus the student loan days.
            SelectStudentDays();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Closes the issue popup, clears both message labels and then calls saveclick, which asks the
    /// procedure to delete the pending records of the current borrower, so closing discards books
    /// that were picked but not issued.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        // saveclick writes a result into lblMessage after it was cleared, but the label is already
        // hidden by the display style set above.
        saveclick();
    }
    /// <summary>
    /// Switches the popup to student mode: shows the admission number inputs, hides employee
    /// search, clears the book fields and the borrower's issued-book grid, and recomputes the
    /// return date from the student loan days.
    /// </summary>
    protected void RbStudent_CheckedChanged(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        lblAdmissionIDEmpID.Visible = true;
        txtAdmissionIDEmpID.Visible = true;
        btnSearch.Visible = true;
        imgbtnSearchS.Visible = true;
        dvAdmiSearch.Visible = true;

        divEmpSearch.Visible = false;
        lblBookName.Text = string.Empty;
        txtAccesnNo.Text = string.Empty;
        txtbarcode.Text = string.Empty;
        // Resetting to the placeholder matters because the save checks accept SelectedIndex > 0 as
        // a valid borrower; a leftover employee choice would otherwise pass them.
        DDLEmployees.SelectedIndex = 0;
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        Gridstudentissue.DataSource = null;
        Gridstudentissue.DataBind();
        SelectStudentDays();

    }
    /// <summary>
    /// Switches the popup to employee mode: hides the admission search, clears every student detail
    /// label and the book fields, and recomputes the return date from the employee loan days.
    /// </summary>
    protected void RbEmployee_CheckedChanged(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        dvAdmiSearch.Visible = false;
        divEmpSearch.Visible = true;

        lblBookName.Text = string.Empty;
        txtAccesnNo.Text = string.Empty;
        txtbarcode.Text = string.Empty;
        txtAdmissionIDEmpID.Text = string.Empty;
        lblAdmno.Text = string.Empty;
        lblStudentName.Text = string.Empty;
        lblClass.Text = string.Empty;
        lblSection.Text = string.Empty;
        lblGender.Text = string.Empty;
        lblAdmID.Text = string.Empty;
        lblMobile.Text = string.Empty;
        lblEmail.Text = string.Empty;
        lblGroup.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        Gridstudentissue.DataSource = null;
        Gridstudentissue.DataBind();
        // Loan days are read from Usp_libMstFineCharge for the employee type and added to today.
        SelectEmployeeDays();
    }
    /// <summary>
    /// Clears the popup through Reset1 and then hides both message labels, which also hides the
    /// message DeleteReset writes.
    /// </summary>
    protected void btnReset1_Click(object sender, EventArgs e)
    {
        Reset1();
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Fuller reset than Reset: besides the borrower and book fields it empties the pending grid
    /// and the issued grid in either mode, then calls DeleteReset for the pending records.
    /// </summary>
    private void Reset1()
    {
        if (RbStudent.Checked)
        {
            lblMessage.Text = string.Empty;
            dvAdmiSearch.Visible = true;

            lblBookName.Text = string.Empty;
            btnSave.Text = "Save";
            RbStudent.Checked = true;
            RbEmployee.Checked = false;

            txtAdmissionIDEmpID.Text = string.Empty;
            txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            txtReturnDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            lblBookNames.Visible = false;
            lblStatuss.Visible = false;
            lblBookName.Text = string.Empty;
            txtAccesnNo.Text = string.Empty;
            lblBookNames.Visible = false;
            lblStatuss.Visible = false;
            lblMessage.Text = string.Empty;
            txtbarcode.Text = string.Empty;

            lblAdmno.Visible = true;
            imgbtnSearchS.Visible = true;
            btnSearch.Visible = true;
            btnSearch.Visible = true;
            lblAdmissionIDEmpID.Visible = true;
            // "-" placeholders mean the typed admission number can no longer match lblAdmno until
            // a new search fills it.
            lblAdmno.Text = "-";
            lblStudentName.Text = "-";
            lblGender.Text = "-";
            lblClass.Text = "-";
            lblSection.Text = "-";
            lblMobile.Text = "-";
            lblEmail.Text = "-";
            lblGroup.Text = "-";
            lblAdmID.Text = string.Empty;

            lblMessage.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            Gridstudentissue.DataSource = null;
            Gridstudentissue.DataBind();
            // Only the grid on the page is emptied here; the stored pending rows are handled by
            // DeleteReset below.
            grdWorkExpe.DataSource = null;
            grdWorkExpe.DataBind();
        }

        if (RbEmployee.Checked)
        {
            RbStudent.Checked = false;
            RbEmployee.Checked = true;
            DDLEmployees.SelectedIndex = 0;
            txtAccesnNo.Text = string.Empty;
            txtbarcode.Text = string.Empty;
            lblBookName.Text = string.Empty;
            txtAdmissionIDEmpID.Text = string.Empty;
            lblAdmno.Text = string.Empty;
            lblStudentName.Text = string.Empty;
            lblClass.Text = string.Empty;
            lblSection.Text = string.Empty;
            lblGender.Text = string.Empty;
            lblAdmID.Text = string.Empty;
            lblMobile.Text = string.Empty;
            lblEmail.Text = string.Empty;
            lblGroup.Text = string.Empty;
            Gridstudentissue.DataSource = null;
            Gridstudentissue.DataBind();
            grdWorkExpe.DataSource = null;
            grdWorkExpe.DataBind();

        }
        // Runs after both branches, so it is called in either mode and sends no borrower keys.
        DeleteReset();
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Resets the popup to its empty state for the checked borrower type. In student mode it clears
    /// book and student details and sets today as both issue and return date; in employee mode it
    /// selects the placeholder employee and hides Label2 to Label6. It leaves the pending grid and
    /// the stored pending records alone.
    /// </summary>
    private void Reset()
    {
        if (RbStudent.Checked)
        {
            lblMessage.Text = string.Empty;
            lblAdmissionIDEmpID.Visible = true;
            DDLEmployees.Visible = false;
            txtAdmissionIDEmpID.Visible = true;
            btnSearch.Visible = true;
            imgbtnSearchS.Visible = true;
            dvAdmiSearch.Visible = true;
            
            lblBookName.Text = string.Empty;
            btnSave.Text = "Save";
            RbStudent.Checked = true;
            RbEmployee.Checked = false;

            txtAdmissionIDEmpID.Text = string.Empty;
            txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            txtReturnDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            lblBookNames.Visible = false;
            lblStatuss.Visible = false;
            lblBookName.Text = string.Empty;
            txtAccesnNo.Text = string.Empty;
            lblBookNames.Visible = false;
            lblStatuss.Visible = false;
            lblMessage.Text = string.Empty;
            txtbarcode.Text = string.Empty;

            DDLEmployees.Visible = false;
            lblAdmno.Visible = true;
            txtAdmissionIDEmpID.Visible = true;
            imgbtnSearchS.Visible = true;
            btnSearch.Visible = true;
            btnSearch.Visible = true;
            lblAdmissionIDEmpID.Visible = true;
            lblAdmno.Text = "-";
            lblStudentName.Text = "-";
            lblGender.Text = "-";
            lblClass.Text = "-";
            lblSection.Text = "-";
            lblMobile.Text = "-";
            lblEmail.Text = "-";
            lblGroup.Text = "-";
            lblAdmID.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
        }

        if (RbEmployee.Checked)
        {
            RbStudent.Checked = false;
            RbEmployee.Checked = true;
            // Setting SelectedValue to "0" needs the placeholder item to be in the list;
            // DropDownList throws when no item has that value.
            DDLEmployees.SelectedValue = "0";
            txtAccesnNo.Text = string.Empty;
            txtbarcode.Text = string.Empty;
            lblBookName.Text = string.Empty;
            txtAdmissionIDEmpID.Text = string.Empty;
            lblAdmno.Text = string.Empty;
            lblStudentName.Text = string.Empty;
            lblClass.Text = string.Empty;
            lblSection.Text = string.Empty;
            lblGender.Text = string.Empty;
            lblAdmID.Text = string.Empty;
            lblMobile.Text = string.Empty;
            lblEmail.Text = string.Empty;
            lblGroup.Text = string.Empty;
            Label2.Visible = false;
            Label3.Visible = false;
            Label4.Visible = false;
            Label5.Visible = false;
            Label6.Visible = false;

        }
    }
    /// <summary>
    /// Moves the active issued grid one page back. The check keeps PageNumber at 1 or above, and
    /// RbStudentgrd decides which grid is rebound.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            // txtPagenoGo is not cleared here, so a page typed there still overrides the
            // decremented ViewState value in the student grid.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                if (RbStudentgrd.Checked)
                {
                    BindgrdBookIsssuedStudent();
                }
                else
                {
                    BindgrdBookIsssuedEmp();

                }
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves the active issued grid one page forward when the test below allows it. txtPagenoGo is
    /// cleared first so the student grid uses the new ViewState page.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPagenoGo.Text = string.Empty;
            double CountRecord = Convert.ToDouble(ViewState["CountRecord"]);
            // Divides the stored total by the current page number, not by a page size, and rounds
            // up; PageNumber is at least 1, so there is no division by zero.
            double rem = CountRecord / Convert.ToDouble(ViewState["PageNumber"]);
            double count = Math.Ceiling(rem);
            // Worked trace with 25 records: page 1 gives 25 > 10 so it moves to 2; page 2 gives
            // ceil(12.5) = 13 > 10 so it moves to 3; page 3 gives ceil(8.33) = 9, so it stays on
            // 3. A count of 0 never advances.
            if (count > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                if (RbStudentgrd.Checked)
                {
                    BindgrdBookIsssuedStudent();
                }
                else
                {
                    BindgrdBookIsssuedEmp();

                }
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Runs the grid search from page 1 and clears the jump box so the student grid does not keep a
    /// typed page.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        if (RbStudentgrd.Checked)
        {
            BindgrdBookIsssuedStudent();

        }
        else
        {
            BindgrdBookIsssuedEmp();
        }
    }
    /// <summary>
    /// Only dismisses the message popups; the data and the issue popup stay as they are.
    /// </summary>
    protected void imgCloseS_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    } 
    /// <summary>
    /// Binding happens before txtSearch is cleared, so the freshly shown student list is still
    /// filtered by the old search text.
    /// </summary>
    protected void RbStudentgrd_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdBookIsssuedStudent();
        grdBookIsssued.Visible = true ;
        grdBIEmployee.Visible = false;
        txtSearch.Text = string.Empty;
    }
    /// <summary>
    /// Same order as the student toggle: the employee list is bound with the current search text,
    /// then the box is emptied.
    /// </summary>
    protected void RbEmployeegrd_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdBookIsssuedEmp();
        grdBookIsssued.Visible = false;
        grdBIEmployee.Visible = true;
        txtSearch.Text = string.Empty;
    }
    /// <summary>
    /// Looks up a student by the typed admission number for the current year and copies the first
    /// match into the detail labels. lblAdmID gets the internal ID that the save, pending and
    /// issued-book calls parse. An empty box omits the AdmissionNo key. Any exception is swallowed
    /// with no message, leaving the labels as they were.
    /// </summary>
    private void admissionsearch()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("FY", Session["FY"]);

            if (txtAdmissionIDEmpID.Text != null && txtAdmissionIDEmpID.Text != "")
            {
                ht.Add("AdmissionNo", txtAdmissionIDEmpID.Text.Trim());
            }
            ht.Add("Identity", "SearchStudAdmNo");
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            if (dtbl.Rows.Count > 0)
            {
                lblAdmno.Text = dtbl.Rows[0]["AdmissionNo"].ToString();
                lblStudentName.Text = dtbl.Rows[0]["StudentName"].ToString();
                lblGender.Text = dtbl.Rows[0]["Gender"].ToString();
                lblClass.Text = dtbl.Rows[0]["Class"].ToString();
                lblSection.Text = dtbl.Rows[0]["Section"].ToString();
                lblAdmID.Text = dtbl.Rows[0]["ID"].ToString();
                lblMobile.Text = dtbl.Rows[0]["SMobileNo"].ToString();
                lblEmail.Text = dtbl.Rows[0]["SEmailAddress"].ToString();
                lblGroup.Text = dtbl.Rows[0]["Course"].ToString();
                // The photo is only replaced when the row has one, so a student without a photo
                // keeps showing the previous student's image.
                if (dtbl.Rows[0]["SPhotoURl"] != DBNull.Value)
                {
                    imgStudent.ImageUrl = dtbl.Rows[0]["SPhotoURl"].ToString();
                }
                lblAdmno.Visible = true;
                lblStudentName.Visible = true;
                lblGender.Visible = true;
                lblClass.Visible = true;
                lblSection.Visible = true;
                lblMobile.Visible = true;
                lblEmail.Visible = true;
                lblGroup.Visible = true;
                // Focus moves to the barcode box so the next scan triggers txtbarcode_TextChanged.
                txtbarcode.Focus();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>No Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Looks up the typed admission number and then loads that student's issued books. When the
    /// lookup finds nothing, lblAdmID keeps its previous value, so the issued grid shows the
    /// earlier student's books, or fails on an empty ID and shows the message in lblShowMsg.
    /// </summary>
    protected void imgbtnSearchS_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Text = string.Empty;
        dvAdmiSearch.Style.Add("display", "block");
        admissionsearch();
        BindGridEmpStudentIssuedBook();
    }
    /// <summary>
    /// Looks up a book by access number and optional barcode and fills the book labels that the
    /// save checks read: lblAccessNo, lblStatus and lblIssuable. The access number is required;
    /// without it only a prompt is shown.
    /// </summary>
    protected void ImgbtnSearchBook_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        try
        {
            if (txtAccesnNo.Text != null && txtAccesnNo.Text != "")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dtbl = new DataTable();
                ht.Add("AccessNo", txtAccesnNo.Text);
                // A blank barcode is still sent as an empty string so the procedure always
                // receives the key.
                if (txtbarcode.Text.Trim() == "" || txtbarcode.Text == null)
                    ht.Add("Barcode", "");
                else
                {
                    ht.Add("Barcode", txtbarcode.Text);
                }
                ht.Add("Identity", "SearchByAccessNo");
                dtbl = obj.GetTable("USP_libTblBookIssue", ht);
                if (dtbl.Rows.Count > 0)
                {
                    lblBookNames.Visible = true;
                    lblStatuss.Visible = true;
                    lblBookName.Text = dtbl.Rows[0]["BookName"].ToString();
                    // BookID is kept in ViewState, but the issue insert takes its book ID from
                    // each pending grid row instead.
                    ViewState["BookID"] = Convert.ToInt32(dtbl.Rows[0]["ID"].ToString());
                    lblStatus.Text = dtbl.Rows[0]["Status"].ToString();
                    lblAccessNo.Text = dtbl.Rows[0]["AccessNO"].ToString();
                    // The barcode box is overwritten with the found book's barcode so both inputs
                    // describe the same book.
                    txtbarcode.Text  = dtbl.Rows[0]["barcodeno"].ToString();
                    lblIssuable.Text = dtbl.Rows[0]["Issuable"].ToString();
                    lblcategory.Text = dtbl.Rows[0]["CategoryName"].ToString();
                    lblSubject.Text = dtbl.Rows[0]["SubjectName"].ToString();
                    lblRackNo.Text = dtbl.Rows[0]["RackName"].ToString();
                    lblAuthorName.Text = dtbl.Rows[0]["AuthorName"].ToString();
                    lblBookID.Text = dtbl.Rows[0]["ID"].ToString();
                    lblPrice.Text = dtbl.Rows[0]["PurchaseRate"].ToString();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>No Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                ht = null;
                dtbl = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>First input access No.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Looks up a book by the scanned barcode with an empty access number. It copies the found
    /// AccessNO into both txtAccesnNo and lblAccessNo, so the access-number check in the save
    /// handlers passes after a scan. It fills fewer labels than the access-number lookup; category,
    /// subject, rack, author, price and the book ID label keep earlier values.
    /// </summary>
    protected void txtbarcode_TextChanged(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("AccessNo", "");
            ht.Add("BarCode", txtbarcode.Text);
                ht.Add("Identity", "SearchByAccessNo");
                dtbl = obj.GetTable("USP_libTblBookIssue", ht);
                if (dtbl.Rows.Count > 0)
                {
                    lblBookNames.Visible = true;
                    lblStatuss.Visible = true;
                    lblBookName.Text = dtbl.Rows[0]["BookName"].ToString();
                    ViewState["BookID"] = Convert.ToInt32(dtbl.Rows[0]["ID"].ToString());
                    lblStatus.Text = dtbl.Rows[0]["Status"].ToString();
                    lblAccessNo.Text = dtbl.Rows[0]["AccessNO"].ToString();
                    txtAccesnNo.Text  = dtbl.Rows[0]["AccessNO"].ToString();
                    lblIssuable.Text = dtbl.Rows[0]["Issuable"].ToString();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>No Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                ht = null;
                dtbl = null;
         }
        catch (Exception ex)
        {
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the student picker popup over the backdrop with empty filters and an empty result
    /// grid.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {

        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    /// <summary>
    /// Closes only the picker; the backdrop and the issue popup stay visible so the user returns to
    /// the issue form.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    /// <summary>
    /// Copies the admission number of the ticked picker row into the admission box and runs the
    /// student lookup. Every row is scanned, so if several are ticked the last one wins; if none is
    /// ticked the box keeps its text and the lookup uses that.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        foreach (GridViewRow row in grdShowAllStudent.Rows)
        {
            // Indexing Rows by row.RowIndex gives the same row as the loop variable.
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[row.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[row.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            if (chk.Checked)
            {
                txtAdmissionIDEmpID.Text = lblAdmissionNo.Text;
            }
        }
        admissionsearch();
        lblAdmno.Visible = true;
    }
    /// <summary>
    /// Rebuilds the class list for the chosen branch; the section list and grid are left as they
    /// were.
    /// </summary>
    protected void ddlBranchId_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass(Convert.ToInt32(ddlBranchId.SelectedValue));
    }
    /// <summary>
    /// Rebinds only the sections for the chosen class; the grid is refreshed when a section is
    /// chosen.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassWiseSection();
    }
    /// <summary>
    /// A new section filter restarts at page 1 and clears the jump box before the student grid is
    /// rebound.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        BindgrdBookIsssuedStudent();
    }
    /// <summary>
    /// Recomputes the return date when the issue date changes: parses the text exactly as
    /// dd/MM/yyyy, reads the loan days for the checked borrower type, and adds them. For example an
    /// issue date on day 10 with Days 7 gives day 17, and AddDays rolls across month ends. Any
    /// parse or service failure writes "Error" into the return date box; no rows leaves it
    /// unchanged.
    /// </summary>
    protected void txtIssueDate_TextChanged(object sender, EventArgs e)
    {
        try
        {
            DateTime selectedIssueDate = DateTime.ParseExact(txtIssueDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            // RbStudent decides which loan period is used; every other state, employee included,
            // reads the employee days.
            ht.Add("identity", RbStudent.Checked ? "SelectDaysForStudent" : "SelectDaysForEmployee");
            ht.Add("fy", Session["fy"]);
            DataTable dtbl = obj.GetTable("Usp_libMstFineCharge", ht);

            if (dtbl.Rows.Count > 0)
            {
                int day = Convert.ToInt32(dtbl.Rows[0]["Days"]);
                DateTime returnDate = selectedIssueDate.AddDays(day);
                txtReturnDate.Text = returnDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
        }
        catch (Exception)
        {
            txtReturnDate.Text = "Error";
        }

    }
    /// <summary>
    /// Sets the return date to today plus the student loan days from the fine-charge setup. It
    /// counts from today, not from the text in txtIssueDate. A null Days value becomes an empty
    /// string and fails Convert.ToInt32, and the message is shown in lblMessage.
    /// </summary>
    public void SelectStudentDays()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("identity", "SelectDaysForStudent");
            ht.Add("fy", Session["fy"]);
            dtbl = obj.GetTable("Usp_libMstFineCharge", ht);
            if (dtbl.Rows.Count > 0)
            {
                {
                    // Days is converted through its string form; only the first returned row is
                    // used.
                    int totalDays = Convert.ToInt32(dtbl.Rows[0]["Days"].ToString());
                    txtReturnDate.Text = DateTime.Today.AddDays(Convert.ToDouble(totalDays)).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same as the student version but reads the employee loan days; also counts from today.
    /// </summary>
    public void SelectEmployeeDays()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("identity", "SelectDaysForEmployee");
            ht.Add("fy", Session["fy"]);
            dtbl = obj.GetTable("Usp_libMstFineCharge", ht);
            if (dtbl.Rows.Count > 0)
            {
                {
                    int totalDays = Convert.ToInt32(dtbl.Rows[0]["Days"].ToString());
                    txtReturnDate.Text = DateTime.Today.AddDays(Convert.ToDouble(totalDays)).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Rebinds the grid for the typed page. It chooses by RbStudent from the issue popup, while
    /// Prev and Next choose by RbStudentgrd. Only the student grid reads txtPagenoGo; the employee
    /// grid stays on the ViewState page.
    /// </summary>
    protected void btnGo_Click1(object sender, EventArgs e)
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
    /// Loads the chosen employee's issued books into Gridstudentissue; choosing the placeholder
    /// sends ID 0.
    /// </summary>
    protected void DDLEmployees_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridEmpStudentIssuedBook();
        lblMessage.Text = string.Empty;
    }
    /// <summary>
    /// Live search on the issued grid: resets to page 1 and rebinds only when more than four
    /// characters are typed, so one to four characters leave the grid as it was.
    /// </summary>
    protected void txtSearch_TextChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPagenoGo.Text = string.Empty;
        if (txtSearch.Text.Length > 4)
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
    /// <summary>
    /// Runs the same student grid query as BindgrdBookIsssuedStudent but binds no grid; it only
    /// updates lblRecordCount. CountRecord ends at 0 whatever the result, because the assignment
    /// after the if/else overwrites the value stored from the first row.
    /// </summary>
    private void BindgrdBookIsssuedStudent1()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
          
            if (txtPagenoGo.Text != null && txtPagenoGo.Text != string.Empty && txtPagenoGo.Text != "" && txtPagenoGo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPagenoGo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("ClassId", ddlClass.SelectedValue);
            ht.Add("SectionId", ddlSection.SelectedValue);

            ht.Add("Identity", "GridBindStudent");
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            if (dtbl.Rows.Count > 0)
            {
              
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
              
                lblRecordCount.Text = "0";
            }
            // Runs after both branches, replacing any count stored inside the if block.
            ViewState["CountRecord"] = 0;
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;

        }
    }
    /// <summary>
    /// Reads a JSON array of string arrays from the hidden field, where each inner array is one
    /// table row.
    /// </summary>
    protected void SaveData_Click(object sender, EventArgs e)
    {
        string jsonData = hiddenTableData.Value;
        var rowData = JsonConvert.DeserializeObject<List<List<string>>>(jsonData);
        foreach (var columnData in rowData)
        {
            // Each inner list needs at least two entries, or the indexer throws
            // ArgumentOutOfRangeException.
            string column1 = columnData[0];
            string column2 = columnData[1];
        }
    }

    /// <summary>
    /// Adds the currently looked-up book to the borrower's pending list. It applies the same
    /// button-text, permission, borrower, access-number, status and issuable checks as btnSave, but
    /// to one book. A positive count rebinds the pending grid; zero is reported as already
    /// reserved. There is no catch here, so in student mode lblAdmID must hold a number.
    /// </summary>
    protected void btnSaverecord_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        if (btnSaverecord.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {

            // Employee mode passes when any real employee is chosen; student mode needs the typed
            // admission number to equal the looked-up lblAdmno.
            if (txtAdmissionIDEmpID.Text.ToUpper().Equals(lblAdmno.Text.ToUpper()) || DDLEmployees.SelectedIndex > 0)
            {
                if (txtAccesnNo.Text.ToUpper().Equals(lblAccessNo.Text.ToUpper()))
                {
                    if (lblStatus.Text != "Issued")
                    {

                        if (lblIssuable.Text != "No")
                        {
                            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                            Hashtable ht = new Hashtable();
                            // The book is identified by access number and barcode text here, while
                            // the final issue uses the ID stored in each pending grid row.
                            ht.Add("AccessNO", txtAccesnNo.Text.Trim());
                            ht.Add("Barcode", txtbarcode.Text.Trim());
                            ht.Add("IssueDate", txtIssueDate.Text.Trim());
                            // Upper-casing leaves the digits and slashes of a dd/MM/yyyy date as
                            // they were.
                            ht.Add("ReturnDate", txtReturnDate.Text.ToUpper().Trim());

                            if (RbStudent.Checked)
                            {
                                ht.Add("AdmissionIDEmpID", Convert.ToInt32(lblAdmID.Text));
                                ht.Add("IssueFor", "S");
                            }
                            else
                            {
                                ht.Add("AdmissionIDEmpID", Convert.ToInt32(DDLEmployees.SelectedValue));
                                ht.Add("IssueFor", "E");
                            }
                         
                            ht.Add("Identity", "LibSaverecord");
                            // Borrower type is sent as "S" or "E" under IssueFor, unlike btnSave
                            // which sends "Student" or "Employee" under IssueTo.
                            int i = obj.GetExecuteQuery("USP_libTblBookIssue", ht);
                            if (i > 0)
                            {
                                BindSaverecordGrid();
                            }
                            else
                            {
                                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Book Already Reserved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }
                            obj = null;
                            ht = null;
                        }
                        else
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>This Book is Not Issuable.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>This Book is Already Issued.!Try Another..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Invalid AdmissionID OR Access No.! Search to Validate..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Invalid AdmissionID OR Access No.! Search to Validate..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Handles the delete button of a pending row. The row ID comes from CommandArgument; UDELETE
    /// must be "True". After the delete the pending grid is rebound for the current borrower.
    /// </summary>
    protected void grdSaverecord_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "DeleteW")
        {
            lblMessage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                // CommandArgument has to hold a numeric ID, or Convert.ToInt32 throws, and no
                // catch surrounds it here.
                string ID = (e.CommandArgument.ToString());
                DeleteWeData(Convert.ToInt32(ID));
                BindSaverecordGrid();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Rebinds the pending grid for the current borrower: the student's internal ID with "S", or
    /// the chosen employee with "E". Any exception, such as an empty lblAdmID, is swallowed and the
    /// grid keeps its old rows.
    /// </summary>
    private void BindSaverecordGrid()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "BindSaverecord");
            if (RbStudent.Checked)
            {
                ht.Add("AdmissionIDEmpID", Convert.ToInt32(lblAdmID.Text));
                ht.Add("IssueFor", "S");
            }
            else
            {
                ht.Add("AdmissionIDEmpID", Convert.ToInt32(DDLEmployees.SelectedValue));
                ht.Add("IssueFor", "E");
            }
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            grdWorkExpe.DataSource = dtbl;
            grdWorkExpe.DataBind();
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Deletes one pending record by ID. A positive count reports success; zero is shown as "Record
    /// Used". Exceptions from the service are not caught here.
    /// </summary>
    private void DeleteWeData(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();

        ht.Add("ID", ID);
        ht.Add("Identity", "DeleteSaverecord");
        int i = obj.GetExecuteQuery("USP_libTblBookIssue", ht);
        if (i > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        obj = null;
        ht = null;
    }
    /// <summary>
    /// Removes the current borrower's pending records when the issue popup closes. In student mode
    /// an empty lblAdmID sends no borrower keys, only the Identity. In employee mode the
    /// placeholder sends ID 0. The result text goes to lblMessage.
    /// </summary>
    private void saveclick()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        if (RbStudent.Checked)
        {
            if (lblAdmID.Text != "")
            {
                ht.Add("AdmissionIDEmpID", Convert.ToInt32(lblAdmID.Text));
                ht.Add("IssueFor", "S");
            }
        }

        else
        {
            ht.Add("AdmissionIDEmpID", Convert.ToInt32(DDLEmployees.SelectedValue));
            ht.Add("IssueFor", "E");
        }

        ht.Add("Identity", "Deletesaveclick");
        int i = obj.GetExecuteQuery("USP_libTblBookIssue", ht);
        if (i > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        obj = null;
        ht = null;
    }
    /// <summary>
    /// Sends only the Identity, so which pending records go is decided by the procedure, not by any
    /// borrower on the page.
    /// </summary>
    private void DeleteReset()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "DeleteReset");
        int i = obj.GetExecuteQuery("USP_libTblBookIssue", ht);
        if (i > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        obj = null;
        ht = null;
    }
    /// <summary>
    /// Loads the books already issued to the current borrower into Gridstudentissue, by student ID
    /// from lblAdmID or by the chosen employee.
    /// </summary>
    private void BindGridEmpStudentIssuedBook()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "BindGridEmpStudentIssuedBook");

            if (RbStudent.Checked)
            {
                ht.Add("AdmissionIDEmpID", Convert.ToInt32(lblAdmID.Text));
                ht.Add("IssueTo", "Student");
            }

            else
            {
                ht.Add("AdmissionIDEmpID", Convert.ToInt32(DDLEmployees.SelectedValue));
                ht.Add("IssueTo", "Employee");
            }
            dtbl = obj.GetTable("USP_libTblBookIssue", ht);
            if (dtbl.Rows.Count > 0)
            {
                Gridstudentissue.DataSource = dtbl;
                Gridstudentissue.DataBind();
                // This overwrites lblRecordCount and CountRecord, which the main grid's paging
                // also uses, so btnNext pages by this borrower's count until the main grid is
                // rebound.
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                Gridstudentissue.DataSource = dtbl;
                Gridstudentissue.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;

        }
    }
}
