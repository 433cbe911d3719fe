/*
 * Manages subject records on a paged, searchable grid. Each action goes through a web service
 * client that runs the stored procedure USP_TTmstSubject, and the "Identity" entry of a Hashtable
 * picks the action. ViewState["PageNumber"] and ViewState["CountRecord"] hold state shared between
 * requests: BindgrdSubject reads the first and writes the second, and the Prev, Next and
 * Go-to-page handlers use both to choose a page before rebinding. The caption of btnSave is the
 * form mode: "Save" inserts, and any other caption updates the row whose ID sits in lblID, which
 * GetData fills when a grid row's Edits command fires. Outcomes and validation errors are written
 * as HTML popups into lblmsg, while exceptions caught in the save path show as a script alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;


public partial class TimeTable_Subject : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request seeds the page number; on postbacks ViewState keeps whatever the
        // paging handlers last stored.
        if (!IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            BindgrdSubject();

        }
    }

    /// <summary>
    /// Loads one page of subjects, filtered by the search box when it has text. With no rows the
    /// grid is emptied and the count set to zero.
    /// </summary>
    private void BindgrdSubject()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        hashtable.Add("Identity", "SubjectGridBind");
        // A typed page number wins over the stored one; empty, "0" or text that is not a number
        // falls back to ViewState.
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            // The typed page is sent for this call only and ViewState["PageNumber"] is not
            // changed, so Prev and Next still step from the stored page.
            hashtable.Add("PageNumber", typedPage);
        }
        else
        {
            hashtable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
        {
            hashtable.Add("Search", txtSearch.Text.Trim());
        }
        // Identity "SubjectGridBind" asks for the paged list; Search is added only when the box
        // has text, so an empty box sends no filter.
        dt = obj.GetTable("USP_TTmstSubject", hashtable);
        if (dt.Rows.Count > 0)
        {
            grdSubject.DataSource = dt;
            grdSubject.DataBind();
            // The "count" column is read from the first row only and kept as the total across
            // pages; btnNext_Click and btnGrdGO_Click divide it to decide whether a page exists.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
           
        }
        else
        {
            // Binding the empty table still clears rows left on the grid from an earlier page or
            // search.
            grdSubject.DataSource = dt;
            grdSubject.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
     }
    protected void grdSubject_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        // CommandArgument carries the row ID and is parsed with Convert.ToInt32, which throws on
        // text that is not a number; no try block surrounds this handler.
        if (e.CommandName == "Edits")
        {
            lblmsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(ID));
            // Setting the caption to "Update" is what sends the next btnSave click to
            // updatesubject instead of an insert, even when GetData found no row.
            btnSave.Text = "Update";
        }
        if (e.CommandName == "Deletes")
        {
            lblmsg.Style.Add("display", "Block");
            string ID = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(ID));
            // Rebinding after the delete keeps the current page and search text.
            BindgrdSubject();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            // The caption is the mode switch; Clear, called by btnReset_Click, sets it back to
            // "Save".
            if (btnSave.Text == "Save")
            {
                // Both fields are checked before any service call, and each failure returns at
                // once with its message in lblmsg; only an exactly empty string fails, so spaces
                // pass.
                if (txtCode.Text == "")
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Please Enter Subject Code !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                    return;
                }
                if (txtName.Text == "")
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Please Enter Subject Name !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                    return;
                }
                 WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
                hashtable.Add("SubjectCode", txtCode.Text);
                hashtable.Add("SubjectName", txtName.Text);
                hashtable.Add("Identity", "InsertSubject");
                int result = obj.GetExecuteQuery("USP_TTmstSubject", hashtable);
                // GetExecuteQuery returns an int; a value above zero is reported as saved and any
                // other value as an existing record.
                if (result > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Record Already Exist !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                }
                // The grid is rebound whatever the result, and the text boxes keep their values.
                BindgrdSubject();
                hashtable = null;
                obj = null;
            }
            else
            {
                // lblmsg is emptied before updatesubject writes its own outcome.
                lblmsg.Text = "";
                updatesubject();
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the service client or from binding reach the user as a browser alert
            // through ShowMessage rather than a popup in lblmsg.
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Validates the same two fields as an insert, then sends the ID from lblID with the edited
    /// code and name under Identity "UpdateSubject". lblID.Text is passed as a string, not parsed,
    /// and holds whatever GetData last loaded. A result above zero reports an update, any other
    /// value an existing record, and exceptions go to ShowMessage. The caption stays "Update"
    /// afterwards, so further saves keep updating the same ID.
    /// </summary>
    private void updatesubject()
    {
        try
        {
            if (txtCode.Text == "")
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Please Enter Subject Code!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                return;
            }
            if (txtName.Text == "")
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Please Enter Subject Name!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                return;
            }
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
            hashtable.Add("ID", lblID.Text);
            hashtable.Add("SubjectCode", txtCode.Text);
            hashtable.Add("SubjectName", txtName.Text);
            hashtable.Add("Identity", "UpdateSubject");
            int result = obj.GetExecuteQuery("USP_TTmstSubject", hashtable);
            if (result > 0)
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Record Already Exist!!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
            }
            BindgrdSubject();
            hashtable = null;
            obj = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads one subject through GetDataset with Identity "SelectSubject" and reads only the first
    /// row of the first table into the form and lblID; when that table is empty the form is left
    /// unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add("ID", ID);
        hashtable.Add("Identity", "SelectSubject");
        DataSet ds = obj.GetDataset("USP_TTmstSubject", hashtable);
        if (ds.Tables[0].Rows.Count > 0)
        {
            txtCode.Text = ds.Tables[0].Rows[0]["SubjectCode"].ToString();
            txtName.Text = ds.Tables[0].Rows[0]["SubjectName"].ToString();
            lblID.Text = ds.Tables[0].Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
        }
    }

    /// <summary>
    /// Sends Identity "DeleteSubject" with the ID and only writes the outcome to lblmsg; the caller
    /// rebinds the grid.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add("Identity", "DeleteSubject");
        hashtable.Add("ID", ID);
        int result = obj.GetExecuteQuery("USP_TTmstSubject", hashtable);
        if (result > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Record Not Deleted!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
    }
    /// <summary>
    /// Clear resets the caption to "Save", so the next save inserts a new subject.
    /// </summary>
    private void Clear()
    {
        // lblID is not cleared here; while the caption reads "Save" nothing reads it.
        txtCode.Text = string.Empty;
        txtName.Text = string.Empty;
        lblmsg.Text = string.Empty;
        btnSave.Text = "Save";

    }
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        try
        {
            // Clearing the page box first makes BindgrdSubject use the stored ViewState page
            // instead of a typed one.
            txtPageNo.Text = string.Empty;
            // Page 1 is the floor: from page 3 the grid moves to page 2, while on page 1 nothing
            // is rebound.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdSubject();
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
        // The total count is divided by the current page number and rounded up, and the page
        // advances only when that exceeds 10. For 35 records on page 3, 35 / 3 = 11.67 rounds to
        // 12 and page 4 loads; on page 4, 35 / 4 = 8.75 rounds to 9 and nothing happens.
        double decResult = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double decResultCeiling = Math.Ceiling(decResult);
        if (decResultCeiling > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindgrdSubject();
        }
    }

    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "block");
        // Only blank input and the exact text "0" reach the error popup; everything else is tested
        // below.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
        {
            // The page count is the total over 10, rounded up: 35 records give 4 pages, so 4 is
            // accepted while 5, or text that is not a number, is ignored without a message.
            double decResult = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double decResultCeiling = Math.Ceiling(decResult);
            int pageNo;
            if (int.TryParse(txtPageNo.Text, out pageNo) && decResultCeiling >= pageNo)
            {
                // The chosen page is stored in ViewState so later Prev and Next steps start from
                // it.
                ViewState["PageNumber"] = pageNo;
                BindgrdSubject();
            }
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" + "<h4>Can't go by Zero(0) or blank text.</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
    }
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks in the message so it stays inside
        // the single-quoted alert string.
        string strUserAlert = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Registering through ScriptManager lets the alert run after partial postbacks as well as
        // full ones; the final true wraps the script in script tags.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strUserAlert, true);
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        // Rebinds with the current search text and stored page; the page number is not reset, so a
        // new search starts from that page.
        BindgrdSubject();
        lblmsg.Style.Add("display", "none");
    }
}
