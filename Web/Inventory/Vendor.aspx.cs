/*
 * Code-behind for a vendor master page. It shows a paged, searchable grid of vendors and lets
 * users add, edit and delete them through a popup form. All data goes through SmsServicesClient to
 * the stored procedure USP_stkMstVendor, passing a Hashtable whose "Identity" entry picks the
 * operation: GridBind, GetData, Insert, Update or Delete. On the first request Page_Load puts five
 * permission flags into ViewState, and each action handler checks its flag against the text "True"
 * before doing anything. The current page number is kept in ViewState["PageNumber"] and the total
 * record count in ViewState["CountRecord"]; the paging handlers read and change both, then rebind
 * through BindgrdVendor.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using WebService;
using System.Data;
using System.Data.SqlClient;
public partial class Inventory_Vendor : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request. On postbacks the permission flags, page number and
    /// grid come back from ViewState and are not reloaded here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // The page number is seeded before any bind, because BindgrdVendor falls back to
                // this value whenever txtPageNo is blank, as it is on first load.
                ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    
                    BindgrdVendor();
                    
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For USER accounts, CheckPermission is where the flags get set, so it must
                    // run before UVIEW is read on the next line.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        
                        BindgrdVendor();
                    }
                    else
                    {
                        // Without view permission, AllContent is not made visible and the grid is
                        // not bound, so only this message is shown.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }

        }
        else
        {
            // Passing true ends the response here, so no postback event handler runs.
            Response.Redirect("~/Login.aspx", true);
        }

    }

    /// <summary>
    /// Calls USP_login with Identity "CheckPermission", the session credentials and the menu name
    /// "Vendor". It copies the first returned row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns
    /// into ViewState as strings. If no row comes back or the call throws, all five flags become
    /// "False". Handlers grant access only on the exact text "True", so any other column value
    /// means denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable cht = new Hashtable();
            DataTable dt = new DataTable();
            string MenuName = "Vendor";

            cht.Add("Identity", "CheckPermission");
            cht.Add("UserName", Session["UserName"]);
            cht.Add("Password", Session["Password"]);
            cht.Add("MenuName", MenuName);

            dt = obj.GetTable("USP_login", cht);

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

            obj = null;
            cht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Builds the GridBind request from a page number and an optional search term, then fills
    /// grdVendor and the record count. A non-blank, non-"0" txtPageNo takes priority over
    /// ViewState: with txtPageNo "3" page 3 is requested whatever ViewState holds. Otherwise
    /// ViewState["PageNumber"] is used. Text that is not a number makes Convert throw, and
    /// ShowMessage reports it as an alert.
    /// </summary>
    private void BindgrdVendor()
    {
        try
        {
            #region

            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable cht = new Hashtable();
                DataTable dt = new DataTable();
                cht.Add("Identity", "GridBind");

                if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
                {
                    cht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
                }
                else
                {
                    cht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
                }

                // The emptiness check runs before trimming, so input of only spaces still sends a
                // "Search" entry, holding an empty string.
                if (txtSearch.Text != null && txtSearch.Text != "")
                {
                    cht.Add("Search", txtSearch.Text.Trim());
                }

                dt = obj.GetTable("USP_stkMstVendor", cht);

                if (dt.Rows.Count > 0)
                {
                   
                    grdVendor.DataSource = dt;
                    grdVendor.DataBind();

                    // The total is read from the "count" column of the first returned row only,
                    // not from the number of rows bound to the grid.
                    lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                    ViewState["CountRecord"] = dt.Rows[0]["count"];
                  
                }
                else
                {
                    // An empty result unbinds the grid and sets the count to 0, so the next-page
                    // and go-to-page checks find nothing to page to.
                    grdVendor.DataSource = null;
                    grdVendor.DataBind();
                    lblRecordCount.Text = "0";
                    ViewState["CountRecord"] = 0;
                   
                }
                obj = null;
                cht = null;
                dt = null;
            }

            #endregion
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

   
    /// <summary>
    /// Handles the grid's "Edits" and "Deletes" commands. For both, the row's CommandArgument is
    /// parsed as the vendor ID, so a non-numeric argument throws.
    /// </summary>
    protected void grdVendor_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        #region Edit

        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblErrorMsg.Style.Add("display", "none");
                lblMsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                // Setting light and fade to display block opens the popup. GetData then fills the
                // form, and the button text "Update" sends the next btnSave_Click down the update
                // branch.
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
                btnSave.Text = "Update";
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        #endregion

        #region Delete

        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "none");
            // lblErrorMsg is made visible before branching because both the denial text and
            // Delete's success or failure text are written to it.
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();

                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        #endregion
    }


    /// <summary>
    /// The button text and the matching flag together choose the action: "Save" with UADD inserts,
    /// and "Update" with UEDIT updates the row whose ID is in lblID. Every other combination gets
    /// the denial message. GetExecuteQuery returning more than 0 counts as success, and the grid is
    /// then rebound so the change shows. The popup is left open either way.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable cht = new Hashtable();

                cht.Add("VendorName", txtName.Text.Trim());
                cht.Add("Address", txtAddress.Text.Trim());
                cht.Add("MobileNo", txtMobileNo.Text.Trim());
                cht.Add("Identity", "Insert");

                int exests = obj.GetExecuteQuery("USP_stkMstVendor", cht);

                if (exests > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdVendor();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                cht = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");

                SmsServicesClient obj = new SmsServicesClient();
                Hashtable cht = new Hashtable();

                // lblID holds the ID that GetData loaded when the row was opened for editing, and
                // it is sent as text.
                cht.Add("ID", lblID.Text);
                cht.Add("VendorName", txtName.Text.Trim());
                cht.Add("Address", txtAddress.Text.Trim());
                cht.Add("MobileNo", txtMobileNo.Text.Trim());
                cht.Add("Identity", "Update");


                int exests = obj.GetExecuteQuery("USP_stkMstVendor", cht);

                if (exests > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdVendor();

                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                cht = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
  

    /// <summary>
    /// Clears the form and hides both message labels; the popup stays open.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Rebinds with the current search text, starting from the first page.
    /// </summary>
    protected void ImgSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        BindgrdVendor();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Empties the three input fields and both message labels. lblID and the button text are left
    /// as they are, so the popup keeps its Save or Update mode.
    /// </summary>
    private void clear()
    {
        txtName.Text = string.Empty;
        txtAddress.Text = string.Empty;
        txtMobileNo.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
      
    }

    /// <summary>
    /// Loads one vendor by ID into the form and lblID. If no row comes back, the fields keep
    /// whatever they held before.
    /// </summary>
    private void GetData(int ID)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable cht = new Hashtable();
        DataTable dt = new DataTable();

        cht.Add("Identity", "GetData");
        cht.Add("ID", ID);

        dt = obj.GetTable("USP_stkMstVendor", cht);
        if (dt.Rows.Count > 0)
        {
            btnSave.Text = "Update";
            lblID.Text = dt.Rows[0]["ID"].ToString();           
            txtName.Text = dt.Rows[0]["VendorName"].ToString();
            txtAddress.Text = dt.Rows[0]["Address"].ToString();
            txtMobileNo.Text = dt.Rows[0]["MobileNo"].ToString();
        }
    }

    /// <summary>
    /// Deletes by ID and rebinds the grid on success. The result goes into lblErrorMsg, which the
    /// caller has already made visible.
    /// </summary>
    private void Delete(int ID)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable cht = new Hashtable();
        cht.Add("ID", ID);
        cht.Add("Identity", "Delete");
        int ReRows = obj.GetExecuteQuery("USP_stkMstVendor", cht);
        if (ReRows > 0)
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgrdVendor();
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// With add permission, opens the popup and sets the button text to "Save", so the next
    /// btnSave_Click inserts instead of updating.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");


        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
        }
        else
        {
            lblErrorMsg.Style.Add("display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Hides the popup and its overlay, then clears the form so values from an earlier edit do not
    /// show up the next time it opens.
    /// </summary>
    protected void imgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        clear();
    }

   
    protected void btnPrev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            // txtPageNo is cleared so that BindgrdVendor uses the decremented ViewState page
            // instead of a typed number. On page 1 nothing is rebound.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdVendor();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        // txtPageNo is cleared for the same reason as in btnPrev_Click: BindgrdVendor must read
        // the page number from ViewState.
        txtPageNo.Text = string.Empty;


        double divide = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double total = Math.Ceiling(divide);

        // The page number is increased and the grid rebound only when this rounded-up quotient is
        // greater than 10; otherwise the click changes nothing.
        if (total > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;

            BindgrdVendor();

        }
    }
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "block");

        // Blank and "0" are rejected up front. Text that is not a number throws in Convert below,
        // and the catch turns that into an alert.
        try
        {
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
        {

            // The page count assumes 10 records per page. For example, 35 records gives ceil(3.5)
            // = 4, so entering 4 binds page 4 and entering 5 does nothing.
            double divide = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double total = Math.Ceiling(divide);

            if (total >= Convert.ToInt32(txtPageNo.Text))
            {
                // txtPageNo is left filled, so BindgrdVendor reads the same number from the text
                // box and also on later binds, until another handler clears it.
                ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                BindgrdVendor();
            }
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks in the message so it cannot break the
    /// alert string. Registering the script through ScriptManager lets the alert run after partial
    /// postbacks as well. Because the key "Confirmation" is fixed, each response registers at most
    /// one such alert.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }

}
