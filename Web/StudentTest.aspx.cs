/*
 * Drives a student's online test through a single stored procedure, each call picking its action
 * with the "Identity" key. On first load, GetData fills the test title, and TestCount decides
 * between showing the already-answered message (Answered) and binding questions.
 * rptQuestions_ItemDataBound then shapes each question row into either options or a text box. On
 * Submit, TestCount is checked again before one InsertAnswer call is made per repeater item, so a
 * repeated submit stores nothing further.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;

/// <summary>
/// The online test a student answers (StudentTest.aspx, opened from the parent portal's online tests with ExamId, or
/// TitleId for the active test): the test's questions, an objective one's options to choose one, any other a text
/// answer; Submit stores one answer a question, an option by its number as the question keeps CorrectAns. A test the
/// student has answered is not taken again.
/// </summary>
public partial class StudentTest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only a logged-in student has "AdmissionID" in session; without it the single-argument
        // redirect ends the request, so no data is loaded.
        if (Session["AdmissionID"] == null)
        {
            Response.Redirect("~/Parent/Login.aspx");
        }
        if (!IsPostBack)
        {
            lblStudentName.Text = Request.QueryString["Username"];
            GetData();
            if (TestCount())
            {
                Answered();
            }
            else
            {
                BindQuestions();
            }
        }
    }

    /// <summary>
    /// ExamId wins over TitleId; if neither is in the query string this yields null and every
    /// lookup below receives that.
    /// </summary>
    private string ExamId
    {
        get { return Request.QueryString["ExamId"] ?? Request.QueryString["TitleId"]; }
    }

    /// <summary>
    /// Only the first returned row is read, for the test title; a failure shows its message in
    /// lblMsg instead of stopping the page.
    /// </summary>
    private void GetData()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "ExamTimeLimit");
            ht.Add("ExamTitleID", ExamId);
            dt = ws.GetTable("USP_OnlineStudentTest", ht);
            if (dt.Rows.Count > 0)
            {
                lblTestName.Text = dt.Rows[0]["TitleName"].ToString();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Any row for this admission and test counts as already answered; the row contents are never
    /// read.
    /// </summary>
    private bool TestCount()
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "TestCount");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("ID", ExamId);
        dt = ws.GetTable("USP_OnlineStudentTest", ht);
        return dt.Rows.Count > 0;
    }

    private void BindQuestions()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindTestQuestion");
            ht.Add("ID", ExamId);
            dt = ws.GetTable("USP_OnlineStudentTest", ht);
            rptQuestions.DataSource = dt;
            rptQuestions.DataBind();
            // With no questions there is nothing to submit, so the button is hidden.
            if (dt.Rows.Count == 0)
            {
                btnSubmit.Visible = false;
                lblMsg.Text = "No questions in this test.";
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    protected void rptQuestions_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator items carry no data row and are skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            DataRowView row = (DataRowView)e.Item.DataItem;
            RadioButtonList rblOptions = (RadioButtonList)e.Item.FindControl("rblOptions");
            TextBox txtAnswer = (TextBox)e.Item.FindControl("txtAnswer");
            if (row["QuesType"].ToString() == "Objective")
            {
                // Options 1 to 4 are read and blank ones left out; the list value is the option's
                // number, so a chosen Option3 is stored as "3", not as its text.
                for (int i = 1; i <= 4; i++)
                {
                    string option = row["Option" + i].ToString();
                    if (option != "")
                    {
                        rblOptions.Items.Add(new ListItem(option, i.ToString()));
                    }
                }
                // btnSubmit relies on this visibility to tell objective questions from text ones
                // when reading answers.
                txtAnswer.Visible = false;
            }
            else
            {
                rblOptions.Visible = false;
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            // The check is repeated here because the page may have been opened before the same
            // test was submitted elsewhere.
            if (TestCount())
            {
                Answered();
                return;
            }
            SmsServicesClient ws = new SmsServicesClient();
            foreach (RepeaterItem item in rptQuestions.Items)
            {
                RadioButtonList rblOptions = (RadioButtonList)item.FindControl("rblOptions");
                TextBox txtAnswer = (TextBox)item.FindControl("txtAnswer");
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "InsertAnswer");
                ht.Add("ExamTitleID", ExamId);
                ht.Add("QuestionID", ((HiddenField)item.FindControl("hfQuestionID")).Value);
                ht.Add("AdmissionID", Session["AdmissionID"]);
                // An objective question with no option chosen stores an empty answer.
                ht.Add("Answer", rblOptions.Visible ? rblOptions.SelectedValue : txtAnswer.Text.Trim());
                ws.GetExecuteQuery("USP_OnlineStudentTest", ht);
            }
            ws = null;
            // Hiding the questions and button after saving stops this page from posting the same
            // answers again.
            rptQuestions.Visible = false;
            btnSubmit.Visible = false;
            lblMsg.Text = "Test submitted.";
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    private void Answered()
    {
        rptQuestions.Visible = false;
        btnSubmit.Visible = false;
        lblMsg.Text = "This test has already been submitted.";
    }
}
