/*
 * Maintains timetable class records through an SmsServicesClient web service. Every call here goes
 * to the stored procedure USP_TTmstClass with a Hashtable whose Identity key picks the action. The
 * first request sets page 1, fills the group dropdown and binds the grid; later postbacks keep the
 * page number and the record count in ViewState. btnSave's caption is the mode flag: the grid's
 * Edits command loads a row through GetData and sets it to Update, and clear() sets it back to
 * Save. Paging assumes ten rows per page, and most actions end by rebinding the grid through
 * ClassGridBind.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class TimeTable_Class : System.Web.UI.Page
{
    /// <summary>
    /// Binding happens only on the first request; postbacks rely on ViewState and control state, so
    /// rebinding here would reset the dropdown selection and the current page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // ClassGridBind falls back to this value when txtPageNo holds no usable number, so it
            // must be set before the grid is bound.
            ViewState["PageNumber"] = 1;
            BindDllGroup();
            ClassGridBind();
        }
    }

    /// <summary>
    /// Fills ddlGroup from the BindDropdownGroupName result and puts a "Select" row with ID "0" in
    /// front, so an untouched dropdown posts "0" as the group. Service errors become a browser
    /// alert through ShowMessage instead of failing the page.
    /// </summary>
    private void BindDllGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindDropdownGroupName");
            dt = ws.GetTable("USP_TTmstClass", ht);
            // NewRow takes the returned table's schema, so the result must have ClassGroupName and
            // ID columns or the assignments below throw.
            DataRow row = dt.NewRow();
            row["ClassGroupName"] = "Select";
            row["ID"] = "0";
            dt.Rows.InsertAt(row, 0);
            ddlGroup.DataSource = dt;
            ddlGroup.DataTextField = "ClassGroupName";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Builds the ClassGridBind request from the current page and search text and binds the
    /// returned rows. There is no catch here, so a service failure goes to the calling handler;
    /// btnSave_Click, UpdateClass and btnPrev_Click catch it, while the other callers do not.
    /// </summary>
    private void ClassGridBind()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "ClassGridBind");
        int typedPage;
        // A typed page number wins over ViewState but is not written back to it. txtPageNo keeps
        // its text across postbacks, so searches and saves stay on that page until Prev or Next
        // clear the box. Example: with "3" typed, btnGO_Click sends PageNumber 3 even while
        // ViewState holds 1.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            // Non-numeric text falls back to ViewState like "0" and blank.
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }

        // An empty Search value is sent rather than leaving the key out, so the Hashtable always
        // carries a Search entry.
        if (txtSearch.Text != null && txtSearch.Text != "")
        {
            ht.Add("Search", txtSearch.Text);
        }
        else
        {
            ht.Add("Search", "");
        }

        dt = ws.GetTable("USP_TTmstClass", ht);
        // When no rows come back, the grid is emptied and the record count and CountRecord are
        // set to zero.
        if (dt.Rows.Count > 0)
        {
            grdMainQuick.DataSource = dt;
            grdMainQuick.DataBind();
            // The count column is read from the first row only. btnNext_Click and btnGrdGO_Click
            // treat the ViewState copy as the total number of matching records, at ten per page.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdMainQuick.DataSource = dt;
            grdMainQuick.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
    }

    /// <summary>
    /// CommandArgument must hold an integer record ID; Convert.ToInt32 throws on anything else, and
    /// nothing here catches it. Edits hides the message label because it produces no message.
    /// Deletes shows the label for Delete's result text and rebinds so the grid reflects the
    /// delete.
    /// </summary>
    protected void grdMainQuick_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblmsg.Style.Add("display", "none");
            string id = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(id));
            btnSave.Text = "Update";
        }
        if (e.CommandName == "Deletes")
        {
            lblmsg.Style.Add("display", "block");
            string id = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(id));
            ClassGridBind();
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            // The caption doubles as the mode. Only the exact text "Save" inserts; any other
            // caption, set to "Update" by GetData or the Edits command, goes to UpdateClass.
            if (btnSave.Text == "Save")
            {
                // The code is checked before the name, so with both blank only the code message
                // shows. The early return skips the grid rebind.
                if (txtCode.Text == "")
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Class Code !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (txtClass.Text == "")
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Class Name !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else
                {
                    WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    // Inserts and updates both read the group from ddlGroup.
                    ht.Add("ClassGroupID", ddlGroup.SelectedValue);
                    ht.Add("ClassCode", txtCode.Text);
                    ht.Add("ClassName", txtClass.Text);
                    ht.Add("OrderID", txtOrder.Text);
                    ht.Add("Identity", "InsertClass");

                    int result = ws.GetExecuteQuery("USP_TTmstClass", ht);
                    // A result of zero or less is reported as a duplicate record, which is the
                    // only failure message this branch has.
                    if (result > 0)
                    {
                        lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblmsg.Text = "";
                        lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    ClassGridBind();
                }
            }
            else
            {
                lblmsg.Text = "";
                UpdateClass();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Updates the record whose ID sits in lblID, which GetData filled when the row was picked for
    /// editing. It repeats the insert's code and name checks and rebinds the grid afterwards.
    /// </summary>
    private void UpdateClass()
    {
        try
        {
            if (txtCode.Text == "")
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Class Code !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            else if (txtClass.Text == "")
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Class Name !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            else
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("ID", lblID.Text);
                // For a DropDownList, Text returns SelectedValue, so this sends the same group
                // value the insert path sends.
                ht.Add("ClassGroupID", ddlGroup.Text );
                ht.Add("ClassCode", txtCode.Text);
                ht.Add("ClassName", txtClass.Text);
                ht.Add("OrderID", txtOrder.Text);
                ht.Add("Identity", "UpdateClassInfo");
                int result = ws.GetExecuteQuery("USP_TTmstClass", ht);

                if (result > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                ClassGridBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Only sets the result message; the Deletes command rebinds the grid after this returns.
    /// Service errors are not caught here.
    /// </summary>
    protected void Delete(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "DeleteClass");
        ht.Add("ID", ID);

        int result = ws.GetExecuteQuery("USP_TTmstClass", ht);
        if (result > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Can Not Be Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Loads one record into the form for editing; when no row comes back, the form and the button
    /// caption stay as they were. Setting SelectedValue to a group ID that is not among ddlGroup's
    /// items throws, and nothing here catches it.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "SelectClass");

        DataTable dtget = ws.GetTable("USP_TTmstClass", ht);

        if (dtget.Rows.Count > 0)
        {
            ddlGroup.SelectedValue = dtget.Rows[0]["ClassGroupID"].ToString();
            txtCode.Text = dtget.Rows[0]["ClassCode"].ToString();
            txtClass.Text = dtget.Rows[0]["ClassName"].ToString();
            txtOrder.Text = dtget.Rows[0]["OrderID"].ToString();
            lblID.Text = dtget.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        lblmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Returns the form to insert mode. lblID keeps its old value, which the insert path never
    /// reads. SelectedIndex -1 clears the selection, and the browser then shows the first item, the
    /// "Select" row.
    /// </summary>
    private void clear()
    {
        txtCode.Text = string.Empty;
        txtClass.Text = string.Empty;
        ddlGroup.SelectedIndex = -1;
        btnSave.Text = "Save";
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        txtSearch.Text = string.Empty;
        txtOrder.Text = string.Empty;
    }

    /// <summary>
    /// Hides the label and shows the text as a startup alert. JavaScriptStringEncode escapes quotes
    /// and line breaks so the message cannot end the script's string literal early. Because the key
    /// "Confirmation" is fixed, a second call in the same request is ignored.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblmsg.Style.Add("display", "none");
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    protected void btnGO_Click(object sender, EventArgs e)
    {
        ClassGridBind();
        lblmsg.Style.Add("display", "none");
    }

    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ClassGridBind();
        lblmsg.Style.Add("display", "none");
    }

    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        try
        {
            // Clearing the typed page makes ClassGridBind use the ViewState page. The guard stops
            // at 1: from page 3 the button goes to 2, and on page 1 it does nothing.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                ClassGridBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // CountRecord / PageNumber exceeds 10 exactly when records remain past the current ten-row
        // page. Example: 25 records on page 2 give 12.5, ceiling 13, so it moves to page 3; on
        // page 3 they give 8.33, ceiling 9, so it stops. With 20 records on page 2 the value is
        // exactly 10 and the button does nothing.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            ClassGridBind();
        }
    }

    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // The page count assumes ten rows per page. For example, 25 records give ceiling(2.5)
            // = 3, so typing 4 changes nothing and the grid is not rebound.
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            if (pageCount >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                ClassGridBind();
            }
        }
        else
        {
            // Reached for blank, "0" or non-numeric text; the label was already made visible at
            // the top of the method.
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
    }
}
