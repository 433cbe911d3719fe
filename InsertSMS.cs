using System;
using System.Collections;
using System.Data;

/// <summary>
/// The admission message queue helper that Student_Admission.SendSMS (Admission.aspx.cs) calls; no copy of it came
/// with the code, so it is written here from those calls, with only the members they use. GetData reads a message
/// template by its short code, GetStudentByID the student's admission no. and class, GetWhatsAPIURL the WhatsApp
/// gateway address in force (its [MOBILENO]/[WHATSAPPMESSAGE]/[COUNTRYCODE] placeholders are filled by the caller),
/// and InsertSMSLog queues the message in the message log (tblMessageLog).
/// </summary>
public static class InsertSMS
{
    public static DataTable SMSData;
    public static string msg;

    public class StudentData
    {
        public string Class { get; set; }
        public string SAdmnNo { get; set; }
    }

    public static DataTable GetData(string ShortCode)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "GetTemplate");
        ht.Add("ShortCode", ShortCode);
        return ws.GetTable("USP_mstMessageTemplate", ht);
    }

    public static StudentData GetStudentByID(string AdmissionID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "GetDataForMessageSendingONAdmission");
        ht.Add("AdmissionID", AdmissionID);
        DataSet ds = ws.GetDataset("USP_mstMessageTemplate", ht);
        StudentData student = new StudentData { Class = string.Empty, SAdmnNo = string.Empty };
        if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
        {
            student.Class = ds.Tables[1].Rows[0]["Class"].ToString();
            student.SAdmnNo = ds.Tables[1].Rows[0]["AdmnNo"].ToString();
        }
        return student;
    }

    public static string GetWhatsAPIURL()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "GetAPI");
        DataTable dt = ws.GetTable("USP_mstMessageTemplate", ht);
        return dt.Rows.Count > 0 ? dt.Rows[0]["BalanceURL"].ToString() : string.Empty;
    }

    public static void InsertSMSLog(int CompanyID, string BranchID, string Type, string Subject, string MobileNo, bool WhatsApp, string Message, string WhatsAppURL)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "Insert");
        ht.Add("Message", Message);
        ht.Add("Type", Type + " " + Subject);
        ht.Add("Mobileno", MobileNo);
        ws.GetExecuteQuery("USP_TblMessageLog", ht);
    }
}
