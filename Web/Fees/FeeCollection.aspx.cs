using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Text;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using System.Configuration;
using MySqlConnector;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

public partial class Fees_FeeCollection : System.Web.UI.Page
{
    /// <summary>
    /// Crystal Reports document shared by two methods: btnReceiveAndPrint_Click loads a receipt
    /// report into it and exports it, and CrystalReportViewer1_Unload closes it, disposes it and
    /// sets the field to null.
    /// </summary>
    ReportDocument rpt = new ReportDocument();
    /// <summary>
    /// Comma-joined month texts that TakeFee collects and then shortens to a first-last range.
    /// SendSMS reads it later in the same request to fill the [FMONTH] placeholder. Each request
    /// builds a new page object, so the field always starts empty.
    /// </summary>
    string FeeMonthNames = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request with no UserID in session is sent to the login page. With one, setup runs only
        // on the first GET, because postbacks rely on the control state and ViewState that the
        // framework restores.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                // Must run before the test below. It stores the branch's TransportFeeType in
                // ViewState, and only the value "I" opens the page. If no row comes back or the
                // call fails, the key stays null. Convert.ToString turns that null into an empty
                // string, so the page shows the common-mode denial.
                transportCheckPermission();
                if (Convert.ToString(ViewState["TransportFeeType"]) == "I")
                {
                    // The receipt list starts at page 1. BindMainGrid reads this key whenever
                    // txtPageNo is blank or "0".
                    ViewState["PageNumber"] = 1;
                    // Admins get every permission flag set to "True" without a lookup. USER
                    // accounts go through CheckPermission. Any other user type matches neither
                    // branch, and none of the setup below runs for it.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        ViewState["UADD"] = "True";
                        ViewState["UDELETE"] = "True";
                        ViewState["UEDIT"] = "True";
                        ViewState["UPRINT"] = "True";
                        ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;
                        // The date is written day/month/year with the invariant culture, so '/'
                        // stays a literal slash. txtSerachDate and txtDate are later passed to the
                        // stored procedures as plain text.
                        txtSerachDate.Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // BindBranch must run before BindMainGrid, which sends
                        // ddlSerachBranch.SelectedValue as the branch filter.
                        BindBranch();
                        BindMainGrid();
                        BindMonth();
                        BindBank();
                        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // Looks up the ReceiptEdit setting. Both of its outcomes leave txtDate
                        // enabled, so the receipt date stays editable.
                        CheckReciptEdit();
                        // The fee grid is emptied so that no lines show before a student is bound
                        // and calculated.
                        grdShowFee.DataSource = null;
                        grdShowFee.DataBind();
                        lblSearchMeassage.Style.Add("display", "none");
                        POPCancelForm.Style.Add("display", "none");
                        // A link with Value=AddNew opens the collection popup at once. If it also
                        // carries ADMNO, that student is bound, and the admission box is filled to
                        // match the info labels.
                        if (Request.QueryString["Value"] == "AddNew")
                        {
                            light.Style.Add("display", "block");
                            fade.Style.Add("display", "block");
                            if (Request.QueryString["ADMNO"] != null && Request.QueryString["ADMNO"] != "")
                            {
                                BindStudentInfo(Request.QueryString["ADMNO"].ToString());
                                txtAdmnNo.Text = Request.QueryString["ADMNO"].ToString();
                            }
                        }
                    }

                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Fills the UADD, UDELETE, UEDIT, UPRINT and UVIEW flags from the user's
                        // rights on the Transport Fees menu. A missing row or an error sets all
                        // five to "False".
                        CheckPermission();
                        // For a USER, only the view right opens the page. The add, edit, delete
                        // and print rights are checked again at each action.
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            // Without the invariant culture, the '/' in this format is replaced by
                            // the current culture's date separator.
                            txtSerachDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                            BindBranch();
                            BindMainGrid();
                            BindMonth();
                            BindBank();
                            txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                            CheckReciptEdit();
                            grdShowFee.DataSource = null;
                            grdShowFee.DataBind();
                            lblSearchMeassage.Text = string.Empty;
                            lblSearchMeassage.Style.Add("display", "none");
                            if (Request.QueryString["Value"] == "AddNew")
                            {
                                light.Style.Add("display", "block");
                                fade.Style.Add("display", "block");
                                if (Request.QueryString["ADMNO"] != null && Request.QueryString["ADMNO"] != "")
                                {
                                    BindStudentInfo(Request.QueryString["ADMNO"].ToString());
                                    txtAdmnNo.Text = Request.QueryString["ADMNO"].ToString();
                                }
                            }
                        }
                        else
                        {
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                        }
                    }
                }
                else
                {
                    // Reached for any fee mode other than "I", including when no mode could be
                    // read.
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...(Your Tranport Fee Mode Is Common)!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }

            }
        }
        else
        {
            // The second argument ends the response, so nothing after the redirect runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    //check transport fee mode
    private void transportCheckPermission()
    {
        // Reads the transport fee mode for the session's financial year from USP_mstBranch,
        // CheckTranFeeType branch. Page_Load tests the result straight after this call.
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            // Every service call on this page follows the same pattern. A Hashtable of named
            // parameters, with "Identity" choosing the branch inside the stored procedure, is
            // handed to SmsServicesClient.GetTable or GetDataset.
            HshIn.Add("Identity", "CheckTranFeeType");
            HshIn.Add("fy", Session["FY"]);
            dt = objSMS.GetTable("USP_mstBranch", HshIn);

            if (dt.Rows.Count > 0)
            {
                // Only the first row is read. The mode is kept in ViewState so Page_Load can test
                // it in the same request.
                ViewState["TransportFeeType"] = dt.Rows[0]["TransportFeeType"].ToString();
            }
            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Errors go to the search label and do not stop the page. Since ViewState then holds
            // no mode, Page_Load treats this as a denial.
            lblSearchMeassage.Text = ex.Message;
        }

    }

    //check levels of Permission
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            // Passes the session's user name and password to USP_login together with the fixed
            // menu name "Transport Fees". The returned row carries one flag per right.
            HshIn.Add("Identity", "CheckPermission");
            HshIn.Add("UserName", Session["UserName"]);
            HshIn.Add("Password", Session["Password"]);
            HshIn.Add("MenuName", "Transport Fees");
            dt = objSMS.GetTable("USP_login", HshIn);

            if (dt.Rows.Count > 0)
            {
                // Each flag is stored as the text the procedure returns. Every later check
                // compares against the exact string "True", so any other text counts as no right.
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No row means no rights. Every flag is set to "False", so later ToString calls on
                // these keys find a value.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A failed call falls back to the same all-"False" state as an empty result, so a
            // service error denies every action.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Fills the branch dropdown of the student edit panel (ddlBranchIDs), showing ShortCode and
    /// keeping ID as the value. Unlike BindBranch it sends no financial year and adds no "Select"
    /// row, so the first branch in the result is selected by default.
    /// </summary>
    private void BindBranchs()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindBranch");
            HshIn.Add("UserID", Session["Userid"].ToString());

            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);
            ddlBranchIDs.DataTextField = "ShortCode";
            ddlBranchIDs.DataValueField = "ID";
            ddlBranchIDs.DataSource = dt;
            ddlBranchIDs.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads school drivers into ddlPvtdriver, the same dropdown that BindPvtDriver fills with
    /// private drivers, so whichever runs last decides the list. A "Select" row with ID 0 is
    /// inserted at index 0.
    /// </summary>
    private void BindSchDriver()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindSchDriver");

            dt = objSMS.GetTable("USP_mstDriver", HshIn);

            // NewRow uses the columns that USP_mstDriver returned. If EmpName or ID is missing,
            // the assignment throws and ShowMessage shows the error as an alert.
            DataRow dr = dt.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlPvtdriver.DataSource = dt;
            ddlPvtdriver.DataTextField = "EmpName";
            ddlPvtdriver.DataValueField = "ID";
            ddlPvtdriver.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Unlike most loaders here, errors come back as a browser alert through ShowMessage
            // rather than as label text.
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Lists the classes of one branch for the edit panel. btnEdit_Click passes the value of
    /// ddlBranchIDs, so BindBranchs has to bind first.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindClass");
            HshIn.Add("BranchID", BranchID);
            dt = objSMS.GetTable("USP_masterBindData", HshIn);

            // The "Select" placeholder with ID "0" sits at index 0, so an untouched selection
            // posts 0. UpdateStudent converts that value with Convert.ToInt32.
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlClasses.DataSource = dt;
            ddlClasses.DataTextField = "Class";
            ddlClasses.DataValueField = "ID";
            ddlClasses.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Section list for the edit panel. It uses the generic mstBindDD branch, where TableName picks
    /// the master list, and each returned row carries FullName and ID.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Section");

            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlSections.DataSource = dt;
            ddlSections.DataTextField = "FullName";
            ddlSections.DataValueField = "ID";
            ddlSections.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Category list for the edit panel from mstBindDD with TableName "Category", headed by the
    /// same "Select"/0 row.
    /// </summary>
    private void BindCategory()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Category");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataSource = dt;
            int Count = dt.Rows.Count;
            ddlCategory.DataTextField = "FullName";
            ddlCategory.DataValueField = "ID";
            ddlCategory.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Religion list for the edit panel. Its "Select" row carries ID 0, which UpdateStudent sends
    /// as ReligionID when nothing is picked.
    /// </summary>
    private void BindReligion()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Religion");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlReligionID.DataSource = dt;
            int Count = dt.Rows.Count;
            ddlReligionID.DataTextField = "FullName";
            ddlReligionID.DataValueField = "ID";
            ddlReligionID.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads private drivers into ddlPvtdriver with the BindPvtDriver branch of USP_mstDriver.
    /// btnEdit_Click and ddlTransportMode_SelectedIndexChanged call it for any transport mode
    /// except "School".
    /// </summary>
    private void BindPvtDriver()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindPvtDriver");

            dt = objSMS.GetTable("USP_mstDriver", HshIn);

            DataRow dr = dt.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlPvtdriver.DataSource = dt;
            ddlPvtdriver.DataTextField = "EmpName";
            ddlPvtdriver.DataValueField = "ID";
            ddlPvtdriver.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Admission category list for the edit panel. UpdateStudent sends its value through
    /// Convert.ToInt32, so the "Select" row posts 0.
    /// </summary>
    private void BindAdmissionCategory()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "AdmissionCategory");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlAdmissionCategory.DataSource = dt;
            int Count = dt.Rows.Count;
            ddlAdmissionCategory.DataTextField = "FullName";
            ddlAdmissionCategory.DataValueField = "ID";
            ddlAdmissionCategory.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the Salute list for the father. ClearEditStudent later selects the item whose text is
    /// "Mr.", so that item has to be in the list.
    /// </summary>
    private void BindFatherSalute()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Salute");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlFather.DataSource = dt;
            ddlFather.DataTextField = "FullName";
            ddlFather.DataValueField = "ID";
            ddlFather.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// The same Salute list, bound to the mother's dropdown. ClearEditStudent selects the item
    /// whose text is "Mrs.".
    /// </summary>
    private void BindMotherSalute()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Salute");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlMother.DataSource = dt;
            ddlMother.DataTextField = "FullName";
            ddlMother.DataValueField = "ID";
            ddlMother.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fee groups are the only mstBindDD list on this page filtered by the session's financial
    /// year.
    /// </summary>
    private void BindFeeGroup()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("TableName", "FeeGroup");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlFeeGrp.DataSource = dt;
            ddlFeeGrp.DataTextField = "FullName";
            ddlFeeGrp.DataValueField = "ID";
            ddlFeeGrp.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Stream list for the edit panel, with the "Select"/"0" head row.
    /// </summary>
    private void BindStream()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Stream");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlStream.DataSource = dt;
            ddlStream.DataTextField = "FullName";
            ddlStream.DataValueField = "ID";
            ddlStream.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Concession category list, read from the ConcCategory master table.
    /// </summary>
    private void BindConcession()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "ConcCategory");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCons.DataSource = dt;
            ddlCons.DataTextField = "FullName";
            ddlCons.DataValueField = "ID";
            ddlCons.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Pick-up and drop dropdowns are both filled from the same Route list, bound separately so
    /// that each keeps its own selection.
    /// </summary>
    private void BindPickRoute()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Route");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPickRoute.DataSource = dt;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Drop route list. It shares the Route source with BindPickRoute but fills ddlDropRoute.
    /// </summary>
    private void BindDropRoute()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Route");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlDropRoute.DataSource = dt;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Area list from the mstbindarea branch. Its rows use AreaName as the text column instead of
    /// FullName.
    /// </summary>
    private void BindPresentArea()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstbindarea");
            dt = objSMS.GetTable("USP_masterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["AreaName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlPresentarea.DataSource = dt;
            ddlPresentarea.DataTextField = "AreaName";
            ddlPresentarea.DataValueField = "ID";
            ddlPresentarea.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same area list as BindPresentArea, bound to the drop area dropdown, whose value
    /// UpdateStudent sends as PAreaID.
    /// </summary>
    private void BindDropArea()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstbindarea");
            dt = objSMS.GetTable("USP_masterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["AreaName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlDropArea.DataSource = dt;
            ddlDropArea.DataTextField = "AreaName";
            ddlDropArea.DataValueField = "ID";
            ddlDropArea.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Bus stop list for the pick-up stand, from the Busstop master table.
    /// </summary>
    private void BindPickStandRoute()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Busstop");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPickStand.DataSource = dt;
            ddlPickStand.DataTextField = "FullName";
            ddlPickStand.DataValueField = "ID";
            ddlPickStand.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same bus stop list, bound to the drop stand dropdown.
    /// </summary>
    private void BindDropStandRoute()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Busstop");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlDropStand.DataSource = dt;
            ddlDropStand.DataTextField = "FullName";
            ddlDropStand.DataValueField = "ID";
            ddlDropStand.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Sends the date of birth, with the admission ID, branch and year, to the SaveAndGetAge branch
    /// of USP_tblAdmission. The returned age column goes to hfDOBInWords and DOBW goes to txtAge,
    /// the same mapping txtDateOfBirth_TextChanged uses.
    /// </summary>
    private void CalculateAge(int id)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "SaveAndGetAge");
            HshIn.Add("ID", id);
            // Convert.ToInt32 throws on an empty or non-numeric branch value. The catch then shows
            // the message in lblMessage.
            HshIn.Add("BranchID", Convert.ToInt32(ddlBranchIDs.SelectedValue));
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("DOB", txtDateOfBirth.Text.Trim());
            dt = objSMS.GetTable("USP_tblAdmission", HshIn);
            if (dt.Rows.Count > 0)
            {
                hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                txtAge.Text = dt.Rows[0]["DOBW"].ToString();
            }

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the month rows to grdMonthName, the transport-month grid of the edit panel.
    /// ClearEditStudent calls it to reset every month checkbox, and GetData can later replace the
    /// source with the student's own month table.
    /// </summary>
    private void BindMonths()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindMonth");

            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            grdMonthName.DataSource = dt;
            grdMonthName.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Recomputes the age whenever the birth date box posts back. An empty box leaves both age
    /// fields unchanged. UpdateStudent later sends hfDOBInWords as DOBinWords and txtAge as
    /// AgeYYMMDD.
    /// </summary>
    protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
            {
                WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                Hashtable HshIn = new Hashtable();
                DataTable dt = new DataTable();
                HshIn.Add("FY", Session["FY"]);
                // The date text goes to USP_DOB_InWords without parsing, so the procedure decides
                // how it is read.
                HshIn.Add("DBODate", txtDateOfBirth.Text.Trim());
                dt = objSMS.GetTable("USP_DOB_InWords", HshIn);

                if (dt.Rows.Count > 0)
                {
                    hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                    txtAge.Text = dt.Rows[0]["DOBW"].ToString();
                }

                objSMS = null;
                HshIn = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the month checkbox list of the fee popup, using the month ID as the value.
    /// BindgrdMonthFee and TakeFee read checked items in list order, so the order the procedure
    /// returns is the order the month sequence check uses.
    /// </summary>
    private void BindMonth()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindMonth");

            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            chkMonthList.DataSource = dt;
            chkMonthList.DataTextField = "MonthName";
            chkMonthList.DataValueField = "ID";
            chkMonthList.Attributes.Add("class", "CheckBoxList");
            chkMonthList.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Bank list for non-cash payments, headed by the "Select"/"0" row.
    /// ddlMode_SelectedIndexChanged sets it to no selection when the mode is Cash.
    /// </summary>
    private void BindBank()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "mstBindDD");
            HshIn.Add("TableName", "Bank");
            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlBank.DataSource = dt;
            ddlBank.DataTextField = "FullName";
            ddlBank.DataValueField = "ID";
            ddlBank.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    //Bind Branch OnSerach panel
    private void BindBranch()
    {
        // Fills the search panel's branch dropdown for this user and year; BindMainGrid filters by
        // its selected value. Errors are swallowed, so a failed call leaves the list empty, and
        // its SelectedValue is then an empty string.
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindBranch");
            HshIn.Add("UserID", Session["Userid"].ToString());
            HshIn.Add("FY", Session["FY"].ToString());

            dt = objSMS.GetTable("Usp_MasterBindData", HshIn);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Reads the ReceiptEdit branch of Usp_MstBranchFySetting. There is no try/catch, so a service
    /// failure surfaces as an exception in Page_Load.
    /// </summary>
    private void CheckReciptEdit()
    {
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "ReceiptEdit");

        dt = objSMS.GetTable("Usp_MstBranchFySetting", HshIn);
        if (dt.Rows.Count > 0)
        {
            txtDate.Enabled = true;
        }
        else
        {
            txtDate.Enabled = true;
        }

        objSMS = null;
        HshIn = null;
        dt = null;

    }

    /// <summary>
    /// Rebinds the receipt list from the TRNSPRTGRDBND branch of USP_tblFee, using the search
    /// panel's filters and the current page. Two tables come back. Table 0 is the page of receipts,
    /// and each row carries a count column. Table 1 holds the Paid, Due and adv totals shown under
    /// the grid.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet ds = new DataSet();

            HshIn.Add("Identity", "TRNSPRTGRDBND");
            HshIn.Add("BranchID", ddlSerachBranch.SelectedValue);
            HshIn.Add("ReceiptDate", txtSerachDate.Text.Trim());
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("UserID", Session["UserID"]);
            HshIn.Add("PaymentMode", ddlPaymentType.SelectedValue);
            // Cancel is added only when the box is ticked. Otherwise the parameter is left out of
            // the call.
            if (ChkShowCancleRecord.Checked)
            {
                HshIn.Add("Cancel", 1);
            }
            // A typed page number wins over ViewState. For "3" the procedure gets 3 even if Prev
            // or Next left ViewState at 1. Non-numeric text makes Convert.ToInt32 throw, and the
            // catch shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HshIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HshIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The name or number box is sent only when it has text, and trimmed. Blank boxes add
            // no search parameter.
            if (SerachtxtNameNo.Text != null && SerachtxtNameNo.Text != string.Empty && SerachtxtNameNo.Text != "")
            {
                HshIn.Add("SearchName", SerachtxtNameNo.Text.Trim());
            }

            // The receipt or cheque number search is optional in the same way. Its trimmed text
            // goes as SearchReceiptNo.
            if (SerachtxtRcptChqNo.Text != null && SerachtxtRcptChqNo.Text != string.Empty && SerachtxtRcptChqNo.Text != "")
            {
                HshIn.Add("SearchReceiptNo", SerachtxtRcptChqNo.Text.Trim());
            }
            // The date goes both as ReceiptDate above and, when not blank, as Searchdate.
            if (txtSerachDate.Text != null && txtSerachDate.Text != string.Empty && txtSerachDate.Text != "")
            {
                HshIn.Add("Searchdate", txtSerachDate.Text.Trim());
            }

            ds = objSMS.GetDataset("USP_tblFee", HshIn);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdMain.DataSource = ds.Tables[0];
                grdMain.DataBind();
                // The first row's count is stored as the record total. btnGo_Click and
                // imgNext_Click use it to limit paging.
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
                ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"].ToString();
                lblSearchMeassage.Style.Add("display", "none");
            }
            else
            {
                // An empty table 0 is still bound, so the grid shows no rows, and the count resets
                // to 0.
                grdMain.DataSource = ds.Tables[0];
                grdMain.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            }

            // Totals come from table 1 separately. When it has no row, the three labels keep their
            // previous text.
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalgrdPiad.Text = ds.Tables[1].Rows[0]["Paid"].ToString();
                lbltotalgrdDue.Text = ds.Tables[1].Rows[0]["Due"].ToString();
                lbltotalgrdAdv.Text = ds.Tables[1].Rows[0]["adv"].ToString();
            }
            objSMS = null;
            HshIn = null;
            ds = null;
        }
        catch (Exception ex)
        {
            // Indexing Tables[0] or Tables[1] on a shorter result throws, and the message ends up
            // in the search label.
            lblSearchMeassage.Text = ex.Message;
        }
    }

    //Bind Month Fee
    private void BindgrdMonthFee()
    {
        // Computes the fee lines for the bound student through Usp_tblfeesGet. It sends the
        // branch, year, receipt date, admission ID, fee type text and checked month IDs. Table 0
        // fills grdShowFee with one row per fee header, and table 1 carries the totals.
        // CheckEditConcession then opens or locks cells according to rights and mode.
        try
        {
            if (lblAdmissionID.Text != null)
            {
                string Fids = string.Empty;
                WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                Hashtable HshIn = new Hashtable();
                DataSet ds = new DataSet();

                HshIn.Add("FY", Session["FY"]);
                HshIn.Add("BranchID", lblBranchID.Text);
                HshIn.Add("FFeesRecepitDate", txtDate.Text);
                // Convert.ToInt32 throws on an empty label. With no student bound, the catch
                // writes that exception's message to lblMessage.
                HshIn.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
                HshIn.Add("FeeType", ddlFeeType.SelectedItem.Text);

                // Checked month IDs are joined in list order with a trailing comma. IDs 4, 5 and 6
                // give "4,5,6,", and the Remove below trims it to "4,5,6".
                for (int i = 0; i < chkMonthList.Items.Count; i++)
                {
                    if (chkMonthList.Items[i].Selected)
                    {
                        Fids = Fids + chkMonthList.Items[i].Value + ',';
                    }
                }
                // With no month checked, MonthIDs is left out and the procedure gets only the
                // other parameters.
                if (Fids != null && Fids != "")
                {
                    Fids = Fids.Remove(Fids.LastIndexOf(','));
                    HshIn.Add("MonthIDs", Fids);
                }
                // The receipt date goes as FFeesRecepitDate in the text form txtDate shows. The
                // procedure prices the lines as of that date.
                ds = objSMS.GetDataset("Usp_tblfeesGet", HshIn);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    grdShowFee.DataSource = ds.Tables[0];
                    grdShowFee.DataBind();
                    // Called only when fee rows exist, because it walks grdShowFee and makes one
                    // service call per row.
                    CheckEditConcession();
                }
                else
                {
                    grdShowFee.DataSource = ds.Tables[0];
                    grdShowFee.DataBind();
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>FeeStructure For This FeeGroup</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }
                if (ds.Tables[1].Rows.Count > 0)
                {
                    // These footer values are what TakeFee sends later. txtToatalPaid starts at
                    // the procedure's paid figure and can then be overwritten, which runs
                    // txtToatalPaid_TextChanged.
                    lblTotalPAdv.Text = ds.Tables[1].Rows[0]["PAdvance"].ToString();
                    lblTotalPDue.Text = ds.Tables[1].Rows[0]["PDue"].ToString();
                    lblTotalFees.Text = ds.Tables[1].Rows[0]["FeeAmount"].ToString();
                    lblTotalConc.Text = ds.Tables[1].Rows[0]["ConcAmount"].ToString();
                    lblTotalToPay.Text = ds.Tables[1].Rows[0]["ToPayAmount"].ToString();
                    txtToatalPaid.Text = ds.Tables[1].Rows[0]["paid"].ToString();
                    lblTotalAdv.Text = ds.Tables[1].Rows[0]["Adv"].ToString();
                    lblTotalDue.Text = ds.Tables[1].Rows[0]["Due"].ToString();
                }
                objSMS = null;
                HshIn = null;
                ds = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Select AnyOne Admission No.!!!!!!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows the student's last transport receipt in grdShowLastFeeDetail, from the
    /// trptLastRptDetail branch of USP_tblFee. It reads lblBranchID and lblAdmissionID, so
    /// BindStudentInfo has to run first. There is no try/catch, so a service error propagates to
    /// the calling handler.
    /// </summary>
    private void BindLastFeeReceiptDetail()
    {
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("FY", Session["FY"]);
        HshIn.Add("BranchID", lblBranchID.Text);
        HshIn.Add("AdmissionID", lblAdmissionID.Text);
        HshIn.Add("Identity", "trptLastRptDetail");

        // The branch and admission ID go as label text. Both are empty when no student is bound.
        dt = objSMS.GetTable("USP_tblFee", HshIn);
        if (dt.Rows.Count > 0)
        {
            grdShowLastFeeDetail.DataSource = dt;
            grdShowLastFeeDetail.DataBind();
        }
        else
        {
            grdShowLastFeeDetail.DataSource = null;
            grdShowLastFeeDetail.DataBind();
        }
        objSMS = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// Looks up one admission number for the current year and copies the student's details into the
    /// info labels. lblAdmissionID and lblBranchID, set here, are the keys most later calls read,
    /// so this has to succeed before calculating, saving or sending an SMS. An unknown number
    /// resets the labels to their captions, clears the months and shows "Record Not Exists".
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("AdmissionNo ", ADMNO);
            HshIn.Add("Identity", "SearchAddmission");
            // SearchAddmission branch of USP_SearchAdmission. Only the first returned row is used.
            dt = objSMS.GetTable("USP_SearchAdmission", HshIn);
            if (dt.Rows.Count > 0)
            {
                lblFillName.Text = dt.Rows[0]["StudentName"].ToString();
                // Class and section are joined with '-', so class "V" and section "A" show as
                // "V-A". This text later fills the [CSEC] placeholder in the SMS.
                lblFillClass.Text = dt.Rows[0]["Class"].ToString() + '-' + dt.Rows[0]["Section"].ToString();
                lblFillStream.Text = dt.Rows[0]["Stream"].ToString();
                lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();
                lblFillMother.Text = dt.Rows[0]["MotherName"].ToString();
                lblFillFeeGroup.Text = dt.Rows[0]["FeeGroup"].ToString();
                lblFillAdmCatg.Text = dt.Rows[0]["AdmnCatgoery"].ToString();
                lblFillConcession.Text = dt.Rows[0]["Concession"].ToString();
                lblFillSTDType.Text = dt.Rows[0]["AdmissionType"].ToString();
                lblFillTransport.Text = dt.Rows[0]["TransportMode"].ToString();
                lblFillArea.Text = dt.Rows[0]["AreaName"].ToString();
                // The SMSALERT number shown here is the mobile number TakeFee passes to SendSMS.
                lblFillMobile.Text = dt.Rows[0]["SMSALERT"].ToString();
                lblFillFather.Text = dt.Rows[0]["FatherName"].ToString();
                lblBranchID.Text = dt.Rows[0]["BranchID"].ToString();

                // Convert.ToBoolean on the text accepts only "True" or "False" in any case. A null
                // column gives an empty string, which throws, and the catch puts the message in
                // lblMessage.
                bool DropOut = Convert.ToBoolean(dt.Rows[0]["DropOut"].ToString());
                bool Leaving = Convert.ToBoolean(dt.Rows[0]["Leaving"].ToString());
                bool Cancel = Convert.ToBoolean(dt.Rows[0]["Cancel"].ToString());
                if (DropOut || Leaving || Cancel)
                {
                    // The three checks run in order, and each overwrites the one before. So Cancel
                    // beats Leaving and Leaving beats DropOut: with DropOut and Cancel both set,
                    // the label shows "CANCEL".
                    if (DropOut)
                    {
                        lblStudentStatus.Text = "DROP-OUT";
                    }
                    if (Leaving)
                    {
                        lblStudentStatus.Text = "LEAVING";
                    }
                    if (Cancel)
                    {
                        lblStudentStatus.Text = "CANCEL";
                    }
                }
                else
                {
                    lblStudentStatus.Text = "STUDYING";
                }
                // Loads the report short code and report file name for this branch. The print
                // handlers put both into the report request.
                GetRptCode();
                lblMessage.Style.Add("display", "none");
            }
            else
            {
                grdShowLastFeeDetail.DataSource = null;
                grdShowLastFeeDetail.DataBind();
                // ClearSelection empties the whole list at the first checked item, so later
                // iterations find nothing selected.
                for (int i = 0; i < chkMonthList.Items.Count; i++)
                {
                    if (chkMonthList.Items[i].Selected)
                    {
                        chkMonthList.ClearSelection();
                    }
                }
                // Reopens the month controls that ddlFeeType_SelectedIndexChanged locks for
                // partial fees.
                btnCalculate.Enabled = true;
                chkMonthList.Enabled = true;
                chkAll.Enabled = true;
                lblAdmissionID.Text = string.Empty;
                lblFillName.Text = "Name";
                lblFillFather.Text = "Father";
                lblFillMother.Text = "Mother";
                lblFillClass.Text = "Class";
                lblFillStream.Text = "Stream";
                lblFillFeeGroup.Text = "Fee Group";
                lblFillAdmCatg.Text = "Admn Catg";
                lblFillConcession.Text = "Conc Catg";
                lblFillSTDType.Text = "STD Type";
                lblFillTransport.Text = "Transport";
                lblFillArea.Text = "Area";
                lblFillMobile.Text = "Mobile";
                lblStudentStatus.Text = "||||||||||||||";
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Exists</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            }
            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }

    //Bind Student Info
    private void BindgrdShowAllStudent()
    {
        // Fills the student picker grid from the SearchAllStudent branch of USP_masterBindData.
        // The admission box goes as Search and txtSarchFatherName goes as SearchMob. Blank boxes
        // are left out, so with both empty the procedure gets only Identity and FY.
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            // The year limits the search to students of the session's financial year.
            HshIn.Add("Identity", "SearchAllStudent");
            HshIn.Add("FY", Session["FY"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                HshIn.Add("Search", txtSearchAdmnNo.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                HshIn.Add("SearchMob", txtSarchFatherName.Text);
            }

            dt = objSMS.GetTable("USP_masterBindData", HshIn);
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
            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    //On grdShowFeeDetail Check If User edit concession and feeamount
    private void CheckEditConcession()
    {
        // Runs after the fee grid binds and decides which cells can be typed in. For each row it
        // asks USP_mstFeeHeader whether that header allows editing the fee and the concession.
        // Non-admins lose whichever is not "Yes"; admins keep both. Manual edit decides where
        // payment is entered: ticked, each row's paid box is open and the total box is locked;
        // unticked, row boxes are locked and the total box drives txtToatalPaid_TextChanged.
        foreach (GridViewRow dr in grdShowFee.Rows)
        {
            Label FeeHeaderID = (Label)dr.FindControl("lblFeeheaderID");
            TextBox txtConcession = (TextBox)dr.FindControl("txtConcession");
            TextBox lblGFeeAmount = (TextBox)dr.FindControl("lblGFeeAmount");
            TextBox txtPaidAmount = (TextBox)dr.FindControl("txtPaidAmount");
            Label lblFeeHeaderCode = (Label)dr.FindControl("lblFeeHeaderCode");

            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("BranchID", lblBranchID.Text);
            // One service call per grid row, keyed by the row's hidden fee header ID and the
            // student's branch.
            HshIn.Add("ID", FeeHeaderID.Text);
            HshIn.Add("Identity", "CheckEditConcession");
            dt = objSMS.GetTable("USP_mstFeeHeader", HshIn);

            // A row with no result from the procedure keeps every box as the grid rendered it.
            if (dt.Rows.Count > 0)
            {
                if (Session["UserType"].ToString().ToUpper() != "ADMIN")
                {
                    if (dt.Rows[0]["EditConcession"].ToString() != "Yes")
                    {
                        txtConcession.Enabled = false;
                    }
                    if (dt.Rows[0]["EditFee"].ToString() != "Yes")
                    {
                        lblGFeeAmount.Enabled = false;
                    }
                }
                if (!chkManuelEdit.Checked)
                {
                    // The row whose header code is "TF" is remembered in ViewState.
                    // txtToatalPaid_TextChanged puts any overpayment on that row as advance.
                    // Without such a row, TFIndex keeps its default of 0, so the first row takes
                    // it.
                    if (lblFeeHeaderCode.Text == "TF")
                    {
                        ViewState["TFIndex"] = dr.RowIndex;
                    }
                    txtPaidAmount.Enabled = false;
                }
                else
                {
                    txtPaidAmount.Enabled = true;
                }
            }

            objSMS = null;
            HshIn = null;
            dt = null;
        }
        // The total box is set opposite to the per-row boxes, so only one of the two ways of
        // entering payment is open at a time.
        if (chkManuelEdit.Checked)
        {
            txtToatalPaid.Enabled = false;
        }
        else
        {
            txtToatalPaid.Enabled = true;
        }
    }

    /// <summary>
    /// Calls Usp_tblfeesSave with only FY and BranchID and shows the first row's ReceiptNo in
    /// lblReceiptNumber. Convert.ToInt32 turns the value into a plain integer, so "0042" would show
    /// as "42".
    /// </summary>
    private void CountRecepitNo()
    {
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataSet ds = new DataSet();

        HshIn.Add("FY", Session["FY"]);
        HshIn.Add("BranchID", lblBranchID.Text);
        ds = objSMS.GetDataset("Usp_tblfeesSave", HshIn);

        if (ds.Tables[0].Rows.Count > 0)
        {
            lblReceiptNumber.Text = Convert.ToInt32(ds.Tables[0].Rows[0]["ReceiptNo"]).ToString();
        }

        objSMS = null;
        HshIn = null;
        ds = null;
    }

    //bind for print Report
    private void GetRptCode()
    {
        // Reads the GetTRptCode branch for the student's branch. ShortName goes to lblRptCode and
        // CRPName, the report file name, goes to lblRptName. btnReceiveAndPrint_Click loads that
        // file from ~/crReports/Fees/, and the grid print and btnPrint_Click put both values in
        // the viewer URL.
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("BranchID", lblBranchID.Text);
        HshIn.Add("Identity", "GetTRptCode");

        // No try/catch here either, so a service error goes up through BindStudentInfo into its
        // catch.
        dt = objSMS.GetTable("USP_tblFee", HshIn);
        if (dt.Rows.Count > 0)
        {
            lblRptCode.Text = dt.Rows[0]["ShortName"].ToString();
            lblRptName.Text = dt.Rows[0]["CRPName"].ToString();
        }
        objSMS = null;
        HshIn = null;
        dt = null;
    }

    /// <summary>
    /// Loads the pending partial-fee lines for the bound student from Usp_tblfeesGetPartial. Table
    /// 0 fills the grid and supplies the month text in lblPartailfeeMonth, which TakeFee sends as
    /// FeeMonths. Table 1 rows are summed into the footer totals.
    /// </summary>
    private void BindPartialFee()
    {
        if (lblAdmissionID.Text != null && lblAdmissionID.Text != "")
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet ds = new DataSet();

            HshIn.Add("BranchID", lblBranchID.Text);
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("AdmissionID", lblAdmissionID.Text);
            HshIn.Add("FFeesRecepitDate", txtDate.Text);

            // The receipt date is sent as FFeesRecepitDate, the same way BindgrdMonthFee sends it.
            ds = objSMS.GetDataset("Usp_tblfeesGetPartial", HshIn);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row's FeeMonths is shown and later saved.
                lblPartailfeeMonth.Text = ds.Tables[0].Rows[0]["FeeMonths"].ToString();
                grdShowFee.DataSource = ds.Tables[0];
                grdShowFee.DataBind();
            }
            else
            {
                // These zeros are replaced a few lines below by the table 1 sums, which are also 0
                // when table 1 has no rows.
                lblTotalPAdv.Text = "0";
                lblTotalPDue.Text = "0";
                lblTotalFees.Text = "0";
                lblTotalConc.Text = "0";
                lblTotalToPay.Text = "0";
                txtToatalPaid.Text = "0";
                lblTotalDue.Text = "0";
                lblTotalAdv.Text = "0";
                grdShowFee.DataSource = string.Empty;
                grdShowFee.DataBind();
            }

            if (ds.Tables[1].Rows.Count > 0)
            {
                // Each table 1 row adds into the V* fields, which start at 0 in every request. Two
                // rows with FeeAmount 600 and 400 give a fee total of 1000. A DBNull in any column
                // makes Convert.ToInt32 throw, and this method has no catch.
                foreach (DataRow p in ds.Tables[1].Rows)
                {
                    VlblTotalPAdv = VlblTotalPAdv + Convert.ToInt32(p["PAdvance"]);
                    VlblTotalPDue = VlblTotalPDue + Convert.ToInt32(p["PDue"]);
                    VlblTotalFees = VlblTotalFees + Convert.ToInt32(p["FeeAmount"]);
                    VlblTotalConc = VlblTotalConc + Convert.ToInt32(p["ConcAmount"]);
                    VlblTotalToPay = VlblTotalToPay + Convert.ToInt32(p["ToPayAmount"]);
                    VtxtToatalPaid = VtxtToatalPaid + Convert.ToInt32(p["paid"]);
                    VlblTotalAdv = VlblTotalAdv + Convert.ToInt32(p["Adv"]);
                    VlblTotalDue = VlblTotalDue + Convert.ToInt32(p["Due"]);
                }
            }
            lblTotalPAdv.Text = Convert.ToString(VlblTotalPAdv);
            lblTotalPDue.Text = Convert.ToString(VlblTotalPDue);
            lblTotalFees.Text = Convert.ToString(VlblTotalFees);
            lblTotalConc.Text = Convert.ToString(VlblTotalConc);
            lblTotalToPay.Text = Convert.ToString(VlblTotalToPay);
            txtToatalPaid.Text = Convert.ToString(VtxtToatalPaid);
            lblTotalAdv.Text = Convert.ToString(VlblTotalAdv);
            lblTotalDue.Text = Convert.ToString(VlblTotalDue);
            objSMS = null;
            HshIn = null;
            ds = null;
        }
        else
        {
            // Without a bound student, only the alert is shown and the grid is left unchanged.
            ShowMessage("Bind student first");
        }
    }

    //Validate Days
    private Boolean ValidateDays()
    {
        // Asks the validateDays branch of USP_tblfee whether the receipt date is allowed for the
        // branch. Only a return value of exactly 11 lets the receipt go ahead. Any other value
        // shows an alert, and an exception returns false with no message.
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            // The branch and date go as trimmed text. An empty branch label is sent as an empty
            // string.
            HshIn.Add("Identity", "validateDays");
            HshIn.Add("BranchID", lblBranchID.Text.Trim());
            HshIn.Add("ReceiptDate", txtDate.Text.Trim());
            int Result = objSMS.GetExecuteQueryWithReturnID("USP_tblfee", HshIn); ;
            if (Result == 11)
            {
                return true;
            }
            else
            {
                // Both inline message panels are hidden so that only the alert shows.
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                string Msg = "ReceiptDate cannot be less than current date. Please Contact Admin.";
                ShowMessage(Msg);
                return false;
            }


        }
        catch (Exception)
        {
            return false;
        }
    }

    //Save the Record
    private void TakeFee()
    {
        // Saves a new receipt or updates an existing one, depending on btnReceive's caption:
        // "Receive" for a new receipt, "Update" after GetData has loaded one. Both paths first
        // need ValidateDays to accept the date.
        if (ValidateDays())
        {
            if (btnReceive.Text == "Receive")
            {
                // The receive buttons are hidden while saving. The month-order, empty-grid and
                // failed-save branches below show them again; success and a permission denial
                // leave them hidden.
                btnReceive.Visible = false;
                btnReceiveAndPrint.Visible = false;
                lblMessage.Style.Add("display", "block");
                if (ViewState["UADD"].ToString() == "True")
                {
                    // An empty fee grid means no lines have been calculated, so the save is
                    // refused.
                    if (grdShowFee.Rows.Count > 0)
                    {
                        string Fids = string.Empty;
                        int Cheked = 0;
                        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                        Hashtable HshIn = new Hashtable();


                        HshIn.Add("FY", Session["FY"]);
                        HshIn.Add("BranchID", lblBranchID.Text);
                        HshIn.Add("UserID", Session["UserID"]);
                        // Convert.ToInt32 on the trimmed label throws for an empty admission ID.
                        // TakeFee has no catch of its own, so the exception reaches the calling
                        // handler.
                        HshIn.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text.Trim()));
                        HshIn.Add("ReceiptDate", txtDate.Text.Trim());
                        // Payable and paid amounts go through Math.Round of a double, which rounds
                        // halves to even, so "1250.5" becomes 1250. Due, advance and concession
                        // use Convert.ToInt32 on the text, which accepts only whole numbers.
                        HshIn.Add("PayableAmount", Math.Round(Convert.ToDouble(lblTotalToPay.Text.Trim())));
                        HshIn.Add("PaidAmount", Math.Round(Convert.ToDouble(txtToatalPaid.Text.Trim())));
                        HshIn.Add("DueAmount", Convert.ToInt32(lblTotalDue.Text.Trim()));
                        HshIn.Add("AdvAmount", Convert.ToInt32(lblTotalAdv.Text.Trim()));
                        HshIn.Add("ConcessionAmount", Convert.ToInt32(lblTotalConc.Text.Trim()));
                        HshIn.Add("PaymentMode", ddlMode.SelectedItem.Text);

                        // Every mode whose text is not exactly "Cash" sends the cheque number,
                        // bank, cheque date and bank branch.
                        if (ddlMode.SelectedItem.Text != "Cash")
                        {
                            HshIn.Add("ChequeNo", txtCheque.Text.Trim());
                            HshIn.Add("BankID", ddlBank.SelectedValue);
                            HshIn.Add("CheqDate", txtChqDDDate.Text.Trim());
                            HshIn.Add("BankBranch", txtBranch.Text.Trim());
                        }

                        // The fee type goes as its display text, for example "Regular",
                        // "Transport" or "Partial", the same text the branch below tests.
                        HshIn.Add("FeeType", ddlFeeType.SelectedItem.Text);
                        HshIn.Add("AnyFeeRemarks", txtFeeRemarks.Text.Trim());
                        HshIn.Add("ChequeBounce", 0);
                        HshIn.Add("Cancel", 0);


                        // The next two loops check that the checked months form one unbroken run
                        // in list order. LastIndex counts the checked items and contiCheck counts
                        // them again in the second loop. MonthYear starts at 1, rises by one for
                        // each item after the first checked one, and drops back by one on an
                        // unchecked item once it is above LastIndex. A single run ends with
                        // MonthYear equal to contiCheck.
                        int MonthYear = 1;
                        int contiCheck = 0;
                        int LastIndex = 0;
                        for (int i = 0; i < chkMonthList.Items.Count; i++)
                        {
                            if (chkMonthList.Items[i].Selected)
                            {
                                LastIndex++;
                            }
                        }
                        // With 12 items, checking items 2, 3 and 4 gives LastIndex 3. MonthYear
                        // reaches 3 at item 4; each later unchecked item raises it to 4 and lowers
                        // it back to 3, so it ends equal to contiCheck 3. Checking items 2 and 4
                        // gives LastIndex 2. Item 3 raises MonthYear to 2 without lowering it,
                        // item 4 makes it 3, and it ends at 3 against contiCheck 2, so the order
                        // error shows.
                        for (int i = 0; i < chkMonthList.Items.Count; i++)
                        {
                            if (Cheked > 0)
                            {
                                MonthYear++;
                            }
                            if (chkMonthList.Items[i].Selected)
                            {
                                Cheked = 1;
                                contiCheck++;
                                Fids = Fids + chkMonthList.Items[i].Value + ',';
                                FeeMonthNames = FeeMonthNames + chkMonthList.Items[i].Text + ',';
                            }
                            else if (Cheked > 0 && MonthYear > LastIndex)
                            {
                                MonthYear--;
                            }
                        }
                        // With no month checked, Cheked stays 0 and the order check is skipped.
                        // The save then goes ahead without FeeMonthIDs.
                        if (MonthYear != contiCheck && Cheked > 0)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Select month in sequence</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                            btnReceive.Visible = true;
                            btnReceiveAndPrint.Visible = true;
                        }
                        else
                        {
                            lblMessage.Text = string.Empty;
                            // Regular and Transport receipts name their months from the checked
                            // list. Any other fee type, such as Partial, sends the month text that
                            // BindPartialFee put into lblPartailfeeMonth.
                            if (ddlFeeType.SelectedItem.Text == "Regular" || ddlFeeType.SelectedItem.Text == "Transport")
                            {

                                if (Fids != null && Fids != "")
                                {
                                    // The trailing commas are trimmed and the names reduced to
                                    // first and last: "Apr,May,Jun," becomes "Apr-Jun", and a
                                    // single "Apr" becomes "Apr-Apr". FeeMonthNames keeps this
                                    // range for SendSMS.
                                    Fids = Fids.Remove(Fids.LastIndexOf(','));
                                    FeeMonthNames = FeeMonthNames.Remove(FeeMonthNames.LastIndexOf(','));
                                    string[] newList = FeeMonthNames.Split(',');
                                    FeeMonthNames = newList[0] + '-' + newList[newList.Length - 1];
                                    // FeeMonthIDs carries the comma-joined IDs without the
                                    // trailing comma, for example "4,5,6".
                                    HshIn.Add("FeeMonthIDs", Fids);
                                    HshIn.Add("FeeMonths", FeeMonthNames);
                                }
                            }
                            else
                            {
                                HshIn.Add("FeeMonths", lblPartailfeeMonth.Text);
                            }
                            // The detail table gets one row per fee grid line, in grid order.
                            // FeeID is 0 for every row, FY comes from the session, and the amount
                            // columns are read as whole numbers from each row's labels and boxes.
                            DataTable UDT_FeeDetails = new DataTable();
                            UDT_FeeDetails.TableName = "UDTAble_FeeDetails";
                            UDT_FeeDetails.Columns.Add("FeeID", typeof(int));
                            UDT_FeeDetails.Columns.Add("FY", typeof(string));
                            UDT_FeeDetails.Columns.Add("FeeHeaderID", typeof(int));
                            UDT_FeeDetails.Columns.Add("PrevBalance", typeof(int));
                            UDT_FeeDetails.Columns.Add("PrevAdvance", typeof(int));
                            UDT_FeeDetails.Columns.Add("Fees", typeof(int));
                            UDT_FeeDetails.Columns.Add("ConcessionAmount", typeof(int));
                            UDT_FeeDetails.Columns.Add("FeeToPay", typeof(int));
                            UDT_FeeDetails.Columns.Add("FeePaid", typeof(int));
                            UDT_FeeDetails.Columns.Add("Balance", typeof(int));
                            UDT_FeeDetails.Columns.Add("Advance", typeof(int));


                            // Every grid row is saved, including rows whose amounts are all 0.
                            foreach (GridViewRow dr in grdShowFee.Rows)
                            {
                                Label FeeHeaderID = (Label)dr.FindControl("lblFeeheaderID");
                                Label PrevAdv = (Label)dr.FindControl("lblGPAdv");
                                Label PrevDue = (Label)dr.FindControl("lblGPDue");
                                TextBox FeeAmount = (TextBox)dr.FindControl("lblGFeeAmount");
                                Label TotalToPay = (Label)dr.FindControl("lblGToPayAmount");
                                Label Advance = (Label)dr.FindControl("lblGAdv");
                                Label Due = (Label)dr.FindControl("lblGDue");
                                TextBox Conc = (TextBox)dr.FindControl("txtConcession");
                                TextBox Paid = (TextBox)dr.FindControl("txtPaidAmount");
                                DataRow NewDR = UDT_FeeDetails.NewRow();
                                NewDR["FeeID"] = "0";
                                NewDR["FY"] = Session["FY"];
                                // The header ID text is stored into an int column. The DataRow
                                // converts the text, and a non-numeric value throws.
                                NewDR["FeeHeaderID"] = FeeHeaderID.Text.Trim();
                                // Previous due and advance come from labels the procedure filled.
                                // Fee, concession and paid come from boxes the user may have
                                // edited.
                                NewDR["PrevBalance"] = Convert.ToInt32(PrevDue.Text.Trim());
                                NewDR["PrevAdvance"] = Convert.ToInt32(PrevAdv.Text.Trim());
                                NewDR["Fees"] = Convert.ToInt32(FeeAmount.Text.Trim());
                                NewDR["ConcessionAmount"] = Convert.ToInt32(Conc.Text.Trim());
                                NewDR["FeeToPay"] = Convert.ToInt32(TotalToPay.Text.Trim());
                                NewDR["FeePaid"] = Convert.ToInt32(Paid.Text.Trim());
                                NewDR["Balance"] = Convert.ToInt32(Due.Text.Trim());
                                NewDR["Advance"] = Convert.ToInt32(Advance.Text.Trim());
                                UDT_FeeDetails.Rows.Add(NewDR);

                            }

                            HshIn.Add("UDT_FeeDetails", UDT_FeeDetails);
                            // The save goes through FeeGetExecuteQuery, the page's own
                            // MySqlConnector call, rather than SmsServicesClient. A returned row
                            // means the receipt was written; an empty result shows the
                            // already-received message.
                            DataTable dt = FeeGetExecuteQuery("Usp_tblfeesSave", HshIn);
                            if (dt.Rows.Count > 0)
                            {
                                // feeid and ReceiptNo are kept in ViewState.
                                // btnReceiveAndPrint_Click compares FeesID with its earlier value
                                // to decide whether to print, and the print URLs read it.
                                ViewState["FeesID"] = dt.Rows[0]["feeid"].ToString();
                                ViewState["ReceiptNo"] = dt.Rows[0]["ReceiptNo"].ToString();
                                lblReceiptNumber.Text = ViewState["ReceiptNo"].ToString();
                                // The SMS is sent before the success message is set. SendSMS may
                                // set its own message, which the line below overwrites. An
                                // exception from SendSMS, such as a failed HTTP request, leaves
                                // TakeFee after the receipt is already saved.
                                SendSMS(Convert.ToInt32(ViewState["FeesID"]), lblFillName.Text.Trim(), lblFillMobile.Text.Trim());
                                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Fee Received Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                                btnReceive.Visible = false;
                                btnReceiveAndPrint.Visible = false;
                            }
                            else
                            {
                                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error3' class='well'><h4>Fees already received for the selected month/Before Month Not Taken</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                                btnReceive.Visible = true;
                                btnReceiveAndPrint.Visible = true;
                            }

                            HshIn = null;
                        }
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Calculate the Fee</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                        btnReceive.Visible = true;
                        btnReceiveAndPrint.Visible = true;
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }

            }
            else if (btnReceive.Text == "Update")
            {
                // An update changes only the receipt date, payment mode, remarks and cheque fields
                // of the receipt whose ID grdMain_RowCommand stored in ViewState. Amounts and
                // months are not sent.
                lblMessage.Style.Add("display", "block");
                if (ViewState["UEDIT"].ToString() == "True")
                {
                    WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                    Hashtable HshIn = new Hashtable();

                    HshIn.Add("ID", ViewState["ID"]);
                    HshIn.Add("ReceiptDate", txtDate.Text.Trim());
                    HshIn.Add("PaymentMode", ddlMode.SelectedItem.Text.Trim());
                    HshIn.Add("AnyFeeRemarks", txtFeeRemarks.Text);
                    if (ddlMode.SelectedItem.Text != "Cash")
                    {
                        HshIn.Add("ChequeNo", txtCheque.Text.Trim());
                        HshIn.Add("BankID", ddlBank.SelectedValue);
                        HshIn.Add("CheqDate", txtChqDDDate.Text.Trim());
                        HshIn.Add("BankBranch", txtBranch.Text.Trim());
                    }
                    HshIn.Add("Identity", "Update");


                    // The result of GetExecuteQuery is read as a count: above 0 counts as success
                    // and rebinds the receipt list.
                    int Result = objSMS.GetExecuteQuery("USP_tblFee", HshIn);
                    if (Result > 0)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                        BindMainGrid();
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Update Sucessfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                    }
                    objSMS = null;
                    HshIn = null;
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }

            }
        }
    }

    /// <summary>
    /// Checks the totals and the cheque details before calling TakeFee. An advance and a due both
    /// above 0 are refused: advance 100 with due 0 passes, advance 100 with due 50 is stopped. Only
    /// the value "Cheque" requires cheque number, date, bank branch and a positive paid total;
    /// every other mode goes straight to TakeFee.
    /// </summary>
    protected void btnReceive_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        // Nothing happens while btnReceive is hidden, which is its state after a successful save.
        if (btnReceive.Visible)
        {
            bool check1 = false;
            bool check2 = false;
            if (Convert.ToInt32(lblTotalAdv.Text) > 0)
            {
                check1 = true;
            }
            if (Convert.ToInt32(lblTotalDue.Text) > 0)
            {
                check2 = true;
            }
            if (check1 == check2)
            {
                if (check1 == true)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Due/Adv Cannot be on same time</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                    return;
                }

            }
            // The mode is tested here by SelectedValue "Cheque", while TakeFee and SendSMS compare
            // the item text with "Cash". A non-cash mode whose value is not "Cheque" skips these
            // checks.
            if (ddlMode.SelectedValue == "Cheque")
            {
                // All four cheque fields must be filled. The bank test accepts any selected index
                // from 0 up.
                if (txtCheque.Text != null && txtCheque.Text != "" && txtChqDDDate.Text != null && txtChqDDDate.Text != "" && txtBranch.Text != null && txtBranch.Text != "" && ddlBank.SelectedIndex >= 0)
                {
                    if (Convert.ToInt32(txtToatalPaid.Text) > 0)
                    {
                        TakeFee();
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Fees cannot be zero.!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error3' class='well'><h4>Chq/DD/CC No./Dt/Bank/Branch fields are Mandatory</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }
            }
            else
            {
                TakeFee();
            }
        }
    }

    /// <summary>
    /// Builds and sends the fee receipt SMS for a saved receipt. USP_mstMessageTemplate returns two
    /// tables: table 0 is the template row, with URL pattern, message text, the FeeReceiptSMS
    /// switch, peid and templateid, and table 1 holds the receipt's number and cheque data.
    /// Placeholders are filled from the form, text and number go into the URL, the message is
    /// logged through USP_tblStudentGatePass, and an HTTP GET to the URL sends it.
    /// </summary>
    private void SendSMS(int FeeID, string StuName, string MobileNo)
    {
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataSet ds = new DataSet();


        HshIn.Add("Identity", "GetDataForMessageSendingOnFee");
        // Cash receipts use the TRCSMS template code; every other mode uses TRCQSMS.
        if (ddlMode.SelectedItem.Text == "Cash")
        {
            HshIn.Add("ShortCode", "TRCSMS");
        }
        else
        {
            HshIn.Add("ShortCode", "TRCQSMS");
        }
        HshIn.Add("FeeID", FeeID);
        HshIn.Add("FY", Session["FY"]);




        // The new fee ID and the session year pick the receipt whose data fills table 1.
        ds = objSMS.GetDataset("USP_mstMessageTemplate", HshIn);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Nothing is sent unless the template's FeeReceiptSMS column is exactly "Yes".
            if (ds.Tables[0].Rows[0]["FeeReceiptSMS"].ToString() == "Yes")
            {
                // This first branch handles templates with neither peid nor templateid. It returns
                // after sending, so the second branch cannot send again.
                if (ds.Tables[0].Rows[0]["peid"].ToString() == null || ds.Tables[0].Rows[0]["peid"].ToString() == "")
                {
                    if (ds.Tables[0].Rows[0]["templateid"].ToString() == null || ds.Tables[0].Rows[0]["templateid"].ToString() == "")
                    {
                        string Url = ds.Tables[0].Rows[0]["URL"].ToString();
                        string MsgFormat = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                        string RecieveNo = lblReceiptNumber.Text;
                        string Class = lblFillClass.Text;
                        string Balance = txtToatalPaid.Text;
                        string MonthFees = FeeMonthNames;
                        string PaymentMode = ddlMode.SelectedItem.Text;
                        string AdmnNo = txtAdmnNo.Text;
                        string CRP = txtDate.Text;
                        string ChequeNo;
                        string BankShortCode;
                        if (ddlMode.SelectedItem.Text != "Cash")
                        {
                            // Cheque number and bank short name are read from table 1, which has
                            // to have a row for non-cash receipts, or the indexer throws.
                            ChequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                            BankShortCode = ds.Tables[1].Rows[0]["ShortName"].ToString();
                            MsgFormat = MsgFormat.Replace("[CHEQUE]", ChequeNo);
                            MsgFormat = MsgFormat.Replace("[BRANCH]", BankShortCode);
                        }
                        // String.Replace is case-sensitive and replaces every occurrence. "Fee
                        // [TFEE] for [FMONTH]" with 1200 paid for Apr-Jun becomes "Fee 1200 for
                        // Apr-Jun". [TFEE] takes the total paid box, held in the local named
                        // Balance.
                        MsgFormat = MsgFormat.Replace("[CSEC]", Class);
                        MsgFormat = MsgFormat.Replace("[SNAME]", StuName);
                        MsgFormat = MsgFormat.Replace("[TFEE]", Balance);
                        MsgFormat = MsgFormat.Replace("[FMONTH]", MonthFees);
                        MsgFormat = MsgFormat.Replace("[MODE]", PaymentMode);
                        MsgFormat = MsgFormat.Replace("[DATE]", CRP);
                        MsgFormat = MsgFormat.Replace("[ADMNO]", AdmnNo);
                        // The receipt number comes from table 1, not from lblReceiptNumber.
                        MsgFormat = MsgFormat.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());

                        // The finished text goes into the URL as it is, after the mobile number
                        // has replaced [mob].
                        Url = Url.Replace("[mob]", MobileNo);
                        Url = Url.Replace("[msg]", MsgFormat);

                        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                        Hashtable HshInSMS = new Hashtable();

                        // The log row is written before the HTTP request. Its MobileNo and
                        // PersonName come from lblMobile and lblName, which are separate from the
                        // number and name passed into this method.
                        HshInSMS.Add("Identity", "Insert");
                        HshInSMS.Add("AdmissionID", lblAdmissionID.Text);
                        HshInSMS.Add("UserID", Session["UserID"]);
                        HshInSMS.Add("Date", txtDate.Text);
                        HshInSMS.Add("MobileNo", lblMobile.Text);
                        HshInSMS.Add("Description", MsgFormat);
                        HshInSMS.Add("PersonName", lblName.Text);
                        HshInSMS.Add("Subject", "Fee Receipt SMS");
                        HshInSMS.Add("GPRCANType", "SMS");
                        HshInSMS.Add("FY", Session["FY"]);
                        // A positive result sets a saved message, which TakeFee replaces as soon
                        // as this method returns.
                        int Result = objService.GetExecuteQuery("USP_tblStudentGatePass", HshInSMS);
                        if (Result > 0)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                        }
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(Url);
                        // The request runs synchronously and the response is closed unread. A
                        // non-success status makes GetResponse throw a WebException, which leaves
                        // this method and TakeFee.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        response.Close();
                        return;
                    }
                }
                // Any template that did not return above is sent through this branch, including
                // one with only peid or only templateid set. This branch also fills [peid] and
                // [templateid] in the URL.
                if (ds.Tables[0].Rows[0]["peid"].ToString() != null || ds.Tables[0].Rows[0]["peid"].ToString() != "")
                {
                    if (ds.Tables[0].Rows[0]["templateid"].ToString() != null || ds.Tables[0].Rows[0]["templateid"].ToString() != "")
                    {
                        string Url = ds.Tables[0].Rows[0]["URL"].ToString();
                        string MsgFormat = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                        string PeId = ds.Tables[0].Rows[0]["peid"].ToString();
                        string TempID = ds.Tables[0].Rows[0]["templateid"].ToString();
                        string RecieveNo = lblReceiptNumber.Text;
                        string Class = lblFillClass.Text;
                        string Balance = txtToatalPaid.Text;
                        string MonthFees = FeeMonthNames;
                        string PaymentMode = ddlMode.SelectedItem.Text;
                        string AdmnNo = txtAdmnNo.Text;
                        string CRP = txtDate.Text;
                        string ChequeNo;
                        string BankShortCode;
                        if (ddlMode.SelectedItem.Text != "Cash")
                        {
                            ChequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                            BankShortCode = ds.Tables[1].Rows[0]["ShortName"].ToString();
                            MsgFormat = MsgFormat.Replace("[CHEQUE]", ChequeNo);
                            MsgFormat = MsgFormat.Replace("[BRANCH]", BankShortCode);
                        }
                        MsgFormat = MsgFormat.Replace("[CSEC]", Class);
                        MsgFormat = MsgFormat.Replace("[SNAME]", StuName);
                        MsgFormat = MsgFormat.Replace("[TFEE]", Balance);
                        MsgFormat = MsgFormat.Replace("[FMONTH]", MonthFees);
                        MsgFormat = MsgFormat.Replace("[MODE]", PaymentMode);
                        MsgFormat = MsgFormat.Replace("[DATE]", CRP);
                        MsgFormat = MsgFormat.Replace("[ADMNO]", AdmnNo);
                        MsgFormat = MsgFormat.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());

                        Url = Url.Replace("[mob]", MobileNo);
                        Url = Url.Replace("[msg]", MsgFormat);
                        Url = Url.Replace("[peid]", PeId);
                        Url = Url.Replace("[templateid]", TempID);

                        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                        Hashtable HshInSMS = new Hashtable();

                        HshInSMS.Add("Identity", "Insert");
                        HshInSMS.Add("AdmissionID", lblAdmissionID.Text);
                        HshInSMS.Add("UserID", Session["UserID"]);
                        HshInSMS.Add("Date", txtDate.Text);
                        HshInSMS.Add("MobileNo", lblMobile.Text);
                        HshInSMS.Add("Description", MsgFormat);
                        HshInSMS.Add("PersonName", lblName.Text);
                        HshInSMS.Add("Subject", "Fee Receipt SMS");
                        HshInSMS.Add("GPRCANType", "SMS");
                        HshInSMS.Add("FY", Session["FY"]);
                        int Result = objService.GetExecuteQuery("USP_tblStudentGatePass", HshInSMS);
                        if (Result > 0)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                        }
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(Url);
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        response.Close();
                    }
                }
            }
        }
        objSMS = null;
        HshIn = null;
        ds = null;
    }

    /// <summary>
    /// Saves and prints in one click. It needs the print right, applies the same rule against both
    /// advance and due as btnReceive_Click, and requires a positive paid total. It then calls
    /// TakeFee, loads the receipt data through USP_GetReportsData and streams it to the browser as
    /// a PDF using the Crystal report named by lblRptName.
    /// </summary>
    protected void btnReceiveAndPrint_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            bool check1 = false;
            bool check2 = false;
            if (Convert.ToInt32(lblTotalAdv.Text) > 0)
            {
                check1 = true;
            }
            if (Convert.ToInt32(lblTotalDue.Text) > 0)
            {
                check2 = true;
            }
            if (check1 == check2)
            {
                if (check1 == true)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Due/Adv Cannot be on same time</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                    return;
                }

            }
            if (Convert.ToInt32(txtToatalPaid.Text) > 0)
            {
                // A receipt prints only when TakeFee took a new one, not an earlier receipt's or edit's.
                object lastFeesID = ViewState["FeesID"];
                // TakeFee shows its own failures in lblMessage and returns nothing, so success is
                // read from the change in ViewState["FeesID"].
                TakeFee();
                try
                {
                    if (btnReceive.Text == "Receive" && Equals(ViewState["FeesID"], lastFeesID))
                        return;
                    // When btnReceive reads "Update", the test above is skipped and the ID is the
                    // one grdMain_RowCommand stored.
                    string FID = ViewState["FeesID"].ToString();
                    string AID = lblAdmissionID.Text;
                    string RptCode = lblRptCode.Text;
                    string CRPName = lblRptName.Text;

                    WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                    Hashtable HshIn = new Hashtable();
                    DataSet ds = new DataSet();

                    HshIn.Add("Identity", "TptFeeReceiptPrint");
                    HshIn.Add("FY", Session["FY"]);
                    HshIn.Add("BranchID", lblBranchID.Text);
                    HshIn.Add("FeeID", FID);
                    HshIn.Add("AdmissionID", AID);
                    // TptFeeReceiptPrint returns the receipt, student, branch and fee detail
                    // tables for the fee ID and admission.
                    ds = objSMS.GetDataset("USP_GetReportsData", HshIn);

                    // Crystal Reports matches DataSet tables to the report's tables by name, so
                    // each of the ten result tables is renamed in the order the procedure returns
                    // them. A result with fewer tables throws here.
                    ds.Tables[0].TableName = "PELDERIX_mstBranch";
                    ds.Tables[1].TableName = "PELDERIX_mstBranchPrintDetails";
                    ds.Tables[2].TableName = "PELDERIX_mstClass";
                    ds.Tables[3].TableName = "PELDERIX_mstFeeHeader";
                    ds.Tables[4].TableName = "PELDERIX_tblAdmission";
                    ds.Tables[5].TableName = "PELDERIX_tblAdmissionSessionDetails";
                    ds.Tables[6].TableName = "PELDERIX_tblFee";
                    ds.Tables[7].TableName = "PELDERIX_tblFeeDetails";
                    ds.Tables[8].TableName = "Section";
                    ds.Tables[9].TableName = "Bank";

                    // The report file name comes from lblRptName, which GetRptCode set when the
                    // student was bound.
                    rpt.Load(Server.MapPath("~/crReports/Fees/" + CRPName));
                    rpt.SetDataSource(ds);
                    // The PDF is written into the response. The false argument sends it inline
                    // rather than as an attachment, under the name FeeReceiptPrint.
                    rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "FeeReceiptPrint");
                    objSMS = null;
                    HshIn = null;
                    ds = null;
                }
                catch (Exception Ex)
                {
                    // A failure after the save, such as a missing report file, shows only the
                    // message, and the receipt stays saved.
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = Ex.Message;
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Fees cannot be zero.!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            }
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
        }
    }

    /// <summary>
    /// A new search restarts at page 1 and clears the typed page number, so BindMainGrid uses
    /// ViewState.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Warns with the alert "Last Year Fee Pending !" when the LastFyDue branch of USP_tblFee
    /// returns any row for the admission number. Collection is not blocked.
    /// </summary>
    private void BindStudentLastfee(string ADMNO)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("AdmissionNo ", ADMNO);
            HshIn.Add("Identity", "LastFyDue");
            dt = objSMS.GetTable("USP_tblFee", HshIn);
            if (dt.Rows.Count > 0)
            {
                ShowMessage("Last Year Fee Pending !");
            }
            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Handles the three row buttons of the receipt list. In each case CommandArgument carries the
    /// receipt ID.
    /// </summary>
    protected void grdMain_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // Edit loads the receipt into the popup through GetData, which also switches
            // btnReceive to "Update". The month list, total paid and every amount box are then
            // locked, leaving date, mode, remarks and cheque fields for TakeFee's update path. The
            // edit right is checked when the update is saved.
            if (e.CommandName == "Edits")
            {
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                // ID is the key the update in TakeFee sends. FeesID is the value the print buttons
                // read.
                ViewState["ID"] = ID;
                ViewState["FeesID"] = ID;
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));

                // Recomputes only the fee and concession totals from the loaded rows and zeroes
                // the previous advance and due totals. The other totals keep what GetData loaded.
                CalculateFeeAmount();
                chkMonthList.Enabled = false;
                txtToatalPaid.Enabled = false;
                btnReceive.Visible = true;
                btnReceiveAndPrint.Visible = true;
                foreach (GridViewRow dr in grdShowFee.Rows)
                {
                    TextBox txtConcession = (TextBox)dr.FindControl("txtConcession");
                    TextBox txtPaidAmount = (TextBox)dr.FindControl("txtPaidAmount");
                    TextBox lblGFeeAmount = (TextBox)dr.FindControl("lblGFeeAmount");
                    txtConcession.Enabled = false;
                    txtPaidAmount.Enabled = false;
                    lblGFeeAmount.Enabled = false;
                }
                btnCalculate.Enabled = false;
                chkManuelEdit.Enabled = false;
                txtAdmnNo.Enabled = false;
                grdShowLastFeeDetail.DataSource = null;
                grdShowLastFeeDetail.DataBind();
                for (int i = 0; i < chkMonthList.Items.Count; i++)
                {
                    if (chkMonthList.Items[i].Selected)
                    {
                        chkMonthList.ClearSelection();
                    }
                }
                // Receive-and-print is hidden again in edit mode, overriding the line above that
                // showed it.
                btnReceiveAndPrint.Visible = false;
            }
            // Delete cancels the receipt through Delete if the user has the delete right. The
            // cancel panel and search message are shown with the outcome.
            if (e.CommandName == "Deletes")
            {

                POPCancelForm.Style.Add("display", "block");
                lblSearchMeassage.Style.Add("display", "block");
                if (ViewState["UDELETE"].ToString() == "True")
                {
                    string ID = e.CommandArgument.ToString();
                    Delete(Convert.ToInt32(ID));
                }
                else
                {
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }
            }
            // Print first fills the receipt's fee ID, admission, branch and report names through
            // Getfeeid1. It then registers a startup script that calls the page's Redirecttoviewer
            // function with the viewer URL built from them.
            if (e.CommandName == "Printes")
            {
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                if (ViewState["UPRINT"].ToString() == "True")
                {
                    string ID = e.CommandArgument.ToString();
                    Button btnView = (Button)e.CommandSource;
                    GridViewRow row = (GridViewRow)btnView.NamingContainer;
                    Getfeeid1(Convert.ToInt32(ID));

                    string Host = HttpContext.Current.Request.Url.Authority;

                    // The query values come from the labels and ViewState that Getfeeid1 just set.
                    // If that call failed silently, the values of the last bound student are used.
                    string reportpath1 = "/elsaTec/ReportViewer.aspx?value=TFeeReceiptPrint&FeesID=" + ViewState["FeesID"].ToString() + "&AdmissionID=" + lblAdmissionID.Text + "&RptCode=" + lblRptCode.Text + "&BranchID=" + lblBranchID.Text + "&CRPName=" + lblRptName.Text;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "CallMyFunction", "Redirecttoviewer('" + reportpath1 + "')", true);
                }
                else
                {
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the labels the print URL needs from the getfeeid1 branch of USP_tblFee. Table 0 gives
    /// fee ID, admission and branch; table 1 gives report short name and file name. Exceptions are
    /// swallowed, so on failure the labels keep their earlier values.
    /// </summary>
    private void Getfeeid1(int ID)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet ds = new DataSet();

            HshIn.Add("ID", ID);
            HshIn.Add("BranchID", ddlSerachBranch.SelectedValue);
            HshIn.Add("Identity", "getfeeid1");
            // The search panel's branch goes with the receipt ID, so the receipt is looked up
            // within the listed branch.
            ds = objSMS.GetDataset("USP_tblFee", HshIn);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ViewState["FeesID"] = ds.Tables[0].Rows[0]["feeid"].ToString();
                lblAdmissionID.Text = ds.Tables[0].Rows[0]["Admissionid"].ToString();
                lblRptCode.Text = Convert.ToString(ds.Tables[1].Rows[0]["ShortName"]);
                lblRptName.Text = Convert.ToString(ds.Tables[1].Rows[0]["CRPName"]);
                lblBranchID.Text = ds.Tables[0].Rows[0]["BranchID"].ToString();
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Loads a saved receipt by ID from the EditData branch into the popup: fee lines into
    /// grdShowFee and header fields into the form. Setting SelectedValue on ddlFeeType, ddlMode or
    /// ddlBank throws if the stored value is missing from the list, and the message lands in
    /// lblMessage. The student is then bound by the receipt's admission number, so lblAdmissionID
    /// and lblBranchID match the receipt.
    /// </summary>
    private void GetData(int AID)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("ID", AID);
            HshIn.Add("Identity", "EditData");
            // The procedure name carries a dbo. prefix here and is passed to SmsServicesClient as
            // written.
            dt = objSMS.GetTable("dbo.USP_tblFee", HshIn);
            if (dt.Rows.Count > 0)
            {
                grdShowFee.DataSource = dt;
                grdShowFee.DataBind();
                txtDate.Text = dt.Rows[0]["ReceiptDate"].ToString();
                lblReceiptNumber.Text = dt.Rows[0]["ReceiptNo"].ToString();
                ddlFeeType.SelectedValue = dt.Rows[0]["FeeType"].ToString();
                txtAdmnNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                ddlMode.SelectedValue = dt.Rows[0]["PaymentMode"].ToString();
                txtChqDDDate.Text = dt.Rows[0]["CheqDate"].ToString();
                lblTotalToPay.Text = dt.Rows[0]["PayableAmount"].ToString();
                txtToatalPaid.Text = dt.Rows[0]["PaidAmount"].ToString();
                lblTotalAdv.Text = dt.Rows[0]["AdvAmount"].ToString();
                lblTotalDue.Text = dt.Rows[0]["DueAmount"].ToString();
                lblTotalFees.Text = dt.Rows[0]["FeeAmount"].ToString();
                // Non-cash receipts reopen the cheque fields and cash receipts lock them, as
                // ddlMode_SelectedIndexChanged does.
                if (dt.Rows[0]["PaymentMode"].ToString() != "Cash")
                {
                    txtCheque.Text = dt.Rows[0]["ChequeNo"].ToString();
                    ddlBank.SelectedValue = dt.Rows[0]["BankID"].ToString();
                    txtChqDDDate.Text = dt.Rows[0]["CheqDate"].ToString();
                    txtBranch.Text = dt.Rows[0]["BankBranch"].ToString();
                    txtBranch.Enabled = true;
                    txtCheque.Enabled = true;
                    ddlBank.Enabled = true;
                    txtChqDDDate.Enabled = true;
                }
                else
                {
                    txtBranch.Enabled = false;
                    txtCheque.Enabled = false;
                    ddlBank.Enabled = false;
                    txtChqDDDate.Enabled = false;
                }
                BindStudentInfo(txtAdmnNo.Text.Trim());
                // TakeFee tests this caption to choose the update path. Clear sets it back to
                // "Receive".
                btnReceive.Text = "Update";
            }
            objSMS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    //Delete Entry
    private void Delete(int FID)
    {
        // Cancels a receipt through the Delete branch of USP_tblFee, recording the session user as
        // CancelUserID. A result of 0 shows a message asking to cancel the latest receipt first; a
        // positive one rebinds the list.
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();

            HshIn.Add("Identity", "Delete");
            HshIn.Add("ID", FID);
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("CancelUserID", Session["UserID"]);
            // The financial year is sent with the ID, so the cancel applies within the session's
            // year.
            int Result = objSMS.GetExecuteQuery("USP_tblFee", HshIn);
            if (Result > 0)
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Cancel Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>You Cancel First Last Receipt</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            }
            objSMS = null;
            HshIn = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;
        }
    }

    private void Print(int AID)
    {
        // Sends a Print request for the ID through GetExecuteQuery and rebinds the receipt list
        // when the result is positive.
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();

            HshIn.Add("Identity", "Print");
            HshIn.Add("ID", AID);

            int Result = objSMS.GetExecuteQuery("", HshIn);
            if (Result > 0)
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
                BindMainGrid();
            }
            objSMS = null;
            HshIn = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Adds the fee and concession boxes of every grid row into the FeeAmount and ConcAmounts
    /// fields, which start at 0 in every request. Rows of 600/50 and 400/0 give 1000 and 50.
    /// </summary>
    private void CalculateFeeAmount()
    {
        foreach (GridViewRow dr in grdShowFee.Rows)
        {
            FeeAmount = FeeAmount + Convert.ToInt32(((TextBox)dr.Cells[0].FindControl("lblGFeeAmount")).Text);
            ConcAmounts = ConcAmounts + Convert.ToInt32(((TextBox)dr.Cells[0].FindControl("txtConcession")).Text);
        }
        lblTotalFees.Text = FeeAmount.ToString();
        lblTotalConc.Text = ConcAmounts.ToString();
        lblTotalPAdv.Text = "0";
        lblTotalPDue.Text = "0";
    }

    //Add New Record
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        txtAdmissionNo.Focus();
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        // With the add right, opens an empty popup: Clear resets the form and txtDate gets today's
        // date. Without it, only the denial message is shown.
        if (ViewState["UADD"].ToString() == "True")
        {
            // btnEdit stays disabled until a student is bound.
            btnEdit.Enabled = false;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblSearchMeassage.Text = string.Empty;
            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            btnReceiveAndPrint.Visible = true;
            Clear();
            txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        }
        else
        {
            lblSearchMeassage.Style.Add("Display", "block");
            lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
        }
    }

    //Close Entry
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Closing the popup resets the search date to today and rebinds the list, so a receipt
        // just saved appears.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblSearchMeassage.Text = string.Empty;
        txtFeeRemarks.Text = string.Empty;
        lblSearchMeassage.Style.Add("display", "none");
        txtSerachDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        BindMainGrid();
    }

    //On Other Block Search
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Opens the student picker (Div1) and lists students for the current search boxes. It then
        // clears the admission search box and resets the popup through Clear.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        BindgrdShowAllStudent();
        txtSearchAdmnNo.Text = string.Empty;
        for (int i = 0; i < chkMonthList.Items.Count; i++)
        {
            if (chkMonthList.Items[i].Selected)
            {
                chkMonthList.ClearSelection();
            }
        }

        Clear();
    }

    //Get Student Data
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        // Picking a student closes the picker and binds that student. Checked rows overwrite
        // txtAdmnNo in grid order, so the last checked row wins. BindStudentInfo has to precede
        // BindLastFeeReceiptDetail, which reads the admission and branch labels it sets.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        foreach (GridViewRow dr in grdShowAllStudent.Rows)
        {
            // Controls are found through the row index of each row, which is the same row the loop
            // variable holds.
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[dr.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[dr.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            if (chk.Checked == true)
            {
                txtAdmnNo.Text = lblAdmissionNo.Text;
            }
        }
        BindStudentLastfee(txtAdmnNo.Text);
        BindStudentInfo(txtAdmnNo.Text);
        BindLastFeeReceiptDetail();
        btnEdit.Enabled = true;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }

    //Calculate
    protected void btnCalculate_Click(object sender, EventArgs e)
    {
        // Shows the receive buttons again and builds the fee lines for the checked months through
        // BindgrdMonthFee. lblShowFeeGroupID is then cleared.
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        btnReceive.Visible = true;
        btnReceiveAndPrint.Visible = true;
        if (lblShowFeeGroupID.Text != null || lblShowFeeGroupID.Text != "" || lblShowFeeGroupID.Text != string.Empty)
        {
            BindgrdMonthFee();
            lblShowFeeGroupID.Text = string.Empty;
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>First You Create Fee Structure</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
        }
    }

    //Close Student Details panel
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        // Closing the picker leaves the collection popup and its fade layer visible.
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }

    //Search On Admissionno
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        // Reruns the picker search with the current admission and second search box.
        BindgrdShowAllStudent();
    }

    //Check List Cheched Event
    protected void chkMonthList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Any change to the checked months empties the fee grid. Lines built for other months then
        // cannot be saved, because TakeFee refuses an empty grid.
        grdShowFee.DataSource = string.Empty;
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        grdShowFee.DataBind();
    }

    protected void imgbtnSearchOneAdmission_Click(object sender, ImageClickEventArgs e)
    {
        // Binds the typed admission number the same way the picker does. The months, fee grid and
        // totals are reset in every case, even when the box is empty.
        if (txtAdmnNo.Text != null && txtAdmnNo.Text != string.Empty && txtAdmnNo.Text != "")
        {
            btnEdit.Enabled = true;
            BindStudentLastfee(txtAdmnNo.Text);
            BindStudentInfo(txtAdmnNo.Text);
            BindLastFeeReceiptDetail();
            btnReceive.Visible = true;
            btnReceiveAndPrint.Visible = true;
        }
        for (int i = 0; i < chkMonthList.Items.Count; i++)
        {
            if (chkMonthList.Items[i].Selected)
            {
                chkMonthList.ClearSelection();
            }
        }
        grdShowFee.DataSource = string.Empty;
        grdShowFee.DataBind();
        lblTotalPAdv.Text = "0";
        lblTotalPDue.Text = "0";
        lblTotalFees.Text = "0";
        lblTotalConc.Text = "0";
        lblTotalToPay.Text = "0";
        txtToatalPaid.Text = "0";
        lblTotalAdv.Text = "0";
        lblTotalDue.Text = "0";
    }

    //On Payment Mode Selection Change
    protected void ddlMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        // Every mode whose text is not "Cash" opens the cheque fields. Cash locks and empties them
        // and sets the bank list to no selection.
        if (ddlMode.SelectedItem.Text != "Cash")
        {
            txtBranch.Enabled = true;
            txtCheque.Enabled = true;
            ddlBank.Enabled = true;
            txtChqDDDate.Enabled = true;
        }
        else
        {
            txtBranch.Enabled = false;
            txtCheque.Enabled = false;
            ddlBank.Enabled = false;
            txtChqDDDate.Enabled = false;
            txtBranch.Text = string.Empty;
            txtCheque.Text = string.Empty;
            ddlBank.SelectedIndex = -1;
            txtChqDDDate.Text = string.Empty;
        }
    }

    //Cancel Cheque  Record Show on Grid
    protected void ChkShowCancleRecord_CheckedChanged(object sender, EventArgs e)
    {
        // Rebinds with the Cancel filter that BindMainGrid adds when the box is ticked. The
        // current page number is kept.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        BindMainGrid();
        lblSearchMeassage.Text = string.Empty;
    }

    //On grdShowFeeDetail Change event Concession
    protected void txtConcession_TextChanged(object sender, EventArgs e)
    {
        // Recomputes one row when its concession changes. The row is reached through the box's
        // Parent.Parent, that is, its cell and then the GridViewRow. To-pay is fee − concession +
        // previous due − previous advance; paid is set equal to it, and due and advance are
        // cleared.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        TextBox txtConcession = (TextBox)sender;
        // The cast relies on the concession box sitting directly inside a grid cell.
        GridViewRow Grow = (GridViewRow)txtConcession.Parent.Parent;
        TextBox txtPaidAmount = (TextBox)Grow.Cells[0].FindControl("txtPaidAmount");
        Label lblGToPayAmount = (Label)Grow.Cells[0].FindControl("lblGToPayAmount");
        TextBox lblGFeeAmount = (TextBox)Grow.Cells[0].FindControl("lblGFeeAmount");
        Label lblGAdv = (Label)Grow.Cells[0].FindControl("lblGAdv");
        Label lblGDue = (Label)Grow.Cells[0].FindControl("lblGDue");
        Label GPAdv = (Label)Grow.Cells[0].FindControl("lblGPAdv");
        Label GPDue = (Label)Grow.Cells[0].FindControl("lblGPDue");
        //(FeeAmount + DueAmount) - (ConcessionAmount + PrevAdvance)

        if (ddlFeeType.SelectedItem.Text == "Transport")
        {
            // For Transport fees, a concession up to fee + previous due is accepted when that sum
            // is not 0. Fee 800, previous due 200, previous advance 0 and concession 100 pass (100
            // ≤ 1000) and give a to-pay of 900. A rejected value is reset to "0", while the row's
            // to-pay and paid keep their earlier values.
            if (Convert.ToInt32(txtConcession.Text) <= (Convert.ToInt32(lblGFeeAmount.Text) + Convert.ToInt32(GPDue.Text)) && (Convert.ToInt32(lblGFeeAmount.Text) + Convert.ToInt32(GPDue.Text)) != 0)
            {
                int toPay = Convert.ToInt32(lblGFeeAmount.Text) - Convert.ToInt32(txtConcession.Text) + Convert.ToInt32(GPDue.Text) - Convert.ToInt32(GPAdv.Text);
                lblGToPayAmount.Text = toPay.ToString();
                txtPaidAmount.Text = toPay.ToString();
                lblGAdv.Text = "0";
                lblGDue.Text = "0";
            }
            else
            {
                txtConcession.Text = "0";
            }
        }
        else
        {
            // Other fee types accept a concession only up to the previous due, and only when that
            // due is not 0. With previous due 0, every concession is reset to "0".
            if (Convert.ToInt32(txtConcession.Text) <= Convert.ToInt32(GPDue.Text) && Convert.ToInt32(GPDue.Text) != 0)
            {
                int toPay = Convert.ToInt32(lblGFeeAmount.Text) - Convert.ToInt32(txtConcession.Text) + Convert.ToInt32(GPDue.Text) - Convert.ToInt32(GPAdv.Text);
                lblGToPayAmount.Text = toPay.ToString();
                txtPaidAmount.Text = toPay.ToString();
                lblGAdv.Text = "0";
                lblGDue.Text = "0";
            }
            else
            {
                txtConcession.Text = "0";
            }
        }
        // FeesRebind refreshes the footer totals from all rows.
        FeesRebind();
    }

    /// <summary>
    /// Scratch references reused by txtToatalPaid_TextChanged as it moves from row to row. They
    /// hold the last row touched and carry nothing between requests.
    /// </summary>
    Label lblGDue;
    Label lblGAdv;
    Label lblGToPayAmount;
    TextBox txtPaidAmount;
    /// <summary>
    /// Fee grid rows with their to-pay amounts. txtToatalPaid_TextChanged sorts them so a shortfall
    /// falls on the largest lines first.
    /// </summary>
    List<sortFeegrid> sortFeegridList;
    //On grdShowFeeDetail Change event Paid Amount
    protected void txtToatalPaid_TextChanged(object sender, EventArgs e)
    {
        // Spreads a typed total payment over the fee lines. The shortfall is total to-pay minus
        // paid. A positive shortfall becomes due on the largest lines first; a zero or negative
        // one pays every line in full and puts any excess on the TF row as advance.
        sortFeegridList = new List<sortFeegrid>();
        // TFIndex comes from the row CheckEditConcession marked. Without it, the int field keeps 0
        // and the first row takes the advance.
        if (ViewState["TFIndex"] != null)
        {
            TFIndex = Convert.ToInt32(ViewState["TFIndex"]);
        }
        // With nothing to pay, the rows are left alone and only FeesRebind runs.
        if (Convert.ToInt32(lblTotalToPay.Text) > 0)
        {
            // 1000 to pay with 600 typed gives a shortfall of 400; with 1200 typed it is −200.
            int TotalPaidAmount = Convert.ToInt32(lblTotalToPay.Text) - Convert.ToInt32(txtToatalPaid.Text);
            if (TotalPaidAmount > 0)
            {
                // First pass: each row's due, advance and paid are zeroed, and its to-pay is
                // recorded with its row index.
                foreach (GridViewRow dr in grdShowFee.Rows)
                {
                    lblGDue = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGDue");
                    lblGAdv = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGAdv");
                    txtPaidAmount = (TextBox)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("txtPaidAmount");
                    lblGDue.Text = "0";
                    lblGAdv.Text = "0";
                    txtPaidAmount.Text = "0";

                    sortFeegrid sG = new sortFeegrid();

                    sG.RowIndex = dr.RowIndex;
                    sG.HeaderID = Convert.ToInt32(((Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblFeeheaderID")).Text);
                    // The to-pay label goes into the Paid property. It is the amount each line can
                    // absorb and the sort key.
                    sG.Paid = Convert.ToInt32(((Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGToPayAmount")).Text);
                    sortFeegridList.Add(sG);

                }

                // OrderByDescending is a stable sort, so lines with equal to-pay keep grid order.
                sortFeegridList = sortFeegridList.OrderByDescending(k => k.Paid).ToList();

                // Lines of 500, 300 and 200 with 600 paid give a shortfall of 400: the 500 line
                // gets due 400 and paid 100, and the others are paid in full. With 100 paid the
                // shortfall is 900: the 500 line is fully due (400 left), the 300 line too (100
                // left), and the 200 line gets due 100 and paid 100.
                foreach (sortFeegrid dr in sortFeegridList)
                {
                    // The remaining shortfall fits in this line. All of it becomes this line's due
                    // and the shortfall drops to 0.
                    if (TotalPaidAmount <= dr.Paid && TotalPaidAmount > 0)
                    {

                        lblGDue = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGDue");
                        lblGAdv = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGAdv");
                        txtPaidAmount = (TextBox)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("txtPaidAmount");
                        lblGToPayAmount = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGToPayAmount");
                        lblGDue.Text = TotalPaidAmount.ToString();
                        txtPaidAmount.Text = (Convert.ToInt32(lblGToPayAmount.Text) - Convert.ToInt32(lblGDue.Text)).ToString();
                        lblGAdv.Text = "0";
                        TotalPaidAmount = 0;
                    }
                    else if (TotalPaidAmount == 0)
                    {
                        lblGDue = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGDue");
                        lblGAdv = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGAdv");
                        txtPaidAmount = (TextBox)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("txtPaidAmount");
                        lblGToPayAmount = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGToPayAmount");
                        lblGDue.Text = TotalPaidAmount.ToString();
                        txtPaidAmount.Text = lblGToPayAmount.Text;
                        lblGAdv.Text = "0";
                    }
                    else
                    {
                        // The shortfall exceeds this line. The whole line is due, nothing is paid
                        // on it, and the rest moves on to the next line.
                        TotalPaidAmount = TotalPaidAmount - dr.Paid;
                        lblGDue = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGDue");
                        lblGAdv = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGAdv");
                        txtPaidAmount = (TextBox)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("txtPaidAmount");
                        lblGToPayAmount = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGToPayAmount");
                        lblGDue.Text = dr.Paid.ToString();
                        txtPaidAmount.Text = (Convert.ToInt32(lblGToPayAmount.Text) - Convert.ToInt32(lblGDue.Text)).ToString();
                        lblGAdv.Text = "0";
                    }
                }
            }
            else
            {
                // Paid in full or more: each line is paid exactly its to-pay, then the excess goes
                // on the TF row. 1000 to pay with 1200 paid gives a shortfall of −200, so that row
                // gets advance 200 and paid of its to-pay plus 200.
                foreach (GridViewRow dr in grdShowFee.Rows)
                {
                    lblGDue = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGDue");
                    lblGAdv = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGAdv");
                    txtPaidAmount = (TextBox)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("txtPaidAmount");
                    lblGToPayAmount = (Label)grdShowFee.Rows[dr.RowIndex].Cells[0].FindControl("lblGToPayAmount");
                    lblGDue.Text = "0";
                    lblGAdv.Text = "0";
                    txtPaidAmount.Text = lblGToPayAmount.Text;
                }
                lblGDue = (Label)grdShowFee.Rows[TFIndex].Cells[0].FindControl("lblGDue");
                lblGAdv = (Label)grdShowFee.Rows[TFIndex].Cells[0].FindControl("lblGAdv");
                txtPaidAmount = (TextBox)grdShowFee.Rows[TFIndex].Cells[0].FindControl("txtPaidAmount");
                lblGToPayAmount = (Label)grdShowFee.Rows[TFIndex].Cells[0].FindControl("lblGToPayAmount");
                lblGAdv.Text = ((TotalPaidAmount) * (-1)).ToString();
                txtPaidAmount.Text = (Convert.ToInt32(lblGToPayAmount.Text) + Convert.ToInt32(lblGAdv.Text)).ToString();
                lblGDue.Text = "0";
            }
        }
        // The footer is rebuilt from the rows, so txtToatalPaid ends up as the sum of the rows'
        // paid values.
        FeesRebind();
    }

    /// <summary>
    /// Toggling manual edit recomputes the fee lines, because CheckEditConcession decides from this
    /// box which boxes are open. Grid edits are replaced by fresh lines.
    /// </summary>
    protected void chkManuelEdit_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdMonthFee();
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    //Show AND Rebind Again For Calculation
    protected void txtPaidAmount_TextChanged(object sender, EventArgs e)
    {
        // Rechecks one row when its paid box changes in manual edit mode. to-pay − paid becomes
        // due when positive and advance otherwise: to-pay 900 with 700 paid gives due 200, and
        // with 1000 paid advance 100. A negative paid amount changes the row only when its to-pay
        // is 0, where everything is reset to 0.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        TextBox txtPaidAmount = (TextBox)sender;
        GridViewRow Grow = (GridViewRow)txtPaidAmount.Parent.Parent;
        Label lblGDue = (Label)Grow.Cells[0].FindControl("lblGDue");
        Label lblGToPayAmount = (Label)Grow.Cells[0].FindControl("lblGToPayAmount");
        Label lblGAdv = (Label)Grow.Cells[0].FindControl("lblGAdv");
        TextBox lblGFeeAmount = (TextBox)Grow.Cells[0].FindControl("lblGFeeAmount");
        // Convert.ToInt32 throws on empty or decimal text. This handler has no catch.
        if (Convert.ToInt32(txtPaidAmount.Text) >= 0)
        {
            int TotalPaidAmount = Convert.ToInt32(lblGToPayAmount.Text) - Convert.ToInt32(txtPaidAmount.Text);
            if (TotalPaidAmount > 0)
            {
                lblGDue.Text = TotalPaidAmount.ToString();
                lblGAdv.Text = "0";
            }
            else
            {
                lblGAdv.Text = ((TotalPaidAmount) * (-1)).ToString();
                lblGDue.Text = "0";
            }
        }
        else if (Convert.ToInt32(lblGToPayAmount.Text) == 0)
        {
            lblGAdv.Text = "0";
            lblGDue.Text = "0";
            txtPaidAmount.Text = "0";
        }
        FeesRebind();
    }

    //Calculate Amount     
    private void FeesRebind()
    {
        // Adds concession, to-pay, paid, fee, advance and due over all fee rows into the double
        // fields below and writes them to the footer, which TakeFee later sends. The fields start
        // at 0 in every request, and each handler here calls this method once, at its end.
        foreach (GridViewRow dr in grdShowFee.Rows)
        {
            ConcAmount = ConcAmount + Convert.ToDouble(((TextBox)dr.Cells[0].FindControl("txtConcession")).Text);
            ToPayAmount = ToPayAmount + Convert.ToDouble(((Label)dr.Cells[0].FindControl("lblGToPayAmount")).Text);
            paid = paid + Convert.ToDouble(((TextBox)dr.Cells[0].FindControl("txtPaidAmount")).Text);
            Fees = Fees + Convert.ToDouble(((TextBox)dr.Cells[0].FindControl("lblGFeeAmount")).Text);
            Adv = Adv + Convert.ToDouble(((Label)dr.Cells[0].FindControl("lblGAdv")).Text);
            Due = Due + Convert.ToDouble(((Label)dr.Cells[0].FindControl("lblGDue")).Text);

        }
        // A whole double prints without a decimal part, so 1000.0 gives "1000", which
        // Convert.ToInt32 in TakeFee and btnReceive_Click can read back.
        lblTotalConc.Text = ConcAmount.ToString();
        lblTotalToPay.Text = ToPayAmount.ToString();
        lblTotalAdv.Text = Adv.ToString();
        lblTotalDue.Text = Due.ToString();
        txtToatalPaid.Text = paid.ToString();
        lblTotalFees.Text = Fees.ToString();
    }

    /// <summary>
    /// Accumulators for FeesRebind. Only the new page object built for each request resets them.
    /// </summary>
    double ConcAmount = 0;
    double ToPayAmount = 0;
    double paid = 0;
    double Adv = 0;
    double Due = 0;
    double Fees = 0;
    //On Receipt Button

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // With the print right, redirects to the report viewer with the receipt ID from ViewState
        // and the bound student's labels. The false argument keeps the rest of the page lifecycle
        // running. ViewState["FeesID"] has to be set by a save or an edit, or ToString on null
        // throws.
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string Host = HttpContext.Current.Request.Url.Authority;

            // The viewer reads the receipt ID, admission, report code, branch and report file name
            // from the query string.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TptFeeReceiptPrint&FeesID=" + ViewState["FeesID"].ToString() + "&AdmissionID=" + lblAdmissionID.Text + "&RptCode=" + lblRptCode.Text + "&BranchID=" + lblBranchID.Text + "&CRPName=" + lblRptName.Text, false);
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
        }
    }

    //On Branch Selection Change
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A branch change restarts paging at 1.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }

    //On FeeTypeChange
    protected void ddlFeeType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Partial fees load the pending partial lines and lock the month list and Calculate,
        // because their months come from BindPartialFee. Any other type reopens those controls and
        // clears the grid and totals, so Calculate has to run again.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        if (ddlFeeType.SelectedItem.Text == "Partial")
        {
            BindPartialFee();
            for (int i = 0; i < chkMonthList.Items.Count; i++)
            {
                if (chkMonthList.Items[i].Selected)
                {
                    chkMonthList.ClearSelection();
                }
            }
            btnCalculate.Enabled = false;
            chkMonthList.Enabled = false;
            chkAll.Enabled = false;
        }
        else
        {
            for (int i = 0; i < chkMonthList.Items.Count; i++)
            {
                if (chkMonthList.Items[i].Selected)
                {
                    chkMonthList.ClearSelection();
                }
            }
            btnCalculate.Enabled = true;
            chkMonthList.Enabled = true;
            chkAll.Enabled = true;
            lblTotalPAdv.Text = "0";
            lblTotalPDue.Text = "0";
            lblTotalFees.Text = "0";
            lblTotalConc.Text = "0";
            lblTotalToPay.Text = "0";
            txtToatalPaid.Text = "0";
            lblTotalDue.Text = "0";
            lblTotalAdv.Text = "0";
            grdShowFee.DataSource = string.Empty;
            grdShowFee.DataBind();
        }
    }

    /// <summary>
    /// Runs a stored procedure directly through MySqlConnector. Each Hashtable entry becomes a
    /// parameter named by its key, and the first result set is returned as a DataTable. The command
    /// timeout is 14000 seconds. The connection and command live in the fields below, are closed
    /// and disposed in finally, and errors are rethrown to TakeFee.
    /// </summary>
    public DataTable FeeGetExecuteQuery(string qry, Hashtable values)
    {
        try
        {
            // The connection string comes from the myConnectionString entry in configuration. A
            // missing entry throws here.
            string conStr = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;

            _con = new MySqlConnection(conStr);

            ICollection key = values.Keys;
            // The procedure name is the command text, and CommandType.StoredProcedure is set
            // before parameters are added.
            _cmd = new MySqlCommand(qry, _con);
            _con.Open();
            _cmd.CommandType = CommandType.StoredProcedure;
            _cmd.CommandTimeout = 14000;
            // Parameters follow the Hashtable's own enumeration order, which is unspecified. They
            // are passed by name.
            foreach (string k1 in key)
            {
                // A table-valued parameter goes to MariaDB as a JSON array of its rows (read with JSON_TABLE).
                _cmd.Parameters.AddWithValue(k1, values[k1] is DataTable ? BusinessLayer.BusinessImplementation.SmsBusiness.TableAsJson((DataTable)values[k1]) : values[k1]);
            }
            BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(_cmd);
            MySqlDataAdapter adapt = new MySqlDataAdapter(_cmd);

            result = new DataTable();
            // Only the first result set fills the table. Any further sets the procedure returns
            // are not read.
            adapt.Fill(result);

            _con.Close();
            int count = result.Rows.Count;
            // The table is renamed to its row count as text, so a saved receipt gives "1". Callers
            // here read only the rows.
            result.TableName = count.ToString();
            return result;
        }
        catch
        {
            throw;
        }
        finally
        {
            // finally runs on success and on failure. Setting result to null does not affect the
            // table already returned.
            _con.Close();
            _cmd.Dispose();
            result = null;
        }
    }

    //METHOD TO EXECUTE Sql QUERY
    private MySqlCommand _cmd = null;
    /// <summary>
    /// Connection, command and result of FeeGetExecuteQuery. They are fields but are used only
    /// inside that method.
    /// </summary>
    private MySqlConnection _con = null;
    private DataTable result = null;


    //Last Page Number
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        // Steps back one page, never below 1. The typed page number is cleared so BindMainGrid
        // uses ViewState.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Moves forward while ceiling(total records ÷ current page number) is above 10. With 45
    /// records, page 1 gives 45, page 2 gives 23, page 3 gives 15 and page 4 gives 12, so Next
    /// works up to page 5, where 9 stops it.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double Totalrecord = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double TotalPages = Math.Ceiling(Totalrecord);
            if (TotalPages > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    //PAGE Number
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // Jumps to a typed page if it is within ceiling(total ÷ 10) pages. 45 records allow pages
        // 1 to 5, and 6 is ignored without a message. Blank or "0" shows an error; non-numeric
        // text throws in Convert.ToInt32 and the catch shows it.
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double Totalrecord = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double TotalPages = Math.Ceiling(Totalrecord);

                if (TotalPages >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    lblSearchMeassage.Style.Add("display", "none");
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            }
        }

        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    //Reset Button
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Resets the popup through Clear, hides both messages and returns the student labels to
        // their captions.
        Clear();
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        for (int i = 0; i < chkMonthList.Items.Count; i++)
        {
            if (chkMonthList.Items[i].Selected)
            {
                chkMonthList.ClearSelection();
            }
        }
        lblAdmissionID.Text = string.Empty;
        lblFillName.Text = "Name";
        lblFillFather.Text = "Father";
        lblFillMother.Text = "Mother";
        lblFillClass.Text = "Class";
        lblFillStream.Text = "Stream";
        lblFillFeeGroup.Text = "Fee Group";
        lblFillAdmCatg.Text = "Admn Catg";
        lblFillConcession.Text = "Conc Catg";
        lblFillSTDType.Text = "STD Type";
        lblFillTransport.Text = "Transport";
        lblFillArea.Text = "Area";
        lblFillMobile.Text = "Mobile";

    }

    /// <summary>
    /// Resets the popup to a blank new receipt. Posted text boxes are emptied and posted dropdowns
    /// lose their selection. Labels return to their captions, totals to 0 and the receive caption
    /// to "Receive". Cheque fields are locked, every grid is emptied, and txtDate gets today's
    /// date.
    /// </summary>
    private void Clear()
    {
        // Collect all the form fields.
        //All Textbox Text Clear
        foreach (string key in Request.Form.AllKeys)
        {
            //Find all matching controls based on
            //form collection keys.
            Control control = this.Page.FindControl(key);
            // Page.FindControl is given each posted form key. Keys that match no control, such as
            // hidden framework fields, give null and fail both type tests.
            if (control is TextBox)
            {
                //Convert the Control to TextBox and clear.
                TextBox txt = (TextBox)control;
                txt.Text = string.Empty;
            }
            else if (control is DropDownList)
            {
                //Convert the Control to DropDownList and clear.
                DropDownList ddl = (DropDownList)control;
                ddl.SelectedIndex = -1;
            }
        }


        // ClearSelection at the first checked month clears them all.
        for (int i = 0; i < chkMonthList.Items.Count; i++)
        {
            if (chkMonthList.Items[i].Selected)
            {
                chkMonthList.ClearSelection();
            }
        }
        btnReceive.Visible = true;
        btnReceiveAndPrint.Visible = true;
        grdShowLastFeeDetail.DataSource = null;
        grdShowLastFeeDetail.DataBind();
        chkManuelEdit.Enabled = true;
        lblAdmissionID.Text = string.Empty;
        lblFillName.Text = "Name";
        lblFillFather.Text = "Father";
        lblFillMother.Text = "Mother";
        lblFillClass.Text = "Class";
        lblFillStream.Text = "Stream";
        lblFillFeeGroup.Text = "Fee Group";
        lblFillAdmCatg.Text = "Admn Catg";
        lblFillConcession.Text = "Conc Catg";
        lblFillSTDType.Text = "STD Type";
        lblFillTransport.Text = "Transport";
        lblFillArea.Text = "Area";
        lblFillMobile.Text = "Mobile";
        lblStudentStatus.Text = "||||||||||||||";
        lblTotalPAdv.Text = "0";
        lblTotalPDue.Text = "0";
        lblTotalFees.Text = "0";
        lblTotalConc.Text = "0";
        lblTotalToPay.Text = "0";
        txtToatalPaid.Text = "0";
        lblTotalDue.Text = "0";
        lblTotalAdv.Text = "0";
        lblMessage.Style.Add("display", "none");
        lblReceiptNumber.Text = "Rpt No.";
        // Resetting the caption puts TakeFee back on the new-receipt path after an edit.
        btnReceive.Text = "Receive";
        txtBranch.Enabled = false;
        txtCheque.Enabled = false;
        ddlBank.Enabled = false;
        txtChqDDDate.Enabled = false;
        chkMonthList.Enabled = true;
        chkAll.Enabled = true;
        txtToatalPaid.Enabled = true;
        btnEdit.Enabled = false;
        // The grid boxes are reopened before the grid is emptied. The DataBind below replaces
        // these rows.
        foreach (GridViewRow dr in grdShowFee.Rows)
        {
            TextBox txtConcession = (TextBox)dr.FindControl("txtConcession");
            TextBox txtPaidAmount = (TextBox)dr.FindControl("txtPaidAmount");
            txtConcession.Enabled = true;
            txtPaidAmount.Enabled = true;
        }
        grdShowFee.DataSource = string.Empty;
        grdShowFee.DataBind();
        grdShowLastFeeDetail.DataSource = string.Empty;
        grdShowLastFeeDetail.DataBind();
        btnCalculate.Enabled = true;
        txtAdmnNo.Enabled = true;
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
    }

    //Show Message
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the
        // alert's string literal. With the fixed key "Confirmation", a second call in the same
        // request adds no new script.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    //For Clear Chach from Crystal Report
    protected void CrystalReportViewer1_Unload(object sender, EventArgs e)
    {
        // Releases the report document: it is closed, disposed and dropped from the field, then a
        // full garbage collection runs. Any later use of rpt in the same page object meets null.
        rpt.Close();
        rpt.Clone();
        rpt.Dispose();
        rpt = null;
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    protected void lblGFeeAmount_TextChanged(object sender, EventArgs e)
    {
        // Recomputes a row's to-pay when its fee box changes and sets paid equal to it. Start from
        // the fee. A positive previous due replaces that with fee + due. A positive previous
        // advance then replaces it with fee − advance. A positive concession is subtracted from
        // the result. Fee 1000, due 200, advance 0 and concession 50 give 1150.
        int Amount = 0;
        TextBox lblGFeeAmount = (TextBox)sender;
        GridViewRow Grow = (GridViewRow)lblGFeeAmount.Parent.Parent;
        Label lblGPDue = (Label)Grow.Cells[0].FindControl("lblGPDue");
        Label lblGToPayAmount = (Label)Grow.Cells[0].FindControl("lblGToPayAmount");
        Label lblGPAdv = (Label)Grow.Cells[0].FindControl("lblGPAdv");
        // txtSubSpecializationFee finds the same lblGFeeAmount box that raised the event.
        TextBox txtSubSpecializationFee = (TextBox)Grow.Cells[0].FindControl("lblGFeeAmount");
        TextBox txtPaidAmount = (TextBox)Grow.Cells[0].FindControl("txtPaidAmount");
        TextBox txtConcession = (TextBox)Grow.Cells[0].FindControl("txtConcession");
        Amount = Convert.ToInt32(txtSubSpecializationFee.Text);
        if (Convert.ToInt32(lblGPDue.Text) > 0)
        {
            Amount = Convert.ToInt32(txtSubSpecializationFee.Text) + Convert.ToInt32(lblGPDue.Text);
        }
        if (Convert.ToInt32(lblGPAdv.Text) > 0)
        {
            Amount = Convert.ToInt32(txtSubSpecializationFee.Text) - Convert.ToInt32(lblGPAdv.Text);
        }
        if (Convert.ToInt32(txtConcession.Text) > 0)
        {
            Amount = Amount - Convert.ToInt32(txtConcession.Text);
        }
        txtPaidAmount.Text = Amount.ToString();
        lblGToPayAmount.Text = Amount.ToString();
        FeesRebind();

    }

    //PopUp Edit Method
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        // Opens the student edit panel for the bound student. Every dropdown is filled before
        // GetData, so its SelectedValue assignments find their items. BindBranchs has to precede
        // BindClass, which reads ddlBranchIDs. The driver list is chosen after GetData has set the
        // transport mode.
        ClearEditStudent();
        StudentEdit.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        BindBranchs();
        BindPresentArea();
        BindDropArea();

        BindClass(Convert.ToInt32(ddlBranchIDs.SelectedValue));
        BindAdmissionCategory();
        BindFeeGroup();

        BindConcession();
        BindClassSection();
        BindStream();
        BindPickRoute();
        BindDropRoute();
        BindMonths();
        BindFatherSalute();
        BindMotherSalute();
        BindReligion();
        BindCategory();
        BindPickStandRoute();
        BindDropStandRoute();
        GetData();

        if (ddlTransportMode.SelectedItem.Text == "School")
        {
            BindSchDriver();
        }
        else
        {
            BindPvtDriver();
        }

    }
    /// <summary>
    /// Loads the bound student's admission record from the GetData branch of USP_tblAdmission into
    /// the edit panel. The lookup uses lblAdmissionID, the search panel's branch and the session
    /// year. Table 0 holds the student; for School or Private transport, table 3 fills the month
    /// grid. A SelectedValue that is not in its list throws, and the message lands in lblMessage.
    /// </summary>
    private void GetData()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataSet ds = new DataSet();

            HshIn.Add("ID", lblAdmissionID.Text);
            HshIn.Add("Identity", "GetData");
            HshIn.Add("BranchID", ddlSerachBranch.SelectedValue);
            HshIn.Add("FY", Session["FY"]);
            // GetDataset returns several tables. Only tables 0 and 3 are read here.
            ds = objSMS.GetDataset("USP_tblAdmission", HshIn);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtAdmissionNo.Text = ds.Tables[0].Rows[0]["AdmissionNo"].ToString();
                txtAdmDates.Text = ds.Tables[0].Rows[0]["AdmissionDate"].ToString();
                ddlBranchIDs.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();
                ddlFather.SelectedValue = ds.Tables[0].Rows[0]["Fsalute"].ToString();
                txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                ddlMother.SelectedValue = ds.Tables[0].Rows[0]["Msalute"].ToString();
                txtMotherName.Text = ds.Tables[0].Rows[0]["MotherName"].ToString();
                txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();
                // For any stored text, only "Male" checks rbMale and only "Female" checks
                // rbFemale. Other text leaves both unchecked.
                if (ds.Tables[0].Rows[0]["Gender"].ToString() != "" || ds.Tables[0].Rows[0]["Gender"].ToString() != null)
                {
                    if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Male")
                    {
                        rbMale.Checked = true;
                    }
                    else
                    {
                        rbMale.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Female")
                    {
                        rbFemale.Checked = true;
                    }
                    else
                    {
                        rbFemale.Checked = false;
                    }
                }
                else
                {
                    rbMale.Checked = true;
                }
                ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0]["AdmissionCategoryID"].ToString();
                txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                txtPresentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();
                // Transport mode and pick/drop type are matched by item text, not value. No match
                // leaves the current selection.
                for (int i = 0; i < ddlTransportMode.Items.Count; i++)
                {
                    if (ddlTransportMode.Items[i].Text == ds.Tables[0].Rows[0]["TransportMode"].ToString())
                    {
                        ddlTransportMode.SelectedIndex = i;
                        break;
                    }
                }
                // Only "School" and "Private" load the route, stand, area, driver and month
                // details.
                if (ds.Tables[0].Rows[0]["TransportMode"].ToString() == "School" || ds.Tables[0].Rows[0]["TransportMode"].ToString() == "Private")
                {
                    for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                    {
                        if (ddlPickDrop.Items[i].Text == ds.Tables[0].Rows[0]["TransportType"].ToString())
                        {
                            ddlPickDrop.SelectedIndex = i;
                            break;
                        }
                    }
                    ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["AreaID"].ToString();

                    ddlPickRoute.SelectedValue = ds.Tables[0].Rows[0]["PickRouteID"].ToString();
                    ddlPickStand.SelectedValue = ds.Tables[0].Rows[0]["PickStandID"].ToString();
                    ddlDropRoute.SelectedValue = ds.Tables[0].Rows[0]["DropRouteID"].ToString();
                    ddlDropStand.SelectedValue = ds.Tables[0].Rows[0]["DropStandID"].ToString();
                    ddlDropArea.SelectedValue = ds.Tables[0].Rows[0]["PAreaID"].ToString();
                    ddlPvtdriver.SelectedValue = ds.Tables[0].Rows[0]["PrivateDriverID"].ToString();

                    // Both time boxes take the same ArrivalTime column.
                    txtPickTime.Text = ds.Tables[0].Rows[0]["ArrivalTime"].ToString();
                    txtDropTime.Text = ds.Tables[0].Rows[0]["ArrivalTime"].ToString();

                    string TransportMonths = ds.Tables[0].Rows[0]["TransportMonthID"].ToString();
                    // The month grid is bound from table 3 of the result, which replaces the list
                    // BindMonths bound.
                    grdMonthName.DataSource = ds.Tables[3];
                    grdMonthName.DataBind();


                    ddlPickRoute.Enabled = true;
                    ddlPickStand.Enabled = true;
                    ddlDropRoute.Enabled = true;
                    ddlDropStand.Enabled = true;
                    ddlPickDrop.Enabled = true;
                    ddlPresentarea.Enabled = true;
                    ddlPvtdriver.Enabled = true;
                    ddlDropArea.Enabled = true;
                    lblPickTime.Visible = true;
                    lblDropTime.Visible = true;
                    ddlBranchIDs.Enabled = false;

                }
                else
                {
                    // For any other mode, the transport lists are locked and cleared, and every
                    // month checkbox, header included, is unchecked.
                    ddlPickRoute.Enabled = false;
                    ddlPickStand.Enabled = false;
                    ddlDropRoute.Enabled = false;
                    ddlDropStand.Enabled = false;
                    ddlPickDrop.Enabled = false;
                    ddlPresentarea.Enabled = false;
                    ddlPvtdriver.Enabled = false;
                    ddlDropArea.Enabled = false;

                    ddlPickStand.SelectedIndex = -1;
                    ddlPickRoute.SelectedIndex = -1;
                    ddlDropRoute.SelectedIndex = -1;
                    ddlDropStand.SelectedIndex = -1;
                    ddlPresentarea.SelectedIndex = -1;
                    ddlDropArea.SelectedIndex = -1;
                    ddlPvtdriver.SelectedIndex = -1;

                    foreach (GridViewRow dr1 in grdMonthName.Rows)
                    {
                        CheckBox chkMonthChild = (CheckBox)dr1.FindControl("chkMonthChild");
                        if (chkMonthChild != null)
                        {
                            chkMonthChild.Checked = false;
                        }

                    }
                    CheckBox chkMonthParent = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
                    if (chkMonthParent.Checked == true)
                    {
                        chkMonthParent.Checked = false;
                    }
                }

                ddlClasses.SelectedValue = ds.Tables[0].Rows[0]["AdmitClassID"].ToString();

                ddlSections.SelectedValue = ds.Tables[0].Rows[0]["AdmitSectionID"].ToString();

                ddlStream.SelectedValue = ds.Tables[0].Rows[0]["StreamID"].ToString();

                txtRollNo.Text = ds.Tables[0].Rows[0]["RollNo"].ToString();
                ddlCons.SelectedValue = ds.Tables[0].Rows[0]["ConcessionID"].ToString();
                ddlFeeGrp.SelectedValue = ds.Tables[0].Rows[0]["FeeGroupID"].ToString();
                ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["CategoryID"].ToString();
                ddlReligionID.SelectedValue = ds.Tables[0].Rows[0]["ReligionID"].ToString();
                txtAdhaStNo.Text = ds.Tables[0].Rows[0]["SAadharNo"].ToString();

                btnEditUpdate.Text = "Update";
            }
            objSMS = null;
            HshIn = null;
            ds = null;

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Saves the edit panel, then rebinds the student when the popup has an admission number, so
    /// the collection popup shows the new details. Months, fee grid and totals are reset, so fees
    /// are recalculated for the changed record.
    /// </summary>
    protected void btnEditUpdate_Click(object sender, EventArgs e)
    {
        UpdateStudent();
        ddlBranchIDs.Enabled = false;
        if (txtAdmnNo.Text != null && txtAdmnNo.Text != string.Empty && txtAdmnNo.Text != "")
        {
            BindStudentLastfee(txtAdmnNo.Text);
            BindStudentInfo(txtAdmnNo.Text);
            BindLastFeeReceiptDetail();
            btnReceive.Visible = true;
            btnReceiveAndPrint.Visible = true;
        }
        for (int i = 0; i < chkMonthList.Items.Count; i++)
        {
            if (chkMonthList.Items[i].Selected)
            {
                chkMonthList.ClearSelection();
            }
        }
        grdShowFee.DataSource = string.Empty;
        grdShowFee.DataBind();
        lblTotalPAdv.Text = "0";
        lblTotalPDue.Text = "0";
        lblTotalFees.Text = "0";
        lblTotalConc.Text = "0";
        lblTotalToPay.Text = "0";
        txtToatalPaid.Text = "0";
        lblTotalAdv.Text = "0";
        lblTotalDue.Text = "0";
    }

    //Update Student
    private void UpdateStudent()
    {
        // Sends the whole edit panel to the UpdateFStu branch of USP_tblAdmission. Each dropdown
        // value passed through Convert.ToInt32 has to be numeric; the "Select" rows give 0. The
        // name is sent both split and as first + space + last, so first "X" and last "Y" give "X
        // Y".
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();

        HshIn.Add("Identity", "UpdateFStu");
        HshIn.Add("ID", lblAdmissionID.Text);
        HshIn.Add("UserID", Session["UserID"]);
        HshIn.Add("FY", Session["FY"].ToString());
        HshIn.Add("BranchID", ddlBranchIDs.SelectedValue);
        HshIn.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
        HshIn.Add("AdmissionDate", txtAdmDates.Text.Trim());
        HshIn.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
        HshIn.Add("SFirstName", txtFirstName.Text.Trim());
        HshIn.Add("SLastName", txtLastName.Text.Trim());
        HshIn.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
        HshIn.Add("FatherName", txtFatherName.Text.Trim());
        HshIn.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
        HshIn.Add("MotherName", txtMotherName.Text.Trim());
        HshIn.Add("AdmitClassID", Convert.ToInt32(ddlClasses.SelectedValue));
        HshIn.Add("AdmitSectionID", Convert.ToInt32(ddlSections.SelectedValue));
        HshIn.Add("ClassID", Convert.ToInt32(ddlClasses.SelectedValue));
        HshIn.Add("SectionID", Convert.ToInt32(ddlSections.SelectedValue));

        HshIn.Add("RollNo", txtRollNo.Text.Trim());
        HshIn.Add("AdmitRollno", txtRollNo.Text.Trim());
        HshIn.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));

        HshIn.Add("FMobileNo", txtFatherMobNo.Text.Trim());
        HshIn.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
        HshIn.Add("DOB", txtDateOfBirth.Text.Trim());
        HshIn.Add("DOBinWords", hfDOBInWords.Value);
        HshIn.Add("AgeYYMMDD", txtAge.Text);

        HshIn.Add("CategoryID", ddlCategory.SelectedValue);
        HshIn.Add("ReligionID", ddlReligionID.SelectedValue);
        HshIn.Add("SAadharNo", txtAdhaStNo.Text);
        HshIn.Add("ConcessionID", Convert.ToInt32(ddlCons.SelectedValue));
        HshIn.Add("FeeGroupID", Convert.ToInt32(ddlFeeGrp.SelectedValue));

        HshIn.Add("Address", txtPresentaddress.Text.Trim());
        HshIn.Add("PAddress", txtPresentaddress.Text.Trim());
        // With neither radio button checked, Gender is left out.
        if (rbMale.Checked)
        {
            HshIn.Add("Gender", "Male");
        }
        else if (rbFemale.Checked)
        {
            HshIn.Add("Gender", "Female");
        }

        // The father's mobile is also sent as ContactNo and SMSALERT. SMSALERT is the number
        // BindStudentInfo shows and SendSMS texts.
        HshIn.Add("ContactNo", txtFatherMobNo.Text.Trim());
        HshIn.Add("SMSALERT", txtFatherMobNo.Text.Trim());
        HshIn.Add("TransportMode", ddlTransportMode.SelectedItem.Text);
        // Transport fields are sent only for School or Private. For other modes they are left out.
        if (ddlTransportMode.SelectedItem.Text == "School" || ddlTransportMode.SelectedItem.Text == "Private")
        {
            HshIn.Add("TransportType", ddlPickDrop.SelectedItem.Text);
            HshIn.Add("PickRouteID", ddlPickRoute.SelectedValue);
            HshIn.Add("PickStandID", ddlPickStand.SelectedValue);

            HshIn.Add("DropRouteID", ddlDropRoute.SelectedValue);
            HshIn.Add("DropStandID", ddlDropStand.SelectedValue);
            HshIn.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));

            HshIn.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue));

            HshIn.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue));



            // Checked transport months are joined by their data key with a trailing comma that is
            // kept, so keys 4 and 5 give "4,5,". With none checked, TransportMonthID is left out.
            string CTransportMonths = string.Empty;
            foreach (GridViewRow dr in grdMonthName.Rows)
            {
                CheckBox chkMonthChild = (CheckBox)dr.FindControl("chkMonthChild");
                if (chkMonthChild.Checked == true)
                {
                    CTransportMonths = CTransportMonths + grdMonthName.DataKeys[dr.RowIndex].Values[0].ToString() + ',';
                }
            }
            if (CTransportMonths != null && CTransportMonths != "")
            {
                HshIn.Add("TransportMonthID", CTransportMonths);
            }
        }


        // A positive result sets the success message and keeps the "Update" caption. Any other
        // result leaves lblstumsg as it was.
        int Result = objSMS.GetExecuteQuery("USP_tblAdmission", HshIn);
        if (Result > 0)
        {
            lblstumsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + "Close" + "</a></div></div>";
            btnEditUpdate.Text = "Update";
        }
        objSMS = null;
        HshIn = null;

        // After the postback, passes the txtTabHidden text, encoded as a JavaScript string, to the
        // page's OnClickLbrad function.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);

    }

    //Close StudentEdit Panel
    protected void imgStudEditClose_Click(object sender, ImageClickEventArgs e)
    {
        StudentEdit.Style.Add("display", "none");
    }

    /// <summary>
    /// Blanks the edit panel before GetData fills it. The salute lists select "Mr." and "Mrs." by
    /// text, which throws if either is missing. BindMonths rebinds the month grid to clear its
    /// checks.
    /// </summary>
    private void ClearEditStudent()
    {
        txtAdmissionNo.Text = string.Empty;
        txtLastName.Text = string.Empty;
        txtDateOfBirth.Text = string.Empty;
        txtFatherName.Text = string.Empty;
        txtMotherName.Text = string.Empty;
        txtFatherMobNo.Text = string.Empty;
        ddlAdmissionCategory.SelectedIndex = -1;
        ddlClasses.SelectedIndex = -1;
        ddlSections.SelectedIndex = -1;
        ddlStream.SelectedIndex = -1;
        ddlCons.SelectedIndex = -1;
        ddlFeeGrp.SelectedIndex = -1;
        ddlCategory.SelectedIndex = -1;
        ddlReligionID.SelectedIndex = -1;
        txtAdhaStNo.Text = string.Empty;
        txtPresentaddress.Text = string.Empty;
        ddlTransportMode.SelectedIndex = -1;
        ddlPresentarea.SelectedIndex = -1;
        ddlPickDrop.SelectedIndex = -1;
        ddlPickRoute.SelectedIndex = -1;
        ddlPickStand.SelectedIndex = -1;
        ddlDropArea.SelectedIndex = -1;
        ddlDropRoute.SelectedIndex = -1;
        ddlDropStand.SelectedIndex = -1;
        ddlPvtdriver.SelectedIndex = -1;

        lblstumsg.Text = string.Empty;
        ddlFather.Items.FindByText("Mr.").Selected = true;
        ddlMother.Items.FindByText("Mrs.").Selected = true;
        rbMale.Checked = true;
        rbFemale.Checked = false;
        ddlBranchIDs.Enabled = true;
        BindMonths();
    }

    //Transport Mode On Change
    protected void ddlTransportMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        // "Own" unchecks every transport month, locks and clears each transport list and hides the
        // time fields. Any other mode loads the matching driver list, School or private, and
        // unlocks them. In both cases OnClickLbrad is called with the hidden tab value.
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        if (ddlTransportMode.SelectedItem.Text == "Own")
        {
            foreach (GridViewRow dr in grdMonthName.Rows)
            {
                CheckBox chkMonthChild = (CheckBox)dr.FindControl("chkMonthChild");
                if (chkMonthChild != null)
                {
                    chkMonthChild.Checked = false;
                }

            }
            CheckBox chkMonthParent = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
            if (chkMonthParent.Checked == true)
            {
                chkMonthParent.Checked = false;
            }
            ddlPickRoute.Enabled = false;
            ddlPickStand.Enabled = false;
            ddlDropRoute.Enabled = false;
            ddlDropStand.Enabled = false;
            ddlPickDrop.Enabled = false;
            ddlDropArea.Enabled = false;
            ddlPvtdriver.Enabled = false;
            ddlPresentarea.Enabled = false;
            grdMonthName.Enabled = false;
            lblPickTime.Visible = false;
            txtPickTime.Visible = false;
            lblDropTime.Visible = false;
            txtDropTime.Visible = false;
            ddlPickRoute.SelectedIndex = -1;
            ddlPickStand.SelectedIndex = -1;
            ddlDropRoute.SelectedIndex = -1;
            ddlDropStand.SelectedIndex = -1;
            ddlPresentarea.SelectedIndex = -1;

            ddlPvtdriver.SelectedIndex = -1;
            ddlDropArea.SelectedIndex = -1;
        }
        else
        {
            if (ddlTransportMode.SelectedItem.Text == "School")
            {
                BindSchDriver();
            }
            else
            {
                BindPvtDriver();
            }
            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    //On Fee Type Selection Change
    protected void ddlPaymentType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A payment-type change restarts paging at 1. BindMainGrid sends the selected value as
        // PaymentMode.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    //Student Cancel Panel
    protected void imgClosePortlet1_Click(object sender, ImageClickEventArgs e)
    {
        // Hides the cancel panel that the Deletes command shows.
        POPCancelForm.Style.Add("display", "none");
    }

    protected void btnCancelAdmission_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// One fee grid row for txtToatalPaid_TextChanged: its index in grdShowFee, its fee header ID,
    /// and in Paid the row's to-pay amount, which is the sort key.
    /// </summary>
    private class sortFeegrid
    {
        public int RowIndex
        {
            get; set;
        }
        public int HeaderID { get; set; }
        public int Paid
        {
            get; set;
        }
    }

    /// <summary>
    /// Running totals for BindPartialFee. The new page object built for each request starts them at
    /// 0.
    /// </summary>
    int VlblTotalPAdv = 0;
    int VlblTotalPDue = 0;
    int VlblTotalFees = 0;
    int VlblTotalConc = 0;
    int VlblTotalToPay = 0;
    int VtxtToatalPaid = 0;
    int VlblTotalAdv = 0;
    int VlblTotalDue = 0;
    /// <summary>
    /// Running totals for CalculateFeeAmount, also starting at 0 in every request.
    /// </summary>
    int FeeAmount = 0;
    int ConcAmounts = 0;
    /// <summary>
    /// Row index of the TF line, loaded from ViewState by txtToatalPaid_TextChanged. It is 0 when
    /// none was stored.
    /// </summary>
    int TFIndex;
}
