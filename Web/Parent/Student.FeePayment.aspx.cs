/*
 * Code-behind for a parent-facing student page that shows one student's details, works out the fee
 * due for chosen months, records payment-gateway results, sends a fee SMS and fills several
 * information grids. Each operation fills a Hashtable whose "Identity" entry picks the action
 * inside a stored procedure, then calls it through SmsServicesClient as a table, a dataset, or an
 * execute that returns an ID. GetDetails must run first, because it seeds the Session keys
 * (AdmissionID, STUBranchID, STUFY, Date, MobileNo and others) that nearly every later method
 * reads with ToString. CalculateFee or btnCalculate_Click fills the TList member and then calls
 * BindgrdMonthFee, which puts TList into Session for the save methods. GetAPI must have set
 * ViewState["Active"] and ViewState["API"] before SaveFee and SendSms read them.
 */
using AjaxControlToolkit;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Remoting.Contexts;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;

public partial class parent_student : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    
    /// <summary>
    /// Loads the student's profile from USP_Parent using the admission number and the session
    /// fiscal year, and reads only the first returned row. Besides filling the labels, it copies
    /// the branch, fiscal year, admission ID, names, mobile number and class/section IDs into
    /// Session. If no row comes back, none of those keys is set, and the later methods that read
    /// them fail into their catch blocks.
    /// </summary>
    private void GetDetails(string AdmnNo)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GetDetails");
            ht.Add("AdmissionNo", AdmnNo);
            ht.Add("Fy", Session["FY"]);

            dt = ws.GetTable("USP_Parent", ht);
            if (dt.Rows.Count > 0)
            {
                lblSchoolName.Text = dt.Rows[0]["BranchName"].ToString();
                Session["BranchName"] = dt.Rows[0]["BranchName"].ToString();
                lblStudentName.Text = dt.Rows[0]["StudentName"].ToString();
                lblSname.Text = dt.Rows[0]["Sname"].ToString();
                lblConcCate.Text = dt.Rows[0]["ConcCategory"].ToString();
                lblClass.Text = dt.Rows[0]["ClassInWords"].ToString();
                lblsec.Text = dt.Rows[0]["FullName"].ToString();
                // The fiscal-year label comes from Session, not from the row; LastFeeDetails later
                // sends this label text as its FY.
                lblFY.Text = Session["FY"].ToString();
                lblDOB.Text = dt.Rows[0]["DOB"].ToString();
                lblAdmNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                lblMobile.Text = dt.Rows[0]["SMSALERT"].ToString();
                lblclassid.Text = dt.Rows[0]["classid"].ToString();
                lblsectionid.Text = dt.Rows[0]["sectionid"].ToString();

                // Father and mother names are joined with " , ", for example "A" and "B" become "A
                // , B".
                lblParents.Text = dt.Rows[0]["FatherName"].ToString() + " , " + dt.Rows[0]["MotherName"].ToString();
                lblrcvpp.Text = dt.Rows[0]["Rcvpp"].ToString();
                lblonlinefee.Text = dt.Rows[0]["OnlineFee"].ToString();
                lblPreviousFee.Text = dt.Rows[0]["PrevPayment"].ToString();

                lblonlinefeeid.Text = dt.Rows[0]["Onlineclassfeemonthid"].ToString();
                studnetimg.ImageUrl = dt.Rows[0]["SPhotoURl"].ToString();

                // Logo may be DBNull. When present, the bytes are embedded inline as a base64 data
                // URI marked as PNG, so no separate image request is needed.
                if (dt.Rows[0]["Logo"] != DBNull.Value)
                {
                    byte[] getBytes = (byte[])dt.Rows[0]["Logo"];
                    this.imgBranchLogo.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(getBytes);
                }
                // STUFY snapshots FY at load time; the fee, gate-pass and transport methods read
                // STUFY rather than FY.
                Session["STUBranchID"] = dt.Rows[0]["BranchID"].ToString();
                Session["STUFY"] = Session["FY"].ToString();
                Session["AdmissionID"] = dt.Rows[0]["ID"].ToString();
                Session["firstname"] = lblStudentName.Text.Trim();
                // Takes whatever lblDate shows at this moment. That value later becomes
                // ReceiptDate and the [Dated] placeholder in the SMS.
                Session["Date"] = lblDate.Text;
                Session["FatherName"] = dt.Rows[0]["FatherName"].ToString().Trim();
                Session["MotherName"] = dt.Rows[0]["MotherName"].ToString().Trim();
                Session["MobileNo"] = dt.Rows[0]["SMSALERT"].ToString();
                Session["AdmissionNo"] = dt.Rows[0]["AdmissionNo"].ToString();
                Session["classid"] = dt.Rows[0]["classid"].ToString();
                Session["sectionid"] = dt.Rows[0]["sectionid"].ToString();
                Session["BRCODE"] = dt.Rows[0]["BRCode"].ToString();
                Session["Sname"] = dt.Rows[0]["Sname"].ToString();
                Session["Transportmode"] = dt.Rows[0]["Transportmode"].ToString();
            }
        }
        catch (Exception ex)
        {
            // Any failure, including the web service call, is shown as raw exception text in
            // lblMessage.
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the last receipt rows for the admission ID to grdShowLastFeeDetail. It depends on
    /// lblFY and Session["STUBranchID"] already being set by GetDetails. Exceptions are ignored, so
    /// the grid keeps whatever it showed before.
    /// </summary>
    private void LastFeeDetails(int AdmissionID)
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("AdmissionID", AdmissionID);
            ht.Add("Identity", "LastReceiptDetail");
            ht.Add("FY", lblFY.Text);
            ht.Add("BranchID", Session["STUBranchID"].ToString());
            dt = ws.GetTable("USP_Parent", ht);
            if (dt.Rows.Count > 0)
            {
                grdShowLastFeeDetail.DataSource = dt;
                grdShowLastFeeDetail.DataBind();
            }
            else
            {
                // Binding null on an empty result clears rows left from an earlier bind instead of
                // leaving them on screen.
                grdShowLastFeeDetail.DataSource = null;
                grdShowLastFeeDetail.DataBind();
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Fills ddlTerm from USP_mstExamTerm and puts a "Select" entry with ID 0 in front. With terms
    /// T1 and T2 the list becomes Select, T1, T2, and index 1 selects T1, the first real term. On
    /// an empty result or an error the dropdown is left unbound.
    /// </summary>
    private void BindTerm()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindTerm");
            dt = ws.GetTable("USP_mstExamTerm", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["TermName"] = "Select";
                dr["ID"] = "0";
                // The placeholder row can be built only because the returned table has TermName
                // and ID columns.
                dt.Rows.InsertAt(dr, 0);
                ddlTerm.DataSource = dt;
                ddlTerm.DataTextField = "TermName";
                ddlTerm.DataValueField = "ID";
                ddlTerm.DataBind();
                ddlTerm.SelectedIndex = 1;
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Asks Usp_tblfeesGet for the fee breakdown of the months in TList. It shows the amount due in
    /// lblAmnt and the fee heads in grdFeeHead. The dataset is expected to carry fee-head rows in
    /// its first table and a ToPayAmount row in its second. TList is copied into Session["TList"]
    /// and the hidden field lblTlists, because the save methods later read Session["TList"] as the
    /// Months value.
    /// </summary>
    private void BindgrdMonthFee()
    {
        try
        {
            // Guard: without an admission ID from GetDetails, the procedure is not called and only
            // a message is shown.
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();
                
                ht.Add("FY", Session["STUFY"]);
                ht.Add("BranchID", Session["STUBranchID"]);
                // The server's current time is sent as the receipt date for this calculation.
                ht.Add("FFeesRecepitDate", DateTime.Now);
                ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
                ht.Add("Type", "OnlineFee");
                // FeeType follows the radio buttons: Regular becomes "Partial" when the month
                // dropdown holds "Partial", otherwise "Regular"; Transport gives "Transport"; with
                // neither checked, no FeeType is sent.
                if (rbRegular.Checked == true)
                {
                    if (ddlSelMonth.SelectedValue == "Partial")
                    {
                        ht.Add("FeeType", "Partial");
                    }
                    else
                    {
                        ht.Add("FeeType", "Regular");
                    }
                }
                else if (rbTransport.Checked == true)
                {
                    ht.Add("FeeType", "Transport");
                }
                // MonthIDs is added only when CalculateFee or btnCalculate_Click produced a
                // non-empty month list.
                if (TList != null && TList != "")
                {
                    ht.Add("MonthIDs", TList);
                }

            

                ds = ws.GetDataset("Usp_tblfeesGet", ht);
                // The "No Regular Fee" choice forces the amount to 0.00 and hides CheckBox1
                // without rebinding the fee grid, though TList is still stored for later steps.
                if (ddlSelMonth.SelectedItem.Text == "No Regular Fee")
                {
                    lblAmnt.Text = "0.00";
                    Session["TList"] = TList;
                    lblTlists.Value = TList;
                    CheckBox1.Visible = false;
                    
                }
                else
                {

                    CheckBox1.Visible = true;
                    if (ds.Tables[1].Rows.Count > 0 && TList != "")
                    {
                        // ".00" is appended to the returned text, so a ToPayAmount of 1500 shows
                        // as "1500.00".
                        lblAmnt.Text = ds.Tables[1].Rows[0]["ToPayAmount"].ToString() + ".00";
                        Session["TList"] = TList;
                        lblTlists.Value = TList;
                    }
                    // Even in this branch the amount is read from the second table, so that table
                    // needs a row whenever the first one has fee heads.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        lblAmnt.Text = ds.Tables[1].Rows[0]["ToPayAmount"].ToString() + ".00";
                        Session["TList"] = TList;
                        lblTlists.Value = TList;
                        grdFeeHead.DataSource = ds.Tables[0];
                        grdFeeHead.DataBind();
                       
                    }
                }
              
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";

            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reads the amount stored earlier by TempAmountSave for this admission into Session["Amount"].
    /// Errors and empty results leave that key unchanged.
    /// </summary>
    private void GetTempAmount()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("AdmissionID", Session["AdmissionID"].ToString());
            ht.Add("Identity", "GetTempAmountSave");
            dt = ws.GetTable("USP_Parent", ht);
            if (dt.Rows.Count > 0)
            {
                Session["Amount"] = dt.Rows[0]["Amount"].ToString();
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Final record of a gateway response with Identity "FeeSave". Every gateway value (mihpayid,
    /// mode, status, txnid, amount, Error, PG_TYPE, bank_ref_num, unmappedstatus, bankcode,
    /// PaySucess), along with CoKls, TList and FeeType, must already be in Session, because each is
    /// read with ToString and a missing one ends in the catch.
    /// </summary>
    private void SaveFee()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();
                ht.Add("FY", Session["STUFY"]);
                ht.Add("BranchID", Session["STUBranchID"].ToString());
                ht.Add("AdmissionID", Session["AdmissionID"].ToString());
                ht.Add("ReceiptDate", Session["Date"].ToString());
                // The payable amount is rounded to whole units with Math.Round's default to-even
                // rule: "1499.6" gives 1500, "1500.5" gives 1500 and "1501.5" gives 1502.
                ht.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()),0));
                ht.Add("Months", Session["TList"].ToString());
                ht.Add("Identity", "FeeSave");
                // Any FeeType other than "Transport" or "Partial" is saved as "Regular".
                if (Session["FeeType"].ToString() == "Transport")
                {
                    ht.Add("FeeType", "Transport");
                }
                else if (Session["FeeType"].ToString() == "Partial")
                {
                    ht.Add("FeeType", "Partial");
                }
                else
                {
                    ht.Add("FeeType", "Regular");
                }
                ht.Add("mihpayid", Session["mihpayid"].ToString());
                ht.Add("mode", Session["mode"].ToString());
                ht.Add("status", Session["status"].ToString());
                // The gateway transaction ID is stored with a "PP" prefix; TemPTem and SaveFeeT
                // add the same prefix, so the keys match across these calls.
                ht.Add("txnid", "PP" + Session["txnid"].ToString());
                ht.Add("amount", Session["amount"].ToString());
                ht.Add("Error", Session["Error"].ToString());
                ht.Add("PG_TYPE", Session["PG_TYPE"].ToString());
                ht.Add("bank_ref_num", Session["bank_ref_num"].ToString());
                ht.Add("unmappedstatus", Session["unmappedstatus"].ToString());
                ht.Add("bankcode", Session["bankcode"].ToString());
                // "success", "SUCCESS", "Success" and "200" count as paid; anything else, such as
                // "pending" or "failure", is saved as "Failed".
                if (Session["PaySucess"].ToString() == "success" || Session["PaySucess"].ToString() == "SUCCESS" || Session["PaySucess"].ToString() == "Success"|| Session["PaySucess"].ToString() == "200")
                {
                    ht.Add("Paystatus", "SUCCESS");
                }
                else
                {
                    ht.Add("Paystatus", "Failed");
                }
                if (TList != null && TList != "")
                {
                    ht.Add("MonthIDs", TList);
                }
                int id = ws.GetExecuteQueryWithReturnID("USP_Parent", ht);
                // A positive returned ID is taken as a saved receipt and kept in
                // ViewState["FeeID"].
                if (id > 0)
                {
                    ViewState["FeeID"] = id;
                    // ViewState["Active"] must already exist, normally set by GetAPI. The SMS
                    // reports the gateway's amount string, not the rounded PayableAmount.
                    if (ViewState["Active"].ToString().ToUpper() == "YES")
                    {
                        SendSms(Session["amount"].ToString());
                    }
                    lblPayementStatus.Text = "Payment Success";
                    lblPayementStatus.Style.Add("color", "Green");
                    // On success the payment panel is hidden and the print section is shown.
                    shortcut.Style.Add("display", "none");
                    PrintWork.Style.Add("display", "block");
                    Session["FeeType"] = null;
                }
                else
                {
                    lblPayementStatus.Text = "Payment Failed ";
                    lblPayementStatus.Style.Add("color", "Red");
                    Session["FeeType"] = null;
                }
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            // Whatever the outcome, mihpayid and FeeType are cleared, so a repeated call cannot
            // save again until the gateway values are put back in Session; until then the ToString
            // calls throw and the catch shows the message.
            Session["mihpayid"] = null;
            Session["FeeType"] = null;
        }
    }

    /// <summary>
    /// Looks up the logged status for this receipt date, mihpayid and "PP"-prefixed txnid, and
    /// shows it as "Transaction...!  " followed by the status. Empty results and errors leave
    /// lblPayementStatus unchanged.
    /// </summary>
    public void TemPTem()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["STUFY"]);
            ht.Add("AdmissionID", Session["AdmissionID"].ToString());
            ht.Add("ReceiptDate", Session["Date"].ToString());
            ht.Add("Identity", "LogStatus");
            ht.Add("mihpayid", Session["mihpayid"].ToString());
            ht.Add("txnid", "PP" + Session["txnid"].ToString());
            dt = ws.GetTable("USP_Parent", ht);
            if (dt.Rows.Count > 0)
            {
                lblPayementStatus.Text = "Transaction...!  " + dt.Rows[0]["status"].ToString();
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Sends the same gateway fields as SaveFee, but with Identity "SaveLog". It does not send an
    /// SMS or clear Session, and in both branches it calls TemPTem so the label shows the logged
    /// status; only the colour and panel switch depend on the returned ID.
    /// </summary>
    private void SaveFeeT()
    {
        
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                ht.Add("FY", Session["STUFY"]);
                ht.Add("BranchID", Session["STUBranchID"].ToString());
                ht.Add("AdmissionID", Session["AdmissionID"].ToString());
                ht.Add("ReceiptDate", Session["Date"].ToString());
                ht.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()),0));
                ht.Add("Months", Session["TList"].ToString());
                ht.Add("Identity", "SaveLog");
                if (Session["FeeType"].ToString() == "Transport")
                {
                    ht.Add("FeeType", "Transport");
                }
                else if (Session["FeeType"].ToString() == "Partial")
                {
                    ht.Add("FeeType", "Partial");
                }
                else
                {
                    ht.Add("FeeType", "Regular");
                }
                ht.Add("mihpayid", Session["mihpayid"].ToString());
                ht.Add("mode", Session["mode"].ToString());
                ht.Add("status", Session["status"].ToString());
                ht.Add("txnid", "PP" + Session["txnid"].ToString());
                ht.Add("amount", Session["amount"].ToString());
                ht.Add("Error", Session["Error"].ToString());
                ht.Add("PG_TYPE", Session["PG_TYPE"].ToString());
                ht.Add("bank_ref_num", Session["bank_ref_num"].ToString());
                ht.Add("unmappedstatus", Session["unmappedstatus"].ToString());
                ht.Add("bankcode", Session["bankcode"].ToString());
                // Convert.ToString turns a missing PaySucess into an empty string instead of
                // throwing. Only "Success" and "200" map to SUCCESS; any other value is passed
                // through unchanged, for example "pending" stays "pending".
                if (Convert.ToString(Session["PaySucess"]) == "Success" || Convert.ToString(Session["PaySucess"]) == "200")
                {
                    ht.Add("Paystatus", "SUCCESS");
                }
                else
                {
                    ht.Add("Paystatus", Session["PaySucess"]);
                }
                if (TList != null && TList != "")
                {
                    ht.Add("MonthIDs", TList);
                }
                int id = ws.GetExecuteQueryWithReturnID("USP_Parent", ht);
                if (id > 0)
                {
                    TemPTem();
                    lblPayementStatus.Style.Add("color", "Green");
                    shortcut.Style.Add("display", "none");
                    PrintWork.Style.Add("display", "block");
                }
                else
                {
                    TemPTem();
                    lblPayementStatus.Style.Add("color", "Red");
                }
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Writes a log row through Identity "SaveLog" before any gateway response exists. The merchant
    /// transaction ID from Session["MTxtID"] fills mihpayid, the mode is "Online", and every other
    /// gateway field is "-". The returned ID is not checked.
    /// </summary>
    private void SaveFeeLog()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                ht.Add("FY", Session["STUFY"]);
                ht.Add("BranchID", Session["STUBranchID"].ToString());
                ht.Add("AdmissionID", Session["AdmissionID"].ToString());
                ht.Add("ReceiptDate", Session["Date"].ToString());
                ht.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()),0));
                ht.Add("Months", Session["TList"].ToString());
                ht.Add("Identity", "SaveLog");
                if (Session["FeeType"].ToString() == "Transport")
                {
                    ht.Add("FeeType", "Transport");
                }
                else if (Session["FeeType"].ToString() == "Partial")
                {
                    ht.Add("FeeType", "Partial");
                }
                else
                {
                    ht.Add("FeeType", "Regular");
                }
                ht.Add("mihpayid", Session["MTxtID"].ToString());
                ht.Add("mode", "Online");
                ht.Add("status", "-");
                ht.Add("txnid", "-");
                // Here amount is the same rounded CoKls value as PayableAmount, for example
                // "999.5" gives 1000.
                ht.Add("amount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()),0));
                ht.Add("Error", "-");
                ht.Add("PG_TYPE", "-");
                ht.Add("bank_ref_num", "-");
                ht.Add("unmappedstatus", "-");
                ht.Add("bankcode", "-");
                ht.Add("Paystatus", "-");
                ht.Add("MonthIDs", "-");
                // The MerchantId and PrivateKey class members are sent along with the log row.
                ht.Add("MerchantId", MerchantId.ToString());
                ht.Add("PrivateKey", PrivateKey.ToString());
                int output = ws.GetExecuteQueryWithReturnID("USP_Parent", ht);
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    

    /// <summary>
    /// Loads the SMS gateway URL template, MobCount and the Active flag into ViewState. Active is
    /// set to "NO" first, so a failed query or an empty result still leaves a value that SaveFee
    /// can read, and no SMS is sent.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            ViewState["Active"] = "NO";
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GetAPI");
            dt = ws.GetTable("USP_mstMessageTemplate", ht);
            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Builds the fee SMS text and sends it with one HTTP GET to the URL template from GetAPI. The
    /// template comes from USP_mstMessageTemplate, with a built-in fallback when no row is
    /// returned.
    /// </summary>
    private void SendSms(string amt)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForMessageSendingOnFee");
            ht.Add("ShortCode", "FROSMS");
            ds = ws.GetDataset("USP_mstMessageTemplate", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
            }
            else
            {
                MessageMatter = MessageMatter = "Dear Parents: For your ward [Name], Fees has been received online of [Amount] rupees on dated [Dated].";
            }
            // [Name], [Amount] and [Dated] are replaced from Session["firstname"], the amt
            // argument and Session["Date"]. For example, amt "1500" turns "of [Amount] rupees"
            // into "of 1500 rupees".
            MessageMatter = MessageMatter.Replace("[Name]", Session["firstname"].ToString());
            MessageMatter = MessageMatter.Replace("[Amount]", amt);
            MessageMatter = MessageMatter.Replace("[Dated]", Session["Date"].ToString());
            api = Convert.ToString(ViewState["API"]);
            // The URL template from ViewState carries [mob] and [msg] markers, which are replaced
            // by the stored mobile number and the finished message text.
            api = api.Replace("[mob]", Session["MobileNo"].ToString());
            api = api.Replace("[msg]", MessageMatter);



            StringBuilder sUrl =
        new StringBuilder();
            sUrl.AppendFormat(api);
            System.Net.HttpWebRequest objWebRequest;
            System.Net.HttpWebResponse objWebResponse;
            objWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sUrl.ToString());
            // GetResponse performs the request. The response is closed at once to free the
            // connection, and its body and status are not checked; any exception is ignored.
            objWebResponse = (System.Net.HttpWebResponse)objWebRequest.GetResponse();
            objWebResponse.Close();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Asks USP_Parent which months are due up to the selected month, for the chosen fee type. The
    /// first row's PayMonth becomes TList, and BindgrdMonthFee then prices those months. An empty
    /// result makes Rows[0] throw into the empty catch, so TList and the grid stay as they were.
    /// </summary>
    private void CalculateFee()
    {
        try
        {
            
            string PayMonth = ddlSelMonth.SelectedValue.ToString();
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            // When "Partial" is selected, no month number is sent; the procedure gets FeeType
            // "Partial" instead.
            if(PayMonth!= "Partial")
            ht.Add("PayMonth", Convert.ToInt32(PayMonth));
            ht.Add("FY", Session["STUFY"]);
            if (rbRegular.Checked == true)
            {
                if (ddlSelMonth.SelectedValue == "Partial")
                {
                    ht.Add("FeeType", "Partial");
                }
                else
                {
                    ht.Add("FeeType", "Regular");
                }
            }
            else if (rbTransport.Checked == true)
            {
                ht.Add("FeeType", "Transport");
            }
            ht.Add("Identity", "GetFeeToPayMonth");
            dt = ws.GetTable("USP_Parent", ht);
            TList = Convert.ToString(dt.Rows[0]["PayMonth"]);
            BindgrdMonthFee();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Stores the pending payment before the gateway step: the trimmed CoKls text without rounding,
    /// the merchant transaction ID from MTxtID, and the student name from CusVar. Each of these
    /// Session keys must be present. The finally block clears mihpayid whether or not the save
    /// worked.
    /// </summary>
    private void TempAmountSave()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();
                ht.Add("AdmissionID", Session["AdmissionID"].ToString());
                ht.Add("PayableAmount", Session["CoKls"].ToString().Trim());
                ht.Add("txnid", Session["MTxtID"].ToString().Trim());
                ht.Add("Studentname", Session["CusVar"].ToString().Trim());
                ht.Add("Identity", "TempAmountSave");
                ws.GetExecuteQuery("USP_Parent", ht);
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            Session["mihpayid"] = null;
        }

    }
    /// <summary>
    /// Fetches one category of entries from USP_tblStudentGatePass, with type choosing both the
    /// GPRCANType filter and the target grid. A type not listed binds nothing. When the result is
    /// empty, all six grids are cleared, not just the one for this type.
    /// </summary>
    private void ShowAllGatePassStudent(string type)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["STUFY"].ToString());
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            ht.Add("GPRCANType", type);
            ht.Add("Identity", "PPGridBind");

            dt = ws.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                if (type == "REQUEST")
                {
                    GrdParentRequest.DataSource = dt;
                    GrdParentRequest.DataBind();
                }
                else if (type == "COMPLAINT")
                {
                    grdParentComplaint.DataSource = dt;
                    grdParentComplaint.DataBind();
                }
                else if (type == "SGATEPASS")
                {
                    GrdGatepass.DataSource = dt;
                    GrdGatepass.DataBind();
                }
                else if (type == "NOTICE")
                {
                    Grdnotice.DataSource = dt;
                    Grdnotice.DataBind();
                }
                else if (type == "SMS")
                {
                    GrdSMS.DataSource = dt;
                    GrdSMS.DataBind();
                }
                else if (type == "ACHIEVEMENT")
                {
                    GrdAchievement.DataSource = dt;
                    GrdAchievement.DataBind();
                }

            }
            else
            {
                GrdSMS.DataSource = null;
                GrdSMS.DataBind();
                GrdParentRequest.DataSource = null;
                GrdParentRequest.DataBind();
                grdParentComplaint.DataSource = null;
                grdParentComplaint.DataBind();
                GrdGatepass.DataSource = null;
                GrdGatepass.DataBind();
                Grdnotice.DataSource = null;
                Grdnotice.DataBind();
                GrdAchievement.DataSource = null;
                GrdAchievement.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds homework entries for the student to grdhomework. When none are returned, the message
    /// goes into Lbntransport and grdhomework keeps its earlier rows.
    /// </summary>
    private void pphomework()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["STUFY"].ToString());
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            ht.Add("GPRCANType", "HOMEWORK");
            ht.Add("Identity", "pphomework");

            dt = ws.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                grdhomework.DataSource = dt;
                grdhomework.DataBind();
            }
            else
            {
                Lbntransport.Text = "Your Student is not using School Transport !!";

            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the student's transport rows. When none are returned, Lbntransport shows the
    /// not-using-transport message and Grdtransport is not rebound.
    /// </summary>
    private void TransportDetails()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["STUFY"].ToString());
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            ht.Add("Identity", "trsprtGridBind");

            dt = ws.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                Grdtransport.DataSource = dt;
                Grdtransport.DataBind();
            }
            else
            {
                Lbntransport.Text = "Your Student is not using School Transport !!";

            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds parent-teacher meeting attendance rows; an empty result leaves Grdptm as it was.
    /// </summary>
    private void PTMDetails()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["STUFY"].ToString());
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            ht.Add("Identity", "ptm_attendanceGridBind");

            dt = ws.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                Grdptm.DataSource = dt;
                Grdptm.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same month lookup as CalculateFee, started from the button: it also hides DivOnlineTest.
    /// BindgrdMonthFee still picks the FeeType from the radio buttons. Failures, including an empty
    /// result at Rows[0], are ignored.
    /// </summary>
    protected void btnCalculate_Click(object sender, EventArgs e)
    {
        
        try
        {
            DivOnlineTest.Style.Add("display", "none");
            string PayMonth = ddlSelMonth.SelectedValue.ToString();
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            // Unlike CalculateFee, this sends no FeeType. "Partial" is not a month number, so
            // PayMonth is sent only for numbered months.
            if (PayMonth != "Partial")
            ht.Add("PayMonth", Convert.ToInt32(PayMonth));
            ht.Add("FY", Session["STUFY"]);
            ht.Add("Identity", "GetFeeToPayMonth");
            dt = ws.GetTable("USP_Parent", ht);
            TList = Convert.ToString(dt.Rows[0]["PayMonth"]);
            BindgrdMonthFee();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Switches the page to the paid-fees view by hiding every other panel and showing PaidFees,
    /// then clears the labels and the payment status and loads the last receipts.
    /// </summary>
    protected void lnkbtnPaidFees_Click(object sender, EventArgs e)
    {

        divOveAllAtt.Style.Add("display", "none");
        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "block");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        grdsubject.Style.Add("display", "none");
        grdsubject1.Style.Add("display", "none");
        Calendar2.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Opac.Style.Add("display", "none");

        clearlbl();
        lblPayementStatus.Text = string.Empty;
        // Convert.ToInt32 turns a missing AdmissionID into 0, so the receipt query still runs.
        LastFeeDetails(Convert.ToInt32(Session["AdmissionID"]));
    }

    /// <summary>
    /// Checks for unpaid fees from earlier years through the procedure of the same name. When Cnt
    /// is above zero, it hides btnProPay and puts an overlay message into lblMessage. An empty
    /// result or an error leaves the pay button visible.
    /// </summary>
    private void ValidationCheckDefaulterUnpaid()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", Session["STUBranchID"].ToString());
            ht.Add("admissionno", Session["AdmissionNo"].ToString());
            dt = ws.GetTable("ValidationCheckDefaulterUnpaid", ht);
            if (dt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dt.Rows[0]["Cnt"]) > 0)
                {
                    btnProPay.Visible = false;
                    // The message is HTML markup, so lblMessage renders it as an overlay box
                    // rather than plain text.
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>You Can't Pay Fees due to non payment of Previous Year Fees. Please contact to school...!</h4>.</div></div>";
                    return;
                }
            }
        }
        catch (Exception ex)
        {
        }
    }
}
