/*
 * Runs a paged list of driver records with a pop-up form for adding and editing them. All data
 * goes through a remote service client that takes a Hashtable of named parameters, with an
 * "Identity" entry that selects the operation. On the first request, Page_Load checks the session,
 * stores permission flags in ViewState, binds the lookup drop-downs and then binds the grid. Later
 * postbacks rely on ViewState for those flags, the current page (PageNumber) and the total record
 * count (CountRecord). The Save button's caption sets the form's mode: "Save" inserts a record and
 * "Update" updates the record whose ID GetData placed in lblID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Web.Security;
using System.Collections;
using System.Web.UI.HtmlControls;

public partial class DriverCond_DriverConductor : System.Web.UI.Page
{

    /// <summary>
    /// Setup runs only on the first request; on postbacks, control state and ViewState carry the
    /// flags and lists forward.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // A missing UserID sends the user to the login page; Redirect with true ends the response,
        // so nothing below runs.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // BindGrdCond_Driver reads this page number whenever txtPageNo is blank or "0";
                // the paging handlers change it.
                ViewState["PageNumber"] = 1;
                // UserType is upper-cased before comparing, so "admin" also matches. For any type
                // other than ADMIN or USER, nothing is bound and the flags stay unset.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // The flags are stored as strings, and every handler compares them with
                    // exactly "True", so any other text counts as denied.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindBloodGroup();
                    BindState();
                    BindCity();
                    BindGrdCond_Driver();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {

                    // CheckPermission has to run before the UVIEW test, because in this branch it
                    // is the only thing that writes UVIEW.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBloodGroup();
                        BindState();
                        BindCity();
                        BindGrdCond_Driver();
                    }
                    else
                    {
                        // A failed permission lookup also ends here, since CheckPermission then
                        // writes "False". AllContent is not made visible, and no list or grid is
                        // bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }

                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }

    }


    /// <summary>
    /// Asks USP_login, through the service, for this user's rights on the "Driver" menu, identified
    /// by the session user name and password. It copies the five flag columns of the first returned
    /// row into ViewState. If no row comes back, or the call throws, every flag becomes "False", so
    /// a failure denies access rather than granting it.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Driver");
            dt = wc.GetTable("USP_login", ht);
            // Only the first row is read; any further rows are ignored.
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
            wc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text goes to lblerrormsg rather than to an alert, unlike the other
            // handlers.
            lblerrormsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Requests one page of drivers from USP_mstDriver with Identity "GridBind", adding Search only
    /// when the search box has text. A typed page number wins over ViewState: with txtPageNo "3"
    /// and PageNumber 1, page 3 is requested. A blank box or "0" falls back to ViewState.
    /// </summary>
    private void BindGrdCond_Driver()
    {
        try
        {
            WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Convert.ToInt32 throws on text such as "abc"; the catch then shows the message
                // as an alert and the grid keeps its old rows.
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // When the box is empty, no Search key is sent at all, rather than an empty string.
            if (txtSearch.Text != null && txtSearch.Text != "")
            {
                ht.Add("Search", txtSearch.Text);
            }
            dt = wc.GetTable("USP_mstDriver", ht);
            if (dt.Rows.Count > 0)
            {
                grdCond_Driver.DataSource = dt;
                grdCond_Driver.DataBind();
                // The total count is read from the "count" column of the first row. It is kept in
                // CountRecord because btnNext and btnGrdGO compute their page limits from it.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // With no rows, CountRecord becomes 0. btnGrdGO then accepts no page, since the
                // ceiling of 0/10 is 0, and btnNext does not advance.
                grdCond_Driver.DataSource = null;
                grdCond_Driver.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            wc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }



    /// <summary>
    /// Loads blood-group entries from Usp_MasterBindData and inserts a "Select" row with ID 0 at
    /// the top, so index 0 is never a real entry. Any failure leaves the list unbound and shows no
    /// message.
    /// </summary>
    private void BindBloodGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "BloodGroup");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            // NewRow needs the returned table to already have FullName and ID columns. InsertAt(…,
            // 0) puts the placeholder first instead of appending it.
            DataRow dr1 = dt.NewRow();
            dr1["FullName"] = "Select";
            dr1["ID"] = 0;
            dt.Rows.InsertAt(dr1, 0);
            ddlBloodGroup.DataSource = dt;
            ddlBloodGroup.DataTextField = "FullName";
            ddlBloodGroup.DataValueField = "ID";
            ddlBloodGroup.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }


    }

    /// <summary>
    /// Binds both the current and the permanent city lists from the same table, so they hold the
    /// same items in the same order. btnCopyaddress depends on this when it copies a selected index
    /// from one list to the other.
    /// </summary>
    private void BindCity()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "City");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr1 = dt.NewRow();
            dr1["FullName"] = "Select";
            // If the placeholder is left selected, btnSave_Click's Convert.ToInt32 turns this "0"
            // into the integer 0.
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);

            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();

            ddlPerCity.DataSource = dt;
            ddlPerCity.DataTextField = "FullName";
            ddlPerCity.DataValueField = "ID";
            ddlPerCity.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Follows the same pattern as BindCity, for the current and permanent state lists, which also
    /// end up with matching item order.
    /// </summary>
    private void BindState()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "State");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr1 = dt.NewRow();
            dr1["FullName"] = "Select";
            dr1["ID"] = "0";
            dt.Rows.InsertAt(dr1, 0);

            ddlState.DataSource = dt;
            ddlState.DataTextField = "FullName";
            ddlState.DataValueField = "ID";
            ddlState.DataBind();

            ddlPerState.DataSource = dt;
            ddlPerState.DataTextField = "FullName";
            ddlPerState.DataValueField = "ID";
            ddlPerState.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }



    /// <summary>
    /// Opens the pop-up in insert mode (the "light" panel plus the "fade" backdrop) only when UADD
    /// is "True". Setting the caption to "Save" routes btnSave_Click to the insert branch. Fields
    /// are not cleared here; imgClose and btnReset do that.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {

        if (ViewState["UADD"].ToString() == "True")
        {
            lblerrormsg.Style.Add("Display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // The standard driver type is the default for a new record.
            rbSdriver.Checked = true;
            btnSave.Text = "Save";

        }
        else
        {
            lblerrormsg.Style.Add("Display", "block");
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Empties the form before hiding it, so the next time it opens nothing is left from the last
    /// edit.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        clear();
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        return;
    }

    /// <summary>
    /// A new search restarts at page 1. Clearing txtPageNo matters, because BindGrdCond_Driver
    /// would otherwise prefer the typed page over ViewState.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblerrormsg.Style.Add("display", "none");
        BindGrdCond_Driver();
    }


    /// <summary>
    /// CommandArgument carries the row's ID as text. "Edites" opens the form in Update mode and
    /// "Deletes" removes the row; a command has a single name, so at most one branch runs.
    /// </summary>
    protected void grdCond_Driver_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Edites")
        {
            lblerrormsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Update";
            // GetData fills lblID, which btnSave_Click later sends as the ID for the update. A
            // non-numeric argument makes Convert.ToInt32 throw here.
            GetData(Convert.ToInt32(ID));
        }
        if (e.CommandName == "Deletes")
        {
            // The label is made visible before the permission check, so both the delete result and
            // the denial message can show.
            lblerrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));

            }
            else
            {
                lblerrormsg.Style.Add("display", "block");
                lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Sends Identity "Delete" and the ID to USP_mstDriver. A positive result counts as success and
    /// rebinds the grid on its current page; zero or less shows the failure overlay. There is no
    /// try/catch, so a service exception leaves this method.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "Delete");
        int result = wc.GetExecuteQuery("USP_mstDriver", ht);
        if (result > 0)
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindGrdCond_Driver();

        }
        else
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Fetches one driver by ID with Identity "GetData" and copies its columns into the form
    /// controls. If no row comes back, the form is left unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        dt = wc.GetTable("USP_mstDriver", ht);
        if (dt.Rows.Count > 0)
        {
            lblID.Text = dt.Rows[0]["ID"].ToString();

            txtName.Text = dt.Rows[0]["EmpName"].ToString();
            txtFather.Text = dt.Rows[0]["FatherName"].ToString();
            txtMobileNo.Text = dt.Rows[0]["MobileNo"].ToString();
            txtContactNo.Text = dt.Rows[0]["ContactNos"].ToString();
            txtAddress.Text = dt.Rows[0]["CAddress"].ToString();
            txtPineCode.Text = dt.Rows[0]["CPinCode"].ToString();
            // Only "S" selects the standard driver; any other value, including an empty one,
            // selects rbPdriver.
            if (dt.Rows[0]["DriverType"].ToString() == "S")
            {
                rbSdriver.Checked = true;
            }
            else
            {
                rbPdriver.Checked = true;
            }

            txtPerAddress.Text = dt.Rows[0]["PAddress"].ToString();
            txtPerPineCode.Text = dt.Rows[0]["PPinCode"].ToString();
            txtDob.Text = dt.Rows[0]["DOB"].ToString();
            txtdoj.Text = dt.Rows[0]["DOJ"].ToString();
            txtLicenceNo.Text = dt.Rows[0]["LicenceNo"].ToString();
            txtIssueDate.Text = dt.Rows[0]["IssueDate"].ToString();
            txtValidity.Text = dt.Rows[0]["Validity"].ToString();
            txtIssuingAuthority.Text = dt.Rows[0]["IssueAuthority"].ToString();
            txtPanCard.Text = dt.Rows[0]["PanCard"].ToString();
            txtAdharCard.Text = dt.Rows[0]["AdharCard"].ToString();
            // SelectedValue is matched against the values the Bind methods loaded, so those lists
            // must already be bound; Page_Load binds them on the first request and ViewState keeps
            // them.
            ddlBloodGroup.SelectedValue = dt.Rows[0]["BloodGroup"].ToString();
            ddlCity.SelectedValue = dt.Rows[0]["CCityID"].ToString();
            ddlState.SelectedValue = dt.Rows[0]["CStateID"].ToString();
            ddlPerCity.SelectedValue = dt.Rows[0]["PCityID"].ToString();
            ddlPerState.SelectedValue = dt.Rows[0]["PStateID"].ToString();

            // The picture is replaced only when the column holds data; otherwise imgEmp keeps its
            // current URL. The bytes are embedded as a base64 data URI labelled image/png whatever
            // their real format.
            if (dt.Rows[0]["EmpPic"] != DBNull.Value)
            {
                byte[] imageBytes;
                imageBytes = (byte[])dt.Rows[0]["EmpPic"];

                imgEmp.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
            }
        }


    }

    /// <summary>
    /// The caption picks insert or update, each gated by its own flag (UADD or UEDIT). A caption
    /// without the matching flag falls through to Permission Denied. Both branches build the same
    /// parameters, and update adds the ID from lblID. Exceptions, such as a drop-down value that is
    /// not a number, appear as an alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("EmpName", txtName.Text.Trim());
                ht.Add("FatherName", txtFather.Text.Trim());
                // Drop-down values are IDs; a list left on "Select" sends 0.
                ht.Add("BloodGroup", Convert.ToInt32(ddlBloodGroup.SelectedValue));
                ht.Add("MobileNo", txtMobileNo.Text.Trim());
                // Every record saved through this page gets Designation "D".
                ht.Add("Designation", "D");
                if (rbSdriver.Checked)
                {
                    ht.Add("DriverType", "S");
                }
                else
                {
                    ht.Add("DriverType", "P");
                }
                ht.Add("ContactNos", txtContactNo.Text.Trim());
                ht.Add("CAddress", txtAddress.Text.Trim());
                ht.Add("CCityID", Convert.ToInt32(ddlCity.SelectedValue));
                ht.Add("CStateID", Convert.ToInt32(ddlState.SelectedValue));
                ht.Add("CPinCode", txtPineCode.Text.Trim());
                ht.Add("PAddress", txtPerAddress.Text.Trim());
                ht.Add("PCityID", Convert.ToInt32(ddlPerCity.SelectedValue));
                ht.Add("PStateID", Convert.ToInt32(ddlPerState.SelectedValue));
                ht.Add("PPinCode", txtPerPineCode.Text.Trim());
                ht.Add("DOB", txtDob.Text.Trim());
                ht.Add("DOJ", txtdoj.Text.Trim());
                ht.Add("LicenceNo", txtLicenceNo.Text.Trim());
                ht.Add("IssueDate", txtIssueDate.Text.Trim());
                ht.Add("Validity", txtValidity.Text.Trim());
                ht.Add("IssueAuthority", txtIssuingAuthority.Text.Trim());
                ht.Add("PanCard", txtPanCard.Text.Trim());
                ht.Add("AdharCard", txtAdharCard.Text.Trim());
                ht.Add("Identity", "Insert");
                // EmpPic is always sent: null when no file was chosen, otherwise a buffer sized to
                // ContentLength. For example, a 20480-byte upload gives a 20480-byte array.
                byte[] imgbyte = null;
                if (file_upload.HasFile && file_upload.PostedFile != null)
                {
                    HttpPostedFile File = file_upload.PostedFile;
                    int nFileLen = file_upload.PostedFile.ContentLength;
                    imgbyte = new byte[nFileLen];
                    File.InputStream.Read(imgbyte, 0, nFileLen);
                }
                ht.Add("EmpPic", imgbyte);
                int result = wc.GetExecuteQuery("USP_mstDriver", ht);
                if (result > 0)
                {
                    // On success, a call to the client-side HideLabel() is queued for page startup
                    // and the grid is rebound so the change appears.
                    ClientScript.RegisterStartupScript(this.GetType(), "alert", "HideLabel();", true);
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrdCond_Driver();
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved..!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                WebService.SmsServicesClient wc = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                // The ID is sent as the label's text, while Delete and GetData send an int.
                ht.Add("ID", lblID.Text);
                ht.Add("EmpName", txtName.Text.Trim());
                ht.Add("FatherName", txtFather.Text.Trim());
                ht.Add("BloodGroup", Convert.ToInt32(ddlBloodGroup.SelectedValue));
                ht.Add("MobileNo", txtMobileNo.Text.Trim());
                ht.Add("Designation", "D");
                if (rbSdriver.Checked)
                {
                    ht.Add("DriverType", "S");
                }
                else
                {
                    ht.Add("DriverType", "P");
                }
                ht.Add("ContactNos", txtContactNo.Text.Trim());
                ht.Add("CAddress", txtAddress.Text.Trim());
                ht.Add("CCityID", Convert.ToInt32(ddlCity.SelectedValue));
                ht.Add("CStateID", Convert.ToInt32(ddlState.SelectedValue));
                ht.Add("CPinCode", txtPineCode.Text.Trim());
                ht.Add("PAddress", txtPerAddress.Text.Trim());
                ht.Add("PCityID", Convert.ToInt32(ddlPerCity.SelectedValue));
                ht.Add("PStateID", Convert.ToInt32(ddlPerState.SelectedValue));
                ht.Add("PPinCode", txtPerPineCode.Text.Trim());
                ht.Add("DOB", txtDob.Text.Trim());
                ht.Add("DOJ", txtdoj.Text.Trim());
                ht.Add("LicenceNo", txtLicenceNo.Text.Trim());
                ht.Add("IssueDate", txtIssueDate.Text.Trim());
                ht.Add("Validity", txtValidity.Text.Trim());
                ht.Add("IssueAuthority", txtIssuingAuthority.Text.Trim());
                ht.Add("PanCard", txtPanCard.Text.Trim());
                ht.Add("AdharCard", txtAdharCard.Text.Trim());
                ht.Add("Identity", "Update");
                byte[] imgbyte = null;
                if (file_upload.HasFile && file_upload.PostedFile != null)
                {
                    HttpPostedFile File = file_upload.PostedFile;
                    int nFileLen = file_upload.PostedFile.ContentLength;
                    imgbyte = new byte[nFileLen];
                    File.InputStream.Read(imgbyte, 0, nFileLen);
                }
                // When no new file is chosen, the update still sends EmpPic as null.
                ht.Add("EmpPic", imgbyte);
                int result = wc.GetExecuteQuery("USP_mstDriver", ht);
                if (result > 0)
                {

                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrdCond_Driver();
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Resets every field to its blank state. SelectedIndex -1 clears each selection, so the lists
    /// show their first item, the "Select" placeholder. The picture returns to the upload
    /// placeholder and the driver type returns to S.
    /// </summary>
    private void clear()
    {
        txtName.Text = string.Empty;
        txtFather.Text = string.Empty;
        txtMobileNo.Text = string.Empty;
        txtContactNo.Text = string.Empty;
        txtDob.Text = string.Empty;
        txtdoj.Text = string.Empty;
        txtLicenceNo.Text = string.Empty;
        txtIssueDate.Text = string.Empty;
        txtIssuingAuthority.Text = string.Empty;
        txtValidity.Text = string.Empty;
        txtAddress.Text = string.Empty;
        txtPineCode.Text = string.Empty;
        txtPerAddress.Text = string.Empty;
        txtPerPineCode.Text = string.Empty;
        txtPanCard.Text = string.Empty;
        txtAdharCard.Text = string.Empty;
        ddlBloodGroup.SelectedIndex = -1;
        ddlCity.SelectedIndex = -1;
        ddlPerCity.SelectedIndex = -1;
        ddlPerState.SelectedIndex = -1;
        ddlState.SelectedIndex = -1;
        imgEmp.ImageUrl = "../img/upload-image.jpg";
        lblmsg.Style.Add("display", "none");
        rbPdriver.Checked = false;
        rbSdriver.Checked = true;
    }


    /// <summary>
    /// Copies the current address fields into the permanent ones. Each field is copied only when
    /// its source has a value, so blank sources never overwrite permanent values.
    /// </summary>
    protected void btnCopyaddress_Click(object sender, EventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        try
        {
            if (txtAddress.Text != null && txtAddress.Text != "" && txtAddress.Text != string.Empty)
            {
                txtPerAddress.Text = txtAddress.Text;
            }
            // Index 0 is the "Select" placeholder, so it is skipped.
            if (ddlCity.SelectedIndex > 0)
            {
                // The loop only checks that the text exists in the permanent list; the index is
                // then copied directly. For example, current city at index 4 gives permanent city
                // index 4, which works because both lists were bound from the same table.
                for (int i = 0; i < ddlPerCity.Items.Count; i++)
                {
                    if (ddlPerCity.Items[i].Text == ddlCity.SelectedItem.Text)
                    {
                        ddlPerCity.SelectedIndex = ddlCity.SelectedIndex;
                        break;
                    }
                }
            }
            if (ddlState.SelectedIndex > 0)
            {
                for (int i = 0; i < ddlPerState.Items.Count; i++)
                {
                    if (ddlPerState.Items[i].Text == ddlState.SelectedItem.Text)
                    {
                        ddlPerState.SelectedIndex = ddlState.SelectedIndex;
                        break;
                    }
                }
            }
            if (txtPineCode.Text != null && txtPineCode.Text != "" && txtPineCode.Text != string.Empty)
            {
                txtPerPineCode.Text = txtPineCode.Text;
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Clears the form and switches back to insert mode, so the next Save inserts rather than
    /// updates.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        btnSave.Text = "Save";
        lblerrormsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Clearing txtPageNo makes the rebind use ViewState. The page is decremented only above 1, so
    /// on page 1 nothing happens and there is no rebind.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        lblerrormsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;

            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                BindGrdCond_Driver();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Moves forward while the ceiling of CountRecord / PageNumber is greater than 10.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        lblerrormsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // For example, with 35 records: page 1 gives 35, so it moves to 2; page 2 gives 17.5 → 18,
        // so 3; page 3 gives 11.67 → 12, so 4; page 4 gives 8.75 → 9, so it stays. PageNumber
        // starts at 1, so the division never has a zero divisor.
        double data = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundValue = Math.Ceiling(data);
        if (roundValue > 10)
        {
            ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
            BindGrdCond_Driver();
        }
    }

    /// <summary>
    /// The highest accepted page is the ceiling of CountRecord/10. With 35 records the limit is 4:
    /// entering 4 rebinds, while 5 or text that is not a number is ignored without a message.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");

        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
        {
            double data = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double roundValue = Math.Ceiling(data);
            int pageNo;
            if (int.TryParse(txtPageNo.Text, out pageNo) && roundValue >= pageNo)
            {
                ViewState["PageNumber"] = pageNo;
                BindGrdCond_Driver();
            }
        }
        else
        {
            // A blank box or "0" shows an error overlay instead of rebinding.
            lblerrormsg.Style.Add("Display", "block");
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so the message stays inside the
    /// single-quoted alert string. ScriptManager registers the script under key "Confirmation"; a
    /// second registration with the same type and key in one request is ignored, so only the first
    /// message shows.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
}
