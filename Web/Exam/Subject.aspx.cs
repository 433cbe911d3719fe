/*
 * Maintains exam subjects. It lists them in a paged, filterable grid and uses a popup form to add,
 * edit or delete a record. Every read and write goes through WebService.SmsServicesClient with a
 * Hashtable whose "Identity" entry names the operation for a stored procedure such as
 * USP_mstExamSubject. On first load Page_Load sets five permission flags in ViewState, either from
 * the role or from CheckPermission, and later handlers check the matching flag before acting.
 * ViewState also keeps PageNumber and CountRecord between postbacks; the paging handlers change
 * these before calling grdSubjectLoad to rebind the grid.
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
public partial class Exam_Subject : System.Web.UI.Page
{
    public string sub = string.Empty;
    bool YN = false;
    

    /// <summary>
    /// Runs on every request. If there is no UserID in session, the browser goes to the login page.
    /// Setup runs only on the first GET, so the permission flags and bound lists are carried
    /// through ViewState on postbacks and are not rebuilt. A UserType other than ADMIN or USER runs
    /// neither branch and sets no flags.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. grdSubjectLoad reads this value whenever txtPageNo is
                // blank or "0".
                ViewState["PageNumber"] = 1;
                // The role is upper-cased before comparing, so "admin" and "Admin" both match.
                // Admins get all five flags without calling the service.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;

                    // BindSubjectGroup reads rbtSub, and the next two calls read the text of
                    // ddlSubIndicator, so the markup defaults of those controls decide the first
                    // listing. ddlSearchGroup is filled only after the grid loads, so the first
                    // grid query runs before that list has its "Select" row.
                    BindSubjectGroup();
                    grdSubjectLoad();
                    ddlSubIndicatorGroup();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // UVIEW comes from CheckPermission. If that call throws, the flag is set to
                    // "False" and the denied message is shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;

                        BindSubjectGroup();
                        grdSubjectLoad();
                        ddlSubIndicatorGroup();
                    }
                    else
                    {
                        // Only the message is set here. No lists are bound and AllContent is not
                        // made visible by this code.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied....</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }

            }

        }
        else
        {
            // The true argument ends the response, so nothing after this runs for a request
            // without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login for this user's rights on the "Subject" menu, using the credentials held in
    /// session. It copies the five U* columns of the first row into ViewState as strings. With zero
    /// rows all five become "False", so every later exact comparison with "True" denies the action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Subject");
            dt = obj.GetTable("USP_login", ht);
            // Only row 0 is read; any further rows are ignored.
            if (dt.Rows.Count > 0)
            {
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
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";

        }
    }

    /// <summary>
    /// Fills ddlGroup, the group list inside the popup, with groups of the kind picked by the radio
    /// pair: "Subject" when rbtSub is checked, otherwise "Indicator".
    /// </summary>
    private void BindSubjectGroup()
    {
        try
        {
            WebService.SmsServicesClient objbind = new WebService.SmsServicesClient();
            Hashtable htbind = new Hashtable();
            DataTable dtbind = new DataTable();
            htbind.Add("Identity", "BindGroup");
            if (rbtSub.Checked == true)
            {
                htbind.Add("SubjectOrIndicator", "Subject");
            }
            else
            {
                htbind.Add("SubjectOrIndicator", "Indicator");
            }
            dtbind = objbind.GetTable("USP_mstExamSubjectGroup", htbind);
            // With zero rows the list is not rebound and keeps whatever items it already had,
            // which may be the other kind's groups.
            if (dtbind.Rows.Count > 0)
            {
                // A "Select" row with ID "0" is put first, so index 0 means no choice. This step
                // needs Name and ID columns in the result; otherwise it throws and the message
                // shows in lblMsg.
                DataRow drow = dtbind.NewRow();
                drow["Name"] = "Select";
                drow["ID"] = "0";
                dtbind.Rows.InsertAt(drow, 0);
                ddlGroup.DataSource = dtbind;
                ddlGroup.DataTextField = "Name";
                ddlGroup.DataValueField = "ID";
                ddlGroup.DataBind();
            }
            objbind = null;
            htbind = null;
            dtbind = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the search filter ddlSearchGroup through the GridSubOrIndicator operation. The key is
    /// the text of ddlSubIndicator, not its value. It adds the same "Select"/0 first row and is
    /// called on first load and when ddlSubIndicator changes.
    /// </summary>
    private void ddlSubIndicatorGroup()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridSubOrIndicator");
            ht.Add("SubIndicator", ddlSubIndicator.SelectedItem.Text);
            dt = obj.GetTable("USP_mstExamSubject", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow drow = dt.NewRow();
                drow["Name"] = "Select";
                drow["ID"] = "0";
                dt.Rows.InsertAt(drow, 0);
                ddlSearchGroup.DataSource = dt;
                ddlSearchGroup.DataTextField = "Name";
                ddlSearchGroup.DataValueField = "ID";
                ddlSearchGroup.DataBind();
            }
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Refills the popup's ddlGroup for editing. The key is the text of ddlSubIndicator, not the
    /// radio pair that BindSubjectGroup uses. grdSubject_RowCommand calls it before GetData so the
    /// record's GroupId can be found among these items.
    /// </summary>
    private void ddlEditSubIndicatorGroup()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "EditDdlSubGroup");
            ht.Add("SubIndicator", ddlSubIndicator.SelectedItem.Text);
            dt = obj.GetTable("USP_mstExamSubject", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow drow = dt.NewRow();
                drow["Name"] = "Select";
                drow["ID"] = "0";
                dt.Rows.InsertAt(drow, 0);
                ddlGroup.DataSource = dt;
                ddlGroup.DataTextField = "Name";
                ddlGroup.DataValueField = "ID";
                ddlGroup.DataBind();
            }
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Rebinds grdSubject through the GridBind operation. It sends the page number, an optional
    /// group filter, the subject-or-indicator text and the search text. It stores the total in
    /// lblRecordCount and in ViewState["CountRecord"], which the paging handlers use to set page
    /// limits.
    /// </summary>
    protected void grdSubjectLoad()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity","GridBind");

            // A typed page number takes priority over ViewState. For example, txtPageNo "3" with
            // PageNumber 1 requests page 3 but leaves ViewState at 1. The paging buttons clear
            // txtPageNo first, so ViewState decides the page for them. Non-numeric text makes
            // Convert.ToInt32 throw, and the message goes to lblMsg.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
                {
                    ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
                }
                else
                {
                    ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
                }
            // Index 0 is the "Select" row, so the group filter is sent only when a real group is
            // chosen.
            if (ddlSearchGroup.SelectedIndex > 0)
            {
                ht.Add("SubjectGroupID", Convert.ToInt32(ddlSearchGroup.SelectedValue));
            }
            ht.Add("SubIndicator", ddlSubIndicator.SelectedItem.Text);
            // The key name "SeachItem" is passed exactly as written; changing it changes what the
            // service receives.
            ht.Add("SeachItem", txtSearchSubjectName.Text.Trim());
            dt = obj.GetTable("USP_mstExamSubject", ht);
            if (dt.Rows.Count > 0)
            {
                grdSubject.DataSource = dt;
                grdSubject.DataBind();
                // The "count" column of the first row is taken as the total across all pages, not
                // the number of rows on this page.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];

            }
            else
            {
                // With no rows the grid is emptied and the count set to 0. With a count of 0,
                // btnNext_Click never advances and btnGrdGO_Click accepts no page.
                grdSubject.DataSource = null;
                grdSubject.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

            lblMsg.Text = ex.Message;

        }
    }

    /// <summary>
    /// One button does both insert and update. Its Text picks the operation: btnADD_Click and
    /// btnResetSub_Click set "Save", and GetData sets "Update". The matching flag, UADD or UEDIT,
    /// must be exactly "True"; in any other case Permission Denied is shown.
    /// </summary>
    protected void btnSaveSubject_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "block");
        try
        {
            if (btnSaveSubject.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

                // The group value goes through Convert.ToInt32, so the "Select" row sends 0. An
                // empty or non-numeric value throws, and the message shows in lblMsg.
                ht.Add("SubjectGroupID", Convert.ToInt32(ddlGroup.SelectedValue));
                ht.Add("ReportCoverName", txtCode.Text.Trim());
                ht.Add("SubjectName", txtName.Text.Trim());
                ht.Add("Display", ddlDisplay.SelectedItem.Text);
                ht.Add("OrderID", txtOrder.Text.Trim());
                ht.Add("Identity", "Insert");
                // The integer result is read as the number of rows affected. Above zero counts as
                // success, and the grid reloads so the new row appears.
                int bal = obj.GetExecuteQuery("USP_mstExamSubject", ht);
                if (bal > 0)
                {
                    lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdSubjectLoad();

                }
                else
                {
                    lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSaveSubject.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMessage.Style.Add("display", "block");
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                // The key is the ID that GetData put into lblID. Code and name are sent untrimmed
                // here, while the insert branch trims them.
                ht.Add("ID", lblID.Text);
                ht.Add("SubjectGroupID", Convert.ToInt32(ddlGroup.SelectedValue));
                ht.Add("ReportCoverName", txtCode.Text);
                ht.Add("SubjectName", txtName.Text);
                ht.Add("Display", ddlDisplay.SelectedItem.Text);
                ht.Add("OrderID", txtOrder.Text.Trim());
                ht.Add("Identity", "Update");
                int bal = obj.GetExecuteQuery("USP_mstExamSubject", ht);
                if (bal > 0)
                {
                    lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdSubjectLoad();
                }
                else
                {
                    lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }


        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid's "Edits" and "Deletes" commands. CommandArgument holds the row ID and must
    /// parse as an integer. Any other command name matches neither test and does nothing.
    /// </summary>
    protected void grdSubject_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMessage.Style.Add("display", "none");
                // ddlGroup is refilled before GetData so the loaded record's GroupId can be
                // selected.
                ddlEditSubIndicatorGroup();
                string ID = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));

            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Loads one subject by ID through GetSub into the popup fields and switches the button to
    /// "Update", so the next save updates this record. If a SelectedValue is not in its list it
    /// throws. The catch only writes to the console, so fields set before that point keep their new
    /// values.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GetSub");
            ht.Add("ID", ID);
            dt = obj.GetTable("USP_mstExamSubject", ht);
            if (dt.Rows.Count > 0)
            {
                btnSaveSubject.Text = "Update";
                lblID.Text = dt.Rows[0]["ID"].ToString();
                txtName.Text = dt.Rows[0]["SubjectName"].ToString();
                txtCode.Text = dt.Rows[0]["ReportCoverName"].ToString();
                txtOrder.Text = dt.Rows[0]["OrderID"].ToString();
                ddlDisplay.SelectedValue = dt.Rows[0]["Display"].ToString();
                ddlGroup.SelectedValue = dt.Rows[0]["GroupId"].ToString();
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }


    /// <summary>
    /// Gets a name for the chosen group ID and copies it into both the code box and the name box.
    /// With no rows, Rows[0] throws; the catch only writes to the console, so both boxes keep their
    /// text.
    /// </summary>
    private void GetSubDisplayName()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GetSubDispName");
            ht.Add("ID", ddlGroup.SelectedValue);
            dt = obj.GetTable("USP_mstExamSubject", ht);
            txtCode.Text = dt.Rows[0]["Name"].ToString();
            txtName.Text = dt.Rows[0]["Name"].ToString();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }



    /// <summary>
    /// Opens the popup in insert mode. It rebinds ddlGroup from the radio choice and sets the
    /// button to "Save". Fields are not cleared here; imgClose_Click and btnResetSub_Click do that.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            BindSubjectGroup();

            // light and fade are shown together, and imgClose_Click hides both.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSaveSubject.Text = "Save";
            
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }



    /// <summary>
    /// Closes the popup, empties the form and the messages, and reloads the grid so changes made in
    /// the popup appear. The button text stays as it is until btnADD_Click or GetData sets it
    /// again.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
        lblShowMessage.Text = string.Empty;

        lblShowMessage.Style.Add("display", "none");
        grdSubjectLoad();
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        txtOrder.Text = string.Empty;
    }
    /// <summary>
    /// Empties the popup form and puts it back in insert mode by setting "Save", so the next save
    /// inserts even if a record was loaded for editing. SelectedIndex -1 clears the list
    /// selections, and ddlGroup is enabled again.
    /// </summary>
    protected void btnResetSub_Click(object sender, EventArgs e)
    {
        ddlGroup.Enabled = true;
        ddlGroup.SelectedIndex = -1;
        txtCode.Text = string.Empty;
        txtName.Text = string.Empty;
        ddlDisplay.SelectedIndex = -1;

        lblShowMessage.Text = string.Empty;
        lblShowMessage.Style.Add("display", "none");
        btnSaveSubject.Text = "Save";
        txtOrder.Text = string.Empty;
    }

    /// <summary>
    /// Used by imgClose_Click. It clears the form fields and all three message labels and hides the
    /// labels. txtOrder and the button text are left alone, so the caller clears txtOrder itself.
    /// </summary>
    private void Clear()
    {
        ddlGroup.SelectedIndex = -1;
        txtCode.Text = string.Empty;
        txtName.Text = string.Empty;
        ddlDisplay.SelectedIndex = -1;

        lblShowMessage.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Text = string.Empty;

        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Deletes the record whose ID is in lblID, which only GetData sets, after checking UDELETE.
    /// Success is reported in lblMessage; failure and denial are reported in lblShowMessage.
    /// Exceptions are only written to the console.
    /// </summary>
    protected void btnDeleteSubject_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("ID", lblID.Text);
                ht.Add("Identity", "Delete");
                int bal = obj.GetExecuteQuery("USP_mstExamSubject", ht);

                if (bal > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdSubjectLoad();
                    grdSubjectLoad();
                }
                else
                {
                    lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception e1)
        {
            Console.WriteLine(e1);
        }
    }
    /// <summary>
    /// Deletes the grid row that raised the command, by its ID. It shows lblMessage first so the
    /// result appears there. Exceptions from the service are not caught here and pass out through
    /// grdSubject_RowCommand.
    /// </summary>
    private void Delete(int ID)
    {
        lblMessage.Style.Add("display", "block");
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "Delete");
        int bal = obj.GetExecuteQuery("USP_mstExamSubject", ht);

        if (bal > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            grdSubjectLoad();
            grdSubjectLoad();
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }


    #region Pagination

    /// <summary>
    /// Goes back one page and never below 1; on page 1 nothing reloads. txtPageNo is cleared first
    /// so grdSubjectLoad uses the ViewState page.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                grdSubjectLoad();
                lblMessage.Text = string.Empty;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Advances only if CountRecord divided by the current page, rounded up, is above 10. Example:
    /// 35 records on page 3 give 35/3 = 11.67, which rounds to 12 and is above 10, so it moves to
    /// page 4. On page 4, 35/4 = 8.75 rounds to 9, so it stays. With a count of 0 it never
    /// advances.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdSubjectLoad();
                lblMessage.Text = string.Empty;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Jumps to the typed page if it does not exceed the page count, counted as ten records per
    /// page. Example: CountRecord 35 gives ceil(3.5) = 4 pages, so "4" loads page 4 and "5" does
    /// nothing. Blank or "0" shows an error popup; non-numeric text throws and its message goes to
    /// lblMessage.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");

        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdSubjectLoad();
                    lblMessage.Text = string.Empty;
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion
    /// <summary>
    /// A new group filter resets paging to page 1 and clears the text search before reloading.
    /// </summary>
    protected void ddlSearchGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        txtSearchSubjectName.Text = string.Empty;
        grdSubjectLoad();
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Choosing a group in the popup fills the code and name boxes through GetSubDisplayName,
    /// replacing whatever was typed.
    /// </summary>
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetSubDisplayName();
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }     
    /// <summary>
    /// Searches from page 1 with the current text and group filter. Unlike a group change, it keeps
    /// the search text.
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdSubjectLoad();
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Resets paging, the group filter and the search text, then refills ddlSearchGroup before
    /// reloading. Because of this order, the grid query gets no group filter.
    /// </summary>
    protected void ddlSubIndicator_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        ddlSearchGroup.SelectedIndex = -1;
        txtSearchSubjectName.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        ddlSubIndicatorGroup();
        grdSubjectLoad();
    }

    /// <summary>
    /// Rebinds the popup's group list for the newly chosen kind.
    /// </summary>
    protected void rbtSub_CheckedChanged(object sender, EventArgs e)
    {
        BindSubjectGroup();
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Does the same as rbtSub_CheckedChanged; BindSubjectGroup reads the radio state itself.
    /// </summary>
    protected void rbtInd_CheckedChanged(object sender, EventArgs e)
    {
        BindSubjectGroup();
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }
}
