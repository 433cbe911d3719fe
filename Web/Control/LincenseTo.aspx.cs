/*
 * Shows and saves the licence holder's details (name, address, contact number, email, website and
 * logo) through the SmsServicesClient web service. On the first load of a logged-in session,
 * Page_Load refreshes the licence name into Session["DbName"] and uses it to show or hide three
 * navigation buttons. It then stores five permission flags in ViewState: all "True" for admins, or
 * the CheckPermission result for users. The current record is loaded only if viewing is allowed.
 * The flags stay in ViewState across postbacks, and btnSave_Click reads UADD from there to decide
 * whether to insert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.IO;

    public partial class Control_LincenseTo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing UserID means no login, so every other branch is skipped and the user is
            // sent to the login page.
            if (Session["UserID"] != null)
            {
                // All setup runs on the first request only; on postbacks the permission flags come
                // back from ViewState and the controls keep their posted values.
                if (!IsPostBack)
                {
                    // Must run before the next line, because it refreshes Session["DbName"], which
                    // the button visibility depends on.
                    getLicenceto();
                string DBName = Session["DbName"].ToString();
                // The notice, assignment and client-info buttons appear only when the licence name
                // exactly matches this one fixed value; any other name hides them.
                if (DBName == "DEMO PUBLIC SCHOOL")
                {
                    btnnotice.Visible = true;
                    btnassgn.Visible = true;
                    btnClientInfo.Visible = true;
                }
                else
                {
                    btnnotice.Visible = false;
                    btnassgn.Visible = false;
                    btnClientInfo.Visible = false;
                }

                // Admins skip the permission lookup and get every flag, so GetData always runs for
                // them.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        ViewState["UADD"] = "True";
                        ViewState["UDELETE"] = "True";
                        ViewState["UEDIT"] = "True";
                        ViewState["UPRINT"] = "True";
                        ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;

                        GetData();
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Fills the five ViewState flags from the permission lookup before UVIEW
                        // is read below.
                        CheckPermission();
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;

                            GetData();
                        }
                        else
                        {
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
            }
            else
            {
                // Passing false does not end the response at once; nothing else in Page_Load runs
                // afterward because this is the else branch.
                Response.Redirect("~/Login.aspx", false);
            }
        }
        
    /// <summary>
    /// Calls USP_Login with the GetFY identity and copies LicenceTo from the first row of the first
    /// table into Session["DbName"]. Any failure, including a result with no tables, is swallowed,
    /// so the session keeps whatever value it held before.
    /// </summary>
    public void getLicenceto()
    {
        try
        {
            WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataSet dataset = new System.Data.DataSet();
            ht.Add("Identity", "GetFY");
            dataset = servicessms.GetDataset("USP_Login", ht);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                Session["DbName"] =dataset.Tables[0].Rows[0]["LicenceTo"].ToString();
            }
            servicessms = null;
            ht = null;
            dataset = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Looks up this user's rights for the "LicenseTo" menu by sending the session user name and
    /// password to USP_login. Each flag is stored as text, so access is granted only where the text
    /// is exactly True.
    /// </summary>
    private void CheckPermission()
        {
            try
            {
                WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                System.Data.DataTable dt = new System.Data.DataTable();
                ht.Add("Identity", "CheckPermission");
                ht.Add("UserName", Session["UserName"]);
                ht.Add("Password", Session["Password"]);
                ht.Add("MenuName", "LicenseTo");
                dt = servicessms.GetTable("USP_login", ht);
                if (dt.Rows.Count > 0)
                {
                    ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                    ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                    ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                    ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                    ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
                }
                else
                {
                    ViewState["UADD"] = "False";
                    ViewState["UDELETE"] = "False";
                    ViewState["UEDIT"] = "False";
                    ViewState["UPRINT"] = "False";
                    ViewState["UVIEW"] = "False";
                }
                servicessms = null;
                ht = null;
                dt = null;
            }
            catch (Exception ex)
            {
                lblmsg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Fetches the licence record with the GetData identity and fills the text boxes from the
        /// first row only; an empty result leaves the fields blank.
        /// </summary>
        private void GetData()
        {
            try
            {
                WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                System.Data.DataTable dtbl = new System.Data.DataTable();
                ht.Add("Identity", "GetData");
                dtbl = servicessms.GetTable("USP_mstLicense", ht);
                if (dtbl.Rows.Count > 0)
                {
                    txtLicenceTo.Text = dtbl.Rows[0]["LicenceTo"].ToString();
                    txtAddress.Text = dtbl.Rows[0]["LicenceAddress"].ToString();
                    txtContactNo.Text = dtbl.Rows[0]["ContactNo"].ToString();
                    txtEmail.Text = dtbl.Rows[0]["Email"].ToString();
                    txtWebsite.Text = dtbl.Rows[0]["Website"].ToString();
                    // A null logo leaves the image control unchanged. Otherwise the raw bytes are
                    // embedded inline as a base64 data URI labelled as PNG, so no separate image
                    // request is needed.
                    if (dtbl.Rows[0]["Logo"] != System.DBNull.Value)
                    {
                        byte[] photoBack = (byte[])(dtbl.Rows[0]["Logo"]);
                        imgBranchLogo.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(photoBack);
                    }
                }
               servicessms = null;
                ht = null;
                dtbl = null;
            }
            catch (Exception ex)
            {
            lblmsg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Inserts the form contents as a new licence record. The message label is made visible
        /// first so that any outcome message shows.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            lblmsg.Style.Add("display", "block");
            try
            {
                // Both conditions are needed: the button text must be "Save" and the UADD flag
                // from ViewState must be "True". If no flags were stored, ToString throws and the
                // catch shows the exception message.
                if(btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
                {
                WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                ht.Add("LicenceTo", txtLicenceTo.Text.Trim());
                ht.Add("LicenceAddress", txtAddress.Text.Trim());
                ht.Add("ContactNo", txtContactNo.Text.Trim());
                ht.Add("Email", txtEmail.Text.Trim());
                ht.Add("Website", txtWebsite.Text.Trim());
                FileUpload fp = FileUpload1;
                byte[] imgData = null;
                // The logo is read into a buffer sized from ContentLength. With no upload, imgData
                // stays null and is still sent as the Logo parameter.
                if (fp.HasFile && fp.PostedFile != null)
                {
                    System.Web.HttpPostedFile File = FileUpload1.PostedFile;
                    int nFileLen = FileUpload1.PostedFile.ContentLength;
                    imgData = new byte[nFileLen];
                    File.InputStream.Read(imgData, 0, nFileLen);
                }
                ht.Add("Logo", imgData);
                ht.Add("Identity", "Insert");
                int i = servicessms.GetExecuteQuery("USP_mstLicense", ht);
                // The service returns a count from the insert; any value above zero is treated as
                // success and shows the green popup.
                if (i > 0)
                {
                    //Success
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    lblmsg.Text = "Saved Successfully";
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Not Saved Successfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
                servicessms = null;
                ht = null;
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            catch (Exception ex)
            {
                lblmsg.Text = ex.Message;
            }
        }

    /// <summary>
    /// Each of these handlers only redirects to another page, passing a value query string where
    /// one page serves several master lists.
    /// </summary>
    protected void btnnotice_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Masters/NoticeBoard.aspx");
    }

    protected void btnassgn_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Student/MastersNew.aspx?value=Assignment");
    }

    protected void btnClientInfo_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Masters/ClientInfo.aspx");
    }
    protected void btnFeePayMode_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Student/MastersNew.aspx?value=PaymentMode");

    }
}
