/*
 * Loads and saves one set of timetable parameters through the web service's USP_TTParameter
 * procedure. The first request reads the first returned row into two text boxes and four
 * checkboxes. The save button writes the same controls back with Identity "Insert", turning each
 * checkbox into 1 or 0.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;

public partial class TimeTable_Parameter : System.Web.UI.Page
{
    /// <summary>
    /// Loading only on the first request keeps the user's edits on postback. Otherwise BindData
    /// would overwrite the boxes before BtnSave_Click reads them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindData();
        }
    }
    /// <summary>
    /// Sends every setting in one call. Each checkbox becomes 1 or 0, and the two text boxes go as
    /// raw strings, so an empty box is sent as an empty string.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Insert");

            if (ChKCGA.Checked == true)
            {
                ht.Add("CGA", 1);
            }
            else
            {
                ht.Add("CGA", 0);
            }

            if (ChkSameSubject.Checked == true)
            {
                ht.Add("SS", 1);
            }
            else
            {
                ht.Add("SS", 0);
            }
            ht.Add("Limit", TxtPeriodLimit.Text);

            if (ChkCT.Checked == true)
            {
                ht.Add("CTIS", 1);
            }
            else
            {
                ht.Add("CTIS", 0);
            }

            ht.Add("ContinuousPeriod", TxtContinuousPeriod.Text);

            if (ChkCustomAllocation.Checked == true)
            {
                ht.Add("CustomAllocation", 1);
            }
            else
            {
                ht.Add("CustomAllocation", 0);
            }

            int result = ws.GetExecuteQuery("USP_TTParameter", ht);
            // A result of zero or less is still reported as an update, so both branches show a
            // success message; only an exception shows an error.
            if (result > 0)
            {
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Errors appear as plain red text in the same label, not as the popup markup used for
            // success.
            LblMessage.ForeColor = System.Drawing.Color.Red;
            LblMessage.Text = ex.Message;
        }        
    }
    /// <summary>
    /// Reads only the first row of the Select result; with no rows, every control keeps its markup
    /// default. There is no catch, so a service failure here escapes Page_Load.
    /// </summary>
    protected void BindData()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "Select");

        dt = ws.GetTable("USP_TTParameter", ht);

        if (dt.Rows.Count > 0)
        {
            // A DBNull Limit or ContinuousPeriod becomes an empty string through ToString.
            TxtPeriodLimit.Text = dt.Rows[0]["Limit"].ToString();
            TxtContinuousPeriod.Text = dt.Rows[0]["ContinuousPeriod"].ToString();
            // A DBNull column is read as 0, so a null flag leaves its box
            // unticked.
            int Cga = dt.Rows[0].IsNull("CGA") ? 0 : Convert.ToInt32(dt.Rows[0]["CGA"]);
            // Any positive stored value ticks the box, and zero or a negative value clears it; the
            // other three flags below follow the same rule.
            if (Cga > 0)
            {
                ChKCGA.Checked = true;
            }
            else
            {
                ChKCGA.Checked = false;
            }

            int ss = dt.Rows[0].IsNull("SS") ? 0 : Convert.ToInt32(dt.Rows[0]["SS"]);
            if (ss > 0)
            {
                ChkSameSubject.Checked = true;
            }
            else
            {
                ChkSameSubject.Checked = false;
            }

            int Ctis = dt.Rows[0].IsNull("CTIS") ? 0 : Convert.ToInt32(dt.Rows[0]["CTIS"]);
            if (Ctis > 0)
            {
                ChkCT.Checked = true;
            }
            else
            {
                ChkCT.Checked = false;
            }

            int Ca = dt.Rows[0].IsNull("CustomAllocation") ? 0 : Convert.ToInt32(dt.Rows[0]["CustomAllocation"]);
            if (Ca > 0)
            {
                ChkCustomAllocation.Checked = true;
            }
            else
            {
                ChkCustomAllocation.Checked = false;
            }
        }      
    }
}
