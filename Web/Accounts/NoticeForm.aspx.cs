/*
 * Serves a notice board page for signed-in users. It lists notices from SP_CreateNoticeBoard a
 * page at a time and opens a popup form to add or edit a notice, addressed to students, staff or
 * both and tied to a chosen teacher. Page_Load stores UADD, UDELETE, UEDIT, UPRINT and UVIEW flags
 * in ViewState: all "True" for admins, or read through CheckPermission for users. Saving, adding
 * and deleting test these flags before calling the service. The current page number and total
 * record count also live in ViewState, so the paging buttons can move between postbacks.
 */
using System;
using System.Collections;
using System.Data;
using AjaxControlToolkit;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Drawing;

public partial class Accounts_NoticeForm : System.Web.UI.Page
{
    /// <summary>
    /// Set only on the first request; later postbacks don't restore it, while the copy in
    /// ViewState["TableName"] does survive.
    /// </summary>
    string TableName;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // ASP.NET matches query-string keys without regard to case, so "value" below reads
                // the same entry tested here as "Value".
                if (Request.QueryString["Value"] != null)
                {
                    ViewState.Add("TableName", Request.QueryString["value"]);
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // Encoded before display because the text comes straight from the URL.
                    lblPageName.Text = System.Web.HttpUtility.HtmlEncode(TableName);
                    lblShowPageName.Text = System.Web.HttpUtility.HtmlEncode(TableName);
                }              
                // Only "ADMIN" and "USER", in any letter case, are handled; any other user type
                // sets no permission flags and binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState.Add("UADD", "True");
                    ViewState.Add("UDELETE", "True");
                    ViewState.Add("UEDIT", "True");                  
                    ViewState.Add("UPRINT", "True");
                    ViewState.Add("UVIEW", "True");
                    AllContent.Visible = true;
                    BindTeacher();
                    BindGrdShowAllGatePassStudent();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                 {
                     // Must run first, because the UVIEW test below reads the flag it stores.
                     CheckPermission();
                     if (ViewState["UVIEW"].ToString() == "True")
                     {
                         AllContent.Visible = true;
                         BindTeacher();
                         BindGrdShowAllGatePassStudent();
                     }
                     else
                     {
                         // Users without view rights get only this popup; the teacher list and
                         // notice grid are never bound.
                         lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                     }
                 }
            }
        }
        else
        {
            // Passing true ends the response right away, so nothing after this runs for visitors
            // without a UserID.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #region Methods
    /// <summary>
    /// Reads the user's rights for the "Gate Pass" menu from USP_login, using the name and password
    /// held in session. The first returned row supplies all five flags as strings. With no row,
    /// every flag is "False", so the page treats the user as having no rights. Errors are shown in
    /// lblErrormsg and leave the flags unset.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Gate Pass");

            Dt = Obj.GetTable("USP_login", ht);

            if (Dt.Rows.Count > 0)
            {
                ViewState.Add("UADD", Dt.Rows[0]["UADD"].ToString());
                ViewState.Add("UDELETE", Dt.Rows[0]["UDELETE"].ToString());
                ViewState.Add("UEDIT", Dt.Rows[0]["UEDIT"].ToString());
                ViewState.Add("UPRINT", Dt.Rows[0]["UPRINT"].ToString());
                ViewState.Add("UVIEW", Dt.Rows[0]["UVIEW"].ToString());
            }
            else
            {
                ViewState.Add("UADD", "False");
                ViewState.Add("UDELETE", "False");
                ViewState.Add("UEDIT", "False");
                ViewState.Add("UPRINT", "False");
                ViewState.Add("UVIEW", "False");
            }

            Obj = null;
            ht = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of notices for the session's FY, filtered by the text in txtSearchDate, and
    /// shows the total. A page typed into txtPageNo takes priority over the stored ViewState page;
    /// this is why the paging buttons clear that box first. The "count" column of the first row is
    /// taken as the total and kept in CountRecord for the Next and Go checks. An empty result still
    /// binds, so old rows disappear and the total shows 0.
    /// </summary>
    private void BindGrdShowAllGatePassStudent()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();
            ht.Add("FY", Session["FY"]);
           
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Non-numeric text makes Convert.ToInt32 throw; the catch then shows the message
                // in lblShowMsg.
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            ht.Add("search", txtSearchDate.Text.Trim());
            
            ht.Add("Identity", "GridBind");
            Dt = Obj.GetTable("SP_CreateNoticeBoard", ht);
          
            if (Dt.Rows.Count > 0)
            {
                grdShowNotice.DataSource = Dt;
                grdShowNotice.DataBind();
                lblRecordCount.Text = Dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = Dt.Rows[0]["count"];
            }
            else
            {
                grdShowNotice.DataSource = Dt;
                grdShowNotice.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Obj = null;
            ht = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion

    #region Button Events
    /// <summary>
    /// The button text picks the action: "Submit" inserts and "Update" edits the record held in
    /// HiddenID, each only when the matching UADD or UEDIT flag is "True". Otherwise the click only
    /// makes lblMessage visible. Any exception, from the service or from a notification send, ends
    /// up as text in lblMessage.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            FcmService noti = new FcmService();
          
            if (btnSave.Text == "Submit" && ViewState["UADD"].ToString() == "True")
            {
                ht.Add("Identity", "Insert");
                ht.Add("FY", Session["FY"]);
                ht.Add("postDate", txtDate.Text.Trim());
                // With no radio button checked, no Type key is passed to the procedure.
                if (rbstudent.Checked)
                {
                    ht.Add("Type", "Student");
                }
                else if (rbstaff.Checked)
                {
                    ht.Add("Type", "Staff");
                }
                else if (rbboth.Checked)
                {
                    ht.Add("Type", "Both");
                }
                ht.Add("Subject", txtSubject.Text.Trim());
                ht.Add("Matter", txtDescription.Text.Trim());
                ht.Add("Userid", ddlTeacher.SelectedValue); 
                // The insert is read as a data set. Its first table lists recipients with TokenID,
                // Tittle and Message columns, and its row count also decides the success alert
                // below.
                DataSet dss = Obj.GetDataset("SP_CreateNoticeBoard", ht);
                if(dss.Tables[0].Rows.Count>0)
                {
                    DataTable Dtt = dss.Tables[0];
                    foreach (DataRow dr in Dtt.Rows)
                    {
                        // Rows with an empty TokenID are skipped. Each other row gets its own
                        // notification, and .Result waits for each send to finish before the next
                        // one starts.
                        if (dr["TokenID"].ToString() != "")
                        {
                            bool var = noti.SendFcmNotificationAsync(dr["TokenID"].ToString(), dr["Tittle"].ToString(), dr["Message"].ToString()).Result;
                        }
                    }
                }
                // An insert that returns no recipient rows is reported as not saved, whatever the
                // procedure did.
                if(dss.Tables[0].Rows.Count>0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Saved Successfully');", true);
                   
                    BindGrdShowAllGatePassStudent();
                    btnSave.Visible = true;
                    btnReset.Visible = true;
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Saved not Successfully');", true);
                }

                Obj = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {               
                lblMessage.Style.Add("display", "block");
                ht.Add("Identity", "Update");
                // GetData fills HiddenID when a row's edit command opens the form; that same call
                // turns the button into "Update".
                ht.Add("ID", HiddenID.Value);                 
                ht.Add("PostDate", txtDate.Text.Trim());
                ht.Add("Subject",txtSubject.Text.Trim());
                if (rbstudent.Checked)
                {
                    ht.Add("Type", "Student");
                }
                else if (rbstaff.Checked)
                {
                    ht.Add("Type", "Staff");
                }
                else if (rbboth.Checked)
                {
                    ht.Add("Type", "Both");
                }
                ht.Add("Userid", ddlTeacher.SelectedValue);
                ht.Add("matter", txtDescription.Text.Trim());
                
                // The return value is treated as an affected-row count: above 0 means the update
                // took, and the grid reloads.
                int Value = Obj.GetExecuteQuery("SP_CreateNoticeBoard", ht);
                if (Value > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('updated  Successfully ');", true);
                    BindGrdShowAllGatePassStudent();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert(' Not updated  Successfully');", true);
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    #endregion
    /// <summary>
    /// Fills ddlTeacher from the BindTeacher query and puts a "Select" entry with value "0" first.
    /// A form saved with no teacher chosen therefore posts "0" as Userid.
    /// </summary>
    private void BindTeacher()
    {
        try
        {

            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();
            ht.Add("Identity", "BindTeacher");
            Dt = Obj.GetTable("SP_CreateNoticeBoard", ht);
            DataRow NewRow = Dt.NewRow();
            NewRow["EmpFullName"] = "Select";
            NewRow["ID"] = "0";
            Dt.Rows.InsertAt(NewRow, 0);

            ddlTeacher.DataSource = Dt;
            ddlTeacher.DataTextField = "EmpFullName";
            ddlTeacher.DataValueField = "ID";
            ddlTeacher.DataBind();

            Obj = null;
            ht = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Searches students through USP_masterBindData for the search panel. Each filter box is passed
    /// only when it has text, so a blank box adds no key at all. Both branches bind the result, so
    /// an empty search clears the grid.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();
            ht.Add("Identity", "SearchAllStudent");
            ht.Add("FY", Session["FY"]);

            if (txtSearchDate.Text != null && txtSearchDate.Text != string.Empty && txtSearchDate.Text != "")
            {
                ht.Add("Search", txtSearchDate.Text);
            }           
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                ht.Add("SearchMob", txtSarchFatherName.Text);
            }
          
            Dt = Obj.GetTable("USP_masterBindData", ht);
            if (Dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = Dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = Dt;
                grdShowAllStudent.DataBind();
            }
            Obj = null;
            ht = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one notice into the popup form and switches the button to "Update". If no row comes
    /// back, the form and the button text stay as they were.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet Ds = new DataSet();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            Ds = Obj.GetDataset("SP_CreateNoticeBoard", ht);
            if (Ds.Tables[0].Rows.Count > 0)
            {
                HiddenID.Value = Ds.Tables[0].Rows[0]["id"].ToString();
                txtDate.Text = Ds.Tables[0].Rows[0]["postDate"].ToString();
              string strid = Ds.Tables[0].Rows[0]["to"].ToString();
                 // The "to" code maps P to students, S to staff and B to both; any other value
                 // leaves the radio buttons untouched.
                 if(strid=="P")
                     {
                         rbstudent.Checked=true;
                         rbstaff.Checked=false;
                         rbboth.Checked=false;
                     }
                 if(strid=="S")
                     {
                         rbstudent.Checked=false;
                         rbboth.Checked=false;
                         rbstaff.Checked=true;
                     }
                 if(strid=="B")
                     {
                         rbstudent.Checked=false;
                         rbboth.Checked=true;
                         rbstaff.Checked=false;
                     }
                txtSubject.Text = Ds.Tables[0].Rows[0]["Subject"].ToString();
                 txtDescription.Text = Ds.Tables[0].Rows[0]["matter"].ToString();
                ddlTeacher.SelectedValue = Ds.Tables[0].Rows[0]["Userid"].ToString();
               
                btnSave.Text = "Update";
            }
            Obj = null;
            ht = null;
            Ds = null;
           
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #region Grid Events
    /// <summary>
    /// Handles the grid's "Edits" and "Deletes" commands; CommandArgument carries the notice ID.
    /// Editing opens the light popup over the fade layer and fills it through GetData, and UEDIT is
    /// tested later, when the form is saved. Deleting tests UDELETE first.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblErrormsg.Text = "";
        if (e.CommandName == "Edits")
        {
           
            string strID = e.CommandArgument.ToString();
            ViewState.Add("ID", strID);
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(strID));
            // The print button is shown here only when the page value is not GATEPASS, the
            // opposite of the rule in btnAddnew_Click.
            if (Request.QueryString["value"] != "GATEPASS")
            {               
                btnPrint.Visible = true;
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "Block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string StrID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(StrID));
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Deletes a notice by ID. A positive count shows the success popup and reloads the current
    /// page; a count of 0 shows nothing. Failures appear in red in lblErrormsg.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);
          
            int Value = Obj.GetExecuteQuery("SP_CreateNoticeBoard", ht);
            if (Value > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale1' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdShowAllGatePassStudent();
            }
            Obj = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region Link  Button Event
    /// <summary>
    /// A new search restarts at page 1 and clears any typed page, which would otherwise take
    /// priority.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }
    /// <summary>
    /// When UADD is "True", opens an empty form for a new notice. The fields are cleared, the date
    /// defaults to today as dd/MM/yyyy, and the button reads "Submit" so btnSave inserts.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Text = "";
        lblErrormsg.Style.Add("display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            btnSave.Text = "Submit";
            if (Request.QueryString["value"] == "GATEPASS")
            {
                btnPrint.Visible = true;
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
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();

    }
    /// <summary>
    /// Looks up each posted form key as a control ID, empties TextBoxes and resets DropDownLists to
    /// no selection. Keys that match no control return null, and the is checks are false for null,
    /// so those keys are skipped.
    /// </summary>
    private void Clear()
    {
        foreach (string ctrl in Request.Form.AllKeys)
        {

            Control mycontrl = this.Page.FindControl(ctrl);
            if (mycontrl is TextBox)
            {
                TextBox txt = (TextBox)mycontrl;
                txt.Text = string.Empty;
            }
            if (mycontrl is DropDownList)
            {
                DropDownList txt = (DropDownList)mycontrl;
                txt.SelectedIndex = -1;
            }
        }
    }
    /// <summary>
    /// Hides the popup but keeps its field values, unlike imgClose_Click.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblErrormsg.Text = "";
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    #endregion

    #region Paging
    /// <summary>
    /// Steps back one page and never below 1. txtPageNo is cleared first because a typed page would
    /// override the stored one.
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
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Text = "";
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Moves on only when CountRecord divided by the current page number, rounded up,
            // exceeds 10; otherwise the page stays where it is.
            double c = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double d = Math.Ceiling(c);
            if (d > 10)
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
    /// Jumps to the typed page when it lies within the page count, taken as CountRecord over 10
    /// rounded up. With 25 records, 2.5 rounds to 3, so pages 1 to 3 load and page 4 is ignored
    /// without a message. Blank or "0" shows an error popup, and non-numeric text throws into the
    /// catch. The text stays in txtPageNo, so the bind reads the same page.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Text = "";
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double c = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double d = Math.Ceiling(c);
                if (d >= Convert.ToInt32(txtPageNo.Text))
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
    #endregion
    #region Search Button Click Events
    /// <summary>
    /// Opens the student search panel Div1 with empty filters and binds null, so earlier results
    /// vanish.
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
    /// Closes the search panel and returns to the notice popup, keeping the fade layer behind it.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
    #endregion

    #region Search Events
    /// <summary>
    /// Same reset as imgbtnSearch_Click, and it also clears any earlier error text.
    /// </summary>
    protected void imgbtnSearch_Click1(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Text = "";
        BindGrdShowAllGatePassStudent();
    }
    /// <summary>
    /// Runs the student search with whatever the filter boxes hold.
    /// </summary>
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Text = "";
        BindgrdShowAllStudent();
    }
    #endregion
    #region Show Message
    /// <summary>
    /// Shows msg in a browser alert. JavaScriptStringEncode escapes quotes and line breaks, so the
    /// text stays inside the string literal. Because the key "Confirmation" is fixed, only the
    /// first call in a request registers an alert.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string sConfirmation = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(),
        "Confirmation", sConfirmation, true);
    }
    #endregion
    #region Get Mac Address
    /// <summary>
    /// Returns the physical address of the first network adapter on the web server whose status is
    /// Up, and stores it in ViewState["MacAddress"]. With no adapter up, the result is an empty
    /// string.
    /// </summary>
    private string GetMacAddress()
    {
        string MacAddress = string.Empty;

        foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {
                MacAddress += adapter.GetPhysicalAddress().ToString();
                break;
            }
        }
        ViewState["MacAddress"] = MacAddress;
        return MacAddress;
    }
    #endregion
}
