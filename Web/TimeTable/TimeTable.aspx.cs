/*
 * Lists time tables on a paged, searchable grid and lets the user add one, edit one and mark one
 * as default. Each action calls the stored procedure USP_TTTimeTable through the web service
 * client, and the "Identity" entry of a Hashtable picks the action. ViewState["PageNumber"] and
 * ViewState["CountRecord"] carry paging state between postbacks: BindgrdTimeTable stores the total
 * and any typed page, and the Prev and Next handlers read both. The Edits row command loads a
 * record and sets btnSave's caption to "Update", which is how btnSave_Click chooses between an
 * insert and UpdateTimeTable; btnReset_Click returns the caption to "Save". After every bind each
 * row's default button is coloured from the DefaultTT label in that row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;

public partial class TimeTable_TimeTable : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // ViewState["PageNumber"] is seeded only on the first request; later postbacks keep the
        // value the paging code stored.
        if (!IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            BindgrdTimeTable();
            
        }
    }


    private void BindgrdTimeTable()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        hashtable.Add("Identity", "GridBind");
        // A page typed into the box wins over the stored page number; "0" and empty fall back to
        // ViewState, and so does text that is not a number.
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            // The typed page is written back to ViewState, so Prev and Next then step from it.
            ViewState["PageNumber"] = typedPage;
            hashtable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        else
        {
            hashtable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
        {
            hashtable.Add("Search", txtSearch.Text.Trim());
        }
        dt = obj.GetTable("USP_TTTimeTable", hashtable);
        // With no rows the grid is emptied and the record count and ViewState["CountRecord"] are
        // set to zero.
        if (dt.Rows.Count > 0)
        {
            grdTimeTable.DataSource = dt;
            grdTimeTable.DataBind();
            // The total count comes from the first row's "count" column and is kept for
            // btnNext_Click.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
            // Each bound row is coloured: DefaultTT text "False" paints the button red, "True"
            // paints it light green, and any other text leaves its colour as is. FindControl
            // results are cast and used directly, so every row template must hold both controls.
            for (int i = 0; i <= grdTimeTable.Rows.Count - 1; i++)
            {
                Label DefaultTT = (Label)grdTimeTable.Rows[i].FindControl("DefaultTT");
                Button ImgbtnDefault = (Button)grdTimeTable.Rows[i].FindControl("ImgbtnDefault");
                if (DefaultTT.Text == "False")
                {
                    ImgbtnDefault.BackColor = Color.Red;
                }
                else if(DefaultTT.Text == "True")
                {
                    ImgbtnDefault.BackColor = Color.LightGreen;
                }
            }
        }
        else
        {
            grdTimeTable.DataSource = dt;
            grdTimeTable.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
    }

    protected void grdTimeTable_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The row ID arrives in CommandArgument; Edits only fills the form and switches to update
        // mode, while Defaults writes through the service and rebinds so the button colours
        // refresh.
        if (e.CommandName == "Edits")
        {
            lblmsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(ID));
            btnSave.Text = "Update";
        }
        if (e.CommandName == "Defaults")
        {
            lblmsg.Style.Add("display", "block");
            string ID = e.CommandArgument.ToString();
            DefaultTT(Convert.ToInt32(ID));
            BindgrdTimeTable();
        }
    }

    /// <summary>
    /// Reads the first row returned for Identity "GetData" into txtTimeTable and lblID; with no
    /// rows the form keeps its values.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add("ID", ID);
        hashtable.Add("Identity", "GetData");
        DataTable dt = obj.GetTable("USP_TTTimeTable", hashtable);
        if (dt.Rows.Count > 0)
        {
            txtTimeTable.Text = dt.Rows[0]["TimeTable"].ToString();
            lblID.Text = dt.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
        }
    }

    /// <summary>
    /// Sends Identity "DefaultTT" with the row ID; a result above zero shows success and any other
    /// value shows the failure popup, and the caller rebinds.
    /// </summary>
    private void DefaultTT(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add("Identity", "DefaultTT");
        hashtable.Add("ID", ID);
        int result = obj.GetExecuteQuery("USP_TTTimeTable", hashtable);
        if (result > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Default Time Table Set Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" + "<h4>Default Time Table Not Set Successfully</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        // The caption chooses the action; only an exactly empty text box is refused, and no
        // exception handling wraps either path.
        if (btnSave.Text == "Save")
        {
            if (txtTimeTable.Text == "")
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Please Fill Time Table First</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                return;
            }
            else
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                hashtable.Add("TimeTable", txtTimeTable.Text);
                hashtable.Add("Identity", "Insert");
                // Inserts always send DefaultTT as "0"; setting a default is left to the Defaults
                // row command.
                hashtable.Add("DefaultTT", "0");
                int result = obj.GetExecuteQuery("USP_TTTimeTable", hashtable);
                if (result > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                    // The grid is rebound only on success, so after a failed insert the grid is
                    // left as it was.
                    BindgrdTimeTable();
                }
                else
                {
                    lblmsg.Text = "";
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Record Not Saved !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                }
            }
        }
        else
        {
            UpdateTimeTable();
        }
    }

    /// <summary>
    /// Sends the edited text with the ID from lblID, which GetData sets, and DefaultTT "0" under
    /// Identity "Update". No empty-text check is made on this path. The grid is rebound only on
    /// success, and the caption stays "Update".
    /// </summary>
    private void UpdateTimeTable()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add("TimeTable", txtTimeTable.Text);
        hashtable.Add("ID", lblID.Text);
        hashtable.Add("Identity", "Update");
        hashtable.Add("DefaultTT", "0");
        int result = obj.GetExecuteQuery("USP_TTTimeTable", hashtable);
        if (result > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
            BindgrdTimeTable();
        }
        else
        {
            lblmsg.Text = "";
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Record Not Updated !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
    }

    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Clearing the page box first keeps a typed page from overriding ViewState; page 1 is
            // the floor, and any exception is swallowed without a message.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdTimeTable();
            }
        }
        catch (Exception )
        {
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {

        lblmsg.Text = string.Empty;
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // Advances when the total divided by the current page, rounded up, exceeds 10: 35 records
        // on page 3 give ceiling(11.67) = 12, so page 4 loads, while on page 4 ceiling(8.75) = 9
        // stops.
        double decResult = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double decResultCeiling = Math.Ceiling(decResult);
        if (decResultCeiling > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindgrdTimeTable();
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Returns the form to insert mode and clears the search box but does not rebind, so the
        // grid keeps the last search results until the next bind.
        btnSave.Text = "Save";
        txtTimeTable.Text = string.Empty;
        lblmsg.Text = string.Empty;
        txtSearch.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        // Rebinds with the current search text and page; the page number is not reset to 1.
        BindgrdTimeTable();
        lblmsg.Style.Add("display", "none");
    }
}
