/*
 * Lists students with their parents for a chosen branch, class, section and install state, one
 * page at a time, and lets a user generate an app PIN for a listed row. Each filter handler resets
 * ViewState["PageNumber"] to 1, clears the page box and calls BindMainGrid. BindMainGrid gathers
 * the current filters into one request to USP_tblGenerateAppPin and stores the returned total in
 * ViewState["CountRecord"]. The paging handlers read that total and the current page to decide
 * whether to move. Access follows the session user type: admins get every permission flag, users
 * get the flags loaded by CheckPermission, and only a "True" view flag shows the content.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;

public partial class Control_SchoolAppParent : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {

            if (!IsPostBack)
            {
                // Paging starts at page 1. BindMainGrid falls back to this value whenever the page
                // box is empty or holds "0".
                this.ViewState["PageNumber"] = 1;
                // Session["UserType"] must be set whenever UserID is. A type other than ADMIN or
                // USER binds nothing and shows no message.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch runs first because BindClass and BindMainGrid both read the
                    // branch list's selection. The grid is bound before the class and section
                    // lists are filled, so its first query carries no ClassID or SectionID filter.
                    BindBranch();
                    BindMainGrid();
                    BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
                    BindClassSection();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // CheckPermission fills UVIEW in every path, with "False" on no rows or on an
                    // error, so this lookup always finds a value.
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
                        // A denied user gets only this overlay, and none of the lists or the grid
                        // are bound.
                        this.lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                                          "<h4>" +
                                            "Permission Denied...You can't see the Page!" +
                                          "</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                        "</div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response at the redirect, so nothing after it runs for a user
            // with no session.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #region Check Permission
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable dt = new DataTable();
            // The flags are looked up for the Admission menu using the session's user name and
            // password. Only the first returned row is read.
            hshtable.Add("Identity", "CheckPermission");
            hshtable.Add("UserName", Session["UserName"]);
            hshtable.Add("Password", Session["Password"]);
            hshtable.Add("MenuName", "Admission");
            dt = sc.GetTable("USP_login", hshtable);
            if (dt.Rows.Count > 0)
            {
                // Each flag is kept as the column's text, so only the exact text "True" grants a
                // right in this page's comparisons. A boolean column's ToString gives "True" or
                // "False".
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // With no matching row, every right is denied, which makes Page_Load show the
                // permission overlay.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            sc = null;
            hshtable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = ex.Message;
        }
    }
    #endregion

    #region Bind


    #region BindClass
    private void BindClass(int BranchID)
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable dt = new DataTable();
            hshtable.Add("Identity", "mstBindClass");
            hshtable.Add("BranchID", BranchID);
            // The returned table must have Class and ID columns, or the placeholder row below
            // throws and the catch shows the message.
            dt = sc.GetTable("USP_masterBindData", hshtable);
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            // A "Select" row with ID 0 is put at index 0. A SelectedIndex above 0 in BindMainGrid
            // therefore always means a real class.
            dt.Rows.InsertAt(dr, 0);
            ddlClassSearch.DataSource = dt;
            ddlClassSearch.DataTextField = "Class";
            ddlClassSearch.DataValueField = "ID";
            ddlClassSearch.DataBind();
            sc = null;
            hshtable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    #endregion

    #region BindBranch

    /// <summary>
    /// Get List of branch from database
    /// </summary>

    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable dt = new DataTable();
            hshtable.Add("Identity", "BindBranch");
            hshtable.Add("UserID", Session["Userid"].ToString());
            dt = sc.GetTable("Usp_MasterBindData", hshtable);
            //Assign Branch Data to Drop Down
            ddlSerachBranch.DataTextField = "ShortCode";
            // No placeholder row is added here. The first returned branch is selected by default,
            // so every grid query is limited to one branch.
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            sc = null;
            hshtable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    #endregion

    #region Bind Grid

    /// <summary>
    /// Bind main Grid data.
    /// </summary> 
    private void BindMainGrid()
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable dt = new DataTable();
            // The request is built from the current filters. Optional filters are added only when
            // set, so an absent key leaves that filter out of the query.
            hshtable.Add("Identity", "GridBindStudentDetails");
          
            hshtable.Add("BranchID", ddlSerachBranch.SelectedValue);
            hshtable.Add("FY", Session["FY"]);
            // Index 0 is the "Select" placeholder, so it adds no ClassID. An empty list has index
            // -1 and adds none either.
            if (ddlClassSearch.SelectedIndex > 0)
            {
                hshtable.Add("ClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                hshtable.Add("SectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
            }
            if (txtSearchAdmissionNo.Text != null && txtSearchAdmissionNo.Text != string.Empty && txtSearchAdmissionNo.Text != "")
            {
                // One search box supplies both AdmissionNo and StudentName, so the same text can
                // match either field.
                hshtable.Add("AdmissionNo", txtSearchAdmissionNo.Text);
                hshtable.Add("StudentName", txtSearchAdmissionNo.Text);
            }
            // A typed page number wins over ViewState["PageNumber"], and blank or "0" falls back
            // to it. Non-numeric text throws in Convert.ToInt32, and the catch shows its message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hshtable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hshtable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            if (txtSearchFatherName.Text != null && txtSearchFatherName.Text != string.Empty && txtSearchFatherName.Text != "")
            {
                hshtable.Add("ParentName", txtSearchFatherName.Text);
            }
            if (txtSearchMobileNo.Text != null && txtSearchMobileNo.Text != string.Empty && txtSearchMobileNo.Text != "")
            {
                hshtable.Add("ParentMobileNo", txtSearchMobileNo.Text);
            }
            if (ddlParent.SelectedItem.Text == "Father")
            { hshtable.Add("ParentType", ddlParent.SelectedValue); }
            else
            { hshtable.Add("ParentType", ddlParent.SelectedValue); }
            // Only rbInstall is read. When it is unchecked, the request asks for NOTINSTALL rows.
            if (rbInstall.Checked)
            { hshtable.Add("InstallType", "INSTALL"); }
            else
            { hshtable.Add("InstallType", "NOTINSTALL"); }
            dt = sc.GetTable("USP_tblGenerateAppPin", hshtable);
            if (dt.Rows.Count > 0)
            {
                grdGenerateAppPin.DataSource = dt;
                grdGenerateAppPin.DataBind();
                // The total is read from the count column of the first row and kept in
                // ViewState["CountRecord"] for btnGo and imgNext. With no rows, both fall to 0.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdGenerateAppPin.DataSource = dt;
                grdGenerateAppPin.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            sc = null;
            hshtable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }

    }

    #endregion
    #endregion

    #region Search
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clearing the page box matters here. A leftover number in txtPageNo would override page 1
        // in BindMainGrid.
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        // The section list is refilled for the chosen class before the grid binds.
        BindClassSectionWise();
        BindMainGrid();
    }

    /// <summary>
    /// Clear Detail
    /// </summary>
    private void Clear()
    {
        // Walks every posted form key and looks it up as a control on the page. Text boxes are
        // emptied and drop-down lists lose their selection. Keys that match no control, and
        // controls of any other type, are skipped.
        foreach (string key in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(key);

            if (c is TextBox)
            {
                TextBox txtbox = (TextBox)c;
                txtbox.Text = string.Empty;
            }
            else if (c is DropDownList)
            {
                DropDownList ddl = (DropDownList)c;
                ddl.SelectedIndex = -1;
            }
        }

    }
    private void BindClassSectionWise()
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable dt = new DataTable();
            // Loads the sections of the chosen class for the session's financial year. The same
            // "Select"/0 placeholder goes at index 0, so BindMainGrid sends no SectionID for it.
            hshtable.Add("Identity", "SectionClassWise");
            hshtable.Add("ClassID", ddlClassSearch.SelectedValue);
            hshtable.Add("FY", Session["FY"]);
            dt = sc.GetTable("Usp_MasterBindData", hshtable);
            DataRow dr = dt.NewRow();
            dr["Section"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSectionSearch.DataSource = dt;
            ddlSectionSearch.DataTextField = "Section";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();
            sc = null;
            hshtable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    private void BindClassSection()
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable dt = new DataTable();
            // On first load the section list holds every row of the Section table, shown by
            // FullName, before any class is picked. Picking a class replaces it through
            // BindClassSectionWise.
            hshtable.Add("Identity", "mstBindDD");
            hshtable.Add("TableName", "Section");
            dt = sc.GetTable("Usp_MasterBindData", hshtable);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSectionSearch.DataSource = dt;
            ddlSectionSearch.DataTextField = "FullName";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();
            sc = null;
            hshtable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    #endregion



    #region Paging/Navigation
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // The label is shown here, and the Prev and Next handlers hide it again.
        this.lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages hold 10 records. A total of 35 gives 3.5, rounded up to 4, so pages 1 to 4
                // are accepted. A larger number leaves the grid unchanged and shows no message.
                double RecordCount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double value = Math.Ceiling(RecordCount);
                if (value >= Convert.ToInt32(txtPageNo.Text))
                {

                    this.lblSearchMeassage.Text = string.Empty;
                    // The accepted page is also stored in ViewState, so Prev and Next continue
                    // from it after the page box is cleared.
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    this.BindMainGrid();
                }
            }
            else
            {
                this.lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                                          "<h4>" +
                                            "Can't go by Zero(0) or blank text." +
                                          "</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                        "</div></div>";
            }
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }

    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            // The page box is cleared before BindMainGrid runs so the new ViewState page is used.
            // Moving back stops at page 1.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) - 1);
                this.BindMainGrid();
            }

        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }

    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Moves forward while the total divided by the current page, rounded up, is above 10.
            // A total of 25 moves on from page 1 (25) and page 2 (13) and stops at page 3 (9). A
            // missing total converts to 0 and never moves.
            double RecordCount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double value = Math.Ceiling(RecordCount);
            if (value > 10)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) + 1);
                this.BindMainGrid();
            }

        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    #endregion

    #region Show Message
    /// <summary>
    /// Use for Show Message 
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + msg + "');";
        // The script is registered under the fixed key "Confirmation", so a second call in the
        // same response is ignored and only the first message shows.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    #endregion

    #region Row Command
    protected void grdGenerateAppPin_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");
        if (e.CommandName == "VIEW")
        {
            // The command argument carries the row's record ID. The grid is rebound after the PIN
            // request, so the row is drawn again from fresh data.
            string id = e.CommandArgument.ToString();
            ViewState["ID"] = id;
            GenerateAppPin(Convert.ToInt32(id));
            BindMainGrid();
        }
    }

    private void GenerateAppPin(int ID)
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hshtable = new Hashtable();
            DataTable Dt = new DataTable();
            // The request carries the record ID with the current branch, financial year and parent
            // type. A positive result reports success, zero reports failure, and a negative result
            // shows nothing.
            hshtable.Add("ID", ID);
            hshtable.Add("Identity", "GeneratePin");
            hshtable.Add("BranchID", ddlSerachBranch.SelectedValue);
            hshtable.Add("FY", Session["FY"]);

            if (ddlParent.SelectedItem.Text=="Father")
            { hshtable.Add("ParentType", ddlParent.SelectedValue); }
            else
            { hshtable.Add("ParentType", ddlParent.SelectedValue); }
          
            int value = sc.GetExecuteQuery("USP_tblGenerateAppPin", hshtable);
            if (value > 0)
            {
                ShowMessage("PIN Generated Successfully. ");
            }
            else if (value == 0)
            {
                ShowMessage("PIN Generation Not Successfully.");
            }
            sc = null;
            hshtable = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    #endregion

    protected void rbInstall_CheckedChanged(object sender, EventArgs e)
    {
        // Both radio handlers reset to page 1 and rebind, because BindMainGrid reads the install
        // choice from rbInstall.
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }

    protected void rbNotInstall_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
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

    protected void grdGenerateAppPin_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView view = (DataRowView)e.Row.DataItem;
            // Column 11 of the bound row decides the view button. An empty or DBNull value leaves
            // imgbtnView1 enabled; any other value disables it and applies the disabledImageButton
            // style. This index depends on the procedure keeping its column order.
            string Status = view[11].ToString();
            if (Status == "")
            {
                return;//Exit this event.
            }
            else
            {
                ImageButton imgbtn = (ImageButton)e.Row.FindControl("imgbtnView1");
                imgbtn.Enabled = false;
                imgbtn.CssClass = "disabledImageButton";
            }
        }
    }

    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        // A branch change refills the class list for that branch before the grid binds. The
        // section list is not refilled here.
        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
        BindMainGrid();
    }

    protected void ddlSectionSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
}
