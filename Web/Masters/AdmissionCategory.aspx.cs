/*
 * Admission category master page. On first load it checks the session and resolves view, add,
 * edit, delete and print rights into ViewState flags: all are granted for ADMIN, and USER rights
 * are fetched for one menu. It then binds a paged grid from the UPS_tblAdmissionCategory procedure
 * through SmsServicesClient. Grid edit and delete commands, the Add New button and Save consult
 * those flags before calling the same procedure with a different Identity value. The Save button's
 * text doubles as the mode switch: GetData sets it to "Update", Add New and Reset set it back to
 * "Save", and btnSave_Click branches on it. Paging state lives in ViewState["PageNumber"] and
 * ViewState["CountRecord"], and the page-number text box overrides the stored page whenever it
 * holds a nonzero value.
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
using System.Web.UI.WebControls.Expressions;
using WebService;
using System.Drawing;

public partial class Masters_AdmissionCategory : System.Web.UI.Page
{
    /// <summary>
    /// Per-request copy of the query-string table name; instance fields are rebuilt on every
    /// request, so only ViewState["TableName"] carries it across postbacks.
    /// </summary>
    string TableName;

    #region Load
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Without a UserID in session, the user is sent to login; passing true ends the
        // response, so no further page lifecycle or event handlers run.
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request; on postbacks the permission flags and paging
            // values come back from ViewState instead.
            if (!IsPostBack)
            {
                // Must run before the next line, which reads Session["DbName"], the value
                // getLicenceto fills from the LicenceTo column.
                getLicenceto();
                String dbname = (Session["DbName"].ToString());
                // Paging starts at page 1; BindGrdShowAllGatePassStudent falls back to this value
                // whenever txtPageNo is empty or "0".
                ViewState["PageNumber"] = 1;

                if (Request.QueryString["Value"] != null)
                {
                    // QueryString lookups are case-insensitive, so the "Value" check and the
                    // "value" read refer to the same key.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // The name comes from the URL, so it is HTML-encoded before being placed in
                    // the labels.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                    lblShowPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // ToUpper makes the role check case-insensitive; a UserType other than ADMIN or
                // USER matches neither branch, so no flags are set and the grid is not bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {

                    // Admins get every right without a database lookup; the flags are stored as
                    // the text "True" or "False" because every later check compares the ViewState
                    // value's text.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindGrdShowAllGatePassStudent();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // If CheckPermission throws, it sets every flag to "False", so the UVIEW
                    // lookup below denies the page.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindGrdShowAllGatePassStudent();
                    }
                    else
                    {
                        // The denial is written as raw HTML into the label, which renders it as an
                        // overlay with a close button.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" + "<h4>Permission Denied...You can't see the Page!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    #region Developer Identity

    /// <summary>
    /// Loads the licensee name with the GetFY identity of USP_Login and stores it in
    /// Session["DbName"]; if the first table has no rows the session value is left unchanged, and
    /// any exception, including a result with no tables, is shown in lblShowMsg.
    /// </summary>
    public void getLicenceto()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htparam = new Hashtable();
            DataSet ds = new DataSet();
            htparam.Add("Identity", "GetFY");
            ds = obj.GetDataset("USP_Login", htparam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["DbName"] = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
            }
            obj = null;
            htparam = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion

    #region User Defined Function
    #region Check Permission
    /// <summary>
    /// Fetches the current user's rights for the "Master 1 &amp; 2" menu by sending the session
    /// user name and password to USP_login, then copies the first row's UADD, UDELETE, UEDIT,
    /// UPRINT and UVIEW columns into ViewState; when no row matches, every right becomes "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htParam = new Hashtable();

            DataTable dt = new DataTable();

            htParam.Add("Identity", "CheckPermission");
            htParam.Add("UserName", Session["UserName"]);
            htParam.Add("Password", Session["Password"]);
            htParam.Add("MenuName", "Master 1 & 2");
            dt = obj.GetTable("USP_login", htParam);
            if (dt.Rows.Count > 0)
            {
                // Values are converted with ToString, so later checks succeed only when the text
                // is exactly "True"; a boolean column, for instance, converts to "True" or
                // "False".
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
            htParam = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion





    #region BindgrdGatePassstudent
    /// <summary>
    /// Binds one page of admission categories using Identity GridBind, the session FY, the page
    /// number and the trimmed search text. The first row's "count" column is taken as the total
    /// match count and goes both to lblRecordCount and to ViewState["CountRecord"], which the Next
    /// and Go handlers use to bound paging.
    /// </summary>
    private void BindGrdShowAllGatePassStudent()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htparam = new Hashtable();

            DataTable dt = new DataTable();

            htparam.Add("FY", Session["FY"]);

            // A typed page number wins over the stored one, so txtPageNo "3" sends 3 even when
            // ViewState holds 1; non-numeric text makes Convert.ToInt32 throw, and the catch
            // reports it in lblShowMsg.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htparam.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htparam.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            htparam.Add("search", txtSearchDate.Text.Trim());

            htparam.Add("Identity", "GridBind");




            dt = obj.GetTable("UPS_tblAdmissionCategory", htparam);
            if (dt.Rows.Count > 0)
            {
                grdShowAdmCat.DataSource = dt;
                grdShowAdmCat.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound, so the grid clears instead of keeping the
                // previous page, and the count shown drops to 0.
                grdShowAdmCat.DataSource = dt;
                grdShowAdmCat.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            htparam = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion

    #region btnSave_Click
    /// <summary>
    /// Purpose :To Save and Update Admission Category Master
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htParam = new Hashtable();
            // The button text chooses insert or update, and the matching ViewState right must also
            // be "True"; if neither branch matches, nothing is saved and no message is shown.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                htParam.Add("Identity", "Insert");
                htParam.Add("ShortName", txtShortName.Text.Trim());
                htParam.Add("FullName", txtFullName.Text.Trim());
                // Both drop-down values must be integer text; an empty or non-numeric
                // SelectedValue throws FormatException, and the catch shows the exception message
                // in lblMessage.
                htParam.Add("IsCreativeNeed", Convert.ToInt32(ddlFY.SelectedValue));
                htParam.Add("ValidityFor", Convert.ToInt32(ddlFYID.SelectedValue));
                // The returned value is treated as an affected-row count: greater than zero counts
                // as success and rebinds the grid so the new row appears.
                int savestatus = obj.GetExecuteQuery("UPS_tblAdmissionCategory", htParam);
                if (savestatus > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'>" + "<h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    btnSave.Visible = true;
                    btnReset.Visible = true;
                    BindGrdShowAllGatePassStudent();
                }
                else
                {
                    // Failure is reported as a client-side alert registered to run when the page
                    // loads after this postback.
                    ScriptManager.RegisterStartupScript(this, GetType(),
                                                      "alertMessage",
                                                      "alert('Saved not Successfully');",
                                                      true);
                }
                obj = null;
                htParam = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                htParam.Add("Identity", "Update");
                // HiddenID holds the id that GetData loaded, which ties the update to the record
                // opened for editing.
                htParam.Add("ID", HiddenID.Value);
                htParam.Add("ShortName", txtShortName.Text.Trim());
                htParam.Add("FullName", txtFullName.Text.Trim());
                htParam.Add("IsCreativeNeed", Convert.ToInt32(ddlFY.SelectedValue));
                htParam.Add("ValidityFor", Convert.ToInt32(ddlFYID.SelectedValue));
                int savestatus = obj.GetExecuteQuery("UPS_tblAdmissionCategory", htParam);
                if (savestatus > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'>" + "<h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrdShowAllGatePassStudent();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(),
                                                     "alertMessage",
                                                     "alert(' Not updated  Successful');",
                                                     true);
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message.ToString();
        }
    }
    #endregion

    #region Search All Student

    /// <summary>
    /// Searches students through USP_masterBindData for the session FY, adding the Search and
    /// SearchMob parameters only when their text boxes hold text, so an empty box leaves that
    /// filter out of the call; exceptions are shown in lblErrormsg.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htparam = new Hashtable();
            DataTable dt = new DataTable();
            htparam.Add("Identity", "SearchAllStudent");
            htparam.Add("FY", Session["FY"]);
            if (txtSearchDate.Text != null && txtSearchDate.Text != string.Empty && txtSearchDate.Text != "")
            {
                htparam.Add("Search", txtSearchDate.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                htparam.Add("SearchMob", txtSarchFatherName.Text);
            }
            dt = obj.GetTable("USP_masterBindData", htparam);
            // With no matching rows the grid is bound to the empty table.
            if (dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            obj = null;
            htparam = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region GetData
    /// <summary>
    /// Purpose :To Get Admission Category Data
    /// </summary>
    /// <param name="ID"></param>
    private void GetData(int ID)
    {
        // Fills the popup form from the first row of the GetData result for the given id; with no
        // row, the form keeps its current values and the Save button keeps its text.
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htParam = new Hashtable();
            DataSet ds = new DataSet();
            htParam.Add("ID", ID);
            htParam.Add("Identity", "GetData");
            ds = obj.GetDataset("UPS_tblAdmissionCategory", htParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                HiddenID.Value = ds.Tables[0].Rows[0]["id"].ToString();
                txtShortName.Text = ds.Tables[0].Rows[0]["ShortName"].ToString();
                txtFullName.Text = ds.Tables[0].Rows[0]["FullName"].ToString();
                ddlFY.SelectedValue = ds.Tables[0].Rows[0]["FY"].ToString();
                ddlFYID.SelectedValue = ds.Tables[0].Rows[0]["FYID"].ToString();
                // Changing the text to "Update" is what makes the next btnSave_Click take the
                // update branch.
                btnSave.Text = "Update";
                // Applies the same rule as ddlFY_SelectedIndexChanged: an FY value of 0 hides the
                // validity section and forces ddlFYID to "0" instead of keeping the stored value.
                if (Convert.ToInt32(ddlFY.SelectedValue) == 0)
                {
                    divValidityFor.Visible = false;
                    ddlFYID.SelectedValue = "0";
                }
                else
                {
                    divValidityFor.Visible = true;
                }
            }
        obj = null;
            htParam = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message.ToString();
        }
    }
    #endregion

    #region GridView_GatePassStudent_RowCommand
    /// <summary>
    /// CommandArgument carries the record id, which must be integer text for Convert.ToInt32.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Editing opens the popup (light over the fade backdrop) and loads the record without
        // checking UEDIT here; btnSave_Click checks that right when the change is saved.
        if (e.CommandName == "Edits")
        {
            string v = e.CommandArgument.ToString();
            ViewState["ID"] = v;
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(v));
            // For edits, Print is made visible unless the query value is GATEPASS, in which case
            // it is left as it was; btnAddnew_Click applies the opposite rule.
            if (Request.QueryString["value"] != "GATEPASS")
            {
                btnPrint.Visible = true;
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "Block");
            // Deleting needs the UDELETE right from ViewState; without it only a denial overlay is
            // shown.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string v = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(v));
                // Delete already rebinds on success, and this call rebinds whatever the outcome,
                // so the grid reflects the database after a failed delete as well.
                BindGrdShowAllGatePassStudent();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region Delete

    /// <summary>
    /// Purpose :To Delete Admission Category
    /// </summary>
    /// <param name="ID"></param>
    private void Delete(int ID)
    {
        // Runs the Delete identity for one id: a positive result shows a success overlay and
        // rebinds, zero or less shows a "not deleted" overlay, and exceptions are shown in red in
        // lblErrormsg.
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable htParam = new Hashtable();
            htParam.Add("Identity", "Delete");
            htParam.Add("ID", ID);
            int savestatus = obj.GetExecuteQuery("UPS_tblAdmissionCategory", htParam);
            if (savestatus > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale1' class='well'>" + "<h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdShowAllGatePassStudent();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'>" + "<h4>Record Not Deleted</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            htParam = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region Grid Paging & SearchCategory - AddNew
    /// <summary>
    /// A new search resets to page 1 and clears txtPageNo, because BindGrdShowAllGatePassStudent
    /// would otherwise use a typed page number over the reset value.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        // Adding needs the UADD right; the form is cleared and the button text reset so that the
        // next Save inserts rather than updates.
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            btnSave.Text = "Save";
            if (Request.QueryString["value"] == "GATEPASS")
            {
                btnPrint.Visible = true;
            }
            else
            {
                btnPrint.Visible = false;
            }
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    #endregion

    #region btnClose_Click
    /// <summary>
    /// Purpose :To Set Close Button
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Hides the popup, its backdrop and the message label, then empties the posted inputs.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        Clear();
    }
    #endregion

    #region Clear
    /// <summary>
    /// Resets each control named by a posted form key: text boxes are emptied and drop-downs lose
    /// their selection through SelectedIndex -1. Keys that FindControl does not resolve, or that
    /// resolve to other control types, are skipped, so controls not posted in this request keep
    /// their values.
    /// </summary>
    private void Clear()
    {
        foreach (string key in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(key);
            if (c is TextBox)
            {
                TextBox t = (TextBox)c;
                t.Text = string.Empty;
            }
            else if (c is DropDownList)
            {

                DropDownList ddl = (DropDownList)c;
                ddl.SelectedIndex = -1;
            }
        }
    }
    #endregion

    #region btnReset_Click
    /// <summary>
    /// Purpose :To Set ResetButton
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Resetting the text to "Save" also takes the form out of update mode, so the next save
        // inserts a new record.
        Clear();
        btnSave.Text = "Save";
    }
    #endregion

    #region imgPrev_Click
    /// <summary>
    /// Purpose :To Bind Previous Grided Records
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            // txtPageNo is cleared first so the bind uses the ViewState page rather than a typed
            // one.
            txtPageNo.Text = string.Empty;
            // Previous stops at page 1; for example, page 2 moves to 1, while on page 1 nothing is
            // rebound.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGrdShowAllGatePassStudent();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region imgNext_Click
    /// <summary>
    /// Purpose :To Bind Next Grided Records
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Next advances only while the ceiling of CountRecord divided by the current page
            // exceeds 10. With 35 records, page 1 gives 35, page 2 gives 18 and page 3 gives 12,
            // so each moves on; page 4 gives 9, so Next stops there.
            double CountRecord = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double roundoff1 = Math.Ceiling(CountRecord);
            if (roundoff1 > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGrdShowAllGatePassStudent();
                lblErrormsg.Text = string.Empty;
                lblErrormsg.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region btnGo_Click
    /// <summary>
    /// Purpose :To Bind According Text Grided Records
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            // Blank and "0" are refused with an overlay; any other text must parse as an integer,
            // or Convert.ToInt32 throws into the catch.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The last page is the ceiling of CountRecord / 10; for example, 35 records give
                // 4, so page 4 is accepted and page 5 is ignored without a message.
                double CountRecord = (Convert.ToDouble(ViewState["CountRecord"]) / 10);
                double roundoff1 = Math.Ceiling(CountRecord);
                if (roundoff1 >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdShowAllGatePassStudent();
                    lblErrormsg.Text = string.Empty;
                    lblErrormsg.Style.Add("display", "none");
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Can't go by Zero(0) or blank text.</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    #endregion

    #region btnSearch_Click
    /// <summary>
    /// Purpose :To Open GridView ,grdShowAllStudent
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Opens the student search popup (Div1) over the backdrop, with both search boxes and the
        // result grid emptied.
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtSearchDate.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    #endregion

    #region btncloseDiv_Click
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        // Closing the search popup returns to the edit popup, so the backdrop stays visible.
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }

    #region btnSearch_Click
    /// <summary>
    /// Purpose :To Bind Grid According Search Text
    /// </summary>
    protected void imgbtnSearch_Click1(object sender, ImageClickEventArgs e)
    {
        // Performs the same reset-then-bind steps as imgbtnSearch_Click.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }

    /// <summary>
    /// Runs the student search with whatever the two search boxes currently hold.
    /// </summary>
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    #endregion

    #endregion

    /// <summary>
    /// Shows msg in a browser alert after the postback; the script is registered under the key
    /// "Confirmation", and ScriptManager ignores a second registration with the same type and key
    /// in one request.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message;
        message = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", message, true);
    }

    /// <summary>
    /// Returns the physical address of the first network interface on the web server whose status
    /// is Up, and also stores it in ViewState; the loop breaks after that interface, and with none
    /// up the result is an empty string.
    /// </summary>
    private string GetMacAddress()
    {
        string Nic_CardMACAddress = string.Empty;
        System.Net.NetworkInformation.NetworkInterface[] CardsInfo = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        foreach (System.Net.NetworkInformation.NetworkInterface cardInfo in CardsInfo)
        {
            if (cardInfo.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {
                Nic_CardMACAddress = Nic_CardMACAddress + cardInfo.GetPhysicalAddress().ToString();
                break;
            }
        }
        ViewState["MacAddress"] = Nic_CardMACAddress;
        return Nic_CardMACAddress;
    }
    /// <summary>
    /// Choosing FY value 0 hides the validity section and resets ddlFYID to "0", while any other
    /// value shows it; GetData applies the same rule after loading a record.
    /// </summary>
    protected void ddlFY_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Convert.ToInt32(ddlFY.SelectedValue) == 0)
        {
            divValidityFor.Visible = false;
            ddlFYID.SelectedValue = "0";
        }
        else
        {
            divValidityFor.Visible = true;
        }
    }

    #endregion
}
