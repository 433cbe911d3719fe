/*
 * Fills an alumni form for a past student and saves it with an optional photo. On the first
 * request Page_Load sets the five permission flags in ViewState, binds the state and city
 * dropdowns and stores the financial year in Session. A student is chosen either by typing an
 * admission number or by ticking a row in the search popup grid. Both paths copy the student's
 * fields into the form and put the numeric admission ID in Addmissiondet, which SaveStudent later
 * converts to int. Most data calls pass a stored procedure name and a Hashtable with an "Identity"
 * entry to SmsServicesClient.
 */
using System;
using System.Net;
using WebService;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Admission : System.Web.UI.Page
{
    /// <summary>
    /// Nothing is bound or flagged on postbacks, because ViewState keeps the dropdown items, the
    /// selection and the flags between requests.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewState["UserID"] = 9901;
        if (ViewState["UserID"] != null)
        {
            // Binding only on the first request matters: rebinding the dropdowns on a postback
            // would reset the user's city and state choice to the "Select" row.
            if (!IsPostBack)
            {
                // Flags are kept as the strings "True" or "False", the same form CheckPermission
                // copies from the login query.
                ViewState["UADD"] = "True";
                ViewState["UDELETE"] = "True";
                ViewState["UEDIT"] = "True";
                ViewState["UPRINT"] = "True";
                ViewState["UVIEW"] = "True";

                // The dropdowns must be filled before a search sets SelectedValue on them, because
                // setting a value that is not in the list throws.
                BindState();
                BindCity();
                btnSave.Visible = true;
                // Session["FY"] is read later by SendSMS and by txtDateOfBirth_TextChanged.
                getfy();
            }
        }
        else
        {
            Response.Redirect("~/Admission.aspx", false);
        }
    }
    /// <summary>
    /// Opens the search popup (Div2) with empty filters and an emptied grid, so rows from an
    /// earlier search are not shown again.
    /// </summary>
    protected void btnSearchAllStudent_Click(object sender, EventArgs e)
    {
        lblShowMsg.Text = "";
        Div2.Style.Add("display", "block");
        fade.Style.Add("display", "none");
        txtAdmno.Text = "";
        txtMF.Text = "";
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    /// <summary>
    /// Looks up a single student by the typed admission number and copies the first returned row
    /// into the form.
    /// </summary>
    protected void btnAddmissionSearch_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Text = "";
        SmsServicesClient ser = new SmsServicesClient();
        Hashtable Ht = new Hashtable();
        DataTable dt = new DataTable();
        Ht.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
        Ht.Add("Identity", "AdmissionSearch");
        dt = ser.GetTable("USP_mstAlumini", Ht);

        // Only the first row is used; any further matches are ignored.
        if (dt.Rows.Count > 0)
        {


            txtFirstName.Text = dt.Rows[0]["SFirstName"].ToString();
            txtLastName.Text = dt.Rows[0]["SLastName"].ToString();
            txtFatherName.Text = dt.Rows[0]["FatherName"].ToString();
            txtDateOfBirth.Text = dt.Rows[0]["DOB"].ToString();
            txtAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
            txtPresentaddress.Text = dt.Rows[0]["Address"].ToString();
            // CityID and StateID must equal an item value in the bound dropdowns, or the
            // assignment throws and the handler fails.
            ddlCity.SelectedValue = dt.Rows[0]["CityID"].ToString();
            ddlState.SelectedValue = dt.Rows[0]["StateID"].ToString();
            txtPincode.Text = dt.Rows[0]["PinCode"].ToString();
            // Addmissiondet holds the ID that SaveStudent sends as AdmissionID, so a save is only
            // possible after a successful search.
            Addmissiondet.Text = dt.Rows[0]["admissionID"].ToString();
        }
        else
        {

            // The not-found popup is written into the label as raw HTML.
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Student Not Exists..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Loads a saved alumni record by its ID into every form field, keeps the ID in HiddenID and
    /// relabels the save button "Update".
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            SmsServicesClient ser = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataSet ds = new DataSet();
            Ht.Add("ID", ID);
            Ht.Add("Identity", "GetData");
            ds = ser.GetDataset("USP_mstAlumini", Ht);


            if (ds.Tables[0].Rows.Count > 0)
            {
                txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                HiddenID.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                txtMob.Text = ds.Tables[0].Rows[0]["MobileNo"].ToString();
                txtEmail.Text = ds.Tables[0].Rows[0]["SEmailAddreses"].ToString();
                txtPresentaddress.Text = ds.Tables[0].Rows[0]["CurrentAddress"].ToString();
                ddlCity.SelectedValue = ds.Tables[0].Rows[0]["City"].ToString();
                ddlState.SelectedValue = ds.Tables[0].Rows[0]["State"].ToString();
                txtPincode.Text = ds.Tables[0].Rows[0]["PinCode"].ToString();
                txtQualification.Text = ds.Tables[0].Rows[0]["Qualification"].ToString();
                txtInstitutionName.Text = ds.Tables[0].Rows[0]["InstitutionName"].ToString();
                txtInstitutionCountry.Text = ds.Tables[0].Rows[0]["InstitutionCountry"].ToString();
                txtCompanyName.Text = ds.Tables[0].Rows[0]["CompanyName"].ToString();
                txtDesignation.Text = ds.Tables[0].Rows[0]["Designation"].ToString();
                txtSpecialization.Text = ds.Tables[0].Rows[0]["Specialization"].ToString();
                txtAnyOtherInformation.Text = ds.Tables[0].Rows[0]["AnyOtherInformation"].ToString();
                txContributionCanGive.Text = ds.Tables[0].Rows[0]["ContributionCanGive"].ToString();
                // Only the caption changes; SaveStudent still sends Identity "Insert".
                btnSave.Text = "Update";

            }
            ser = null;
            Ht = null;
            ds = null;


        }
        catch (Exception ex)
        {
            // Any failure, such as a missing column or a city value that is not in the list, is
            // shown as the exception message.
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Reads the Admission menu permissions for the user name and password held in Session; with no
    /// matching row, or on any exception, all five flags become "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ser = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();
            Ht.Add("Identity", "CheckPermission");
            Ht.Add("UserName", Session["UserName"]);
            Ht.Add("Password", Session["Password"]);
            Ht.Add("MenuName", "Admission");
            dt = ser.GetTable("USP_login", Ht);
            if (dt.Rows.Count > 0)
            {
                // The row's values are stored as their string form, for example "True" or "False"
                // for bit columns.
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
            ser = null;
            Ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reads the current financial year from the first row of the first table; when no row comes
    /// back, Session["FY"] keeps whatever it held before.
    /// </summary>
    public void getfy()
    {
        SmsServicesClient ser = new SmsServicesClient();
        Hashtable Ht = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        Ht.Add("Identity", "GetFY");
        ds = ser.GetDataset("USP_tblRegistrationOnline", Ht);
        if (ds.Tables[0].Rows.Count > 0)
        {
            Session["FY"] = ds.Tables[0].Rows[0]["FY"].ToString();
        }
        ser = null;
        Ht = null;

    }
    /// <summary>
    /// Binds the city list and puts a "Select" item with value "0" first, so the dropdown opens
    /// with nothing chosen.
    /// </summary>
    private void BindCity()
    {
        try
        {
            SmsServicesClient ser = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();
            Ht.Add("Identity", "mstBindDD");
            Ht.Add("TableName", "City");
            dt = ser.GetTable("Usp_MasterBindData", Ht);
            DataRow dr1 = dt.NewRow();
            dr1["FullName"] = "Select";
            dr1["ID"] = "0";
            // The placeholder goes in at index 0; if the user keeps it, SaveStudent sends City as
            // 0.
            dt.Rows.InsertAt(dr1, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();

            ser = null;
            Ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the state list the same way BindCity binds cities, with a "Select"/"0" item at the
    /// top.
    /// </summary>
    private void BindState()
    {
        try
        {
            SmsServicesClient ser = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();
            Ht.Add("Identity", "mstBindDD");
            Ht.Add("TableName", "State");
            dt = ser.GetTable("Usp_MasterBindData", Ht);
            DataRow dr1 = dt.NewRow();
            dr1["FullName"] = "Select";
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);
            ddlState.DataSource = dt;
            ddlState.DataTextField = "FullName";
            ddlState.DataValueField = "ID";
            ddlState.DataBind();

            ser = null;
            Ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible before saving, so any text set during the save shows.
        lblMessage.Style.Add("display", "block");

        SaveStudent();        
      
    }
    /// <summary>
    /// Sends the contact and career fields with the chosen admission ID and the stored photo path
    /// as an "Insert" call.
    /// </summary>
    private void SaveStudent()
    {
        SmsServicesClient ser = new SmsServicesClient();
        Hashtable Ht = new Hashtable();

        Ht.Add("Identity", "Insert");
        // An empty or non-numeric Addmissiondet (no student chosen yet) makes Convert.ToInt32
        // throw, and nothing here catches it.
        Ht.Add("AdmissionID", Convert.ToInt32(Addmissiondet.Text));
        Ht.Add("ContactNo", txtContactNo.Text.Trim());      
        Ht.Add("MobileNo", txtMob.Text.Trim());
        Ht.Add("SEmailAddreses", txtEmail.Text.Trim());
        Ht.Add("CurrentAddress", txtPresentaddress.Text.Trim());
        // Dropdown values are converted to int; the placeholder row gives 0.
        Ht.Add("City", Convert.ToInt32(ddlCity.SelectedValue));
        Ht.Add("State", Convert.ToInt32(ddlState.SelectedValue));

        Ht.Add("PinCode", txtPincode.Text.Trim());
        Ht.Add("Qualification", txtQualification.Text.Trim());
        Ht.Add("InstitutionName", txtInstitutionName.Text.Trim());
        Ht.Add("InstitutionCountry", txtInstitutionCountry.Text.Trim());
        Ht.Add("CompanyName", txtCompanyName.Text.Trim());
        Ht.Add("Designation", txtDesignation.Text.Trim());
        Ht.Add("Specialization", txtSpecialization.Text.Trim());
        Ht.Add("AnyOtherInformation", txtAnyOtherInformation.Text.Trim());
        Ht.Add("ContributionCanGive", txContributionCanGive.Text.Trim());
        {
            // Photo handling: the upload is saved to disk only when a file was chosen and it has
            // an image extension.
            HttpPostedFile myfile = file_upload.PostedFile;
            int nFileLen = file_upload.PostedFile.ContentLength;
            // Size in kilobytes to two decimals; for example 153600 bytes / 1024 gives 150.00.
            decimal FileSizeinKB = Math.Round((nFileLen / 1024m), 2);
            string newName = string.Empty;
            // A 5-character random prefix makes stored names differ when two uploads share a file
            // name, for example "aB3xQphoto.jpg".
            newName = GetRandomAlphanumericString(5);
            string Path = string.Empty;
            string uploadName = System.IO.Path.GetFileName(file_upload.FileName);
            // With no file, or a non-image extension, Path stays empty and Photo is sent as an
            // empty string.
            if (uploadName != string.Empty && IsImageFileName(uploadName))
            {
                // Two separate paths are built: the backslash path under \Media\Others\ is what
                // gets recorded, while the file itself is written under the MediaFolder app
                // setting plus "Others/".
                Path = @"\Media\Others\" + newName + uploadName;
                file_upload.SaveAs(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Others/" + newName + uploadName));
            }

            Ht.Add("Photo", Path);
        }

        // A positive return value is treated as success; zero or less is treated as failure.
        int i = ser.GetExecuteQuery("USP_mstAlumini", Ht);

        if (i > 0)
        {
            ViewState["RegID"] = i;

            // Response.Write puts the script ahead of the page markup, and Flush sends it straight
            // away.
            Response.Write("<script type='text/javascript'>alert('Save Sucessful')</script>");
            Response.Flush();
            // Hiding Save stops the same form being submitted again; btnReset_Click shows the
            // button again.
            btnSave.Visible = false;

        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Save not Sucessful');", true);
        }
        ser = null;
        Ht = null;
    }
    /// <summary>
    /// Walks every posted form key, finds the page control with that ID and empties text boxes and
    /// dropdown selections; keys with no matching control, or a control of another type, are
    /// skipped.
    /// </summary>
    private void clear()
    {
        foreach (string ctrl in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(ctrl);

            if (c is TextBox)
            {
                TextBox Txt = (TextBox)c;
                Txt.Text = string.Empty;
            }

            else if (c is DropDownList)
            {
                DropDownList ddl = (DropDownList)c;
                // Index -1 clears the selection, so the dropdown shows its first item, the
                // "Select" placeholder.
                ddl.SelectedIndex = -1;
            }



        }
    }
    /// <summary>
    /// Allowed photo extensions, matched case-insensitively by IsImageFileName.
    /// </summary>
    private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
    /// <summary>
    /// Checks only the extension, not the file content: "Photo.JPG" passes, while "photo.pdf" and
    /// "photo" (no extension) fail.
    /// </summary>
    private static bool IsImageFileName(string fileName)
    {
        string ext = System.IO.Path.GetExtension(fileName);
        return !string.IsNullOrEmpty(ext) && ImageExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase);
    }
    /// <summary>
    /// 62 characters: the upper-case letters, the lower-case letters and the digits.
    /// </summary>
    private const string AlphabetChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
    public static string GetRandomAlphanumericString(int length)
    {
        return GetRandomString(length, AlphabetChars);
    }
    /// <summary>
    /// Builds a string of the requested length from cryptographically random bytes, using eight
    /// bytes per output character.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // Eight bytes are needed per character, so length * 8 must fit in an int; int.MaxValue / 8
        // is 268,435,455.
        if (length > int.MaxValue / 8) // 268 million
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Duplicates are removed so a repeated character gets no extra weight; for example "aab"
        // becomes the set "ab".
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        // A length of 0 gives empty arrays and an empty result string.
        var bytes = new byte[length * 8];
        var result = new char[length];
        using (var cryptoProvider = new RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }
        for (int i = 0; i < length; i++)
        {
            // Each character comes from its own 8-byte slice read as a 64-bit number; index i uses
            // bytes i*8 to i*8+7.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            // Reducing a 64-bit value modulo the set size (62 here) picks an index from 0 to 61;
            // because the range is so large, the skew from the remainder is negligible.
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    protected void Imagebtnclose_Click(object sender, ImageClickEventArgs e)
    {
        // Hides the search popup without changing the form.
        Div2.Style.Add("display", "none");
    }
    protected void ImagebtnSearchAlladmissionNo_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Text = "";
        BindgrdShowAllStudent();

    }
    /// <summary>
    /// Searches by admission text and by mobile text, and adds each filter only when its box is
    /// non-empty; with both boxes empty, only Identity is sent.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        // Any exception is swallowed, so the grid keeps its earlier content.
        try
        {
            SmsServicesClient ser = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();
            Ht.Add("Identity", "SearchAllStudent");
            if (txtAdmno.Text != null && txtAdmno.Text != string.Empty && txtAdmno.Text != "")
            {
                Ht.Add("Search", txtAdmno.Text);
            }

            if (txtMF.Text != null && txtMF.Text != string.Empty && txtMF.Text != "")
            {
                Ht.Add("SearchMob", txtMF.Text);
            }

            dt = ser.GetTable("USP_mstAlumini", Ht);

            // Both branches bind the same table, so an empty result clears the grid instead of
            // leaving old rows.
            if (dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Copies the ticked row's labels into the form, closes the popup and empties the grid; if
    /// several rows are ticked, each one overwrites the last, so the lowest ticked row wins.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        lblShowMsg.Text = "";
        txtFirstName.Text = "";
        Div2.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        foreach (GridViewRow item in grdShowAllStudent.Rows)
        {
            // Each control is looked up by ID inside the row, and the cast assumes the grid
            // template contains it.
            CheckBox NOfPeople = (CheckBox)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            Label lblFirsttName = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblFirsttName");
            Label lblLastName = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblLastName");
            Label lblFatherName = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblFatherName");
            Label lblDateOfBirth = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblDateOfBirth");
            Label lblPresentaddress = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblPresentaddress");
            Label lblCity = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblCity");
            Label lblState = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblState");
            Label lblPinCode = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblPinCode");
            Label lblAdmissionID = (Label)grdShowAllStudent.Rows[item.RowIndex].Cells[0].FindControl("lblAdmissionID");
            if (NOfPeople.Checked)
            {
                txtFirstName.Text = lblFirsttName.Text;
                txtLastName.Text = lblLastName.Text;
                txtFatherName.Text = lblFatherName.Text;
                txtDateOfBirth.Text = lblDateOfBirth.Text;
                txtPresentaddress.Text = lblPresentaddress.Text;
                // Setting Text on a dropdown selects the item whose value matches, so the label
                // must carry the city ID rather than the city name.
                ddlCity.Text = lblCity.Text;
                ddlState.Text = lblState.Text;
                txtPincode.Text = lblPinCode.Text;
                txtAdmissionNo.Text = lblAdmissionNo.Text;
                // Sets the admission ID that SaveStudent needs.
                Addmissiondet.Text = lblAdmissionID.Text;
            }
        }
        // The grid is emptied after copying, so the next search starts with a blank list.
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    /// <summary>
    /// Closes Div1, hides both message labels, shows the fade layer and clears the posted fields.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        clear();
    }
    /// <summary>
    /// Same as ImgCloseDiv_Click, except the search message is shown and the fade layer is hidden.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        lblShowMsg.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// Builds a registration SMS from a template and calls the provider URL; Tables[0] holds the
    /// template settings and Tables[1] the registration row.
    /// </summary>
    private void SendSMS(string AdmnID, string StuName, string MobileNo)
    {  //Send SMS
        SmsServicesClient ser = new SmsServicesClient();
        Hashtable Ht = new Hashtable();
        DataSet ds = new DataSet();
        Ht.Add("Identity", "GetDataForMessageSending");
        Ht.Add("ShortCode", "RegSms");
        Ht.Add("RegID", AdmnID);
        Ht.Add("FY", Session["FY"]);
        ds = ser.GetDataset("USP_mstMessageTemplate", Ht);
        // The result must contain at least two tables, or this line throws.
        DataTable dt2 = ds.Tables[1];
        ds.Tables[1].TableName = "RegnNoData";
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Nothing is sent unless the template's RegistrationSMS column is "Yes".
            if (ds.Tables[0].Rows[0]["RegistrationSMS"].ToString() == "Yes")
            {
                string url = ds.Tables[0].Rows[0]["URL"].ToString();
                string msgMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();

                if (dt2.Rows.Count > 0)
                {
                    string RegnNo, cls;
                    RegnNo = dt2.Rows[0]["RegnNo"].ToString();
                    cls = dt2.Rows[0]["Class"].ToString();
                    // The [CLASS], [SNAME] and [REGNO] placeholders are filled only when a
                    // registration row exists; otherwise they stay in the text.
                    msgMatter = msgMatter.Replace("[CLASS]", cls);
                    msgMatter = msgMatter.Replace("[SNAME]", StuName);
                    msgMatter = msgMatter.Replace("[REGNO]", RegnNo);
                }
                url = url.Replace("[mob]", Convert.ToInt32(MobileNo).ToString());
                url = url.Replace("[msg]", msgMatter);

                StringBuilder bldr = new StringBuilder();
                bldr.AppendFormat(url);

                // A plain GET to the built URL; the response is closed without reading the body,
                // and an error status raises a WebException to the caller.
                HttpWebRequest httpWebReq = (HttpWebRequest)WebRequest.Create(bldr.ToString());
                HttpWebResponse httpWebResp = (HttpWebResponse)httpWebReq.GetResponse();
                httpWebResp.Close();
            }
        }
        ser = null;
        Ht = null;
        ds = null;
    }


    /// <summary>
    /// When the date box is not empty, sends the trimmed date and Session["FY"] to USP_DOB_InWords;
    /// errors are shown in lblMessage.
    /// </summary>
    protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
    {
        try
        {

            if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
            {
                SmsServicesClient ser = new SmsServicesClient();
                Hashtable Ht = new Hashtable();
                DataTable dt1 = new DataTable();
                Ht.Add("FY", Session["FY"]);
                Ht.Add("DBODate", txtDateOfBirth.Text.Trim());
                dt1 = ser.GetTable("USP_DOB_InWords", Ht);
                ser = null;
                Ht = null;
                dt1 = null;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the posted fields, restores the Save caption and visibility after a save hid it, and
    /// hides and empties the message label.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        btnSave.Text = "Save";
        btnSave.Visible = true;
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Text = string.Empty;

    }

    /// <summary>
    /// Shows msg as a browser alert, registered under the key "Confirmation"; a second registration
    /// with the same key in one request is ignored.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string str = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", str, true);

    }

}
