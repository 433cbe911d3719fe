/*
 * Lets the user view subject distributions for up to four class and section pairs side by side. On
 * first load, BindClass fills four class dropdowns from one table. Picking a class loads its
 * sections into the matching section dropdown, and the matching Go button loads distribution rows
 * into its grid and sums their periods into a label. Every lookup goes through the same stored
 * procedure, and an Identity entry in the parameter table selects which query it runs. The four
 * panels share the helper methods, but each handler touches only its own controls.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebService;
using System.Data.SqlClient; 

public partial class TimeTable_SubjectDistribution : System.Web.UI.Page
{
    /// <summary>
    /// Running total of the Period column. Each request gets a new page instance, so the total
    /// starts at zero on every postback and each Go click sums only the grid it binds.
    /// </summary>
    int totalperiod = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Class lists are filled only on first load; on postbacks the dropdowns keep their
            // items and selection through view state.
            BindClass();
        }
    }

    private void BindClass()
    {
        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
        Hashtable hashtable = new Hashtable();
        DataTable dt = new DataTable();
        hashtable.Add("Identity", "BindClass");
        dt = service.GetTable("USP_TTtblTeacherDistribution", hashtable);
        // A placeholder row with ID 0 goes at the top, so index 0 means nothing is chosen; this is
        // why the handlers test SelectedIndex > 0. The returned table must have ClassCode and ID
        // columns for these assignments to work.
        DataRow dr = dt.NewRow();
        dr["ClassCode"] = "-Select-";
        dr["ID"] = 0;
        dt.Rows.InsertAt(dr, 0);

        ViewState["BindClass"] = dt;
        ddlClass1.DataSource = dt;
        ddlClass1.DataTextField = "ClassCode";
        ddlClass1.DataValueField = "ID";
        ddlClass1.DataBind();

        // One table instance feeds all four dropdowns, so each lists the same classes in the same
        // order.
        ddlClass2.DataSource = dt;
        ddlClass2.DataTextField = "ClassCode";
        ddlClass2.DataValueField = "ID";
        ddlClass2.DataBind();

        ddlClass3.DataSource = dt;
        ddlClass3.DataTextField = "ClassCode";
        ddlClass3.DataValueField = "ID";
        ddlClass3.DataBind();

        ddlClass4.DataSource = dt;
        ddlClass4.DataTextField = "ClassCode";
        ddlClass4.DataValueField = "ID";
        ddlClass4.DataBind();
    }
    private DataTable BindSection(int classid)
    {
        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Identity", "BindSection");
        hashtable.Add("ClassID", classid);
        DataTable dt = new DataTable();
        dt = service.GetTable("USP_TTtblTeacherDistribution", hashtable);
        // Adds the same kind of placeholder as BindClass, with SectionID 0, so the Go handlers can
        // tell when no section is picked.
        DataRow dr = dt.NewRow();
        dr["Section"] = "-Select-";
        dr["SectionID"] = 0;
        dt.Rows.InsertAt(dr, 0);
        // Each call overwrites the same key, so view state holds only the section list loaded most
        // recently.
        ViewState["BindSection"] = dt;
        return dt;
    }
    private DataTable BindGrid(int classid,int sectionid)
    {
        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Identity", "BindGrid");
        hashtable.Add("ClassID", classid);
        hashtable.Add("SectionID", sectionid);
        DataTable dt = new DataTable();
        // Returned without a placeholder row because it is bound straight into a grid.
        dt = service.GetTable("USP_TTtblTeacherDistribution", hashtable);     
        return dt;
    }
    protected void ddlClass1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Picking the placeholder does nothing, so the section dropdown keeps whatever sections it
        // listed before.
        if (ddlClass1.SelectedIndex > 0)
        {
            DataTable dt = BindSection(Convert.ToInt32(ddlClass1.SelectedValue));
            DwnSection1.DataSource = dt;
            DwnSection1.DataTextField = "Section";
            DwnSection1.DataValueField = "SectionID";
            DwnSection1.DataBind();
        }
    }
    protected void ddlClass2_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same flow as the first panel, filling DwnSection2 from the class chosen in ddlClass2.
        if (ddlClass2.SelectedIndex > 0)
        {
            DataTable dt = BindSection(Convert.ToInt32(ddlClass2.SelectedValue));
            DwnSection2.DataSource = dt;
            DwnSection2.DataTextField = "Section";
            DwnSection2.DataValueField = "SectionID";
            DwnSection2.DataBind();
        }
    }
    protected void ddlClass3_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlClass3.SelectedIndex > 0)
        {
            DataTable dt = BindSection(Convert.ToInt32(ddlClass3.SelectedValue));
            DwnSection3.DataSource = dt;
            DwnSection3.DataTextField = "Section";
            DwnSection3.DataValueField = "SectionID";
            DwnSection3.DataBind();
        }
    }
    protected void ddlClass4_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlClass4.SelectedIndex > 0)
        {
            DataTable dt = BindSection(Convert.ToInt32(ddlClass4.SelectedValue));
            DwnSection4.DataSource = dt;
            DwnSection4.DataTextField = "Section";
            DwnSection4.DataValueField = "SectionID";
            DwnSection4.DataBind();
        }
    }
    protected void btnGo1_Click(object sender, EventArgs e)
    {
        // Both a class and a section must be chosen; otherwise the click leaves the grid and label
        // as they were.
        if (ddlClass1.SelectedIndex > 0)
        {
            if (DwnSection1.SelectedIndex > 0)
            {
                DataTable dt = BindGrid(Convert.ToInt32(ddlClass1.SelectedValue), Convert.ToInt32(DwnSection1.SelectedValue));
                grdSbDiPrtOne.DataSource = dt;
                grdSbDiPrtOne.DataBind();
                // The label is rewritten only when rows come back; an empty result binds an empty
                // grid but leaves the earlier label text.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt.Rows)
                    {
                        // Sums the Period column; for example, rows with 6, 5 and 4 periods show "
                        // Period : 15".
                        totalperiod = totalperiod + Convert.ToInt32(dr1["Period"]);
                    }
                    lblSbDiPrtOne.Text = " Period : " + totalperiod;
                }
            }
        }
    }
    protected void btnGo2_Click(object sender, EventArgs e)
    {
        if (ddlClass2.SelectedIndex > 0)
        {
            if (DwnSection2.SelectedIndex > 0)
            {
                // Same flow as btnGo1_Click for the second panel, writing to grdSbDiPrtTwo and
                // lblSbDiPrtTwo.
                DataTable dt = BindGrid(Convert.ToInt32(ddlClass2.SelectedValue), Convert.ToInt32(DwnSection2.SelectedValue));
                grdSbDiPrtTwo.DataSource = dt;
                grdSbDiPrtTwo.DataBind();
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt.Rows)
                    {
                        totalperiod = totalperiod + Convert.ToInt32(dr1["Period"]);
                    }
                    lblSbDiPrtTwo.Text = " Period : " + totalperiod;
                }
            }
        }
    }
    protected void btnGo3_Click(object sender, EventArgs e)
    {
        if (ddlClass3.SelectedIndex > 0)
        {
            if (DwnSection3.SelectedIndex > 0)
            {
                // The third panel binds grdSbDiPrtThree and writes its sum to lblSbDiPrtThree.
                DataTable dt = BindGrid(Convert.ToInt32(ddlClass3.SelectedValue), Convert.ToInt32(DwnSection3.SelectedValue));
                grdSbDiPrtThree.DataSource = dt;
                grdSbDiPrtThree.DataBind();
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt.Rows)
                    {
                        totalperiod = totalperiod + Convert.ToInt32(dr1["Period"]);
                    }
                    lblSbDiPrtThree.Text = " Period : " + totalperiod;
                }
            }
        }
    }
    protected void btnGo4_Click(object sender, EventArgs e)
    {
        if (ddlClass4.SelectedIndex > 0)
        {
            if (DwnSection4.SelectedIndex > 0)
            {
                // The fourth panel binds GridView4, and its sum goes to lblSbDiPrtFour.
                DataTable dt = BindGrid(Convert.ToInt32(ddlClass4.SelectedValue), Convert.ToInt32(DwnSection4.SelectedValue));
                GridView4.DataSource = dt;
                GridView4.DataBind();
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt.Rows)
                    {
                        totalperiod = totalperiod + Convert.ToInt32(dr1["Period"]);
                    }
                    lblSbDiPrtFour.Text = " Period : " + totalperiod;
                }
            }
        }
    }
}
