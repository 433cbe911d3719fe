/*
 * Records teacher absences and lists substitute arrangements for a chosen date, all through
 * USP_TTSubstitute with an "Identity" value selecting the branch. In the upper half the user picks
 * a teacher, a date from Calendar1, an absence group from three radio buttons and periods from
 * ChklistType. btnSave_Click then stores the absence and rebinds GridView1 for TxtDate. The lower
 * half works on txtSubstituteDate: btnGenerate_Click runs the generate branch and then rebinds
 * GdvSubstitute, and rbtntype1 chooses between two listing branches and two report types. Dates go
 * to the procedure as dd/MM/yyyy text taken from the text boxes, not from the calendars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using WebService;
public partial class TimeTable_Substitute : System.Web.UI.Page
{
    /// <summary>
    /// The page object is created again for every request, so these fields last only one postback.
    /// getGroupandType must fill Groups and Types before InsertAbsent reads them. items starts
    /// null, and string concatenation treats null as empty.
    /// </summary>
    private string items;
    private string Groups = "";
    private string Types = "";
    private string substituteDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Both calendars start on today, and the text boxes show that date as dd/MM/yyyy.
            // Later queries read the text boxes.
            Calendar1.SelectedDate = DateTime.Now;
            Calendar2.SelectedDate = DateTime.Now;
            TxtDate.Text = DateTime.Parse(Calendar1.SelectedDate.ToShortDateString()).ToString("dd/MM/yyyy");
            txtSubstituteDate.Text = DateTime.Parse(Calendar2.SelectedDate.ToShortDateString()).ToString("dd/MM/yyyy");
            bindDwnTeacher();

            BindAbsentGrid();
            BindAbsentGrid();
            BindSubstituteGrid();

            // RemoveAt(0) shifts every later item down by one, so RemoveAt(8) takes the item that
            // was originally at index 9. Swapping these two calls would remove different items.
            ChklistType.Items.RemoveAt(0);
            ChklistType.Items.RemoveAt(8);
        }

    }



    /// <summary>
    /// Toggles the date picker; Calendar1_SelectionChanged hides it again after a pick and rebinds
    /// the absence grid.
    /// </summary>
    protected void btnlDate_Click(object sender, ImageClickEventArgs e)
    {
        if (Calendar1.Visible == false)
        {
            Calendar1.Visible = true;
        }
        else
        {
            Calendar1.Visible = false;
        }
    }

    protected void Calendar1_SelectionChanged(object sender, EventArgs e)
    {
        TxtDate.Text = DateTime.Parse(Calendar1.SelectedDate.ToShortDateString()).ToString("dd/MM/yyyy");

        Calendar1.Visible = false;
        BindAbsentGrid();
    }


    /// <summary>
    /// The "-Select-" row is inserted at position 0 with ID 0, so saving without choosing a teacher
    /// sends TeacherID 0.
    /// </summary>
    private void bindDwnTeacher()
    {
        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable htacc = new Hashtable();
        DataTable dtacc = new DataTable();
        htacc.Add("Identity", "bindDwnTeacher");
        dtacc = objsms.GetTable("USP_TTSubstitute", htacc);
        DataRow dr = dtacc.NewRow();
        dr["ID"] = 0;
        dr["TeacherName"] = "-Select-";
        dtacc.Rows.InsertAt(dr, 0);
        DwnTeacher.DataTextField = "TeacherName";
        DwnTeacher.DataValueField = "ID";
        DwnTeacher.DataSource = dtacc;
        DwnTeacher.DataBind();

    }

    private void InsertAbsent(int TeacherID, string Date, string Group, string Type)
    {
        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("TeacherID", TeacherID);
        ht.Add("Date", Date);
        ht.Add("AbsentType", Group);
        ht.Add("Type", Type);

        ht.Add("Identity", "InsertAbsent");
        objsms.GetExecuteQuery("USP_TTSubstitute", ht);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        int TeacherID = Convert.ToInt32(DwnTeacher.SelectedValue);
        getGroupandType();
        InsertAbsent(TeacherID, TxtDate.Text.Trim(), Groups, Types);
        BindAbsentGrid();
    }


    /// <summary>
    /// Groups is "AB" when RbFree is checked, otherwise the text of RbOD, and it falls back to
    /// RbOW's text when neither of the first two is checked. Types joins the selected item texts
    /// with commas and drops the trailing comma: items "1" and "3" build "1,3," and then "1,3". No
    /// selection gives "".
    /// </summary>
    private void getGroupandType()
    {

        if (RbFree.Checked)
        {
            Groups = "AB";
        }
        else if (RbOD.Checked)
        {
            Groups = RbOD.Text;
        }
        else
        {
            Groups = RbOW.Text;
        }
        foreach (ListItem item in ChklistType.Items)
        {
            if (item.Selected)
            {
                // Concatenating a ListItem uses its ToString, which returns the item's Text, not
                // its Value.
                items += item + ",";
            }
        }
        Types = string.IsNullOrEmpty(items) ? "" : items.Remove(items.Length - 1, 1);
    }

    private void BindAbsentGrid()
    {
        // The length check skips the query when the date box is empty or holds a single character.
        if (TxtDate.Text.Length > 1)
        {
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable htacc = new Hashtable();
            DataTable dtacc = new DataTable();
            htacc.Add("Identity", "BindAbsentGrid");
            htacc.Add("Date", TxtDate.Text.Trim());
            dtacc = objsms.GetTable("USP_TTSubstitute", htacc);
            GridView1.DataSource = dtacc;
            // The widths are set by column index, so GridView1 must define at least six columns,
            // and reordering its columns moves these widths.
            GridView1.Columns[1].HeaderStyle.Width = 40;
            GridView1.Columns[2].HeaderStyle.Width = 150;
            GridView1.Columns[3].HeaderStyle.Width = 60;
            GridView1.Columns[4].HeaderStyle.Width = 40;
            GridView1.Columns[5].HeaderStyle.Width = 50;
            GridView1.DataBind();

    

        }


    }

    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        int ID = Convert.ToInt32(GridView1.DataKeys[e.NewEditIndex].Value);
    }

    /// <summary>
    /// The row's key comes from DataKeys at e.RowIndex, so the grid must have DataKeyNames set and
    /// still hold the rows it rendered. The grid is rebound afterwards so that the deleted row
    /// disappears.
    /// </summary>
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        SmsServicesClient objsms = new SmsServicesClient();
        int ID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value);
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "DeleteAbsent");
        objsms.GetExecuteQuery("USP_TTSubstitute", ht);
        BindAbsentGrid();
    }

    protected void Calendar2_SelectionChanged(object sender, EventArgs e)
    {
        txtSubstituteDate.Text = DateTime.Parse(Calendar2.SelectedDate.ToShortDateString()).ToString("dd/MM/yyyy");
        substituteDate = txtSubstituteDate.Text;

        Calendar2.Visible = false;
        BindSubstituteGrid();
    }

    private void BindSubstituteGrid()
    {
        if (txtSubstituteDate.Text.Length > 1)
        {
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable htacc = new Hashtable();
            DataTable dtacc = new DataTable();

            // rbtntype1 selects the first listing branch and any other choice selects the second.
            // lbGenerateSatus then shows the number of rows returned.
            if (rbtntype1.Checked == true)
            {
                htacc.Add("Identity", "BindSubstituteGrid1");
            }
            else
            {
                htacc.Add("Identity", "BindSubstituteGrid2");
            }

            htacc.Add("Date", txtSubstituteDate.Text.Trim());
            dtacc = objsms.GetTable("USP_TTSubstitute", htacc);
            GdvSubstitute.DataSource = dtacc;
            lbGenerateSatus.Text = (dtacc.Rows.Count).ToString();
            GdvSubstitute.DataBind();

          


        }

    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (Calendar2.Visible == false)
        {
            Calendar2.Visible = true;
        }
        else
        {
            Calendar2.Visible = false;
        }
    }
    protected void btnGenerate_Click(object sender, EventArgs e)
    {
        SubstituteGenerate();
        BindSubstituteGrid();

    }

    /// <summary>
    /// After the generate call, binding an empty DataTable blanks GdvSubstitute until the
    /// BindSubstituteGrid call in btnGenerate_Click refills it.
    /// </summary>
    private void SubstituteGenerate()
    {
        if (txtSubstituteDate.Text.Length > 1)
        {
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable htacc = new Hashtable();
            DataTable dtacc = new DataTable();
            htacc.Add("Identity", "SubstituteGenerate");
            htacc.Add("Date", txtSubstituteDate.Text.Trim());
            objsms.GetExecuteQuery("USP_TTSubstitute", htacc);
            GdvSubstitute.DataSource = dtacc;
            GdvSubstitute.DataBind();
        }
    }

    /// <summary>
    /// Redirects to the report viewer with report type SubstituteTT1 or SubstituteTT2 according to
    /// rbtntype1, the substitute date as tomonth and Excel fixed to FALSE. Passing false to
    /// Redirect lets the current request finish instead of ending it at once.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        string Excel = "FALSE";
        if (rbtntype1.Checked == true)
        {
            string urlI = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SubstituteTT&types=SubstituteTT1&tomonth=" + txtSubstituteDate.Text.Trim() + "&Excel=" + Excel + "",false);
        }
        else
        {
            string urlI = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SubstituteTT&types=SubstituteTT2&tomonth=" + txtSubstituteDate.Text.Trim() + "&Excel=" + Excel + "",false);
        }
    }

    /// <summary>
    /// Checking full day selects every period item, and unchecking it leaves the current selection
    /// as it is.
    /// </summary>
    protected void RadioButtonFullDay_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButtonFullDay.Checked == true)
        {
            
            for (int i=0;i< ChklistType.Items.Count; i++)
            {
                ChklistType.Items[i].Selected = true;
            }
        }

    }

    /// <summary>
    /// The list is split at Count/2. With 8 items, indexes 4 to 7 are cleared and 0 to 3 are
    /// selected. With 9 items, the split is at 4, so the middle item belongs to the second half.
    /// The clearing runs even when the button is unchecked.
    /// </summary>
    protected void RadioButton1stHD_CheckedChanged(object sender, EventArgs e)
    {
        int totalcount = ChklistType.Items.Count / 2;
        for (int i = totalcount; i < ChklistType.Items.Count; i++)
        {
            ChklistType.Items[i].Selected = false;
        }
        if (RadioButton1stHD.Checked == true)
        {
            for (int i = 0; i < ChklistType.Items.Count/2; i++)
            {
                ChklistType.Items[i].Selected = true;
            }
        }
    }

    /// <summary>
    /// Mirrors the first-half handler: the first Count/2 items are always cleared, and the
    /// remaining items are selected only when this button is checked.
    /// </summary>
    protected void RadioButton2ndHD_CheckedChanged(object sender, EventArgs e)
    {
        for (int i = 0; i < ChklistType.Items.Count / 2; i++)
        {
            ChklistType.Items[i].Selected = false;
        }
        if (RadioButton2ndHD.Checked == true)
        {
            int totalcount = ChklistType.Items.Count / 2;
            for (int i = totalcount; i < ChklistType.Items.Count; i++)
            {
                ChklistType.Items[i].Selected = true;
            }
        }
    }

    public void visibleoff()
    {
        ChklistType.Visible = false;
    }
}
