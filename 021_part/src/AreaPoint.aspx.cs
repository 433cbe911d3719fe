/*
 * Manages distance ranges and the points given for each, for the financial year held in session,
 * through a paged grid and a popup form that adds, edits or deletes one range. Every read and
 * write goes through the web service client to one stored procedure, and an "Identity" key in the
 * parameter table picks the operation. ViewState carries the current page number, the total record
 * count from the latest grid bind and the ID of the row being edited or deleted. The Save button's
 * own text, "Save" or "Update", decides whether btnSave_Click inserts or updates, so each path
 * that opens the form sets that text.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;

public partial class Masters_AreaPoint : System.Web.UI.Page
{
	#region Page Event
	/// <summary>
	/// Only the first request starts at page 1 and binds the grid; on postbacks the event handlers
	/// rebind it themselves from the page number kept in ViewState.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            bindGridAreaPoint();

            // The From box is disabled at the start, so its value comes from FillFromDistance or
            // GetData rather than from typing.
            txtFromDistance.Enabled = false;
        }
	}
	#endregion

	#region User-Define Function
    /// <summary>
    /// Asks the service for one page of rows and rebinds the grid. The page's rows are chosen by
    /// the procedure; this method only supplies FY and a page number. An empty result is still
    /// bound, so the grid empties and the stored count becomes 0.
    /// </summary>
    private void bindGridAreaPoint()
    {
        WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("FY", Session["FY"]);
        ht.Add("Identity", "GridBind");

        // A typed page number wins over the one kept in ViewState, so Go can jump without first
        // changing the stored page. An empty box, "0" or text that is not a number falls back to
        // ViewState.
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }

        dt = objapi.GetTable("USP_mstAreaPoints", ht);

        if (dt.Rows.Count > 0)
        {
            grdshowDistancePoint.DataSource = dt;
            grdshowDistancePoint.DataBind();

            // Only row 0's "count" column is read as the total across all pages; btnNext_Click and
            // btnGo_Click use the stored value to decide whether a page exists.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdshowDistancePoint.DataSource = dt;
            grdshowDistancePoint.DataBind();

            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }

        objapi = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Proposes where the next range starts: the "CheckDistance" row's ToDistance plus one, so 50
    /// gives "51". If that column is null and the box is empty, "0" starts the first range; if no
    /// row comes back, the box is left as it is. Service errors are shown in lblShowMsg.
    /// </summary>
    private void FillFromDistance()
    {
        try
        {
            WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("FY", Session["FY"]);
            ht.Add("Identity", "CheckDistance");

            dt = objapi.GetTable("USP_mstAreaPoints", ht);

            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["ToDistance"] != null && dt.Rows[0]["ToDistance"] != DBNull.Value)
                {
                    txtFromDistance.Text = (Convert.ToInt32(dt.Rows[0]["ToDistance"]) + 1).ToString();
                }
                else if (txtFromDistance.Text == "")
                {
                    txtFromDistance.Text = "0";     // for Inserting First Record
                }
            }

            objapi = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
	#endregion

	#region Button Event

    /// <summary>
    /// Showing the light and fade elements opens the popup. Clear runs before FillFromDistance,
    /// because running it afterwards would wipe the proposed From value.
    /// </summary>
    protected void hlinkbtnAddnew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");

        Clear();        

        FillFromDistance();        // Code For Fill FromDistance

        // Resetting the text to Save makes the next submit an insert even if a row was opened for
        // editing earlier.
        btnSave.Text = "Save";
        lblShowMsg.Text = string.Empty;
    }

    /// <summary>
    /// The button text picks the branch; any other text does nothing. Exceptions, including bad
    /// number text, end up as the message in lblShowMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save")
            {
                WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dtexist = new DataTable();

                ht.Add("FY", Session["FY"]);
                ht.Add("FromDistance", txtFromDistance.Text.Trim());
                ht.Add("ToDistance", txtToDistance.Text.Trim());
                ht.Add("Points", txtPoint.Text.Trim());
                ht.Add("Identity", "Insert");

                // To must be greater than From before anything is sent: From 51 with To 51 is
                // rejected. Text that is not a number makes Convert.ToInt32 throw, and the catch
                // shows that message.
                if (Convert.ToInt32(txtToDistance.Text) <= Convert.ToInt32(txtFromDistance.Text))
                {
                    lblShowMsg.ForeColor = Color.Red;
                    lblShowMsg.Text = "Please Insert Correct Value";
                    return;
                }

                // A positive result from the service counts as success; zero or less is reported
                // as not saved.
                Int32 ExecutData = objapi.GetExecuteQuery("USP_mstAreaPoints", ht);
                if (ExecutData > 0)
                {
                    if (Convert.ToInt32(txtToDistance.Text) > Convert.ToInt32(txtFromDistance.Text))
                    {
                        lblShowMsg.ForeColor = Color.Green;
                        lblShowMsg.Text = "Record Saved Successfully";
                        bindGridAreaPoint();
                    }
                    else
                    {
                        lblShowMsg.ForeColor = Color.Red;
                        lblShowMsg.Text = "Please Insert Correct Value";
                    }
                }
                else
                {
                    lblShowMsg.ForeColor = Color.Red;
                    lblShowMsg.Text = "Record Not Saved Successfully";
                }

                objapi = null;
                ht = null;
            }

            else if (btnSave.Text == "Update")
            {
                WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dtexist = new DataTable();

                // The row ID comes from ViewState, stored by the Edits row command, not from the
                // form. This branch sends no FY.
                int ID = Convert.ToInt32(ViewState["ID"]);
                ht.Add("ID", ID);    
                ht.Add("FromDistance", txtFromDistance.Text.Trim());
                ht.Add("ToDistance", txtToDistance.Text.Trim());
                ht.Add("Points", txtPoint.Text.Trim());
                ht.Add("Identity", "Update");

                Int32 ExecuteData = objapi.GetExecuteQuery("USP_mstAreaPoints", ht);
                if (ExecuteData > 0)
                {
                    lblShowMsg.ForeColor = Color.Green;
                    lblShowMsg.Text = "Record Update Successfully";
                    bindGridAreaPoint();
                    // After a successful update the button goes back to Save, so the next submit
                    // inserts unless another row is opened for editing.
                    btnSave.Text = "Save";
                }
                else
                {
                    lblShowMsg.ForeColor = Color.Red;
                    lblShowMsg.Text = "Record Not Update SuccessFully";
                }

                objapi = null;
                ht = null;
            }
        }

        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");

        lblErrormsg.Text = string.Empty;
    }

    /// <summary>
    /// CommandArgument carries the row ID. It is stored in ViewState first because the Update
    /// branch of btnSave_Click and Delete both read it from there.
    /// </summary>
    protected void grdshowDistancePoint_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            string num = e.CommandArgument.ToString();
            ViewState["ID"] = num;

            GetData(Convert.ToInt32(num));

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            lblShowMsg.Text = string.Empty;
        }

        if (e.CommandName == "Deletes")
        {
            string num = e.CommandArgument.ToString();
            ViewState["ID"] = num;

            Delete(Convert.ToInt32(num));
        }
    }

    /// <summary>
    /// Loads one row into the form and switches the button to Update. The switch happens even when
    /// no row comes back, so the next Save then updates the ID already in ViewState.
    /// </summary>
    private void GetData(Int32 ID)
    {
        try
        {
            WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");

            dt = objapi.GetTable("USP_mstAreaPoints", ht);

            if (dt.Rows.Count > 0)
            {
                txtFromDistance.Text = dt.Rows[0]["FromDistance"].ToString();
                txtToDistance.Text = dt.Rows[0]["ToDistance"].ToString();
                txtPoint.Text = dt.Rows[0]["Points"].ToString();
            }
            btnSave.Text = "Update";

            objapi = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// The ID argument is replaced by the value in ViewState, so this depends on the row command
    /// storing it first. Results and errors go to lblErrormsg, and the grid is rebound only on
    /// success.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objapi = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ID = Convert.ToInt32(ViewState["ID"]);
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");

            Int32 ExecuteData = objapi.GetExecuteQuery("USP_mstAreaPoints", ht);

            if (ExecuteData > 0)
            {
                lblErrormsg.ForeColor = Color.Green;
                lblErrormsg.Text = "Record Deleted Successfully";
                bindGridAreaPoint();
            }
            else
            {
                lblErrormsg.Text = "Record Not Deleted Successfully";
            }

            objapi = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    #region------------ Reset Code-----------

    /// <summary>
    /// Each posted form key is looked up as a control from the page. Any TextBox found this way is
    /// emptied; keys that match nothing give null, which the type test skips.
    /// </summary>
    private void Clear()
    {
        foreach (string key in Request.Form.AllKeys)
        {
            Control control = this.Page.FindControl(key);
            if (control is TextBox)
            {
                TextBox txt = (TextBox)control;
                txt.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Does the same as Add New without opening the popup: it empties the form, proposes a new From
    /// value and returns the form to insert mode.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        FillFromDistance();
        btnSave.Text = "Save";

        lblShowMsg.Text = string.Empty;
    }
    #endregion

    /// <summary>
    /// The typed page is cleared so the grid bind uses ViewState. The page never drops below 1.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindGridAreaPoint();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            // Divides the stored total by the current page number and rounds up, and moves on only
            // when the result is above 10. With 35 records on page 3, 35/3 is 11.67, rounded to
            // 12, so page 4 is bound; on page 4, 8.75 rounds to 9, and the page stays.
            double i = Convert.ToDouble(Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));

            double j = Math.Ceiling(i);

            if (j > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                bindGridAreaPoint();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            // The page count is the total divided by 10, rounded up: 35 records give 4 pages, so
            // "4" is accepted and "5" is ignored with no message. Text that is not a number throws
            // in Convert.ToInt32 and the catch shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double i = Convert.ToDouble(Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10));

                double j = Math.Ceiling(i);

                if (j >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    // The typed number is also saved in ViewState, so Prev and Next later count
                    // from it.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridAreaPoint();
                }
            }
            else
            {
                lblErrormsg.ForeColor = Color.Red;
                lblErrormsg.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
	#endregion
}
