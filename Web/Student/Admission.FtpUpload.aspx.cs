/*
 * Uploads a file from one of the page's upload controls to an FTP server and returns the stored
 * path, and checks a date of birth against a branch rule through a web service. FTPUpload picks
 * the control by the Phototype key, then streams its bytes through CopyStream, which uses the
 * control's own byte array as its copy buffer. AgeValidation sends the branch and date to a stored
 * procedure and accepts only a returned 11, showing a message otherwise.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Net;
using System.Data.SqlClient;
using System.Web.Configuration;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Returns FtpFolder, then the GetRandomAlphanumericString(50) prefix, then the client's file
    /// name; with FtpFolder "docs/" and file "a.jpg" the result is "docs/" + prefix + "a.jpg". The
    /// FtpUrl part is left out, so callers get a path relative to the server root. A key that
    /// matches no branch leaves content null, so the request setup throws before any connection.
    /// </summary>
    protected string FTPUpload(string Phototype)
    {
        string FtpUrl = ConfigurationManager.AppSettings["FtpUrl"];
        string FtpUser = ConfigurationManager.AppSettings["FtpUser"];
        string FtpPass = ConfigurationManager.AppSettings["FtpPass"];
        string FtpFolder = ConfigurationManager.AppSettings["FtpFolder"];

        string baseadd = FtpUrl;
        string url = FtpFolder;
        // Called with 50 here; the prefix lets two uploads that share a client file name be stored
        // under different names.
        string RandomString = GetRandomAlphanumericString(50);
        string filename = string.Empty;
        Stream stream = null;
        byte[] content = null;
        // Keys are compared with ==, so they are case-sensitive and must match exactly, including
        // "Gaurdian". Since the keys differ, at most one branch sets filename, stream and content.
        if (Phototype == "Student")
        {
            // Path.GetFileName keeps only the last segment of the name the browser sent.
            filename = Path.GetFileName(file_upload.FileName);
            FileUpload fs = file_upload as FileUpload;
            stream = fs.PostedFile.InputStream;
            content = file_upload.FileBytes;
        }
        if (Phototype == "Father")
        {
            filename = Path.GetFileName(FFile.FileName);
            FileUpload fs = FFile as FileUpload;
            stream = fs.PostedFile.InputStream;
            content = FFile.FileBytes;
        }
        if (Phototype == "Mother")
        {
            filename = Path.GetFileName(MFile.FileName);
            FileUpload fs = MFile as FileUpload;
            stream = fs.PostedFile.InputStream;
            content = MFile.FileBytes;
        }
        if (Phototype == "Gaurdian")
        {
            filename = Path.GetFileName(GFile.FileName);
            FileUpload fs = GFile as FileUpload;
            stream = fs.PostedFile.InputStream;
            content = GFile.FileBytes;
        }
        if (Phototype == "Doc1")
        {
            filename = Path.GetFileName(file_Doc1.FileName);
            FileUpload fs = file_Doc1;
            stream = fs.PostedFile.InputStream;
            content = file_Doc1.FileBytes;
        }
        if (Phototype == "Doc2")
        {
            filename = Path.GetFileName(file_Doc2.FileName);
            FileUpload fs = file_Doc2;
            stream = fs.PostedFile.InputStream;
            content = file_Doc2.FileBytes;
        }
        if (Phototype == "Doc3")
        {
            filename = Path.GetFileName(file_Doc3.FileName);
            FileUpload fs = file_Doc3;
            stream = fs.PostedFile.InputStream;
            content = file_Doc3.FileBytes;
        }
        if (Phototype == "Doc4")
        {
            filename = Path.GetFileName(file_Doc4.FileName);
            FileUpload fs = file_Doc4;
            stream = fs.PostedFile.InputStream;
            content = file_Doc4.FileBytes;
        }
        if (Phototype == "Doc5")
        {
            filename = Path.GetFileName(file_Doc5.FileName);
            FileUpload fs = file_Doc5;
            stream = fs.PostedFile.InputStream;
            content = file_Doc5.FileBytes;
        }
        if (Phototype == "Doc6")
        {
            filename = Path.GetFileName(file_Doc6.FileName);
            FileUpload fs = file_Doc6;
            stream = fs.PostedFile.InputStream;
            content = file_Doc6.FileBytes;
        }
        if (Phototype == "Doc7")
        {
            filename = Path.GetFileName(file_Doc7.FileName);
            FileUpload fs = file_Doc7;
            stream = fs.PostedFile.InputStream;
            content = file_Doc7.FileBytes;
        }
        if (Phototype == "Doc8")
        {
            filename = Path.GetFileName(file_Doc8.FileName);
            FileUpload fs = file_Doc8;
            stream = fs.PostedFile.InputStream;
            content = file_Doc8.FileBytes;
        }
        if (Phototype == "Doc9")
        {
            filename = Path.GetFileName(file_Doc9.FileName);
            FileUpload fs = file_Doc9;
            stream = fs.PostedFile.InputStream;
            content = file_Doc9.FileBytes;
        }
        if (Phototype == "Doc10")
        {
            filename = Path.GetFileName(file_Doc10.FileName);
            FileUpload fs = file_Doc10;
            stream = fs.PostedFile.InputStream;
            content = file_Doc10.FileBytes;
        }
        if (Phototype == "Certificate")
        {
            filename = Path.GetFileName(UploadCertificate.FileName);
            FileUpload fs = UploadCertificate;
            stream = fs.PostedFile.InputStream;
            content = UploadCertificate.FileBytes;
        }
        try
        {
            // The URL is plain concatenation, so FtpUrl and FtpFolder must already end with their
            // separators.
            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(baseadd + url + RandomString + filename);
            ftpRequest.Method = "STOR";
            ftpRequest.Credentials = new NetworkCredential(FtpUser, FtpPass);
            // The declared length comes from the byte array, the same bytes that CopyStream
            // writes.
            ftpRequest.ContentLength = content.Length;
            ftpRequest.UsePassive = true;
            ftpRequest.UseBinary = true;
            ftpRequest.ServicePoint.ConnectionLimit = content.Length;
            ftpRequest.EnableSsl = false;
            // Disposing the request stream ends the data transfer; GetResponse below then waits
            // for the server's final reply to the STOR.
            using (Stream s = ftpRequest.GetRequestStream())
            {
                CopyStream(stream, s, content);
            }

            FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse();
            // Closing the response releases the connection; the path is returned only after the
            // server has answered.
            response.Close();
            return url + RandomString + filename;
        }
        catch (WebException e)
        {
            // Only the server's status text is kept; the WebException itself is not attached to
            // the new exception.
            throw new Exception((e.Response as FtpWebResponse).StatusDescription);
        }
    }
    /// <summary>
    ///  Copy data from one stream to another stream.
    /// </summary>
    /// <param name="input">The stream which has to copy</param>
    /// <param name="output">The destination stream.</param>
    /// <param name="filelenght">Buffer used for copying data.</param>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        // Rewinds so the copy starts at the first byte, whatever has already read this stream; the
        // input must be seekable.
        input.Position = 0;
        // The buffer is the caller's array, so its size equals the file size. A 2048-byte file is
        // usually copied in one read, and the reads overwrite that array with the stream's data.
        byte[] buffer = filelenght;
        int c;

        // Read returns 0 at the end of the stream; each pass writes only the c bytes actually
        // read, so a short read never writes stale buffer bytes.
        while ((c = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, c);
        }
    }
    #region Age Validation
    /// <summary>
    /// Returns true only when the procedure returns 11. On any other value it shows a message and
    /// returns false.
    /// </summary>
    private bool AgeValidation()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable hshtblinput = new Hashtable();
            DataTable dt_All = new DataTable();
            // The three entries go to USP_tblAdmission with the call. The date is sent as trimmed
            // text and is not parsed here.
            hshtblinput.Add("Identity", "AgeValidation");
            hshtblinput.Add("BranchID", ddlBranchID.SelectedValue);
            hshtblinput.Add("DOB", txtDateOfBirth.Text.Trim());
            int ID = client.GetExecuteQueryWithReturnID("USP_tblAdmission", hshtblinput);
            if (ID == 11)
            {
                return true;
            }
            else
            {
                ShowMessage("Invalid DOB Please go  to branch setting if you want to reset days");
                return false;
            }
        }

        catch (Exception)
        {
            // Any exception, such as a failed service call, also gives false, but no message is
            // shown, so the user gets no reason.
            return false;
        }

    }
    #endregion
}
