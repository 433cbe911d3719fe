/*
 * Lets the user pick a library report and a date range, then sends the browser to a report viewer
 * page. On the first request it fills the type and subject drop-downs through a web service call
 * keyed by the session's branch, and sets both date boxes to today's date. On View, the checked
 * radio button chooses which report name goes into the viewer's query string, along with the date
 * text exactly as typed. The two bind methods build the same request and differ only in the table
 * name and the list they fill.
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
using System.Data.SqlClient;
using System.Web.Profile;
using WebService;

public class Lib_Reports_BookIssued_Lib_ReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Controls declared in the page markup, which the page framework assigns by matching ID.
    /// </summary>
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.RadioButton RbBookIssuedStud;
    protected System.Web.UI.WebControls.RadioButton RbBookIssuedEmp;
    protected System.Web.UI.WebControls.RadioButton RbBookReturned;
    protected System.Web.UI.WebControls.RadioButton RbItemList;
    protected System.Web.UI.WebControls.Label lblFromDate;
    protected System.Web.UI.WebControls.TextBox txtFromDate;
    protected AjaxControlToolkit.CalendarExtender txtFromDate_CalendarExtender1;
    protected System.Web.UI.WebControls.Label lblToDate;
    protected System.Web.UI.WebControls.TextBox txtToDate;
    protected AjaxControlToolkit.CalendarExtender txtToDate_CalendarExtender;
    protected System.Web.UI.WebControls.Label lblType;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.Label lblSubject;
    protected System.Web.UI.WebControls.DropDownList ddlSubject;
    protected System.Web.UI.WebControls.Button btnView;
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    /// <summary>
    /// Casts the request's profile to the default profile type, so the cast fails if another
    /// profile type is configured.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); ;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request keeps the user's selections and typed dates across
        // postbacks, since rebinding would reset them.
        if (!IsPostBack)
        {

            BindDDLType();
            BindDDLSubjects();
            // The format gives a two-digit day, then a two-digit month, then the four-digit year,
            // separated by slashes.
            txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy"); ;
            txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        }


    }

    protected void btnView_Click(object sender, EventArgs e)
    {

        // Only the first checked button in this order counts. If none of the three is checked,
        // nothing redirects and the page reloads as it was.
        if (RbBookIssuedStud.Checked == true)
        {
            string authority;
            // Authority holds the host, plus the port when it is not the default, so the viewer
            // URL points at the same server. The scheme is always http.
            authority = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("http://" + authority + "/Lib_Reports/Lib_ReportViewer.aspx?value=RptBookIssuedStud&fromD=" + txtFromDate.Text + "&ToD=" + txtToDate.Text);
        }
        else if (RbBookIssuedEmp.Checked == true)
        {

            string authority;
            authority = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("http://" + authority + "/Lib_Reports/Lib_ReportViewer.aspx?value=LibRptBookIssuedEmp&fromD=" + txtFromDate.Text + "&ToD=" + txtToDate.Text);
        }
        else if (RbBookReturned.Checked == true)
        {

            string authority;
            authority = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("http://" + authority + "/Lib_Reports/Lib_ReportViewer.aspx?value=LibRptBookReturned&fromD=" + txtFromDate.Text + "&ToD=" + txtToDate.Text);
        }
    }



    private void BindDDLType()
    {
        SmsServicesClient proxy = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "mstDDLBind");
        // A missing session branch puts a null value in the table.
        ht.Add("BranchID", Session["BranchID"]);
        ht.Add("TableName", "Category");
        dt = proxy.GetTable("USP_libMstDDLBinds", ht);
        // A placeholder row is put at index 0 with ID "0" so the list opens on "--Select--". This
        // needs the result to have FullName and ID columns, or setting them throws.
        DataRow dr = dt.NewRow();
        dr["FullName"] = "--Select--";
        dr["ID"] = "0";
        dt.Rows.InsertAt(dr, 0);

        ddlType.DataSource = dt;
        ddlType.DataTextField = "FullName";
        ddlType.DataValueField = "ID";
        ddlType.DataBind();
        proxy = null;
        ht = null;
        dt = null;
    }
    private void BindDDLSubjects()
    {
        SmsServicesClient proxy = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "mstDDLBind");
        ht.Add("BranchID", Session["BranchID"]);
        ht.Add("TableName", "Subject");
        // The same call as the type list, but it asks for the Subject table.
        dt = proxy.GetTable("USP_libMstDDLBinds", ht);
        DataRow dr = dt.NewRow();
        dr["FullName"] = "--Select--";
        dr["ID"] = "0";
        dt.Rows.InsertAt(dr, 0);

        ddlSubject.DataSource = dt;
        ddlSubject.DataTextField = "FullName";
        ddlSubject.DataValueField = "ID";
        ddlSubject.DataBind();
        proxy = null;
        ht = null;
        dt = null;
    }




}
