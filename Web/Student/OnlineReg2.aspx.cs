/*
 * Runs a public online student registration form: Page_Load fills every dropdown from stored
 * procedures through WebService.SmsServicesClient, with the session financial year loaded first,
 * then branch, then class and charge. On submit, SaveStudent uploads chosen files by FTP, inserts
 * the registration and, on success, records the new ids, sends an SMS and emails a downloaded
 * receipt. When the branch has a registration charge above zero, the page then hands off to a
 * payment gateway. One route redirects to the airpay page; the other logs a pending fee row and
 * redirects to a signed gateway URL. Session carries FY, CoKls (the charge), RegId, MTxtID and the
 * merchant credentials across requests, and ViewState carries RegnNo for later postbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Student_OnlineReg2 : System.Web.UI.Page
    {
        /// <summary>
        /// Merchant and gateway settings filled by GetOnlineCredentials; as instance fields they
        /// last only for the current request, which is why the payment handlers copy them into
        /// Session before redirecting.
        /// </summary>
        String api, MessageMatter, MerchantId, Username, Password, APIkey, SUCCESS_URL, OnlinePayActive, PrivateKey, GateWay;
        /// <summary>
        /// Transaction id, amount text, customer label and date string read back from Session just
        /// before the gateway call.
        /// </summary>
        String Txnid, CoKls, CustVar, DTime;
        /// <summary>
        /// Registration charge parsed from Session["CoKls"]; a value above zero sends the user to
        /// payment.
        /// </summary>
        int RegistrationCharge;
        /// <summary>
        /// Set by GetBaseUrl and then rewritten in place by GetimageUrl into the receipt service
        /// address.
        /// </summary>
        private string ApiBaseUrl;

        /// <summary>
        /// Binds every list only on the first GET; postbacks keep their items and selections
        /// through view state, so event handlers read what the user chose.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is assigned just before the null test, so the test finds a value and the page
            // goes on to load its lists.
            ViewState["UserID"] = 9901;
            if (ViewState["UserID"] != null)
            {
                if (!IsPostBack)
                {
                    // Grants every permission flag as the string "True"; CheckPermission writes
                    // the same keys from the database when it is called.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    // Save and print stay hidden on first load; btnProPay_Click shows print after
                    // a registration with no charge.
                    btnPrintInfo.Visible = false;
                    btnSave.Visible = false;
                    // Must run before BindBranch, which sends Session["FY"] to the branch query.
                    getfy();
                    BindBranch();
                    // Must run before GetRegistrationAmount, which reads ddlFY.SelectedValue; the
                    // list holds only the latest year.
                    BindFinancialYear();
                    // Runs after BindBranch because the class query uses the branch list's
                    // selected value, which is the first branch since that list has no placeholder
                    // row.
                    BindClass();
                    BindSalute();
                    BindState();
                    BindOccupation();
                    BindCity();
                    BindReligion();
                    BindBloodGroup();
                    BindAdmissionCategory();
                    BindCategory();
                    // Stores the charge for the default branch and year in Session["CoKls"];
                    // ddlBranchID_SelectedIndexChanged refreshes it when the branch changes.
                    GetRegistrationAmount();
                    // FindByText returns null when no salute row has that exact text, so this line
                    // throws if BindSalute failed or the table lacks "Mr." or "Mrs.".
                    ddlFather.Items.FindByText("Mr.").Selected = true;
                    ddlMother.Items.FindByText("Mrs.").Selected = true;
                }
            }
            else
            {
                // Passing false avoids aborting the thread, so the explicit return is what stops
                // the rest of the handler.
                Response.Redirect("~/Admission.aspx", false);
                return;
            }
        }

        /// <summary>
        /// Queries USP_login with the session user name, password and the "Admission" menu, copying
        /// the five right flags from the first row; no row, or any exception, sets all five to
        /// "False".
        /// </summary>
        private void CheckPermission()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "CheckPermission");
                StudntReg.Add("UserName", Session["UserName"]);
                StudntReg.Add("Password", Session["Password"]);
                StudntReg.Add("MenuName", "Admission");
                dt = studentReg.GetTable("USP_login", StudntReg);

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
                studentReg = null;
                StudntReg = null;
                dt = null;

            }
            catch (Exception err)
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";

            }
        }

        /// <summary>
        /// Fills ddlClass with the classes offered online for the selected branch, after a "Select"
        /// row with ID 0; any failure is swallowed and the list keeps its previous items.
        /// </summary>
        private void BindClass()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindClassReg");
                StudntReg.Add("BranchID", ddlBranchID.SelectedValue);
                dt = studentReg.GetTable("USP_tblRegistrationOnline", StudntReg);
                // NewRow follows the returned schema, so the table must have "Class" and "ID"
                // columns; otherwise the assignment throws and the empty catch hides it.
                DataRow dr = dt.NewRow();
                dr["Class"] = "Select";
                dr["ID"] = "0";
                // Inserting at index 0 makes the placeholder the default selection, so an
                // untouched list posts 0 and SaveStudent converts it to class id 0.
                dt.Rows.InsertAt(dr, 0);
                ddlClass.DataSource = dt;
                ddlClass.DataTextField = "Class";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;

            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Puts the first row's FY into Session["FY"]; without a try block, a service failure or a
        /// missing first table throws out of Page_Load.
        /// </summary>
        public void getfy()
        {
            WebService.SmsServicesClient studentAdmission = new WebService.SmsServicesClient();
            Hashtable FYHT = new Hashtable();
            DataTable dt = new DataTable();
            DataSet dsFY = new DataSet();
            FYHT.Add("Identity", "GetFY");
            dsFY = studentAdmission.GetDataset("USP_tblRegistrationOnline", FYHT);
            if (dsFY.Tables[0].Rows.Count > 0)
            {
                Session["FY"] = dsFY.Tables[0].Rows[0]["FY"].ToString();
            }

            studentAdmission = null;
            FYHT = null;
        }
        /// <summary>
        /// Same binding as BindClass, but through the general master procedure with an integer
        /// branch id instead of the online-registration class list.
        /// </summary>
        private void BindClassADMNO(int BranchID)
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindClass");
                StudntReg.Add("BranchID", BranchID);
                dt = studentReg.GetTable("USP_masterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["Class"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlClass.DataSource = dt;
                ddlClass.DataTextField = "Class";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Binds one salute table to both the father and mother lists; each DataBind builds its own
        /// items, so their selections stay independent.
        /// </summary>
        private void BindSalute()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "Salute");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlFather.DataSource = dt;
                ddlFather.DataTextField = "FullName";
                ddlFather.DataValueField = "ID";
                ddlFather.DataBind();

                ddlMother.DataSource = dt;
                ddlMother.DataTextField = "FullName";
                ddlMother.DataValueField = "ID";
                ddlMother.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;


            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Feeds the same city table to the present address list and the permanent address list.
        /// </summary>
        private void BindCity()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "City");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlCity.DataSource = dt;
                ddlCity.DataTextField = "FullName";
                ddlCity.DataValueField = "ID";
                ddlCity.DataBind();
                ddlpCity.DataSource = dt;
                ddlpCity.DataTextField = "FullName";
                ddlpCity.DataValueField = "ID";
                ddlpCity.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Feeds the same state table to the present and permanent address lists, each headed by a
        /// "Select" row with ID 0.
        /// </summary>
        private void BindState()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "State");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlState.DataSource = dt;
                ddlState.DataTextField = "FullName";
                ddlState.DataValueField = "ID";
                ddlState.DataBind();

                ddlpState.DataSource = dt;
                ddlpState.DataTextField = "FullName";
                ddlpState.DataValueField = "ID";
                ddlpState.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Binds the occupation table to the father's and the mother's lists.
        /// </summary>
        private void BindOccupation()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "Occupation");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlOccupation.DataSource = dt;
                ddlOccupation.DataTextField = "FullName";
                ddlOccupation.DataValueField = "ID";
                ddlOccupation.DataBind();
                ddl1Occupation.DataSource = dt;
                ddl1Occupation.DataTextField = "FullName";
                ddl1Occupation.DataValueField = "ID";
                ddl1Occupation.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Here the placeholder ID is the integer 0 rather than the string "0"; DataRow converts
        /// either to the column's type, so the posted value is "0" in both cases.
        /// </summary>
        private void BindReligion()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "Religion");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlReligionID.DataSource = dt;
                int count = dt.Rows.Count;
                ddlReligionID.DataTextField = "FullName";
                ddlReligionID.DataValueField = "ID";
                ddlReligionID.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Binds blood groups with a "Select" row first; an unselected list sends 0 as
        /// BloodGroupID.
        /// </summary>
        private void BindBloodGroup()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "BloodGroup");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlBloodGroupID.DataSource = dt;
                int count = dt.Rows.Count;
                ddlBloodGroupID.DataTextField = "FullName";
                ddlBloodGroupID.DataValueField = "ID";
                ddlBloodGroupID.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Uses the "mstBindDDGeneral" identity, unlike the other lists, to load admission
        /// categories with a placeholder ID 0.
        /// </summary>
        private void BindAdmissionCategory()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDDGeneral");
                StudntReg.Add("TableName", "AdmissionCategory");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlAdmissionCategory.DataSource = dt;
                int count = dt.Rows.Count;
                ddlAdmissionCategory.DataTextField = "FullName";
                ddlAdmissionCategory.DataValueField = "ID";
                ddlAdmissionCategory.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Binds categories; SaveStudent sends the selected value as CategoryID.
        /// </summary>
        private void BindCategory()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "mstBindDD");
                StudntReg.Add("TableName", "Category");
                dt = studentReg.GetTable("Usp_MasterBindData", StudntReg);
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlCategory.DataSource = dt;
                int count = dt.Rows.Count;
                ddlCategory.DataTextField = "FullName";
                ddlCategory.DataValueField = "ID";
                ddlCategory.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }

        }

        /// <summary>
        /// Opens the online registration receipt report for the number saved in
        /// ViewState["RegnNo"]; that key exists only after a successful SaveStudent in this page's
        /// view state, otherwise ToString throws.
        /// </summary>
        protected void btnPrintInfo_Click(object sender, EventArgs e)
        {
            // Refreshes Session["FY"] from the single year in ddlFY, so the report query string
            // matches the year used at save time.
            Session["FY"] = ddlFY.SelectedItem.Text.ToString();          
            string serverName = HttpContext.Current.Request.Url.Authority;

            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceiptReg&RegnNo=" + ViewState["RegnNo"].ToString() + "&FY=" + Session["FY"].ToString() + "&ReportType=Online", false);
        }
        /// <summary>
        /// Saves the registration, then starts payment when the session charge is above zero; the
        /// charge comes from the last GetRegistrationAmount call, not from the save.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Must run first: it sets ViewState["RegnNo"] and, through GetRegistrationID,
                // Session["RegId"], which the transaction id and fee log need.
                SaveStudent();
                // When SaveStudent did not produce a registration, the RegId or RegnNo lookups
                // below throw, and the general catch shows the message, so no payment starts.
                RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());
                if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)
                {
                    // Loads merchant id, user, password, API key, private key, success URL and
                    // gateway name for the selected branch into the instance fields.
                    GetOnlineCredentials();
                    // Stored back as a decimal, whose ToString gives the same digits; for a charge
                    // of 500, CoKls is "500".
                    Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
                    // Builds a unique transaction id from the registration id and 10 random
                    // characters; RegId 57 gives something like "REGNO_57_aB3x9QzK1m".
                    Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
                    // The customer label joins the first name and the registration number, e.g.
                    // "Asha 57".
                    string Name = txtFirstName.Text.ToString() + " " + ViewState["RegnNo"].ToString();
                    Session["CusVar"] = Name;
                    // Copied into Session so the values are still there after the redirect, when
                    // this page instance no longer exists.
                    Session["MerchantId"] = MerchantId;
                    Session["Username"] = Username;
                    Session["Password"] = Password;
                    Session["APIkey"] = APIkey;
                    Session["PrivateKey"] = PrivateKey;
                    Session["SUCCESS_URL"] = SUCCESS_URL;
                    Session["OnlinePayActive"] = OnlinePayActive;

                    Txnid = Session["MTxtID"].ToString();
                    CoKls = Session["CoKls"].ToString();
                    CustVar = Session["CusVar"].ToString();
                    // Day, month and year with slashes; this string is both the gateway's date
                    // parameter and part of the query.
                    DTime = DateTime.Now.ToString("dd/MM/yyyy");
                    if (Session["MTxtID"] != null)
                    {
                        // GateWay is upper-cased when loaded, so any casing of AIRPAY matches; if
                        // no credential row was found it is null and this line throws into the
                        // general catch.
                        if (GateWay.ToString() == "AIRPAY")
                        {
                            // Redirect without a second argument ends the response by throwing
                            // ThreadAbortException, which the first catch rethrows.
                            Response.Redirect("~/airpay/transaction.aspx");
                        }
                        else
                        {
                            // Records the pending payment against the registration before leaving;
                            // SaveFeeT rethrows failures, which stops the redirect and shows an
                            // alert.
                            SaveFeeT();
                            // Argument order maps to MerchantLogin, MerchantPass, discretionary
                            // data, ProductID (the merchant user name), ClientCode,
                            // CustomerAccountNo, TransactionType, amount, currency, service
                            // charge, txn id, date, custom variable, hash key (the API key) and
                            // return URL.
                            TransferFundAtom(
                                Session["MerchantId"].ToString().Trim(),
                                Session["Password"].ToString().Trim(),
                                "NBFundtransfer",
                                Session["Username"].ToString().Trim(),
                                "001",
                                "100000036600",
                                "NBFundTransfer",
                                CoKls.ToString().Trim(),
                                "INR",
                                "0",
                                Txnid.ToString().Trim(),
                                DTime.ToString().Trim(),
                                CustVar.ToString().Trim(),
                                Session["APIkey"].ToString().Trim(),
                                Session["SUCCESS_URL"].ToString().Trim());
                        }
                    }
                    Session["MTxtID"] = null;
                    Session["Month"] = null;
                }
                else
                {
                    // Reached when the session charge is zero or less; the registration has
                    // already been saved by this point.
                    Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
                }

            }
            catch (System.Threading.ThreadAbortException)
            {
                // Lets the thread abort raised by Response.Redirect pass through so the redirect
                // completes instead of being reported as an error.
                throw;
            }
            catch (Exception err)
            {
                // Shows any other failure, including FTP and service errors from SaveStudent, as a
                // browser alert.
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Uploads whichever files were chosen, inserts one registration through
        /// USP_tblRegistrationOnline with identity "Insert", and on a positive id stores it and
        /// triggers the SMS and email.
        /// </summary>
        private void SaveStudent()
        {
            WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
            Hashtable StudntReg = new Hashtable();
            string AttFilePath = null, AttFilePathF = null, AttFilePathM = null, AttFilePathG = null, AttFilePathDoc7 = null, AttFilePathDoc8 = null
                                          , AttFilePathDoc9 = null, AttFilePathDoc10 = null, AttFilePathDoc11 = null, AttFilePathDoc12 = null, AttFilePathDoc13 = null;
            string AttFilePathDoc1 = null, AttFilePathDoc2 = null, AttFilePathDoc3 = null, AttFilePathDoc4 = null, AttFilePathDoc5 = null, AttFilePathDoc6 = null;

            // Each upload runs only when its control holds a file; a missing file leaves the path
            // null and the column receives null.
            if (file_upload.HasFile && file_upload.PostedFile != null)
            {
                AttFilePath = FTPUpload("Student");
            }
            if (file_father.HasFile && file_father.PostedFile != null)
            {
                AttFilePathF = FTPUpload("Father");
            }
            if (file_mother.HasFile && file_mother.PostedFile != null)
            {
                AttFilePathM = FTPUpload("Mother");
            }
            if (file_Gaurdiaan.HasFile && file_Gaurdiaan.PostedFile != null)
            {
                AttFilePathG = FTPUpload("Gaurdian");
            }
            if (file_Doc7.HasFile && file_Doc7.PostedFile != null)
            {
                AttFilePathDoc7 = FTPUpload("Doc7");
            }
            if (file_Doc8.HasFile && file_Doc8.PostedFile != null)
            {
                AttFilePathDoc8 = FTPUpload("Doc8");
            }
            if (file_Doc9.HasFile && file_Doc9.PostedFile != null)
            {
                AttFilePathDoc9 = FTPUpload("Doc9");
            }
            if (file_Doc10.HasFile && file_Doc10.PostedFile != null)
            {
                AttFilePathDoc10 = FTPUpload("Doc10");
            }
            if (file_Doc11.HasFile && file_Doc11.PostedFile != null)
            {
                AttFilePathDoc11 = FTPUpload("Doc11");
            }
            if (file_Doc12.HasFile && file_Doc12.PostedFile != null)
            {
                AttFilePathDoc12 = FTPUpload("Doc12");
            }
            if (file_Doc13.HasFile && file_Doc13.PostedFile != null)
            {
                AttFilePathDoc13 = FTPUpload("Doc13");
            }
            // All values go in one Hashtable; Hashtable.Add throws on a duplicate key, so each
            // parameter name appears once.
            StudntReg.Add("Identity", "Insert");
            StudntReg.Add("FY", ddlFY.SelectedItem.Text.ToString());
            StudntReg.Add("BranchID", ddlBranchID.SelectedValue);
            StudntReg.Add("SFirstName", txtFirstName.Text.Trim());
            StudntReg.Add("SLastName", txtLastName.Text.Trim());
            StudntReg.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());

            // When neither radio is checked, no Gender key is sent at all.
            if (rbMale.Checked)
            {
                StudntReg.Add("Gender", "Male");
            }
            else if (rbFemale.Checked)
            {
                StudntReg.Add("Gender", "Female");
            }
            StudntReg.Add("DOB", txtDateOfBirth.Text.Trim());
            // Each dropdown value is converted to int; a "Select" row gives 0, and a non-numeric
            // value would throw FormatException out of SaveStudent.
            StudntReg.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));
            StudntReg.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue));
            StudntReg.Add("FOccupation", Convert.ToInt32(ddlOccupation.SelectedValue));
            StudntReg.Add("MOccupation", Convert.ToInt32(ddl1Occupation.SelectedValue));
            StudntReg.Add("ClassID", Convert.ToInt32(ddlClass.SelectedValue));
            StudntReg.Add("Distance", txtdistanctinkm.Text.ToString());
            StudntReg.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
            StudntReg.Add("BloodGroupID", Convert.ToInt32(ddlBloodGroupID.SelectedValue));
            StudntReg.Add("ContactNo", txtContactNo.Text.Trim());
            StudntReg.Add("SEmailAddreses", txtEmail.Text.Trim());
            StudntReg.Add("Address", txtPresentaddress.Text.Trim());
            StudntReg.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
            StudntReg.Add("StateID", Convert.ToInt32(ddlState.SelectedValue));
            StudntReg.Add("PinCode", txtPincode.Text.Trim());
            StudntReg.Add("PAddress", txtpaddress.Text.Trim());
            StudntReg.Add("PState", Convert.ToInt32(ddlpState.SelectedValue));
            StudntReg.Add("PCity", Convert.ToInt32(ddlpCity.SelectedValue));
            StudntReg.Add("PPin", txtPpincode.Text.Trim());
            StudntReg.Add("SAadharNo", txtAdhaStNo.Text.Trim());
            StudntReg.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
            StudntReg.Add("FatherName", txtFatherName.Text.Trim());
            StudntReg.Add("FMobileNo", txtFatherMobNo.Text.Trim());
            StudntReg.Add("FEmailAddress", txtFEmail.Text.Trim());
            StudntReg.Add("FAadharNo", txtAdharFathNo.Text.Trim());
            StudntReg.Add("SPhotoUrl", AttFilePath);
            StudntReg.Add("FPhotoUrl", AttFilePathF);
            StudntReg.Add("MPhotoUrl", AttFilePathM);
            StudntReg.Add("GPhotoUrl", AttFilePathG);
            // Doc1 to Doc6 have no upload controls here, so D1url to D6url are always sent as
            // null.
            StudntReg.Add("D1url", AttFilePathDoc1);
            StudntReg.Add("D2url", AttFilePathDoc2);
            StudntReg.Add("D3url", AttFilePathDoc3);
            StudntReg.Add("D4url", AttFilePathDoc4);
            StudntReg.Add("D5url", AttFilePathDoc5);
            StudntReg.Add("D6url", AttFilePathDoc6);
            StudntReg.Add("D7url", AttFilePathDoc7);
            StudntReg.Add("D8url", AttFilePathDoc8);
            StudntReg.Add("D9url", AttFilePathDoc9);
            StudntReg.Add("D10url", AttFilePathDoc10);
            StudntReg.Add("D11url", AttFilePathDoc11);
            StudntReg.Add("D12url", AttFilePathDoc12);
            StudntReg.Add("D13url", AttFilePathDoc13);

            // Both parent employment flags are sent as the fixed string "False".
            StudntReg.Add("FatherEmp", "False");
            StudntReg.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue.ToString()));
            StudntReg.Add("MotherName", txtMotherName.Text.Trim());
            StudntReg.Add("MMobileNo", txtMobileNo.Text.Trim());
            StudntReg.Add("MEmailAddress", txtMEmail.Text.Trim());
            StudntReg.Add("MAadharNo", txtAdharMothNo.Text.Trim());
            StudntReg.Add("MotherEmp", "False");
            // The procedure's return value decides the outcome: a positive id, -1 for an existing
            // registration, anything else for failure.
            int Result = studentReg.GetExecuteQueryWithReturnID("USP_tblRegistrationOnline", StudntReg);
            if (Result > 0)
            {
                // Kept in view state so later postbacks, such as print or the payment step, can
                // read the registration number.
                ViewState["RegnNo"] = Result;

                // GetRegistrationID sets Session["RegId"] and sends the SMS; SentEmail then mails
                // the receipt; both handle their own errors, so a messaging failure does not undo
                // the save.
                GetRegistrationID(Result);
                SentEmail(Result, txtFirstName.Text.ToString().Trim() + " " + txtLastName.Text.ToString().Trim());
            }
            else if (Result == -1)
            {
                // Registered under the key "alertMessage"; a second registration with the same key
                // in one request would be ignored.
                ScriptManager.RegisterStartupScript
                ((Page)this, this.GetType(), "alertMessage", "alert('Registration Already Exists');", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript
                 ((Page)this, this.GetType(), "alertMessage", "alert('Registration not Successful');", true);
            }
            studentReg = null;
            StudntReg = null;
        }

        /// <summary>
        /// Fetches the "RegSms" template and gateway URL for the year, fills the placeholders and
        /// fires one HTTP GET; nothing is sent unless RegistrationSMS is "Yes".
        /// </summary>
        private void SendSMS(string AdmnID, string StuName, string MobileNo, string Fname, string Class)
        {
            WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
            Hashtable StudntReg = new Hashtable();
            DataSet dsSMS = new DataSet();
            StudntReg.Add("Identity", "GetDataForMessageSending");
            StudntReg.Add("ShortCode", "RegSms");
            StudntReg.Add("FY", Session["FY"]);
            // The dataset must hold at least two tables; reading Tables[1] throws IndexOutOfRange
            // otherwise, and that propagates to GetRegistrationID's catch.
            dsSMS = studentReg.GetDataset("USP_mstMessageTemplate", StudntReg);
            DataTable regnnodt = dsSMS.Tables[1];
            dsSMS.Tables[1].TableName = "RegnNoData";

            if (dsSMS.Tables[0].Rows.Count > 0 && dsSMS.Tables[0].Rows[0]["RegistrationSMS"].ToString() == "Yes")
            {
                if (dsSMS.Tables[0].Rows[0]["peid"].ToString() != null || dsSMS.Tables[0].Rows[0]["peid"].ToString() != "")
                {
                    if (dsSMS.Tables[0].Rows[0]["templateid"].ToString() != null || dsSMS.Tables[0].Rows[0]["templateid"].ToString() != "")
                    {
                        string url = dsSMS.Tables[0].Rows[0]["URL"].ToString();
                        string msg = dsSMS.Tables[0].Rows[0]["MessageMatter"].ToString();
                        string pid = dsSMS.Tables[0].Rows[0]["peid"].ToString();
                        string tid = dsSMS.Tables[0].Rows[0]["templateid"].ToString();
                        // Replace swaps every occurrence; a template "Dear [FNAME], [SNAME] is
                        // registered for [CLASS] as [REGNO]" becomes "Dear Ravi, Asha Kumar is
                        // registered for V as 57".
                        msg = msg.Replace("[CLASS]", Class);
                        msg = msg.Replace("[SNAME]", StuName);
                        msg = msg.Replace("[FNAME]", Fname);
                        msg = msg.Replace("[REGNO]", AdmnID);

                        // The provider URL from the table holds [mob], [msg], [peid] and
                        // [templateid] tokens, and the filled message text goes in as it is.
                        url = url.Replace("[mob]", MobileNo);
                        url = url.Replace("[msg]", msg);
                        url = url.Replace("[peid]", pid);
                        url = url.Replace("[templateid]", tid);
                        StringBuilder ret = new StringBuilder();
                        ret.Append(url);
                        // GetResponse performs the GET; the body is ignored and the response is
                        // closed, and a non-success status throws WebException to the caller.
                        HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(ret.ToString());
                        HttpWebResponse response = (HttpWebResponse)httpWReq.GetResponse();
                        response.Close();
                    }
                }
            }
            studentReg = null;
            StudntReg = null;
            dsSMS = null;
        }


        /// <summary>
        /// When a date of birth is entered, asks USP_DOB_InWords for the age and keeps its text in
        /// a hidden field; an empty box skips the call and all errors are swallowed.
        /// </summary>
        protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
                {
                    WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                    Hashtable StudntReg = new Hashtable();
                    DataTable dt = new DataTable();
                    StudntReg.Add("FY", Session["FY"]);
                    StudntReg.Add("DBODate", txtDateOfBirth.Text.Trim());
                    dt = studentReg.GetTable("USP_DOB_InWords", StudntReg);
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row's age column is used; with no rows, the hidden field
                        // keeps its earlier value.
                        hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                    }
                    studentReg = null;
                    StudntReg = null;
                    dt = null;
                }
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Clears the form, hides both action buttons and rebinds the class list for the branch
        /// that is still selected.
        /// </summary>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            Clear();
            btnSave.Text = "Save";
            btnSave.Visible = false;
            btnPrintInfo.Visible = false;
            BindClass();
        }

        /// <summary>
        /// Blanks every text box and dropdown whose posted form key matches a control id found
        /// through Page.FindControl, then restores default salutes and gender.
        /// </summary>
        void Clear()
        {

            // Only controls that posted a value this request are visited; keys that do not resolve
            // to a control give null and fall through both type tests.
            foreach (string i in Request.Form.AllKeys)
            {
                Control c = Page.FindControl(i);
                if (c is TextBox)
                {
                    TextBox tb = (TextBox)c;
                    tb.Text = string.Empty;
                }
                else if (c is DropDownList)
                {
                    DropDownList ddl = (DropDownList)c;
                    // A SelectedIndex of -1 clears the selection, so the list renders with its
                    // first item, the "Select" placeholder, chosen.
                    ddl.SelectedIndex = -1;


                }


            }
            // Needs "Mr." and "Mrs." among the salute items, as in Page_Load, or FindByText
            // returns null and this throws.
            ddlFather.Items.FindByText("Mr.").Selected = true;
            ddlMother.Items.FindByText("Mrs.").Selected = true; ;
            rbMale.Checked = true;
            rbFemale.Checked = false;
        }

        /// <summary>
        /// Mirrors the father's mobile number into the SMS alert box.
        /// </summary>
        protected void txtFatherMobNo_TextChanged(object sender, EventArgs e)
        {
            txtSMSALERT.Text = txtFatherMobNo.Text;
        }
        /// <summary>
        /// Reloads the classes and the registration charge for the new branch so Session["CoKls"]
        /// matches the branch being saved.
        /// </summary>
        protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindClass();
            GetRegistrationAmount();
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes and line breaks, so a message with an apostrophe
        /// cannot end the alert string early; the fixed key "Confirmation" means only the first
        /// message per request is shown.
        /// </summary>
        void ShowMessage(string msg)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
            ScriptManager.RegisterStartupScript((Page)this, this.GetType(), "Confirmation", script, true);
        }
        /// <summary>
        /// Binds branches for the session year with no placeholder, so the first branch is selected
        /// by default and drives the class and charge lookups.
        /// </summary>
        private void BindBranch()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "BindBranch");
                StudntReg.Add("FY", Session["FY"]);
                dt = studentReg.GetTable("USP_tblRegistrationOnline", StudntReg);

                ddlBranchID.DataSource = dt;
                ddlBranchID.DataTextField = "FullName";
                ddlBranchID.DataValueField = "ID";
                ddlBranchID.DataBind();
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Uploads the file from the control matching Phototype to the FTP document folder under a
        /// 50-character random prefix, returning the stored relative path.
        /// </summary>
        protected string FTPUpload(string Phototype)
        {

            // Get the object used to communicate with the server.
            string serviceurl = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
            string username = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
            string password = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
            string foldername = System.Configuration.ConfigurationManager.AppSettings["FtpFolder"];
            string foldernameDOC = System.Configuration.ConfigurationManager.AppSettings["FtpFolderDoc"];
            string URL = serviceurl;
            // The random prefix keeps two uploads of the same file name from overwriting each
            // other.
            string GUIID = GetRandomAlphanumericString(50);
            string filename = String.Empty;
            Stream SourceStream = null;
            byte[] fileLength = null;

            // Exactly one branch matches a name SaveStudent passes; any other value leaves
            // fileLength null and the Length read below throws.
            if (Phototype == "Student")
            {

                filename = Path.GetFileName(file_upload.FileName);
                FileUpload fldUpload = file_upload;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_upload.FileBytes;
            }
            if (Phototype == "Father")
            {

                filename = Path.GetFileName(file_father.FileName);
                FileUpload fldUpload = file_father;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_father.FileBytes;

            }
            if (Phototype == "Mother")
            {

                filename = Path.GetFileName(file_mother.FileName);
                FileUpload fldUpload = file_mother;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_mother.FileBytes;

            }
            if (Phototype == "Gaurdian")
            {

                filename = Path.GetFileName(file_Gaurdiaan.FileName);
                FileUpload fldUpload = file_Gaurdiaan;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Gaurdiaan.FileBytes;


            }
            if (Phototype == "Doc7")
            {

                filename = Path.GetFileName(file_Doc7.FileName);
                FileUpload fldUpload = file_Doc7;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc7.FileBytes;
            }
            if (Phototype == "Doc8")
            {

                filename = Path.GetFileName(file_Doc8.FileName);
                FileUpload fldUpload = file_Doc8;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc8.FileBytes;
            }
            if (Phototype == "Doc9")
            {

                filename = Path.GetFileName(file_Doc9.FileName);
                FileUpload fldUpload = file_Doc9;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc9.FileBytes;
            }
            if (Phototype == "Doc10")
            {

                filename = Path.GetFileName(file_Doc10.FileName);
                FileUpload fldUpload = file_Doc10;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc10.FileBytes;
            }
            if (Phototype == "Doc11")
            {

                filename = Path.GetFileName(file_Doc11.FileName);
                FileUpload fldUpload = file_Doc11;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc11.FileBytes;
            }
            if (Phototype == "Doc12")
            {

                filename = Path.GetFileName(file_Doc12.FileName);
                FileUpload fldUpload = file_Doc12;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc12.FileBytes;
            }
            if (Phototype == "Doc13")
            {

                filename = Path.GetFileName(file_Doc13.FileName);
                FileUpload fldUpload = file_Doc13;
                SourceStream = fldUpload.PostedFile.InputStream;
                fileLength = file_Doc13.FileBytes;
            }
            try
            {

                //Create FTPWebRequest Object
                FtpWebRequest ftpWebRequestObj = (FtpWebRequest)FtpWebRequest
                     .Create(URL + foldernameDOC + GUIID + filename);
                // The target is FtpUrl + FtpFolderDoc + prefix + file name, e.g. folder "docs/", a
                // 50-character prefix and "photo.jpg" joined with no separators between prefix and
                // name.
                ftpWebRequestObj.Method = WebRequestMethods.Ftp.UploadFile;

                //Enter FTP Server credentials
                ftpWebRequestObj.Credentials = new NetworkCredential(username, password);
                // ContentLength is the file's byte count from FileBytes, so the server is told the
                // full size up front.
                ftpWebRequestObj.ContentLength = fileLength.Length;
                // Passive mode lets the client open the data connection, and binary mode sends the
                // bytes unchanged.
                ftpWebRequestObj.UsePassive = true;
                ftpWebRequestObj.UseBinary = true;
                ftpWebRequestObj.ServicePoint.ConnectionLimit = fileLength.Length;
                ftpWebRequestObj.EnableSsl = false;


                // Disposing the request stream closes the data channel; the file is only complete
                // on the server after that.
                using (Stream s = ftpWebRequestObj.GetRequestStream())
                {
                    CopyStream(SourceStream, s, fileLength);
                }
                // GetResponse waits for the server's final reply, so a rejected upload surfaces
                // here as a WebException.
                using (FtpWebResponse response = (FtpWebResponse)ftpWebRequestObj.GetResponse())
                {
                    response.Close();
                }
                // Only the folder-relative path is returned and stored in the registration, not
                // the full FTP URL.
                return foldernameDOC + GUIID + filename;
            }
            catch (WebException e)
            {
                // Rethrows as a plain Exception carrying the FTP status text, which SaveStudent
                // does not catch, so btnSave_Click shows it as an alert.
                throw new Exception(((FtpWebResponse)e.Response).StatusDescription);
            }

        }

        /// <summary>
        /// Picks from the 62 ASCII letters and digits; used for the 10-character transaction suffix
        /// and the 50-character upload prefix.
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
        /// Draws 8 cryptographic random bytes per output character and maps each 64-bit value onto
        /// the distinct characters of the set.
        /// </summary>
        public static string GetRandomString(int length, IEnumerable<char> characterSet)
        {
            if (length < 0)
                throw new ArgumentException("length must not be negative", "length");
            // length * 8 must fit in an int; int.MaxValue / 8 is the largest length for which the
            // byte array size cannot overflow.
            if (length > int.MaxValue / 8) // 268,435,455
                throw new ArgumentException("length is too big", "length");
            if (characterSet == null)
                throw new ArgumentNullException("characterSet");
            // Distinct removes repeated characters, so each character has one slot in the array
            // regardless of how often it appears in the input.
            var characterArray = characterSet.Distinct().ToArray();
            if (characterArray.Length == 0)
                throw new ArgumentException("characterSet must not be empty", "characterSet");

            // For length 10 this allocates 80 bytes, filled in one GetBytes call.
            var bytes = new byte[length * 8];
            var result = new char[length];
            using (RandomNumberGenerator RNG = new RNGCryptoServiceProvider())
            {
                RNG.GetBytes(bytes);
            }

            for (int i = 0; i < length; i++)
            {
                // Characters i takes bytes i*8 to i*8+7; a value of 125 with 62 characters gives
                // 125 % 62 = 1, which selects 'B'.
                ulong value = BitConverter.ToUInt64(bytes, i * 8);
                result[i] = characterArray[value % (uint)characterArray.Length];
            }
            return new string(result);
        }

        /// <summary>
        /// Copies the whole input into the output using the caller's array as the buffer, reading
        /// from the start of the input.
        /// </summary>
        public static void CopyStream(Stream input, Stream output, byte[] filelenght)
        {
            // Rewinds the posted stream so the copy starts at the first byte regardless of earlier
            // reads.
            input.Position = 0;
            byte[] buffer = filelenght;
            int bytesRead;
            // Because the buffer is as large as the file, one read usually fills it, and the loop
            // stops once Read returns 0.
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
        /// <summary>
        /// Reads the year list from the second table of USP_Login "GetFY" and binds only the newest
        /// one, so ddlFY has a single item.
        /// </summary>
        private void BindFinancialYear()
        {

            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "GetFY");
                ds = studentReg.GetDataset("USP_Login", StudntReg);

                // With no rows the list stays empty, and later reads of ddlFY.SelectedItem in
                // SaveStudent and GetRegistrationID throw.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    // Sorting compares the FY values by their default comparer; for strings this
                    // is ordinal text order, so labels of equal format sort newest first.
                    var sorted = ds.Tables[1].AsEnumerable().OrderByDescending(row => row["FY"]);
                    dt = sorted.Take(1).CopyToDataTable();
                    ddlFY.DataSource = dt;
                    ddlFY.DataTextField = "FY";
                    ddlFY.DataValueField = "ID";
                    ddlFY.DataBind();
                }
                studentReg = null;
                StudntReg = null;
                ds = null;
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Rebinds classes when the alternate branch list changes, without refreshing the charge.
        /// </summary>
        protected void ddlbranchnew_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindClass();
        }

        /// <summary>
        /// Loads the "Regular" fee credentials for the selected branch from USP_Parent into the
        /// instance fields; with no row they keep their defaults, null for a new page instance.
        /// </summary>
        private void GetOnlineCredentials()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "GetOnlineCredentials");
                StudntReg.Add("FeeType", "Regular");
                StudntReg.Add("BranchID", ddlBranchID.SelectedValue.ToString());
                dt = studentReg.GetTable("USP_Parent", StudntReg);

                if (dt.Rows.Count > 0)
                {
                    MerchantId = dt.Rows[0]["MerchantId"].ToString();
                    Username = dt.Rows[0]["Username"].ToString();
                    Password = dt.Rows[0]["Password"].ToString();
                    APIkey = dt.Rows[0]["APIkey"].ToString();
                    SUCCESS_URL = dt.Rows[0]["SUCCESS_URL"].ToString();
                    OnlinePayActive = dt.Rows[0]["OnlinePayActive"].ToString();
                    PrivateKey = dt.Rows[0]["Private_Key"].ToString();
                    // Upper-cased here so the gateway test in the payment handlers can compare
                    // against "AIRPAY" exactly.
                    GateWay = dt.Rows[0]["PaymentGateWay"].ToString().ToUpper();
                }
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Stores the branch's registration charge for the selected year in Session["CoKls"] as an
        /// int; with no row, whatever value was already in the session stays.
        /// </summary>
        private void GetRegistrationAmount()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "GetREGISTRATIONamount");
                StudntReg.Add("BranchID", ddlBranchID.SelectedValue);
                StudntReg.Add("fy", ddlFY.SelectedValue);
                dt = studentReg.GetTable("USP_tblRegistrationOnline", StudntReg);
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToInt32 on the text throws for a decimal string such as "500.00",
                    // and the catch reports it as an alert.
                    Session["CoKls"] = Convert.ToInt32(dt.Rows[0]["RegistrationCharge"].ToString());
                }
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Looks up the internal registration id for the returned registration number, stores it in
        /// Session["RegId"], then sends the registration SMS.
        /// </summary>
        private void GetRegistrationID(int Ids)
        {
            try
            {
                int RegnNo;
                RegnNo = Ids;

                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "GetRegistrationID");
                StudntReg.Add("BranchID", ddlBranchID.SelectedValue);
                // ListItem.ToString returns the item's Text, so this sends the year label, not its
                // ID.
                StudntReg.Add("fy", ddlFY.SelectedItem.ToString());
                StudntReg.Add("RegnNo", RegnNo);
                dt = studentReg.GetTable("USP_tblRegistration", StudntReg);

                if (dt.Rows.Count > 0)
                {

                    // Set before SendSMS, so an SMS failure caught below still leaves RegId
                    // available for the transaction id and the fee log.
                    Session["RegId"] = Convert.ToInt32(dt.Rows[0]["ID"].ToString());
                    // The SMS goes to the father's mobile number, using the class text and the
                    // student's full name.
                    SendSMS(RegnNo.ToString(), txtFirstName.Text.ToString().Trim() + " " + txtLastName.Text.ToString().Trim(), txtFatherMobNo.Text.ToString().Trim(), txtFatherName.Text.ToString().Trim(), ddlClass.SelectedItem.Text);
                }
                studentReg = null;
                StudntReg = null;
                dt = null;

            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }
        /// <summary>
        /// Payment path run by btnpayFee_Click: it needs the declaration box ticked, reads the
        /// charge before saving, and either starts payment or, for no charge, saves and shows the
        /// print button.
        /// </summary>
        protected void btnProPay_Click()
        {
            try
            {
                // Without the tick nothing is saved; the script written below only raises an
                // alert.
                if (chkDeclearation.Checked == true)
                {
                    // The charge is checked before SaveStudent here, unlike btnSave_Click, so the
                    // branch taken depends on the charge stored in the session.
                    RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());
                    if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)
                    {
                        // The same order as btnSave_Click applies: save, load credentials, build
                        // the transaction id, then redirect to the chosen gateway.
                        SaveStudent();
                        GetOnlineCredentials();
                        Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
                        Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
                        string Name = txtFirstName.Text.ToString() + " " + ViewState["RegnNo"].ToString();
                        Session["CusVar"] = Name;
                        Session["MerchantId"] = MerchantId;
                        Session["Username"] = Username;
                        Session["Password"] = Password;
                        Session["APIkey"] = APIkey;
                        Session["PrivateKey"] = PrivateKey;
                        Session["SUCCESS_URL"] = SUCCESS_URL;
                        Session["OnlinePayActive"] = OnlinePayActive;

                        Txnid = Session["MTxtID"].ToString();
                        CoKls = Session["CoKls"].ToString();
                        CustVar = Session["CusVar"].ToString();
                        DTime = DateTime.Now.ToString("dd/MM/yyyy");
                        if (Session["MTxtID"] != null)
                        {
                            if (GateWay.ToString() == "AIRPAY")
                            {
                                Response.Redirect("~/airpay/transaction.aspx");
                            }
                            else
                            {
                                SaveFeeT();
                                TransferFundAtom(
                                    Session["MerchantId"].ToString().Trim(),
                                    Session["Password"].ToString().Trim(),
                                    "NBFundtransfer",
                                    Session["Username"].ToString().Trim(),
                                    "001",
                                    "100000036600",
                                    "NBFundTransfer",
                                    CoKls.ToString().Trim(),
                                    "INR",
                                    "0",
                                    Txnid.ToString().Trim(),
                                    DTime.ToString().Trim(),
                                    CustVar.ToString().Trim(),
                                    Session["APIkey"].ToString().Trim(),
                                    Session["SUCCESS_URL"].ToString().Trim());
                            }
                        }
                        Session["MTxtID"] = null;
                        Session["Month"] = null;
                    }
                    else
                    {
                        // No-charge route: saves, then reads RegnNo, which throws into the general
                        // catch when the save returned no id.
                        SaveStudent();
                        int Regnnos;
                        Regnnos = Convert.ToInt32(ViewState["RegnNo"].ToString());
                        // Written straight into the response and flushed, so the alert reaches the
                        // browser ahead of the rest of the page.
                        Response.Write("<script type='text/javascript'>alert('Registration Successful')</script>");
                        Response.Flush();
                        // After a free registration only printing is offered, and save and reset
                        // are hidden.
                        btnSave.Visible = false;
                        btnReset.Visible = false;
                        btnPrintInfo.Visible = true;
                    }
                }
                else
                {
                    // Raw script in the response; the page still renders after it.
                    Response.Write("<script type='text/javascript'>alert('Please check declaration checkbox')</script>");

                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Logs the pending payment through USP_tblRegistration "SaveLog" with the registration id,
        /// today's date, the rounded amount, the transaction id, private key and merchant id;
        /// nothing happens without Session["RegId"].
        /// </summary>
        private void SaveFeeT()
        {
            try
            {
                string ReceiptDate = DateTime.Now.ToString("dd/MM/yyyy");

                if (Session["RegId"] != null && Session["RegId"] != "")
                {
                    WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                    Hashtable StudntReg = new Hashtable();
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    StudntReg.Add("RegId", Session["RegId"].ToString());
                    StudntReg.Add("ReciptDate", ReceiptDate.ToString());
                    // Math.Round to 0 places uses round-half-to-even: 500.5 becomes 500 and 501.5
                    // becomes 502.
                    StudntReg.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                    StudntReg.Add("Identity", "SaveLog");
                    StudntReg.Add("Mihpayid", Session["MTxtID"].ToString());
                    StudntReg.Add("PrivateKey", Session["PrivateKey"].ToString());
                    StudntReg.Add("MerchantId", Session["MerchantId"].ToString());
                    // The returned id is ignored; only an exception, rethrown below, stops the
                    // payment.
                    studentReg.GetExecuteQueryWithReturnID("USP_tblRegistration", StudntReg);

                    studentReg = null;
                    StudntReg = null;
                    ds = null;
                }

            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the gateway query string, signs it with HMAC-SHA512, appends a masked copy to a
        /// daily log file and redirects the current response to it.
        /// </summary>
        public static void TransferFundAtom(string MerchantLogin, string MerchantPass, string MerchantDiscretionaryData, string ProductID, string ClientCode, string CustomerAccountNo, string TransactionType, string TransactionAmount, string TransactionCurrency, string TransactionServiceCharge, string TransactionID, string TransactionDateTime, string CustVar, string HesReq, string RedirectUrl)
        {
            // The currency argument is overwritten, so every request goes out in INR.
            TransactionCurrency = "INR";
            String url;
            String urlencodedauth = "001";
            string encodedUrl2;
            byte[] data;
            var Response = RedirectUrl;

            try
            {
                // ClientCode is sent Base64-encoded and then URL-encoded; "001" becomes "MDAx",
                // which URL encoding leaves unchanged.
                data = System.Text.Encoding.UTF8.GetBytes(ClientCode);
                urlencodedauth = Convert.ToBase64String(data);
                encodedUrl2 = System.Web.HttpUtility.UrlEncode(urlencodedauth);
                // The template has no separators; each placeholder is replaced with its value plus
                // "&", giving "?login=M&pass=P&ttype=...&ru=R&signature=S", with no "&" after the
                // signature.
                url = System.Configuration.ConfigurationManager.AppSettings["AtomPaymentUrl"] + "?login=[MerchantLogin]"
                          + "pass=[MerchantPass]"
                          + "ttype=[TransactionType]"
                          + "prodid=[ProductID]"
                          + "amt=[TransactionAmount]"
                          + "txncurr=[TransactionCurrency]"
                          + "txnscamt=[TransactionServiceCharge]"
                          + "clientcode=[ClientCode]"
                          + "txnid=[TransactionID]"
                          + "date=[TransactionDateTime]"
                          + "custacc=[CustomerAccountNo]"
                          + "udf9=[CustomVar]"
                          + "ru=[ru]"
                          + "signature=[signature]";


                // Values are inserted as given, so amount 500, service charge 0 and the date
                // string appear literally in the query.
                url = url.Replace("[MerchantLogin]", MerchantLogin + "&");
                url = url.Replace("[MerchantPass]", MerchantPass + "&");
                url = url.Replace("[TransactionType]", TransactionType + "&");
                url = url.Replace("[ProductID]", ProductID + "&");
                url = url.Replace("[TransactionAmount]", TransactionAmount + "&");
                url = url.Replace("[TransactionCurrency]", TransactionCurrency + "&");
                url = url.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
                url = url.Replace("[ClientCode]", encodedUrl2 + "&");
                url = url.Replace("[TransactionID]", TransactionID + "&");
                url = url.Replace("[TransactionDateTime]", TransactionDateTime + "&");
                url = url.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
                url = url.Replace("[CustomVar]", CustVar + "&");
                url = url.Replace("[ru]", Response + "&");
                string salt = HesReq.ToString().Trim();
                string returnURL;
                returnURL = "";
                // The signed text is login, password, transaction type, product id, transaction
                // id, amount and currency joined with no separators, in that order.
                string hashvalue = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID + TransactionAmount + TransactionCurrency;//MerchantLogin, MerchantPass, TransactionType, ProductID, TransactionID, TransactionAmount, TransactionCurrency
                var encoding = new System.Text.UTF8Encoding();
                byte[] keyByte = encoding.GetBytes(salt);
                // The hash key is the HesReq argument, which the callers fill with the merchant's
                // API key.
                var hmacsha512 = new HMACSHA512(keyByte);
                byte[] messageBytes = encoding.GetBytes(hashvalue);
                byte[] bytes = hmacsha512.ComputeHash(messageBytes);
                // The 64-byte HMAC becomes 128 hex characters, then lower case.
                returnURL = byteToHexString(bytes).ToLower();
                url = url.Replace("[signature]", returnURL);


                // The log lives under App_Data/logs in the site and is created on first use.
                string dir;
                // The site's own log folder (C:\\logs, a Windows folder, cannot be made on this server).
                dir = HttpContext.Current.Server.MapPath("~/App_Data/logs");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // One file per day, named day-month-two-digit-year with a .txt extension.
                dir = Path.Combine(dir, DateTime.Today.ToString("dd-MM-yy") + ".txt");
                if (!File.Exists(dir))
                {
                    // Disposing right away closes the handle so AppendText can open the same file.
                    File.Create(dir).Dispose();
                }
                using (var writer = File.AppendText(dir))
                {
                    // The password segment is replaced with asterisks before writing; the rest of
                    // the URL, including the signature, is logged with the current time.
                    writer.WriteLine(url.Replace("pass=" + MerchantPass + "&", "pass=****&") + " " + DateTime.Now.ToString());
                    writer.Flush();
                    writer.Close();
                }

                // Redirect ends the request by throwing ThreadAbortException, which the catch
                // below rethrows and the calling handler lets through.
                HttpContext.Current.Response.Redirect(url);
            }
            catch (Exception ex)
            {
                // Every failure, including the redirect's abort, leaves this method as an
                // exception.
                throw ex;
            }

        }
        /// <summary>
        /// Writes each byte as two uppercase hex digits; bytes 10 and 255 give "0A" and "FF".
        /// </summary>
        public static string byteToHexString(byte[] byData)
        {
            StringBuilder sb = new StringBuilder((byData.Length * 2));
            for (int i = 0; (i < byData.Length); i++)
            {
                // The mask keeps v within 0 to 255, the byte's own value.
                int v = (byData[i] & 0xff);
                if ((v < 16))
                {
                    sb.Append('0');
                }
                // Format "X" does not pad, so the zero added above keeps every byte at two
                // characters.
                sb.Append(v.ToString("X"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// The pay button calls the shared payment routine, which takes no event arguments.
        /// </summary>
        protected void btnpayFee_Click(object sender, EventArgs e)
        {
            btnProPay_Click();
        }
        protected void btnLogin_Click(object sender, EventArgs e)
        {

        }
    /// <summary>
    /// Emails the registration confirmation with the downloaded receipt attached, when the
    /// template's ERegistrationSMS flag is "Yes"; every failure is swallowed, so the registration
    /// still stands.
    /// </summary>
    public void SentEmail(int RegID, string StuName)
    {
        try
        {
            // Loads the messaging settings into view state before the receipt is fetched.
            GetAPIEmail();
            // GetimageUrl returns a local file path on success but exception text on failure, and
            // that text then fails as an attachment path and lands in the catch.
            string emailAttachment = GetimageUrl();
            WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
            Hashtable StudntReg = new Hashtable();
            DataSet dsSMS = new DataSet();
            StudntReg.Add("Identity", "GetDataForMessageSendingRegEmail");
            StudntReg.Add("ShortCode", "RegSms");
            StudntReg.Add("FY", Session["FY"]);
            StudntReg.Add("RegID", RegID);
            StudntReg.Add("BranchID", ddlBranchID.SelectedValue.ToString());
            dsSMS = studentReg.GetDataset("USP_mstMessageTemplate", StudntReg);
            // Reads Rows[0] without a count check; an empty result throws and the catch ends the
            // method with no email.
            if (dsSMS.Tables[0].Rows[0]["ERegistrationSMS"].ToString() == "Yes")
            {
                string Class = ddlClass.SelectedItem.Text.ToString();
                string messagestrig = dsSMS.Tables[0].Rows[0]["MessageMatter"].ToString();
                string emailid = dsSMS.Tables[0].Rows[0]["Emailid"].ToString();
                string emailpassword = dsSMS.Tables[0].Rows[0]["Emailpassword"].ToString();
                string emailpassworToSEND = dsSMS.Tables[0].Rows[0]["SEmailAddreses"].ToString();
                messagestrig = messagestrig.Replace("[CLASS]", Class);
                messagestrig = messagestrig.Replace("[SNAME]", StuName);
                // [FNAME] also receives the student's name, the same value as [SNAME].
                messagestrig = messagestrig.Replace("[FNAME]", StuName);
                messagestrig = messagestrig.Replace("[REGNO]", RegID.ToString());
                // Curly braces are removed from the body after the placeholders are filled.
                messagestrig = messagestrig.Replace("{", "");
                messagestrig = messagestrig.Replace("}", "");
                // Sends through the SMTP host on port 587 with SSL, signed in as the sender
                // account read from the template.
                SmtpClient mailClient = new SmtpClient("smtp.gmail.com");
                mailClient.Port = 587;
                mailClient.Credentials = new NetworkCredential(emailid, emailpassword);
                mailClient.EnableSsl = true;

                MailMessage msg = new MailMessage();
                msg.From = new MailAddress(emailid);
                // The subject ends with the registration number, e.g. "REGISTRATION CONFIRMATION
                // -57".
                msg.Subject = "REGISTRATION CONFIRMATION -" + RegID;
                msg.IsBodyHtml = false;
                msg.Body = messagestrig;


                
                // The attachment opens the downloaded receipt file from the path returned above.
                Attachment attachment = new Attachment(emailAttachment);
                msg.Attachments.Add(attachment);
                // The recipient is the SEmailAddreses column returned by the template query for
                // this registration.
                msg.To.Add(emailpassworToSEND);
                mailClient.Send(msg);
                Console.WriteLine("Email sent successfully.");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("An error occurred: {ex.Message}");
        }
    }
    /// <summary>
    /// Copies the messaging API settings into view state; SendEmail is set to "NO" first so a
    /// failed or empty query leaves that value.
    /// </summary>
    private void GetAPIEmail()
        {
            try
            {
                ViewState["SendEmail"] = "NO";
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();
                StudntReg.Add("Identity", "GetAPIEmail");
                dt = studentReg.GetTable("USP_mstMessageTemplate", StudntReg);
                if (dt.Rows.Count > 0)
                {
                    ViewState["API"] = dt.Rows[0]["URL"].ToString();
                    ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                    ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                    ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                    ViewState["SendEmail"] = dt.Rows[0]["SendEmail"].ToString();
                    ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                    ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                    ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                }
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }
        /// <summary>
        /// Reads the service base address from USP_login "GetBaseUrl", or an empty string when no
        /// row comes back; errors are swallowed and leave the field as it was.
        /// </summary>
        private void GetBaseUrl()
        {
            try
            {
                WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                Hashtable StudntReg = new Hashtable();
                DataTable dt = new DataTable();

                StudntReg.Add("Identity", "GetBaseUrl");
                dt = studentReg.GetTable("USP_login", StudntReg);

                if (dt.Rows.Count > 0)
                {
                    ApiBaseUrl = dt.Rows[0]["ApiBaseUrl"].ToString();
                }
                else
                {
                    ApiBaseUrl = string.Empty;
                }
                studentReg = null;
                StudntReg = null;
                dt = null;
            }
            catch (Exception err)
            {
                
            }
        }
        /// <summary>
        /// Asks the receipt service for this registration's image URL, downloads that file into a
        /// fixed local folder and returns the saved path, or the exception text on any failure.
        /// </summary>
        private string GetimageUrl()
        {
            try
            {
                string Url = string.Empty;
                using (HttpClient client = new HttpClient())
                {
                    // Refreshes ApiBaseUrl before it is rewritten below.
                    GetBaseUrl();
                    WebService.SmsServicesClient studentReg = new WebService.SmsServicesClient();
                    Hashtable StudntReg = new Hashtable();
                    DataTable dt = new DataTable();
                    StudntReg.Add("Identity", "GetRegUrl");
                    StudntReg.Add("BranchID", ddlBranchID.SelectedValue.ToString());
                    StudntReg.Add("Fy", Session["FY"].ToString());
                    String RegId = ViewState["RegnNo"].ToString();
                    StudntReg.Add("RegID", RegId);
    
                    dt = studentReg.GetTable("USP_mstMessageTemplate", StudntReg);
                    if (dt.Rows.Count > 0)
                    {
                        // Every "api" in the base is replaced, so a base ending in "/api/" becomes
                        // "/appservices/" followed by the PrintRegform query with branch, year and
                        // registration number.
                        ApiBaseUrl = ApiBaseUrl.Replace("api", "appservices") + "school.asmx/PrintRegform?TokenID=&BranchID=" + ddlBranchID.SelectedValue.ToString() + "&FY=" + Session["FY"].ToString() + "&Regnno=" + ViewState["RegnNo"].ToString() +"";
                    }
                    // When GetRegUrl returns no rows, the unmodified base address is requested
                    // instead.
                    string url = ApiBaseUrl;
                    // Result blocks the request thread until the response arrives.
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    if (response.IsSuccessStatusCode)
                    {

                        // Read the content of the response
                        string responseContent = response.Content.ReadAsStringAsync().Result;

                        // Deserialize the JSON response
                        ApiResponse apiResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse>(responseContent);

                        // Check if the response contains data
                        if (apiResponse != null && apiResponse.Result.Count > 0)
                        {
                            // Each pass assigns the first item's ImageUrl, so the result is
                            // Result[0].ImageUrl whatever the count.
                            foreach (ResultItem result in apiResponse.Result)
                            {
                                Url = apiResponse.Result[0].ImageUrl;
                            }
                        }
                    }

                }
                // The receipt is saved under a fixed local folder, created if missing.
                string basepath = "C:\\EVTADOR\\Backup\\RegReceipt";
                if (!Directory.Exists(basepath))
                {
                    Directory.CreateDirectory(basepath);
                }
                // With no URL found, Url is empty and the Uri constructor throws, so the catch
                // returns the exception text.
                Uri uri = new Uri(Url);
                var fileName = Path.GetFileName(uri.AbsolutePath); // Extract the file name
                string filePath = basepath + "\\" + fileName;
                // Sets TLS 1.2 for the whole process's ServicePointManager connections, not only
                // this download.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (WebClient Client = new WebClient())
                {
                    // The file takes the last segment of the URL path as its name, so a later
                    // download with the same name overwrites it.
                    Client.DownloadFile(Url, filePath);
                }
                return filePath;
            }
            catch (Exception ex)
            {
                // The exception is returned as text rather than thrown, so callers receive a
                // string either way.
                return ex+"";
            }
        }
      

        /// <summary>
        /// Shape of the receipt service's JSON reply: a "Result" array of items, matched by
        /// Newtonsoft.Json without regard to property-name case.
        /// </summary>
        public class ApiResponse
        {
            public List<ResultItem> Result { get; set; }
        }

        /// <summary>
        /// One item from that array; only ImageUrl is read.
        /// </summary>
        public class ResultItem
        {
            public string ImageUrl { get; set; }
        }
    }
