/*
 * Drives the selection screen for setting a question paper by hand: branch, then class, then
 * subject, then a grid of titles. Each list is loaded through the web service's GetTable, with an
 * "Identity" entry picking the query. Every binding reads the selection bound before it, so the
 * order branch, class, subject, chapters must hold. BindBranch chains into BindClass, and
 * BindSubject chains into BindChapters once a type is chosen. Ticking titles and pressing view
 * collects their ids into a comma list and loads the matching questions, along with a one-row grid
 * for new entries.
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
using System.Globalization;
using System.Resources;

public partial class SetQuestionPaperManually : System.Web.UI.Page 
{
    CultureInfo cinfo = new CultureInfo("hi-IN");
    #region PageEvents

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AllContent.Visible = true;
            BindBranch();
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Fills DdlBranch for the session user and year, then binds classes for the first branch,
    /// which is the selection after binding because no "Select" row is added. With no branches,
    /// neither list changes.
    /// </summary>
    public void BindBranch()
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
                DdlBranch.DataSource = Dt;
                DdlBranch.DataTextField = "ShortCode";
                DdlBranch.DataValueField = "ID";
                DdlBranch.DataBind();
                objSms = null; HshIn = null; Dt = null;
                BindClass();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void DdlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
    }
    /// <summary>
    /// Loads the classes for the selected branch and always places a "Select" row with ID 0 first,
    /// whatever the query returns.
    /// </summary>
    public void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("Identity", "bindclassstudent");
            HshIn.Add("FY", Session["FY"].ToString());
            HshIn.Add("BranchID", Convert.ToInt32(DdlBranch.SelectedValue));
            Dt = objSms.GetTable("USP_masterBindData", HshIn);
            DataRow row = Dt.NewRow();
            row["class"] = "Select";
            row["ID"] = 0;
            Dt.Rows.InsertAt(row, 0);            
            DdlClass.DataSource = Dt;
            DdlClass.DataTextField = "class";
            DdlClass.DataValueField = "ID";
            DdlClass.DataBind();
            objSms = null; HshIn = null; Dt = null;
          
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void DdlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSubject();
    }
    /// <summary>
    /// Loads subjects for the selected class with a leading "Select" row of ID 0. It then rebinds
    /// the chapters only when a type past the first entry is chosen, so the chapter grid follows a
    /// class change. At that point BindChapters reads the subject list just bound, whose selection
    /// is the "Select" row, so it asks for subject id 0.
    /// </summary>
    public void BindSubject()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("Identity", "BindExamSubject");
            HshIn.Add("Classid", Convert.ToInt32(DdlClass.SelectedValue));
            Dt = objSms.GetTable("USP_masterBindData", HshIn);
            DataRow row = Dt.NewRow();
            row["SubjectName"] = "Select";
            row["ID"] = 0;
            Dt.Rows.InsertAt(row, 0);            
            DdlSubject.DataSource = Dt;
            DdlSubject.DataTextField = "SubjectName";
            DdlSubject.DataValueField = "ID";
            DdlSubject.DataBind();
            objSms = null; HshIn = null; Dt = null;            
            if (DdlType.SelectedIndex > 0)
            {
                 BindChapters();
            }            
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void DdlType_SelectedIndexChanged(object sender, EventArgs e)
    {
       BindChapters();
    }
    /// <summary>
    /// Binds GridChapter to the titles for the chosen class and subject; DdlType is not sent. An
    /// empty result unbinds the grid so titles from an earlier choice do not remain.
    /// </summary>
    public void BindChapters()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable Dt = new DataTable();
            HshIn.Add("Identity", "BindQBExamTitle");
            HshIn.Add("Classid", Convert.ToInt32(DdlClass.SelectedValue));
            HshIn.Add("SubjectID", Convert.ToInt32(DdlSubject.SelectedValue));           
            Dt = objSms.GetTable("USP_masterBindData", HshIn);
            DataRow row = Dt.NewRow();
            if (Dt.Rows.Count > 0)
            {
                GridChapter.DataSource = Dt;
                GridChapter.DataBind();
            }
            else
            {
                GridChapter.DataSource = null;
                GridChapter.DataBind();
            }
            objSms = null; HshIn = null; Dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnViewQues_Click(object sender, EventArgs e)
    {
        BindQuestions();
    }
    /// <summary>
    /// Gathers the key of every checked title row and asks Usp_ExamQuestionBank for their
    /// questions.
    /// </summary>
    public void BindQuestions()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            string strTitleIds = "";           
            HshIn.Add("Identity", "BindQuestionWithTitles");
            foreach (GridViewRow gr in GridChapter.Rows)
            {
                CheckBox Ch = (CheckBox)gr.FindControl("chkChild");
                if (Ch.Checked == true)
                {
                    // Each checked key is followed by a comma, so keys 3 and 7 give "3,7,".
                    strTitleIds = strTitleIds + GridChapter.DataKeys[gr.RowIndex].Values[0].ToString() + ',';

                }
            }
            // Removing from the last comma trims the trailing one, so "3,7," becomes "3,7". With
            // no title checked, ChapterIDs is not sent at all.
            if (strTitleIds != null && strTitleIds != "")
            {
                strTitleIds = strTitleIds.Remove(strTitleIds.LastIndexOf(','));
                HshIn.Add("ChapterIDs", strTitleIds);                
            }          
           DataTable Dt = objSms.GetTable("Usp_ExamQuestionBank", HshIn);
            DataRow row = Dt.NewRow();
           
            if (Dt.Rows.Count > 0)
            {                
                GridQuestions.DataSource = Dt;
                GridQuestions.DataBind();
                // On a non-empty result, GridQuestionNew gets a table with ID, TitleName and Marks
                // columns and one empty row, so it renders one blank row for its templates. With
                // no questions, that grid keeps its earlier rows.
                DataTable dtquestions = new DataTable();
                dtquestions.Columns.Add("ID");
                dtquestions.Columns.Add("TitleName");
                dtquestions.Columns.Add("Marks");                
                dtquestions.Rows.Add();
                GridQuestionNew.DataSource = dtquestions;
                GridQuestionNew.DataBind();               
            }
            else
            {
                GridQuestions.DataSource = null;
                GridQuestions.DataBind();
            }
            objSms = null; HshIn = null; Dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Shows a browser alert, with the message escaped for a single-quoted JavaScript literal and
    /// registered under a fixed key.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }
    #endregion

    #region UserControlEvents

    protected void btnSave_Click(object sender, EventArgs e)
    {      
            foreach (GridViewRow gr in GridQuestionNew.Rows)
            {
                CheckBox ck = (CheckBox)gr.FindControl("chkCQues");
                Label lblGridID = (Label)gr.Cells[0].FindControl("lblGridIDs");
                string strGridID;
                strGridID = lblGridID.Text;
            }
       
    }

    #endregion
}
