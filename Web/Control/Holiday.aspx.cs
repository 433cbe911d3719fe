/*
 * Maintains holidays for the financial year held in Session["FY"]: a grid lists them and one form
 * both adds and edits. Each call sends a Hashtable of parameters, with an Identity entry naming
 * the action, to the USP_mstAttHoliday procedure through a new SmsServicesClient. The save
 * button's text decides between insert and update, ViewState keeps the ID chosen for editing, and
 * each successful change rebinds the grid.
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

public partial class Control_Holiday : System.Web.UI.Page
{
    /// <summary>
    /// On first load the grid is filled and both date boxes default to today in the current
    /// culture's short date format.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            GridBind();
            txtFromDate.Text = DateTime.Now.ToShortDateString();
            txtToDate.Text = DateTime.Now.ToShortDateString();
        }
    }

    /// <summary>
    /// Lists holidays for the session's financial year. It has no catch of its own: errors raised
    /// when it runs after a save or delete are caught by those handlers, while on first load
    /// nothing here catches them.
    /// </summary>
    private void GridBind()
    {
        WebService.SmsServicesClient Rpt = new WebService.SmsServicesClient();
        System.Collections.Hashtable Cmd = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        Cmd.Add("FY", Session["FY"]);
        Cmd.Add("Identity", "GridBind");
        dt = Rpt.GetTable("USP_mstAttHoliday", Cmd);
        // When no rows come back the grid is bound to the empty table, so no old rows stay
        // visible.
        if (dt.Rows.Count > 0)
        {
            grdHoliDay.DataSource = dt;
            grdHoliDay.DataBind();
        }
        else
        {
            grdHoliDay.DataSource = dt;
            grdHoliDay.DataBind();
        }

        Rpt = null;
        Cmd = null;
        dt = null;
    }
    /// <summary>
    /// Any button text other than Save takes the update path. Both paths parse the date boxes with
    /// the current culture and resend them as yyyy-MM-dd strings, so text that doesn't parse throws
    /// and its message is shown. Insert sends the financial year; update sends the stored ID in its
    /// place.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save")
            {
                WebService.SmsServicesClient Rpt = new WebService.SmsServicesClient();
                System.Collections.Hashtable Cmd = new System.Collections.Hashtable();

                Cmd.Add("FY", Session["FY"]);
                Cmd.Add("HolidayName", txtHolidayName.Text.Trim());

                Cmd.Add("FromDate", Convert.ToDateTime(txtFromDate.Text).ToString("yyyy-MM-dd").Trim());
                Cmd.Add("ToDate", Convert.ToDateTime(txtToDate.Text).ToString("yyyy-MM-dd").Trim());
                Cmd.Add("Identity", "Insert");

                int i = Rpt.GetExecuteQuery("USP_mstAttHoliday", Cmd);
                if (i > 0)
                {
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    lblMessage.Text = "Record Saved Sucessfully";
                    GridBind();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Record not Saved Sucessfully";
                }
                Rpt = null;
                Cmd = null;
            }
            else
            {
                WebService.SmsServicesClient Rpt = new WebService.SmsServicesClient();
                System.Collections.Hashtable Cmd = new System.Collections.Hashtable();

                Cmd.Add("ID", ViewState["ID"]);
                Cmd.Add("HolidayName", txtHolidayName.Text.Trim());

                Cmd.Add("FromDate", Convert.ToDateTime(txtFromDate.Text).ToString("yyyy-MM-dd").Trim());
                Cmd.Add("ToDate", Convert.ToDateTime(txtToDate.Text).ToString("yyyy-MM-dd").Trim());
                Cmd.Add("Identity", "Update");

                int i = Rpt.GetExecuteQuery("USP_mstAttHoliday", Cmd);
                if (i > 0)
                {
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    lblMessage.Text = "Record Update Sucessfully";
                    GridBind();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Record not Update Sucessfully";
                }
                Rpt = null;
                Cmd = null;

            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Edites stores the row ID, loads the row, and then switches the button to Update; the switch
    /// happens even if loading failed. Deletes removes the row straight away.
    /// </summary>
    protected void grdHoliDay_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName =="Edites")
        {
            string args = e.CommandArgument.ToString();
            ViewState["ID"] = args;

            GetData(Convert.ToInt32(args));
            lblMessage.Text = string.Empty;
            btnSave.Text = "Update";
        }

        if (e.CommandName == "Deletes")
        {
            string args = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(args));
        }
    }

    /// <summary>
    /// Copies the first matching row into the form. The dates are written in the column value's
    /// default string form, which btnSave_Click later parses again with Convert.ToDateTime.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient Rpt = new WebService.SmsServicesClient();
            System.Collections.Hashtable Cmd = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            Cmd.Add("ID", ID);
            Cmd.Add("Identity", "GetData");
            dt = Rpt.GetTable("USP_mstAttHoliday", Cmd);
            if (dt.Rows.Count > 0)
            {
                txtHolidayName.Text = dt.Rows[0]["HolidayName"].ToString();
                txtFromDate.Text = dt.Rows[0]["FromDate"].ToString();
                txtToDate.Text = dt.Rows[0]["ToDate"].ToString();
            }
            Rpt = null;
            Cmd = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Reports success or failure from the affected row count and rebinds the grid only on success.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient Rpt = new WebService.SmsServicesClient();
            System.Collections.Hashtable Cmd = new System.Collections.Hashtable();
            Cmd.Add("ID", ID);
            Cmd.Add("Identity", "Delete");
            int i = Rpt.GetExecuteQuery("USP_mstAttHoliday", Cmd);
            if(i > 0)
            {
                lblMessage.ForeColor = System.Drawing.Color.Green;
                lblMessage.Text = "Record deleted successfully.";
                GridBind();
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Record not deleted.";
            }
            Rpt = null;
            Cmd = null;
        }
        catch(Exception ex)
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Returns the form to its first-load state, including the Save text, so the next save inserts.
    /// </summary>
    private void Clear()
    {
        txtHolidayName.Text = string.Empty;
        txtFromDate.Text = DateTime.Now.ToShortDateString();
        txtToDate.Text = DateTime.Now.ToShortDateString();
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
    }
}
