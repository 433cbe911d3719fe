/*
 * Sends a notice to a newly admitted student's mobile number. It reads the sending settings and
 * message template for the admission from a stored procedure, fills the placeholders with the
 * student name, class and admission number, and puts the number and text into a provider URL.
 * Where a WhatsApp URL is set, it sends either through WhatsappWeb or by a plain HTTP GET.
 * Otherwise it sends an SMS by GET, logs the message through USP_tblStudentGatePass and calls
 * SaveAllSMS. Errors end up as text in lblMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Collections;
using System.Net.Mail;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public partial class Student_Admission : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The page's session must hold FY, and UserID for the SMS path. The SMS log reads the page's
    /// text boxes rather than these parameters, so those boxes must be filled before this is
    /// called.
    /// </summary>
    private async void  Whatsapp(string AdmnID, string StuName, string MobileNo)
    {
        WhatsappWeb helper = new WhatsappWeb();
        SmsServicesClient objSMS = new SmsServicesClient();

        Hashtable ht = new Hashtable();
        ht.Add("Identity", "GetDataForMessageSendingONAdmission");
        ht.Add("ShortCode", "ADMSMS");
        ht.Add("FY", Session["FY"]);
        ht.Add("AdmissionID", AdmnID);
        // Table 0 holds the template and provider settings, and table 1 holds the admission's
        // AdmnNo and Class. Only the first row of each is read.
        var ds = objSMS.GetDataset("USP_mstMessageTemplate", ht);

        // With no settings row, nothing is sent and no message is shown.
        if (ds.Tables[0].Rows.Count > 0)
        {
            try
            {
                string countrycode = ds.Tables[0].Rows[0]["CountryCode"].ToString();

                // The match is exact and case-sensitive, so "yes" or "YES" sends nothing.
                if (ds.Tables[0].Rows[0]["NewAdmSMS"].ToString() == "Yes")
                {
                        if (ds.Tables[0].Rows[0]["WhatsappUrl"].ToString() != "")
                        {
                            string whatapi = ds.Tables[0].Rows[0]["WhatsappUrl"].ToString();
                            string api = ds.Tables[0].Rows[0]["Url"].ToString();
                            string message1 = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                            // If table 1 has no row, this throws, and the catch below shows the
                            // error text.
                            string adNo = ds.Tables[1].Rows[0]["AdmnNo"].ToString();
                            string cls = ds.Tables[1].Rows[0]["Class"].ToString();
                            string token = ds.Tables[0].Rows[0]["TokenID"].ToString();
                            string templte = ds.Tables[0].Rows[0]["TemplateName"].ToString();
                            string whatsType = ds.Tables[0].Rows[0]["WhatsappType"].ToString();

                            message1 = message1.Replace("[CLASS]", cls);
                            message1 = message1.Replace("[SNAME]", StuName);
                            message1 = message1.Replace("[ADMNO]", adNo);

                        // Parsing to Int64 drops leading zeros and throws on anything that is not
                        // digits. For example, country code "91" with "09876543210" gives
                        // "919876543210".
                        whatapi = whatapi.Replace("[mob]",countrycode+ Convert.ToInt64(MobileNo));
                        whatapi = whatapi.Replace("[msg]", HttpUtility.UrlEncode(message1));
                        whatapi = whatapi.Replace("[pdf]", "");
                        whatapi = whatapi.Replace("[img]", "");

                        // Once the known placeholders are filled, any brackets left in the
                        // template are removed. UrlEncode has already escaped any brackets inside
                        // the message text.
                        whatapi = whatapi.Replace("]", "");
                        whatapi = whatapi.Replace("[", "");

                        // Type "O" sends through the template API, not the URL. Here the raw
                        // MobileNo is joined to the country code without the Int64 step.
                        if(whatsType =="O")
                        {
                            List<string> urlList = Student_Admission.ExtractData(message1);
                            String valueUrl = string.Empty;
                            foreach (var url in urlList)
                            {
                                // Only the last extracted value is kept. An empty list sends an
                                // empty string as the single template parameter.
                                valueUrl = url.ToString();
                            }
                            await helper.SendMessageAsync(api, token, templte, countrycode+MobileNo, new string[] { valueUrl });
                        }
                        else
                        {
                        StringBuilder sb = new StringBuilder();
                        // AppendFormat treats braces as format items, and with no arguments a
                        // brace pair would throw FormatException. Stripping braces first lets the
                        // URL pass through unchanged.
                        whatapi = whatapi.Replace("{", "");
                        whatapi = whatapi.Replace("}", "");
                        sb.AppendFormat(whatapi);
                        ServicePointManager.Expect100Continue = true;
                        // This sets TLS 1.2 for the whole process, not just for this request.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        // The GET is sent and its body is never read. A non-success status raises
                        // WebException, which the catch shows to the user.
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        response.Close();
                        }
                        
                    }
                    else
                    {
                        // This is the SMS path, used when no WhatsApp URL is set. It fills the
                        // [peid] and [templateid] placeholders as well.
                        if (ds.Tables[0].Rows[0]["peid"].ToString() != null || ds.Tables[0].Rows[0]["peid"].ToString() != "")
                        {
                            if (ds.Tables[0].Rows[0]["templateid"].ToString() != null || ds.Tables[0].Rows[0]["templateid"].ToString() != "")
                            {
                                string api = ds.Tables[0].Rows[0]["URL"].ToString();
                                string PEID = ds.Tables[0].Rows[0]["peid"].ToString();
                                string templateid = ds.Tables[0].Rows[0]["templateid"].ToString();
                                string message1 = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                                string adNo = ds.Tables[1].Rows[0]["AdmnNo"].ToString();
                                string cls = ds.Tables[1].Rows[0]["Class"].ToString();

                                message1 = message1.Replace("[CLASS]", cls);
                                message1 = message1.Replace("[SNAME]", StuName);
                                message1 = message1.Replace("[ADMNO]", adNo);

                                // The number is handled as in the WhatsApp path: leading zeros are
                                // dropped and the country code is prefixed.
                                api = api.Replace("[mob]", countrycode +Convert.ToInt64(MobileNo).ToString());
                                api = api.Replace("[msg]", HttpUtility.UrlEncode(message1));
                                api = api.Replace("[peid]", PEID);
                                api = api.Replace("[templateid]", templateid);

                                api = api.Replace("{", "");
                                api = api.Replace("}", "");

                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);

                                // The SMS is sent by GET before anything is logged. If the send
                                // throws, the log step is skipped.
                                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                response.Close();

                                SmsServicesClient smsadmission = new SmsServicesClient();
                                Hashtable hsSMSRecord = new Hashtable();
                                hsSMSRecord.Add("Identity", "Insert");
                                // The log takes the admission number, mobile number and name from
                                // the form text boxes, not from the method's arguments.
                                hsSMSRecord.Add("AdmissionNo", txtAdmissionNo.Text);
                                hsSMSRecord.Add("UserID", Session["UserID"]);
                                hsSMSRecord.Add("Date", txtDate.Text);
                                hsSMSRecord.Add("DOJ", txtDOJ.Text);
                                hsSMSRecord.Add("MobileNo", txtSMSALERT.Text);
                                hsSMSRecord.Add("Description", message1);
                                hsSMSRecord.Add("PersonName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
                                hsSMSRecord.Add("Subject", "AdmnSMS");
                                hsSMSRecord.Add("GPRCANType", "SMS");
                                hsSMSRecord.Add("FY", Session["FY"]);

                                int result = smsadmission.GetExecuteQuery("USP_tblStudentGatePass", hsSMSRecord);
                                // The success popup appears only when the procedure reports
                                // affected rows. Otherwise the label is left as it was.
                                if (result > 0)
                                {
                                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                }
                                // This runs even when the log insert affected no rows.
                                SaveAllSMS(txtAdmissionNo.Text, message1, txtSMSALERT.Text);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the send or log steps shows only the exception message. The send
                // is not retried.
                lblMessage.Text = ex.Message;
            }
        }
    }
}
