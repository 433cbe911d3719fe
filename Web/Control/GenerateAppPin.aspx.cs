/*
 * Lets a logged-in user page through students filtered by branch, class, section, admission
 * number, parent name or mobile, parent type and app-install status, and generate app PINs for one
 * row or for all at once. Every data call builds a Hashtable whose "Identity" entry picks the
 * operation and sends it through SmsServicesClient to a stored procedure. Rights live in ViewState
 * keys UADD to UVIEW. They are set once on the first load and later read by the grid row command
 * and the generate-all button. Paging state is ViewState "PageNumber" and "CountRecord":
 * BindMainGrid writes the count, and the navigation handlers read both values. BindBranch must run
 * before BindClass and BindMainGrid, because both read the branch dropdown's selection.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Web.Security;
using WebService;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI;

/// <summary>
/// Implementing IRequiresSessionState gives the handler read-write session access, which the code
/// needs for UserID, UserType, UserName, Password and FY.
/// </summary>
public class Control_GenerateAppPin : System.Web.UI.Page, IRequiresSessionState
{
    #region CONTROLS
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected DropDownList ddlSerachBranch;
    protected TextBox txtSearchAdmissionNo;
    protected TextBox txtSearchFatherName;
    protected TextBox txtSearchMobileNo;
    protected DropDownList ddlClassSearch;
    protected DropDownList ddlSectionSearch;
    protected ImageButton ImgSearch;
    protected DropDownList ddlParent;
    protected RadioButton rbNotInstall;
    protected Label lblNotInstall;
    protected RadioButton rbInstall;
    protected Label lblInstall;
    protected Button btngenerateAll;
    protected Label lblSearchMeassage;
    protected GridView grdGenerateAppPin;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected Label lblMessage;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    /// Exposes the request's profile cast to the default profile type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion

    #region PAGE LOAD METHOD
    /// <summary>
    /// Without a UserID in session the user is redirected to login, and passing true ends the
    /// response at once. Everything else runs only on the first GET, because later postbacks keep
    /// the lists, grid and rights in ViewState. A UserType other than ADMIN or USER binds nothing
    /// and shows no message.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page one. BindMainGrid falls back to this value whenever the
                // page box is empty.
                this.ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without a service call.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // BindBranch runs first because the next two calls read
                    // ddlSerachBranch.SelectedValue. The branch list has no placeholder, so its
                    // first branch is already selected.
                    BindBranch();
                    BindMainGrid();
                    BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
                    BindClassSection();
                }
                else
                {
                    if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // CheckPermission always writes UVIEW, including on failure, so the
                        // ToString below has a value to read.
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
                            // The denial is written into lblContentMessage as raw HTML overlay
                            // markup.
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                "<h4>Permission Denied...You can't see the Page!</h4>" +
                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                "</div></div>";
                        }
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }            
    }
    #endregion

   

    #region  METHODS
    /// <summary>
    /// Asks the login procedure for this user's rights on the menu entry named below, sending the
    /// session credentials. The rights are copied from the first returned row as strings, so later
    /// checks compare them with the literal "True". An empty result or any exception sets all five
    /// rights to "False", which denies everything.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();

            Hashtable htable = new Hashtable();
            DataTable dTable = new DataTable();
            htable.Add("Identity", "CheckPermission");
            htable.Add("UserName", Session["UserName"]);
            htable.Add("Password", Session["Password"]);
            htable.Add("MenuName", "Generate Student AppPin");
            dTable = objService.GetTable("USP_login", htable);
            if (dTable.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dTable.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dTable.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dTable.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dTable.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dTable.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            objService = null;
            htable = null;
            dTable = null;
        }
        catch (Exception e1)
        {
            this.ViewState["UADD"] = "False";
            this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False";
            this.ViewState["UPRINT"] = "False";
            this.ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// Fills the class filter for one branch. A "Select" row with ID 0 is inserted at index 0, so
    /// SelectedIndex 0 means "no class filter" in BindMainGrid. The returned table must have
    /// "Class" and "ID" columns. Otherwise the row assignment throws, and the error text is shown
    /// in the search message label.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dTable = new DataTable();
            htable.Add("Identity", "mstBindClass");
            htable.Add("BranchID", BranchID);
            dTable = objService.GetTable("USP_masterBindData", htable);
            DataRow row = dTable.NewRow();
            row["Class"] = "Select";
            row["ID"] = "0";
            dTable.Rows.InsertAt(row, 0);
            ddlClassSearch.DataSource = dTable;
            ddlClassSearch.DataTextField = "Class";
            ddlClassSearch.DataValueField = "ID";
            ddlClassSearch.DataBind();
            objService = null;
            htable = null;
            dTable = null;
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// Fills the branch list for the session user and financial year, using ShortCode as text and
    /// ID as value. No placeholder is added, so a real branch is always selected when any are
    /// returned. With an empty result SelectedValue is empty, and the Convert.ToInt32 calls made on
    /// it would throw.
    /// </summary>
    private void BindBranch()
    {

        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            System.Data.DataTable dtable = new System.Data.DataTable();
            htable.Add("Identity", "BindBranch");
            htable.Add("UserID", Session["Userid"].ToString());
            htable.Add("FY", Session["FY"].ToString());
            dtable = objService.GetTable("Usp_MasterBindData", htable);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dtable;
            ddlSerachBranch.DataBind();
            objService = null;
            htable = null;
            dtable = null;
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// Builds the search from the current filters and binds one page of results. Optional keys are
    /// added only when their filter is set, so an absent key means "no filter" for the procedure.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dTable = new DataTable();
            htable.Add("Identity", "GridBindStudentDetails");
            htable.Add("BranchID", ddlSerachBranch.SelectedValue);
            htable.Add("FY", Session["FY"]);
            if (ddlClassSearch.SelectedIndex > 0)
            {
                htable.Add("ClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                htable.Add("SectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
            }
            // Blank text sends no filter. Non-blank text is sent as both AdmissionNo and
            // StudentName, so one box searches either field.
            if (txtSearchAdmissionNo.Text != null && txtSearchAdmissionNo.Text != "" && txtSearchAdmissionNo.Text != "" && txtSearchAdmissionNo.Text != "")
            {
                htable.Add("AdmissionNo", txtSearchAdmissionNo.Text);
                htable.Add("StudentName", txtSearchAdmissionNo.Text);
            }

            // A typed page number other than "0" wins over the stored one. For example, with "3"
            // in the box and ViewState PageNumber 1, page 3 is requested. Text that is not a
            // number throws, and the exception text is shown.
            if (txtPageNo.Text != null && txtPageNo.Text != "" && txtPageNo.Text != "" && txtPageNo.Text != "" && txtPageNo.Text!="0")
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            if (txtSearchFatherName.Text != null && txtSearchFatherName.Text != "" && txtSearchFatherName.Text != "" && txtSearchFatherName.Text != "")
            {
                htable.Add("ParentName", txtSearchFatherName.Text);
            }
            if (txtSearchMobileNo.Text != null && txtSearchMobileNo.Text != "" && txtSearchMobileNo.Text != "" && txtSearchMobileNo.Text != "")
            {
                htable.Add("ParentMobileNo", txtSearchMobileNo.Text);
            }
            // Both branches send the dropdown's value, so ParentType is the selected value either
            // way.
            if (ddlParent.SelectedItem.Text == "Father")
            {
                htable.Add("ParentType", ddlParent.SelectedValue);
            }
            else
            {
                htable.Add("ParentType", ddlParent.SelectedValue);
            }
            // Install status is read only from rbInstall. Anything else counts as NOTINSTALL.
            if (rbInstall.Checked == true)
            {
                htable.Add("InstallType", "INSTALL");
            }
            else
            {
                htable.Add("InstallType", "NOTINSTALL");
            }

            dTable = objService.GetTable("USP_tblGenerateAppPinZ", htable);
            // The first row's "count" column carries the total number of matches, not the page
            // size. It is stored for the paging handlers. An empty result records 0 and still
            // rebinds, which clears rows left from an earlier search.
            if (dTable.Rows.Count > 0)
            {
                grdGenerateAppPin.DataSource = dTable;
                grdGenerateAppPin.DataBind();
                lblRecordCount.Text = dTable.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dTable.Rows[0]["count"];

            }
            else
            {
                grdGenerateAppPin.DataSource = dTable;
                grdGenerateAppPin.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            objService = null;
            htable = null;
            dTable = null;
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// Page state is reset, then the sections for the chosen class are loaded. Rebinding them puts
    /// the section back on "Select", so the grid is filtered by class alone.
    /// </summary>
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindClassSectionWise();
        BindMainGrid();
    }

    /// <summary>
    /// Walks the posted form keys and looks each one up as a page-level control. Keys that resolve
    /// to no TextBox or DropDownList are skipped. Setting SelectedIndex to -1 clears the selection,
    /// so the list falls back to its first item.
    /// </summary>
    private void Clear()
    {
        foreach (String item in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(item);
            if (c is TextBox)
            {
                TextBox txt = (TextBox)c;
                txt.Text = string.Empty;
            }
            else if (c is DropDownList)
            {
                DropDownList ddl = (DropDownList)c;
                ddl.SelectedIndex = -1;
            }
        }
    }
    /// <summary>
    /// Loads the sections for the selected class and financial year, using the "Section" column as
    /// text and prepending the same "Select"/0 placeholder as the class list.
    /// </summary>
    private void BindClassSectionWise()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dTable = new DataTable();
            htable.Add("Identity", "SectionClassWise");
            htable.Add("ClassID", ddlClassSearch.SelectedValue);
            htable.Add("FY", Session["FY"]);
            dTable = objService.GetTable("Usp_MasterBindData", htable);
            DataRow row = dTable.NewRow();
            row["Section"] = "Select";
            row["ID"] = "0";
            dTable.Rows.InsertAt(row, 0);
            ddlSectionSearch.DataSource = dTable;
            ddlSectionSearch.DataTextField = "Section";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();
            objService = null;
            htable = null;
            dTable = null;
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// Loads every section from the master table through "mstBindDD", with "FullName" as text. It
    /// is used when no class narrows the list.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dTable = new DataTable();
            htable.Add("Identity", "mstBindDD");
            htable.Add("TableName", "Section");
            dTable = objService.GetTable("Usp_MasterBindData", htable);
            DataRow row = dTable.NewRow();
            row["FullName"] = "Select";
            row["ID"] = "0";
            dTable.Rows.InsertAt(row, 0);
            ddlSectionSearch.DataSource = dTable;
            ddlSectionSearch.DataTextField = "FullName";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();
            objService = null;
            htable = null;
            dTable = null;
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// Jumps to a typed page only if that page exists. Ten rows per page are assumed. For example,
    /// CountRecord 23 gives ceiling(2.3) = 3 pages: typing 3 loads page 3, while typing 4 does
    /// nothing and leaves the label unchanged.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != "" && txtPageNo.Text != "" && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double res1 = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double res = Math.Ceiling(res1);
                if (res >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = "";
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
               "<h4>Can't go by Zero(0) or blank text.</h4>" +
               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
               "</div></div>";
            }
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// The page box is cleared so BindMainGrid uses the ViewState page. Going back happens only
    /// from page 2 or higher.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }
    /// <summary>
    /// Advances only when the ceiling of CountRecord divided by the current page number is above
    /// 10. For example, with 25 records, page 1 gives 25 and page 2 gives 13, so both advance. Page
    /// 3 gives 9 and stops. With 20 records, page 2 gives exactly 10, so it stays there.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double res1 = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double res = Math.Ceiling(res1);
            if (res > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception e1)
        {
            lblSearchMeassage.Text = e1.Message;
        }
    }

    /// <summary>
    /// The message goes unescaped inside single quotes in a JavaScript alert, so it must not
    /// contain a quote or line break. Every shown caller passes fixed text or a number. All calls
    /// share the key "Confirmation", so only the first alert registered in a postback is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }
    #endregion
    /// <summary>
    /// The "VIEW" command generates a PIN for the row whose ID comes in the command argument, and
    /// it needs the add right. The row ID is kept in ViewState. The grid is rebound here as well,
    /// which covers the duplicate-mobile and exception paths, where GenerateAppPin does not rebind.
    /// </summary>
    protected void grdGenerateAppPin_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");
        if (e.CommandName == "VIEW")
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                String ID = e.CommandArgument.ToString();
                this.ViewState["ID"] = ID;
                GenerateAppPin(Convert.ToInt32(ID));
                BindMainGrid();
            }
            else
            {
                ShowMessage("Permission Denied...");
            }
        }
    }
    /// <summary>
    /// Asks the procedure to generate a PIN for one row in the selected branch and year. The
    /// returned code chooses the alert: 10 reports a duplicate mobile number, 11 reports success,
    /// and any other value reports failure. Any exception is discarded with no message to the user.
    /// </summary>
    private void GenerateAppPin(int ID)
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dTable = new DataTable();

            htable.Add("ID", ID);
            htable.Add("Identity", "GeneratePin");
            htable.Add("BranchID", ddlSerachBranch.SelectedValue);
            htable.Add("FY", Session["FY"]);
            if (ddlParent.SelectedItem.Text == "Father")
            {
                htable.Add("ParentType", ddlParent.SelectedValue);
            }
            else
            {
                htable.Add("ParentType", ddlParent.SelectedValue);
            }

            int pResult = objService.GetExecuteQueryWithReturnID("USP_tblGenerateAppPinZ", htable);
            if (pResult == 10)
            {
                ShowMessage("Pin not generated, duplicate mobile no found, use another mobile no.");
            }
            else if (pResult == 11)
            {
                ShowMessage("PIN Generated Successfully.Your PIN is your Mobile No last four Digit");
                BindMainGrid();
            }
            else
            {
                ShowMessage("PIN Not Generated Successfully.");
                BindMainGrid();
            }
            objService = null;
            htable = null;

        }
        catch (Exception)
        {

        }
    }


    /// <summary>
    /// Unlike the dropdown handlers, the install-status handlers keep the current page number and
    /// any typed page.
    /// </summary>
    protected void rbInstall_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
    protected void rbNotInstall_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
    protected void ddlParent_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
    /// <summary>
    /// Reads the value at position 11 of each data row, so the grid's source column order must stay
    /// fixed. A non-empty value disables the row's imgbtnView1 button and restyles it, so a row
    /// that already has a value cannot be sent to generation again. The template must contain that
    /// button, or the cast result is null and the next line throws.
    /// </summary>
    protected void grdGenerateAppPin_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drvEmployee = (DataRowView)e.Row.DataItem;
            string pin = drvEmployee[11].ToString();
            if (pin == "")
            {
                return;
            }
            ImageButton buttonDelete = (ImageButton)e.Row.FindControl("imgbtnView1");
            buttonDelete.Enabled = false;
            buttonDelete.CssClass = "disabledImageButton";
        }
    }
    /// <summary>
    /// Reloads the classes for the new branch and resets sections to the full list before
    /// searching. Both rebinds select "Select", so only the branch filters the new results.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
        BindClassSection();
        BindMainGrid();
    }
    protected void ddlSectionSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
    protected void grdGenerateAppPin_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void btngenerate_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Generation for many rows at once needs the add right. Only FY and ParentType are sent, and
    /// no branch, class or search filters. A positive return is shown as the number of parents
    /// affected. Zero or less reports failure, and any exception is discarded silently without
    /// rebinding.
    /// </summary>
    protected void btngenerateAll_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            try
            {
                SmsServicesClient objService = new SmsServicesClient();
                Hashtable htable = new Hashtable();
                DataTable dTable = new DataTable();
                htable.Add("Identity", "GenerateAll");
                htable.Add("FY", Session["FY"]);
                if (ddlParent.SelectedItem.Text == "Father")
                {
                    htable.Add("ParentType", ddlParent.SelectedValue);
                }
                else
                {
                    htable.Add("ParentType", ddlParent.SelectedValue);
                }
                int pResult = objService.GetExecuteQuery("USP_tblGenerateAppPinZ", htable);
                if (pResult > 0)
                {
                    ShowMessage(pResult + " Parents " + " PIN Generated Successfully. PIN is Mobile No last four Digit");
                    BindMainGrid();
                }
                else
                {
                    ShowMessage("PIN Not Generated ");
                    BindMainGrid();
                }
                objService = null;
                htable = null;
            }
            catch (Exception)
            {
            }
        }
        else
        {
            ShowMessage("Permission Denied.... ");
        }
    }
}
