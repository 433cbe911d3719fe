/*
 * Lists, searches, pages, adds, edits and deletes vehicle records through a web service client.
 * Each call passes a Hashtable of parameters, and its "Identity" entry chooses the operation the
 * stored procedure carries out. On the first request the page checks the session login, sets the
 * permission flags, fills the city and state lists and binds the first page of the grid. Grid
 * commands open a popup (light and fade), either empty for adding or filled by GetData for
 * editing. The caption of btnSave decides whether saving inserts or updates, and clear sets it
 * back to Save. After a successful change the grid is rebound, and errors appear either as HTML
 * overlays in labels or as a JavaScript alert from ShowMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
/// <summary>
/// State that must survive postbacks is kept in ViewState. This covers PageNumber, CountRecord and
/// the five permission flags UADD, UDELETE, UEDIT, UPRINT and UVIEW, which are stored as strings
/// and compared with "True".
/// </summary>
public class DriverCond_Vehicle : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected TextBox txtSearch;
    protected ImageButton ImgSearch;
    protected Label lblerrormsg;
    protected Button btnAddNew;
    protected Label lblShowMsg;
    protected GridView grdVehicle;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    /// <summary>
    /// Wraps the page body, and Page_Load sets it visible only after view rights are granted.
    /// </summary>
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblvehicleType;
    protected RadioButton rbVehicle;
    protected Label lblVehicle;
    protected RadioButton rbPrivateVehicle;
    protected Label lblPrivateVehicle;
    protected Label lblRegnNo;
    protected TextBox txtRegnNo;
    protected Label lblRegnDate;
    protected TextBox txtRegnDate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender;
    protected Label lblRegnUptoDate;
    protected TextBox txtRegnUptoDate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
    protected Label lblRegnAuthority;
    protected TextBox txtRegnAuthority;
    protected Label lblModel;
    protected TextBox txtModel;
    protected Label lblSeatingCapacity;
    protected TextBox txtSeatingCapacity;
    protected Label lblChasisNo;
    protected TextBox txtChasisNo;
    protected Label lblEngineNo;
    protected TextBox txtEngineNo;
    protected Label lblColorName;
    protected TextBox txtColorName;
    protected Label lblOwnerContactNo;
    protected TextBox txtOwnerContactNo;
    protected Label lblName;
    protected TextBox txtName;
    protected Label lblFather;
    protected TextBox txtFather;
    protected Label lblAddress;
    protected TextBox txtAddress;
    protected Label lblCity;
    protected DropDownList ddlCity;
    protected Label lblState;
    protected DropDownList ddlState;
    protected Label lblPineCode;
    protected TextBox txtPineCode;
    protected Label lblMFGCoID;
    protected TextBox txtMFGCoID;
    protected Label lblMFGYear;
    protected TextBox txtMFGYear;
    protected Label lblVehicleClass;
    protected TextBox txtVehicleClass;
    protected Label lblInsuranceFrom;
    protected TextBox txtInsuranceFrom;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected Label lblInsuranceTo;
    protected TextBox txtInsuranceTo;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender3;
    protected Label lblmsg;
    /// <summary>
    /// Holds the ID of the record being edited: GetData fills it, btnSave_Click sends it as the
    /// Update key and clear empties it.
    /// </summary>
    protected Label lblID;
    protected Button btnSave;
    protected Button btnReset;
    /// <summary>
    /// Together with fade, this is the popup editor and its backdrop, shown and hidden by setting
    /// the CSS display style on the server.
    /// </summary>
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    /// Setup runs only on the first request; later postbacks rely on ViewState for the page number
    /// and permissions, and on control view state for the list items and grid rows.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserId"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1, which BindgrdVehicle uses while txtPageNo is blank.
                ViewState["PageNumber"] = 1;
                // Admins get all five flags set to "True" without a service call.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindCity();
                    BindState();
                    BindgrdVehicle();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // This call must come before the UVIEW test, because it is what writes UVIEW
                    // for users.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindCity();
                        BindState();
                        BindgrdVehicle();
                    }
                    else
                    {
                        // Without view rights the content stays hidden and only this overlay is
                        // rendered.
                        lblerrormsg.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for this request.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Queries USP_login with the session user name, password and the menu name "Vehicle", then
    /// copies the first row's five permission columns as strings. Handlers compare them exactly
    /// with "True", so any other text reads as denied. If no row comes back, or any exception
    /// occurs, all five flags become "False" and the exception text is shown in lblerrormsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "CheckPermission");
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Vehicle");
            dt = obj.GetTable("USP_login", HT);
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
            obj = null; HT = null; dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblerrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads city rows from Usp_MasterBindData and inserts a "Select" row with ID "0" at index 0,
    /// so the list opens on a placeholder. The returned table must have FullName and ID columns.
    /// Any exception is swallowed, which leaves the list as it was.
    /// </summary>
    private void BindCity()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "City");
            dt = obj.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();

            obj = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Does the same as BindCity for the State table, including the "Select"/"0" placeholder row
    /// and the swallowed exceptions.
    /// </summary>
    private void BindState()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "State");
            dt = obj.GetTable("Usp_MasterBindData", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlState.DataSource = dt;
            ddlState.DataTextField = "FullName";
            ddlState.DataValueField = "ID";
            ddlState.DataBind();

            obj = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Requests one page of vehicles from USP_mstVehicle with Identity "GridBind". A page number
    /// typed in txtPageNo, other than blank or "0", takes priority over ViewState PageNumber.
    /// Non-numeric text throws FormatException, which is caught and shown through ShowMessage.
    /// </summary>
    private void BindgrdVehicle()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HT.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HT.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // Search is added only when text is entered, so otherwise the procedure receives no
            // Search key at all.
            if (txtSearch.Text != null && txtSearch.Text != "")
            {
                HT.Add("Search", txtSearch.Text);
            }
            dt = obj.GetTable("USP_mstVehicle", HT);
            // On failure the grid keeps the rows from its last bind.
            if (dt.Rows.Count > 0)
            {
                grdVehicle.DataSource = dt;
                grdVehicle.DataBind();
                // Every returned row carries a "count" column, and the first row's value is taken
                // as the total number of matching records. btnNext_Click and btnGrdGO_Click use
                // that total to limit paging.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding null empties the grid when nothing matches, and the count resets to 0.
                grdVehicle.DataSource = null;
                grdVehicle.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// The popup opens in whatever mode btnSave's caption holds at that moment; imgClose and
    /// btnReset set it back to Save through clear.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblerrormsg.Style.Add("display", "block");
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Hides the popup and resets the form, so the next opening starts in add mode with empty
    /// fields.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// CommandArgument carries the record ID as text. "Edites" switches the caption to Update so
    /// btnSave_Click takes its update branch, then loads the record. Edit rights are checked only
    /// at save time, against UEDIT.
    /// </summary>
    protected void grdVehicle_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblerrormsg.Style.Add("display", "none");
            string Id = e.CommandArgument.ToString();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Update";
            GetData(Convert.ToInt32(Id));
        }

        // The overlay label is made visible first, so the success, failure or denial message set
        // next is shown.
        if (e.CommandName == "Deletes")
        {
            lblerrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblerrormsg.Style.Add("display", "block");
                lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Fetches one record by ID with Identity "GetData" and copies its columns into the form
    /// fields; if no row is returned, the form is left as it was. Setting SelectedValue on ddlCity
    /// and ddlState requires that the lists are already bound with that ID.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable dt = new DataTable();
        HT.Add("ID", ID);
        HT.Add("Identity", "GetData");
        dt = obj.GetTable("USP_mstVehicle", HT);
        if (dt.Rows.Count > 0)
        {
            lblID.Text = dt.Rows[0]["ID"].ToString();
            txtRegnNo.Text = dt.Rows[0]["RegnNo"].ToString();
            txtRegnDate.Text = dt.Rows[0]["RegnDate"].ToString();
            txtRegnUptoDate.Text = dt.Rows[0]["RegnUptoDate"].ToString();
            txtRegnAuthority.Text = dt.Rows[0]["RegnAuthority"].ToString();
            txtModel.Text = dt.Rows[0]["Model"].ToString();
            txtSeatingCapacity.Text = dt.Rows[0]["SeatingCapacity"].ToString();
            txtChasisNo.Text = dt.Rows[0]["ChasisNo"].ToString();
            txtEngineNo.Text = dt.Rows[0]["EngineNo"].ToString();
            txtColorName.Text = dt.Rows[0]["ColourName"].ToString();
            txtMFGCoID.Text = dt.Rows[0]["MFGCo"].ToString();     
            txtName.Text = dt.Rows[0]["OwnerName"].ToString();
            txtFather.Text = dt.Rows[0]["OwnerFather"].ToString();
            txtAddress.Text = dt.Rows[0]["OwnerAddress"].ToString();
            ddlCity.SelectedValue = dt.Rows[0]["OwnerCityID"].ToString();
            ddlState.SelectedValue = dt.Rows[0]["OwnerStateID"].ToString();
            txtPineCode.Text = dt.Rows[0]["OwnerPinCode"].ToString();
            txtMFGYear.Text = dt.Rows[0]["MFGYear"].ToString();
            txtVehicleClass.Text = dt.Rows[0]["VehicleClass"].ToString();
            txtOwnerContactNo.Text = dt.Rows[0]["OwnerContactNo"].ToString();
            // "SV" checks rbVehicle and any other value checks rbPrivateVehicle, which mirrors how
            // btnSave_Click writes SV or PV back.
            if (dt.Rows[0]["VehicleType"].ToString() == "SV")
                rbVehicle.Checked = true;
            else
                rbPrivateVehicle.Checked = true;
            txtInsuranceFrom.Text = dt.Rows[0]["InsuranceFrom"].ToString();
            txtInsuranceTo.Text = dt.Rows[0]["InsuranceTo"].ToString();
        }
    }

    /// <summary>
    /// Runs Identity "Delete" through GetExecuteQuery and treats a positive return as success. On
    /// success the grid is rebound at the current page so the removed row disappears; otherwise
    /// only the failure overlay is shown.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        HT.Add("ID", ID);
        HT.Add("Identity", "Delete");
        int count = obj.GetExecuteQuery("USP_mstVehicle", HT);
        if (count > 0)
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgrdVehicle();
        }
        else
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Clearing txtPageNo is required, because BindgrdVehicle would otherwise use the typed page
    /// instead of page 1 for the new search.
    /// </summary>
    protected void ImgSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdVehicle();
        lblerrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// The caption selects the branch: "Save" with UADD inserts, and "Update" with UEDIT updates
    /// the record in lblID. Every other combination shows Permission Denied. Both branches send the
    /// same fields, and SeatingCapacity, city and state are converted to int. An empty or
    /// non-numeric seating value throws FormatException, which is caught and alerted. An unselected
    /// list sends 0 from the placeholder row.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                HT.Add("Identity", "Insert");
                HT.Add("RegnNo", txtRegnNo.Text.Trim());
                HT.Add("RegnDate", txtRegnDate.Text.Trim());
                HT.Add("RegnUptoDate", txtRegnUptoDate.Text.Trim());
                HT.Add("RegnAuthority", txtRegnAuthority.Text.Trim());
                HT.Add("Model", txtModel.Text.Trim());
                HT.Add("SeatingCapacity", Convert.ToInt32(txtSeatingCapacity.Text.Trim()));
                HT.Add("ChasisNo", txtChasisNo.Text.Trim());
                HT.Add("EngineNo", txtEngineNo.Text.Trim());
                HT.Add("ColourName", txtColorName.Text.Trim());
                HT.Add("MFGCo", txtMFGCoID.Text.Trim());
                HT.Add("OwnerName", txtName.Text.Trim());
                HT.Add("OwnerFather", txtFather.Text.Trim());
                HT.Add("OwnerAddress", txtAddress.Text.Trim());
                HT.Add("OwnerCityID", Convert.ToInt32(ddlCity.SelectedValue));
                HT.Add("OwnerStateID", Convert.ToInt32(ddlState.SelectedValue));
                HT.Add("OwnerPinCode", txtPineCode.Text.Trim());
                HT.Add("MFGYear", txtMFGYear.Text.Trim());
                HT.Add("VehicleClass", txtVehicleClass.Text.Trim());
                HT.Add("OwnerContactNo", txtOwnerContactNo.Text.Trim());
                // rbVehicle maps to "SV" and anything else to "PV", matching how GetData reads
                // VehicleType back.
                if (rbVehicle.Checked)
                    HT.Add("VehicleType", "SV");
                else
                    HT.Add("VehicleType", "PV");
                HT.Add("InsuranceFrom", txtInsuranceFrom.Text.Trim());
                HT.Add("InsuranceTo", txtInsuranceTo.Text.Trim());

                // A positive affected count is taken as success, and the grid is rebound so the
                // new row can appear.
                int count = obj.GetExecuteQuery("USP_mstVehicle", HT);
                if (count > 0)
                {
                    BindgrdVehicle();
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Saved..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                HT.Add("Identity", "Update");
                // Unlike the numeric fields, the record ID is sent as text exactly as lblID holds
                // it.
                HT.Add("ID", lblID.Text);
                HT.Add("RegnNo", txtRegnNo.Text.Trim());
                HT.Add("RegnDate", txtRegnDate.Text.Trim());
                HT.Add("RegnUptoDate", txtRegnUptoDate.Text.Trim());
                HT.Add("RegnAuthority", txtRegnAuthority.Text.Trim());
                HT.Add("Model", txtModel.Text.Trim());
                HT.Add("SeatingCapacity", Convert.ToInt32(txtSeatingCapacity.Text.Trim()));
                HT.Add("ChasisNo", txtChasisNo.Text.Trim());
                HT.Add("EngineNo", txtEngineNo.Text.Trim());
                HT.Add("ColourName", txtColorName.Text.Trim());
                HT.Add("MFGCo", txtMFGCoID.Text.Trim());
                HT.Add("OwnerName", txtName.Text.Trim());
                HT.Add("OwnerFather", txtFather.Text.Trim());
                HT.Add("OwnerAddress", txtAddress.Text.Trim());
                HT.Add("OwnerCityID", Convert.ToInt32(ddlCity.SelectedValue));
                HT.Add("OwnerStateID", Convert.ToInt32(ddlState.SelectedValue));
                HT.Add("OwnerPinCode", txtPineCode.Text.Trim());
                HT.Add("MFGYear", txtMFGYear.Text.Trim());
                HT.Add("VehicleClass", txtVehicleClass.Text.Trim());
                HT.Add("OwnerContactNo", txtOwnerContactNo.Text.Trim());
                if (rbVehicle.Checked)
                    HT.Add("VehicleType", "SV");
                else
                    HT.Add("VehicleType", "PV");
                HT.Add("InsuranceFrom", txtInsuranceFrom.Text.Trim());
                HT.Add("InsuranceTo", txtInsuranceTo.Text.Trim());

                // The caption stays "Update" after success, so saving again updates the same
                // record.
                int count = obj.GetExecuteQuery("USP_mstVehicle", HT);
                if (count > 0)
                {
                    BindgrdVehicle();
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Updated..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblmsg.Style.Add("Display", "block");
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Resets the form to empty add mode without closing the popup.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }

    /// <summary>
    /// Returns the form to add mode and empties every field and both message labels. Setting
    /// SelectedIndex to -1 clears the list selection, so each list shows its first item, the
    /// "Select" placeholder. The radio pair defaults to rbVehicle, the SV type.
    /// </summary>
    private void clear()
    {
        btnSave.Text = "Save";
        lblID.Text = string.Empty;
        txtRegnNo.Text = string.Empty;
        txtRegnDate.Text = string.Empty;
        txtRegnUptoDate.Text = string.Empty;
        txtRegnAuthority.Text = string.Empty;
        txtModel.Text = string.Empty;
        txtSeatingCapacity.Text = string.Empty;
        txtChasisNo.Text = string.Empty;
        txtEngineNo.Text = string.Empty;
        txtColorName.Text = string.Empty;
        txtMFGCoID.Text = string.Empty;
        txtName.Text = string.Empty;
        txtFather.Text = string.Empty;
        txtAddress.Text = string.Empty;
        ddlCity.SelectedIndex = -1;
        ddlState.SelectedIndex = -1;
        txtPineCode.Text = string.Empty;
        txtMFGYear.Text = string.Empty;
        txtVehicleClass.Text = string.Empty;
        txtOwnerContactNo.Text = string.Empty;
        lblerrormsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        rbVehicle.Checked = true;
        rbPrivateVehicle.Checked = false;
        txtInsuranceFrom.Text = string.Empty;
        txtInsuranceTo.Text = string.Empty;
    }

    /// <summary>
    /// Moves back one page but never below page 1. Emptying txtPageNo makes BindgrdVehicle use the
    /// ViewState page number. Conversion errors are alerted through ShowMessage.
    /// </summary>
    protected void btnPrev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdVehicle();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Divides CountRecord by the current PageNumber, rounds up and advances only when the result
    /// is greater than 10. With 95 records on page 2, 95/2 = 47.5 rounds up to 48, so the page
    /// becomes 3. With 40 records on page 4, the result is exactly 10, so the page stays.
    /// </summary>
    protected void btnNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        double TotalPageCountd = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double TotalPageCount = Math.Ceiling(TotalPageCountd);
        if (TotalPageCount > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindgrdVehicle();
        }
    }

    /// <summary>
    /// The page total assumes 10 rows per page: 23 records give 2.3, which rounds up to 3 pages. A
    /// number within that total becomes PageNumber and the grid is rebound. Non-numeric input or a
    /// page beyond the total is ignored with no message, and blank or "0" shows the overlay below.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblerrormsg.Text = string.Empty;
        lblerrormsg.Style.Add("display", "none");
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
        {
            double TotalPageCountd = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double TotalPageCount = Math.Ceiling(TotalPageCountd);
            int pageNo;
            if(int.TryParse(txtPageNo.Text, out pageNo) && TotalPageCount>= pageNo)
            {
                ViewState["PageNumber"] = pageNo;
                // BindgrdVehicle reads txtPageNo again, which still holds the same number, so the
                // typed page is used.
                BindgrdVehicle();
            }
        }
        else
        {
            lblerrormsg.Style.Add("display", "block");
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and control characters so the message fits inside the
    /// single-quoted alert literal. RegisterStartupScript ignores a second script with the same
    /// type and the key "Confirmation", so only the first message in a request is shown.
    /// </summary>
    void ShowMessage(String msg)
    {
        String message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
}
