/*
 * Fetches a class-wise distribution summary from the USP_TTClassWiseDistributionSummary procedure
 * through the web service client on first load and binds it to grdClassDist. The column count is
 * saved in ViewState before the grid is bound, so the row-bound handler can read it to size and
 * centre the data cells.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;

public partial class TimeTable_ClassDistribution : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ClassWiseDistributionsummary();
        }
    }

    #region GridBind and method
    private void ClassWiseDistributionsummary()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        dt = ws.GetTable("USP_TTClassWiseDistributionSummary", ht);
        int count = dt.Columns.Count;
        // This is set before DataBind because RowDataBound fires during that call and reads the
        // value back.
        ViewState["columncount"] = count;
        grdClassDist.DataSource = dt;
        grdClassDist.DataBind();
    }
    #endregion
    protected void grdClassDist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if(e.Row.RowType==DataControlRowType.DataRow)
        {
            e.Row.Cells[0].Width = 200;
            e.Row.Cells[1].Width = 100;
            int cnt = Convert.ToInt32(ViewState["columncount"]);
            // The loop starts at 1, so cell 1 ends up 50 wide rather than the 100 set above. For a
            // four-column table, cells 1 to 3 become 50 wide and centred.
            for(int i=1; i<cnt;i++)
            {
                e.Row.Cells[i].Width = 50;
                e.Row.Cells[i].HorizontalAlign = HorizontalAlign.Center;
            }
        }
    }
}
