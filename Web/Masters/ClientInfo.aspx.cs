/*
 * Runs a client-maintenance page on top of a web service client. Each action packs form values
 * into a Hashtable with an "Identity" key naming the operation, then sends it to a stored
 * procedure through GetTable (for reads) or GetExecuteQuery (for writes). Page_Load must run first
 * on the initial request, because it stores the permission flags (UADD, UEDIT, UDELETE, UPRINT,
 * UVIEW) in ViewState as the strings "True"/"False", and later handlers read those flags. Paging
 * state lives in ViewState as PageNumber and CountRecord, and GridBind reads and refreshes both.
 * The text of btnSave also acts as a mode switch: "Save" inserts a record and "Update" changes
 * one.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using WebService;




public partial class Student_ClientInfo : System.Web.UI.Page
{
    /// <summary>
    /// Page fields are rebuilt on every request, so Page_Load copies this value back from ViewState
    /// on each postback before Delete reads it.
    /// </summary>
    private string TableName;
    /// <summary>
    /// Without a UserID in the session the request is redirected to login. On the first load the
    /// page is set to 1 and the permission flags are filled, either all "True" for ADMIN or from
    /// CheckPermission for USER. Postbacks restore only TableName, and the flags carry over in
    /// ViewState. Only the admin path calls BindBranch.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                this.ViewState["PageNumber"] = 1;
                // Upper-casing makes the check ignore case. A user type other than ADMIN or USER
                // matches neither branch, so no flags are set and no grid or month list is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {

                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;

                    GridBind();
                    BindBranch();
                  

                    DateTime CurrentDate = DateTime.Now;
                    // The bounds run from 0 to 12 inclusive, so 13 entries are added: the current
                    // month first, with i = 12 giving the same month of the previous year. btnView
                    // sends the selected "MM/yyyy" text to the report viewer.
                    for (int i = 0; i <= 12; i++)
                    {
                        DateTime NewCurrentDate = CurrentDate.AddMonths(-i);
                        string FinalCurrentDate = NewCurrentDate.ToString("MM/yyyy");
                        ddlMonthYear.Items.Add(FinalCurrentDate);
                    }
                
                   
                
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();

                    // The flag is compared as exact text, so any value other than "True", such as
                    // a different case, counts as denied.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridBind();

                        DateTime CurrentDate = DateTime.Now;
                        for (int i = 0; i <= 12; i++)
                        {
                            DateTime NewCurrentDate = CurrentDate.AddMonths(-i);
                            string FinalCurrentDate = NewCurrentDate.ToString("MM/yyyy");
                            ddlMonthYear.Items.Add(FinalCurrentDate);
                        }


                    }
                    else
                    {
                        // The HTML is written into the label as it stands, and AllContent stays at
                        // its markup visibility.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
            }
            else
            {
                // Restored here so that Delete, when reached from a grid command on this postback,
                // passes the stored table name.
                TableName = Convert.ToString(this.ViewState["TableName"]);
            }
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for this request.
            Response.Redirect("~/Login.aspx", true);
        }
    }


    /// <summary>
    /// Asks USP_login, with the CheckPermission identity and the session credentials, for this
    /// user's rights. The five flags are copied from the first returned row. If no row comes back
    /// or the call throws, every flag is set to "False", so Page_Load then shows the denial message
    /// rather than the grid.
    /// </summary>
    private void CheckPermission()


    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable HT = new Hashtable();

            DataTable dt = new DataTable();

            HT.Add("FYID", Session["ID"]);
            HT.Add("Identity", "CheckPermission");

            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);

            // Only row 0 is read; any further rows are ignored.
            dt = ws.GetTable("USP_login", HT);
            if (dt.Rows.Count > 0)
            {

                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();




            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";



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
            // The exception text is shown to the user, and the flags above are already forced to
            // "False" before this runs.
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Chooses insert or update from btnSave.Text, and each path has its own flag: UADD for "Save"
    /// and UEDIT for "Update". Any other mix of button text and flag falls to the Permission Denied
    /// message. Exceptions, including a missing flag in ViewState, end up as the raw message in
    /// lblMessage.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");

        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {


                SmsServicesClient ws = new SmsServicesClient();
                Hashtable HT = new Hashtable();



                // The insert sends DBName but no ID or ExpiredOn, while the update below sends ID
                // and ExpiredOn but no DBName. Both use the same key names that Usp_mstClient
                // reads.
                HT.Add("DBName", txtDBName.Text.ToString().Trim());
                HT.Add("ClientCode", txtClientCode.Text.ToString().Trim());
                HT.Add("ClientName", txtClientName.Text.ToString().Trim());
                HT.Add("Logo", txtlogo.Text.ToString().Trim());
                

                // The value from ddlPaymentType travels under the key ShowAlert, and GetData later
                // reads it back from the ShowAlertMsg column.
                HT.Add("ShowAlert", ddlPaymentType.SelectedValue.Trim());
                HT.Add("Message", txtMsg.Text.ToString().Trim());

                HT.Add("BranchID",ddlBranch.SelectedValue.ToString().Trim());
                HT.Add("MerchantId", txtMerchantId.Text.ToString().Trim());
                HT.Add("Username", txtUsername.Text.ToString().Trim());
                HT.Add("Password", txtPassword.Text.ToString().Trim());
                HT.Add("APIkey", txtAPIkey.Text.ToString().Trim());
                HT.Add("Private_Key", txtPrivate_Key.Text.ToString().Trim());
                HT.Add("SUCCESS_URL", txtSUCCESS_URL.Text.ToString().Trim());
                HT.Add("ContactNo", txtContactNo.Text.ToString().Trim());
                HT.Add("Email", txtEmail.Text.ToString().Trim());
                HT.Add("OwnerName", txtOwnerName.Text.ToString().Trim());
                HT.Add("OwnerContact", txtOwnerContact.Text.ToString().Trim());
                HT.Add("PrincipalName", txtPrincipalName.Text.ToString().Trim());
                HT.Add("PrincipalContact", txtPrincipalContact.Text.ToString().Trim());
                HT.Add("AccountUser", txtAccountUser.Text.ToString().Trim());
                HT.Add("AccountContact", txtAccountContact.Text.ToString().Trim());
                HT.Add("User1", txtUser1.Text.ToString().Trim());
                HT.Add("User1contact", txtUser1contact.Text.ToString().Trim());
                HT.Add("User2", txtUser2.Text.ToString().Trim());
                HT.Add("User2contact", txtUser2contact.Text.ToString().Trim());
                HT.Add("Identity", "Insert");


                int result;
                // A result of 0 or less is reported as a duplicate record. Only a positive count
                // clears the form and refreshes the grid.
                result = ws.GetExecuteQuery("Usp_mstClient", HT);
                if (result > 0)
                {

                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; ;
                    // Clear runs before GridBind, so the popup fields are empty once the refreshed
                    // grid is shown.
                    Clear();
                    GridBind();

                }
                else
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Duplicate Record !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; ;

                ws = null;
                HT = null;

            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                SmsServicesClient ws = new SmsServicesClient();
                int ID = Convert.ToInt32(this.ViewState["ID"]);
                Hashtable HT = new Hashtable();

                // The ID comes from lbID, which GetData filled from the row's Id column when the
                // record was opened.
                HT.Add("ID", lbID.Text.ToString().Trim());
                HT.Add("ClientCode", txtClientCode.Text.ToString().Trim());
                HT.Add("ClientName", txtClientName.Text.ToString().Trim());
                HT.Add("Logo", txtlogo.Text.ToString().Trim());

                HT.Add("ShowAlert", ddlPaymentType.SelectedValue.Trim());
                HT.Add("Message", txtMsg.Text.ToString().Trim());


                // Sent as the text typed in the box, either the row's ExpiredOn value turned into
                // a string by GetData or a date typed after unlocking the field.
                HT.Add("ExpiredOn", txtExpiredDate.Text.ToString().Trim());
                
                HT.Add("BranchID",ddlBranch.SelectedValue.ToString().Trim());
                HT.Add("MerchantId", txtMerchantId.Text.ToString().Trim());
                HT.Add("Username", txtUsername.Text.ToString().Trim());
                HT.Add("Password", txtPassword.Text.ToString().Trim());
                HT.Add("APIkey", txtAPIkey.Text.ToString().Trim());
                HT.Add("Private_Key", txtPrivate_Key.Text.ToString().Trim());
                HT.Add("SUCCESS_URL", txtSUCCESS_URL.Text.ToString().Trim());
                HT.Add("ContactNo", txtContactNo.Text.ToString().Trim());
                HT.Add("Email", txtEmail.Text.ToString().Trim());
                HT.Add("OwnerName", txtOwnerName.Text.ToString().Trim());
                HT.Add("OwnerContact", txtOwnerContact.Text.ToString().Trim());
                HT.Add("PrincipalName", txtPrincipalName.Text.ToString().Trim());
                HT.Add("PrincipalContact", txtPrincipalContact.Text.ToString().Trim());
                HT.Add("AccountUser", txtAccountUser.Text.ToString().Trim());
                HT.Add("AccountContact", txtAccountContact.Text.ToString().Trim());
                HT.Add("User1", txtUser1.Text.ToString().Trim());
                HT.Add("User1contact", txtUser1contact.Text.ToString().Trim());
                HT.Add("User2", txtUser2.Text.ToString().Trim());
                HT.Add("User2contact", txtUser2contact.Text.ToString().Trim());
                HT.Add("Identity", "Update");

                int result;
                result = ws.GetExecuteQuery("Usp_mstClient", HT);
                if (result > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Switching the button back to "Save" means the next submit inserts a record
                    // unless another row is opened for editing.
                    btnSave.Text = "Save";
                    Clear();
                    GridBind();


                }
                else

                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Name already exist. Try with another name.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                ws = null;
                HT = null;

            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";



            }



        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;

        }
    }

    /// <summary>
    /// Builds the request for one page of clients and binds the result to grdMaster. The page
    /// number comes from txtPageNo when that box holds something other than blank or "0", and
    /// otherwise from ViewState. The search text is sent as SchoolName only when it is non-empty.
    /// The total from the result is saved to CountRecord for the paging handlers.
    /// </summary>
    private void GridBind()
    {
        try
        {


            SmsServicesClient ws = new SmsServicesClient();
            Hashtable HT = new Hashtable();

            DataTable dt = new DataTable();
            

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
               
            {
                // Non-numeric text makes Convert.ToInt32 throw. The catch below then shows the
                // message, and the grid keeps its previous rows.
                HT.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HT.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));

            }

            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
                HT.Add("SchoolName", txtSearch.Text.Trim());

            
            // Paid maps to "0", and every other state, including unpaid or neither button checked,
            // maps to "1".
            if (rbPaid.Checked)
            {
                HT.Add("ShowAlert","0");

            }
            else
            {
                HT.Add("ShowAlert", "1");

            }

            HT.Add("Identity", "GridBind");
            dt = ws.GetTable("Usp_mstClient", HT);

            if (dt.Rows.Count > 0)
            {

                grdMaster.DataSource = dt;
                grdMaster.DataBind();

                // The total is taken from the "count" column of the first row, not from
                // dt.Rows.Count. imgNext and btnGo base their page arithmetic on it.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {

                // An empty table is still bound, so the grid clears instead of keeping rows from
                // the previous page or filter.
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            ws = null;
            HT = null;
            dt = null;

        }

        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }


    }

    /// <summary>
    /// Handles the grid's row buttons by CommandName. "Edite" opens the edit popup (light), and
    /// "Follow" opens the follow-up popup (light2) with today's date. Both load the row through
    /// GetData. Only "Deletes" checks a permission flag here; saving an edit or a follow-up is
    /// checked later in btnSave_Click or btnFSave_Click.
    /// </summary>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command names must match the CommandName values in the markup exactly, including
        // their spelling.
        if (e.CommandName == "Edite")
        {
            lblMessage.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();

            this.ViewState["ID"] = ID;

            lblMessage.Style.Add("display", "none");


            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            // CommandArgument must be a numeric row id, because Convert.ToInt32 throws on anything
            // else.
            GetData(Convert.ToInt32(ID));

        }

        if (e.CommandName == "Follow")
        {
            lblMessage.Style.Add("display", "none");
            string ID1 = e.CommandArgument.ToString();

            this.ViewState["ID"] = ID1;

            lblMessage.Style.Add("display", "none");


            light2.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            // GetData also switches btnSave to "Update" and fills lbID, which btnFSave_Click sends
            // as ClientID.
            GetData(Convert.ToInt32(ID1));
            // In .NET custom formats the "/" stands for the current culture's date separator, so
            // the text can differ by server culture.
            string EntryDate = System.DateTime.Now.ToString("dd/MM/yyyy");
            txtFDated.Text = EntryDate;
            txtFDated.ReadOnly = true;

        }

        else if (e.CommandName == "Deletes")
        {

            lblMessage.Style.Add("display", "block");
            // Without UDELETE the row stays in place, and only the denial message is shown.
            if (this.ViewState["UDELETE"].ToString() == "True")
            {


                string ID = e.CommandArgument.ToString();

                Delete(Convert.ToInt32(ID));

            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


            }


        }



    }

    /// <summary>
    /// Loads one client by ID through the GetData identity. When a row is found, every input is
    /// made read-only and both dropdowns are disabled. The inputs are then filled from the row's
    /// columns, several of which use School* names, and the button is switched to "Update". When no
    /// row is found, the controls and the button text stay as they were.
    /// </summary>
    private void GetData(Int32 ID)
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable dt = new DataTable();
        HT.Add("ID", ID);
        HT.Add("Identity", "GetData");

        dt = ws.GetTable("Usp_mstClient", HT);
        if (dt.Rows.Count > 0)
        {
            txtClientCode.ReadOnly = true;
            txtFClient.ReadOnly = true;
            txtDBName.ReadOnly = true;
            txtlogo.ReadOnly = true;
            txtClientName.ReadOnly = true;
            txtExpiredDate.ReadOnly = true;
            txtMsg.ReadOnly = true;
            txtMerchantId.ReadOnly = true;
            txtUsername.ReadOnly = true;
            txtPassword.ReadOnly = true;
            txtAPIkey.ReadOnly = true;
            txtPrivate_Key.ReadOnly = true;
            txtSUCCESS_URL.ReadOnly = true;
            txtContactNo.ReadOnly = true;
            txtEmail.ReadOnly = true;
            txtOwnerName.ReadOnly = true;
            txtOwnerContact.ReadOnly = true;
            txtPrincipalName.ReadOnly = true;
            txtPrincipalContact.ReadOnly = true;
            txtAccountUser.ReadOnly = true;
            txtAccountContact.ReadOnly = true;
            txtUser1.ReadOnly = true;
            txtUser1contact.ReadOnly = true;
            txtUser2.ReadOnly = true;
            txtUser2contact.ReadOnly = true;
            ddlPaymentType.Enabled = false;
            ddlBranch.Enabled = false;


            // ToString on a DBNull column gives an empty string, so null database values appear as
            // blank boxes.
            txtClientCode.Text = dt.Rows[0]["SchoolCode"].ToString();
            txtDBName.Text = dt.Rows[0]["DBName"].ToString();
            txtlogo.Text = dt.Rows[0]["SchoolLogo"].ToString();
            txtClientName.Text = dt.Rows[0]["SchoolName"].ToString();
            txtFClient.Text = dt.Rows[0]["SchoolName"].ToString();
            txtExpiredDate.Text = dt.Rows[0]["ExpiredOn"].ToString();
            txtMsg.Text = dt.Rows[0]["AlertMSg"].ToString();
            txtMerchantId.Text = dt.Rows[0]["MerchantId"].ToString();
            txtUsername.Text = dt.Rows[0]["Username"].ToString();
            txtPassword.Text = dt.Rows[0]["Password"].ToString();
            txtAPIkey.Text = dt.Rows[0]["APIkey"].ToString();
            txtPrivate_Key.Text = dt.Rows[0]["Private_Key"].ToString();
            txtSUCCESS_URL.Text = dt.Rows[0]["SUCCESS_URL"].ToString();
            txtContactNo.Text = dt.Rows[0]["ContactNo"].ToString();
            txtEmail.Text = dt.Rows[0]["Email"].ToString();
            txtOwnerName.Text = dt.Rows[0]["OwnerName"].ToString();
            txtOwnerContact.Text = dt.Rows[0]["OwnerContact"].ToString();
            txtPrincipalName.Text = dt.Rows[0]["PrincipalName"].ToString();
            txtPrincipalContact.Text = dt.Rows[0]["PrincipalContact"].ToString();
            txtAccountUser.Text = dt.Rows[0]["AccountUser"].ToString();
            txtAccountContact.Text = dt.Rows[0]["AccountContact"].ToString();
            txtUser1.Text = dt.Rows[0]["User1"].ToString();
            txtUser1contact.Text = dt.Rows[0]["User1contact"].ToString();
            txtUser2.Text = dt.Rows[0]["User2"].ToString();
            txtUser2contact.Text = dt.Rows[0]["User2Contact"].ToString();
            lbID.Text = dt.Rows[0]["Id"].ToString();
            // If the list already holds items and none has this value, ListControl throws
            // ArgumentOutOfRangeException.
            ddlPaymentType.SelectedValue = dt.Rows[0]["ShowAlertMsg"].ToString();
            ddlBranch.SelectedValue = dt.Rows[0]["Branchid"].ToString();
           



            // The fields stay locked after this. btnEndableEdit_Click has to unlock them before an
            // edited update can be typed in.
            btnSave.Text = "Update";
        }
        ws = null;
        HT = null;
        dt = null;
    }
    /// <summary>
    /// Deletes one client through the Delete identity, also sending the session's ID as FYID and
    /// the restored TableName. The finally block calls GridBind whether the delete succeeded,
    /// returned 0 or threw, so the grid always reflects the current data.
    /// </summary>
    private void Delete(Int32 ID)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            HT.Add("ID", ID);
            HT.Add("FYID", Session["ID"]);
            HT.Add("Identity", "Delete");
            HT.Add("TableName", TableName);

            int result;

            result = ws.GetExecuteQuery("Usp_mstClient", HT);

            // Only a positive affected count counts as deleted; 0 or less shows "Record Not
            // Deleted".
            if (result > 0)
            {
                lblMessage.Style.Add("Display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


            ws = null;
            HT = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            GridBind();
        }
    }

    /// <summary>
    /// Clearing the page box makes GridBind use the ViewState page, which has just been reset to 1,
    /// so a new search always starts from the first page.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        this.ViewState["PageNumber"] = 1;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Blanks every client input, clears lbID and both dropdown selections (SelectedIndex -1), and
    /// lifts the read-only and disabled state that GetData sets. It does not touch btnSave.Text, so
    /// each caller sets the mode itself.
    /// </summary>
    private void Clear()
    {

        txtClientCode.Text = string.Empty;
        txtlogo.Text = string.Empty;
        txtDBName.Text = string.Empty;
        txtClientName.Text = string.Empty;
        txtExpiredDate.Text = string.Empty;
        txtMsg.Text = string.Empty;
        txtMerchantId.Text = string.Empty;
        txtUsername.Text = string.Empty;
        txtPassword.Text = string.Empty;
        txtAPIkey.Text = string.Empty;
        txtPrivate_Key.Text = string.Empty;
        txtSUCCESS_URL.Text = string.Empty;
        txtContactNo.Text = string.Empty;
        txtEmail.Text = string.Empty;
        txtOwnerName.Text = string.Empty;
        txtOwnerContact.Text = string.Empty;
        txtPrincipalName.Text = string.Empty;
        txtPrincipalContact.Text = string.Empty;
        txtAccountUser.Text = string.Empty;
        txtAccountContact.Text = string.Empty;
        txtUser1.Text = string.Empty;
        txtUser1contact.Text = string.Empty;
        txtUser2.Text = string.Empty;
        txtUser2contact.Text = string.Empty;
        lbID.Text = "";
        ddlPaymentType.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        txtClientCode.ReadOnly = false;
        txtDBName.ReadOnly = false;
        txtlogo.ReadOnly = false;
        txtClientName.ReadOnly = false;
        txtExpiredDate.ReadOnly = false;
        txtMsg.ReadOnly = false;
        txtMerchantId.ReadOnly = false;
        txtUsername.ReadOnly = false;
        txtPassword.ReadOnly = false;
        txtAPIkey.ReadOnly = false;
        txtPrivate_Key.ReadOnly = false;
        txtSUCCESS_URL.ReadOnly = false;
        txtContactNo.ReadOnly = false;
        txtEmail.ReadOnly = false;
        txtOwnerName.ReadOnly = false;
        txtOwnerContact.ReadOnly = false;
        txtPrincipalName.ReadOnly = false;
        txtPrincipalContact.ReadOnly = false;
        txtAccountUser.ReadOnly = false;
        txtAccountContact.ReadOnly = false;
        txtUser1.ReadOnly = false;
        txtUser1contact.ReadOnly = false;
        txtUser2.ReadOnly = false;
        txtUser2contact.ReadOnly = false;
        ddlPaymentType.Enabled = true;
        ddlBranch.Enabled = true;





    }

    /// <summary>
    /// Resets the form and the paging. The search text and the paid/unpaid choice are kept, so the
    /// grid reloads page 1 under the same filter.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        Clear();
        txtPageNo.Text = string.Empty;
        this.ViewState["PageNumber"] = 1;
        GridBind();
    }


    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            // The decrement only happens above page 1, so Prev on the first page does nothing.
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                GridBind();

            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            // Divides the total by the current page number and moves forward only when the
            // rounded-up result is above 10. For example, 35 records on page 3 give 35/3 = 11.67,
            // which rounds up to 12, so the page becomes 4. On page 4, 35/4 = 8.75 rounds up to 9,
            // so Next stops there.
            double PD1 = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double PD2 = Math.Ceiling(PD1);
            if (PD2 > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                GridBind();

            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");

        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Rows are counted as 10 per page, so 35 records give ceiling(3.5) = 4 pages. A
                // request for page 5 is ignored without any message.
                double PD1 = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double PD2 = Math.Ceiling(PD1);
                if (PD2 >= Convert.ToInt32(txtPageNo.Text))
                {
                    // The typed number becomes the ViewState page. GridBind also reads txtPageNo
                    // directly, since the box is not cleared here.
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();

                }

            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Changing the filter resets to page 1, because the old page number may not exist in the new
    /// result. GridBind reads rbPaid.Checked to pick the filter value.
    /// </summary>
    protected void rbPaid_CheckedChanged(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        this.ViewState["PageNumber"] = 1;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Same reset as the paid handler; with rbPaid unchecked, GridBind sends ShowAlert "1".
    /// </summary>
    protected void rbUnpaid_CheckedChanged(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        this.ViewState["PageNumber"] = 1;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }


    /// <summary>
    /// Hides both popups, the overlay and the message, but leaves the field contents and
    /// btnSave.Text unchanged.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        light2.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }



    protected void Imagebtnclose_Click(object sender, ImageClickEventArgs e)
    {

    }



    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {

    }

    /// <summary>
    /// Acts only when UADD is "True"; otherwise the click does nothing and shows no message. It
    /// opens the edit popup in "Save" mode with an empty form and today's date pre-filled in the
    /// expiry box.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            Clear();
            
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            txtClientName.Text = string.Empty;
            ddlBranch.SelectedIndex = -1;
            btnSave.Text = "Save";
            txtExpiredDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            // The pre-filled date is also stored under txtFromDate in ViewState.
            this.ViewState["txtFromDate"] = txtExpiredDate.Text;

            txtClientName.Text = "";
        }
    }

    protected void ddlPaymentType_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Fills ddlBranch from Usp_MasterBindData, showing ShortCode and using ID as the value, for
    /// the session's user and FY. On failure the message goes only to the console, and the dropdown
    /// keeps whatever it held before.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();

            HT.Add("Identity", "BindBranch");
            HT.Add("UserID", Session["Userid"].ToString());
            HT.Add("FY", Session["FY"].ToString());
          
            dt = ws.GetTable("Usp_MasterBindData", HT);

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ws = null;
            HT = null;
            dt = null;

        }
        catch (Exception Ex)
        {
            Console.WriteLine(Ex.Message);
        }
    }

    /// <summary>
    /// Undoes the locks set by GetData so the opened record can be edited. btnSave keeps its
    /// "Update" text, so the next save updates the same lbID.
    /// </summary>
    protected void btnEndableEdit_Click(object sender, EventArgs e)
    {

        txtClientCode.ReadOnly = false;
        txtDBName.ReadOnly = false;
        txtlogo.ReadOnly = false;
        txtClientName.ReadOnly = false;
        txtExpiredDate.ReadOnly = false;
        txtMsg.ReadOnly = false;
        txtMerchantId.ReadOnly = false;
        txtUsername.ReadOnly = false;
        txtPassword.ReadOnly = false;
        txtAPIkey.ReadOnly = false;
        txtPrivate_Key.ReadOnly = false;
        txtSUCCESS_URL.ReadOnly = false;
        txtContactNo.ReadOnly = false;
        txtEmail.ReadOnly = false;
        txtOwnerName.ReadOnly = false;
        txtOwnerContact.ReadOnly = false;
        txtPrincipalName.ReadOnly = false;
        txtPrincipalContact.ReadOnly = false;
        txtAccountUser.ReadOnly = false;
        txtAccountContact.ReadOnly = false;
        txtUser1.ReadOnly = false;
        txtUser1contact.ReadOnly = false;
        txtUser2.ReadOnly = false;
        txtUser2contact.ReadOnly = false;
        ddlPaymentType.Enabled = true;
        ddlBranch.Enabled = true;





    }

    protected void btnView_Click(object sender, EventArgs e)
    {
       
            var appPath = HttpContext.Current.Request.Url.Authority;
        // Passing false lets the rest of the page lifecycle finish before the redirect. The
        // selected month is passed as FD in its "MM/yyyy" form.
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=FollowUpList"+ "&FD="+  ddlMonthYear.SelectedValue.ToString(), false);
       
    }

    /// <summary>
    /// Saves a follow-up for the client opened through the "Follow" command, which requires UEDIT.
    /// The client id comes from lbID, and the ddlModul choice is sent under the Username key. On
    /// success it clears the form, returns btnSave to "Save" and refreshes the grid; a result of 0
    /// or less is shown as already existing.
    /// </summary>
    protected void btnFSave_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UEDIT"].ToString() == "True")
        {
            lblMessage.Style.Add("display", "block");
            SmsServicesClient ws = new SmsServicesClient();
            int ID = Convert.ToInt32(this.ViewState["ID"]);
            Hashtable HT = new Hashtable();

            HT.Add("ClientID", lbID.Text.ToString().Trim());
            HT.Add("Message", txtFFeedback.Text.ToString().Trim());
            HT.Add("Username", ddlModul.SelectedValue.ToString().Trim());
            HT.Add("User1", txtFUser.Text.ToString().Trim());
            HT.Add("User1contact", txtFContectNo.Text.ToString().Trim());
            // Session["FY"] is converted with ToString here, and the same FY value is sent by
            // BindBranch.
            HT.Add("Fy", Session["FY"].ToString());
            HT.Add("Identity", "InsertFollowUp");

            int result;
            result = ws.GetExecuteQuery("Usp_mstClient", HT);
          
            if (result > 0)
            {

                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; ;
                btnSave.Text = "Save";
                Clear();
                GridBind();

            }

            else

                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Already exist. Try with Another.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            ws = null;
            HT = null;

        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void btnFReset_Click(object sender, EventArgs e)
    {

    }
}
