/*
 * Saves webcam images posted as a hex string into the Photos subfolder of the configured
 * MediaFolder, then returns the saved file's URL to the browser through a page method. Session
 * state carries the URL between the posting request and the method call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Net.NetworkInformation;
using System.Data.Common;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
public class webcam : System.Web.UI.Page
{
    protected Image imgCapture;
    protected Button btnCapture;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {    
            if (Request.Form["hex"] != null)
            {
                // The GUID "N" format gives a unique name of 32 hex digits without hyphens.
                string name = Guid.NewGuid().ToString("N") + ".png";
                File.WriteAllBytes(Server.MapPath(ConfigurationManager.AppSettings["MediaFolder"] + "Photos/" + name), ConvertHexToBytes(Request.Form["hex"]));
                Session["CapturedImage"] = ResolveUrl(ConfigurationManager.AppSettings["MediaFolder"] + "Photos/" + name);
            }
        }       
    }
    /// <summary>
    /// Reads two hex digits per byte, so "0aff" gives {0x0A, 0xFF}; an odd-length string throws at
    /// the final Substring.
    /// </summary>
    static byte[] ConvertHexToBytes(string hex)
    {
        byte[] bytes = new byte[hex.Length / 2];
        for (int i = 0; i < hex.Length; i += 2)
        {
            bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
        }
        return bytes;
    }
    /// <summary>
    /// Returns the stored URL once and clears it, so a second call before a new capture finds null
    /// and throws.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string GetCapturedImage()
    {
        string url = HttpContext.Current.Session["CapturedImage"].ToString();
        HttpContext.Current.Session["CapturedImage"] = null;
        return url;
    }
    private string GetMacAddress()
    {
        string result = string.Empty;
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                result += nic.GetPhysicalAddress().ToString();
                break;
            }
        }
        ViewState["MacAddress"] = result;
        return result;
    }

    void ShowMessage(String msg)
    {
        String message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
}
