/*
 * Handles the exam time-out page for a signed-in parent. A first request that carries a TitleID
 * stores that ID in ViewState, then calls the online-test stored procedure through the web service
 * with different Identity values. These calls fetch the test's name and time limit, the total
 * question count and the question table. The time limit becomes the session timeout, and a client
 * script is queued to run when the page loads. Without an admission number in session, the visitor
 * is sent to the parent login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Data.SqlClient;


namespace GARLALIN.Parent.Exam
{
    public partial class TimeOut : System.Web.UI.Page
    {
        /// <summary>
        /// Being static, this count is shared by every request in the application, not only by this
        /// page instance.
        /// </summary>
        private static int TotQus = 0;
        private static readonly int rowindex = -1;

        /// <summary>
        /// Bindpanel and FillQues both overwrite this table; GetData uses its own local table
        /// instead.
        /// </summary>
        private DataTable dt;

        /// <summary>
        /// Script text that hides the rows with ids trArabicName and trFMName; protected so the
        /// page markup can emit it.
        /// </summary>
        protected string strHideID = "document.getElementById('trArabicName').style.display='none';document.getElementById('trFMName').style.display='none';";

        protected void Page_Load(object sender, EventArgs e)
        {
            //-------No caching for ASPXpages-------------
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // An expiry one minute in the past makes any cached copy stale at once, so the page is
            // always fetched anew.
            Response.Cache.SetExpires(DateTime.UtcNow.AddMinutes(-1));
            Response.Cache.SetNoStore();
            Response.AddHeader("Cache-control", "no-store,must-revalidate,private,no-cache,no-store,pre-check=0,post-check=0,max-stale=0");
            Response.AddHeader("Pragma", "no-cache");
            Response.AddHeader("Expires", "0");
            // A missing or empty admission number counts as not signed in.
            if ((Session["AdmissionNo"] != null) && (Session["AdmissionNo"].ToString() != ""))
            {
                // Runs only on the first request with a TitleID; postbacks skip all loading.
                if ((Request["TitleID"] != null) && (!IsPostBack))
                {
                    // Stored first because Bindpanel and FillQues read the ID from ViewState; a
                    // non-numeric TitleID throws FormatException here.
                    ViewState["ID"] = Convert.ToInt32(Request["TitleID"]);
                    GetData(Convert.ToInt32(Request["TitleID"]));
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "onLoad", "DisplaySessionTimeout()", true);
                    Bindpanel();
                    FillQues();
                    RadioVisible();
                    Bindpanel();
                    FillQues();
                    DisplayQuestion();
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "closePage", "<script type='text/JavaScript'>window.close();</script>");
                Response.Redirect("~/Parent/Login.aspx");
            }
        }

        private void ShowMessage(string msg)
        {
            // Encoding escapes quotes and line breaks, so a message such as It's over cannot end
            // the alert's string literal early.
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
        }

        private void GetData(int TitleID)
        {
            // Service errors become an alert, and the session timeout keeps its earlier value.
            try
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable htData = new Hashtable();
                DataTable dt = new DataTable();

                htData.Add("Identity", "ExamTimeLimit");
                htData.Add("ExamTitleID", TitleID);

                dt = objService.GetTable("USP_OnlineStudentTest", htData);

                // When no row comes back, the label and the session timeout stay unchanged.
                if (dt.Rows.Count > 0)
                {
                    lblTestName.Text = dt.Rows[0]["TitleName"].ToString();
                    // Session.Timeout is in minutes, so a TimeLimit of 45 ends the session after
                    // 45 idle minutes.
                    Session.Timeout = Convert.ToInt32(dt.Rows[0]["TimeLimit"]);
                }

                objService = null;
                htData = null;
                dt = null;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        #region Empty Hashtable
        private void Bindpanel()
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htData = new Hashtable();
            htData.Add("Identity", "BindPanel");
            // "ID" is set from the TitleID query value when the page first loads.
            htData.Add("ID", ViewState["ID"]);
            dt = objService.GetTable("USP_OnlineStudentTest", htData);
            if (dt.Rows.Count > 0)
            {
                // Kept in ViewState so the count survives postbacks.
                ViewState["TotQues"] = dt.Rows[0]["TotQues"];
                TotQus = Convert.ToInt32(ViewState["TotQues"]);
            }
        }
        private void FillQues()
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htData = new Hashtable();
            DataSet objds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter();
            dt = new DataTable();

            htData.Add("Identity", "BindTestQuestion");
            htData.Add("ID", ViewState["ID"]);
            objds = objService.GetDataset("USP_OnlineStudentTest", htData);
            // Naming the first table lets the next line fetch it by name; it is the same table as
            // Tables[0].
            objds.Tables[0].TableName = "Pelderix_tblOTCreateTestQuestion";
            dt = objds.Tables["Pelderix_tblOTCreateTestQuestion"];

            int questionCount = dt.Rows.Count;
        }

        protected void RadioInvisible()
        {
        }

        protected void RadioVisible()
        {
        }
        #endregion

        protected void DisplayQuestion()
        {
            try
            {
                int currentIndex = rowindex;
                int totalQuestions = TotQus;

            }
            catch (IndexOutOfRangeException)
            {
                Response.Write("Questions Over");
            }
        }
    }
}
