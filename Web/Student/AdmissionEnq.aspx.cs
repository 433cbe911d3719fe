/*
 * Public admission enquiry form that posts a student's details through the web service. On first
 * load, getfy stores the current financial year in session and BindBranch sends that year to fill
 * the branch list. BindClass then loads the classes of the selected branch, and BindFinancialYear
 * shows the licence details and the latest year. Changing a branch or resetting the form rebinds
 * the class list, and saving reports the result as a browser alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using AjaxControlToolkit;



public partial class Student_AdmissionEnq : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // Every permission flag is set to "True" on each first load and is kept in view state
            // across postbacks.
            ViewState["UADD"] = "True";
            ViewState["UDELETE"] = "True";
            ViewState["UEDIT"] = "True";
            ViewState["UPRINT"] = "True";
            ViewState["UVIEW"] = "True";
            // Clearing RegnNo here means a value left from an earlier page in the same session
            // does not carry into this form.
            Session["RegnNo"] = null;
            btnSave.Visible = true;
            // Order matters: getfy sets Session["FY"], which BindBranch sends to the service, and
            // BindClass reads ddlBranchID.SelectedValue, which exists only after BindBranch has
            // bound.
            getfy();
            BindBranch();
            BindFinancialYear();
            BindClass();
        }
    }

    private void BindClass()
    {

        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable DT = new DataTable();
            ht.Add("Identity", "mstBindClassReg");
            // With an empty branch list, SelectedValue is an empty string and that is what the
            // service receives.
            ht.Add("BranchID", ddlBranchID.SelectedValue);
            DT = objservice.GetTable("USP_tblRegistrationOnline", ht);
            // A "Select" row with ID "0" is put at index 0, so the first entry of the class list
            // is always that placeholder and the real classes follow it.
            DataRow dr = DT.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            DT.Rows.InsertAt(dr, 0);
            ddlClasss.DataSource = DT;
            ddlClasss.DataTextField = "Class";
            ddlClasss.DataValueField = "ID";
            ddlClasss.DataBind();

            #region Garbage Collection
            objservice = null;
            ht = null;
            DT = null;
            #endregion
        }
        catch (Exception ex)
        {

        }
    }

    public void getfy()
    {
        WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable DT = new DataTable();
        DataSet DS = new DataSet();
        ht.Add("Identity", "Getfy");

        // Nothing here catches exceptions, so a service failure propagates out of Page_Load.
        DS = objservice.GetDataset("USP_tblRegistrationOnline", ht);
        if (DS.Tables[0].Rows.Count > 0)
        {
            // Only the FY of the first row is kept, and it replaces any year already in session;
            // an empty table leaves the session value as it was.
            Session["FY"] = DS.Tables[0].Rows[0]["FY"].ToString();
        }
        #region GarbageCollection
        objservice = null;
        ht = null;

        #endregion
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("StudentName", txtStuName.Text.Trim());
            // The class is sent as its displayed text, not its ID.
            ht.Add("Class", ddlClasss.SelectedItem.Text);
            ht.Add("CurrentSchoolName", txtCurSchool.Text.Trim());
            ht.Add("FatherName", txtFatherName.Text.Trim());
            ht.Add("Address", txtEaddress.Text.Trim());
            ht.Add("MobileNO", txtSMSALERT.Text.Trim());
            ht.Add("ReferenceBY", txtRefBy.Text.Trim());
            // The date of birth is passed as the raw trimmed text, with no parsing here.
            ht.Add("DateofBirth", txtDateOfBirth.Text.Trim());
            ht.Add("Identity", "Insert");

            int enquiryId = objservice.GetExecuteQueryWithReturnID("USP_tblAdmissionEnquiry", ht);
            // A positive ID shows the success alert and sends the browser to AdmissionEnq.aspx;
            // any other ID shows a failure message and keeps the form as entered.
            if (enquiryId > 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Form Submitted Successfully');window.location='AdmissionEnq.aspx';", true);
            }
            else
            {
                ShowMessage("Form could not be submitted. Please try again.");



            }

            #region Garbage Collection

            objservice = null;
            ht = null;
            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        // Save stays visible after a reset so the form can be submitted again.
        btnSave.Visible = true;
        // Rebinding puts the "Select" placeholder back at the top of the class list.
        BindClass();
    }
    private void Clear()
    {
        // Only posted keys that Page.FindControl resolves to a TextBox or DropDownList are
        // changed; keys such as view state fields give null or other control types and are
        // skipped.
        foreach (string str in Request.Form.AllKeys)
        {
            System.Web.UI.Control ctrl = this.Page.FindControl(str);
            if (ctrl is TextBox)
            {
                TextBox text = (TextBox)ctrl;
                text.Text = string.Empty;
            }
            else
            {
                if (ctrl is DropDownList)
                {
                    DropDownList dp = (DropDownList)ctrl;
                    // An index of -1 clears the selection instead of choosing the first item.
                    dp.SelectedIndex = -1;
                }
            }

        }
    }

    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
    }


    private void ShowMessage(string msg)
    {
        System.Text.StringBuilder sbr = new System.Text.StringBuilder();
        sbr.Append("alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sbr.ToString(), true);
    }


    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable DT = new DataTable();

            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"]);
            DT = objservice.GetTable("USP_tblRegistrationOnline", ht);

            ddlBranchID.DataSource = DT;
            ddlBranchID.DataTextField = "FullName";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataBind();

            #region Garbage Collection
            objservice = null;
            ht = null;
            DT = null;
            #endregion
        }
        catch (Exception ex)
        {

        }
    }




    private void BindFinancialYear()
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet DS = new DataSet();
            var sortedTable = new DataTable();
            ht.Add("Identity", "GetFY");
            DS = objservice.GetDataset("USP_Login", ht);

            if (DS.Tables[0].Rows.Count > 0)
            {
                // Both lblBranchName and lblLicenceTo take the LicenceTo column of the first row
                // of the first table.
                lblBranchName.Text = DS.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblLicenceTo.Text = DS.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblAddress.Text = DS.Tables[0].Rows[0]["LicenceAddress"].ToString();
                lblAddress2.Text = DS.Tables[0].Rows[0]["ContactNo"].ToString();
            }

            if (DS.Tables[1].Rows.Count > 0)
            {
                // Rows are ordered by the FY value in descending order and only the first is kept,
                // so the drop-down holds a single entry: the highest year.
                var list = DS.Tables[1].AsEnumerable().OrderByDescending(row => row["FY"]);
                sortedTable = list.Take(1).CopyToDataTable();
                this.ddlFY.DataSource = sortedTable;
                this.ddlFY.DataTextField = "FY";
                this.ddlFY.DataValueField = "ID";
                this.ddlFY.DataBind();
            }

            #region Garbage Collection
            objservice = null;
            ht = null;
            DS = null;
            #endregion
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

}
