/*
 * Runs a receipt voucher page (voucher type "R"): it lists, adds, edits, deletes and prints
 * vouchers and looks up the student a voucher is for. All data goes through a web-service client
 * that calls stored procedures, mostly USP_AccountData, with an "identity" key choosing the
 * operation and a Hashtable of named parameters. Page_Load stores five permission flags in
 * ViewState as the strings "True" or "False", and each action handler checks the relevant flag
 * before acting. BindGridShowDetail stores the page number and total record count in ViewState,
 * and the Go, Previous and Next handlers read them back. Popups open and close by switching the
 * CSS display of light, fade, Div1 and Div2. GetData switches the form to "Update" mode and stores
 * the voucher ID in ViewState, and both save and print depend on that.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Configuration;
using System.Data;
using MySqlConnector;
using System.Web.Profile;





public partial class Masters_FeeDueAdv :System.Web.UI.Page

{

     #region "Page Load"

    protected void Page_Load(object sender, EventArgs e)
    {

        // Every request without a UserID in session is sent to the login page, postbacks included.
        if (Session["UserID"] != null)
        {
            // Flags and lists are set only on the first request; on postbacks the ViewState flags
            // and the dropdown items carry over.
            if (!IsPostBack)
            {
                // Used by BindGridShowDetail whenever the page number box is blank or "0".
                ViewState["PageNumber"] =1;
                // A user type other than ADMIN or USER matches neither branch, so no flags are set
                // and nothing is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag as the literal string "True"; handlers compare against
                    // that exact text.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True"; 
                    AllContent.Visible = true;
                    BindGridShowDetail();
                    BindBank();
                    BindLedger();
                   txtFromDate.Text =DateTime.Now.ToString("dd/MM/yyyy");
                  
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the same five ViewState flags from the service for the "Receipt" menu,
                    // so UVIEW is set before the next line reads it.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindGridShowDetail();
                        BindBank();
                        BindLedger();
                        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                    }
                    else
                    {                        
                        // Without view permission only this message is shown; the grid and
                        // dropdowns stay unbound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                       
                    

                }
            }
           
        }
        else
        {
            // Passing true ends the response at once, so nothing in this method runs afterwards.
            Response.Redirect("~/Login.aspx", true);
        }


        
    }
     #endregion

     #region "Page Permission"
    /// <summary>
    /// Queries USP_login with the session's user name and password and the menu name "Receipt",
    /// then copies the first row's five flag columns into ViewState. If no row comes back, or the
    /// call throws, every flag becomes "False" and each permission check in the page denies the
    /// action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataTable dt = new DataTable();
            htParameter.Add("Identity", "CheckPermission");
            htParameter.Add("UserName", Session["UserName"]);
            htParameter.Add("Password", Session["Password"]);
            htParameter.Add("MenuName", "Receipt");
            dt = obj.GetTable("USP_login", htParameter);
            if (dt.Rows.Count > 0)
            {
                // The column value's text is stored as it is; later checks pass only when that
                // text is exactly "True".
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
            obj = null;
            htParameter = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // Encoded so the exception text shows as plain text in the label rather than as
            // markup.
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
     
    #endregion

     #region "Bind Grvhmasterd"
    /// <summary>
    /// Binds grdshowAccount from USP_AccountData with identity "gridbind" and the financial year
    /// only, with no page number, search text or voucher type.
    /// </summary>
    private void BindgrdFee()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataSet ds = new DataSet();
            htParameter.Add("identity", "gridbind");
            htParameter.Add("FY", Session["FY"]);
            ds = obj.GetDataset("USP_AccountData", htParameter);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdshowAccount.DataSource = ds;
                grdshowAccount.DataBind();
                // The total is read from a "count" column in the first row, not from Rows.Count;
                // the pager handlers later divide this stored value.
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
                ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"];
           }
            else
            {
                grdshowAccount.DataSource = null;
                grdshowAccount.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            htParameter = null;
            ds = null;


        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);

        }
    }
    #endregion

    #region "lblVoucherno"

    protected void lblVoucherno_Click(object sender, EventArgs e)
    {

    }
    #endregion

     #region "btnAddNew"

    /// <summary>
    /// Needs UADD. It resets the form, opens the entry popup in "Save" mode with today's date, and
    /// disables the cheque fields, which fits the payment type that clear() has just set to "Cash".
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblMsgSearch.Style.Add("display","none");
            lblShoMsg.Style.Add("display", "none");
            // Besides emptying the fields, clear() hides both message labels and resets the
            // payment type and the class and section labels.
            clear();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            ddlBank.SelectedIndex = -1;
            txtpersname.Text = string.Empty;
            DDLAccount.SelectedIndex = -1;
             txtamount.Text =string.Empty;
             txtchequeno.Text =string.Empty;
             txtChequeDate.Text =string.Empty;
             txtdesc.Text = string.Empty;
             btnSave.Text = "Save";
             txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
             ViewState["txtFromDate"] = txtFromDate.Text;
            // These stay disabled until ddlPaymentType_SelectedIndexChanged or
            // RBcheque_CheckedChanged enables them.
            txtchequeno.Enabled = false;
            txtChequeDate.Enabled = false;
            ddlBank.Enabled = false;
            txtAdmissionNo.Text = "";
        }
        else
        {
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    #endregion

     #region "Bind Bank"
    /// <summary>
    /// Loads the bank dropdown from Usp_MasterBindData and puts a "Select" placeholder with value
    /// "0" at the top. Any exception is ignored, which leaves the dropdown as it was.
    /// </summary>
    private void BindBank()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataTable dt = new DataTable();
            htParameter.Add("identity", "mstBindDD");
            htParameter.Add("TableName", "Bank");
            dt = obj.GetTable("Usp_MasterBindData", htParameter);
            // NewRow takes the returned table's schema, so the result must have FullName and ID
            // columns for the placeholder assignments to work.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // Inserting at index 0 makes the placeholder the first item and the default selection
            // after DataBind.
            dt.Rows.InsertAt(dr, 0);
            ddlBank.DataSource = dt;
            ddlBank.DataTextField = "FullName";
            ddlBank.DataValueField = "ID";
            ddlBank.DataBind();
            obj = null;
            htParameter = null;
            dt = null;

        }
        catch (Exception ex)
        {
        }
    }
     #endregion

    #region "Bind Ledger"
    /// <summary>
    /// Same pattern as BindBank, applied to the ledger list in DDLAccount, whose selected ID is
    /// later sent as Vendorid.
    /// </summary>
    private void BindLedger()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataTable dt = new DataTable();
            htParameter.Add("identity", "mstBindDD");
            htParameter.Add("TableName", "Ledger");
            dt = obj.GetTable("Usp_MasterBindData", htParameter);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            DDLAccount.DataSource = dt;
            DDLAccount.DataTextField = "FullName";
            DDLAccount.DataValueField = "ID";
            DDLAccount.DataBind();
            obj = null;
            htParameter = null;
            dt = null;

        }
        catch (Exception ex)
        {
        }
    }
     #endregion
          #region "GET Voucherno"
    /// <summary>
    /// Asks USP_AccountData for the next voucher number of type "R" in the session's year and shows
    /// it in txtVoucher. Exceptions are ignored.
    /// </summary>
    private void GetVoucherno()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataTable dt = new DataTable();
            htParameter.Add("identity", "Voucherno");
            htParameter.Add("Type", "R");
            htParameter.Add("Fy", Session["Fy"]);
            dt = obj.GetTable("USP_AccountData", htParameter);
            if (dt.Rows.Count > 0)
            {
                txtVoucher.Text = dt.Rows[0]["Voucheno"].ToString();

                // This conversion throws on text that is not an integer; the catch below swallows
                // that, and txtVoucher has already been set by then.
                int VoucherNo = Convert.ToInt32(txtVoucher.Text);
            } 
            obj = null;
            htParameter = null;
            dt = null;

        }
        catch (Exception ex)
        {
        }
    }
    #endregion


    #region "SAVE"
    /// <summary>
    /// The button's text chooses the operation: "Save" inserts and "Update" changes the record
    /// whose ID is in ViewState. Each branch also needs its flag (UADD or UEDIT), and any other
    /// combination ends in the permission message. Exceptions, such as a failed conversion, show
    /// their encoded text in lblShoMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        // Made visible before branching so that whichever message is set below is shown.
        lblShoMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htParameter = new Hashtable();
                htParameter.Add("FY", Session["FY"]);
                htParameter.Add("Amountgivento", txtpersname.Text);
                htParameter.Add("Vendorid", DDLAccount.SelectedValue);
                htParameter.Add("Amount", txtamount.Text);
                htParameter.Add("Description", txtdesc.Text);
                htParameter.Add("Userid", Session["UserID"]);
                htParameter.Add("Voucherdate", txtFromDate.Text.Trim());
                // On insert the admission ID goes as raw text, even when empty; the update branch
                // converts it and skips it when blank.
                htParameter.Add("AdmissionID", AdmissionID.Text);
                
                htParameter.Add("identity", "Insert");
                htParameter.Add("Type", "R");
                htParameter.Add("Paymentmode", ddlPaymentType.SelectedValue);
                
                // The check uses the item's display text. For any mode other than "Cash" the bank
                // and cheque values are sent; for cash the procedure gets no such keys.
                if(ddlPaymentType.SelectedItem.Text !="Cash")
                {
                    htParameter.Add("Bankid", ddlBank.SelectedValue);
                    htParameter.Add("Chequeno", txtchequeno.Text);
                    htParameter.Add("Chequedate", txtChequeDate.Text);
                }
                 
                
                // The procedure returns the new record's ID; a value above zero is taken as
                // success.
                int strValue = obj.GetExecuteQueryWithReturnID("USP_AccountData", htParameter);
                if (strValue >0 )
                {
                    // Kept so that btnPrint_Click can pass the new voucher's ID to the report, and
                    // so a later switch to "Update" would target it.
                    ViewState["ID"] = strValue;
                    lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridShowDetail();
                }
                else
                {

                    lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record  Not Saved</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htParameter = new Hashtable();
                htParameter.Add("FY", Session["FY"]);
                htParameter.Add("Amountgivento", txtpersname.Text);
                htParameter.Add("Vendorid", DDLAccount.SelectedValue);
                htParameter.Add("Amount", txtamount.Text);
                htParameter.Add("Description", txtdesc.Text);
                // Set by GetData when the row was loaded for editing; without it the update has no
                // target ID.
                htParameter.Add("ID", ViewState["ID"]);
                htParameter.Add("Userid", Session["UserID"]);
                htParameter.Add("Voucherdate", txtFromDate.Text.Trim());

                htParameter.Add("identity", "Update");
                htParameter.Add("Type", "R");
                htParameter.Add("Paymentmode", ddlPaymentType.SelectedValue);

                if(!string.IsNullOrEmpty(AdmissionID.Text))
                {
                    // Convert.ToInt32 throws on non-numeric text, which lands in the catch below
                    // and shows as the message.
                    htParameter.Add("AdmissionID", Convert.ToInt32(AdmissionID.Text));
                }
                
                
                if (ddlPaymentType.SelectedItem.Text !="Cash")
                {
                    htParameter.Add("Bankid", ddlBank.SelectedValue);
                    htParameter.Add("Chequeno", txtchequeno.Text);
                    htParameter.Add("Chequedate", txtChequeDate.Text);
                }

                // The result is read as an affected row count; zero means nothing was updated.
                int strValue = obj.GetExecuteQuery("USP_AccountData", htParameter);
                if (strValue>0)
                {
                    lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridShowDetail();
                  
                }
                else
                {
                    lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
           
            else
            {
                // Reached when the button text is neither value or when the matching flag is not
                // "True".
                lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            

        }
        catch (Exception ex)
        {
            lblShoMsg.Text = HttpUtility.HtmlEncode(ex.Message);
           
        }

    }
    #endregion

    #region "Show GrdView"

    /// <summary>
    /// Rebinds the main grid for the session year, type "R", the current page and the search text.
    /// The first result table holds the page rows and a "count" column with the total; the second
    /// holds the paid total. The total is stored in ViewState for the Go and Next handlers.
    /// </summary>
    private void BindGridShowDetail()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            htParameter.Add("FY", Session["FY"]);
            htParameter.Add("identity", "GridBind");
            htParameter.Add("Type", "R");
            // A typed page number takes priority over ViewState, so the Previous, Next and Search
            // handlers empty the box first. For example, a box holding "3" sends 3 even if
            // ViewState holds 1. Non-numeric text throws, and the catch shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htParameter.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htParameter.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            htParameter.Add("Search", txtSearchStuName.Text.Trim());
           
            ds = obj.GetDataset("USP_AccountData", htParameter);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdshowAccount.DataSource = ds;
                grdshowAccount.DataBind();
               lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
               ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"];
            }
            else
            {
                // An empty DataTable is bound so that the grid shows its empty state instead of
                // the previous page's rows.
                grdshowAccount.DataSource = dt;
                grdshowAccount.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            // The result must contain a second table. The paid total is updated only when that
            // table has a row, so otherwise the label keeps its previous value.
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalgrdPiad.Text = ds.Tables[1].Rows[0]["Total"].ToString();
            }
            obj = null;
            htParameter = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblShoMsg.Text = HttpUtility.HtmlEncode(ex.Message);

        }
    }
         #endregion

    #region "Delete"
    /// <summary>
    /// Deletes by ID alone, sending no year or type. A positive affected count counts as success
    /// and rebinds the grid on its current page.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParameter = new Hashtable();
            DataTable dt = new DataTable();
            
            htParameter.Add("ID", ID);
            htParameter.Add("identity", "Delete");
            int strValue = obj.GetExecuteQuery("USP_AccountData", htParameter);
            if (strValue > 0)
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGridShowDetail(); 

            }
            else
            {               

                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }


        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
     #endregion
    #region "RESET"
    /// <summary>
    /// Empties the form, fetches a fresh voucher number and returns the button to insert mode.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        GetVoucherno();
        btnSave.Text = "Save";
    }
    #endregion

    #region "Clear"

    /// <summary>
    /// Resets the entry fields, hides both message labels and restores the class and section
    /// placeholders. It leaves the date, the admission fields and the enabled state of the controls
    /// unchanged.
    /// </summary>
    private void clear()

    {
        ddlBank.SelectedIndex = -1;
        txtpersname.Text = string.Empty;
        DDLAccount.SelectedIndex = -1;
        txtamount.Text = string.Empty;
        txtchequeno.Text = string.Empty;
        txtChequeDate.Text = string.Empty;
        txtdesc.Text = string.Empty;
        lblMsgSearch.Text = string.Empty;       
        // Callers rely on this reset to "Cash" when they disable the cheque and bank controls
        // right after.
        ddlPaymentType.SelectedValue = "Cash";
        lblclass.Text = "Class";
        lblsec.Text = "Sec";
        lblMsgSearch.Style.Add("display","none");
        lblShoMsg.Style.Add("display", "none");
    }

    #endregion

    #region "GO"


  
    /// <summary>
    /// Jumps to a typed page when it is within range, assuming 10 rows per page. For example, a
    /// count of 35 gives 35 / 10 = 3.5, which rounds up to 4, so page 4 is accepted and page 5 is
    /// silently ignored.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double TotalRecord = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double roundRecordt = Math.Ceiling(TotalRecord);

                if (roundRecordt >= Convert.ToInt32(txtPageNo.Text))
                {
                    // Stored so that Previous and Next continue from the page jumped to.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridShowDetail();
                    
                }

            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }


    }
    #endregion

    #region "Close"
    /// <summary>
    /// Hides the entry popup and its backdrop and resets the form; the record and the grid are not
    /// touched.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        clear();
    }
    #endregion

    #region "Previous"
    /// <summary>
    /// Steps back one page, stopping at page 1.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none"); 
        try
        {
            // Emptied because BindGridShowDetail would otherwise use the typed number in place of
            // the new ViewState page.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                BindGridShowDetail();
                
            }


        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }


    }
    #endregion

    #region "Next"
    /// <summary>
    /// Advances a page when the check below passes; the typed page box is emptied for the same
    /// reason as in imgPrev_Click.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");  
        try
        {
            txtPageNo.Text = string.Empty;
            // The stored count is divided by the current page number, not by the page size. With a
            // count of 35: page 1 gives 35, above 10, so it advances; page 2 gives 17.5, rounded
            // to 18, so it advances; page 3 gives 11.67, rounded to 12, so it advances; page 4
            // gives 8.75, rounded to 9, so it stays.
            double TotalRecord = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundRecordt = Math.Ceiling(TotalRecord);   

            if (roundRecordt > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
                BindGridShowDetail();
                
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
     #endregion

    #region "BtnPrint"

    /// <summary>
    /// Needs UPRINT. It opens the ledger voucher report for the ID in ViewState (set by save or
    /// GetData) and the date in txtFromDate. Passing false lets the rest of the request run instead
    /// of aborting the thread.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string Val = HttpContext.Current.Request.Url.Authority;

            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=LedgerVoucher&VoucherID=" + ViewState["ID"] + "&Date=" + txtFromDate.Text, false);


        }
        else
        {
            // The message goes to lblShowMsg, a different label from lblShoMsg used by save.
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    #endregion

    #region "Search"
    /// <summary>
    /// Always searches from page 1, and the typed page is emptied so it cannot override that. Then
    /// it closes Div1 and the backdrop and resets the form.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowDetail();
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        lblShoMsg.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// Closes the Div1 panel and reopens the entry popup with its backdrop, clearing the form.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        clear();
    }
    #endregion

    #region "DropDownList_SelectedIndexChanged"
    /// <summary>
    /// Acts only when the selected ledger value is exactly "Diesel"; then it rebinds both dropdowns
    /// and enables them with their labels.
    /// </summary>
    protected void ddlAccount_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");      
        if (DDLAccount.SelectedValue == "Diesel")
        {
            BindBank();
            ddlBank.Enabled = true;
            LBlBnk.Enabled = true;
            BindLedger();
            DDLAccount.Enabled = true;
            lblddlaccount.Enabled = true;
           
        }
    }
     #endregion

    #region "Grid Command"
    /// <summary>
    /// CommandArgument holds the voucher ID. "Edits" opens the popup and loads the record without
    /// checking a flag; UEDIT is checked only when the update is saved. "Deletes" requires UDELETE.
    /// </summary>
    protected void grdshowAccount_RowCommand(object sender, GridViewCommandEventArgs e)
     {
         if (e.CommandName == "Edits")
         {

             lblShoMsg.Style.Add("display", "none");
             lblMsgSearch.Style.Add("display", "none");
             String sValue = e.CommandArgument.ToString();
             light.Style.Add("display", "block");
             fade.Style.Add("display", "block");

             // A non-integer argument throws here, and no handler in this method catches it.
             GetData(Convert.ToInt32(sValue));

         }
         if (e.CommandName == "Deletes")
         {
             lblMsgSearch.Style.Add("display", "block");
             if (ViewState["UDELETE"].ToString() == "True")
             {
                 String sValue = e.CommandArgument.ToString();
                 Delete(Convert.ToInt32(sValue));
             }
             else
             {
                 lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
             }

         }

     }
    #endregion

    #region "GetData"

    /// <summary>
    /// Loads one voucher by ID and year and fills the form. Only when a row is found does it store
    /// the ID and switch the button to "Update". It has no try/catch, so service or conversion
    /// errors reach the caller.
    /// </summary>
    private void GetData(int ID)

    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable htParameter = new Hashtable();
        DataSet Ds = new DataSet();
        htParameter.Add("identity", "GetData");
        htParameter.Add("FY", Session["FY"]);
        htParameter.Add("ID", ID);
        Ds = obj.GetDataset("USP_AccountData", htParameter);
        if (Ds.Tables[0].Rows.Count > 0)
        {
            ViewState["ID"] = ID;
            btnSave.Text = "Update";
            // The date is read from a column named "Vouchedate" and shown as its raw text, not
            // reformatted to dd/MM/yyyy.
            txtFromDate.Text =Ds.Tables[0].Rows[0]["Vouchedate"].ToString();
            txtpersname.Text = Ds.Tables[0].Rows[0]["Amountgivento"].ToString();
            txtamount.Text = Ds.Tables[0].Rows[0]["Amount"].ToString();
            txtchequeno.Text = Ds.Tables[0].Rows[0]["Chequeno"].ToString();
            txtChequeDate.Text = Ds.Tables[0].Rows[0]["Chequedate"].ToString();
            txtdesc.Text = Ds.Tables[0].Rows[0]["Description"].ToString();
            AdmissionID.Text =Convert.ToString(Ds.Tables[0].Rows[0]["StudentEmpID"]);

                // A DBNull value's ToString gives an empty string, so the empty check decides
                // this; a missing class leaves the label at its current text.
                if (Ds.Tables[0].Rows[0]["class"].ToString() != null && Ds.Tables[0].Rows[0]["class"].ToString() != "")
                {
                    lblclass.Text = Ds.Tables[0].Rows[0]["class"].ToString();
                }
                if (Ds.Tables[0].Rows[0]["section"].ToString() != null && Ds.Tables[0].Rows[0]["section"].ToString() != "")
                {
                    lblsec.Text = Ds.Tables[0].Rows[0]["section"].ToString();
                }
           
            // SelectedValue must match an existing item's value, for example "Cash", which is what
            // clear() also sets.
            ddlPaymentType.SelectedValue = Ds.Tables[0].Rows[0]["Paymentmode"].ToString();
            if (Ds.Tables[0].Rows[0]["Vendorid"].ToString() != null && Ds.Tables[0].Rows[0]["Vendorid"].ToString() != "")

            {
                DDLAccount.SelectedValue = Ds.Tables[0].Rows[0]["Vendorid"].ToString();
            }

            // The bank is selected only for non-cash records that have a bank ID; cash records
            // keep whatever bank selection was there.
            if (Ds.Tables[0].Rows[0]["Paymentmode"].ToString() != "Cash" && Ds.Tables[0].Rows[0]["Bankid"].ToString() != null && Ds.Tables[0].Rows[0]["Bankid"].ToString() != "")
            {
                ddlBank.SelectedValue = Ds.Tables[0].Rows[0]["Bankid"].ToString();
            }
        
        }
        obj = null;
        htParameter = null;
        Ds = null;

    }
    #endregion

    #region "ImgSearch"
    protected void ImgAdmSearch_Click(object sender, ImageClickEventArgs e)
    {
    }
   
    #endregion

    #region "RadioButton Checked Changed"

    /// <summary>
    /// Disables the cheque fields like the cash case of ddlPaymentType_SelectedIndexChanged, but
    /// leaves their values in place.
    /// </summary>
    protected void RBcash_CheckedChanged(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        txtchequeno.Enabled = false;
        txtChequeDate.Enabled = false;
        ddlBank.Enabled = false;
            
    }
    /// <summary>
    /// Enables the cheque number, cheque date and bank controls.
    /// </summary>
    protected void RBcheque_CheckedChanged(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        txtchequeno.Enabled = true;
        txtChequeDate.Enabled = true;
        ddlBank.Enabled = true;
    }
   
    
    #endregion
    #region "Bind Grid admission show"
    /// <summary>
    /// Searches students by calling USP_masterBindData ("SearchAllStudent") directly over MySQL
    /// with the "myConnectionString" connection string, not through the web service. The
    /// admission-number and mobile filters are added only when filled. Both branches bind the
    /// table, so no match shows the grid's empty state. Exceptions are ignored.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        DataTable dt = new DataTable();

        using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {
                string StoreProcedureName = "USP_masterBindData";
                using (MySqlCommand cmd = new MySqlCommand(StoreProcedureName, con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Identity", "SearchAllStudent");
                    cmd.Parameters.AddWithValue("@FY",Session["FY"]);
                    if (txtAdmno.Text != null && txtAdmno.Text != string.Empty && txtAdmno.Text != "")
                    {
                        cmd.Parameters.AddWithValue("Search", txtAdmno.Text);
                    }
                    if (txtMF.Text != null && txtMF.Text != string.Empty && txtMF.Text != "")
                    {
                        cmd.Parameters.AddWithValue("SearchMob", txtMF.Text);
                    }
                    con.Open();
                    // The shared helper receives the command after the optional parameters are
                    // added and before the adapter runs it.
                    BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(cmd);
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                    con.Close();
                }
                if ((dt.Rows.Count > 0))
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();

                }
                else
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();
                }
            }
            catch (Exception ex)
            {
            }

        }
    }
    #endregion
    #region "BtnSearch Admission Clik"
    /// <summary>
    /// Looks up one student by admission number. A match fills the name, hidden admission ID, class
    /// and section; no match resets the name and labels and shows "Student Not Exists".
    /// </summary>
    protected void btnAddmissionSearch_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Text = "";
        lblShoMsg.Text = "";
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable htParameter = new Hashtable();
        DataTable dt = new DataTable();
        htParameter.Add("FY", Session["FY"]);
        htParameter.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
        htParameter.Add("Identity", "AdmissionSearch");
        dt = obj.GetTable("USP_AccountData", htParameter);
        if (dt.Rows.Count > 0)
        {

            txtpersname.Text = dt.Rows[0]["StudentName"].ToString();
            AdmissionID.Text = dt.Rows[0]["admissionID"].ToString();
            lblclass.Text = dt.Rows[0]["class"].ToString();
            lblsec.Text = dt.Rows[0]["section"].ToString();
        }
        else
        {
            txtpersname.Text = "";
            lblclass.Text = "Class";
            lblsec.Text = "Sec";
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Student Not Exists..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

        obj = null;
        dt = null;
        htParameter = null;


    }
    #endregion
    #region "Search All Admno Student Button Event"
    /// <summary>
    /// Opens the Div2 student search panel over the backdrop, with both filters emptied and the
    /// result grid unbound.
    /// </summary>
    protected void btnSearchAllStudent_Click(object sender, EventArgs e)
    {
        lblShowMsg.Text = "";
        Div2.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtAdmno.Text = "";
        txtMF.Text = "";
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    #endregion
    #region "ImagebtnSearchAlladmissionNo Click"
    /// <summary>
    /// Runs the direct student search with the filters typed in Div2.
    /// </summary>
    protected void ImagebtnSearchAlladmissionNo_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Text = "";
        BindgrdShowAllStudent();
    }
    #endregion
    #region "chkSelected Change Checked"
    /// <summary>
    /// Closes the search panel and copies the checked student's details into the form. Every row is
    /// scanned, so if several are checked the last checked row in grid order wins. The grid is
    /// emptied afterwards.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        lblShowMsg.Text = "";
        txtpersname.Text = "";
        Div2.Style.Add("display", "none");
        fade.Style.Add("display", "block");
        foreach (GridViewRow grd in grdShowAllStudent.Rows)
        {
            // Each control is looked up by ID inside the row, and the casts assume the grid
            // template defines chk, lblAdmissionNo, lblStudentName, lblAdmissionID, lblgrdclass
            // and lblgrdsec.
            CheckBox chkselect = (CheckBox)grdShowAllStudent.Rows[grd.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[grd.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            Label lblStudentName = (Label)grdShowAllStudent.Rows[grd.RowIndex].Cells[0].FindControl("lblStudentName");
            Label lblAdmisID = (Label)grdShowAllStudent.Rows[grd.RowIndex].Cells[0].FindControl("lblAdmissionID");
            Label lblclass = (Label)grdShowAllStudent.Rows[grd.RowIndex].Cells[0].FindControl("lblgrdclass");
            Label lblsec = (Label)grdShowAllStudent.Rows[grd.RowIndex].Cells[0].FindControl("lblgrdsec");

            if (chkselect.Checked == true)
            {
                txtpersname.Text = lblStudentName.Text;
                txtAdmissionNo.Text = lblAdmissionNo.Text;
                AdmissionID.Text = lblAdmisID.Text;
                // "this." is needed because the local labels above share names with the page's
                // lblclass and lblsec fields.
                this.lblclass.Text = lblclass.Text;
                this.lblsec.Text = lblsec.Text;
            }
        }
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    #endregion
    #region "Close Panel Button Event"
    /// <summary>
    /// Hides only the search panel; the backdrop's display is left as it is.
    /// </summary>
    protected void Imagebtnclose_Click(object sender, ImageClickEventArgs e)
    {
        Div2.Style.Add("display", "none");
    }
    #endregion
    #region "ddlPaymentType_SelectedIndexChanged ddl Event"
    /// <summary>
    /// Keys off the item's display text, as save does. Any mode other than "Cash" enables the
    /// cheque fields and bank. Switching to "Cash" disables them and also wipes the cheque number,
    /// cheque date and bank selection.
    /// </summary>
    protected void ddlPaymentType_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblShowMsg.Text = "";
        if (ddlPaymentType.SelectedItem.Text != "Cash")
        {
            txtchequeno.Enabled = true;
            txtChequeDate.Enabled = true;
            ddlBank.Enabled = true;
        }
        else
        {
            txtchequeno.Enabled = false;
            txtChequeDate.Enabled = false;
            ddlBank.Enabled = false;
            txtchequeno.Text = string.Empty;
            txtChequeDate.Text = string.Empty;
            ddlBank.SelectedIndex = -1;
        }
    }
    #endregion
}
