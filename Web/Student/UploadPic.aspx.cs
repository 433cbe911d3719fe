/*
 * Serves a page where a logged-in user uploads student, father, mother, guardian and document
 * images, each group from its own FileUpload control. Page_Load sends anonymous visitors to the
 * login page. On first load it fills five ViewState permission flags: all "True" for admins, or
 * copied from a web service lookup for ordinary users. Each upload button handler checks the UADD
 * flag and walks every file posted to its control. Files over 250 KB are rejected; the rest go to
 * FTP through FTPUpload, and the returned path is recorded against an admission number or id read
 * from the file name. GetRandomString supplies the random prefix that FTPUpload puts in front of
 * each stored file name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Net;
using System.IO;

public partial class Student_UploadPic : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, but the flags are set only on the first, non-postback load. Later
    /// postbacks get them back from ViewState, which is why the upload handlers can read
    /// ViewState["UADD"] without calling CheckPermission again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A session without UserID is redirected to Login.aspx. Passing true ends the response, so
        // nothing below runs for that request.
        if (Session["UserID"] != null)
        {
            if (IsPostBack == false)
            {
                lblMessage.Text = string.Empty;
                // User types are compared in upper case, so "admin" and "Admin" both match. A type
                // that is neither ADMIN nor USER leaves the flags unset and AllContent as the
                // markup declares it.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without a lookup. The values must be exactly "True",
                    // because every later check compares against that literal.
                    ViewState["UADD"] = "True"; ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True"; ViewState["UPRINT"] = "True"; ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets all five flags on every path, to "False" when the
                    // lookup fails, so the UVIEW read below finds a value.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                    }
                    else
                    {
                        // Without view rights AllContent stays hidden and the label carries an
                        // HTML popup. This works because a Label writes its Text into the page
                        // without encoding it.
                        lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks the web service's USP_login call for this user's rights on the "Upload Photos" menu,
    /// passing the session user name and password. It copies the first returned row's five columns
    /// into ViewState as strings. No rows, or any exception from the call, sets every flag to
    /// "False", so a failed lookup denies rights; on an exception the error text is also shown in
    /// lblMessage.
    /// </summary>
    void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Upload Photos");
            dt = objSMS.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is read. Values are stored with ToString, so a boolean column
                // comes out as "True" or "False", the same literals the page checks elsewhere.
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
            objSMS = null;
            ht = null;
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
    /// Handles student photos from FileUpload1. For each posted file it checks the size, uploads
    /// the file through FTPUpload with the "Student" type, and calls USP_mstPic with Identity
    /// InsertSImage and SPhoto set to the stored path. The record is keyed by the file name without
    /// its extension. Each pass overwrites lblMessage, so the label shows the outcome of the last
    /// file handled.
    /// </summary>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        
        // The label is hidden first so that a message from an earlier postback does not stay
        // visible when a pass, such as the oversize branch, sets no new text.
        lblMessage.Style.Add("display", "none");
        
        // UADD comes from ViewState set in Page_Load. Only the exact string "True" allows the loop
        // to run.
        if (ViewState["UADD"].ToString() == "True")
        {
            foreach (HttpPostedFile uploadedFile in FileUpload1.PostedFiles)
            {
                // The HasFile and PostedFile test below looks at the whole control rather than at
                // uploadedFile, so it gives the same answer on every pass of the loop.
                FileUpload FileUpload = FileUpload1;
                // Check File was uploaded 
                if (FileUpload.HasFile && FileUpload.PostedFile != null)
                {
                    // Check File is not larger than 250 KB 
                    int fileSizeInBytes = uploadedFile.ContentLength;
                    // Bytes are turned into kilobytes rounded to two places. 256000 bytes gives
                    // 250.00 and passes; 256005 bytes gives 250.0049, which rounds to 250.00 and
                    // also passes; 257000 bytes gives 250.98 and is rejected.
                    decimal fileSizeInKB = Math.Round(Convert.ToDecimal(fileSizeInBytes) / 1024, 2);
                    // The limit is exclusive, so a value of exactly 250.00 is accepted.
                    if (fileSizeInKB > 250) 
                    {
                        string Message = "File size must not exceed 250 KB.";
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(@"<script type = 'text/javascript'>");
                        sb.Append("window.onload=function(){");
                        sb.Append("alert('");
                        sb.Append(Message);
                        sb.Append("')};");
                        sb.Append(@"</script>");
                        // An oversized file is skipped and a browser alert is registered under the
                        // fixed key "alert". Because the type and key never change, only one alert
                        // script is emitted per response, however many files are too large.
                        ClientScript.RegisterClientScriptBlock(GetType(), "alert", sb.ToString());
                    }
                    else
                    {
                        string uploadfilename = uploadedFile.FileName;
                        string FileName = string.Empty;
                        FileName = GetRandomAlphanumericString(5);
                        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        DataTable dt = new DataTable();
                        String filepath = string.Empty;
                        if (uploadedFile.FileName != string.Empty)
                        {
                            filepath ="\\Media\\Photos\\" + FileName + uploadedFile.FileName;
                        }
                        // The path sent to the database is the one FTPUpload returns: the
                        // configured FTP folder, then a 50-character random prefix, then the
                        // original file name.
                        filepath = FTPUpload("Student", uploadedFile);
                        ht.Add("SPhoto", filepath);
                        // The radio button decides whether the file name is read as an admission
                        // number or as an admission id. Uploadby records which of the two keys the
                        // table carries. For example, 1234.jpg with the admission-number option
                        // sends AdmissionNo "1234" and Uploadby "Admissionno".
                        if (rbadmissiono.Checked == true)
                        {
                            ht.Add("Uploadby", "Admissionno");
                            ht.Add("AdmissionNo", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        else
                        {
                            ht.Add("Uploadby", "Admissionid");
                            ht.Add("Admissionid", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        
                        ht.Add("Identity", "InsertSImage");
                        // The returned count is not examined, so the success popup appears
                        // whenever the call returns without throwing.
                        int res = objSMS.GetExecuteQuery("USP_mstPic", ht);
                        lblMessage.Style.Add("display", "block");
                        lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale' class='well'><h4>Student Images Uploaded Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    // Reached when the control reports no file. It shows the same popup text as
                    // the branch for a missing UADD right.
                    lblMessage.Style.Add("display", "block");
                    lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Same flow as the student handler, but for FileUpload2, the "Father" type, the FPhoto key and
    /// Identity InsertFImage. FTPUpload runs only when the control's FileName is non-empty;
    /// otherwise FPhoto is sent as an empty string.
    /// </summary>
    protected void btnUploadFather_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
       
        if (ViewState["UADD"].ToString() == "True")
        {
            foreach (HttpPostedFile Fileitem in FileUpload2.PostedFiles)
            {
                FileUpload FileUpload = FileUpload2;
                if (FileUpload.HasFile && FileUpload.PostedFile != null)
                {
                    // Check File was uploaded 
                    HttpPostedFile File = FileUpload2.PostedFile;
                    // Check File is not larger than 250 KB 
                    int fileSizeInBytes = Fileitem.ContentLength;
                    decimal fileSizeInKB = Math.Round(Convert.ToDecimal(fileSizeInBytes) / 1024, 2);
                    if (fileSizeInKB > 250)
                    {
                        string Message = "File size must not exceed 250 KB.";
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(@"<script type = 'text/javascript'>");
                        sb.Append("window.onload=function(){");
                        sb.Append("alert('");
                        sb.Append(Message);
                        sb.Append("')};");
                        sb.Append(@"</script>");
                        ClientScript.RegisterClientScriptBlock(GetType(), "alert", sb.ToString());
                    }
                    else
                    {
                        string uploadfilename = Fileitem.FileName;
                        string FileName = string.Empty;
                        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        DataTable dt = new DataTable();
                        String filepath = string.Empty;
                        // FileUpload2.FileName reflects the control's posted file rather than
                        // Fileitem, so this test has the same result on every pass.
                        if (FileUpload2.FileName != string.Empty)
                        {
                            filepath = FTPUpload("Father", Fileitem);


                        }
                        ht.Add("FPhoto", filepath);
                        if (rbadmissiono.Checked == true)
                        {
                            ht.Add("Uploadby", "Admissionno");
                            ht.Add("AdmissionNo", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        else
                        {
                            ht.Add("Uploadby", "Admissionid");
                            ht.Add("Admissionid", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        ht.Add("Identity", "InsertFImage");
                        int res = objSMS.GetExecuteQuery("USP_mstPic", ht);
                        lblMessage.Style.Add("display", "block");
                        lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale' class='well'><h4>Father Images Uploaded Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Style.Add("display", "block");
                    lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Same flow for FileUpload3, using the "Mother" type, the MPhoto key and Identity
    /// InsertMImage. MPhoto stays empty when the control has no file name.
    /// </summary>
    protected void btnUploadMother_Click(object sender, EventArgs e)
    {
        
        lblMessage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
          
            foreach (HttpPostedFile Fileitem in FileUpload3.PostedFiles)
            {
                FileUpload FileUpload = FileUpload3;
                if (FileUpload.HasFile && FileUpload.PostedFile != null)
                {
                    // Check File was uploaded 
                    HttpPostedFile File = FileUpload3.PostedFile;
                    // Check File is not larger than 250 KB 
                    int fileSizeInBytes = Fileitem.ContentLength;
                    decimal fileSizeInKB = Math.Round(Convert.ToDecimal(fileSizeInBytes) / 1024, 2);
                    if (fileSizeInKB > 250)
                    {
                        string Message = "File size must not exceed 250 KB.";
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(@"<script type = 'text/javascript'>");
                        sb.Append("window.onload=function(){");
                        sb.Append("alert('");
                        sb.Append(Message);
                        sb.Append("')};");
                        sb.Append(@"</script>");
                        ClientScript.RegisterClientScriptBlock(GetType(), "alert", sb.ToString());
                    }
                    else
                    {
                        string uploadfilename = Fileitem.FileName;
                        string FileName = string.Empty;
                        FileName = GetRandomAlphanumericString(5);
                        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        DataTable dt = new DataTable();
                        String filepath = string.Empty;
                        if (FileUpload3.FileName != string.Empty)
                        {
                            filepath = FTPUpload("Mother", Fileitem);

                        }
                        ht.Add("MPhoto", filepath);
                        if (rbadmissiono.Checked == true)
                        {
                            ht.Add("Uploadby", "Admissionno");
                            ht.Add("AdmissionNo", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        else
                        {
                            ht.Add("Uploadby", "Admissionid");
                            ht.Add("Admissionid", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        ht.Add("Identity", "InsertMImage");
                        int res = objSMS.GetExecuteQuery("USP_mstPic", ht);
                        lblMessage.Style.Add("display", "block");
                        lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale' class='well'><h4>Mother Images Uploaded Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Style.Add("display", "block");
                    lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Same flow for FileUpload4, using the "Gaurdian" type, the GPhoto key and Identity
    /// InsertGImage.
    /// </summary>
    protected void btnUploadGaurdian_Click(object sender, EventArgs e)
    {
        
        lblMessage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            foreach (HttpPostedFile Fileitem in FileUpload4.PostedFiles)
            {

                FileUpload FileUpload = FileUpload4;
                if (FileUpload.HasFile && FileUpload.PostedFile != null)
                {
                    // Check File was uploaded 
                    HttpPostedFile File = FileUpload4.PostedFile;
                    // Check File is not larger than 250 KB 
                    int fileSizeInBytes = Fileitem.ContentLength;
                    decimal fileSizeInKB = Math.Round(Convert.ToDecimal(fileSizeInBytes) / 1024, 2);
                    if (fileSizeInKB > 250)
                    {
                        string Message = "File size must not exceed 250 KB.";
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(@"<script type = 'text/javascript'>");
                        sb.Append("window.onload=function(){");
                        sb.Append("alert('");
                        sb.Append(Message);
                        sb.Append("')};");
                        sb.Append(@"</script>");
                        ClientScript.RegisterClientScriptBlock(GetType(), "alert", sb.ToString());
                    }
                    else
                    {
                        string uploadfilename = Fileitem.FileName;
                        string FileName = string.Empty;
                        FileName = GetRandomAlphanumericString(5);
                        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        DataTable dt = new DataTable();
                        String filepath = string.Empty;
                        if (FileUpload4.FileName != string.Empty)
                        {
                            // "Gaurdian" must be spelled exactly as in FTPUpload's comparison.
                            // Otherwise no branch there picks up the file data, and the upload
                            // fails on a null array.
                            filepath = FTPUpload("Gaurdian", Fileitem);


                        }
                        ht.Add("GPhoto", filepath);
                        if (rbadmissiono.Checked == true)
                        {
                            ht.Add("Uploadby", "Admissionno");
                            ht.Add("AdmissionNo", Path.GetFileNameWithoutExtension(uploadfilename));
                        }
                        else
                        {
                            ht.Add("Uploadby", "Admissionid");
                            ht.Add("Admissionid", Path.GetFileNameWithoutExtension(uploadfilename));
                        }

                        ht.Add("Identity", "InsertGImage");
                        int res = objSMS.GetExecuteQuery("USP_mstPic", ht);
                        lblMessage.Style.Add("display", "block");
                        lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale' class='well'><h4>Gaurdian Images Uploaded Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Style.Add("display", "block");
                    lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    
    /// <summary>
    /// Returns a random string drawn from the 62 ASCII letters and digits (26 + 26 + 10). FTPUpload
    /// asks for 50 of them, which gives 62^50 possible prefixes.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
        "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
        "abcdefghijklmnopqrstuvwxyz" +
        "0123456789";
        return GetRandomString(length, alphanumericCharacters); 
    }

    /// <summary>
    /// Builds a string of the requested length from characterSet, using eight cryptographic random
    /// bytes per character. Duplicates are removed first, so a character listed twice is not picked
    /// more often. A null set throws ArgumentNullException; an empty set, a negative length or a
    /// length above int.MaxValue / 8 throws ArgumentException. A length of zero returns an empty
    /// string.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // The cap keeps length * 8 within int range for the byte array size. int.MaxValue / 8 is
        // 268435455, and 268435455 * 8 is 2147483640.
        if (length > int.MaxValue / 8) // 250 million chars ought to be enough for anybody
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Distinct keeps first occurrences in their original order, so the index-to-character
        // mapping follows the order of the supplied set.
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        // Each output character uses eight bytes; a length of 5 fills a 40-byte buffer.
        var bytes = new byte[length * 8];
        var result = new char[length];
        // The generator is disposed as soon as the buffer is filled, since all the random data is
        // drawn in this one call.
        using (var cryptoProvider = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }
        for (int i = 0; i < length; i++)
        {
            // Bytes i*8 to i*8+7 form the ulong for character i, and its remainder by the set size
            // picks the index. For example, a value of 125 with 62 characters gives index 1, which
            // is 'B' in the alphanumeric set.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    /// <summary>
    /// Same flow for FileUpload5, using the "Document" type, the DPhoto key and Identity
    /// InsertDImage. Document names may carry a suffix after an underscore, so the admission key is
    /// derived differently from the photo handlers.
    /// </summary>
    protected void btnUploadDocuments_Click(object sender, EventArgs e)
    {
        
        lblMessage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            foreach (HttpPostedFile Fileitem in FileUpload5.PostedFiles)
            {
                FileUpload FileUpload = FileUpload5;
                if (FileUpload.HasFile && FileUpload.PostedFile != null)
                {
                    // Check File was uploaded 
                    HttpPostedFile File = FileUpload5.PostedFile;
                    // Check File is not larger than 250 KB 
                    int fileSizeInBytes = Fileitem.ContentLength;
                    decimal fileSizeInKB = Math.Round(Convert.ToDecimal(fileSizeInBytes) / 1024, 2);
                    if (fileSizeInKB > 250)
                    {
                        string Message = "File size must not exceed 250 KB.";
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(@"<script type = 'text/javascript'>");
                        sb.Append("window.onload=function(){");
                        sb.Append("alert('");
                        sb.Append(Message);
                        sb.Append("')};");
                        sb.Append(@"</script>");
                        ClientScript.RegisterClientScriptBlock(GetType(), "alert", sb.ToString());
                    }
                    else
                    {
                        string uploadfilename = Fileitem.FileName;
                        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        DataTable dt = new DataTable();
                        String filepath = string.Empty;
                        if (FileUpload5.FileName != string.Empty)
                        {
                                filepath = FTPUpload("Document", Fileitem);
                           

                        }
                        ht.Add("DPhoto", filepath);
                        if (rbadmissiono.Checked == true)
                        {
                            ht.Add("Uploadby", "Admissionno");
                            // A name containing an underscore keeps everything before its last
                            // underscore: "1234_marksheet.pdf" gives "1234" and "1234_a_b.pdf"
                            // gives "1234_a". Without an underscore, the extension is dropped as
                            // in the other handlers.
                            ht.Add("AdmissionNo", (uploadfilename.Contains("_") ? uploadfilename.Remove(uploadfilename.LastIndexOf("_")) : Path.GetFileNameWithoutExtension(uploadfilename)));
                        }
                        else
                        {
                            ht.Add("Uploadby", "Admissionid");
                            ht.Add("Admissionid", (uploadfilename.Contains("_") ? uploadfilename.Remove(uploadfilename.LastIndexOf("_")) : Path.GetFileNameWithoutExtension(uploadfilename)));
                        }
                        ht.Add("Identity", "InsertDImage");
                        int res = objSMS.GetExecuteQuery("USP_mstPic", ht);
                        lblMessage.Style.Add("display", "block");
                        lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale' class='well'><h4>Document Images Uploaded Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Style.Add("display", "block");
                    lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = @"<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Uploads one posted file to the FTP server set in appSettings (FtpUrl, FtpUser, FtpPass,
    /// FtpFolder). It returns FtpFolder plus a 50-character random prefix plus the original file
    /// name. Phototype picks which FileUpload control's FileBytes array is used; an unknown type
    /// leaves that array null, and the ContentLength line throws. A WebException is rethrown as a
    /// plain Exception carrying the FTP status description.
    /// </summary>
    protected string FTPUpload(string Phototype, HttpPostedFile thefile)
    {

        string ftpUrl = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
        string ftpUserName = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
        string ftpPassword = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
        string ftpFolder = System.Configuration.ConfigurationManager.AppSettings["FtpFolder"];

        // URL and folder are joined with no separator added, so the settings themselves must
        // provide any slashes between them and before the file name.
        string fullFileName1 = ftpUrl + ftpFolder;
        string Studentfilename = ftpFolder;

        String filepath = string.Empty;
        string strName = string.Empty;
        // A fresh prefix for each upload lets two files with the same original name be stored side
        // by side instead of one overwriting the other.
        strName = GetRandomAlphanumericString(50);
        string fileExt = string.Empty;
        string photoname = string.Empty;
        System.IO.Stream Studentstrm = null;
        byte[] Studentdata = null;


        if (Phototype == "Student")
        {
            // Path.GetFileName removes any directory part included in the posted name, leaving
            // only the file name for the remote path.
            photoname = Path.GetFileName(thefile.FileName);
            Studentstrm = thefile.InputStream;
            // FileBytes comes from the control rather than from thefile. The array sets
            // ContentLength and serves as the copy buffer in CopyStream, while the bytes actually
            // sent are read from thefile's InputStream.
            Studentdata = FileUpload1.FileBytes;
        }
        if (Phototype == "Father")
        {
            photoname = Path.GetFileName(thefile.FileName);
            Studentstrm = thefile.InputStream;
            Studentdata = FileUpload2.FileBytes;
        }
        if (Phototype == "Mother")
        {
            photoname = Path.GetFileName(thefile.FileName);
            Studentstrm = thefile.InputStream;
            Studentdata = FileUpload3.FileBytes;
        }
        if (Phototype == "Gaurdian")
        {
            photoname = Path.GetFileName(thefile.FileName);
            Studentstrm = thefile.InputStream;
            Studentdata = FileUpload4.FileBytes;
        }
        if (Phototype == "Document")
        {
            photoname = Path.GetFileName(thefile.FileName);
            Studentstrm = thefile.InputStream;
            Studentdata = FileUpload5.FileBytes;
        }

        try
        {

             // The request URI is the configured URL and folder, followed by the random prefix and
             // the file name.
             FtpWebRequest request_Student = (FtpWebRequest)WebRequest.Create(fullFileName1 + strName + photoname);
            request_Student.Method = WebRequestMethods.Ftp.UploadFile;
            request_Student.Credentials = new NetworkCredential(ftpUserName, ftpPassword);
            request_Student.ContentLength = Studentdata.Length;
            request_Student.UsePassive = true;
            // Passive mode lets the server open the data port. Binary mode sends image bytes
            // unchanged, with no ASCII line-ending conversion.
            request_Student.UseBinary = true;
            request_Student.ServicePoint.ConnectionLimit = Studentdata.Length;
            request_Student.EnableSsl = false;
           
            // Disposing the request stream completes the data transfer before GetResponse waits
            // for the server's final reply.
            using (Stream requestStream_Student = request_Student.GetRequestStream())
            {
                CopyStream(Studentstrm, requestStream_Student, Studentdata);
            }
            // Closing the response frees the connection. The returned path leaves out FtpUrl, so
            // it is relative to the server and can be combined with a base address when read back.
            FtpWebResponse response = (FtpWebResponse)request_Student.GetResponse();
            response.Close();
           
            return ftpFolder + strName + photoname;
        }
        catch (WebException ex)
        {
            // Only the FTP status text survives; the WebException is not attached as an inner
            // exception.
            throw new Exception((ex.Response as FtpWebResponse).StatusDescription);
        }

    }
    /// <summary>
    /// Rewinds input and copies it to output in chunks the size of the supplied array, using that
    /// array as the buffer and overwriting its contents. A larger array can move a small stream in
    /// a single Read. An empty array copies nothing, because Read with a count of zero returns zero
    /// and the loop ends at once.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        // Setting Position requires a seekable stream. It ensures the copy starts at the first
        // byte even if something has already read from the posted file.
        input.Position = 0;
        byte[] buffer = filelenght;
        int bytesRead;
        while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, bytesRead);
        }
    }  
}
