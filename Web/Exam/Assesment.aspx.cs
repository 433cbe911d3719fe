/*
 * Code-behind for a page that lists, adds, edits, deletes and copies exam assessment records for a
 * financial year. Every read and write goes through SmsServicesClient with a Hashtable of named
 * values, and its "Identity" entry picks the action inside the stored procedure. Page_Load binds
 * the branch, term and group lists and the first grid page once. Later postbacks rely on ViewState
 * to keep the permission flags (UADD, UEDIT, UDELETE, UPRINT, UVIEW as "True"/"False" strings),
 * the current page number and the total record count. One entry dialog (light with fade) serves
 * both insert and update, and only the text of BtnAddAssesment, "Save" or "Update", tells the save
 * handler which one to run. Each action handler checks its own flag again on the server before
 * calling the service, and reports results as HTML popups written into MsgAssesment or lblMsg.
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

public partial class Exam_Assesment : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request. With no UserID in session the user is sent to the login page, and all
    /// first-load binding happens only when IsPostBack is false, so later postbacks keep list
    /// contents and flags from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page one; txtPageNo, when it holds a non-zero value, overrides
                // this number in GridViewAssismentLoad.
                ViewState["PageNumber"] = 1;
                // Admins get all five flags set to "True" without asking the service. A user type
                // other than ADMIN or USER matches neither branch, so no flags are set and nothing
                // is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // bindBranch comes first because ddlBindGroup, BindExamClassGroupID and
                    // GridViewAssismentLoad read the selected branch from ddlBranch or ddlBran;
                    // GridTermList likewise fills ddlTermG before the grid query reads it.
                    bindBranch();
                    GridTermList();
                    ddlBindGroup();
                    GridViewAssismentLoad();
                    clear();
                    BindExamClassGroupID();
                    // BindData and BindData1 fill the two year labels that the copy button later
                    // sends to the service.
                    BindData();
                    BindData1();
                    MsgAssesment.Style.Add("display", "none");
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Loads this user's flags for the Assesment menu into ViewState; the page
                    // content is bound only when the view flag comes back as "True".
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindBranch();
                        GridTermList();                        
                        ddlBindGroup();
                        GridViewAssismentLoad();
                        clear();
                        BindExamClassGroupID();
                        BindData();
                        BindData1();
                        MsgAssesment.Style.Add("display", "none");
                    }
                    else
                    {
                        // Nothing is bound on this path, so the lists and grid stay empty and only
                        // the denial popup is written.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // The true argument ends the response here so the rest of the page lifecycle does not
            // run.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks the service, through USP_login, for the five rights of the session user on the
    /// Assesment menu, and uses the first returned row. No row, or any exception, sets every flag
    /// to "False", so a failed lookup denies rather than grants; in the exception case the message
    /// text also goes to MsgAssesment.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetRights = new Hashtable();
            System.Data.DataTable DtbGetRights = new System.Data.DataTable();
            HtblGetRights.Add("Identity", "CheckPermission");
            HtblGetRights.Add("UserName", Session["UserName"]);
            HtblGetRights.Add("Password", Session["Password"]);
            HtblGetRights.Add("MenuName", "Assesment");
            DtbGetRights = ObjService.GetTable("USP_login", HtblGetRights);
            if (DtbGetRights.Rows.Count > 0)
            {
                ViewState["UADD"] = DtbGetRights.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = DtbGetRights.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = DtbGetRights.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = DtbGetRights.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = DtbGetRights.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            ObjService = null;
            HtblGetRights = null;
            DtbGetRights = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            MsgAssesment.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the entry dialog in insert mode: the button text becomes "Save", the controls that
    /// editing locks are enabled again, and the lists are rebound in dependency order. Branch comes
    /// first, then the class group for that branch, then the assessment names for branch, term and
    /// group.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            ddlassesment.Enabled = true;
            BtnAddAssesment.Text = "Save";
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            ddlTerm.Enabled = true;
            txtName.Enabled = true;
            ddlCla.Enabled = true;
            // Points the class group at the value 0 used by the "Select" row that ddlBindGroup
            // inserts.
            ddlCla.SelectedValue = "0";
            ddlBranch.Enabled = true;
            bindBranch();
            ddlBindGroup();
            // BindAssesmentName reads ddlTerm.SelectedItem, so it needs the term list to hold at
            // least one item; otherwise its catch leaves the assessment list unchanged.
            BindAssesmentName();
        }
        else
        {
            MsgAssesment.Style.Add("display", "block");
            MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Checks the add flag and runs the procedure with only the FY entry. It then opens the copy
    /// panel (light1) and resets its buttons and labels through referesh; the result count only
    /// decides whether lblMsg is hidden.
    /// </summary>
    protected void btnCOPY_Click(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("Display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HtblOrderCopy = new Hashtable();
            HtblOrderCopy.Add("FY", Session["FY"]);
            int result = Obj.GetExecuteQuery("USP_mstExamAssesment_New", HtblOrderCopy);
            if (result > 0)
            {
                lblMsg.Style.Add("Display", "none");
            }
            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            MsgAssesment.Style.Add("Display", "block");
            MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Restores the copy panel to its starting state. It clears the message labels, sets both copy
    /// buttons back to "Copy" so btnCOPY1_Click will act again, and rebinds and unlocks the branch
    /// lists.
    /// </summary>
    private void referesh()
    {
        lblMsg.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        MsgAssesment.Text = "";
        btnCOPY1.Text = "Copy";
        btnCOPY.Text = "Copy";
        bindBranch();
        ddlBranch.Enabled = true;
    }
    /// <summary>
    /// Performs the copy by sending the ExamAssesmentCopy action with lblfy1 (the session year,
    /// from BindData1) as FY12 and lblfy (the year before it, from BindData) as FY. It acts only
    /// while the button reads "Copy" and the add flag is "True"; a positive affected-row count
    /// shows success and reloads the grid. Exceptions end in the empty catch, leaving MsgAssesment
    /// visible with its cleared or earlier text.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        MsgAssesment.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient Obj = new SmsServicesClient();
                Hashtable HtblOrderCopy = new Hashtable();
                HtblOrderCopy.Add("FY12", lblfy1.Text);
                HtblOrderCopy.Add("FY", lblfy.Text);
                HtblOrderCopy.Add("Identity", "ExamAssesmentCopy");
                int result = Obj.GetExecuteQuery("USP_mstExamAssesment_New", HtblOrderCopy);
                if (result > 0)
                {
                    MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridViewAssismentLoad();
                }
                else
                {
                    MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Closes the copy panel and its backdrop and hides or clears both message labels.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        MsgAssesment.Text = "";
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Derives the year before the session FY by splitting on '-' and subtracting one from each
    /// half, so "5-6" becomes "4-5". The value needs at least one '-' with whole numbers on both
    /// sides; anything else throws, the catch ignores it and lblfy keeps its previous text.
    /// </summary>
    private void BindData()
    {
        try
        {
            string fy = Session["FY"].ToString();
            string[] parts;
            string year1, year2;
            int intyear1, intyear2;
            string strfyear;

            parts = fy.Split('-');
            year1 = parts[0];
            year2 = parts[1];

            intyear1 = Convert.ToInt32(year1) - 1;
            intyear2 = Convert.ToInt32(year2) - 1;
            strfyear = intyear1 + "-" + intyear2;
            lblfy.Text = strfyear;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Copies the session FY unchanged into lblfy1; a missing session value throws into the empty
    /// catch and leaves the label as it was.
    /// </summary>
    private void BindData1()
    {
        try
        {
            lblfy1.Text = Session["FY"].ToString();

        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Fills the assessment list with names (Examname shown, Fieldname as value) for the chosen
    /// branch, term and class group in the session year. The term is sent by its display text, not
    /// its ID. Any failure leaves the list as it was.
    /// </summary>
    private void BindAssesmentName()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetSI = new Hashtable();
            System.Data.DataTable dtbl = new System.Data.DataTable();
            HtblGetSI.Add("Identity", "BindFieldname");
            HtblGetSI.Add("BranchID", ddlBranch.SelectedValue);
            HtblGetSI.Add("TermName", ddlTerm.SelectedItem.ToString());
            HtblGetSI.Add("ExamClassGroupID", ddlCla.SelectedValue);
            HtblGetSI.Add("FY", Session["FY"]);
            dtbl = ObjService.GetTable("USP_mstExamAssesment_New", HtblGetSI);
            ddlassesment.DataSource = dtbl;
            ddlassesment.DataTextField = "Examname";
            ddlassesment.DataValueField = "Fieldname";
            ddlassesment.DataBind();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Closes the entry dialog and reloads the grid so it reflects any save made while the dialog
    /// was open; clear empties the form fields for the next open.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
        GridViewAssismentLoad();
        MsgAssesment.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Binds the dialog's class group list (ddlCla) for the branch in ddlBranch, with a "Select"
    /// row of ID 0 on top. Inserting that row needs the result to have FullName and ID columns;
    /// errors go to a browser alert through ShowMessage.
    /// </summary>
    private void ddlBindGroup()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetSI = new Hashtable();
            System.Data.DataTable DtblGetSI = new System.Data.DataTable();
            HtblGetSI.Add("Identity", "BindExamClassGroup");
            HtblGetSI.Add("TableName", "ExamClassGroup");
            HtblGetSI.Add("BranchID", ddlBranch.SelectedValue);
            HtblGetSI.Add("FY", Session["FY"]);
            DtblGetSI = ObjService.GetTable("USP_mstExamAssesment_New", HtblGetSI);
            DataRow Drow = DtblGetSI.NewRow();
            Drow["FullName"] = "Select";
            Drow["ID"] = "0";
            DtblGetSI.Rows.InsertAt(Drow, 0);
            ddlCla.DataSource = DtblGetSI;
            ddlCla.DataTextField = "FullName";
            ddlCla.DataValueField = "ID";
            ddlCla.DataBind();
            ObjService = null;
            HtblGetSI = null;
            DtblGetSI = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Only hides the save message; the new selection is not read here.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Loads all terms and binds the same table to the dialog list ddlTerm and the grid filter
    /// ddlTermG, with a "Select" row of ID 0 first. When the service returns no rows neither list
    /// is rebound, so both keep their earlier items.
    /// </summary>
    private void GridTermList()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetTerm = new Hashtable();
            System.Data.DataTable DtblTerm = new System.Data.DataTable();
            HtblGetTerm.Add("Identity", "BindTerm");
            DtblTerm = ObjService.GetTable("USP_mstExamTerm", HtblGetTerm);
            if (DtblTerm.Rows.Count > 0)
            {
                DataRow Drow = DtblTerm.NewRow();
                Drow["TermName"] = "Select";
                Drow["ID"] = 0;
                DtblTerm.Rows.InsertAt(Drow, 0);
                ddlTerm.DataSource = DtblTerm;
                ddlTerm.DataTextField = "TermName";
                ddlTerm.DataValueField = "ID";
                ddlTerm.DataBind();
                ddlTermG.DataSource = DtblTerm;
                ddlTermG.DataTextField = "TermName";
                ddlTermG.DataValueField = "ID";
                ddlTermG.DataBind();
            }
            ObjService = null;
            HtblGetTerm = null;
            DtblTerm = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Clears the form and puts the dialog back into insert mode, unlocking the term, name, branch,
    /// class group and assessment controls that GetData locks for editing.
    /// </summary>
    protected void BtnResetAssesment_Click(object sender, EventArgs e)
    {
        ddlTerm.SelectedIndex = -1;
        txtName.Text = string.Empty;
        txtOrder.Text = string.Empty;
        txtPassPercent.Text = string.Empty;
        txtReportName.Text = string.Empty;
        txtAnnualWtg.Text = string.Empty;
        MsgAssesment.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        BtnAddAssesment.Text = "Save";
        ddlTerm.Enabled = true;
        txtName.Enabled = true;
        ddlBranch.Enabled = true;
        ddlCla.Enabled = true;
        // Rebinding branches resets the branch choice, and the class group list is then rebound
        // for it; BindExamClassGroupID refreshes the grid filter's group list for ddlBran.
        bindBranch();
        ddlBindGroup();
        ddlassesment.Enabled = true;
        BindExamClassGroupID();
    }
    /// <summary>
    /// Saves the dialog. "Save" text with the add flag inserts, "Update" text with the edit flag
    /// updates the row whose ID is in lblid, and any other combination shows Permission Denied.
    /// Pass percent, order and class group go through Convert.ToInt32, so blank or non-numeric text
    /// throws out of this handler. On a positive affected-row count the grid reloads; the dialog
    /// stays open either way.
    /// </summary>
    protected void BtnAddAssesment_Click(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        // lblMsg is made visible so whichever result popup is written below can be seen.
        lblMsg.Style.Add("display", "block");
        if (BtnAddAssesment.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HtblAcourseType = new Hashtable();

            // Only the insert sends TermID; while editing, GetData locks the term list.
            HtblAcourseType.Add("TermID", Convert.ToInt32(ddlTerm.SelectedValue));
            HtblAcourseType.Add("AssesmentName", ddlassesment.SelectedValue);
            HtblAcourseType.Add("FY", Session["FY"]);
            HtblAcourseType.Add("Round", ddlRoundMark.SelectedItem.Text);
            HtblAcourseType.Add("ReportName", txtReportName.Text.Trim());
            HtblAcourseType.Add("SubjectPassingPercent", Convert.ToInt32(txtPassPercent.Text));
            HtblAcourseType.Add("OrderID", Convert.ToInt32(txtOrder.Text));
            HtblAcourseType.Add("ExamClassGroupID", Convert.ToInt32(ddlCla.SelectedValue));
            HtblAcourseType.Add("RoundPlace", ddlRoundPlace.SelectedItem.Value);
            HtblAcourseType.Add("BestAvgSum", ddlBestAvgSum.SelectedItem.Value);
            HtblAcourseType.Add("AddInTerm2", ddlAddInTerm2.SelectedItem.Value);
            HtblAcourseType.Add("AddInTerm3", ddlAddInTerm3.SelectedItem.Value);
            HtblAcourseType.Add("AnnualWtg", txtAnnualWtg.Text.Trim());
            HtblAcourseType.Add("Identity", "Insert");
            int result = Obj.GetExecuteQuery("USP_mstExamAssesment_New", HtblAcourseType);

            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewAssismentLoad();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            Obj = null;
            HtblAcourseType = null;
        }
        else if (BtnAddAssesment.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblMsg.Style.Add("display", "block");
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HtblAcourseType = new Hashtable();
            // lblid was filled by GetData when the row's edit command opened the dialog.
            HtblAcourseType.Add("ID", lblid.Text);
            HtblAcourseType.Add("FY", Session["FY"]);
            HtblAcourseType.Add("AssesmentName", ddlassesment.SelectedValue);
            HtblAcourseType.Add("ReportName", txtReportName.Text);
            HtblAcourseType.Add("Round", ddlRoundMark.SelectedItem.Text);
            HtblAcourseType.Add("SubjectPassingPercent", Convert.ToInt32(txtPassPercent.Text));
            HtblAcourseType.Add("OrderID", Convert.ToInt32(txtOrder.Text));
            HtblAcourseType.Add("ExamClassGroupID", Convert.ToInt32(ddlCla.SelectedValue));
            HtblAcourseType.Add("RoundPlace", ddlRoundPlace.SelectedItem.Value);
            HtblAcourseType.Add("BestAvgSum", ddlBestAvgSum.SelectedItem.Value);
            HtblAcourseType.Add("AddInTerm2", ddlAddInTerm2.SelectedItem.Value);
            HtblAcourseType.Add("AddInTerm3", ddlAddInTerm3.SelectedItem.Value);
            HtblAcourseType.Add("AnnualWtg", txtAnnualWtg.Text.Trim());
            HtblAcourseType.Add("Identity", "Update");
            int result = Obj.GetExecuteQuery("USP_mstExamAssesment_New", HtblAcourseType);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewAssismentLoad();

            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            Obj = null;
            HtblAcourseType = null;
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Empties the dialog's text fields and term choice and hides lblMsg; other list selections and
    /// the mode held in BtnAddAssesment are left alone.
    /// </summary>
    private void clear()
    {
        ddlTerm.SelectedIndex = -1;
        txtName.Text = string.Empty;
        txtOrder.Text = string.Empty;
        txtPassPercent.Text = string.Empty;
        txtReportName.Text = string.Empty;
        txtAnnualWtg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Handles the grid's two row commands; CommandArgument carries the record ID, which must parse
    /// as an integer. Each branch checks its own flag and otherwise shows Permission Denied in
    /// MsgAssesment.
    /// </summary>
    protected void GridViewAssisment_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            MsgAssesment.Style.Add("display", "none");
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
               
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // GetData fills and locks the dialog and switches it to "Update"; the assessment
                // list is then locked so the assessment of an existing record is not changed from
                // the dialog.
                GetData(Convert.ToInt32(ID));
                ddlassesment.Enabled = false;
            }
            else
            {
                MsgAssesment.Style.Add("display", "block");
                MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            MsgAssesment.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                // Delete already reloads the grid on success; the next call reloads it again
                // whatever the result.
                Delete(Convert.ToInt32(ID));
                GridViewAssismentLoad();
            }
            else
            {
                MsgAssesment.Style.Add("display", "block");
                MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one page of assessments for the grid filters: branch from ddlBran, group from
    /// ddlTermGroup (sent as ID), term from ddlTermG, and the session year. The count column of the
    /// first row is taken as the total and kept in ViewState for the paging buttons; no rows means
    /// a count of 0 and an empty grid. Errors are written to MsgAssesment as plain text.
    /// </summary>
    protected void GridViewAssismentLoad()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetInstType = new Hashtable();
            System.Data.DataTable DtbGetAssement = new System.Data.DataTable();

            HtblGetInstType.Add("BranchID", ddlBran.SelectedValue);
            HtblGetInstType.Add("Identity", "GridBindAssement");
            HtblGetInstType.Add("FY", Session["FY"]);
            HtblGetInstType.Add("ID", ddlTermGroup.SelectedValue);
            HtblGetInstType.Add("TermID", ddlTermG.SelectedValue);

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Convert.ToInt32 throws on non-numeric text, and the catch turns that into a
                // message.
                HtblGetInstType.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HtblGetInstType.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            DtbGetAssement = ObjService.GetTable("USP_mstExamAssesment_New", HtblGetInstType);
            if (DtbGetAssement.Rows.Count > 0)
            {
                GridViewAssisment.DataSource = DtbGetAssement;
                GridViewAssisment.DataBind();
                lblRecordCount.Text = DtbGetAssement.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = DtbGetAssement.Rows[0]["count"];
            }
            else
            {
                GridViewAssisment.DataSource = null;
                GridViewAssisment.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            ObjService = null;
            HtblGetInstType = null;
            DtbGetAssement = null;
        }
        catch (Exception ex)
        {
            MsgAssesment.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same class group lookup as ddlBindGroup, but it uses the grid filter branch ddlBran and
    /// binds into ddlTermGroup.
    /// </summary>
    private void BindExamClassGroupID()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetSI = new Hashtable();
            System.Data.DataTable DtblGetSI = new System.Data.DataTable();
            HtblGetSI.Add("Identity", "BindExamClassGroup");
            HtblGetSI.Add("TableName", "ExamClassGroup");
            HtblGetSI.Add("BranchID", ddlBran.SelectedValue);
            HtblGetSI.Add("FY", Session["FY"]);
            DtblGetSI = ObjService.GetTable("USP_mstExamAssesment_New", HtblGetSI);
            DataRow Drow = DtblGetSI.NewRow();
            Drow["FullName"] = "Select";
            Drow["ID"] = "0";
            DtblGetSI.Rows.InsertAt(Drow, 0);
            ddlTermGroup.DataTextField = "FullName";
            ddlTermGroup.DataValueField = "ID";
            ddlTermGroup.DataSource = DtblGetSI;
            ddlTermGroup.DataBind();
            ObjService = null;
            HtblGetSI = null;
            DtblGetSI = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads one record by ID into the dialog and switches it to "Update". Order matters: ddlBranch
    /// is set before ddlBindGroup because that call reads it, and ddlCla is set only after that
    /// rebind. BindAssesmentEdit runs after term and group are set and before
    /// ddlassesment.SelectedValue, since it fills that list. Setting a value that is not among a
    /// list's items throws, and nothing here catches it.
    /// </summary>
    private void GetData(int ID)
    {
        ddlCla.Enabled = false;
        SmsServicesClient ObjService = new SmsServicesClient();
        Hashtable HtblAssement = new Hashtable();
        System.Data.DataTable DtbGet = new System.Data.DataTable();
        HtblAssement.Add("Identity", "GetAssismentData");
        HtblAssement.Add("ID", ID);
        DtbGet = ObjService.GetTable("USP_mstExamAssesment_New", HtblAssement);
        if (DtbGet.Rows.Count > 0)
        {
            ddlBranch.SelectedValue = DtbGet.Rows[0]["BranchID"].ToString();
            ddlBranch.Enabled = false;
            BtnAddAssesment.Text = "Update";
            lblid.Text = DtbGet.Rows[0]["ID"].ToString();
            // Setting Text on a DropDownList selects the item whose value matches.
            ddlTerm.Text = DtbGet.Rows[0]["TermID"].ToString();
            txtReportName.Text = DtbGet.Rows[0]["ReportName"].ToString();
            ddlRoundMark.Text = DtbGet.Rows[0]["Round"].ToString();
            txtPassPercent.Text = DtbGet.Rows[0]["SubjectPassingPercent"].ToString();
            txtOrder.Text = DtbGet.Rows[0]["OrderID"].ToString();
            txtAnnualWtg.Text = DtbGet.Rows[0]["AnnualWtg"].ToString();
            ddlBindGroup();
            ddlCla.SelectedValue = DtbGet.Rows[0]["ExamClassGroupID"].ToString();
            BindAssesmentEdit();
            ddlassesment.SelectedValue = Convert.ToString(DtbGet.Rows[0]["AssesmentName"]);
            ddlRoundPlace.Text = DtbGet.Rows[0]["RoundPlace"].ToString();
            ddlBestAvgSum.Text = DtbGet.Rows[0]["BestAvgSum"].ToString();
            ddlAddInTerm2.Text = DtbGet.Rows[0]["AddInTerm2"].ToString();
            ddlAddInTerm3.Text = DtbGet.Rows[0]["AddInTerm3"].ToString();
            ddlTerm.Enabled = false;
            // txtName is locked when its current text is one of these fixed names; GetData itself
            // never writes txtName.
            if (txtName.Text == "FA1" || txtName.Text == "FA2" || txtName.Text == "SA1" || txtName.Text == "FA3" || txtName.Text == "FA4" || txtName.Text == "SA2" || txtName.Text == "FA5" || txtName.Text == "FA6" || txtName.Text == "FA7" || txtName.Text == "FA8" || txtName.Text == "FA9" || txtName.Text == "FA10" || txtName.Text == "FA11" || txtName.Text == "FA12")
            {
                txtName.Enabled = false;
            }
            else
            {
                txtName.Enabled = true;
            }
            // CheckValidation returns a count from the service for this record's ID. A positive
            // count locks the rounding, best/average/sum and add-in lists; zero unlocks them.
            int CheckMarks = CheckValidation();
            if (CheckMarks > 0)
            {
                ddlRoundMark.Enabled = false;
                ddlRoundPlace.Enabled = false;
                ddlBestAvgSum.Enabled = false;
                ddlAddInTerm2.Enabled = false;
                ddlAddInTerm3.Enabled = false;
            }
            else
            {
                ddlRoundMark.Enabled = true;
                ddlRoundPlace.Enabled = true;
                ddlBestAvgSum.Enabled = true;
                ddlAddInTerm2.Enabled = true;
                ddlAddInTerm3.Enabled = true;
            }
        }
        ObjService = null;
        HtblAssement = null;
        DtbGet = null;
    }
    /// <summary>
    /// Same as BindAssesmentName but with the BindFieldnameEdit action, used when an existing
    /// record is opened.
    /// </summary>
    private void BindAssesmentEdit()
    {
        try
        {
            SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblGetSI = new Hashtable();
            System.Data.DataTable dtbl = new System.Data.DataTable();
            HtblGetSI.Add("Identity", "BindFieldnameEdit");
            HtblGetSI.Add("BranchID", ddlBranch.SelectedValue);
            HtblGetSI.Add("TermName", ddlTerm.SelectedItem.ToString());
            HtblGetSI.Add("ExamClassGroupID", ddlCla.SelectedValue);
            HtblGetSI.Add("FY", Session["FY"]);
            dtbl = ObjService.GetTable("USP_mstExamAssesment_New", HtblGetSI);
            ddlassesment.DataSource = dtbl;
            ddlassesment.DataTextField = "Examname";
            ddlassesment.DataValueField = "Fieldname";
            ddlassesment.DataBind();
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Deletes a record by ID. On a positive affected-row count it reloads the grid, rebinds the
    /// term lists and clears the form, and in either case it shows the result in MsgAssesment.
    /// </summary>
    private void Delete(int ID)
    {
        SmsServicesClient Obj = new SmsServicesClient();
        Hashtable HtblDel = new Hashtable();
        HtblDel.Add("ID", ID);
        HtblDel.Add("Identity", "Delete");
        int result = Obj.GetExecuteQuery("USP_mstExamAssesment_New", HtblDel);
        if (result > 0)
        {
            MsgAssesment.Style.Add("display", "block");
            MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridViewAssismentLoad();
            GridTermList();
            clear();
        }
        else
        {
            MsgAssesment.Style.Add("display", "block");
            MsgAssesment.Text = "<div class='overlay1' ><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        Obj = null;
        HtblDel = null;
    }
    protected void ddlTermGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        // A new group filter restarts at page one before the reload.
        ViewState["PageNumber"] = 1;
        GridViewAssismentLoad();
    }
    protected void ddlTerm_SelectedIndexChanged(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        // The assessment names depend on the term, so changing the term rebinds that list.
        BindAssesmentName();
    }
    /// <summary>
    /// Clears the typed page so the stored number is used, then steps back one page; page 1 is the
    /// floor.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridViewAssismentLoad();
            }
        }
        catch (Exception ex)
        {
            MsgAssesment.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        try
        {
            MsgAssesment.Text = string.Empty;
            MsgAssesment.Style.Add("display", "none");
            txtPageNo.Text = string.Empty;
            // Moves forward while the stored count divided by the current page number, rounded up,
            // is above 10. With a count of 25: page 1 gives 25, so it moves to 2; page 2 gives
            // 12.5, rounded to 13, so it moves to 3; page 3 gives 8.33, rounded to 9, so it stops.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                GridViewAssismentLoad();
            }
        }
        catch (Exception ex)
        {
            MsgAssesment.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the typed page when it lies within the page count, taken as the stored count
    /// divided by 10 and rounded up. A count of 25 gives 3 pages, so 3 is accepted and 4 is ignored
    /// with no message. Blank or "0" shows an error popup, and non-numeric text throws so the catch
    /// shows the exception message.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("display", "block");
        try
        {
            MsgAssesment.Text = string.Empty;
            MsgAssesment.Style.Add("display", "block");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    // txtPageNo keeps the typed number, and GridViewAssismentLoad sends that
                    // number instead of the stored one.
                    GridViewAssismentLoad();
                }
            }
            else
            {
                MsgAssesment.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            MsgAssesment.Text = ex.Message;
        }
    }
    /// <summary>
    /// Shows msg as a browser alert after the page loads. HttpUtility.JavaScriptStringEncode
    /// escapes quotes and control characters so the text stays inside the single-quoted literal.
    /// Every call uses this page's type and the key "Confirmation".
    /// </summary>
    private void ShowMessage(string msg)
    {
        Type cstype = GetType();
        string str1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, cstype, "Confirmation", str1, true);
    }
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the dialog's branch resets paging and rebinds its class group list for that
        // branch.
        ViewState["PageNumber"] = 1;
        ddlBindGroup();
    }
    /// <summary>
    /// Binds both branch lists, the dialog's ddlBranch and the grid filter's ddlBran, from one
    /// service call with no "Select" row, so the first branch returned becomes the selection. When
    /// no rows come back neither list is rebound. Service errors are not caught here.
    /// </summary>
    private void bindBranch()
    {
         SmsServicesClient ObjService = new SmsServicesClient();
            Hashtable HtblBindBranch = new Hashtable();
            System.Data.DataTable DtblBranch = new System.Data.DataTable();
            HtblBindBranch.Add("Identity", "BindBranch");
            HtblBindBranch.Add("FY", Session["FY"]);
            DtblBranch = ObjService.GetTable("USP_mstExamAssesment_New", HtblBindBranch);
            if (DtblBranch.Rows.Count > 0)
            {
                DataRow dRow1 = DtblBranch.NewRow();
                ddlBranch.DataSource = DtblBranch;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                ddlBran.DataSource = DtblBranch;
                ddlBran.DataTextField = "ShortCode";
                ddlBran.DataValueField = "ID";
                ddlBran.DataBind();
            }
    }
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the grid's branch resets paging, rebinds the group filter for that branch and
        // reloads the grid.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        MsgAssesment.Style.Add("display", "none");
        lblContentMessage.Text = "";
        BindExamClassGroupID();
        GridViewAssismentLoad();
    }
    /// <summary>
    /// Asks USP_mstExamPlan_New for the CheckMarksEntryAssesment count of the record in lblid and
    /// returns it. It reads the first row of the first table, so the procedure must return at least
    /// one row with a Count column; otherwise the indexer or the conversion throws.
    /// </summary>
    public int CheckValidation()
    {
        SmsServicesClient ObjService = new SmsServicesClient();
        Hashtable HtblErrMsg = new Hashtable();
        HtblErrMsg.Add("Identity", "CheckMarksEntryAssesment");
        HtblErrMsg.Add("FY", Session["FY"]);
        HtblErrMsg.Add("ID", lblid.Text);
        DataSet dt = ObjService.GetDataset("USP_mstExamPlan_New", HtblErrMsg);
        return Convert.ToInt32(dt.Tables[0].Rows[0]["Count"].ToString());
    }
    protected void ddlTermG_SelectedIndexChanged(object sender, EventArgs e)
    {
        MsgAssesment.Style.Add("display", "none");
        lblContentMessage.Text = "";
        // A new term filter restarts at page one and reloads the grid.
        ViewState["PageNumber"] = 1;
        GridViewAssismentLoad();
    }
}
