/*
 * Runs the payment voucher page: it lists vouchers a page at a time, and lets the user add, edit,
 * delete and print them through a popup form. Each server operation goes through
 * WebService.SmsServicesClient, which calls a stored procedure named in the call; the Hashtable
 * carries the parameters, and its "identity" entry picks the operation. On the first load,
 * Page_Load writes the permission flags into ViewState as "True"/"False" strings, and every later
 * handler reads them from there. The current page, the record total and the ID of the voucher
 * being edited also live in ViewState between postbacks. The text of btnSave ("Save" or "Update")
 * decides whether btnSave_Click inserts or updates.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Masters_PaymentVoucher : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the request goes to the login page; with one, the page is
        // set up on the first request only.
        if (Session["UserID"] != null)
        {
            // Setup runs on the first GET only, because ViewState keeps the flags and the bound
            // lists across postbacks. The paging and save handlers rely on the values set here.
            if (!IsPostBack)
            {
                // Paging is 1-based; BindGridShowDetail falls back to this value whenever the
                // page-number textbox is blank or "0".
                ViewState["PageNumber"] = 1;
                // The user type is upper-cased, so "admin" and "Admin" both match. A type that is
                // neither ADMIN nor USER gets neither branch: nothing is bound and no permission
                // flags are set.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag as the exact string "True", which is the only value
                    // the handlers accept.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindGridShowDetail();
                    BindBank();
                    BindLedger();
                    BindEmp();
                    // The free-text payee box starts disabled, the same state rbEmp_CheckedChanged
                    // produces, so the employee dropdown is the default payee source.
                    txtpersname.Enabled = false;

                    // The voucher date is kept as dd/MM/yyyy text from the server clock and is
                    // sent to the save procedure as that string.
                    txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For users, permissions come from the "Payment" menu row. If there is no row,
                    // or the call fails, everything is "False".
                    CheckPermission();
                    // The flag is a string copied from the permission row, and only the exact text
                    // "True" shows the page.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindGridShowDetail();
                        BindBank();
                        BindLedger();
                        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");

                        BindEmp();
                       txtpersname.Enabled = false;

                    }
                    else
                    {
                        // The label renders its text as HTML, so this markup shows up as a popup
                        // and not as literal text.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so the rest of the page lifecycle does not run
            // after the redirect is issued.
            Response.Redirect("~/Login.aspx", true);
        }
    }


    /******************************************** User defined function ********************************/
    private void CheckPermission()
    {
        // Calls USP_login in its CheckPermission mode with the session credentials and the menu
        // name "Payment". The first row's flags are copied as strings; a bit column's ToString()
        // yields "True" or "False", and the handlers match that text exactly.
        try
        {
            WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
            System.Collections.Hashtable HDic = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HDic.Add("Identity", "CheckPermission");
            HDic.Add("UserName", Session["UserName"]);
            HDic.Add("Password", Session["Password"]);
            HDic.Add("MenuName", "Payment");
            DT = Dic.GetTable("USP_login", HDic);
            if (DT.Rows.Count > 0)
            {

                ViewState["UADD"] = DT.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = DT.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = DT.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = DT.Rows[0]["UPRINT"].ToString();

                // UVIEW gates the whole page in Page_Load; the other four flags gate the add,
                // delete, edit and print handlers.
                ViewState["UVIEW"] = DT.Rows[0]["UVIEW"].ToString(); ;

            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";

                ViewState["UVIEW"] = "False";
            }
            Dic = null; HDic = null; DT = null;
        }
        catch (Exception ex)
        {
            // Any failure, such as the service being unreachable or a column missing, leaves every
            // flag as "False", so the user is denied and not half-permitted.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text is HTML-encoded because the label writes its text as raw HTML.
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Binds grdshowAccount in the procedure's "gridbind" mode with only the financial year. Unlike
    /// BindGridShowDetail, it sends no page number, search text or type.
    /// </summary>
    private void BindgrdFee()
    {
        try
        {
            WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
            System.Collections.Hashtable HDic = new System.Collections.Hashtable();
            System.Data.DataSet ds = new System.Data.DataSet();
            HDic.Add("identity", "gridbind");
            HDic.Add("FY", Session["FY"]);
            ds = Dic.GetDataset("USP_AccountData", HDic);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdshowAccount.DataSource = ds;
                grdshowAccount.DataBind();
                // The "count" column of the first row is the total that the paging buttons divide
                // by; when there are no rows it is reset to 0.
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
            Dic = null; HDic = null; ds = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }

    protected void lblVoucherno_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Only users with UADD can open the form. It clears the form, shows the popup (light) and its
    /// overlay (fade), and sets the button to "Save" so btnSave_Click inserts.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblMsgSearch.Style.Add("display", "none");
            lblShoMsg.Style.Add("display", "none");
            clear();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // SelectedIndex -1 clears the selection, so the list renders its first item, the
            // "Select" placeholder added by BindBank/BindLedger.
            ddlBank.SelectedIndex = -1;
            txtpersname.Text = string.Empty;
            DDLAccount.SelectedIndex = -1;
            txtamount.Text = string.Empty;
            txtchequeno.Text = string.Empty;
            txtChequeDate.Text = string.Empty;
            txtdesc.Text = string.Empty;
            btnSave.Text = "Save";
            txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            ViewState["txtFromDate"] = txtFromDate.Text;
            // A new voucher starts in cash mode, so the cheque number, cheque date and bank stay
            // disabled until RBcheque is chosen.
            txtchequeno.Enabled = false;
            txtChequeDate.Enabled = false;
            ddlBank.Enabled = false;
            // "0" is the value of the "Select" row that BindEmp inserts, so no employee is
            // preselected.
            ddlEmp.SelectedValue = "0";
        }
        else
        {
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Fills ddlBank from Usp_MasterBindData for the Bank table, with a "Select"/"0" row inserted
    /// at index 0. btnSave_Click treats index 0 as no bank chosen. If the call throws, the error is
    /// swallowed and the list keeps whatever it held.
    /// </summary>
    private void BindBank()
    {
        try
        {
            WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
            System.Collections.Hashtable HDic = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HDic.Add("identity", "mstBindDD");
            HDic.Add("TableName", "Bank");
            DT = Dic.GetTable("Usp_MasterBindData", HDic);
            DataRow dr;
            dr = DT.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // The placeholder goes in before binding so it is always item 0, whatever order the
            // procedure returns.
            DT.Rows.InsertAt(dr, 0);
            ddlBank.DataSource = DT;
            ddlBank.DataTextField = "FullName";
            ddlBank.DataValueField = "ID";
            ddlBank.DataBind();
            Dic = null; HDic = null; DT = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Same pattern as BindBank, for the Ledger table into DDLAccount. The selected ledger ID is
    /// saved as "Vendorid".
    /// </summary>
    private void BindLedger()
    {
        try
        {
            WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
            System.Collections.Hashtable HDic = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HDic.Add("identity", "mstBindDD");
            HDic.Add("TableName", "Ledger");
            DT = Dic.GetTable("Usp_MasterBindData", HDic);
            DataRow dr;
            dr = DT.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            DT.Rows.InsertAt(dr, 0);
            DDLAccount.DataSource = DT;
            DDLAccount.DataTextField = "FullName";
            DDLAccount.DataValueField = "ID";
            DDLAccount.DataBind();
            Dic = null; HDic = null; DT = null;
        }
        catch (Exception ex)
        {
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShoMsg.Style.Add("display", "block");
        // && binds tighter than ||, so this reads (cheque with number, date and bank all filled)
        // or cash. For example, cheque mode with a number and date but the bank on "Select" (index
        // 0) fails. If neither radio is checked, it fails too and shows the cheque message.
        if (RBcheque.Checked && txtchequeno.Text.Trim() != "" && txtChequeDate.Text.Trim() != "" && ddlBank.SelectedIndex != 0 || RBcash.Checked)
        {
            try
            {
                // The button text picks the branch, and the matching permission must also be
                // "True"; otherwise the Permission Denied branch runs.
                if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
                {
                    WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
                    System.Collections.Hashtable HDic = new System.Collections.Hashtable();
                    HDic.Add("FY", Session["FY"]);
                    // The payee is either the typed name, or the employee dropdown's display text
                    // plus its value as AdmissionID.
                    if (rbother.Checked)
                    {
                        HDic.Add("Amountgivento", txtpersname.Text);
                    }
                    else
                    {
                        HDic.Add("Amountgivento", ddlEmp.SelectedItem.ToString());
                        HDic.Add("AdmissionID", ddlEmp.SelectedValue);
                    }

                    HDic.Add("Vendorid", DDLAccount.SelectedValue);
                    HDic.Add("Amount", txtamount.Text);
                    HDic.Add("Description", txtdesc.Text);
                    HDic.Add("Userid", Session["UserID"]);
                    HDic.Add("Voucherdate", txtFromDate.Text.Trim());

                    HDic.Add("identity", "Insert");
                    // "P" marks a payment voucher; BindGridShowDetail filters the list with the
                    // same Type.
                    HDic.Add("Type", "P");
                    // Bank, cheque number and cheque date are only added in cheque mode, so a cash
                    // voucher leaves those parameters out entirely.
                    if (RBcash.Checked)
                    {
                        HDic.Add("Paymentmode", "Cash");
                    }
                    else
                    {
                        HDic.Add("Paymentmode", "Cheque");
                        HDic.Add("Bankid", ddlBank.SelectedValue);
                        HDic.Add("Chequeno", txtchequeno.Text);
                        HDic.Add("Chequedate", txtChequeDate.Text);
                    }
                    // The insert returns the new record's ID. A positive value means success and
                    // is kept in ViewState["ID"] for btnPrint_Click.
                    int i = Dic.GetExecuteQueryWithReturnID("USP_AccountData", HDic);
                    if (i > 0)
                    {
                        lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BindGridShowDetail();
                        ViewState["ID"] = i;
                    }
                    else
                    {
                        lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record  Not Saved</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
                {

                    WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
                    System.Collections.Hashtable HDic = new System.Collections.Hashtable();
                    HDic.Add("FY", Session["FY"]);
                    if (rbother.Checked)
                    {
                        HDic.Add("Amountgivento", txtpersname.Text);
                    }
                    else
                    {
                        HDic.Add("Amountgivento", ddlEmp.SelectedItem.ToString());
                        HDic.Add("AdmissionID", ddlEmp.SelectedValue);
                    }
                    HDic.Add("Vendorid", DDLAccount.SelectedValue);
                    HDic.Add("Amount", txtamount.Text);
                    HDic.Add("Description", txtdesc.Text);
                    // The ID comes from GetData, which sets it when a row is opened for editing.
                    HDic.Add("ID", ViewState["ID"]);
                    HDic.Add("Userid", Session["UserID"]);
                    HDic.Add("Voucherdate", txtFromDate.Text.Trim());
                    HDic.Add("identity", "Update");
                    HDic.Add("Type", "P");
                    if (RBcash.Checked)
                    {
                        HDic.Add("Paymentmode", "Cash");
                    }
                    else
                    {
                        HDic.Add("Paymentmode", "Cheque");
                        HDic.Add("Bankid", ddlBank.SelectedValue);
                        HDic.Add("Chequeno", txtchequeno.Text);
                        HDic.Add("Chequedate", txtChequeDate.Text);
                    }
                    // Unlike the insert, this call returns a count, not an ID; any positive value
                    // is shown as success and the grid is refreshed.
                    int i = Dic.GetExecuteQuery("USP_AccountData", HDic);
                    if (i > 0)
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
                    lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            catch (Exception ex)
            {
                // Service and conversion errors are encoded before display because the label
                // writes its text as HTML.
                lblShoMsg.Text = HttpUtility.HtmlEncode(ex.Message);
            }
        }
        else
        {
            lblShoMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Cheque no. and Cheque date and Bank must be selected out.!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Loads one page of payment vouchers ("GridBind", Type "P") for the financial year, filtered
    /// by the search box. Table 0 holds the rows plus a "count" column with the total; table 1
    /// holds the grand "Total" shown under the grid.
    /// </summary>
    private void BindGridShowDetail()
    {
        try
        {
            WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
            System.Collections.Hashtable HDic = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            System.Data.DataSet ds = new System.Data.DataSet();

            HDic.Add("FY", Session["FY"]);
            HDic.Add("identity", "GridBind");
            HDic.Add("Type", "P");
            // A typed page number wins over ViewState. The paging buttons and search clear the
            // textbox first, so they fall back to ViewState["PageNumber"].
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Text that is not an integer makes Convert.ToInt32 throw; the catch below shows
                // the message and the grid keeps its old rows.
                HDic.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HDic.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            HDic.Add("Search", txtSearchStuName.Text.Trim());
            ds = Dic.GetDataset("USP_AccountData", HDic);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdshowAccount.DataSource = ds;
                grdshowAccount.DataBind();
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
                ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"];
            }
            else
            {
                // An empty DataTable is bound so the grid renders with no rows; the record count
                // drops to 0, which disables forward paging.
                grdshowAccount.DataSource = DT;
                grdshowAccount.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            // When table 1 has no rows, the total label keeps its previous text.
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalgrdPiad.Text = ds.Tables[1].Rows[0]["Total"].ToString();
            }
            Dic = null; HDic = null; DT = null; ds = null;
        }
        catch (Exception ex)
        {
            lblShoMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Deletes by record ID in the procedure's "Delete" mode. A positive result refreshes the
    /// current page of the grid; errors are shown in lblMsgSearch.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
            System.Collections.Hashtable HDic = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HDic.Add("ID", ID);
            HDic.Add("identity", "Delete");
            int i = Dic.GetExecuteQuery("USP_AccountData", HDic);
            if (i > 0)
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
    /// <summary>
    /// Resets the form and returns the button to "Save", so the next save inserts even if a record
    /// was being edited.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        // clear() has just checked RBcash, so this branch runs on every reset.
        if (RBcash.Checked)
        {
            lblMsgSearch.Style.Add("display", "none");
            lblShoMsg.Style.Add("display", "none");

            txtchequeno.Enabled = false;
            txtChequeDate.Enabled = false;
            ddlBank.Enabled = false;
        }
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Empties the voucher fields, forces cash mode and hides both message labels. It leaves the
    /// payee mode, the employee dropdown and the voucher date as they are.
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
        RBcash.Checked = true;
        RBcheque.Checked = false;
       
        if (RBcash.Checked)
        {
            txtchequeno.Enabled = false;
            txtChequeDate.Enabled = false;
            ddlBank.Enabled = false;
        }
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the typed page when it is within range, using 10 rows per page. For example, with a
    /// CountRecord of 35, ceil(3.5) = 4 pages: typing 4 loads page 4, while typing 5 does nothing
    /// and shows no message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // CountRecord comes from the last grid bind, so the range check uses the count of
                // the previous search.
                double doubpagecount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(doubpagecount);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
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
    /// <summary>
    /// Hides the popup and its overlay, then clears the form so the next open starts empty.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        clear();
    }
    /// <summary>
    /// Steps back one page, stopping at page 1. The textbox is cleared so BindGridShowDetail reads
    /// ViewState["PageNumber"] and not the stale typed number.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridShowDetail();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Advances only when ceil(CountRecord / PageNumber) is above 10. For example, 35 records on
    /// page 2 gives ceil(17.5) = 18, so page 3 loads; on page 4 it gives ceil(8.75) = 9, so the
    /// page stays.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double doubpagecount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double pageCount = Math.Ceiling(doubpagecount);
            if (pageCount > 10)//its decided show next button or not
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridShowDetail();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Needs UPRINT. It prints the voucher in ViewState["ID"], which the last save or edit set; if
    /// neither happened, VoucherID is sent empty. Passing false to Redirect lets the current
    /// request finish without ending the response.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string StrPath = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=LedgerVoucher&VoucherID=" + ViewState["ID"]+"&Date="+txtFromDate.Text+"", false);
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// A new search starts again at page 1 and clears any typed page so the fallback is used. It
    /// also hides Div1 and the overlay.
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
    }

    /// <summary>
    /// Closes Div1 but keeps the voucher popup and its overlay open, with a cleared form.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        clear();

    }
    /// <summary>
    /// Only when the selected value equals "Diesel" does it rebind both the bank and ledger lists
    /// and enable the bank list, the ledger list and their labels; any other value only hides the
    /// messages.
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
    /// <summary>
    /// CommandArgument carries the voucher ID. "Edits" opens the popup with no permission check,
    /// because UEDIT is checked when Update is saved. "Deletes" checks UDELETE before calling
    /// Delete.
    /// </summary>
    protected void grdshowAccount_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblShoMsg.Style.Add("display", "none");
            lblMsgSearch.Style.Add("display", "none");

            string SID = e.CommandArgument.ToString();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // Convert.ToInt32 throws on an argument that is not a number; this handler has no
            // catch around it.
            GetData(Convert.ToInt32(SID));
        }
        if (e.CommandName == "Deletes")
        {
            lblMsgSearch.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string SID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(SID));
            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one voucher ("GetData") into the popup and switches the button to "Update". It has no
    /// try/catch, so service or binding errors propagate to the caller. When no row comes back, the
    /// form and ViewState["ID"] are left unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
        System.Collections.Hashtable HDic = new System.Collections.Hashtable();
        System.Data.DataSet ds = new System.Data.DataSet();
        HDic.Add("identity", "GetData");
        HDic.Add("FY", Session["FY"]);
        HDic.Add("ID", ID);
        ds = Dic.GetDataset("USP_AccountData", HDic);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Stored so btnSave_Click can send it as the update's ID and btnPrint_Click can print
            // this voucher.
            ViewState["ID"] = ID;
            btnSave.Text = "Update";
            txtFromDate.Text = ds.Tables[0].Rows[0]["Vouchedate"].ToString();
            // A non-empty StudentEmpID means the payee was an employee, so the form switches to
            // dropdown mode; otherwise it shows the stored free-text payee.
            string t = Convert.ToString(ds.Tables[0].Rows[0]["StudentEmpID"]);
            if (!string.IsNullOrEmpty(t))
            {
                ddlEmp.SelectedValue = ds.Tables[0].Rows[0]["StudentEmpID"].ToString();
                ddlEmp.Enabled = true;
                rbEmp.Checked = true;
                txtpersname.Visible = false;
                lblpersonname.Visible = false;
                ddlEmp.Visible = true;
                lblpersonname.Visible = false;
                lblEmp.Visible = true;
            }
            else
            {
                txtpersname.Visible = true;
                lblpersonname.Visible = true;
                txtpersname.Enabled = true;
                txtpersname.Text = ds.Tables[0].Rows[0]["Amountgivento"].ToString();
                ddlEmp.Visible = false;
                lblEmp.Visible = false;
                rbEmp.Checked = false;
                rbother.Checked = true;
            }
          
            txtamount.Text = ds.Tables[0].Rows[0]["Amount"].ToString();
            txtchequeno.Text = ds.Tables[0].Rows[0]["Chequeno"].ToString();
            txtChequeDate.Text = ds.Tables[0].Rows[0]["Chequedate"].ToString();
            txtdesc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
            // The bank list is rebound before selecting, so the "Select"/"0" placeholder exists
            // for vouchers without a bank.
            BindBank();
            string c = Convert.ToString(ds.Tables[0].Rows[0]["Bankid"]);
            if (!string.IsNullOrEmpty(c))
            {
                ddlBank.SelectedValue = ds.Tables[0].Rows[0]["Bankid"].ToString();
            }
            else
            {
                ddlBank.SelectedValue = "0";
            }
            // Any payment mode other than "Cash" is treated as a cheque and enables the cheque
            // fields.
            if (ds.Tables[0].Rows[0]["Paymentmode"].ToString() == "Cash")
            {
                RBcash.Checked = true;
                txtchequeno.Enabled = false;
                txtChequeDate.Enabled = false;
                ddlBank.Enabled = false;
            }
            else
            {
                RBcheque.Checked = true;
                txtchequeno.Enabled = true;
                txtChequeDate.Enabled = true;
                ddlBank.Enabled = true;
            }
            // A DBNull Vendorid turns into "" through ToString(), so a missing ledger leaves
            // DDLAccount's selection unchanged.
            if (ds.Tables[0].Rows[0]["Vendorid"].ToString() != null && ds.Tables[0].Rows[0]["Vendorid"].ToString() != "")
            {
                DDLAccount.SelectedValue = ds.Tables[0].Rows[0]["Vendorid"].ToString();
            }
        }
        Dic = null; HDic = null; ds = null;
    }
    protected void ImgAdmSearch_Click(object sender, ImageClickEventArgs e)
    {

    }
    /// <summary>
    /// Switching to cash disables the cheque fields and also empties them. The bank returns to its
    /// "Select" row, so no stale cheque data is sent with a cash voucher.
    /// </summary>
    protected void RBcash_CheckedChanged(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        txtchequeno.Enabled = false;
        txtChequeDate.Enabled = false;
        ddlBank.Enabled = false;

        ddlBank.SelectedValue = "0";
        txtChequeDate.Text = "";
        txtchequeno.Text = "";

    }
    /// <summary>
    /// Only enables the cheque inputs; their values are checked in btnSave_Click.
    /// </summary>
    protected void RBcheque_CheckedChanged(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShoMsg.Style.Add("display", "none");
        txtchequeno.Enabled = true;
        txtChequeDate.Enabled = true;
        ddlBank.Enabled = true;
    }
    /// <summary>
    /// Free-text payee mode: resets the employee dropdown to its placeholder and hides it, so
    /// btnSave_Click sends only the typed name.
    /// </summary>
    protected void rbother_CheckedChanged(object sender, EventArgs e)
    {
        ddlEmp.SelectedValue = "0";
        ddlEmp.Enabled = false;
        txtpersname.Enabled = true;

        ddlEmp.Visible = false;
        lblEmp.Visible = false;

        txtpersname.Visible = true;
        lblpersonname.Visible = true;
    }
    /// <summary>
    /// Employee payee mode: shows the dropdown and hides the free-text box; btnSave_Click then
    /// sends the dropdown text and value.
    /// </summary>
    protected void rbEmp_CheckedChanged(object sender, EventArgs e)
    {
        ddlEmp.Enabled = true;
        txtpersname.Enabled = false;

        ddlEmp.Visible = true;
        lblEmp.Visible = true;

        txtpersname.Visible = false;
        lblpersonname.Visible = false;
    }
    /// <summary>
    /// Fills ddlEmp from USP_AccountData in "BindEMP" mode for the financial year. The "Select"/"0"
    /// row is added only when rows come back; otherwise the list is bound empty. The call has no
    /// try/catch.
    /// </summary>
    private void BindEmp()
    {
        WebService.SmsServicesClient Dic = new WebService.SmsServicesClient();
        System.Collections.Hashtable HDic = new System.Collections.Hashtable();
        System.Data.DataTable DT = new System.Data.DataTable();
        HDic.Add("identity", "BindEMP");
        HDic.Add("FY", Session["FY"]);
        DT = Dic.GetTable("USP_AccountData", HDic);
        if (DT.Rows.Count > 0)
        {

            DataRow dr;
            dr = DT.NewRow();
            dr["Empfullname"] = "Select";
            dr["ID"] = "0";
            DT.Rows.InsertAt(dr, 0);
            ddlEmp.DataSource = DT;
            ddlEmp.DataTextField = "Empfullname";
            ddlEmp.DataValueField = "ID";
            ddlEmp.DataBind();
        }
        else
        {
            ddlEmp.DataSource = null;
            ddlEmp.DataBind();
        }
    }
}
