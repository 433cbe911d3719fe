/*
 * Loads a student's test answer records. On first load it sends the AdmissionID query value, with
 * the UserTestAnsRecordList identity, to the USP_OnlineStudentTest procedure and keeps the result
 * in the public ds field. Any exception is swallowed, which leaves ds as the empty DataSet it was
 * created with.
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

public class Result : System.Web.UI.Page
{
    protected Button btnCancel;
    protected HtmlForm form1;
    public DataSet ds = new DataSet();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // If the query string has no AdmissionID, null is added to the table and passed to
                // the service as the parameter value.
                string AdmissionID = Request.QueryString["AdmissionID"];
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("identity", "UserTestAnsRecordList");
                ht.Add("AdmissionID", AdmissionID);
                ds = obj.GetDataset("USP_OnlineStudentTest", ht);
            }
            catch (Exception)
            {
              
            }
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {

        ClientScript.RegisterStartupScript(typeof(Page), "closePage", "<script type='text/JavaScript'>window.close();</script>");
        Response.Redirect("~/Parent/Login.aspx");
    }
}
