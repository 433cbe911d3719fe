/*
 * Handles a page where per-student values for one chosen item are entered for a branch,
 * class-section and financial year. Every read and write goes through a web service client that
 * runs a named stored procedure with a Hashtable of parameters, and the "Identity" entry picks the
 * operation. On first load the page checks the session and sets five permission flags in
 * ViewState, then fills the branch, teacher and class drop-downs in that order, because each query
 * reads the selection made by the one before. Changing the item, class or leaving check box
 * reloads the grid from USP_tblExamHWAR. Save and delete walk the grid rows, send one service call
 * per row, and are gated by the UADD and UDELETE flags.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebService;

public partial class Exam_StudentExamAtt : System.Web.UI.Page
{
    /// <summary>
    /// Row counters for btnSave_Click: i takes each row's GetExecuteQuery result and j is set to 1
    /// once a row has been sent. A Page object is created for every request, so both start at 0 on
    /// each postback. btnDelete_Click declares its own local i, which hides this field.
    /// </summary>
    private int i, j;
    #region PageEvents

    /// <summary>
    /// Without a UserID in the session, the request ends in a redirect to the login page. Lists are
    /// bound only on the first request, and postbacks keep the drop-down contents and the ViewState
    /// flags from it. An ADMIN gets every flag set to "True" with no service call. A USER gets the
    /// flags from CheckPermission, and the page content is shown only when UVIEW is "True".
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // ToUpper makes the type check ignore case, so "Admin" or "admin" takes this
                // branch.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The branch list must be bound before BindEmp, which reads
                    // ddlBranch.SelectedValue. On this path the class list is filled when a
                    // teacher is chosen.
                    ddlBindBranch();
                    BindEmp();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindEmp();
                        // The class list is bound last because its query uses the teacher that
                        // BindEmp left selected.
                        DdlClassBind();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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

    #region Methods
    /// <summary>
    /// Asks USP_login for this user's rights on the "Other Details (H/W/A/R)" menu and copies the
    /// five flag columns of the first returned row into ViewState as strings. Later checks compare
    /// those strings to "True" exactly. No row, or any exception, sets all five to "False", so a
    /// failed lookup blocks viewing, saving and deleting; the exception text is put in lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("Identity", "CheckPermission");
            HshIn.Add("UserName", Session["UserName"]);
            HshIn.Add("Password", Session["Password"]);
            HshIn.Add("MenuName", "Other Details (H/W/A/R)");
            // The session user name and password are sent with the menu name, and only row 0 of
            // the result is read.
            Dt = objSms.GetTable("USP_login", HshIn);
            if (Dt.Rows.Count > 0)
            {
                ViewState["UADD"] = Dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = Dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = Dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = Dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = Dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objSms = null; HshIn = null; Dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlBranch with ShortCode as text and ID as value from the branches USP_masterBindData
    /// returns for the session user and year. No "Select" row is added, so after binding the first
    /// branch is the selection that BindEmp and DdlClassBind read. With no rows, the list keeps
    /// what it had.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("Identity", "BindBranch");
            HshIn.Add("UserID", Session["Userid"].ToString());
            HshIn.Add("FY", Session["FY"].ToString());
            Dt = objSms.GetTable("USP_masterBindData", HshIn);
            if (Dt.Rows.Count > 0)
            {
                ddlBranch.DataSource = Dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                objSms = null; HshIn = null; Dt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the teachers for the selected branch into ddlTeacher, sending the user type and
    /// session user id along with the branch. Only an ADMIN gets a "Select" entry with ID 0 at the
    /// top. For other users the first teacher is selected at once, and DdlClassBind then uses that
    /// teacher. An empty result unbinds the list.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            // Convert.ToInt32 throws on an empty SelectedValue, for example when no branch was
            // bound; the catch below turns that into an alert.
            HshIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            HshIn.Add("UserType", Session["UserType"].ToString());
            HshIn.Add("EmpId", Session["Userid"]);
            HshIn.Add("Identity", "BindEmpID");
            Dt = objSms.GetTable("USP_mstExamTeacherSubject", HshIn);
            if (Dt.Rows.Count > 0)
            {
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    DataRow row = Dt.NewRow();
                    row["EmpFullName"] = "Select";
                    row["ID"] = 0;
                    Dt.Rows.InsertAt(row, 0);
                }
                ddlTeacher.DataSource = Dt;
                ddlTeacher.DataTextField = "EmpFullName";
                ddlTeacher.DataValueField = "ID";
                ddlTeacher.DataBind();
            }
            else
            {
                ddlTeacher.DataSource = null;
                ddlTeacher.DataBind();
            }
            objSms = null; HshIn = null; Dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Binds ddlClass from the class-section rows USP_tblExamMarksEntry returns for the branch,
    /// year and selected teacher id. A "Select" row with ID 0 is always placed at index 0, even
    /// when nothing comes back. Because of that, SelectedIndex &gt; 0 in the handlers means a real
    /// class is chosen.
    /// </summary>
    private void DdlClassBind()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            HshIn.Add("FY", Session["FY"].ToString());
            HshIn.Add("Identity", "BindClassMarkEntry");
            HshIn.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
            Dt = objSms.GetTable("USP_tblExamMarksEntry", HshIn);
            DataRow row = Dt.NewRow();
            row["ClassSection"] = "Select";
            row["ID"] = 0;
            Dt.Rows.InsertAt(row, 0);
            ddlClass.DataSource = Dt;
            ddlClass.DataTextField = "ClassSection";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            objSms = null; HshIn = null; Dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the grid for the chosen branch, year, class, section, item and leaving flag. It then
    /// shows each row's txtAction2 box only for the four attendance items and hides it for all
    /// others. lblRecordCount receives the number of rows returned.
    /// </summary>
    private void GridStudentLoad()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("Identity", "GridBind");
            HshIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            HshIn.Add("FY", Session["FY"].ToString());
            // The class value holds a class id and a section id joined by a hyphen. For "5-2",
            // IndexOf gives 1, ClassID is 5 and SectionID is 2. The "Select" value 0 has no
            // hyphen, so IndexOf returns -1 and Substring throws; a real class must be selected
            // before this runs, and the exception ends in an alert.
            int zero_index = ddlClass.SelectedValue.IndexOf('-');
            string Classid = ddlClass.SelectedValue.Substring(0, zero_index);
            string Sectionid = ddlClass.SelectedValue.Substring(zero_index + 1);
            HshIn.Add("ClassID", Convert.ToInt32(Classid));
            HshIn.Add("SectionID", Convert.ToInt32(Sectionid));
            // The item value and the leaving check box state go straight to the procedure as
            // SelectItem and LEAVING.
            HshIn.Add("SelectItem", ddlSelect.SelectedValue);
            HshIn.Add("LEAVING", chkleaving.Checked);
            Dt = objSms.GetTable("USP_tblExamHWAR", HshIn);
            GridStudentOtherDetails.DataSource = Dt;
            GridStudentOtherDetails.DataBind();
            // These four values are the attendance items. The same list is repeated in
            // ddlSelect_SelectedIndexChanged and btnSave_Click, so a new attendance item has to be
            // added in all three places.
            if (ddlSelect.SelectedValue == "Term1ObtAttendance" || ddlSelect.SelectedValue == "Term2ObtAttendance" || ddlSelect.SelectedValue == "Term3ObtAttendance" || ddlSelect.SelectedValue == "PTMObtAtt")
            {
                lblTotalAtt.Visible = true;
                chkResetAtt.Visible = true;                
                foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
                {
                    TextBox Ch = (TextBox)gr.Cells[0].FindControl("txtAction2");                    
                    Ch.Visible = true;
                   
                }
            
            
            }
            else
            {
                foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
                {
                    TextBox Ch = (TextBox)gr.Cells[0].FindControl("txtAction2");
                    Ch.Visible = false;
                }
            }
            // The count is taken before Dt is released, from the same table the grid was bound to.
            lblRecordCount.Text = Dt.Rows.Count.ToString();
            objSms = null; HshIn = null; Dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion

    #region UserControlEvents
    /// <summary>
    /// A new branch can change both the teacher list and the class list, so both are rebound in
    /// that order. The item choice is then cleared and the grid emptied, so no rows from the old
    /// branch remain on screen.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindEmp();
        DdlClassBind();
        // SelectedIndex -1 clears the selection, and the list then shows its first entry.
        ddlSelect.SelectedIndex = -1;
        GridStudentOtherDetails.DataSource = null;
        GridStudentOtherDetails.DataBind();
        // Setting display to none keeps lblMsg's text but stops an earlier save or delete message
        // from showing again.
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// The grid loads only once both a class and an item past the "Select" entry are chosen.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (ddlClass.SelectedIndex > 0 && ddlSelect.SelectedIndex > 0)
        {
            GridStudentLoad();
        }
    }
    /// <summary>
    /// Reloads the grid for a real item, or empties it for "Select", then sets the attendance
    /// controls. txtTotalAtt is always hidden. lblTotalAtt and chkResetAtt are visible only for
    /// attendance items, and every row's txtAction2 follows the same rule. The first if-else hides
    /// lblTotalAtt, and the second shows it again for attendance items, so the second block decides
    /// the final state.
    /// </summary>
    protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (ddlSelect.SelectedIndex > 0)
        {
            lblMsg.Text = string.Empty;
            lblMsg.Style.Add("display", "none");
            GridStudentLoad();
        }
        else
        {
            GridStudentOtherDetails.DataSource = null;
            GridStudentOtherDetails.DataBind();
        }

        if (ddlSelect.SelectedValue == "Term1ObtAttendance" || ddlSelect.SelectedValue == "Term2ObtAttendance" || ddlSelect.SelectedValue == "Term3ObtAttendance" || ddlSelect.SelectedValue == "PTMObtAtt")
        {
            lblTotalAtt.Visible = false;
            txtTotalAtt.Visible = false;
            chkResetAtt.Visible = true;
        }
        else
        {
            lblTotalAtt.Visible = false;
            txtTotalAtt.Visible = false;
        }

        if (ddlSelect.SelectedValue == "Term1ObtAttendance" || ddlSelect.SelectedValue == "Term2ObtAttendance" || ddlSelect.SelectedValue == "Term3ObtAttendance" || ddlSelect.SelectedValue == "PTMObtAtt")
        {
            lblTotalAtt.Visible = true;
            chkResetAtt.Visible = true;
            foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
            {
                TextBox Actiontext2 = (TextBox)gr.Cells[0].FindControl("txtAction2");               
                Actiontext2.Visible = true;
                
            }
        }
        else
        {
            chkResetAtt.Visible = false;
            foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
            {
                TextBox Actiontext2 = (TextBox)gr.Cells[0].FindControl("txtAction2");                
                Actiontext2.Visible = false;
              
            }
        }
    }
  

    /// <summary>
    /// Saves only when the UADD flag is "True" and a real class and item are chosen. With the flag
    /// set but no such choice, nothing is sent and lblMsg is shown with whatever text it already
    /// holds.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        if (ViewState["UADD"].ToString() == "True")
        {
            if (ddlClass.SelectedIndex > 0 && ddlSelect.SelectedIndex > 0)
            {
                try
                {
                    foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
                    {
                        TextBox txtActionother = (TextBox)gr.FindControl("txtAction");
                        TextBox txtActiontotal = (TextBox)gr.FindControl("txtAction2");
                        // A row is sent when its value box is not blank. For an attendance item,
                        // the max box must also be filled and both numbers must be above zero: 18
                        // of 20 is saved, while 0 of 20, or 18 with an empty max, is skipped.
                        // Convert.ToDecimal throws on text such as "abc", and the catch then stops
                        // the loop, leaving rows already saved in place.
                        bool isAttItem = ddlSelect.SelectedValue == "Term1ObtAttendance" || ddlSelect.SelectedValue == "Term2ObtAttendance" || ddlSelect.SelectedValue == "Term3ObtAttendance" || ddlSelect.SelectedValue == "PTMObtAtt";
                        if (txtActionother.Text.Trim() != "" && (!isAttItem || (txtActiontotal.Text.Trim() != "" && Convert.ToDecimal(txtActionother.Text) > 0 && Convert.ToDecimal(txtActiontotal.Text) > 0)))
                        {
                            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
                            Hashtable HshIn = new Hashtable();
                            // Data key 0 of the row is used as the admission id, so the grid's
                            // DataKeyNames must list that column first.
                            HshIn.Add("AdmissionID", Convert.ToInt32(GridStudentOtherDetails.DataKeys[gr.RowIndex].Values[0].ToString()));
                            HshIn.Add("FY", Session["FY"]);
                            HshIn.Add("SelectItem", ddlSelect.SelectedValue);
                            HshIn.Add("Identity", "Insert");

                            if (txtActionother.Text != null)
                            {
                                // Only the max key that matches the chosen item is added, named
                                // after that term. For example, Term2ObtAttendance sends
                                // Term2MaxAttendance with the txtAction2 text.
                                if (ddlSelect.SelectedValue == "Term1ObtAttendance")
                                {
                                    HshIn.Add("Term1MaxAttendance", txtActiontotal.Text);
                                }
                                if (ddlSelect.SelectedValue == "Term2ObtAttendance")
                                {
                                    HshIn.Add("Term2MaxAttendance", txtActiontotal.Text);
                                }
                                if (ddlSelect.SelectedValue == "Term3ObtAttendance")
                                {
                                    HshIn.Add("Term3MaxAttendance", txtActiontotal.Text);
                                }
                                if (ddlSelect.SelectedValue == "PTMObtAtt")
                                {
                                    HshIn.Add("PTMMaxAtt", txtActiontotal.Text);
                                }

                                // The item value itself becomes the parameter name, so ddlSelect
                                // values must match parameter names the procedure accepts.
                                // Term1ObtAttendance with 18 entered sends Term1ObtAttendance=18.
                                HshIn.Add(ddlSelect.SelectedValue, txtActionother.Text);
                            }
                            i = objSms.GetExecuteQuery("USP_tblExamHWAR", HshIn);
                            // j records that at least one row went through GetExecuteQuery without
                            // throwing; the message below depends on j, not on the value in i.
                            j = 1;
                            objSms = null; HshIn = null;
                        }
                    }
                    // If no row met the filter, j stays 0 and the not-saved message is shown.
                    if (j > 0)
                    {
                        lblMsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Saved Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Saved !!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Resets the branch, class and item selections, empties the grid and record count, and hides
    /// the total-attendance controls and the message. The teacher list and chkResetAtt keep their
    /// state.
    /// </summary>
    protected void Clear()
    {
        ddlBranch.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSelect.SelectedIndex = -1;
        GridStudentOtherDetails.DataSource = null;
        GridStudentOtherDetails.DataBind();
        lblRecordCount.Text = "0";
        txtTotalAtt.Text = string.Empty;
        txtTotalAtt.Visible = false;
        lblTotalAtt.Visible = false;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
    }
    /// <summary>
    /// Shows a browser alert. JavaScriptStringEncode escapes quotes and line breaks so the text
    /// stays inside the single-quoted literal. Because the key "Confirmation" is fixed, a second
    /// call in the same request registers nothing new.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }


    /// <summary>
    /// Sends a Delete call for each checked row, with that row's admission id, the year and the
    /// current item. The local i holds only the last call's result, so the grid reload and success
    /// message depend on the final checked row. With nothing checked, i stays 0 and the not-deleted
    /// message is shown.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");

        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {

                int i = 0;
                foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
                {
                    CheckBox Ch = (CheckBox)gr.FindControl("chkChild");
                    if (Ch.Checked == true)
                    {
                        WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
                        Hashtable HshIn = new Hashtable();
                        HshIn.Add("FY", Session["FY"]);
                        HshIn.Add("AdmissionID", Convert.ToInt32(GridStudentOtherDetails.DataKeys[gr.RowIndex].Values[0].ToString()));
                        HshIn.Add("SelectItem", ddlSelect.SelectedValue);
                        HshIn.Add("Identity", "Delete");
                        i =objSms.GetExecuteQuery("USP_tblExamHWAR", HshIn);
                        objSms = null; HshIn = null;
                    }

                }
                if (i > 0)
                {
                    GridStudentLoad();
                    lblMsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Deleted.</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
            else
            {
                lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// The class list depends on the selected teacher, so it is rebound; the grid keeps its rows
    /// until the class or item changes.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        DdlClassBind();
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Both branches reload the grid, so any change of the leaving flag reloads it with the new
    /// value sent as LEAVING.
    /// </summary>
    protected void chkleaving_CheckedChanged(object sender, EventArgs e)
    {
        if (chkleaving.Checked)
        {
            GridStudentLoad();
        }
        else if (!chkleaving.Checked)
        {
            GridStudentLoad();
        }
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// When checked, copies the first row's txtAction2 value into every row, so 22 in row one puts
    /// 22 in all rows. Nothing happens on uncheck, for an empty grid, or when the first row's box
    /// is blank. The value must be a whole number for Convert.ToInt32.
    /// </summary>
    protected void chkResetAtt_CheckedChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (chkResetAtt.Checked && GridStudentOtherDetails.Rows.Count > 0)
        {
           

            TextBox td1txtAction2 = (TextBox)GridStudentOtherDetails.Rows[0].Cells[0].FindControl("txtAction2");
            if (td1txtAction2.Text.Trim() != "")
            {
                int maxval = Convert.ToInt32(td1txtAction2.Text);
                foreach (GridViewRow gr in GridStudentOtherDetails.Rows)
                {
                      TextBox Actiontext2 = (TextBox)gr.Cells[0].FindControl("txtAction2");
                      Actiontext2.Text = maxval.ToString();
                }
            }
        }
    }
    #endregion
}
