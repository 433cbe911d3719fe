/*
 * Web Forms code-behind for a page that lists, adds, edits and deletes exam subject indicators,
 * each a code, description and weightage tied to a subject. Every data access goes through the web
 * service client: a Hashtable of parameters whose "Identity" entry picks the operation is passed
 * to USP_mstExamSubjectIndicators, or to USP_login for permissions. Page_Load sets permission
 * flags in ViewState, then binds the paged grid and the dropdowns. The grid is filtered by
 * DdlIndicatorGroup and ddlSubName. A popup (light/fade) holds ddlindgroup, ddlSubject and the
 * text boxes, and btnSave's text ("Save" or "Update") decides whether a save inserts or updates.
 * Paging state is kept in ViewState["PageNumber"] and ViewState["CountRecord"], with txtPageNo
 * taking priority when it holds a page.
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

public partial class Exam_SubjectIndicator : System.Web.UI.Page
{
    #region page load
    /// <summary>
    /// Without a session user the request is redirected. Otherwise, only the first GET sets the
    /// permission flags and binds the data; postbacks rely on ViewState to keep the flags and
    /// lists.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        #region Session Exist or Not
        if (Session["UserID"] != null)
        {
            #region Check IsPostBack
            if (!IsPostBack)
            {
                // Default page. grdViewSubIndicatorLoad falls back to this only when txtPageNo is
                // blank or "0".
                ViewState["PageNumber"] = 1;

                #region UserType Admin
                // Admins get every flag set to "True" without a service call. Every later
                // permission check compares against exactly "True".
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // The grid and ddlBindSubName run before BindIndicatorGroup binds
                    // DdlIndicatorGroup, so they read its selection before the list has been
                    // filled.
                    grdViewSubIndicatorLoad();
                    BindSubjectGroup();
                    ddlBindSubName();
                    BindIndicatorGroup();
                }
                #endregion

                #region UserType is User
                // A UserType that is neither ADMIN nor USER binds nothing and sets no permission
                // flags.
                if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five flags from the service, or sets them all to "False".
                    CheckPermission();
                    // UVIEW is always set here; CheckPermission sets it to "False" if it throws.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        grdViewSubIndicatorLoad();
                        BindSubjectGroup();
                        BindIndicatorGroup();
                        ddlBindSubName();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                #endregion

            }
            #endregion
        }
        #endregion
        else
        {
            // Passing true ends the request once the redirect is sent, so nothing else runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion

    #region CheckPermission
    /// <summary>
    /// Asks USP_login for this user's rights on the menu and copies the five rights into the
    /// ViewState flags that the click handlers check.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htUP = new Hashtable();
            DataTable dtUP = new DataTable();
            htUP.Add("Identity", "CheckPermission");
            htUP.Add("UserName", Session["UserName"]);
            htUP.Add("Password", Session["Password"]);
            htUP.Add("MenuName", "Subect Indicator");
            dtUP = ws.GetTable("USP_login", htUP);

            // Only the first row is used. Calling ToString on a boolean column gives "True" or
            // "False", which matches the string comparisons elsewhere.
            if (dtUP.Rows.Count > 0)
            {
                ViewState["UADD"] = dtUP.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtUP.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtUP.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtUP.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtUP.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row means no rights at all, including view.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            ws = null;
            htUP = null;
            dtUP = null;
        }
        catch (Exception ex)
        {
            // Any service failure denies every right, so the page stays hidden rather than open.
            // The exception text is shown in lblMessage.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    #endregion

    #region btnADD_Click
    /// <summary>
    /// Opens the popup in insert mode, but only when UADD is "True"; otherwise it shows the
    /// permission-denied overlay.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // The "Save" text sends the next btnSave_Click down the insert path. Enabling both
            // lists undoes the locking GetData applies when editing.
            btnSave.Text = "Save";
            ddlSubject.Enabled = true;
            ddlindgroup.Enabled = true;
            ddlindgroup.SelectedIndex = 0;
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region imgClose_Click
    /// <summary>
    /// Hides the popup, wipes its fields and messages, and reloads the grid so it reflects any save
    /// made while the popup was open.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
        grdViewSubIndicatorLoad();
    }
    #endregion

    #region grdViewSubIndicatorLoad
    /// <summary>
    /// Fetches one page of indicators filtered by the grid's group and subject dropdowns and the
    /// session FY. It also stores the total record count that the paging buttons compute with.
    /// </summary>
    protected void grdViewSubIndicatorLoad()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htGRDS = new Hashtable();
            DataTable dtGRDS = new DataTable();
            htGRDS.Add("Identity", "GridBindBySubName");
            htGRDS.Add("SubjectGroupID", DdlIndicatorGroup.SelectedValue);
            htGRDS.Add("SubjectID", ddlSubName.SelectedValue);
            htGRDS.Add("FY", Session["FY"]);
            // A typed page number overrides ViewState. For example, txtPageNo "3" requests page 3
            // even when ViewState holds 1. Non-numeric text throws FormatException, which is
            // caught below and shown in lblMessage.
            if (txtPageNo.Text != null && !String.IsNullOrEmpty(txtPageNo.Text) && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htGRDS.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htGRDS.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            dtGRDS = ws.GetTable("USP_mstExamSubjectIndicators", htGRDS);

            if (dtGRDS.Rows.Count > 0)
            {
                grdViewSubIndicator.DataSource = dtGRDS;
                grdViewSubIndicator.DataBind();
                // Each returned row carries the total match count in its "count" column. The first
                // row's value is stored for btnGrdGO_Click and btnNext_Click.
                lblRecordCount.Text = dtGRDS.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtGRDS.Rows[0]["count"];
            }
            else
            {
                // Binding null clears the grid and zeroes the count, so paging cannot move past an
                // empty result.
                grdViewSubIndicator.DataSource = null;
                grdViewSubIndicator.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            ws = null;
            dtGRDS = null;
            htGRDS = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }
    #endregion

    #region BindSubjectGroup
    /// <summary>
    /// Fills the popup's ddlSubject with the subjects of the group selected in ddlindgroup. GetData
    /// and ddlindgroup_SelectedIndexChanged call it after changing that group.
    /// </summary>
    private void BindSubjectGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htSubGrpBind = new Hashtable();
            DataTable dtSubGrpBind = new DataTable();

            htSubGrpBind.Add("Identity", "BindIndicatorSubject");
            htSubGrpBind.Add("IndicatorID", ddlindgroup.SelectedValue);
            dtSubGrpBind = ws.GetTable("USP_mstExamSubjectIndicators", htSubGrpBind);

            if (dtSubGrpBind.Rows.Count > 0)
            {
                // A "Select" item with value "0" is put first. Unless the user picks a subject,
                // the insert then sends SubjectID 0.
                DataRow dr = dtSubGrpBind.NewRow();
                dr["SubjectName"] = "Select";
                dr["ID"] = "0";
                dtSubGrpBind.Rows.InsertAt(dr, 0);
                ddlSubject.DataSource = dtSubGrpBind;
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "ID";
                ddlSubject.DataBind();
            }
            else
            {
                // With no rows the list is bound empty, and no placeholder is added.
                ddlSubject.DataSource = dtSubGrpBind;
                ddlSubject.DataBind();
            }

            ws = null;
            htSubGrpBind = null;
            dtSubGrpBind = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    #endregion

    #region ddlBindSubname
    /// <summary>
    /// Fills the grid filter ddlSubName for the group selected in DdlIndicatorGroup, with a leading
    /// "Subject" item whose value is "0".
    /// </summary>
    private void ddlBindSubName()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htSubBind = new Hashtable();
            DataTable dtSubBind = new DataTable();

            htSubBind.Add("Identity", "BindIndicator");
            htSubBind.Add("SubjectGroupID", DdlIndicatorGroup.SelectedValue);
            dtSubBind = ws.GetTable("USP_mstExamSubjectIndicators", htSubBind);

            if (dtSubBind.Rows.Count > 0)
            {
                DataRow dr = dtSubBind.NewRow();
                dr["SubjectName"] = "Subject";
                dr["ID"] = "0";
                dtSubBind.Rows.InsertAt(dr, 0);
                ddlSubName.DataSource = dtSubBind;
                ddlSubName.DataTextField = "SubjectName";
                ddlSubName.DataValueField = "ID";
                ddlSubName.DataBind();
            }
            else
            {
                ddlSubName.DataSource = dtSubBind;
                ddlSubName.DataBind();
            }

            ws = null;
            htSubBind = null;
            dtSubBind = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    #endregion

    #region BindIndicatorGroup
    /// <summary>
    /// Binds the same table, with its "Indicator Group" placeholder of value "0", to both the grid
    /// filter and the popup group list. If the service returns no rows, neither list is rebound.
    /// </summary>
    private void BindIndicatorGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htBindIndgrp = new Hashtable();
            DataTable dtBindIndgrp = new DataTable();

            htBindIndgrp.Add("Identity", "BindIndictorGroup");
            dtBindIndgrp = ws.GetTable("USP_mstExamSubjectIndicators", htBindIndgrp);
            if (dtBindIndgrp.Rows.Count > 0)
            {
                DataRow dr = dtBindIndgrp.NewRow();
                dr["Name"] = "Indicator Group";
                dr["ID"] = "0";
                dtBindIndgrp.Rows.InsertAt(dr, 0);
                DdlIndicatorGroup.DataSource = dtBindIndgrp;
                DdlIndicatorGroup.DataTextField = "Name";
                DdlIndicatorGroup.DataValueField = "ID";
                DdlIndicatorGroup.DataBind();
                ddlindgroup.DataSource = dtBindIndgrp;
                ddlindgroup.DataTextField = "Name";
                ddlindgroup.DataValueField = "ID";
                ddlindgroup.DataBind();

            }
            ws = null;
            htBindIndgrp = null;
            dtBindIndgrp = null;

        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    #endregion


    #region Bindindgroup
    /// <summary>
    /// Does the same as BindIndicatorGroup but fills only the popup's ddlindgroup.
    /// </summary>
    private void BindIndGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htBindIndgrp = new Hashtable();
            DataTable dtBindIndgrp = new DataTable();

            htBindIndgrp.Add("Identity", "BindIndictorGroup");
            dtBindIndgrp = ws.GetTable("USP_mstExamSubjectIndicators", htBindIndgrp);
            if (dtBindIndgrp.Rows.Count > 0)
            {
                DataRow dr = dtBindIndgrp.NewRow();
                dr["Name"] = "Indicator Group";
                dr["ID"] = "0";
                dtBindIndgrp.Rows.InsertAt(dr, 0);
                ddlindgroup.DataSource = dtBindIndgrp;
                ddlindgroup.DataTextField = "Name";
                ddlindgroup.DataValueField = "ID";
                ddlindgroup.DataBind();

            }
            ws = null;
            htBindIndgrp = null;
            dtBindIndgrp = null;

        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    #endregion


    #region grdViewSubIndicator_RowCommand
    /// <summary>
    /// Handles the grid's "Edits" and "Deletes" commands. The CommandArgument holds the record ID,
    /// and each command is gated by its own permission flag.
    /// </summary>
    protected void grdViewSubIndicator_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblMessage.Style.Add("display", "none");
            if (ViewState["UEDIT"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // Convert.ToInt32 throws if the argument is not numeric. The popup is made visible
                // before its fields are filled.
                GetData(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        //delete
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                // No confirmation happens here; the row is deleted as soon as the command arrives.
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region Delete
    /// <summary>
    /// Deletes one indicator by ID within the session FY, shows a success or failure overlay, and
    /// refreshes the grid.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htDel = new Hashtable();

            htDel.Add("ID", ID);
            htDel.Add("FY", Session["FY"]);
            htDel.Add("Identity", "Delete");
            // A positive return value counts as success; zero or less shows "Record Not Deleted".
            int exeflag = ws.GetExecuteQuery("USP_mstExamSubjectIndicators", htDel);

            if (exeflag > 0)
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdViewSubIndicatorLoad();
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            grdViewSubIndicatorLoad();
            ws = null;
            htDel = null;
        }

        catch (Exception ex)
        {
            // Exceptions are shown as a browser alert, not in a label.
            ShowMessage(ex.Message);
        }

    }
    #endregion

    #region Getdata
    /// <summary>
    /// Loads one record into the popup and switches it to update mode. The group and subject stay
    /// locked so only code, description and weightage can change.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htUP = new Hashtable();
        DataTable dtUP = new DataTable();
        htUP.Add("Identity", "GetData");
        htUP.Add("ID", ID);
        htUP.Add("FY", Session["FY"]);
        dtUP = ws.GetTable("USP_mstExamSubjectIndicators", htUP);
        if (dtUP.Rows.Count > 0)
        {
            btnSave.Text = "Update";
            lblID.Text = dtUP.Rows[0]["ID"].ToString();
            string groupID = Convert.ToString(dtUP.Rows[0]["subjectgroupid"]);
            // When a group ID exists, assigning Text selects the ddlindgroup item with that value.
            // A blank ID falls back to the placeholder.
            if (!string.IsNullOrEmpty(groupID))
            {
                ddlindgroup.Text = Convert.ToString(dtUP.Rows[0]["subjectgroupid"]);
            }
            else
            {
                ddlindgroup.SelectedIndex = 0;
            }
            // The group must be chosen first, because BindSubjectGroup reads it. Only then does
            // ddlSubject contain the record's subject so the next line can select it.
            BindSubjectGroup();
            ddlSubject.Text = dtUP.Rows[0]["SubjectID"].ToString();
            txtIndicatorCode.Text = dtUP.Rows[0]["Code"].ToString();
            txtIndicatorDesc.Text = dtUP.Rows[0]["IndicatorDescription"].ToString();
            txtWeightage.Text = dtUP.Rows[0]["Weightage"].ToString();
            ddlindgroup.Enabled = false;
            ddlSubject.Enabled = false;

        }
        ws = null;
        htUP = null;
        dtUP = null;
    }
    #endregion

    #region btnReset_Click
    /// <summary>
    /// Empties the popup inputs and weightage resets to "0". Changing the button back to "Save"
    /// makes the next save an insert, even if a record was being edited.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlSubject.SelectedIndex = -1;
        txtIndicatorDesc.Text = string.Empty;
        txtWeightage.Text = string.Empty;
        txtIndicatorCode.Text = string.Empty;
        txtWeightage.Text = "0";
        btnSave.Text = "Save";
        ddlSubject.Enabled = true;
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    #region Clear
    /// <summary>
    /// Used by imgClose_Click. Unlike btnReset_Click, it leaves btnSave's text and the dropdowns'
    /// enabled state as they are.
    /// </summary>
    private void clear()
    {
        ddlSubject.SelectedIndex = -1;
        txtIndicatorDesc.Text = string.Empty;
        txtWeightage.Text = string.Empty;
        txtIndicatorCode.Text = string.Empty;
        lblMessage.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        txtWeightage.Text = "0";
    }
    #endregion

    #region btnSave_Click
    /// <summary>
    /// Chooses insert or update by btnSave's text together with the matching permission flag. Any
    /// other combination shows permission denied.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "block");
        if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htSave = new Hashtable();
            htSave.Add("FY", Session["FY"]);
            // Convert.ToInt32 on the selected value; the "Select" placeholder yields 0.
            htSave.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
            htSave.Add("Code", txtIndicatorCode.Text.Trim());
            htSave.Add("IndicatorDescription", txtIndicatorDesc.Text.Trim());
            int weightage;
            // For example, "15" parses to 15, while "15.5" or blank shows the message and returns
            // before any service call.
            if (!int.TryParse(txtWeightage.Text.Trim(), out weightage))
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please enter a valid Weightage.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            htSave.Add("Weightage", weightage);
            htSave.Add("Identity", "Insert");
            int exeflag = ws.GetExecuteQuery("USP_mstExamSubjectIndicators", htSave);
            if (exeflag > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // The grid is reloaded only after a successful insert.
                grdViewSubIndicatorLoad();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            htSave = null;
        }

        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblMsg.Style.Add("display", "block");
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htSave = new Hashtable();
            ddlSubject.Enabled = false;
            // Unlike the insert path, the update path sends the values as raw strings, untrimmed
            // and unparsed, and leaves conversion to the service.
            htSave.Add("ID", lblID.Text);
            htSave.Add("FY", Session["FY"]);
            htSave.Add("SubjectID", ddlSubject.SelectedValue);
            htSave.Add("Code", txtIndicatorCode.Text);
            htSave.Add("IndicatorDescription", txtIndicatorDesc.Text);
            htSave.Add("Weightage", txtWeightage.Text);
            htSave.Add("Identity", "Update");
            int exeflag = ws.GetExecuteQuery("USP_mstExamSubjectIndicators", htSave);

            if (exeflag > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            // The grid is reloaded whether or not the update succeeded.
            grdViewSubIndicatorLoad();
            ws = null;
            htSave = null;
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region btnGrdGO_Click
    /// <summary>
    /// Jumps to the page typed in txtPageNo, provided it lies within the page count derived from
    /// CountRecord.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && !String.IsNullOrEmpty(txtPageNo.Text) && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages of ten are assumed: CountRecord 35 gives 3.5, and Ceiling makes that 4
                // pages.
                double totalPageCount = (Convert.ToDouble(ViewState["CountRecord"]) / 10);
                double checkval = Math.Ceiling(totalPageCount);
                // Out-of-range pages, such as 5 of 4, are ignored without a message. Non-numeric
                // input throws inside the try and its message is shown.
                if (checkval >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdViewSubIndicatorLoad();
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion

    #region btnPrev_click
    /// <summary>
    /// Steps back one page, but never below page 1.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        try
        {
            // txtPageNo is cleared first, because grdViewSubIndicatorLoad would otherwise use it
            // instead of the updated ViewState page.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                grdViewSubIndicatorLoad();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }
    #endregion

    #region btnNext_Click
    /// <summary>
    /// Steps forward one page while the count divided by the current page number, rounded up,
    /// exceeds 10.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            // Trace with CountRecord 35: page 1 gives 35, so move to 2. Page 2 gives 18, so move
            // to 3. Page 3 gives 12, so move to 4. Page 4 gives 9, so Next stops there.
            double totalPageCount = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double checkval = Math.Ceiling(totalPageCount);
            if (checkval > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdViewSubIndicatorLoad();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion



    #region ddlSubName_SelectedIndexChanged
    /// <summary>
    /// A new subject filter restarts paging at page 1. The typed page is cleared so it cannot
    /// override that.
    /// </summary>
    protected void ddlSubName_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdViewSubIndicatorLoad();
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    #region ShowMessage
    /// <summary>
    /// Hides the three message labels and shows the text in a JavaScript alert.
    /// JavaScriptStringEncode escapes quotes so the text stays inside the alert('...') string
    /// literal.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        string msgValue = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(),
                        "Confirmation", msgValue, true);
    }
    #endregion

    #region DdlIndicatorGroup_SelectedIndexChanged
    /// <summary>
    /// A new group rebuilds the subject filter list for that group, then reloads the grid from page
    /// 1.
    /// </summary>
    protected void DdlIndicatorGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlBindSubName();
        // Clearing the selection leaves the DropDownList on its first item, the "Subject"
        // placeholder, for the grid reload below.
        ddlSubName.SelectedIndex = -1;
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdViewSubIndicatorLoad();
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    /// <summary>
    /// Keeps the popup's subject list in step with the chosen group.
    /// </summary>
    protected void ddlindgroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSubjectGroup();

    }
}
