/*
 * Shows a paged grid of records and lets the user add, edit or delete one record's school and
 * payment settings in a popup form. Every read and write goes through a web service client that
 * runs a named stored procedure with a Hashtable of parameters, and the "Identity" key picks the
 * operation. First load needs a session UserID, fetches the licence name, and continues only for
 * one licence value. It then sets string permission flags in ViewState that later handlers check.
 * Paging keeps ViewState["PageNumber"] and ViewState["CountRecord"], and editing keeps the row in
 * ViewState["ID"] and switches the save button's text to "Update".
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.NetworkInformation;


public partial class Masters_UserCredentials : System.Web.UI.Page
{
    /// <summary>
    /// Assigned only on first load, and a new page instance is built for each request, so on
    /// postbacks this is null; the lasting copy is ViewState["TableName"].
    /// </summary>
    string TableName;
    /// <summary>
    /// All setup runs only on the first request. Postback handlers depend on the ViewState flags
    /// and page number set here, not on this method running again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the user goes to the login page, and passing true ends the
        // current response at the redirect.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Must run before the next line, because it is the method that stores the licence
                // name in Session["DbName"].
                getLicenceto();
                string licance = Session["DbName"].ToString();
                if (licance == "DEMO PUBLIC SCHOOL")
                {
                    // Paging starts at page 1. The grid binder falls back to this value whenever
                    // the page-number box is blank or "0".
                    ViewState["PageNumber"] = 1;
                    if (Request.QueryString["Value"] != null)
                    {
                        

                        // Query string lookup in ASP.NET ignores case, so "value" reads the same
                        // parameter the line above tested as "Value". The name is HTML-encoded
                        // before it reaches the labels so it is shown as text.
                        ViewState["TableName"] = Request.QueryString["value"];
                        TableName = Convert.ToString(ViewState["TableName"]);
                        lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                        lblShowPageName.Text = HttpUtility.HtmlEncode(TableName);
                    }


                    // Admins get all five flags as the string "True" without a permission lookup.
                    // Every later check compares against that exact string.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        ViewState["UADD"] = "True";
                        ViewState["UDELETE"] = "True";
                        ViewState["UEDIT"] = "True";
                        ViewState["UPRINT"] = "True";
                        ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;
                        BindGrdShowAllGatePassStudent();
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // CheckPermission sets all five flags on every path, including no rows and
                        // exceptions, so UVIEW exists before it is read below.
                        CheckPermission();
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            BindGrdShowAllGatePassStudent();
                        }
                        else
                        {
                            // The label receives raw HTML, which the browser draws as a closable
                            // overlay dialog.
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }else
                {
                    // Any other licence name gets the denial, whatever the user type, and no
                    // permission flags or grid data are set.
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Runs USP_Login with Identity "GetFY" and copies LicenceTo from the first row of the first
    /// table into Session["DbName"]. If that table is empty, the session value is left as it was.
    /// Any exception's message goes to lblShowMsg.
    /// </summary>
    public void getLicenceto()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();
            DataSet Ds = new DataSet();


            HstColumn.Add("Identity", "GetFY");
            Ds = Obj.GetDataset("USP_Login", HstColumn);

            if (Ds.Tables[0].Rows.Count > 0)
            {
                Session["DbName"] = Ds.Tables[0].Rows[0]["LicenceTo"].ToString();
            }

            Obj = null;
            HstColumn = null;
            Ds = null;

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Looks up the signed-in user's rights for the menu "Gate Pass", using the user name and
    /// password from session. It copies each returned column's string form into ViewState so later
    /// postbacks can read the rights without another call. A SQL bit column becomes "True" or
    /// "False" through ToString, which matches the comparisons used elsewhere.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();
            DataTable dt = new DataTable();

            HstColumn.Add("Identity", "CheckPermission");
            HstColumn.Add("UserName", Session["UserName"]);

            HstColumn.Add("Password", Session["Password"]);
            HstColumn.Add("MenuName", "Gate Pass");
            dt = Obj.GetTable("USP_login", HstColumn);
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
                // No row for this user and menu means no rights: every action check fails and the
                // grid is not shown.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            Obj = null;
            HstColumn = null;
            dt = null;

        }
        catch (Exception ex)
        {
            // A failed lookup denies everything, the same as a missing row, and shows the
            // exception text in lblErrormsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of the main grid. The page comes from the page-number box when it holds a
    /// value, otherwise from ViewState. For example, a box holding "3" sends PageNumber 3, and an
    /// empty box sends the stored page. Text that is not a number makes Convert.ToInt32 throw, and
    /// the catch shows the message in lblShowMsg. The first row's count column is kept in
    /// ViewState["CountRecord"], which the Next and Go handlers divide to decide whether a page
    /// exists.
    /// </summary>
    private void BindGrdShowAllGatePassStudent()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();
            DataTable dt = new DataTable();

            HstColumn.Add("FY", Session["FY"]);
            // The null and two empty-string tests all cover the blank case. "0" is also treated as
            // blank, so page 0 is never sent from the box.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HstColumn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HstColumn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The trimmed search text is always sent, even when empty.
            HstColumn.Add("search", txtSearchDate.Text.Trim());
            HstColumn.Add("Identity", "GridBind");
            dt = Obj.GetTable("USP_tblNoticeBoard", HstColumn);
            if (dt.Rows.Count > 0)
            {
                grdShowNotice.DataSource = dt;
                grdShowNotice.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];

            }
            else
            {
                // An empty result is still bound so rows from an earlier page disappear. The count
                // drops to 0, so Go then rejects every page number.
                grdShowNotice.DataSource = dt;
                grdShowNotice.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            Obj = null;
            HstColumn = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// The button's text chooses insert or update, and each mode also needs its own permission
    /// flag. If neither matches, for example text "Update" with UEDIT "False", nothing is sent and
    /// no alert appears. The label is made visible first so an exception message can show.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();

            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
                
            {
                // Each form field is sent trimmed and unvalidated, so empty boxes go as empty
                // strings.
                HstColumn.Add("Identity", "Insert");
                HstColumn.Add("schoolid", txtschoolid.Text.Trim());
                HstColumn.Add("DBname", txtdbname.Text.Trim());
                HstColumn.Add("Schoolcode", txtschoolcode.Text.Trim());
                HstColumn.Add("schoollogo", txtschoollogo.Text.Trim());
                HstColumn.Add("SchoolName", txtschoolname.Text.Trim());
                HstColumn.Add("Status", txtstatus.Text.Trim());
                HstColumn.Add("tdate", txttdate.Text.Trim());
                HstColumn.Add("merchantid", txtmerchantid.Text.Trim());
                HstColumn.Add("username", txtusername.Text.Trim());
                HstColumn.Add("password", txtpassword.Text.Trim());
                HstColumn.Add("apikey", txtapikey.Text.Trim());
                HstColumn.Add("private_key", txtprivatekey.Text.Trim());
                HstColumn.Add("success_url", txtsuccessurl.Text.Trim());
                HstColumn.Add("WifiIp", txtWifiIp.Text.Trim());
                HstColumn.Add("OnlinePayActive", txtOnlinePayActive.Text.Trim());
                HstColumn.Add("paymenttype", txtpaymenttype.Text.Trim());
                HstColumn.Add("PaymentGateWay", txtPaymentGateWay.Text.Trim());
                HstColumn.Add("IsAppActive", txtIsAppActive.Text.Trim());
                HstColumn.Add("OnlineAppUrl", txtOnlineAppUrl.Text.Trim());
                
                // Only a positive affected count counts as saved; zero or less shows the failure
                // alert. Both alerts use the key "alertMessage", so at most one is registered per
                // response.
                int i = Obj.GetExecuteQuery("USP_tblNoticeBoard", HstColumn);
                if (i > 0)
                {

                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Saved Successfully');", true);
                    btnSave.Visible = true;
                    btnReset.Visible = true;
                  
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Saved not Successfully');", true);

                }

                Obj = null;
                HstColumn = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                HstColumn.Add("Identity", "Update");
                HstColumn.Add("ID", ViewState["ID"]);
                HstColumn.Add("schoolid", txtschoolid.Text.Trim());
                HstColumn.Add("DBname", txtdbname.Text.Trim());
                HstColumn.Add("Schoolcode", txtschoolcode.Text.Trim());
                HstColumn.Add("schoollogo", txtschoollogo.Text.Trim());
                HstColumn.Add("SchoolName", txtschoolname.Text.Trim());
                HstColumn.Add("Status", txtstatus.Text.Trim());
                HstColumn.Add("tdate", txttdate.Text.Trim());
                HstColumn.Add("merchantid", txtmerchantid.Text.Trim());
                HstColumn.Add("username", txtusername.Text.Trim());
                HstColumn.Add("password", txtpassword.Text.Trim());
                HstColumn.Add("apikey", txtapikey.Text.Trim());
                HstColumn.Add("private_key", txtprivatekey.Text.Trim());
                HstColumn.Add("success_url", txtsuccessurl.Text.Trim());
                HstColumn.Add("WifiIp", txtWifiIp.Text.Trim());
                HstColumn.Add("OnlinePayActive", txtOnlinePayActive.Text.Trim());
                HstColumn.Add("paymenttype", txtpaymenttype.Text.Trim());
                HstColumn.Add("PaymentGateWay", txtPaymentGateWay.Text.Trim());
                HstColumn.Add("IsAppActive", txtIsAppActive.Text.Trim());
                HstColumn.Add("OnlineAppUrl", txtOnlineAppUrl.Text.Trim());
              

                // The same positive-count rule as the insert decides which alert is shown.
                int i = Obj.GetExecuteQuery("USP_tblNoticeBoard", HstColumn);
                if (i > 0)
                {

                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('updated  Successful ');", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert(' Not updated  Successful');", true);
                }


            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Runs USP_masterBindData with Identity "SearchAllStudent" for the search popup's grid. Search
    /// and SearchMob are added only when their boxes have text, so a blank box leaves the parameter
    /// out instead of sending an empty string. Both branches bind, so an empty result clears the
    /// popup grid. Paging state is not touched.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();
            DataTable dt = new DataTable();
            HstColumn.Add("Identity", "SearchAllStudent");
            HstColumn.Add("FY", Session["FY"]);
            if (txtSearchDate.Text != null && txtSearchDate.Text != string.Empty && txtSearchDate.Text != "")
            {
                HstColumn.Add("Search", txtSearchDate.Text);
            }

            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                HstColumn.Add("SearchMob", txtSarchFatherName.Text);
            }
            dt = Obj.GetTable("USP_masterBindData", HstColumn);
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
            Obj = null;
            HstColumn = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }

    }


    /// <summary>
    /// Loads one record by ID into the popup form and switches the save button to "Update". If no
    /// row comes back, the form keeps its current values and the button text is unchanged. Each
    /// column name here matches a key btnSave_Click sends, so loading and saving cover the same
    /// fields.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();
            DataSet Ds = new DataSet();
            HstColumn.Add("ID", ID);
            HstColumn.Add("Identity", "GetData");
            Ds = Obj.GetDataset("USP_tblNoticeBoard", HstColumn);
            // Only the first row of the first table is used; any further rows are ignored.
            if (Ds.Tables[0].Rows.Count>0)
            {
                txtschoolid.Text = Ds.Tables[0].Rows[0]["schoolid"].ToString();
                txtdbname.Text = Ds.Tables[0].Rows[0]["DBname"].ToString();
                txtschoolcode.Text = Ds.Tables[0].Rows[0]["Schoolcode"].ToString();
                txtschoollogo.Text = Ds.Tables[0].Rows[0]["schoollogo"].ToString();
                txtschoolname.Text = Ds.Tables[0].Rows[0]["SchoolName"].ToString();
                txtstatus.Text = Ds.Tables[0].Rows[0]["Status"].ToString();
                txttdate.Text = Ds.Tables[0].Rows[0]["tdate"].ToString();
                txtmerchantid.Text = Ds.Tables[0].Rows[0]["merchantid"].ToString();
                txtusername.Text = Ds.Tables[0].Rows[0]["username"].ToString();
                txtpassword.Text = Ds.Tables[0].Rows[0]["password"].ToString();
                txtapikey.Text = Ds.Tables[0].Rows[0]["apikey"].ToString();
                txtprivatekey.Text = Ds.Tables[0].Rows[0]["private_key"].ToString();
                txtsuccessurl.Text = Ds.Tables[0].Rows[0]["success_url"].ToString();
                txtWifiIp.Text = Ds.Tables[0].Rows[0]["WifiIp"].ToString();
                txtOnlinePayActive.Text = Ds.Tables[0].Rows[0]["OnlinePayActive"].ToString();
                txtpaymenttype.Text = Ds.Tables[0].Rows[0]["paymenttype"].ToString();
                txtPaymentGateWay.Text = Ds.Tables[0].Rows[0]["PaymentGateWay"].ToString();
                txtIsAppActive.Text = Ds.Tables[0].Rows[0]["IsAppActive"].ToString();
                txtOnlineAppUrl.Text = Ds.Tables[0].Rows[0]["OnlineAppUrl"].ToString();

                btnSave.Text = "Update";
            }
            Obj = null;
            HstColumn = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }


    /// <summary>
    /// "Edits" opens the popup by showing the light and fade elements, then loads the row. No edit
    /// permission is checked at this point; UEDIT is checked when the form is saved. The command
    /// argument is the record's integer ID.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            string value = e.CommandArgument.ToString();
            ViewState["ID"] = value;
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(value));
            // This comparison is exact, so the Print button stays visible only when the query
            // value is exactly "GATEPASS".
            if (Request.QueryString["value"] != "GATEPASS")
            {
                btnPrint.Visible = false;
            }
        }
        // Delete runs only when UDELETE is "True". Otherwise the denial HTML goes to lblShowMsg.
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "Block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string value = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(value));
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Deletes by ID through USP_tblNoticeBoard. On a positive affected count it shows a success
    /// overlay and rebinds the current page. A count of zero leaves the grid as it was and shows
    /// nothing. Exceptions are shown in red in lblErrormsg.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {

            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable HstColumn = new Hashtable();
            HstColumn.Add("Identity", "Delete");
            HstColumn.Add("ID", ID);
            int i = Obj.GetExecuteQuery("USP_tblNoticeBoard", HstColumn);

            if (i > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale1' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdShowAllGatePassStudent();
            }
            Obj = null;
            HstColumn = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Goes back to page 1 and clears the page box, since a typed page number would otherwise
    /// override ViewState in the binder.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }
    /// <summary>
    /// Opens an empty popup form and sets the button to "Save", so btnSave_Click inserts rather
    /// than updating a record opened earlier. Without UADD it shows only the denial overlay.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            btnSave.Text = "Save";
            // Both branches hide Print, so a new record never shows it.
            if (Request.QueryString["value"] == "GATEPASS")
            {
                btnPrint.Visible = false;
            }
            else
            {
                btnPrint.Visible = false;

            }
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Hides the popup and clears its fields. The button text stays as it was, and Add new sets it
    /// back to "Save" before the next insert.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }



    /// <summary>
    /// Clears only controls that posted a value in this request and that Page.FindControl resolves
    /// from the posted key. A key that resolves to nothing gives null, fails both type tests and is
    /// skipped. Any posted text box that resolves is emptied, which can include the search and
    /// page-number boxes.
    /// </summary>
    private void Clear()
    {
        foreach (string controlid in Request.Form.AllKeys)
        {
            Control tabcontrol = this.Page.FindControl(controlid);

            if (tabcontrol is TextBox)
            {
                TextBox tb = (TextBox)tabcontrol;
                tb.Text = string.Empty;
            }
            else if (tabcontrol is DropDownList)
            {
                DropDownList drop = (DropDownList)tabcontrol;
                // An index of -1 clears the selection instead of choosing the first item.
                drop.SelectedIndex = -1;
            }

        }
    }


    /// <summary>
    /// Empties the form and switches back to insert mode, so the next save creates a new record.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Lowers the page only while it is above 1, so the page never falls below 1. The box is
    /// cleared first so the binder reads the new ViewState page.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;

                BindGrdShowAllGatePassStudent();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward only when ceiling(CountRecord / PageNumber) is above 10. For example, 45
    /// records on page 2 gives 45 / 2 = 22.5, ceiling 23, so it goes to page 3. A count of 0 gives
    /// 0 and stays put.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double div = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double final = Math.Ceiling(div);
            if (final > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;

                BindGrdShowAllGatePassStudent();
                lblErrormsg.Text = string.Empty;
                lblErrormsg.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Treats the record count as pages of 10 and accepts a typed page up to the ceiling. For
    /// example, 45 records gives 4.5, ceiling 5, so pages 1 to 5 bind and 6 does nothing with no
    /// message. Blank or "0" shows the error overlay instead. Non-numeric text throws in
    /// Convert.ToInt32 and the catch shows the message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double div = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double final = Math.Ceiling(div);
                if (final >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);

                    BindGrdShowAllGatePassStudent();
                    lblErrormsg.Text = string.Empty;
                    lblErrormsg.Style.Add("display", "none");
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the search popup (Div1) with empty boxes and an empty grid. Binding a null source
    /// removes any earlier results.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtSearchDate.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }


    /// <summary>
    /// Hides only the search popup and leaves fade and light showing, so the user returns to the
    /// edit popup behind it.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
   /// <summary>
   /// Does the same as imgbtnSearch_Click: back to page 1 with the page box cleared, then rebind.
   /// </summary>
   protected void imgbtnSearch_Click1(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }
   /// <summary>
   /// Runs the popup search with whatever is currently in its two boxes.
   /// </summary>
   protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    /// <summary>
    /// Shows msg in a browser alert after the page loads. Registration uses the fixed key
    /// "Confirmation", so only the first call in a response is kept.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", message, true);

    }
    /// <summary>
    /// Returns the physical address of the first network interface that is up on the machine
    /// running this code, not on the browser's machine. Interfaces are checked in the order the
    /// system lists them. The address is also stored in ViewState, and the result is an empty
    /// string when no interface is up.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                break;
            }
        }
        ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
}
