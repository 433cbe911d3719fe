/*
 * Builds a student identity card from a query-string admission number and FY. On the first
 * request, GetDetails asks the SMS service to run USP_Parent with those values. It then copies the
 * first returned row into the page's labels and images and stores the branch name in session.
 * Binary logo and parent photos become inline base64 PNG data URLs, while the student photo uses a
 * stored URL. Any exception is swallowed, so controls not yet filled keep their markup values.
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
using System.Data.SqlClient;
public partial class Parent_ICard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs the lookup only on the first request, so postbacks do not call the service again.
        if (!IsPostBack)
        {
            // A missing query key yields null, which is passed on unchanged to the service.
            string admNo = Request.QueryString["Admno"];
            string FY = Request.QueryString["FY"];
            GetDetails(admNo, FY);
        }
    }
    private void GetDetails(string AdmnNo, string FY)
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable parms = new Hashtable();
            DataTable dtStudent = new DataTable();
            parms.Add("Identity", "GetDetails");
            parms.Add("AdmissionNo", AdmnNo);
            parms.Add("Fy", FY);            
            dtStudent = objService.GetTable("USP_Parent", parms);
            // Only the first row is read; an empty result leaves every control as declared in the
            // markup.
            if(dtStudent.Rows.Count>0)
            {
                lblSchoolName.Text= dtStudent.Rows[0]["BranchName"].ToString();
                // The branch name is also kept in session for later requests in the same session.
                Session["BranchName"] = dtStudent.Rows[0]["BranchName"].ToString();
                lblStudentName.Text = dtStudent.Rows[0]["stdname"].ToString();
                lblClass.Text = dtStudent.Rows[0]["ClassInWords"].ToString();
                lblsec.Text = dtStudent.Rows[0]["FullName"].ToString();
                // The year comes from the query string, not the row; a null FY throws here and the
                // catch stops filling the remaining controls.
                lblFY.Text = FY.ToString();
                lblDOB.Text = dtStudent.Rows[0]["DOB"].ToString();
                lblAdmNo.Text= dtStudent.Rows[0]["AdmissionNo"].ToString();
                lblMobile.Text= dtStudent.Rows[0]["SMSALERT"].ToString();
                lblFatherName.Text = dtStudent.Rows[0]["FatherName"].ToString();
                lblAddress.Text = dtStudent.Rows[0]["PAddress"].ToString();
                lblSchoolAdd.Text= dtStudent.Rows[0]["Address1"].ToString();
                lblMotherName.Text = dtStudent.Rows[0]["MotherName"].ToString();
                // The student photo column holds a URL, unlike the logo and parent photos, which
                // hold raw bytes.
                studnetimg.ImageUrl = dtStudent.Rows[0]["SPhotoURl"].ToString();
                // A DBNull logo is skipped so the image keeps its markup URL; a non-binary value
                // would fail the byte[] cast and end in the catch.
                if(dtStudent.Rows[0]["Logo"] != DBNull.Value)
                {
                byte[] imageBytes = (byte[])dtStudent.Rows[0]["Logo"];
                imgBranchLogo.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageBytes);               
                }
                if (dtStudent.Rows[0]["FPhoto"] != DBNull.Value)
                {
                    byte[] imageBytes = (byte[])dtStudent.Rows[0]["FPhoto"];
                    imgFather.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
                }
                if (dtStudent.Rows[0]["MPhoto"] != DBNull.Value)
                {
                    byte[] imageBytes = (byte[])dtStudent.Rows[0]["MPhoto"];
                    imgMother.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
                }
            lblTransport.Text = dtStudent.Rows[0]["Transportmode"].ToString();
        }
        }
        catch(Exception)
        {
        }
    }    
}
