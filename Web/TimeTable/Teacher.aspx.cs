/*
 * Manages teacher records through the USP_TTmstTeacher procedure, with an Identity key choosing
 * listing, lookup, insert, update or delete. First load binds the grid and then fills four
 * dropdowns, each given a leading "Select" item whose value is "0". Adding and editing take place
 * in a popup shown through the light and fade elements; an Edits command loads the record into the
 * form and lblID and switches btnSave to Update, so btnSave_Click calls UpdateTeacher instead of
 * Save. ViewState["PageNumber"] holds the page, txtPageNo can override it, and
 * ViewState["CountRecord"] holds the total that the next and go-to-page handlers check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;

public partial class TimeTable_Teacher : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Page 1 is seeded only on first load; paging handlers change it afterwards.
            ViewState["PageNumber"] = 1;
            GridBind();
            BindClassGroup();
            BindClass();
            BindSection();
            BindSubject();
        }
    }

    #region GridBind
    private void GridBind()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "ClassGridBind");
        // "0", blank and non-numeric page numbers fall back to ViewState.
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        // Search text is trimmed and sent only when the box is non-empty.
        if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
        {
            ht.Add("Search", txtSearch.Text.Trim());
        }
        dt = ws.GetTable("USP_TTmstTeacher", ht);
        // When no rows come back, the grid is emptied and the count label and CountRecord are
        // set to zero.
        if (dt.Rows.Count > 0)
        {
            grdMainTeacher.DataSource = dt;
            grdMainTeacher.DataBind();
            // The total comes from row 0's count column and is what btnNext_Click and
            // btnGrdGO_Click use to decide whether another page exists.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdMainTeacher.DataSource = dt;
            grdMainTeacher.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
    }
    #endregion

    #region Grid Methods
    /// <summary>
    /// Each of the four dropdown binders inserts a row at index 0 before binding, so "Select" with
    /// value "0" is the first item. The returned table must have ClassGroupName and ID columns, or
    /// assigning the new row's fields throws.
    /// </summary>
    private void BindClassGroup()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "SelectClassGroupName");
        dt = ws.GetTable("USP_TTmstTeacher", ht);
        DataRow newRow = dt.NewRow();
        newRow["ClassGroupName"] = "Select";
        newRow["ID"] = "0";
        dt.Rows.InsertAt(newRow, 0);
        ddlClassGroup.DataSource = dt;
        ddlClassGroup.DataTextField = "ClassGroupName";
        ddlClassGroup.DataValueField = "ID";
        ddlClassGroup.DataBind();
        // Nulling the locals only drops the references; it does not close the service client.
        ws = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Lists classes by ClassCode with ID as the value, which GetData later selects from the
    /// record's ClassID.
    /// </summary>
    private void BindClass()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "SelectClassName");
        dt = ws.GetTable("USP_TTmstTeacher", ht);
        DataRow newRow = dt.NewRow();
        newRow["ClassCode"] = "Select";
        newRow["ID"] = "0";
        dt.Rows.InsertAt(newRow, 0);
        ddlClass.DataSource = dt;
        ddlClass.DataTextField = "ClassCode";
        ddlClass.DataValueField = "ID";
        ddlClass.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Lists sections by name with ID as the value, matched in GetData against the record's
    /// SectionID.
    /// </summary>
    private void BindSection()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "SelectSectionName");
        dt = ws.GetTable("USP_TTmstTeacher", ht);
        DataRow newRow = dt.NewRow();
        newRow["Section"] = "Select";
        newRow["ID"] = "0";
        dt.Rows.InsertAt(newRow, 0);
        ddlSection.DataSource = dt;
        ddlSection.DataTextField = "Section";
        ddlSection.DataValueField = "ID";
        ddlSection.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Lists subjects with ID as the value; GetData selects from DeptSubjectID, and Save and
    /// UpdateTeacher send the chosen value under that key.
    /// </summary>
    private void BindSubject()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "SelectSubjectName");
        dt = ws.GetTable("USP_TTmstTeacher", ht);
        DataRow newRow = dt.NewRow();
        newRow["SubjectName"] = "Select";
        newRow["ID"] = "0";
        dt.Rows.InsertAt(newRow, 0);
        ddlSubject.DataSource = dt;
        ddlSubject.DataTextField = "SubjectName";
        ddlSubject.DataValueField = "ID";
        ddlSubject.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    #endregion

    #region GridView RowCommand
    protected void grdMainTeacher_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblmsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            // Showing light and fade opens the popup before the form is filled.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            String RowNumber = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(RowNumber));
            btnSave.Text = "Update";
        }
        if (e.CommandName == "Deletes")
        {
            // Delete results go to lblmsg rather than lblShowMsg, so that label is made visible
            // first.
            lblmsg.Style.Add("display", "block");
            String RowNumber = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(RowNumber));
            // The grid is rebound on the same page number after the delete, whatever the result.
            GridBind();
        }
    }
    /// <summary>
    /// Fills the popup form from the SelectTeacher row and sets lblID for UpdateTeacher. Each
    /// SelectedValue assignment has to match an item bound at first load, with "0" matching the
    /// Select item. Nothing changes when no row comes back.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "SelectTeacher");
        DataTable dt = ws.GetTable("USP_TTmstTeacher", ht);
        if (dt.Rows.Count > 0)
        {
            ddlClassGroup.SelectedValue = dt.Rows[0]["ClassGroupID"].ToString();
            // Runs the class group change handler directly, as a real selection change on the
            // dropdown would.
            ddlClassGroup_SelectedIndexChanged(new object(), new EventArgs());
            txtCode.Text = dt.Rows[0]["TeacherCode"].ToString();
            txtName.Text = dt.Rows[0]["TeacherName"].ToString();
            int ClasTeacher = Convert.ToInt32(dt.Rows[0]["ClassTeacher"]);
            // A positive ClassTeacher flag checks the box and enables all three dropdowns; zero or
            // less unchecks it and disables only ddlSubject, leaving ddlClass and ddlSection as
            // they were.
            if(ClasTeacher>0)
            {
                chkClassTeacher.Checked = true;
                ddlClass.Enabled = true;
                ddlSection.Enabled = true;
                ddlSubject.Enabled = true;
            }
            else
            {
                chkClassTeacher.Checked = false;
                ddlSubject.Enabled = false;
            }
            ddlClass.SelectedValue = dt.Rows[0]["ClassID"].ToString();
            ddlSection.SelectedValue = dt.Rows[0]["SectionID"].ToString();
            ddlSubject.SelectedValue = dt.Rows[0]["DeptSubjectID"].ToString();
            // IsSubstitution is read the same way: any positive value checks the box.
            int Substitute = Convert.ToInt32(dt.Rows[0]["IsSubstitution"]);
            if (Substitute > 0)
            {
                chkIsSubstitute.Checked = true;
            }
            else
            {
                chkIsSubstitute.Checked = false;
            }
            txtSubstituteLimit.Text = dt.Rows[0]["LimitSubstitution"].ToString();
            lblID.Text = dt.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
        }
    }
    private void Delete(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "DeleteTeacher");
        ht.Add("ID", ID);
        int result = ws.GetExecuteQuery("USP_TTmstTeacher", ht);
        if (result > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Can Not Be Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region Control Event
    /// <summary>
    /// Opens the popup and clears the form, which also resets btnSave to Save so the next click
    /// inserts.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        clear();
    }
    /// <summary>
    /// Inserts a new teacher. ClassGroupSID, DeptSubjectID and LimitSubstitution are taken from
    /// ddlClassGroup, ddlSubject and txtSubstituteLimit.
    /// </summary>
    public void Save()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ClassGroupSID", ddlClassGroup.SelectedValue);
        ht.Add("TeacherCode", txtCode.Text);
        ht.Add("TeacherName", txtName.Text);
        // The check box becomes a 1 or 0 flag, the same encoding GetData reads back.
        if (chkClassTeacher.Checked)
        {
            ht.Add("ClassTeacher", 1);
        }
        else
        {
            ht.Add("ClassTeacher", 0);
        }
        // ListControl.Text returns the selected value, so these send IDs, including "0" when
        // Select is left chosen.
        ht.Add("ClassID", ddlClass.Text);
        ht.Add("SectionID", ddlSection.Text);
        ht.Add("DeptSubjectID", ddlSubject.Text);
        // With substitution off, 0 is sent as the limit whatever the text box holds.
        if (chkIsSubstitute.Checked)
        {
            ht.Add("IsSubstitution", 1);
            ht.Add("LimitSubstitution", txtSubstituteLimit.Text);
        }
        else
        {
            ht.Add("IsSubstitution", 0);
            ht.Add("LimitSubstitution", 0);
        }
        ht.Add("Identity", "InsertTeacher");
        int result = ws.GetExecuteQuery("USP_TTmstTeacher", ht);
        // A positive count means inserted; anything else is shown as a duplicate.
        if (result > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        // btnSave_Click calls GridBind again after this returns.
        GridBind();
    }
    /// <summary>
    /// Any exception from Save or UpdateTeacher, including those thrown by the service call,
    /// becomes a browser alert through ShowMessage, and the final GridBind is then skipped.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            // The button text chooses the action: "Save" inserts, and any other text updates the
            // record in lblID.
            if (btnSave.Text == "Save")
            {
                Save();
            }
            else
            {
                UpdateTeacher();
            }
            GridBind();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    private void UpdateTeacher()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "UpdateTeacherInfo");
        ht.Add("ID", lblID.Text);
        ht.Add("TeacherCode", txtCode.Text);
        ht.Add("TeacherName", txtName.Text);
        // Unlike Save, the substitution limit is sent as typed even when substitution is off, and
        // an empty box is sent as an empty string.
        ht.Add("LimitSubstitution", txtSubstituteLimit.Text);
        ht.Add("ClassGroupSID", ddlClassGroup.SelectedValue);
        // Update sends SelectedValue while Save uses Text; both give the selected item's value.
        ht.Add("ClassID", ddlClass.SelectedValue);
        ht.Add("SectionID", ddlSection.SelectedValue);
        if (chkClassTeacher.Checked)
        {
            ht.Add("ClassTeacher", 1);
        }
        else
        {
            ht.Add("ClassTeacher", 0);
        }
        if (chkIsSubstitute.Checked)
        {
            ht.Add("IsSubstitution", 1);
        }
        else
        {
            ht.Add("IsSubstitution", 0);
        }
        ht.Add("DeptSubjectID", ddlSubject.Text);
        int result = ws.GetExecuteQuery("USP_TTmstTeacher", ht);
        // A positive count means updated; zero or less shows the already-exists popup.
        if (result > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exist for update</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        GridBind();
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }
    /// <summary>
    /// Resets messages, inputs, check boxes and the save mode. SelectedIndex -1 clears each
    /// dropdown's selection, so the Select item at index 0 shows again. txtSearch and txtPageNo are
    /// emptied, but ViewState["PageNumber"] is kept, so the next bind uses the stored page.
    /// </summary>
    private void clear()
    {
        lblShowMsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        txtCode.Text = string.Empty;
        txtName.Text = string.Empty;
        txtSubstituteLimit.Text = string.Empty;
        btnSave.Text = "Save";
        chkIsSubstitute.Checked = false;
        chkClassTeacher.Checked = false;
        ddlClass.SelectedIndex = -1;
        ddlClassGroup.SelectedIndex = -1;
        ddlSection.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        txtSearch.Text = string.Empty;
        txtPageNo.Text = string.Empty;
    }
    /// <summary>
    /// Closes the popup and clears the form; imgClose_Click1 does the same.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        // Both labels are emptied and hidden so an earlier save or delete popup does not show
        // again after paging.
        lblShowMsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Page 1 is the floor; clicking previous there does nothing.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // Divides the total by the current page and advances while the rounded-up result exceeds
        // 10. With 45 teachers on page 3, 45 / 3 = 15, so page 4 loads; with 30 on page 3, 30 / 3
        // = 10 and nothing happens.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            GridBind();
        }
    }
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblShowMsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        // lblmsg is shown here so the error popup below can be seen.
        lblmsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // Pages are the total over 10, rounded up: 41 teachers give 4.1, so 5, and any page up
            // to 5 is accepted. A larger number leaves the page as it is, with no message.
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            // A non-numeric entry does not reach here; it gets the message below.
            if (pageCount >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                GridBind();
            }
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the message stays inside the
        // single-quoted alert string.
        string strMsg = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strMsg, true);
    }
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search restarts at page 1 and empties txtPageNo so a typed page cannot override
        // it.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
        lblmsg.Style.Add("display", "none");
    }
    #endregion
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }
}
