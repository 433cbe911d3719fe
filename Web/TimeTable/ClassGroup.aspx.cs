/*
 * Manages class group records, each a group name with an order value, on one page through the web
 * service client and a single stored procedure, USP_TTmstClassGroup. An "Identity" entry in each
 * parameter table picks the operation: GridBind, GetData, Insert, Update or Delete. Grid row
 * commands either load a record into the text boxes for editing or delete it, and the save
 * button's caption decides whether saving inserts or updates. The lblID label carries the edited
 * record's ID between postbacks. Each successful change rebinds the grid, and lblMsg receives an
 * HTML popup reporting the outcome.
 */
using BaseC;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

public partial class TimeTable_ClassGroup : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The grid is bound from the service only on the first request; after that, the change
        // handlers rebind it themselves.
        if (!IsPostBack)
        {
            BindMainGrid();
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible before branching, so the popup from every save or
        // update outcome shows.
        lblMsg.Style.Add("display", "block");
        // The caption is the mode flag: "Save" means insert, and any other caption (the Edites
        // command sets "Update") means update the record whose ID is in lblID.
        if (btnSave.Text == "Save")
        {
            // Only the group name is required; the order value is sent trimmed, even when empty.
            if (txtGroup.Text == "")
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Group.!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            else
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable _htInsert = new Hashtable();
                _htInsert.Add("Identity", "Insert");
                _htInsert.Add("ClassGroupName", txtGroup.Text.Trim());
                _htInsert.Add("OrderID", txtOrder.Text.Trim());
                int result = obj.GetExecuteQuery("USP_TTmstClassGroup", _htInsert);
                // A positive result from the service counts as success; zero or less shows the
                // failure popup and leaves the grid as it was.
                if (result > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindMainGrid();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            // update code
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable _htInsert = new Hashtable();
            _htInsert.Add("Identity", "Update");
            // lblID was filled by GetData when the row was chosen for editing, and its text is
            // sent as the ID.
            _htInsert.Add("ID", lblID.Text);
            _htInsert.Add("ClassGroupName", txtGroup.Text.Trim());
            _htInsert.Add("OrderID", txtOrder.Text.Trim());
            int result = obj.GetExecuteQuery("USP_TTmstClassGroup", _htInsert);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

    }

    private void BindMainGrid()
    {
        // Any exception while fetching or binding is caught and discarded, so the grid and count
        // keep what they showed before.
        try
        {

            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable _ht = new Hashtable();
            DataTable dt = new DataTable();
            // Load Data into Data Table
            _ht.Add("Identity", "GridBind");
            dt = obj.GetTable("USP_TTmstClassGroup", _ht);
            if (dt.Rows.Count > 0)
            {
                grdMainQuick.DataSource = dt;
                grdMainQuick.DataBind();
                // The total is read from a "count" column in the first returned row, not taken
                // from the number of rows in the table.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdMainQuick.DataSource = null;
                grdMainQuick.DataBind();
                lblRecordCount.Text = "0";
                // ViewState["CountRecord"] keeps the total across postbacks and holds zero when
                // the procedure returns no rows.
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            _ht = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }

    protected void grdMainQuick_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument carries the row's record ID, which Convert.ToInt32 parses and which
        // throws if the text is not numeric.
        if (e.CommandName == "Edites")
        {
            // Editing hides any earlier message and switches the button to update mode before the
            // record is loaded into the form.
            lblMsg.Style.Add("display", "none");
            string VarID = e.CommandArgument.ToString();
            btnSave.Text = "Update";
            GetData(Convert.ToInt32(VarID));
        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "block");
            string VarID = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(VarID));
        }
    }
    private void GetData(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable _ht = new Hashtable();
        DataTable dt = new DataTable();
        // Load Data into Data Table
        _ht.Add("ID", ID);
        _ht.Add("Identity", "GetData");
        dt = obj.GetTable("USP_TTmstClassGroup", _ht);
        // If no row matches the ID, the form keeps its current contents while the button is
        // already in update mode.
        if (dt.Rows.Count > 0)
        {
            lblID.Text = dt.Rows[0]["ID"].ToString();
            txtGroup.Text = dt.Rows[0]["ClassGroupName"].ToString();
            txtOrder.Text = dt.Rows[0]["OrderID"].ToString();
        }
    }
    private void Delete(int ID)
    {

        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable _ht = new Hashtable();
        _ht.Add("ID", ID);
        _ht.Add("Identity", "Delete");
        // This uses the same rule as saving: a positive result counts as deleted and triggers a
        // rebind with the new count.
        int sts = obj.GetExecuteQuery("USP_TTmstClassGroup", _ht);
        if (sts > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindMainGrid();
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        txtGroup.Text = string.Empty;
        txtOrder.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        // Restoring the "Save" caption returns the page to insert mode; lblID is left as it is,
        // since only update mode reads it.
        btnSave.Text = "Save";
    }
}
