/*
 * Edits per-role menu permissions through the SmsServicesClient web service. On first load a
 * logged-in user gets five ViewState permission flags: all "True" for admins, or CheckPermission
 * for the "Role Permission" menu for users. If viewing is allowed, the role and module drop-downs
 * are filled from USP_mstMenu. Choosing a role or module rebinds the grid of menus for that pair.
 * Save walks every grid row and sends one Insert per row to USP_mstRolePermission, carrying the
 * ticked checkboxes. The UADD flag kept in ViewState across postbacks gates saving.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
public partial class Exam_RolePermision : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session, nothing is bound and the user goes to the login page.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Admins get every flag without a lookup; users depend on CheckPermission. Any
                // other user type leaves the flags unset and AllContent untouched.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindRole();
                    BindModule();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindRole();
                        BindModule();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response immediately after the redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Sends the session user name and password with the menu name to USP_login. The first row's
    /// flags are copied as text, and only text exactly equal to True grants a right.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Role Permission");
            dt = servicessms.GetTable("USP_login", ht);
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
            servicessms = null;
            ht = null;
             dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
        }

    }
    /// <summary>
    /// Fills the role list from USP_mstMenu (BindRole identity), with FullName as the text and ID
    /// as the value. If no roles come back, the list is left unbound.
    /// </summary>
    private void BindRole()
    {
        try
        {
            WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dtbl = new System.Data.DataTable();
            ht.Add("Identity", "BindRole");
            dtbl = servicessms.GetTable("USP_mstMenu", ht);
            if (dtbl.Rows.Count > 0)
            {
                // A "Select" entry with ID 0 is placed first, so the default choice is not a real
                // role and binds the grid with role 0.
                DataRow dr = dtbl.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = 0;

                dtbl.Rows.InsertAt(dr, 0);
                ddlRole.DataSource = dtbl;
                ddlRole.DataTextField = "FullName";
                ddlRole.DataValueField = "ID";
                ddlRole.DataBind();
                servicessms = null;
                ht = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the module list from the BindModule identity, using the Menu column as both text and
    /// value, topped by a "Select" placeholder whose value is also "Select".
    /// </summary>
    private void BindModule()
    {
        try
        {
            WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dtbl = new System.Data.DataTable();
            ht.Add("Identity", "BindModule");
            dtbl = servicessms.GetTable("USP_mstMenu", ht);
            if (dtbl.Rows.Count > 0)
            {
                DataRow dr = dtbl.NewRow();
                dr["Menu"] = "Select";

                dtbl.Rows.InsertAt(dr, 0);
                ddlModule.DataSource = dtbl;
                ddlModule.DataTextField = "Menu";
                ddlModule.DataValueField = "Menu";
                ddlModule.DataBind();
                servicessms = null;
                ht = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Asks USP_mstMenu for the menus of the chosen role and module. The role value is converted to
    /// an int (0 for the placeholder), and the module's display text is sent. If the role list is
    /// empty, its value cannot be converted and the catch shows the message.
    /// </summary>
    protected void RolePermissionGridBind()
    {
        try
        {
            WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dtbl = new System.Data.DataTable();
            ht.Add("Identity", "GridBind");
            ht.Add("RoleID", Convert.ToInt32(ddlRole.SelectedValue));
            ht.Add("SelectedItem", ddlModule.SelectedItem.Text);
            dtbl = servicessms.GetTable("USP_mstMenu", ht);
            if (dtbl.Rows.Count > 0)
            {
                GridRolePermission.DataSource = dtbl;
                GridRolePermission.DataBind();
            }
            else
            {
                // With no rows the grid is bound to null, which clears the rows left from an
                // earlier selection.
                GridRolePermission.DataSource = null;
                GridRolePermission.DataBind();
            }
            servicessms = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Rebinds first, then clears and hides the message, so any error text set during the rebind is
    /// also removed.
    /// </summary>
    protected void ddlModule_SelectedIndexChanged(object sender, EventArgs e)
    {
        RolePermissionGridBind();
        lblMsg.Text = string.Empty;
		lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Saves the checkbox state of every visible grid row for the selected role, once the UADD flag
    /// from ViewState is confirmed.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        if (ViewState["UADD"].ToString() == "True")
        {
            try
            {
                bool Isprint = false;

                int i = 0;
                foreach (GridViewRow row in GridRolePermission.Rows)
                {
                    WebService.SmsServicesClient servicessms = new WebService.SmsServicesClient();
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();

                    ht.Add("Identity", "Insert");
                    ht.Add("RoleID", Convert.ToInt32(ddlRole.SelectedValue));
                    // The first data key of each row holds the menu ID that the permission row
                    // refers to.
                    ht.Add("MenuID", Convert.ToInt32(GridRolePermission.DataKeys[row.RowIndex].Values[0].ToString()));

                    CheckBox chkViewC = (CheckBox)row.FindControl("chkViewC");

                    // Only ticked boxes add a key with value 1; an unticked right is simply left
                    // out of the parameters for that row.
                    if (chkViewC.Checked)
                    {
                        ht.Add("UVIEW", 1);
                    }

                    CheckBox chkAddC = (CheckBox)row.FindControl("chkAddC");
                    if (chkAddC.Checked)
                    {
                        ht.Add("UADD", 1);
                    }

                    CheckBox chkEditC = (CheckBox)row.FindControl("chkEditC");
                    if (chkEditC.Checked)
                    {
                        ht.Add("UEDIT", 1);
                    }

                    CheckBox chkDeleteC = (CheckBox)row.FindControl("chkDeleteC");
                    if (chkDeleteC.Checked)
                    {
                        ht.Add("UDELETE", 1);
                    }
                    CheckBox chkPrintC = (CheckBox)row.FindControl("chkPrintC");
                    if (chkPrintC.Checked)
                    {
                        Isprint = true;
                        ht.Add("UPRINT", 1);
                    }
                    // i is overwritten on each row, so the message below reflects only the last
                    // row's result. With no rows it stays 0 and the failure popup appears.
                    i = servicessms.GetExecuteQuery("USP_mstRolePermission", ht);
                    servicessms = null;
                    ht = null;
                }
                if (i > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Succesfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    
                    // On success the grid is rebound so it shows what is now stored for the role
                    // and module.
                    RolePermissionGridBind();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
            }
            catch (Exception ex)
            {
                lblMsg.Text = ex.Message;
            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Returns both lists to their first entry, empties the grid and hides the message.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlModule.SelectedIndex = -1;
        ddlRole.SelectedIndex = -1;
        GridRolePermission.DataSource = null;
        GridRolePermission.DataBind();
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// A new role resets the module to its placeholder before rebinding, so the grid is queried
    /// with the placeholder module text.
    /// </summary>
    protected void ddlRole_SelectedIndexChanged(object sender, EventArgs e)
    {
        clear();
        RolePermissionGridBind();
    }
   /// <summary>
   /// A DropDownList given index -1 falls back to its first item, the "Select" placeholder, when it
   /// is read next.
   /// </summary>
   private void clear()
    {
        ddlModule.SelectedIndex = -1;        
        GridRolePermission.DataSource = null;
        GridRolePermission.DataBind();
        lblMsg.Style.Add("display", "none");
    }
}
