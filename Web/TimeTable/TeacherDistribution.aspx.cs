/*
 * Code-behind for a web form that records which classes, sections, subjects, labs and period
 * counts a teacher covers, optionally alongside parallel teachers. Each database call goes through
 * SmsServicesClient to the single procedure USP_TTTeacherDistribution, chosen by the "Identity"
 * key of a Hashtable of parameters. On first load the lookup lists are fetched, given a
 * placeholder row with ID 0 at index 0, and cached in ViewState. Picking a teacher resolves its ID
 * and distribution type, and insert, edit, delete and paging handlers afterwards rebuild the grid
 * and insert controls through BindGrid. Fields are reset on every request, so handlers store the
 * teacher ID and type in ViewState before BindGrid reads them back. Chosen parallel teachers build
 * up in session and in comma-terminated text boxes until a reset clears them.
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
using System.Xml.Linq;
using WebService;

public partial class TimeTable_TeacherDistribution : System.Web.UI.Page
{
    /// <summary>
    /// Parallel-teacher ID list sent with an insert; it stays null in any request where the
    /// parallel ID text box is empty.
    /// </summary>
    string PTIDS;
    /// <summary>
    /// When true, the insert paths drop the last character, the trailing comma, from the parallel
    /// ID text before sending it.
    /// </summary>
    bool checkstatus = false;
    /// <summary>
    /// Distribution type code for this request: I, IP, IC or PC as assigned here, or the suffix of
    /// an existing teacher's dropdown value; refilled from ViewState or the dropdown.
    /// </summary>
    string DistType = "";
    string TeacherType = "";
    string OutValues = "";
    /// <summary>
    /// Teacher ID for the current request; lost at the end of each request, so it is copied to
    /// ViewState["TeacherID"].
    /// </summary>
    int Svalue = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Lookup lists are loaded only on the first GET; postbacks rely on the dropdowns' own
        // state and the tables cached in ViewState.
        if (!IsPostBack)
        {
            // Starts with an empty parallel-teacher selection, so IDs picked in an earlier visit
            // do not carry over.
            Session["ListofTeachers"] = null;
            // BindTeacher reads lbStatusofneworExisiting, so at this point the list follows
            // whatever text that label starts with.
            BindTeacher();
            BindClass();
            BindSection();
            BindSubject();
            BindLab();
        }
    }

    /// <summary>
    /// Fills the edit-mode dropdowns of the row being edited, using lookup tables cached in
    /// ViewState by BindSubject and BindLab.
    /// </summary>
    protected void grdTeacherDistribution_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // RowState is a flag set, so a bitwise test catches edit rows that are also alternating
        // rows.
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            GridViewRow row = e.Row;
            // In combined mode the subject dropdown is left unbound, so validators pointing at it
            // are switched off to let the update post.
            if (RbCombined.Checked)
            {
                foreach (BaseValidator validator in Page.Validators)
                {
                    if (validator.ControlToValidate == "DwnSubject")
                    {
                        validator.Enabled = false;
                    }
                }
            }
            else
            {
                // DataKeys positions used throughout: 0 row ID, 1 class, 2 section, 3 subject, 4
                // lab, 5 group, 6 distribution type, 7 teacher ID, 8 old group ID.
                String SubID = grdTeacherDistribution.DataKeys[e.Row.RowIndex].Values[3].ToString();
                DropDownList DwnSubject = (DropDownList)row.Cells[0].FindControl("DwnSubject");
                DwnSubject.DataSource = (DataTable)ViewState["BindSubject"];
                DwnSubject.DataTextField = "SubjectCode";
                DwnSubject.DataValueField = "ID";
                DwnSubject.DataBind();
                // Preselects the row's stored subject; this needs the ID to exist in the cached
                // subject table.
                DwnSubject.SelectedValue = SubID;
            }
            // The lab dropdown is bound in both modes, with the row's current lab preselected.
            String LabID = grdTeacherDistribution.DataKeys[e.Row.RowIndex].Values[4].ToString();
            DropDownList DwnLab = (DropDownList)row.Cells[0].FindControl("DwnLab");
            DwnLab.DataSource = (DataTable)ViewState["BindLab"];
            DwnLab.DataTextField = "Labname";
            DwnLab.DataValueField = "ID";
            DwnLab.DataBind();
            DwnLab.SelectedValue = LabID;
            String GroupID = grdTeacherDistribution.DataKeys[e.Row.RowIndex].Values[5].ToString();
            String DistribuType = grdTeacherDistribution.DataKeys[e.Row.RowIndex].Values[6].ToString();
            int Tid = Convert.ToInt32(grdTeacherDistribution.DataKeys[e.Row.RowIndex].Values[7]);
            // Storing teacher and type here keeps them in ViewState for the postback that follows
            // the edit.
            Svalue = Tid;
            ViewState["TeacherID"] = Svalue;
            ViewState["DistributionType"] = DistribuType;
            DistType = DistribuType;
        }
    }

    protected void grdTeacherDistribution_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }

    /// <summary>
    /// Puts the chosen row into edit mode; the grid must be rebound for the edit templates and
    /// RowDataBound to run.
    /// </summary>
    protected void grdTeacherDistribution_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // EditIndex is set before BindGrid so the rebinding renders the row in edit mode.
        grdTeacherDistribution.EditIndex = e.NewEditIndex;
        String GroupID = grdTeacherDistribution.DataKeys[e.NewEditIndex].Values[5].ToString();
        String DistribuType = grdTeacherDistribution.DataKeys[e.NewEditIndex].Values[6].ToString();
        int Tid = Convert.ToInt32(grdTeacherDistribution.DataKeys[e.NewEditIndex].Values[7]);
        Svalue = Tid;
        ViewState["TeacherID"] = Svalue;
        ViewState["DistributionType"] = DistribuType;
        DistType = DistribuType;
        // BindGrid reads the teacher and type from ViewState, which is why both are written just
        // above.
        BindGrid();
    }

    /// <summary>
    /// Reads the edited values from the row's controls plus the fixed keys from DataKeys, saves
    /// them, and redisplays the grid in read mode.
    /// </summary>
    protected void grdTeacherDistribution_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        GridViewRow row = grdTeacherDistribution.Rows[e.RowIndex];
        string ID = grdTeacherDistribution.DataKeys[e.RowIndex].Values[0].ToString();
        string ClassID = grdTeacherDistribution.DataKeys[e.RowIndex].Values[1].ToString();
        string SectionID = grdTeacherDistribution.DataKeys[e.RowIndex].Values[2].ToString();
        // Subject and lab come from the edit dropdowns, so they reflect the user's choice, not the
        // stored keys.
        string SubjectID = ((row.Cells[0].FindControl("DwnSubject")) as DropDownList).SelectedValue;
        string LabID = ((row.Cells[0].FindControl("DwnLab")) as DropDownList).SelectedValue;
        // Convert.ToInt32 throws on empty or non-numeric text, so the Period box must hold a whole
        // number.
        int OldPeriod= Convert.ToInt32((row.Cells[0].FindControl("Period") as TextBox).Text);
        String GroupID = grdTeacherDistribution.DataKeys[e.RowIndex].Values[5].ToString();
        String DistributionType = grdTeacherDistribution.DataKeys[e.RowIndex].Values[6].ToString();
        int Tid = Convert.ToInt32(grdTeacherDistribution.DataKeys[e.RowIndex].Values[7]);
        // Position 8 is what UpdateDistribution sends as GroupID.
        string oldgroupID= Convert.ToString(grdTeacherDistribution.DataKeys[e.RowIndex].Values[8]);
        // Clearing EditIndex before the rebind returns the row to read mode.
        grdTeacherDistribution.EditIndex = -1;
        UpdateDistribution(Convert.ToInt32(ID), Convert.ToInt32(ClassID), Convert.ToInt32(LabID), Convert.ToInt32(SectionID), Convert.ToInt32(SubjectID), Convert.ToInt32(OldPeriod), DistributionType, oldgroupID);
        Svalue = Tid;
        ViewState["TeacherID"] = Svalue;
        ViewState["DistributionType"] = DistributionType;
        DistType = DistributionType;
        BindGrid();
    }

    /// <summary>
    /// Leaves edit mode without saving; the teacher ID kept in ViewState from the edit request is
    /// reused by BindGrid.
    /// </summary>
    protected void grdTeacherDistribution_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        grdTeacherDistribution.EditIndex = -1;
        String GroupID = grdTeacherDistribution.DataKeys[e.RowIndex].Values[5].ToString();
        String DistributionType = grdTeacherDistribution.DataKeys[e.RowIndex].Values[6].ToString();
        int Tid = Convert.ToInt32(grdTeacherDistribution.DataKeys[e.RowIndex].Values[7]);
        Svalue = Tid;
        ViewState["DistributionType"] = DistributionType;
        DistType = DistributionType;
        BindGrid();
    }

    /// <summary>
    /// Loads the current teacher's distribution rows into the grid, then sets the status labels,
    /// the radio buttons and which insert controls are locked, based on the rows returned.
    /// </summary>
    private void BindGrid()
    {
        // Both values come from ViewState because fields do not survive postbacks; a missing
        // TeacherID converts to 0.
        DistType = Convert.ToString(ViewState["DistributionType"]);
        Svalue = Convert.ToInt32(ViewState["TeacherID"]);
        String OutputValue = "";
        SmsServicesClient Client = new SmsServicesClient();
        DataTable Dt = new DataTable();
        Hashtable htGetClass = new Hashtable();
        // "BindTechDt" asks the procedure for the teacher's rows filtered by the distribution
        // type.
        htGetClass.Add("Identity", "BindTechDt");
        htGetClass.Add("TeacherID", Svalue);
        htGetClass.Add("DistributionType", DistType);

        Dt = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        grdTeacherDistribution.DataSource = Dt;
        grdTeacherDistribution.DataBind();
        int CountValue = Dt.Rows.Count;
        // Defaults so the later locking step has values even when no row sets them.
        ViewState["SubjectID"] = 0;
        ViewState["Period"] = 0;
        ViewState["LabID"] = 0;
        Hashtable DistTypeValue = new Hashtable();
        if (CountValue > 0)
        {
            // Each row overwrites the ViewState entries, so the last row's subject, period, lab
            // and parallel teachers are what the locked insert controls show.
            foreach (DataRow Datarow in Dt.Rows)
            {
                try
                {
                    ViewState["PTIDS"] = Datarow["PTIDS"].ToString();
                    ViewState["PTeachers"] = Datarow["PTeachers"].ToString();
                    ViewState["DistributionType"] = Datarow["DistributionType"].ToString();
                    ViewState["SubjectID"] = Datarow["SubjectID"];
                    ViewState["Period"] = Datarow["Period"];
                    ViewState["LabID"] = Datarow["LabID"];
                    lblTotalPeroids.Text = "Total Period=" + Datarow["TotalPeroids"].ToString();
                    DistTypeValue.Add(Datarow["DistributionType"], Datarow["DistributionType"]);
                }
                catch
                {

                }
            }
            lbStatusValue.Text = "";
            foreach (Object value in DistTypeValue.Values)
            {
                lbStatusValue.Text += value.ToString() + ",";
            }
            // Drops the trailing comma: "I,IP," becomes "I,IP". The set is non-empty here, since
            // the first row's Add cannot hit a repeated key.
            OutputValue = lbStatusValue.Text.Remove(lbStatusValue.Text.Length - 1, 1);
            lbStatusValue.Text = OutputValue;
            ViewState["StatusValues"] = OutputValue;
        }
        else
        {
            ViewState["StatusValues"] = "";
            OutputValue = "";
            // No rows: the status reads "Blank" and the total period count shows 0.
            lbStatusValue.Text = "Blank";
            lblTotalPeroids.Text = "Total Period=0";
        }
        char[] delimiters = new char[] { ',' };
        if (OutputValue.Length > 2)
            OutputValue.Split(delimiters);
        // For an existing teacher with rows, the radio matching the stored type is checked and the
        // other is disabled, so a new row keeps the same mode.
        if (CountValue > 0 && lbStatusofneworExisiting.Text.Trim() == "Exist")
        {
            // The text must equal exactly "I" or "IP"; any other value, such as "IC" or a joined
            // list like "I,IP", selects combined mode.
            if (lbStatusValue.Text.Trim() == "I" || lbStatusValue.Text.Trim() == "IP")
            {
                RbIndependent.Enabled = true;
                RbIndependent.Checked = true;
                RbCombined.Enabled = false;
                RbCombined.Checked = false;
            }
            else
            {
                RbCombined.Enabled = true;
                RbCombined.Checked = true;
                RbIndependent.Enabled = false;
                RbIndependent.Checked = false;
            }
        }
        else
        {
            // A new teacher, or one with no rows, can pick either mode; independent is checked by
            // default.
            RbIndependent.Enabled = true;
            RbIndependent.Checked = true;
            RbCombined.Enabled = true;
        }

        // Combined distributions of an existing teacher share subject, period and lab, so those
        // insert fields are locked to the values taken from the last row.
        if ((DistType == "IC" || DistType == "PC") && CountValue > 0 && lbStatusofneworExisiting.Text.Trim() == "Exist")
        {
            InsertDwnSubject.Enabled = false;
            InsertPeriod.Enabled = false;
            InsertDwnLab.Enabled = false;
            // Setting SelectedValue needs the stored ID to be present in the dropdown's items.
            InsertDwnSubject.SelectedValue = ViewState["SubjectID"].ToString();
            InsertPeriod.Text = ViewState["Period"].ToString();
            InsertDwnLab.SelectedValue = ViewState["LabID"].ToString();
            // PC also fixes the parallel teachers, copying the stored names and IDs into the text
            // boxes.
            if (DistType == "PC")
            {
                InsertDwnParallelTeacher.Enabled = false;
                TxtParallelTeacher.Text = ViewState["PTeachers"].ToString();
                TxtParallelTeacherIDS.Text = ViewState["PTIDS"].ToString();
            }
            else
            {
                InsertDwnParallelTeacher.Enabled = true;
            }
        }
        else
        {
            InsertDwnSubject.Enabled = true;
            InsertPeriod.Enabled = true;
            InsertDwnLab.Enabled = true;
            InsertDwnParallelTeacher.Enabled = true;
        }
        // An existing independent teacher without parallel teachers cannot add any.
        if (DistType == "I" && lbStatusofneworExisiting.Text.Trim() == "Exist")
        {
            InsertDwnParallelTeacher.Enabled = false;
        }


    }


    /// <summary>
    /// Loads classes into the insert dropdown and caches the table in ViewState.
    /// </summary>
    private void BindClass()
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        DataTable DtModules = new DataTable();
        htGetClass.Add("Identity", "BindClass");

        DtModules = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        // The placeholder row with ID 0 goes in at index 0, so SelectedIndex 0 means "nothing
        // chosen"; Reset and the handlers rely on this.
        DataRow NewRow = DtModules.NewRow();

        NewRow["ClassCode"] = "-Class-";
        NewRow["ID"] = 0;
        DtModules.Rows.InsertAt(NewRow, 0);
        ViewState["BindClass"] = DtModules;
        InsertDwnClass.DataSource = DtModules;
        InsertDwnClass.DataTextField = "ClassCode";
        InsertDwnClass.DataValueField = "ID";
        InsertDwnClass.DataBind();
    }
    /// <summary>
    /// Loads the teacher list; the label decides whether the procedure is asked for "Exist" or
    /// "New" teachers.
    /// </summary>
    private void BindTeacher()
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        DataTable DtModules = new DataTable();
        htGetClass.Add("Identity", "BindTeacher");
        // Existing-teacher values take the form "id-type", such as "12-IC", which the handlers
        // split on '-'.
        htGetClass.Add("NeweworExist", lbStatusofneworExisiting.Text.Trim() == "Exist" ? "Exist" : "New");
        DtModules = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        DataRow NewRow = DtModules.NewRow();
        NewRow["TeacherCode"] = "-Select-";
        NewRow["ID"] = 0;
        DtModules.Rows.InsertAt(NewRow, 0);
        ViewState["BindTeacher"] = DtModules;
        DwnTeacher.DataSource = DtModules;
        DwnTeacher.DataTextField = "TeacherCode";
        DwnTeacher.DataValueField = "ID";
        DwnTeacher.DataBind();

    }
    /// <summary>
    /// Loads labs with a "-LabName-" placeholder of ID 0; the cached table also feeds the lab
    /// dropdown of edited rows.
    /// </summary>
    private void BindLab()
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        DataTable DtModules = new DataTable();
        htGetClass.Add("Identity", "BindLab");

        DtModules = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        DataRow NewRow = DtModules.NewRow();

        NewRow["Labname"] = "-LabName-";
        NewRow["ID"] = 0;
        DtModules.Rows.InsertAt(NewRow, 0);
        ViewState["BindLab"] = DtModules;
        InsertDwnLab.DataSource = DtModules;
        InsertDwnLab.DataTextField = "Labname";
        InsertDwnLab.DataValueField = "ID";
        InsertDwnLab.DataBind();
    }

    /// <summary>
    /// Loads sections with a placeholder of ID 0 at index 0.
    /// </summary>
    private void BindSection()
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        htGetClass.Add("Identity", "BindSection");
        DataTable DtModules = new DataTable();
        DtModules = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        DataRow NewRow = DtModules.NewRow();
        NewRow["Section"] = "-Section-";
        NewRow["ID"] = 0;
        DtModules.Rows.InsertAt(NewRow, 0);
        ViewState["BindSection"] = DtModules;
        InsertDwnSection.DataSource = DtModules;
        InsertDwnSection.DataTextField = "Section";
        InsertDwnSection.DataValueField = "ID";
        InsertDwnSection.DataBind();
    }
    /// <summary>
    /// Loads subjects with a placeholder of ID 0; the cached table is reused for the subject
    /// dropdown of edited rows.
    /// </summary>
    private void BindSubject()
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        htGetClass.Add("Identity", "BindSubject");
        DataTable DtModules = new DataTable();
        DtModules = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        DataRow NewRow = DtModules.NewRow();
        NewRow["SubjectName"] = "-Subject-";
        NewRow["ID"] = 0;
        DtModules.Rows.InsertAt(NewRow, 0);
        ViewState["BindSubject"] = DtModules;
        InsertDwnSubject.DataSource = DtModules;
        InsertDwnSubject.DataTextField = "SubjectName";
        InsertDwnSubject.DataValueField = "ID";
        InsertDwnSubject.DataBind();
    }
    protected void DwnClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        String DId = e.ToString();
    }
    /// <summary>
    /// Saves the insert form, then rebinds so the grid and control locking reflect the new row.
    /// </summary>
    protected void LbInsert_Click(object sender, EventArgs e)
    {

        // CheckBox1 picks the procedure branch for another distribution in the same class and is
        // cleared afterwards, so it applies to one insert only.
        if (CheckBox1.Checked)
        {
            InsertAnotherDistributionInSameClass();
            BindGrid();
            CheckBox1.Checked = false;
        }
        else
        {
            InsertDistribution();
            BindGrid();
        }
    }

    /// <summary>
    /// Builds the insert parameters from the form, calls the procedure, and shows either a
    /// duplicate popup or a workload message from the returned totals.
    /// </summary>
    private void InsertDistribution()
    {
        String Tid = DwnTeacher.SelectedValue;
        string Teacherid = Tid;
        char[] delimiters = new char[] { '-' };
        // "12-IC" splits into ["12","IC"] (existing teacher, type IC); a plain "12" gives one part
        // (new teacher).
        string[] idAndType = Teacherid.Split(delimiters);

        // Convert.ToInt32 throws if the first part is not numeric.
        if (idAndType.Length > 1)
        {
            lbStatusofneworExisiting.Text = "Exist";
            DistType = idAndType[1];
            Svalue = Convert.ToInt32(idAndType[0]);
        }
        else
        {
            lbStatusofneworExisiting.Text = "New";
            Svalue = Convert.ToInt32(DwnTeacher.SelectedValue);
        }
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        htGetClass.Add("Identity", "InsertDistribution");
        htGetClass.Add("TeacherID", Svalue);
        // The type is derived only when DistType is still empty: parallel IDs with combined gives
        // PC, parallel with independent gives IP, none with combined gives IC, none with
        // independent gives I. An existing teacher keeps its own type.
        if (TxtParallelTeacherIDS.Text.Length > 0)
        {
            if (RbCombined.Checked)
            {
                if (DistType == "")
                {
                    DistType = "PC";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);
            }
            else
            {
                if (DistType == "")
                {
                    DistType = "IP";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);
            }
        }
        else
        {
            if (RbCombined.Checked)
            {
                if (DistType == "")
                {
                    DistType = "IC";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);
            }
            else
            {
                if (DistType == "")
                {
                    DistType = "I";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);

            }
        }
        // This ToString needs ViewState["StatusValues"], which only BindGrid sets, so a teacher
        // must have been selected first.
        String OutputValue = ViewState["StatusValues"].ToString();
        DataSet DtGetValue = new DataSet();
        htGetClass.Add("ClassID", InsertDwnClass.SelectedValue);
        htGetClass.Add("SectionID", InsertDwnSection.SelectedValue);
        htGetClass.Add("LabID", InsertDwnLab.SelectedValue);
        htGetClass.Add("SubjectID", InsertDwnSubject.SelectedValue);
        htGetClass.Add("Period", InsertPeriod.Text);
        // The ID text keeps its trailing comma when sent, for example "5,9,", unless checkstatus
        // is set.
        if (TxtParallelTeacherIDS.Text.Length > 0)
        {
            if (checkstatus)
            {
                PTIDS = TxtParallelTeacherIDS.Text.Remove(TxtParallelTeacherIDS.Text.Length - 1, 1);
            }
            else
            {
                PTIDS = TxtParallelTeacherIDS.Text;
            }
        }
        htGetClass.Add("PTIDS", PTIDS);
        // GetDataset returns several tables: 0 holds the duplicate flag, 1 the total period count,
        // 2 the teacher workload, 3 the class workload.
        DtGetValue = Client.GetDataset("USP_TTTeacherDistribution", htGetClass);
        // The comparison is case-insensitive through ToUpper; any other value counts as a saved
        // row.
        if (DtGetValue.Tables[0].Rows[0]["Duplicate"].ToString().ToUpper() != "DUPLICATE")
        {
            lblContentMessage.Visible = true;
            int TotalNoOfPeriods = Convert.ToInt32(DtGetValue.Tables[1].Rows[0]["TotalNoOfPeriods"]);
            int TotalTeacherDistWorkLoad = Convert.ToInt32(DtGetValue.Tables[2].Rows[0]["TotalTeacherDistWorkLoad"]);
            int TotalClassCodeWorkLoad = Convert.ToInt32(DtGetValue.Tables[3].Rows[0]["TotalClassCodeWorkLoad"]);
            // With 40 periods: teacher 40 and class 30 shows the teacher message; teacher 30 and
            // class 40 shows the class message; every other pair, both full or both under, shows
            // the combined message.
            if (TotalTeacherDistWorkLoad >= TotalNoOfPeriods && TotalClassCodeWorkLoad < TotalNoOfPeriods)
            {
                lblContentMessage.Text = "Teacher Distribution cannot maximise Weakly Matrix:" + TotalTeacherDistWorkLoad;
            }
            else
            {
                if(TotalClassCodeWorkLoad >= TotalNoOfPeriods && TotalTeacherDistWorkLoad < TotalNoOfPeriods)
                {
                    lblContentMessage.Text = "Class Distribution cannot maximise Weakly Matrix:" + TotalClassCodeWorkLoad;
                }
                else
                {
                    lblContentMessage.Text = "Teacher & Class Distribution cannot maximise Weakly Matrix:" + TotalTeacherDistWorkLoad + "&" + TotalClassCodeWorkLoad;
                }
            }
        }
        else
        {
            lblContentMessage.Visible = true;
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Duplicate Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        // Saved so that the BindGrid call after this sees the teacher and type used for the
        // insert.
        ViewState["DistributionType"] = DistType;
        ViewState["TeacherID"] = Svalue;
    }

    /// <summary>
    /// Switching mode clears the form, parallel teachers and grid, so rows of one mode are not
    /// entered in the other.
    /// </summary>
    protected void RbCombined_CheckedChanged(object sender, EventArgs e)
    {
        Reset();
    }
    /// <summary>
    /// Runs for every created row, on postbacks as well, so cell 7's enabled state always follows
    /// the current mode.
    /// </summary>
    protected void grdTeacherDistribution_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            if (RbCombined.Checked)
            {
                e.Row.Cells[7].Enabled = false;
            }
            else
            {
                e.Row.Cells[7].Enabled = true;
            }

        }
    }
    protected void RbIndepParallel_CheckedChanged(object sender, EventArgs e)
    {
        Reset();
    }
    /// <summary>
    /// Clears the form, marks the page as working on existing teachers, and reloads the teacher
    /// list in the "id-type" format.
    /// </summary>
    protected void btnExisting_Click(object sender, EventArgs e)
    {
        Reset();
        lbStatusofneworExisiting.Text = "Exist";
        BindTeacher();

    }
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        Reset();
        lbStatusofneworExisiting.Text = "New";
        BindTeacher();
    }
    /// <summary>
    /// Resolves the chosen teacher into ID and type, then loads that teacher's grid and
    /// parallel-teacher list.
    /// </summary>
    protected void DwnTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        // Index 0 is the placeholder, so nothing loads until a real teacher is chosen.
        if (this.DwnTeacher.SelectedIndex > 0)
        {
            // Clears earlier entries but keeps the teacher selection that triggered this handler.
            ResetOnDwnTeacher();
            String Tid = DwnTeacher.SelectedValue;
            string Teacherid = Tid;
            char[] delimiters = new char[] { '-' };
            string[] idAndType = Teacherid.Split(delimiters);

            if (idAndType.Length > 1)
            {
                lbStatusofneworExisiting.Text = "Exist";
                DistType = idAndType[1];
                Svalue = Convert.ToInt32(idAndType[0]);
            }
            else
            {
                lbStatusofneworExisiting.Text = "New";
                Svalue = Convert.ToInt32(DwnTeacher.SelectedValue);
            }
            // Written before BindGrid, which reads both values from ViewState.
            ViewState["TeacherID"] = Svalue;
            ViewState["DistributionType"] = DistType;
            BindGrid();
            // The parallel list is fetched per teacher, with TeacherID passed to the procedure.
            BindParallelTeacher(Svalue);
            DwnTeacher.Focus();
        }
    }
    /// <summary>
    /// Like Reset, except that the teacher dropdown keeps its selection.
    /// </summary>
    private void ResetOnDwnTeacher()
    {
        // Any exception, such as setting SelectedIndex on a dropdown that has no items yet, ends
        // the remaining steps without reaching the caller.
        try
        {
            lblContentMessage.Text = "";
            Session["ListofTeachers"] = null;
            InsertDwnParallelTeacher.SelectedIndex = 0;
            TxtParallelTeacherIDS.Text = null;
            TxtParallelTeacher.Text = null;
            InsertDwnClass.SelectedIndex = 0;
            InsertDwnSection.SelectedIndex = 0;
            InsertDwnSubject.SelectedIndex = 0;
            InsertPeriod.Text = null;
            InsertDwnLab.SelectedIndex = 0;
            grdTeacherDistribution.DataSource = null;
            grdTeacherDistribution.DataBind();
        }
        catch
        {
        }
    }
    /// <summary>
    /// Loads the teachers that can be paired with the given teacher, with a placeholder of ID 0
    /// first.
    /// </summary>
    private void BindParallelTeacher(int Tid)
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        DataTable DtModules = new DataTable();
        htGetClass.Add("Identity", "BindParallelTeacher");
        htGetClass.Add("TeacherID", Tid);
        DtModules = Client.GetTable("USP_TTTeacherDistribution", htGetClass);
        DataRow NewRow = DtModules.NewRow();
        NewRow["TeacherCode"] = "-Select-";
        NewRow["ID"] = 0;
        DtModules.Rows.InsertAt(NewRow, 0);
        ViewState["InsertDwnParallelTeacher"] = DtModules;
        InsertDwnParallelTeacher.DataSource = DtModules;
        InsertDwnParallelTeacher.DataTextField = "TeacherCode";
        InsertDwnParallelTeacher.DataValueField = "ID";
        InsertDwnParallelTeacher.DataBind();
    }
    /// <summary>
    /// Appends the chosen parallel teacher to the session table and to the two comma-terminated
    /// text boxes.
    /// </summary>
    protected void InsertDwnParallelTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        if (InsertDwnParallelTeacher.SelectedIndex > 0)
        {
            try
            {
                // Keyed by teacher ID and holding the selected ListItem; session keeps the list
                // across postbacks.
                if (Session["ListofTeachers"] == null)
                {
                    Hashtable htListOfTeacher = new Hashtable();
                    htListOfTeacher.Add(InsertDwnParallelTeacher.SelectedValue, InsertDwnParallelTeacher.SelectedItem);
                    Session["ListofTeachers"] = htListOfTeacher;
                }
                else
                {
                    Hashtable htListOfTeacher = new Hashtable();
                    htListOfTeacher = (Hashtable)Session["ListofTeachers"];
                    // A second pick of the same ID makes Add throw, the catch skips the text
                    // appends below, and each teacher is listed once.
                    htListOfTeacher.Add(InsertDwnParallelTeacher.SelectedValue, InsertDwnParallelTeacher.SelectedItem);
                    Session["ListofTeachers"] = htListOfTeacher;
                }
                // ListItem.ToString gives the item text; picking IDs 5 then 9 leaves the ID box as
                // "5,9,".
                TxtParallelTeacher.Text += InsertDwnParallelTeacher.SelectedItem + ",";
                TxtParallelTeacherIDS.Text += InsertDwnParallelTeacher.SelectedValue + ",";


            }
            catch
            {

            }
        }
    }
    /// <summary>
    /// Clears the insert form and parallel teachers and returns the mode to independent, leaving
    /// the grid as shown.
    /// </summary>
    protected void btnclear_Click(object sender, EventArgs e)
    {
        TxtParallelTeacherIDS.Text = "";
        TxtParallelTeacher.Text = "";
        Session["ListofTeachers"] = null;
        // The parallel dropdown is reset only when a teacher is chosen.
        if (DwnTeacher.SelectedIndex > 0)
        {
            InsertDwnParallelTeacher.SelectedIndex = 0;
        }
        DwnTeacher.SelectedIndex = 0;
        InsertDwnClass.SelectedIndex = 0;
        InsertDwnSection.SelectedIndex = 0;
        InsertDwnSubject.SelectedIndex = 0;
        InsertPeriod.Text = null;
        InsertDwnLab.SelectedIndex = 0;
        RbCombined.Checked = false;
        RbIndependent.Checked = true;
    }
    /// <summary>
    /// Returns the whole form to its starting state, teacher selection included, and empties the
    /// grid.
    /// </summary>
    private void Reset()
    {
        try
        {
            Session["ListofTeachers"] = null;
            DwnTeacher.SelectedIndex = 0;
            lblContentMessage.Text = "";
            InsertDwnParallelTeacher.SelectedIndex = 0;
            TxtParallelTeacherIDS.Text = null;
            TxtParallelTeacher.Text = null;
            InsertDwnClass.SelectedIndex = 0;
            InsertDwnSection.SelectedIndex = 0;
            InsertDwnSubject.SelectedIndex = 0;
            InsertPeriod.Text = null;
            InsertDwnLab.SelectedIndex = 0;
            grdTeacherDistribution.DataSource = null;
            grdTeacherDistribution.DataBind();
        }
        catch
        {
        }
    }
    /// <summary>
    /// Deletes one grid row through the procedure, then rebinds the grid for the same teacher.
    /// </summary>
    protected void grdTeacherDistribution_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        DataTable Dt = new DataTable();

        // Position 5 of the row's keys is sent as PTIDS.
        string PTIDS = grdTeacherDistribution.DataKeys[e.RowIndex].Values[5].ToString();
        String DistributionType = grdTeacherDistribution.DataKeys[e.RowIndex].Values[6].ToString();
        int Tid = Convert.ToInt32(grdTeacherDistribution.DataKeys[e.RowIndex].Values[7]);

        htGetClass.Add("Identity", "DeleteDistributionDetails");
        htGetClass.Add("PTIDS", PTIDS);
        int ID = Convert.ToInt32(grdTeacherDistribution.DataKeys[e.RowIndex].Values[0]);
        htGetClass.Add("ID", ID);
        // GetExecuteQuery's result is treated as the number of affected rows; below 1 shows the
        // "Record In Use" popup.
        int row = Client.GetExecuteQuery("USP_TTTeacherDistribution", htGetClass);
        if (row < 1)
        {
            lblContentMessage.Visible = true;
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record In Use !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblContentMessage.Visible = false;
        }
        Svalue = Tid;
        ViewState["TeacherID"] = Svalue;
        ViewState["DistributionType"] = DistributionType;
        DistType = DistributionType;
        BindGrid();
    }
    /// <summary>
    /// Deletes the current teacher's distribution, using the teacher ID kept in ViewState.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        int Tid = Convert.ToInt32(ViewState["TeacherID"]);
        htGetClass.Add("Identity", "ConfirmDeleteDistribution");
        htGetClass.Add("TeacherID", Tid);
        // A positive result counts as success; anything else shows "Record In Use".
        int row = Client.GetExecuteQuery("USP_TTTeacherDistribution", htGetClass);
        if (row > 0)
        {
            lblContentMessage.Visible = true;
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblContentMessage.Visible = true;
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record In Use</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        BindGrid();
    }
    /// <summary>
    /// Sends the edited values to the procedure; a result below 1 shows the duplicate popup.
    /// </summary>
    private void UpdateDistribution(int ID, int ClassID, int LabID, int SectionID, int SubjectID, int Period, String DistributionType, String GroupID)
    {
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        int OutputValue;
        htGetClass.Add("Identity", "UpdateDistribution");
        htGetClass.Add("ID", ID);
        htGetClass.Add("ClassID", ClassID);
        htGetClass.Add("SectionID", SectionID);
        htGetClass.Add("LabID", LabID);
        htGetClass.Add("SubjectID", SubjectID);
        htGetClass.Add("Period", Period);
        htGetClass.Add("DistributionType", DistributionType);
        htGetClass.Add("GroupID", GroupID);
        // The procedure reports no affected row for a duplicate, so the result separates success
        // from a duplicate.
        OutputValue = Client.GetExecuteQuery("USP_TTTeacherDistribution", htGetClass);
        if (OutputValue < 1)
        {
            lblContentMessage.Visible = true;
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Duplicate Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblContentMessage.Visible = false;
        }
    }

    /// <summary>
    /// Deletes all distribution rows of the teacher in ViewState; a message appears only on success
    /// and the grid is not rebound here.
    /// </summary>
    protected void btnDeleteALL_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");
        SmsServicesClient Client = new SmsServicesClient();
        int Tid = Convert.ToInt32(ViewState["TeacherID"]);
        Hashtable htGetClass = new Hashtable();
        htGetClass.Add("Identity", "DeletTeacherDistribution");
        htGetClass.Add("TeacherID", Tid);
        int row = Client.GetExecuteQuery("USP_TTTeacherDistribution", htGetClass);
        if (row > 0)
        {
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// The page index must be set before rebinding so the grid shows the requested page.
    /// </summary>
    protected void grdTeacherDistribution_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdTeacherDistribution.PageIndex = e.NewPageIndex;
        BindGrid();
    }
    /// <summary>
    /// Same steps as InsertDistribution but with a different procedure Identity; both use the same
    /// type derivation, parallel-ID handling and workload messages.
    /// </summary>
    private void InsertAnotherDistributionInSameClass()
    {
        String Tid = DwnTeacher.SelectedValue;
        string Teacherid = Tid;
        char[] delimiters = new char[] { '-' };
        string[] idAndType = Teacherid.Split(delimiters);

        // An "id-type" value such as "12-IC" marks an existing teacher and supplies its type; a
        // plain ID marks a new teacher.
        if (idAndType.Length > 1)
        {
            lbStatusofneworExisiting.Text = "Exist";
            DistType = idAndType[1];
            Svalue = Convert.ToInt32(idAndType[0]);
        }
        else
        {
            lbStatusofneworExisiting.Text = "New";
            Svalue = Convert.ToInt32(DwnTeacher.SelectedValue);
        }
        SmsServicesClient Client = new SmsServicesClient();
        Hashtable htGetClass = new Hashtable();
        // Only this Identity value tells the procedure to add another distribution in the same
        // class.
        htGetClass.Add("Identity", "InsertAnotherDistributionInSameClass");
        htGetClass.Add("TeacherID", Svalue);
        if (TxtParallelTeacherIDS.Text.Length > 0)
        {
            if (RbCombined.Checked)
            {
                if (DistType == "")
                {
                    DistType = "PC";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);
            }
            else
            {
                if (DistType == "")
                {
                    DistType = "IP";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);
            }
        }
        else
        {
            if (RbCombined.Checked)
            {
                if (DistType == "")
                {
                    DistType = "IC";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);
            }
            else
            {
                if (DistType == "")
                {
                    DistType = "I";
                    htGetClass.Add("DistributionType", DistType);
                }
                else
                    htGetClass.Add("DistributionType", DistType);

            }
        }
        // Needs ViewState["StatusValues"], which only BindGrid sets.
        String OutputValue = ViewState["StatusValues"].ToString();
        DataSet DtGetValue = new DataSet();
        htGetClass.Add("ClassID", InsertDwnClass.SelectedValue);
        htGetClass.Add("SectionID", InsertDwnSection.SelectedValue);
        htGetClass.Add("LabID", InsertDwnLab.SelectedValue);
        htGetClass.Add("SubjectID", InsertDwnSubject.SelectedValue);
        htGetClass.Add("Period", InsertPeriod.Text);
        if (TxtParallelTeacherIDS.Text.Length > 0)
        {
            if (checkstatus)
            {
                PTIDS = TxtParallelTeacherIDS.Text.Remove(TxtParallelTeacherIDS.Text.Length - 1, 1);
            }
            else
            {
                PTIDS = TxtParallelTeacherIDS.Text;
            }
        }
        // PTIDS is null here when no parallel IDs were entered in this request.
        htGetClass.Add("PTIDS", PTIDS);
        DtGetValue = Client.GetDataset("USP_TTTeacherDistribution", htGetClass);
        // Tables 1 to 3 are read only when the first table does not report a duplicate.
        if (DtGetValue.Tables[0].Rows[0]["Duplicate"].ToString().ToUpper() != "DUPLICATE")
        {
            lblContentMessage.Visible = true;
            int TotalNoOfPeriods = Convert.ToInt32(DtGetValue.Tables[1].Rows[0]["TotalNoOfPeriods"]);
            int TotalTeacherDistWorkLoad = Convert.ToInt32(DtGetValue.Tables[2].Rows[0]["TotalTeacherDistWorkLoad"]);
            int TotalClassCodeWorkLoad = Convert.ToInt32(DtGetValue.Tables[3].Rows[0]["TotalClassCodeWorkLoad"]);

            if (TotalTeacherDistWorkLoad >= TotalNoOfPeriods && TotalClassCodeWorkLoad < TotalNoOfPeriods)
            {
                lblContentMessage.Text = "Teacher Distribution cannot maximise Weakly Matrix:" + TotalTeacherDistWorkLoad;
            }
            else
            {
                if (TotalClassCodeWorkLoad >= TotalNoOfPeriods && TotalTeacherDistWorkLoad < TotalNoOfPeriods)
                {
                    lblContentMessage.Text = "Class Distribution cannot maximise Weakly Matrix:" + TotalClassCodeWorkLoad;
                }
                else
                {
                    lblContentMessage.Text = "Teacher & Class Distribution cannot maximise Weakly Matrix:" + TotalTeacherDistWorkLoad + "&" + TotalClassCodeWorkLoad;
                }
            }
        }
        else
        {
            lblContentMessage.Visible = true;
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Duplicate Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        // Stored for the BindGrid call that LbInsert_Click makes next.
        ViewState["DistributionType"] = DistType;
        ViewState["TeacherID"] = Svalue;
    }
}
