/*
 * Login page that fills its licence labels from the first row of the first table returned by
 * USP_Login with Identity "GetFY". This runs only on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;
using WebService;


public partial class MainLogin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            this.ddlBindChanged();
        }
    }

    private void ddlBindChanged()
    {
        try
        {
            SmsServicesClient objData = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataSet dsR = new DataSet();

            htIn.Add("Identity", "GetFY");
            dsR = objData.GetDataset("USP_Login", htIn);

            if (dsR.Tables[0].Rows.Count > 0)
            {
                // Both lblBranchName and lblLicenceTo show the same LicenceTo column.
                lblBranchName.Text = dsR.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblLicenceTo.Text = dsR.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblAddress.Text = dsR.Tables[0].Rows[0]["LicenceAddress"].ToString();
                lblAddress2.Text = dsR.Tables[0].Rows[0]["ContactNo"].ToString();
            }
           

            objData = null;
            htIn = null;
            dsR = null;



        }
        catch (Exception ex)
        {
            // Errors go only to the console, so on failure the labels keep their markup values.
            Console.Write(ex);
        }


    }
}
