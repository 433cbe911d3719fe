/*
 * Maintains classes, each with a name, a name in words, an order number and a class group, through
 * a paged grid, a popup edit form and a group filter dropdown. All data calls go through the web
 * service client. Group lists come from a shared bind procedure, while listing, search, insert,
 * update, fetch and delete go to one class procedure, and an "Identity" key picks the operation.
 * ViewState holds the current page, the total count from the latest bind and the ID under edit,
 * and the Save button's text picks insert or update. The paging buttons rebind through
 * BindCurrentGrid, so a chosen group filter stays applied while paging.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

public partial class _Class : System.Web.UI.Page
{
    #region Page Event
    /// <summary>
    /// Only on the first request are the page set to 1, the group lists filled and the unfiltered
    /// grid bound; postbacks rely on ViewState and the handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            ddlClassDetail();
            grdShowClassDetails();

            lblErrorMsg.Text = string.Empty;
        }
    }
    #endregion

    #region User-Define Function
    /// <summary>
    /// Fetches class groups, adds a "Select" row with ID 0 at index 0 and binds both the form
    /// dropdown and the search dropdown to the same table. The search handler treats the text
    /// "Select" as no filter. If no groups come back, neither list is bound, and BindCurrentGrid
    /// then finds no selected item.
    /// </summary>
    private void ddlClassDetail()
    {
        try
        {
            WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "ClassGroup");
            dt = objapi.GetTable("Usp_MasterBindData", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlClassGroup.DataTextField = "FullName";
                ddlClassGroup.DataValueField = "ID";
                ddlClassGroup.DataSource = dt;
                ddlClassGroup.DataBind();

                ddlClassGroupSearch.DataTextField = "FullName";
                ddlClassGroupSearch.DataValueField = "ID";
                ddlClassGroupSearch.DataSource = dt;
                ddlClassGroupSearch.DataBind();
            }
            objapi = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    #endregion

    #region Button Event
    /// <summary>
    /// The button text picks insert or update; any error, including a failed number conversion,
    /// becomes the text of lblMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save")
            {
                WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("Class", txtClass.Text.Trim());
                ht.Add("ClassInWords", txtClassinWord.Text.Trim());
                // The order number and group ID are converted before the call, so order text that
                // is not a number throws here and nothing is sent. The "Select" entry sends group
                // ID 0.
                ht.Add("OrderID", Convert.ToInt32(txtOrderID.Text.Trim()));
                ht.Add("ClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
                ht.Add("Identity", "Insert");

                Int32 ExecutData = objapi.GetExecuteQuery("USP_mstClass", ht);
                // Any result of zero or less is reported to the user as an existing record.
                if (ExecutData > 0)
                {
                    lblMsg.ForeColor = Color.Green;
                    lblMsg.Text = "Record Saved";
                    grdShowClassDetails();
                }

                else
                {
                    lblMsg.ForeColor = Color.Red;
                    lblMsg.Text = "Record Already Exists";
                }

                objapi = null;
                ht = null;
            }

            else if (btnSave.Text == "Update")
            {
                WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

                // The ID was stored by the Edites row command when the row was opened.
                int ID = Convert.ToInt32(ViewState["ID"]);
                ht.Add("ID", ID);
                ht.Add("Class", txtClass.Text.Trim());
                ht.Add("ClassInWords", txtClassinWord.Text.Trim());
                ht.Add("OrderID", Convert.ToInt32(txtOrderID.Text.Trim()));
                ht.Add("ClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
                ht.Add("Identity", "Update");

                Int32 ExecutData = objapi.GetExecuteQuery("USP_mstClass", ht);
                if (ExecutData > 0)
                {
                    lblMsg.ForeColor = Color.Green;
                    lblMsg.Text = "Record Updated";
                    grdShowClassDetails();
                }
                else
                {
                    lblMsg.ForeColor = Color.Red;
                    lblMsg.Text = "Record Not Updated";
                }

                objapi = null;
                ht = null;
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Opens the popup in insert mode with an empty form.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");

        btnSave.Text = "Save";
        Reset();
        lblMsg.Text = string.Empty;
    }

    /// <summary>
    /// Binds one page of the grid with no group filter. A typed page number wins over ViewState;
    /// text that is not a number throws in Convert.ToInt32, and the catch shows it in lblErrorMsg.
    /// The total count is read from row 0, and an empty result binds an empty grid with a count of
    /// 0.
    /// </summary>
    private void grdShowClassDetails()
    {
        try
        {
            WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            dt = objapi.GetTable("USP_mstClass", ht);

            if (dt.Rows.Count > 0)
            {

                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();

                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();

                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            objapi = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Edites stores the ID for the later update, opens the popup and fills the form, then rebinds
    /// through grdShowClassDetails, which shows the unfiltered list even if a group filter was
    /// chosen. Deletes passes the ID straight to Delete without storing it.
    /// </summary>
    protected void grdClassShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            string num = e.CommandArgument.ToString();
            ViewState["ID"] = num;

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            GetData(Convert.ToInt32(num));
            grdShowClassDetails();
        }
        if (e.CommandName == "Deletes")
        {
            string num = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(num));
        }
    }

    /// <summary>
    /// There is no try/catch here, so a service error, or a CGID not among the dropdown's items
    /// (the SelectedValue setter then throws ArgumentOutOfRangeException), goes up to the row
    /// command handler. The button switches to Update only when a row is found.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");

        dt = objapi.GetTable("USP_mstClass", ht);
        if (dt.Rows.Count > 0)
        {
            ddlClassGroup.SelectedValue = dt.Rows[0]["CGID"].ToString();
            txtClass.Text = dt.Rows[0]["Class"].ToString();
            txtClassinWord.Text = dt.Rows[0]["ClassInWords"].ToString();
            txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
            btnSave.Text = "Update";
        }

        objapi = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Deletes by the ID passed in, shows the result in lblErrorMsg and rebinds the unfiltered grid
    /// only on success.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");

            Int32 ExecutData = objapi.GetExecuteQuery("USP_mstClass", ht);
            if (ExecutData > 0)
            {
                lblErrorMsg.ForeColor = Color.Green;
                lblErrorMsg.Text = "Record Deleted Sucessfully";
                grdShowClassDetails();
            }

            else
            {
                lblErrorMsg.ForeColor = Color.Red;
                lblErrorMsg.Text = "Record not Deleted";
            }

            objapi = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Serves both a real change of the search dropdown and calls from BindCurrentGrid. Those calls
    /// pass the page itself as sender, so the reset to page 1 is skipped and paging keeps its
    /// place.
    /// </summary>
    protected void ddlClassGroupSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // A new group choice starts again at page 1.
            if (sender == ddlClassGroupSearch)
            {
                ViewState["PageNumber"] = 1;
                txtPageNo.Text = string.Empty;
            }
            // With "Select" chosen there is no filter, and the else branch binds the unfiltered
            // grid instead.
            if (ddlClassGroupSearch.SelectedItem.Text.Trim() != "Select")
            {
                WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();

                ht.Add("Identity", "Search");
                // The search uses the same page source as the normal grid, so a page number typed
                // for paging also applies to the filtered result.
                if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
                {
                    ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
                }
                else
                {
                    ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
                }

                if (ddlClassGroupSearch.SelectedItem.Text.Trim() != "Select")
                {
                    // The group ID is sent as the dropdown's string value, unlike the Save paths,
                    // which convert it to an int.
                    ht.Add("ClassGroupID", ddlClassGroupSearch.SelectedValue);
                }
                dt = objapi.GetTable("USP_mstClass", ht);

                if (dt.Rows.Count > 0)
                {
                    grdClassShow.DataSource = dt;
                    grdClassShow.DataBind();

                    lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                    ViewState["CountRecord"] = dt.Rows[0]["count"];
                    // The error label is cleared only when the search finds rows.
                    lblErrorMsg.Text = string.Empty;
                }
                else
                {
                    grdClassShow.DataSource = dt;
                    grdClassShow.DataBind();

                    lblRecordCount.Text = "0";
                    ViewState["CountRecord"] = 0;
                }

                objapi = null;
                ht = null;
                dt = null;
            }
            else
            {
                grdShowClassDetails();
            }
        }

        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
    }

    /// <summary>
    /// Empties the form fields. With SelectedIndex at -1, a DropDownList shows its first item, the
    /// "Select" entry.
    /// </summary>
    private void Reset()
    {
        txtClass.Text = string.Empty;
        txtClassinWord.Text = string.Empty;
        txtOrderID.Text = string.Empty;
        ddlClassGroup.SelectedIndex = -1;
    }

    /// <summary>
    /// Rebinds the grid the same way the user last chose: through the search handler when the
    /// search list has a selected item, otherwise unfiltered. SelectedItem is null only when that
    /// list has no items.
    /// </summary>
    private void BindCurrentGrid()
    {
        if (ddlClassGroupSearch.SelectedItem != null)
        {
            ddlClassGroupSearch_SelectedIndexChanged(this, EventArgs.Empty);
        }
        else
        {
            grdShowClassDetails();
        }
    }

    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
            // The typed page is cleared first, or the grid bind would use it instead of the page
            // stored in ViewState.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;

                BindCurrentGrid();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            // Same rule as on the area page: the total divided by the current page, rounded up,
            // must be above 10. With 35 records on page 3, 35/3 rounds up to 12, so the page moves
            // to 4; on page 4 the result is 9, and the page stays.
            double i = Convert.ToDouble(Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));

            double j = Math.Ceiling(i);

            if (j > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindCurrentGrid();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages are counted as ten rows each: 35 records give 4 pages, so "5" is ignored
                // without a message. Text that is not a number throws here and the catch shows it.
                double i = Convert.ToDouble(Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10));

                double j = Math.Ceiling(i);

                if (j >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    // Storing the typed number lets Prev and Next continue from it after the box
                    // is cleared.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindCurrentGrid();
                }
            }
            else
            {
                lblErrorMsg.ForeColor = Color.Red;
                lblErrorMsg.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hiding light and fade closes the popup; both labels are cleared so old messages do not show
    /// when it next opens.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");

        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
    }
    #endregion
}
