/*
 * Lets staff look up parent login records, filtered by branch, class, section, admission number or
 * student name, father's name and mobile number, and set a new password on any row. Page_Load
 * checks the session and fills the permission flags in ViewState. ADMIN gets all of them as True,
 * and USER gets them from the USP_login lookup. It then binds the branch, grid, class and section
 * lists in that order. Every data call passes a Hashtable of parameters to SmsServicesClient, and
 * the "Identity" entry picks the stored procedure's action. ViewState carries PageNumber,
 * CountRecord and the flags across postbacks, and every paging handler rebinds through
 * BindMainGrid.
 */
using AjaxControlToolkit;
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;

public partial class Control_ParentLoginUser : System.Web.UI.Page
{
    /// <summary>
    /// Gives typed access to the request's profile by casting Context.Profile to DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Without a UserID in session the request is redirected and ends there. Data is bound only on
    /// the first request; postbacks rely on the state kept by ViewState and the controls. A
    /// UserType other than ADMIN or USER binds nothing and leaves AllContent as the markup sets it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Starting page; BindMainGrid falls back to this value whenever txtPageNo is empty
                // or "0".
                ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // BindBranch must run before BindMainGrid and BindClass, because both read
                    // ddlSerachBranch.SelectedValue, which after DataBind is the first branch
                    // returned.
                    BindBranch();
                    BindMainGrid();
                    BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
                    // Fills the section list with every section, not just those of a class, since
                    // no class is chosen yet.
                    BindClassSection();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets UVIEW on each of its paths, so the next line can read
                    // it without a null check.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindMainGrid();
                        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
                        BindClassSection();
                    }
                    else
                    {
                        AllContent.Visible = false;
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
    /// Copies the five flags from the first row of the permission lookup as strings, and later
    /// checks compare them to "True" exactly. No rows, or any exception, sets every flag to
    /// "False", which hides the page in Page_Load.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForCheckPermission = new Hashtable();
            DataTable _dtForCheckPermission = new DataTable();

            _HTForCheckPermission.Add("Identity", "CheckPermission");
            _HTForCheckPermission.Add("UserName", Session["UserName"]);
            _HTForCheckPermission.Add("Password", Session["Password"]);
            _HTForCheckPermission.Add("MenuName", "Parent Portal LoginID");
            // The lookup is keyed by the session's UserName and Password together with this page's
            // menu name.
            _dtForCheckPermission = _SmsService.GetTable("USP_login", _HTForCheckPermission);

            if (_dtForCheckPermission.Rows.Count > 0)
            {
                ViewState["UADD"] = _dtForCheckPermission.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = _dtForCheckPermission.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = _dtForCheckPermission.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = _dtForCheckPermission.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = _dtForCheckPermission.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            _SmsService = null;
            _HTForCheckPermission = null;
            _dtForCheckPermission = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Fills the class filter for one branch. A "Select" row with ID 0 is inserted at index 0, so
    /// SelectedIndex 0 means "no class filter", which BindMainGrid relies on.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForBindClass = new Hashtable();
            DataTable _dtForBindClass = new DataTable();

            _HTForBindClass.Add("Identity", "mstBindClass");
            _HTForBindClass.Add("BranchID", BranchID);

            _dtForBindClass = _SmsService.GetTable("USP_masterBindData", _HTForBindClass);
            DataRow _drForBindClass = _dtForBindClass.NewRow();
            _drForBindClass["Class"] = "Select";
            _drForBindClass["ID"] = "0";
            _dtForBindClass.Rows.InsertAt(_drForBindClass, 0);

            ddlClassSearch.DataSource = _dtForBindClass;
            ddlClassSearch.DataTextField = "Class";
            ddlClassSearch.DataValueField = "ID";
            ddlClassSearch.DataBind();

            _SmsService = null;
            _HTForBindClass = null;
            _dtForBindClass = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Fills the branch list without a placeholder row, so some branch is always selected when rows
    /// come back. Callers convert SelectedValue to an int, so they need at least one branch here.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForBindBranch = new Hashtable();
            DataTable _dtForBindBranch = new DataTable();

            _HTForBindBranch.Add("Identity", "BindBranch");
            _HTForBindBranch.Add("UserID", Session["Userid"].ToString());
            _HTForBindBranch.Add("FY", Session["FY"].ToString());


            _dtForBindBranch = _SmsService.GetTable("Usp_MasterBindData", _HTForBindBranch);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = _dtForBindBranch;
            ddlSerachBranch.DataBind();

            _SmsService = null;
            _HTForBindBranch = null;
            _dtForBindBranch = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }

    }

    /// <summary>
    /// Builds the search parameters from whichever filters are filled, calls USP_ParentLoginUser
    /// and binds the grid. It also stores the total in ViewState["CountRecord"], which btnGo
    /// divides by 10 to find the last page. Omitted keys leave those filters to the procedure's
    /// defaults.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForGrid = new Hashtable();
            DataTable _dtForGrid = new DataTable();

            _HTForGrid.Add("Identity", "GetStudentDetails");
            _HTForGrid.Add("BranchID", ddlSerachBranch.SelectedValue);
            _HTForGrid.Add("FY", Session["FY"]);

            // SelectedIndex 0 is the inserted "Select" row, so only a real class or section adds a
            // filter.
            if (ddlClassSearch.SelectedIndex > 0)
            {
                _HTForGrid.Add("ClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                _HTForGrid.Add("SectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
            }

            // The single search box is sent as both AdmissionNo and StudentName, so one text can
            // match either field.
            if (txtSearchAdmissionNo.Text != null && txtSearchAdmissionNo.Text != string.Empty && txtSearchAdmissionNo.Text != "")
            {
                _HTForGrid.Add("AdmissionNo", txtSearchAdmissionNo.Text);
                _HTForGrid.Add("StudentName", txtSearchAdmissionNo.Text);
            }

            // A typed page wins over ViewState. For example, txtPageNo "3" sends 3, while "" or
            // "0" sends ViewState["PageNumber"].
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                _HTForGrid.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                _HTForGrid.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            if (txtSearchFatherName.Text != null && txtSearchFatherName.Text != string.Empty && txtSearchFatherName.Text != "")
            {
                _HTForGrid.Add("ParentName", txtSearchFatherName.Text);
            }

            if (txtSearchMobileNo.Text != null && txtSearchMobileNo.Text != string.Empty && txtSearchMobileNo.Text != "")
            {
                _HTForGrid.Add("ParentMobileNo", txtSearchMobileNo.Text);
            }
            _dtForGrid = _SmsService.GetTable("USP_ParentLoginUser", _HTForGrid);
            if (_dtForGrid.Rows.Count > 0)
            {
                grdGenerateAppPin.DataSource = _dtForGrid;
                grdGenerateAppPin.DataBind();
                // The total comes from the result's count column, not Rows.Count, and is kept for
                // the paging handlers.
                lblRecordCount.Text = _dtForGrid.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = _dtForGrid.Rows[0]["count"];
            }
            else
            {
                // An empty result still binds, so the grid clears instead of showing the previous
                // search.
                grdGenerateAppPin.DataSource = _dtForGrid;
                grdGenerateAppPin.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            _SmsService = null;
            _HTForGrid = null;
            _dtForGrid = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Only the section list follows the class; the grid is not refreshed until a search or page
    /// change.
    /// </summary>
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSectionWise();
    }
    /// <summary>
    /// Walks every posted form key. It blanks any page-level TextBox it finds and clears the
    /// selection of any DropDownList.
    /// </summary>
    private void Clear()
    {
        foreach (string ctrl in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(ctrl);
            if (c is TextBox)
            {
                TextBox _AutoComboBox = (TextBox)c;
                _AutoComboBox.Text = string.Empty;
            }
            else if (c is DropDownList)
            {
                DropDownList _DropDownList = (DropDownList)c;
                _DropDownList.SelectedIndex = -1;
            }

        }
    }

    /// <summary>
    /// Loads the sections of the selected class for the current session year, with the same
    /// "Select"/0 placeholder at index 0. It shares ddlSectionSearch with BindClassSection, so
    /// whichever ran last decides the list.
    /// </summary>
    private void BindClassSectionWise()
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForBindClassSectionWise = new Hashtable();
            DataTable _dtForBindClassSectionWise = new DataTable();

            _HTForBindClassSectionWise.Add("Identity", "SectionClassWise");
            _HTForBindClassSectionWise.Add("ClassID", ddlClassSearch.SelectedValue);
            _HTForBindClassSectionWise.Add("FY", Session["FY"]);
            _dtForBindClassSectionWise = _SmsService.GetTable("Usp_MasterBindData", _HTForBindClassSectionWise);
            DataRow _drForBindClass = _dtForBindClassSectionWise.NewRow();
            _drForBindClass["Section"] = "Select";
            _drForBindClass["ID"] = "0";
            _dtForBindClassSectionWise.Rows.InsertAt(_drForBindClass, 0);

            ddlSectionSearch.DataSource = _dtForBindClassSectionWise;
            ddlSectionSearch.DataTextField = "Section";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();


            _SmsService = null;
            _HTForBindClassSectionWise = null;
            _dtForBindClassSectionWise = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Loads every row of the Section table through the generic "mstBindDD" lookup and shows
    /// FullName. The "Select"/0 row keeps index 0 as "no section filter".
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForBindClassSection = new Hashtable();
            DataTable _dtForBindClassSection = new DataTable();

            _HTForBindClassSection.Add("Identity", "mstBindDD");
            _HTForBindClassSection.Add("TableName", "Section");
            _dtForBindClassSection = _SmsService.GetTable("Usp_MasterBindData", _HTForBindClassSection);
            DataRow _drForBindClass = _dtForBindClassSection.NewRow();
            _drForBindClass["FullName"] = "Select";
            _drForBindClass["ID"] = "0";
            _dtForBindClassSection.Rows.InsertAt(_drForBindClass, 0);

            ddlSectionSearch.DataSource = _dtForBindClassSection;
            ddlSectionSearch.DataTextField = "FullName";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();

            _SmsService = null;
            _HTForBindClassSection = null;
            _dtForBindClassSection = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Jumps to a typed page only if it does not pass the last page. For example, CountRecord 45
    /// gives 45/10 = 4.5, ceiling 5, so page 5 loads and page 6 is ignored. Non-numeric text throws
    /// inside the try, and its message is shown.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pagecount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pagecount1 = Math.Ceiling(pagecount);
                if (pagecount1 >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Clears txtPageNo so BindMainGrid uses the decremented ViewState value. Page 1 is the floor.
    /// </summary>
    protected void imgPrev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }


    /// <summary>
    /// Clears txtPageNo for the same reason as imgPrev, so the new ViewState page is what
    /// BindMainGrid sends.
    /// </summary>
    protected void imgNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double pagecount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double p_c = Math.Ceiling(pagecount);
            if (p_c > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = Server.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Registers the alert through ScriptManager so it runs after partial postbacks as well. The
    /// fixed key "Confirmation" means only the first such script in a request is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string alert = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", alert, true);
    }
    /// <summary>
    /// A new search restarts at page 1 and drops any typed page, so the new filters are not applied
    /// to a stale page number.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }

    /// <summary>
    /// Renders each row's ShowPassword box as a password input, so values stay masked until the
    /// row's checkbox changes the type.
    /// </summary>
    protected void grdGenerateAppPin_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkbox = (CheckBox)e.Row.FindControl("Password");
            TextBox txtbox = (TextBox)e.Row.FindControl("ShowPassword");

            txtbox.Attributes["type"] = "password";
        }
    }



    /// <summary>
    /// Acts only when UEDIT is "True". For VIEW, the argument is the record ID, and the new
    /// password is read from the clicked button's own row. The 25-character limit is checked before
    /// GenerateAppPin trims, so surrounding spaces count toward it.
    /// </summary>
    protected void grdGenerateAppPin_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");

        if (ViewState["UEDIT"].ToString() == "True")
        {
            if (e.CommandName == "VIEW")
            {
                int ID = Convert.ToInt32(e.CommandArgument);
                ImageButton imgBtn = (ImageButton)e.CommandSource;
                GridViewRow grdRow = imgBtn.NamingContainer as GridViewRow;
                string Pass = ((TextBox)grdRow.FindControl("ShowPassword")).Text;
                var length = Pass.Length;
                if (length <= 25)
                {
                    GenerateAppPin(ID, Pass);
                    BindMainGrid();
                }
                else
                {
                    ShowMessage("Password Must be less than or equal to 25 character");
                }
            }
            else
            {
                ShowMessage("Permission Denied....");
            }
        }

    }



    /// <summary>
    /// Sends the trimmed password with the "Updatepassword" action through GetExecuteQuery. It
    /// reports success when the returned count is above zero.
    /// </summary>
    private void GenerateAppPin(int ID, string password)
    {
        try
        {
            SmsServicesClient _SmsService = new SmsServicesClient();
            Hashtable _HTForGenerateAppPin = new Hashtable();
            DataTable _dtForGenrerateAppPin = new DataTable();

            _HTForGenerateAppPin.Add("ID", ID);
            _HTForGenerateAppPin.Add("Password", password.Trim());
            _HTForGenerateAppPin.Add("Identity", "Updatepassword");
            int count = _SmsService.GetExecuteQuery("USP_ParentLoginUser", _HTForGenerateAppPin);
            if (count > 0)
            {
                ShowMessage("Password Updated Successfully ");
            }
            else
            {
                ShowMessage("Password Not  Updated ");
            }
            _SmsService = null;
            _HTForGenerateAppPin = null;
        }
        catch (Exception)
        {
        }
    }



    /// <summary>
    /// The checkbox's NamingContainer is its grid row, which lets it find that row's ShowPassword
    /// box. Checked shows the value as plain text; unchecked masks it again.
    /// </summary>
    protected void Password_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox chk = (CheckBox)sender;
        GridViewRow row = (GridViewRow)chk.NamingContainer;

        TextBox txt = (TextBox)row.FindControl("ShowPassword");


        if (chk.Checked)
        {
            txt.Attributes["type"] = "text";
        }
        else
        {
            txt.Attributes["type"] = "Password";
        }

        int index = Convert.ToInt32(row.RowIndex);
    }
    /// <summary>
    /// A branch change resets to page 1 and rebinds the class list for the new branch. That drops
    /// any old class choice. The section list goes back to all sections before the grid reloads
    /// with the new branch.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
        BindClassSection();
        BindMainGrid();
    }
}
