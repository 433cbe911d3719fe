/*
 * Runs an online student registration form from first display through save and payment hand-off.
 * On the first GET, Page_Load fills every dropdown through stored procedures called on a web
 * service client, each taking a Hashtable of parameters and returning a DataTable or DataSet. On
 * save, SaveStudent uploads any attached photos and documents over FTP, inserts the registration,
 * sends a templated message over HTTP and then starts payment. Session carries state between these
 * steps and on to later pages: FY from getfy, the charge in CoKls from GetRegistrationAmount,
 * RegId from GetRegistrationID, and the transaction ID plus gateway credentials written just
 * before a redirect. GetRegistrationID must run before the payment step because the transaction ID
 * is built from RegId, and GetOnlineCredentials must run before the gateway check because it sets
 * GateWay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Net;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Student_OnlineReg : System.Web.UI.Page
{
    /// <summary>
    /// Gateway credentials are filled by GetOnlineCredentials and then copied into Session by the
    /// payment setup. They are instance fields, so they only last for the request that set them and
    /// must be reloaded on every postback that pays.
    /// </summary>
    string api, MessageMatter, MerchantId, Username, Password, APIkey, SUCCESS_URL, OnlinePayActive, PrivateKey;
    /// <summary>
    /// GateWay is compared against the redirecting gateway's code. It is only assigned when the
    /// credentials query returns a row. The other three fields mirror the Session transaction
    /// values during the payment setup.
    /// </summary>
    string GateWay, Txnid, CoKls, CustVar, DTime;
    /// <summary>
    /// Holds the charge read back from Session["CoKls"] inside the payment setup. A value above
    /// zero is what sends the flow into payment at all.
    /// </summary>
    int RegistrationCharge;
    /// <summary>
    /// On the first GET this binds every list in dependency order. Later calls read the selected
    /// values of earlier lists, so moving a Bind call above the list it depends on changes what the
    /// stored procedures receive.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
       // A fixed user ID is written into ViewState just before the null check below, so the
       // binding branch runs on every request.
       ViewState["UserID"] = 9901;
        if (ViewState["UserID"] != null)
        {
            if (!Page.IsPostBack)
            {
                ViewState["UADD"] = "True";
                ViewState["UDELETE"] = "True";
                ViewState["UEDIT"] = "True";
                ViewState["UPRINT"] = "True";
                ViewState["UVIEW"] = "True";
                // Clears any registration number left in Session from an earlier registration in
                // the same session before a fresh form is shown.
                Session["RegnNo"] = null;
                btnPrintInfo.Visible = false;
                btnSave.Visible = false;
                // Must run first: it sets Session["FY"], which BindBranch passes to its procedure.
                getfy();
                // The branch list has no Select row, so its first item becomes the selected
                // branch. BindClass, BindSection and GetRegistrationAmount then read that value.
                BindBranch();
                // Fills ddlFY with only the latest year. GetRegistrationAmount below sends
                // ddlFY.SelectedValue, so this call has to come first.
                BindFinancialYear();
                // BindStream and BindClasss send ddlClass.SelectedValue as ClassType. On first
                // load that value is the Select row's 0.
                BindClass();
                BindSection();
                BindStream();
                BindClasss();
                BindSalute();
                // BindCity and BindPCity read ddlState and ddlpState, so both state lists are
                // bound before them.
                BindState();
                BindOccupation();
                BindDesignation();
                BindCity();
                BindPCity();
                BindReligion();
                BindBloodGroup();
                // Year appends items without clearing the lists, so it is only called inside the
                // first-load branch.
                Year();
                BindAdmissionCategory();
                BindCategory();
                GetRegistrationAmount();
                BindPresentArea();

                // ListItemCollection.FindByText returns null when no item has that exact text. If
                // the salute table lacks "Mr." or "Mrs.", the .Selected assignment throws, and
                // that exception is not caught in Page_Load.
                ddlFather.Items.FindByText("Mr.").Selected = true;
                ddlMother.Items.FindByText("Mrs.").Selected = true;
            }
        }
        else
        {

            Response.Redirect("~/OnlineReg.aspx", false);
        }
    }

    /// <summary>
    /// Loads the Admission menu rights for the Session user from USP_login into the five ViewState
    /// flags. Rights come from the first returned row. With no row, or with any exception from the
    /// call, every flag is set to "False", so a failure denies rather than grants.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "CheckPermission");
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Admission");
            dt = ws.GetTable("USP_login", HT);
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
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
        }
    }
    /// <summary>
    /// Fills ddlClass for the selected branch with a leading Select row. Like the other Bind
    /// methods, any exception is swallowed, which leaves the list as it was before the call; for
    /// example, a procedure failure on a branch change keeps the previous branch's classes.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
          
            HT.Add("Identity", "mstBindClassReg");
            HT.Add("BranchID", ddlBranchID.SelectedValue);
            dt = ws.GetTable("USP_tblRegistrationOnline", HT);
            // The placeholder row needs the result table to already have the Class and ID columns.
            // ID 0 is what SaveStudent sends through Convert.ToInt32 when the user leaves the list
            // on Select.
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills ddlSection for the selected branch from USP_masterBindData. It inserts a Select row
    /// with ID 0 and uses FullName as the text column.
    /// </summary>
    private void BindSection()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "BindSection");
            HT.Add("BranchID", ddlBranchID.SelectedValue);
            dt = ws.GetTable("USP_masterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Stores the first row's FY in Session for BindBranch, SendSMS and the date-of-birth lookup.
    /// There is no handler here, so a web service failure propagates out of Page_Load.
    /// </summary>
    public void getfy()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        HT.Add("Identity", "Getfy");
        ds = ws.GetDataset("USP_tblRegistrationOnline", HT);
        // The DataSet must contain at least one table, or Tables[0] throws. When that table is
        // empty, Session["FY"] keeps whatever it held before.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Session["FY"] = ds.Tables[0].Rows[0]["FY"].ToString();
        }
        ws = null;
        HT = null;
    }
    /// <summary>
    /// Binds ddlClass from USP_masterBindData for an explicit branch ID instead of the dropdown's
    /// value. It writes to the same list as BindClass, so whichever runs last wins.
    /// </summary>
    private void BindClassADMNO(int BranchID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindClass");
            HT.Add("BranchID", BranchID);
            dt = ws.GetTable("USP_masterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Loads the salute master table once and binds the same DataTable to both the father and
    /// mother salute lists. Both lists therefore share the Select row at index 0.
    /// </summary>
    private void BindSalute()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "Salute");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            // DataBind copies the rows into each list's items, so binding the second list from the
            // same table does not disturb the first.
            ddlFather.DataSource = dt;
            ddlFather.DataTextField = "FullName";
            ddlFather.DataValueField = "ID";
            ddlFather.DataBind();
            ddlMother.DataSource = dt;
            ddlMother.DataTextField = "FullName";
            ddlMother.DataValueField = "ID";
            ddlMother.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills the present-address city list for whatever ddlState currently holds. On first load
    /// that is the Select row, so StateID 0 is sent. ddlState_SelectedIndexChanged calls this
    /// method again after the user picks a state.
    /// </summary>
    private void BindCity()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDDStateWise");
            HT.Add("StateID", ddlState.SelectedValue);
            HT.Add("TableName", "City");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Same query as BindCity but keyed on the permanent-address state list and bound to ddlpCity.
    /// ddlpState_SelectedIndexChanged has an empty body, so after first load this list only changes
    /// through this method.
    /// </summary>
    private void BindPCity()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDDStateWise");
            HT.Add("StateID", ddlpState.SelectedValue);
            HT.Add("TableName", "City");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlpCity.DataSource = dt;
            ddlpCity.DataTextField = "FullName";
            ddlpCity.DataValueField = "ID";
            ddlpCity.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Binds one state table to both the present and permanent state lists, so both start on the
    /// same Select row with ID 0.
    /// </summary>
    private void BindState()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "State");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlState.DataSource = dt;
            ddlState.DataTextField = "FullName";
            ddlState.DataValueField = "ID";
            ddlState.DataBind();

            ddlpState.DataSource = dt;
            ddlpState.DataTextField = "FullName";
            ddlpState.DataValueField = "ID";
            ddlpState.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills ddlSpecialization with streams for the class chosen in ddlClass, passed as ClassType.
    /// It runs on first load and again from ddlClass_SelectedIndexChanged.
    /// </summary>
    private void BindStream()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindStream");
            HT.Add("ClassType", ddlClass.SelectedValue);
            dt = ws.GetTable("USP_tblRegistrationOnline", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSpecialization.DataSource = dt;
            ddlSpecialization.DataTextField = "FullName";
            ddlSpecialization.DataValueField = "ID";
            ddlSpecialization.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills ddlClasss using the BindRegClass identity, again keyed by ddlClass as ClassType. It is
    /// rebound together with the stream list whenever the class changes.
    /// </summary>
    private void BindClasss()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "BindRegClass");
            HT.Add("ClassType", ddlClass.SelectedValue);
            dt = ws.GetTable("USP_tblRegistrationOnline", HT);
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlClasss.DataSource = dt;
            ddlClasss.DataTextField = "Class";
            ddlClasss.DataValueField = "ID";
            ddlClasss.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// One occupation table feeds both ddlOccupation and ddl1Occupation. SaveStudent sends the
    /// first as the father's occupation and the second as the mother's.
    /// </summary>
    private void BindOccupation()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "Occupation");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlOccupation.DataSource = dt;
            ddlOccupation.DataTextField = "FullName";
            ddlOccupation.DataValueField = "ID";
            ddlOccupation.DataBind();
            ddl1Occupation.DataSource = dt;
            ddl1Occupation.DataTextField = "FullName";
            ddl1Occupation.DataValueField = "ID";
            ddl1Occupation.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// One designation table feeds ddlDesignation and ddl1Designation. SaveStudent sends
    /// ddl1Designation as the father's designation and ddlDesignation as the mother's.
    /// </summary>
    private void BindDesignation()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "Designation");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlDesignation.DataSource = dt;
            ddlDesignation.DataTextField = "FullName";
            ddlDesignation.DataValueField = "ID";
            ddlDesignation.DataBind();
            ddl1Designation.DataSource = dt;
            ddl1Designation.DataTextField = "FullName";
            ddl1Designation.DataValueField = "ID";
            ddl1Designation.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills the religion list from the Religion master table with a Select row at index 0. The row
    /// count read after the insert is not used further.
    /// </summary>
    private void BindReligion()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "Religion");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlReligionID.DataSource = dt;
            int i = dt.Rows.Count;
            ddlReligionID.DataTextField = "FullName";
            ddlReligionID.DataValueField = "ID";
            ddlReligionID.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills the blood group list from the BloodGroup master table. A leading Select row with ID 0
    /// is added first.
    /// </summary>
    private void BindBloodGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "BloodGroup");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlBloodGroupID.DataSource = dt;
            int i = dt.Rows.Count;
            ddlBloodGroupID.DataTextField = "FullName";
            ddlBloodGroupID.DataValueField = "ID";
            ddlBloodGroupID.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Uses the mstBindDDGeneral identity rather than mstBindDD for the AdmissionCategory table. It
    /// still expects FullName and ID columns for the placeholder row.
    /// </summary>
    private void BindAdmissionCategory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDDGeneral");
            HT.Add("TableName", "AdmissionCategory");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlAdmissionCategory.DataSource = dt;
            int i = dt.Rows.Count;
            ddlAdmissionCategory.DataTextField = "FullName";
            ddlAdmissionCategory.DataValueField = "ID";
            ddlAdmissionCategory.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills the category list from the Category master table with the usual Select row at ID 0.
    /// </summary>
    private void BindCategory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "Category");
            dt = ws.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataSource = dt;
            int i = dt.Rows.Count;
            ddlCategory.DataTextField = "FullName";
            ddlCategory.DataValueField = "ID";
            ddlCategory.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Opens the report viewer for the registration number saved on an earlier postback. Passing
    /// false to Redirect skips ending the response, so no ThreadAbortException is raised here.
    /// </summary>
    protected void btnPrintInfo_Click(object sender, EventArgs e)
    {
        Session["FY"] = ddlFY.SelectedItem.Text.ToString();

        string Current_Url = HttpContext.Current.Request.Url.Authority; //url to root of Website
        // ViewState["RegnNo"] is only set after a successful insert in SaveStudent. Until then the
        // ToString call on it throws.
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceiptReg&RegnNo=" + this.ViewState["RegnNo"].ToString() + "&FY=" + Session["FY"].ToString() + "&ReportType=Online", false);
    }

    /// <summary>
    /// Saves the registration and then runs the payment setup again when the charge is positive.
    /// SaveStudent already calls ReDirectToPay on success, so a redirect raised inside it ends the
    /// request before the code below runs.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The uploads, insert, message and payment hand-off all happen inside this call.
            SaveStudent();
            // Session["CoKls"] was set by GetRegistrationAmount, or by btnProPay_Click/ProToSave.
            // If it was never set, this line throws and ShowMessage reports the error.
            RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());
            if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)
            {
                GetOnlineCredentials();
                Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
                // The transaction ID joins the registration row ID with ten random characters. For
                // example, RegId 57 gives something like REGNO_57_aB3dE9fG1h.
                Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
                Session["CusVar"] = txtFirstName.Text.ToString() + " " + this.ViewState["RegnNo"].ToString();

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
                    // GateWay is uppercased in GetOnlineCredentials, so this comparison does not
                    // depend on how the code is stored.
                    if (GateWay.ToString() == "AIRPAY")
                    {
                        Response.Redirect("~/airpay/transaction.aspx");
                    }
                    else
                    {
                        SaveFeeT();
                    }
                }
                // Clears the transaction ID once the non-redirect path has logged it through
                // SaveFeeT.
                Session["MTxtID"] = null;
                Session["Month"] = null;
            }
            else if (this.ViewState["RegnNo"].ToString() != "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Registration Successful');", true);
            }
            else
            {
                 Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Response.Redirect without a false argument ends the request by throwing
            // ThreadAbortException. Rethrowing it here lets the redirect complete instead of being
            // reported by ShowMessage.
            throw;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Builds one Insert call to USP_tblRegistrationOnline from every form field. On success it
    /// records the returned registration number, loads the row ID, sends the message and starts
    /// payment. The date parse and the Convert.ToInt32 calls throw on bad input, and those
    /// exceptions reach the caller's handler.
    /// </summary>
    private void SaveStudent()
    {
        // Convert.ToDateTime throws FormatException for text that is not a date. This stops the
        // save before any upload happens.
        DateTime eDate = Convert.ToDateTime(txtDateOfBirth.Text.ToString());
        eDate.ToString("dd/MM/yyyy");
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        System.Web.UI.WebControls.FileUpload studentFile = file_upload;
        System.Web.UI.WebControls.FileUpload fatherFile = file_father;
        System.Web.UI.WebControls.FileUpload motherFile = file_mother;
        System.Web.UI.WebControls.FileUpload gaurdianFile = file_Gaurdiaan;
        System.Web.UI.WebControls.FileUpload doc1file = file_Doc1;
        System.Web.UI.WebControls.FileUpload doc2file = file_Doc2;
        System.Web.UI.WebControls.FileUpload doc3file = file_Doc3;
        System.Web.UI.WebControls.FileUpload doc4file = file_Doc4;
        System.Web.UI.WebControls.FileUpload doc5file = file_Doc5;
        System.Web.UI.WebControls.FileUpload doc6file = file_Doc6;
        System.Web.UI.WebControls.FileUpload doc7file = file_Doc7;
        System.Web.UI.WebControls.FileUpload doc8file = file_Doc8;

        string stdFileName = null, fatFileName = null, momFileName = null, gaurdianFileName = null;
        string doc1FileName = null, doc2FileName = null, doc3FileName = null, doc4FileName = null, doc5FileName = null;
        string doc6FileName = null, doc7FileName = null, doc8FileName = null;


        // Each upload runs before the insert, so a file reaches the FTP server even when the
        // insert reports a duplicate or fails.
        if (studentFile.HasFile && studentFile.PostedFile != null)
        {
            stdFileName = FTPUpload("Student");
        }

        if (fatherFile.HasFile && fatherFile.PostedFile != null)
        {
            fatFileName = FTPUpload("Father");
        }

        if (motherFile.HasFile && motherFile.PostedFile != null)
        {
            momFileName = FTPUpload("Mother");
        }

        if (gaurdianFile.HasFile && gaurdianFile.PostedFile != null)
        {
            gaurdianFileName = FTPUpload("Gaurdian");
        }
        if (doc1file.HasFile && doc1file.PostedFile != null)
        {
            doc1FileName = FTPUpload("Doc1");
        }
        if (doc2file.HasFile && doc2file.PostedFile != null)
        {
            doc2FileName = FTPUpload("Doc2");
        }
        if (doc3file.HasFile && doc3file.PostedFile != null)
        {
            doc3FileName = FTPUpload("Doc3");
        }
        if (doc4file.HasFile && doc4file.PostedFile != null)
        {
            doc4FileName = FTPUpload("Doc4");
        }
        if (doc5file.HasFile && doc5file.PostedFile != null)
        {
            doc5FileName = FTPUpload("Doc5");
        }
        if (doc6file.HasFile && doc6file.PostedFile != null)
        {
            doc6FileName = FTPUpload("Doc6");
        }
        if (doc7file.HasFile && doc7file.PostedFile != null)
        {
            doc7FileName = FTPUpload("Doc7");
        }
        if (doc8file.HasFile && doc8file.PostedFile != null)
        {
            doc8FileName = FTPUpload("Doc8");
        }


        // The Identity key selects the insert branch of the shared procedure that the Bind calls
        // also use.
        HT.Add("Identity", "Insert");
        HT.Add("FY", ddlFY.SelectedItem.Text.ToString());
        HT.Add("BranchID", ddlBranchID.SelectedValue);
        HT.Add("SFirstName", txtFirstName.Text.Trim());
        HT.Add("SLastName", txtLastName.Text.Trim());
        HT.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
        // When neither radio button is checked, no Gender key is added and the procedure receives
        // no gender.
        if (rbMale.Checked)
        {
            HT.Add("Gender", "Male");
        }
        else if(rbFemale.Checked)
        {
            HT.Add("Gender", "Female");
        }
        // The date is re-parsed and sent as dd/MM/yyyy text. For example, an entry that parses to
        // 5 March 2008 is sent as "05/03/2008".
        HT.Add("DOB", Convert.ToDateTime(txtDateOfBirth.Text.ToString()).ToString("dd/MM/yyyy"));
        // Every list carries the Select row, so an untouched list sends 0 here instead of failing
        // to convert.
        HT.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));
        HT.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue));
        // The father fields take their designation from ddl1Designation and their occupation from
        // ddlOccupation. The mother fields use the other list of each pair.
        HT.Add("FDesignation", Convert.ToInt32(ddl1Designation.SelectedValue));
        HT.Add("FOccupation", Convert.ToInt32(ddlOccupation.SelectedValue));
        HT.Add("MDesignation", Convert.ToInt32(ddlDesignation.SelectedValue));
        HT.Add("MOccupation", Convert.ToInt32(ddl1Occupation.SelectedValue));
        HT.Add("StreamID", Convert.ToInt32(ddlSpecialization.SelectedValue));
        HT.Add("ClassID", Convert.ToInt32(ddlClass.SelectedValue));
        HT.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
        HT.Add("BloodGroupID", Convert.ToInt32(ddlBloodGroupID.SelectedValue));
        HT.Add("ContactNo", txtContactNo.Text.Trim());
        HT.Add("SEmailAddreses", txtEmail.Text.Trim());
        HT.Add("Address", txtPresentaddress.Text.Trim());
        HT.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
        HT.Add("StateID", Convert.ToInt32(ddlState.SelectedValue));
        HT.Add("ClasssID", Convert.ToInt32(ddlClasss.SelectedValue));
        HT.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue));
        // Transport and Hostel are sent as the raw selected value strings, not converted to
        // integers.
        HT.Add("Transport", ddlTransport.SelectedValue);
        HT.Add("Area", ddlArea.SelectedValue);
        HT.Add("Hostel", ddlHostel.SelectedValue);
        HT.Add("SMSALERT", txtSMSALERT.Text.Trim());
        HT.Add("PinCode", txtPincode.Text.Trim());
        HT.Add("PAddress", txtpaddress.Text.Trim());
        HT.Add("PState", Convert.ToInt32(ddlpState.SelectedValue));
        HT.Add("PCity", Convert.ToInt32(ddlpCity.SelectedValue));
        HT.Add("PPin", txtPpincode.Text.Trim());
        HT.Add("SAadharNo", txtAdhaStNo.Text.Trim());


        HT.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
        HT.Add("FatherName", txtFatherName.Text.Trim());
        HT.Add("FMobileNo", txtFatherMobNo.Text.Trim());
        HT.Add("FEmailAddress", txtFEmail.Text.Trim());
        HT.Add("FAadharNo", txtAdharFathNo.Text.Trim());
        // File name parameters stay null for any upload control left empty.
        HT.Add("SPhotoUrl", stdFileName);
        HT.Add("FPhotoUrl", fatFileName);
        HT.Add("MPhotoUrl", momFileName);
        HT.Add("GPhotoUrl", gaurdianFileName);
        HT.Add("D1url", doc1FileName);
        HT.Add("D2url", doc2FileName);
        HT.Add("D3url", doc3FileName);
        HT.Add("D4url", doc4FileName);
        HT.Add("D5url", doc5FileName);
        HT.Add("D6url", doc6FileName);
        HT.Add("D7url", doc7FileName);
        HT.Add("D8url", doc8FileName);


        HT.Add("FatherEmp", "False");
        HT.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue.ToString()));
        HT.Add("MotherName", txtMotherName.Text.Trim());
        HT.Add("MMobileNo", txtMobileNo.Text.Trim());
        HT.Add("MEmailAddress", txtMEmail.Text.Trim());
        HT.Add("MAadharNo", txtAdharMothNo.Text.Trim());
        HT.Add("MotherEmp", "False");


        HT.Add("S10thSchool", txt10thSchool.Text.Trim());
        HT.Add("S10thBoard", txt10thBoard.Text.Trim());
        HT.Add("S10thRollNo", txt10thRollNo.Text.Trim());
        HT.Add("S10thDegree", txt10thDegree.Text.Trim());
        HT.Add("S10thYearOfPass", txt10thYearOfPass.SelectedValue.Trim());
        HT.Add("S10thTotalMarks", txt10thTotalMarks.Text.Trim());
        HT.Add("S10thMarksObtained", txt10thMarksObtained.Text.Trim());
        HT.Add("S10thPercentageCGPA", txt10thPercentageCGPA.Text.Trim());
        HT.Add("S10thResultStatus", txt10thResultStatus.Text.Trim());
        HT.Add("S10thCountry", txt10thCountry.Text.Trim());


        HT.Add("S12thSchool", txt12thSchool.Text.Trim());
        HT.Add("S12thBoard", txt12thBoard.Text.Trim());
        HT.Add("S12thRollNo", txt12thRollNo.Text.Trim());
        HT.Add("S12thDegree", txt12thDegree.Text.Trim());
        HT.Add("S12thYearOfP", txt12thYearOfP.SelectedValue.Trim());
        HT.Add("S12thTotalMarks", txt12thTotalMarks.Text.Trim());
        HT.Add("S12thMarksObtain", txt12thMarksObtain.Text.Trim());
        HT.Add("S12thCGPA", txt12thCGPA.Text.Trim());
        HT.Add("S12thResultSta", txt12thResultSta.Text.Trim());
        HT.Add("S12thCountry", txt12thCountry.Text.Trim());
        HT.Add("S10thMarkingScheme", ddl10thMarkingScheme.SelectedValue.ToString());
        HT.Add("S12thMarkingScheme", ddl12thMarkingScheme.SelectedValue.ToString());
        HT.Add("DpMarkingScheme", ddlDplMarkingScheme.SelectedValue.ToString());
        HT.Add("GrMarkingScheme", ddlGrMarkingScheme.SelectedValue.ToString());
        HT.Add("OTMarkingScheme", ddlOTMarkingScheme.SelectedValue.ToString());


        HT.Add("Diploma", txtDiploma.Text.Trim());
        HT.Add("Dplboard", txtDplboard.Text.Trim());
        HT.Add("DplRollN", txtDplRollN.Text.Trim());
        HT.Add("DplDegree", txtDplDegree.Text.Trim());
        HT.Add("DplYop", txtDplYop.SelectedValue.Trim());
        HT.Add("DplTotalM", txtDplTotalM.Text.Trim());
        HT.Add("DplMarksOb", txtDplMarksOb.Text.Trim());
        HT.Add("DplCgpa", txtDplCgpa.Text.Trim());
        HT.Add("DplResultSta", txtDplResultSta.Text.Trim());
        HT.Add("DplCountry", txtDplCountry.Text.Trim());

        HT.Add("GRCollege", txtGRCollege.Text.Trim());
        HT.Add("GrBoard", txtGrBoard.Text.Trim());
        HT.Add("GRRollN", txtGRRollN.Text.Trim());
        HT.Add("GRDegree", txtGRDegree.Text.Trim());
        HT.Add("GRYearop", txtGRYearop.SelectedValue.Trim());
        HT.Add("GRTotalM", txtGRTotalM.Text.Trim());
        HT.Add("GRMarksObt", txtGRMarksObt.Text.Trim());
        HT.Add("GrCGPA", txtGrCGPA.Text.Trim());
        HT.Add("ResultS", txtResultS.Text.Trim());
        HT.Add("GRCountry", txtGRCountry.Text.Trim());

        HT.Add("OTSchool", txtOTSchool.Text.Trim());
        HT.Add("OTBoard", txtOTBoard.Text.Trim());
        HT.Add("OTRollN", txtOTRollN.Text.Trim());
        HT.Add("OTDegree", txtOTDegree.Text.Trim());
        HT.Add("OTYearOP", txtOTYearOP.SelectedValue.Trim());
        HT.Add("OTTotalMarks", txtOTTotalMarks.Text.Trim());
        HT.Add("OTMarksObt", txtOTMarksObt.Text.Trim());
        HT.Add("OTCGPA", txtOTCGPA.Text.Trim());
        HT.Add("OTResultS", txtOTResultS.Text.Trim());
        HT.Add("OTCountry", txtOTCountry.Text.Trim());

        HT.Add("AfterTenQualification", ddlAfter10th.SelectedValue.Trim());

        // The shared result status list is stored under a diploma key when After 10th is
        // "Diploma", and under the twelfth key otherwise.
        if (ddlAfter10th.SelectedValue == "Diploma")
        {
            HT.Add("DiplomaResultStatus", ddlResultStatus.SelectedValue);
        }
        else
        {
            HT.Add("TwelveResultStatus", ddlResultStatus.SelectedValue);
        }
        // The procedure's return value decides the outcome: a positive number is the new
        // registration number, -1 means the registration already exists, and any other value is
        // treated as failure.
        int Ids = ws.GetExecuteQueryWithReturnID("USP_tblRegistrationOnline", HT);
        if (Ids > 0)
        {
            // Kept in ViewState for printing and the payment customer field, and in Session for
            // other pages.
            this.ViewState["RegnNo"] = Ids;
            Session["RegnNo"] = Ids;
            
            // Response.Write puts this script into the response ahead of the page markup, so the
            // alert still appears if the page renders. It is lost if ReDirectToPay redirects.
            Response.Write("<script type='text/javascript'>alert('Registration Successful Your Registration No is=" + Ids + "')</script>");            
            // Must precede ReDirectToPay, which builds the transaction ID from Session["RegId"].
            GetRegistrationID(Ids);
            SendSMS(Ids.ToString(), txtFirstName.Text.ToString().Trim() + " " + txtLastName.Text.ToString().Trim(), txtContactNo.Text.ToString().Trim(), txtFatherName.Text.ToString().Trim(), ddlClass.SelectedItem.Text);
            ReDirectToPay();
        }
        else if (Ids == -1)
        {
            // A duplicate leaves ViewState["RegnNo"] unset, so btnSave_Click's later ViewState
            // read throws and is reported through ShowMessage.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Registration Already Exists');", true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Registration not Successful');", true);
        }
        ws = null;
        HT = null;
    }
    /// <summary>
    /// Prepares payment for the current registration. It loads the gateway credentials, copies them
    /// and a new transaction ID into Session, and then redirects to the gateway transaction page.
    /// For any other gateway it logs the fee through SaveFeeT and redirects to the success page. A
    /// zero or negative charge writes the error text instead.
    /// </summary>
    public void ReDirectToPay()
    {
        // Session["CoKls"] can be an int or a decimal at this point; ToString then Convert.ToInt32
        // accepts whole values of either. For example, 500m becomes "500" and then 500.
        RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());
        if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)
        {
            GetOnlineCredentials();
            Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
            // RegId comes from GetRegistrationID; if that lookup found no row, this ToString call
            // throws.
            Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
            Session["CusVar"] = txtFirstName.Text.ToString() + " " + this.ViewState["RegnNo"].ToString();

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
                // GateWay is only assigned when GetOnlineCredentials finds a row for the branch.
                if (GateWay.ToString() == "AIRPAY")
                {
                    Response.Redirect("~/airpay/transaction.aspx");
                }
                else
                {
                    // The fee log is written before the redirect, because the redirect ends the
                    // request.
                    SaveFeeT();
                    Response.Redirect("~/RegSuccess.aspx");
                }
            }
            // Reached only when neither redirect ran, since both Redirect calls end the request by
            // throwing.
            Session["MTxtID"] = null;
            Session["Month"] = null;
        }
        else
        {
            Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
        }
    }

    /// <summary>
    /// Sends the registration message when the template row allows it. It loads the template for
    /// ShortCode RegSms and the current FY, fills the placeholders and issues an HTTP GET to the
    /// resulting URL. There is no handler here, so a service or HTTP failure propagates to
    /// SaveStudent before ReDirectToPay runs.
    /// </summary>
    private void SendSMS(string AdmnID, string StuName, string MobileNo, string Fname, string Class)
    {

        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataSet ds = new DataSet();
        HT.Add("Identity", "GetDataForMessageSending");
        HT.Add("ShortCode", "RegSms");
        HT.Add("FY", Session["FY"]);
        ds = ws.GetDataset("USP_mstMessageTemplate", HT);
        // The DataSet must contain two tables or this index throws. The renamed second table is
        // not read again in this method.
        DataTable dt1 = ds.Tables[1];
        ds.Tables[1].TableName = "RegnNoData";
        // Sending requires a template row, RegistrationSMS exactly equal to "Yes", and a non-empty
        // mobile number.
        if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["RegistrationSMS"].ToString() == "Yes" && MobileNo != "")
        {
            string URL = ds.Tables[0].Rows[0]["WhatsappUrl"].ToString();
            string MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
            string peid = ds.Tables[0].Rows[0]["peid"].ToString();
            string templateid = ds.Tables[0].Rows[0]["templateid"].ToString();

            // Replace substitutes every occurrence of each placeholder, so a template that uses
            // [SNAME] twice gets the name twice.
            MessageMatter = MessageMatter.Replace("[CLASS]", Class);
            MessageMatter = MessageMatter.Replace("[SNAME]", StuName);
            MessageMatter = MessageMatter.Replace("[FNAME]", Fname);
            MessageMatter = MessageMatter.Replace("[REGNO]", AdmnID);
            // Non-digit characters are stripped and the rest is parsed as Int64, which drops
            // leading zeros. For example, "098-765 4321" becomes "0987654321" and then 987654321.
            // Input with no digits leaves an empty string, which Convert.ToInt64 rejects with
            // FormatException.
            URL = URL.Replace("[mob]", Convert.ToInt64(new string(MobileNo.Where(char.IsDigit).ToArray())).ToString());
            // Only the message text is URL-encoded. The other substituted values go into the URL
            // as they are.
            URL = URL.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));
            URL = URL.Replace("[peid]", peid);
            URL = URL.Replace("[templateid]", templateid);

            HttpWebResponse response1 = null;
            ServicePointManager.Expect100Continue = true;
            // This sets process-wide defaults on ServicePointManager, so every later outgoing
            // request in the application uses them.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The response body is ignored; only a failing status or connection error has any
            // effect, by throwing.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            response1 = (HttpWebResponse)request.GetResponse();
            response1.Close();
        }
        ws = null;
        HT = null;
        ds = null;
    }

    /// <summary>
    /// Asks USP_DOB_InWords for an age text for the entered birth date and the session FY, and
    /// stores the age column in a hidden field. An unparsable date or a service error is swallowed
    /// and leaves the field unchanged.
    /// </summary>
    protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                DataTable dt = new DataTable();
                HT.Add("FY", Session["FY"]);
                // The date is normalised to dd/MM/yyyy text before it is sent, matching the format
                // used in SaveStudent.
                HT.Add("DBODate", Convert.ToDateTime(txtDateOfBirth.Text.ToString()).ToString("dd/MM/yyyy"));
                dt = ws.GetTable("USP_DOB_InWords", HT);
                if (dt.Rows.Count > 0)
                {
                    hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                }
                ws = null;
                HT = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
        }


    }

    
    /// <summary>
    /// Clears the form, hides the save and print buttons and rebinds the class list for the current
    /// branch.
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
    /// Walks the posted form keys, looks each one up as a control ID on the page and blanks matched
    /// text boxes and dropdowns. Keys that do not resolve to a control are skipped. Afterwards it
    /// restores the salute defaults and selects male.
    /// </summary>
    void Clear()
    {
        // Only controls whose values were posted in this request are visited; disabled controls,
        // for example, post nothing and keep their contents.
        foreach (string ctrl in Request.Form)
        {
            Control c = this.Page.FindControl(ctrl);
            if (c is System.Web.UI.WebControls.TextBox)
            {
                TextBox t = (TextBox)c;
                t.Text = string.Empty;
            }
            else if (c is System.Web.UI.WebControls.DropDownList)
            {
                DropDownList t = (DropDownList)c;
                // SelectedIndex -1 clears the selection, so the list shows its first item, which
                // is Select for the bound lists.
                t.SelectedIndex = -1;
            }
        }

        // Same FindByText rule as on first load: a missing "Mr." or "Mrs." item makes this
        // assignment throw.
        ddlFather.Items.FindByText("Mr.").Selected = true;
        ddlMother.Items.FindByText("Mrs.").Selected = true;

        rbMale.Checked = true;
        rbFemale.Checked = false;
    }

    /// <summary>
    /// Copies the father's mobile into the SMS alert box each time the number changes, overwriting
    /// any manual entry.
    /// </summary>
    protected void txtFatherMobNo_TextChanged(object sender, EventArgs e)
    {
        txtSMSALERT.Text = txtFatherMobNo.Text;
    }
    /// <summary>
    /// Only the class list follows the new branch here.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
    }
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The message is placed inside a single-quoted JavaScript alert and registered under the key
    /// Confirmation. ScriptManager registers a given type and key only once per request, so a
    /// second call in the same request does not add a second alert.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    /// <summary>
    /// Fills ddlBranchID for the session FY. Unlike the other lists it has no Select row, so its
    /// first branch is selected automatically. The binding of classes, sections and the charge
    /// depends on that default.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "BindBranch");
            HT.Add("FY", Session["FY"]);
            dt = ws.GetTable("USP_tblRegistrationOnline", HT);
            // An exception here is swallowed, leaving the branch list empty, so later
            // SelectedValue reads return an empty string.
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataTextField = "FullName";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    #region File
    /// <summary>
    /// Uploads one posted file to the FTP location in appSettings and returns the stored path. The
    /// name is a random 50-character prefix followed by the client file name, which keeps repeated
    /// names from colliding. For example, photo.jpg becomes FtpFolderDoc + 50 random characters +
    /// "photo.jpg". Phototype must match one of the twelve names below; SaveStudent only passes
    /// those.
    /// </summary>
    protected string FTPUpload(string Phototype)
    {
        string FtpUrl = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
        string FtpUser = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
        string FtpPass = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
        string FtpFolder = System.Configuration.ConfigurationManager.AppSettings["FtpFolder"];
        string FtpFolderDoc = System.Configuration.ConfigurationManager.AppSettings["FtpFolderDoc"];
        string fullName = FtpUrl;
        // The random prefix comes from GetRandomAlphanumericString, which draws from the
        // cryptographic random generator.
        string fileName = GetRandomAlphanumericString(50);
        string fileNameNew = string.Empty;
        System.IO.Stream fileToUpload = null;
        byte[] fileLenght = null;

        // Each branch selects one upload control, taking its bare file name, its input stream and
        // its full contents as a byte array.
        if (Phototype == "Student")
        {
            fileNameNew = Path.GetFileName(file_upload.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_upload;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_upload.FileBytes;
        }

        if (Phototype == "Father")
        {
            fileNameNew = Path.GetFileName(file_father.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_father;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_father.FileBytes;
        }

        if (Phototype == "Mother")
        {
            fileNameNew = Path.GetFileName(file_mother.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_mother;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_mother.FileBytes;
        }

        if (Phototype == "Gaurdian")
        {
            fileNameNew = Path.GetFileName(file_Gaurdiaan.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Gaurdiaan;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Gaurdiaan.FileBytes;
        }
        if (Phototype == "Doc1")
        {
            fileNameNew = Path.GetFileName(file_Doc1.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc1;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc1.FileBytes;
        }
        if (Phototype == "Doc2")
        {
            fileNameNew = Path.GetFileName(file_Doc2.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc2;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc2.FileBytes;
        }
        if (Phototype == "Doc3")
        {
            fileNameNew = Path.GetFileName(file_Doc3.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc3;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc3.FileBytes;
        }
        if (Phototype == "Doc4")
        {
            fileNameNew = Path.GetFileName(file_Doc4.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc4;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc4.FileBytes;
        }
        if (Phototype == "Doc5")
        {
            fileNameNew = Path.GetFileName(file_Doc5.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc5;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc5.FileBytes;
        }
        if (Phototype == "Doc6")
        {
            fileNameNew = Path.GetFileName(file_Doc6.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc6;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc6.FileBytes;
        }
        if (Phototype == "Doc7")
        {
            fileNameNew = Path.GetFileName(file_Doc7.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc7;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc7.FileBytes;
        }
        if (Phototype == "Doc8")
        {
            fileNameNew = Path.GetFileName(file_Doc8.FileName);
            System.Web.UI.WebControls.FileUpload FlUploadFile = file_Doc8;
            fileToUpload = FlUploadFile.PostedFile.InputStream;
            fileLenght = file_Doc8.FileBytes;
        }

        try
        {
            // The target URL is the configured FTP base, then the document folder, then the
            // generated file name, joined with no separator added.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(FtpUrl + FtpFolderDoc + fileName + fileNameNew);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(FtpUser, FtpPass);
            // ContentLength is set to the exact file size taken from FileBytes.
            request.ContentLength = fileLenght.Length;
            request.UsePassive = true;
            request.UseBinary = true;
            request.ServicePoint.ConnectionLimit = fileLenght.Length;
            request.EnableSsl = false;
            // The request stream is disposed before GetResponse, which completes the upload on the
            // server side.
            using (Stream requestStream = request.GetRequestStream())
            {
                CopyStream(fileToUpload, requestStream, fileLenght);
            }

            // Reading the response confirms the transfer. A server refusal surfaces as a
            // WebException, which is handled below.
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                response.Close();
            }
        }
        catch (WebException ex)
        {
            // FTP errors are rethrown as a plain Exception that carries the server's status text,
            // and SaveStudent passes that on to its caller.
            throw new Exception((ex.Response as FtpWebResponse).StatusDescription);
        }
        // The value saved in the database excludes the FTP base URL, so the base can change in
        // configuration without touching stored rows.
        return FtpFolderDoc + fileName + fileNameNew;
    }
    /// <summary>
    /// Returns length characters drawn from the 62 ASCII letters and digits. It is used for upload
    /// name prefixes (50 characters) and transaction suffixes (10 characters).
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
    /// Each output character uses 8 random bytes read as a UInt64 and reduced modulo the number of
    /// distinct characters. Duplicates in characterSet are removed first, so repeating a character
    /// does not make it more likely. A length of zero returns an empty string.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // The buffer is length * 8 bytes, so this cap keeps that multiplication inside the int
        // range.
        if (length > int.MaxValue / 8) // 268,435,455
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Distinct keeps first-occurrence order, so the index mapping is stable for a given set.
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        // All bytes are requested in one call and then consumed 8 per character.
        var bytes = new byte[length * 8];
        var result = new char[length];
        using (RNGCryptoServiceProvider cryptoProvider = new RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }
        for (int i = 0; i < length; i++)
        {
            // For example, with 62 characters a value of 125 gives 125 % 62 = 1, which selects
            // 'B'.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }

    /// <summary>
    /// Rewinds input and copies it to output using the supplied array as the read buffer. The array
    /// passed in is the file's own bytes, so it gets overwritten with the same data read back from
    /// the stream.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        // Rewinding starts the copy at the first byte regardless of any earlier read position. It
        // requires a seekable input stream.
        input.Position = 0;
        byte[] buffer = filelenght;
        int read;
        // Read returns 0 at end of stream, which ends the loop. A file as large as the buffer is
        // normally copied in one pass.
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }
    #endregion

    /// <summary>
    /// Loads licence details into the header labels from the first table, and the financial years
    /// from the second. Only the year that sorts highest is kept in ddlFY. Errors are shown through
    /// ShowMessage rather than swallowed.
    /// </summary>
    private void BindFinancialYear()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            HT.Add("Identity", "GetFY");
            ds = ws.GetDataset("USP_Login", HT);
            // Both LicenceTo labels receive the same column; the second label line shows the
            // contact number.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblBranchName.Text = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblLicenceTo.Text = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblAddress.Text = ds.Tables[0].Rows[0]["LicenceAddress"].ToString();
                lblAddress2.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
            }
            if (ds.Tables[1].Rows.Count > 0)
            {
                // Ordering uses the FY column values themselves, so a string column sorts by text.
                // For example, "2024-25" comes after "2023-24".
                var sortedRows = (from row in ds.Tables[1].AsEnumerable() orderby row["FY"] descending select row);
                // Take(1) leaves a single year, so the user cannot pick another one.
                // CopyToDataTable would throw on an empty sequence, which the row-count check
                // prevents.
                dt = (sortedRows.Take(1)).CopyToDataTable();
                ddlFY.DataSource = dt;
                ddlFY.DataTextField = "FY";
                ddlFY.DataValueField = "ID";
                ddlFY.DataBind();
            }
            ws = null;
            HT = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void ddlbranchnew_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
    }
    /// <summary>
    /// Reads the Regular-fee gateway settings for the selected branch from USP_Parent into the
    /// instance fields. With no row, the fields keep their prior values for this request, which for
    /// a new page instance means null.
    /// </summary>
    private void GetOnlineCredentials()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "GetOnlineCredentials");
            HT.Add("FeeType", "Regular");
            HT.Add("BranchID", ddlBranchID.SelectedValue.ToString());
            dt = ws.GetTable("USP_Parent", HT);
            // Only the first row is used when several are returned.
            if (dt.Rows.Count > 0)
            {
                MerchantId = dt.Rows[0]["MerchantId"].ToString();
                Username = dt.Rows[0]["Username"].ToString();
                Password = dt.Rows[0]["Password"].ToString();
                APIkey = dt.Rows[0]["APIkey"].ToString();
                SUCCESS_URL = dt.Rows[0]["SUCCESS_URL"].ToString();
                OnlinePayActive = dt.Rows[0]["OnlinePayActive"].ToString();
                PrivateKey = dt.Rows[0]["Private_Key"].ToString();
                // Uppercased so that the gateway comparison in the payment setup does not depend
                // on stored casing.
                GateWay = dt.Rows[0]["PaymentGateWay"].ToString().ToUpper();
            }
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Reads the registration charge for the selected branch and FY. It stores the charge as an int
    /// in Session["CoKls"] and as text in the hdrganmt hidden field for the client side. With no
    /// row both are left unchanged.
    /// </summary>
    private void GetRegistrationAmount()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "GetREGISTRATIONamount");
            HT.Add("BranchID", ddlBranchID.SelectedValue);
            HT.Add("fy", ddlFY.SelectedValue);
            dt = ws.GetTable("USP_tblRegistrationOnline", HT);
            if (dt.Rows.Count > 0)
            {
                // A fractional or non-numeric stored charge makes Convert.ToInt32 throw, and
                // ShowMessage reports it.
                Session["CoKls"] = Convert.ToInt32(dt.Rows[0]["RegistrationCharge"].ToString());
                hdrganmt.Value = dt.Rows[0]["RegistrationCharge"].ToString();
            }

            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Looks up the row ID of the new registration by branch, FY text and registration number in
    /// USP_tblRegistration. The result becomes Session["RegId"], which the transaction ID and
    /// SaveFeeT both need.
    /// </summary>
    private void GetRegistrationID(int Ids)
    {
        try
        {
            int RegnNo = Ids;
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "GetRegistrationID");
            HT.Add("BranchID", ddlBranchID.SelectedValue);
            // ListItem.ToString returns the item's Text, so the FY label is sent here rather than
            // its ID.
            HT.Add("fy", ddlFY.SelectedItem.ToString());
            HT.Add("RegnNo", RegnNo);
            dt = ws.GetTable("USP_tblRegistration", HT);
            if (dt.Rows.Count > 0)
            {
                // With no matching row, Session["RegId"] keeps any earlier value from the same
                // session.
                Session["RegId"] = Convert.ToInt32(dt.Rows[0]["ID"].ToString());
            }
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Saves only when the entered amount is at least the configured charge. The entered amount
    /// then becomes the charge used for payment. For example, with a charge of 500, entering 600
    /// saves and pays 600, while entering 400 shows the mandatory-fields alert.
    /// </summary>
    protected void btnProPay_Click()
    {
        try
        {
            // A blank or non-numeric amount makes Convert.ToInt32 throw, and the handler below
            // reports it.
            if (Convert.ToInt32(Session["CoKls"].ToString()) <= Convert.ToInt32(txtAmountPay.Text.ToString()))
            {
                // Overwrites the configured charge, so ReDirectToPay inside SaveStudent bills the
                // entered amount.
                Session["CoKls"] = Convert.ToInt32(txtAmountPay.Text.ToString());
                SaveStudent();
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('Please Fill All the Mandatory Fileds')</script>");
                ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "setFiledSet('1');", true);
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Lets the redirect inside SaveStudent finish instead of being shown as an error.
            throw;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Does the same amount check and save as btnProPay_Click, then repeats the payment setup
    /// itself. It catches every exception, including a redirect's ThreadAbortException, and writes
    /// the exception text into an alert script.
    /// </summary>
    public void ProToSave()
    {
        try
        {
            if (Convert.ToInt32(Session["CoKls"].ToString()) <= Convert.ToInt32(txtAmountPay.Text.ToString()))
            {
                Session["CoKls"] = Convert.ToInt32(txtAmountPay.Text.ToString());
                SaveStudent();

                // SaveStudent has usually redirected by this point. These lines run only when it
                // returned without redirecting.
                RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());
                if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)
                {
                    GetOnlineCredentials();
                    Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
                    Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
                    Session["CusVar"] = txtFirstName.Text.ToString() + " " + this.ViewState["RegnNo"].ToString();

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
                        }
                    }
                    Session["MTxtID"] = null;
                    Session["Month"] = null;
                }
                else
                {
                    Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
                }
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('Please Fill All the Mandatory Fileds')</script>");
                ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "setFiledSet('1');", true); 
            }
        }
        catch (Exception ex)
        {
            // The exception's full ToString text is concatenated into the script without quotes.
            Response.Write("<script type='text/javascript'>alert(" + ex + ")</script>");
            ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "setFiledSet('1');", true); 
        }
    }

    /// <summary>
    /// Records a payment log row in USP_tblRegistration with the SaveLog identity. It sends the
    /// registration ID, today's date, the rounded charge, the transaction ID and the gateway keys
    /// from Session. Nothing is written when RegId is missing, and errors are swallowed.
    /// </summary>
    private void SaveFeeT()
    {
        try
        {
            string MyDate = DateTime.Now.ToString("dd/MM/yyyy");
            // RegId is set by GetRegistrationID.
            if (Session["RegId"] != null && Session["RegId"] != "")
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();
                HT.Add("RegId", Session["RegId"].ToString());
                HT.Add("ReciptDate",MyDate.ToString());
                // Rounds to whole units; for example "499.6" becomes 500 and "500" stays 500.
                HT.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                HT.Add("Identity", "SaveLog");
                // The transaction ID must still be in Session, so callers clear it only after this
                // method returns.
                HT.Add("Mihpayid", Session["MTxtID"].ToString());
                HT.Add("PrivateKey", Session["PrivateKey"].ToString());
                HT.Add("MerchantId", Session["MerchantId"].ToString());
                ws.GetExecuteQueryWithReturnID("USP_tblRegistration", HT);
                ws = null;
                HT = null;
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Builds a signed payment request URL, appends it to a daily log file with the password
    /// masked, and redirects the current response to it. The client code is Base64-encoded and then
    /// URL-encoded. The signature is an HMAC-SHA512 over selected fields, keyed with HesReq.
    /// </summary>
    public static void TransferFundAtom(string MerchantLogin, string MerchantPass, string MerchantDiscretionaryData, string ProductID, string ClientCode, string CustomerAccountNo, string TransactionType, string TransactionAmount, string TransactionCurrency, string TransactionServiceCharge, string TransactionID, string TransactionDateTime, string CustVar, string HesReq, string RedirectUrl)
    {
        // The currency argument is replaced, so every request built here is in INR.
        TransactionCurrency = "INR";
        string successful = null;
        string api = "001";
        string RequestEncdata = null;
        string redirectionPST = null;
        string ru = RedirectUrl;
        try
        {
            // ClientCode is UTF-8 encoded, Base64-encoded and then URL-encoded, since Base64
            // output can contain '+', '/' and '='.
            byte[] encData_byte = System.Text.Encoding.UTF8.GetBytes(ClientCode);
            api = Convert.ToBase64String(encData_byte);
            RequestEncdata = System.Web.HttpUtility.UrlEncode(api);

            // Placeholders sit directly after each key=, and every replacement appends '&', which
            // produces key=value& pairs. The signature is the only value without a trailing '&'.
            successful = System.Configuration.ConfigurationManager.AppSettings["AtomPaymentUrl"] + "?login=[MerchantLogin]pass=[MerchantPass]ttype=[TransactionType]prodid=[ProductID]amt=[TransactionAmount]txncurr=[TransactionCurrency]txnscamt=[TransactionServiceCharge]clientcode=[ClientCode]txnid=[TransactionID]date=[TransactionDateTime]custacc=[CustomerAccountNo]udf9=[CustomVar]ru=[ru]signature=[signature]";
            successful = successful.Replace("[MerchantLogin]", MerchantLogin + "&");
            successful = successful.Replace("[MerchantPass]", MerchantPass + "&");
            successful = successful.Replace("[TransactionType]", TransactionType + "&");
            successful = successful.Replace("[ProductID]", ProductID + "&");
            successful = successful.Replace("[TransactionAmount]", TransactionAmount + "&");
            successful = successful.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            successful = successful.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
            // The encoded client code is substituted, not the raw parameter.
            successful = successful.Replace("[ClientCode]", RequestEncdata + "&");
            successful = successful.Replace("[TransactionID]", TransactionID + "&");
            successful = successful.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            successful = successful.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            successful = successful.Replace("[CustomVar]", CustVar + "&");
            successful = successful.Replace("[ru]", ru + "&");

            // The signed string is login, password, type, product, transaction ID, amount and
            // currency concatenated with no separators, in that order. The receiving side has to
            // rebuild it in exactly the same order for the signature to match.
            string hashingString = HesReq.ToString().Trim();
            string hashResult = "";
            string Str = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID + TransactionAmount + TransactionCurrency;
            byte[] HashAddr = System.Text.Encoding.UTF8.GetBytes(hashingString);
            byte[] HashResult = new HMACSHA512(HashAddr).ComputeHash(System.Text.Encoding.UTF8.GetBytes(Str));
            hashResult = byteToHexString(HashResult).ToLower();
            successful = successful.Replace("[signature]", hashResult);
            // The masked copy is made by replacing the exact pass=value& segment, so only the log
            // line hides the password; the redirect URL still carries it.
            string logLine = successful.Replace("pass=" + MerchantPass + "&", "pass=****&");
            string path = "C:\\\\logs";
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            // One log file per day, named in dd-MM-yy form. For example, 5 March 2024 gives
            // 05-03-24.txt.
            path = path + "\\" + System.DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!System.IO.File.Exists(path))
            {
                System.IO.File.Create(path).Dispose();
            }
            using (StreamWriter sw = System.IO.File.AppendText(path))
            {
                sw.WriteLine(logLine + " " + System.DateTime.Now.ToString());
                sw.Flush();
                sw.Close();
            }
            // Redirect without false ends the response with ThreadAbortException, which the catch
            // below rethrows.
            System.Web.HttpContext.Current.Response.Redirect(successful);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Converts bytes to uppercase hex, two characters per byte. For example, 0x0A gives v = 10,
    /// which is below 16, so '0' is written and then "A", making "0A"; 255 gives "FF".
    /// </summary>
    public static string byteToHexString(byte[] byData)
    {
        StringBuilder sb = new StringBuilder((byData.Length * 2));
        for (int i = 0; (i < byData.Length); i = (i + 1))
        {
            // Masking with 255 keeps v in 0..255 so the padding test applies per byte.
            int v = (byData[i] & 255);
            if ((v < 16))
            {
                sb.Append('0');
            }
            sb.Append(v.ToString("X"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Forwards to btnProPay_Click, which takes no event arguments.
    /// </summary>
    protected void btnpayFee_Click(object sender, EventArgs e)
    {
         btnProPay_Click();
    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {
       
    }
    /// <summary>
    /// A class change rebinds both dependent lists, since each sends the class as ClassType.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindStream();
        BindClasss();
    }
    protected void ddlClasss_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Adds the years 1990 through 2025 inclusive, 36 entries, to each of the five year-of-passing
    /// lists.
    /// </summary>
    protected void Year()
    {
        for (int i = 1990; i <= 2025; i++)
        {
            txt10thYearOfPass.Items.Add(i.ToString());
            txt12thYearOfP.Items.Add(i.ToString());
            txtDplYop.Items.Add(i.ToString());
            txtGRYearop.Items.Add(i.ToString());
            txtOTYearOP.Items.Add(i.ToString());
        }
    }
    /// <summary>
    /// Rebinds the present-address cities for the newly chosen state.
    /// </summary>
    protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindCity();
    }
    protected void ddlpState_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Fills ddlArea from the mstbindarea query with a Select row. This list uses the AreaName
    /// column instead of FullName, so the placeholder row writes that column.
    /// </summary>
    private void BindPresentArea()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstbindarea");
            dt = ws.GetTable("USP_masterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["AreaName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlArea.DataSource = dt;
            ddlArea.DataTextField = "AreaName";
            ddlArea.DataValueField = "ID";
            ddlArea.DataBind();
            ws = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// When checked, copies the present address into the permanent fields and disables them so they
    /// cannot be edited apart from it. Unchecking re-enables the fields but leaves the copied
    /// values in place.
    /// </summary>
    protected void chkSameAdd_CheckedChanged(object sender, EventArgs e)
    {
        if (chkSameAdd.Checked)
        {
            txtpaddress.Text = txtPresentaddress.Text.ToString().Trim();
            // The city is copied before the state, and neither list is rebound, so ddlpCity must
            // already contain the selected city value.
            ddlpCity.SelectedValue = ddlCity.SelectedValue;
            ddlpState.SelectedValue = ddlState.SelectedValue;
            txtPpincode.Text = txtPincode.Text;
            txtpaddress.Enabled = false;
            ddlpCity.Enabled = false;
            ddlpState.Enabled = false;
            txtPpincode.Enabled = false;
        }
        else
        {
            txtpaddress.Enabled = true;
            ddlpCity.Enabled = true;
            ddlpState.Enabled = true;
            txtPpincode.Enabled = true;
        }
        // Runs the page's setFiledSet script with '2' after this postback.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "setFiledSet('2');", true);    
    }
}
