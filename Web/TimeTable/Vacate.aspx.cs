/*
 * Deletes time-table data in bulk, by teacher, by class, or by class and section. It does this
 * through the stored procedure Usp_TTDeleteDistribution, called by the web service client, and the
 * "@Identity" entry of a Hashtable picks the action. Page_Load fills the class, section and
 * teacher drop-downs from the same procedure once, each with a "-Select-" entry at index 0.
 * BtnDelete_Click reads the radio buttons in a fixed order and takes the first branch that
 * matches. It checks the drop-downs that branch needs and writes an HTML popup into lbmsg.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

using System.Data;
public partial class TimeTable_Vacate : System.Web.UI.Page
{
    /// <summary>
    /// Holds the last service result of the current request; each request gets a new page instance,
    /// so it starts at 0.
    /// </summary>
    int result = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Binding only on the first request keeps the user's selections across postbacks,
            // since rebinding would replace the items and their selection.
            bindDwnClass();
            bindDwnSection();
            bindDwnTeacher();

        }
    }

    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        // The radio buttons are tested in this order and only the first checked one acts; with
        // none checked nothing is sent and lbmsg is not written.
        if (RbtnDistribution.Checked == true)
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

            // Identity "Distribution" sends no other parameter, and the success popup is written
            // whatever the result.
            hashtable.Add("@Identity", "Distribution");
            result = obj.GetExecuteQuery("Usp_TTDeleteDistribution", hashtable);
            lbmsg.Text = "Distribution , Teacher & Class TimeTable Deleted SucessFully";
            lbmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Distribution, Teacher & Class TimeTable Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
        }
        else if (RbtnTimeTable.Checked == true)
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

            // Identity "TimeTable" is sent alone as well, and the result is not checked before the
            // success popup.
            hashtable.Add("@Identity", "TimeTable");
            result = obj.GetExecuteQuery("Usp_TTDeleteDistribution", hashtable);
            lbmsg.Text = "Teacher & Class TimeTable Deleted SucessFully";
            lbmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Teacher & Class TimeTable Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";

        }
        else if (RbtnTeacherTimeTable.Checked == true)
        {
            // Index 0 is the "-Select-" entry added in bindDwnTeacher, so an index below 1 means
            // no teacher was chosen.
            if (DwnTeacher.SelectedIndex < 1)
            {
                lbmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Select Teacher</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                return;
            }
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

            hashtable.Add("@Identity", "ByTeacher");
            hashtable.Add("@TeacherID", DwnTeacher.SelectedValue);
            // The popup appears only when the result is above zero; otherwise lbmsg is not written
            // in this call.
            result = obj.GetExecuteQuery("Usp_TTDeleteDistribution", hashtable);
            if (result > 0)
            {
                // The teacher name is HTML-encoded because it is joined into the popup markup.
                lbmsg.Text = "Selected " + HttpUtility.HtmlEncode(DwnTeacher.SelectedItem.Text) + "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Time Table Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
            }
        }
        else if (RbtnClassTimeTable.Checked == true && DwnSection.SelectedIndex < 1)
        {
            // This branch runs when the class option is checked and no section is chosen; the next
            // branch takes the case with a section, and both require a class.
            if (DwnClass.SelectedIndex < 1)
            {
                lbmsg.Text = "Select Class";
                lbmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Select Class</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                return;
            }

            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

            hashtable.Add("@Identity", "Byclass");

            // Only the class ID is sent, under Identity "Byclass".
            hashtable.Add("@ClassID", DwnClass.SelectedValue);
            result = obj.GetExecuteQuery("Usp_TTDeleteDistribution", hashtable);
            if (result > 0)
            {
                lbmsg.Text = "Selected " + HttpUtility.HtmlEncode(DwnClass.SelectedItem.Text) + "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Time Table Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
            }
        }

        else if (RbtnClassTimeTable.Checked == true && DwnSection.SelectedIndex > 0)
        {

            if (DwnClass.SelectedIndex < 1)
            {
                lbmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" + "<h4>Select Class</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                return;
            }


            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

            // Identity "ByclassAndSection" sends both IDs, and the success popup names the class
            // and section joined by a hyphen, each HTML-encoded.
            hashtable.Add("@Identity", "ByclassAndSection");

            hashtable.Add("@ClassID", DwnClass.SelectedValue);
            hashtable.Add("@SectionID", DwnSection.SelectedValue);
            result = obj.GetExecuteQuery("Usp_TTDeleteDistribution", hashtable);
            if (result > 0)
            {
                lbmsg.Text = "Selected " + HttpUtility.HtmlEncode(DwnClass.SelectedItem.Text) + "-" + HttpUtility.HtmlEncode(DwnSection.SelectedItem.Text) + "<div class='overlay1'><div id='fadeandscale' class='well'>" + "<h4>Time Table Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
            }

        }
    }
    /// <summary>
    /// Fills DwnClass from Identity "bindDwnClass", with column ID as the value and ClassCode as
    /// the text, then inserts "-Select-" with value "0" at index 0; inserting after DataBind keeps
    /// the bind from removing it.
    /// </summary>
    private void bindDwnClass()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        hashtable.Add("@Identity", "bindDwnClass");
        dt = obj.GetTable("Usp_TTDeleteDistribution", hashtable);
        DwnClass.DataSource = dt;
        DwnClass.DataValueField = "ID";
        DwnClass.DataTextField = "ClassCode";
        DwnClass.DataBind();
        DwnClass.Items.Insert(0, new ListItem { Text = "-Select-", Value = "0" });

    }
    /// <summary>
    /// Same pattern as bindDwnClass, with columns ID and Section.
    /// </summary>
    private void bindDwnSection()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        hashtable.Add("@Identity", "bindDwnSection");
        dt = obj.GetTable("Usp_TTDeleteDistribution", hashtable);
        DwnSection.DataSource = dt;
        DwnSection.DataValueField = "ID";
        DwnSection.DataTextField = "Section";
        DwnSection.DataBind();
        DwnSection.Items.Insert(0, new ListItem { Text = "-Select-", Value = "0" });


    }
    /// <summary>
    /// Same pattern as bindDwnClass, with columns ID and TeacherName; the teacher branch of
    /// BtnDelete_Click relies on the placeholder at index 0.
    /// </summary>
    private void bindDwnTeacher()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        hashtable.Add("@Identity", "bindDwnTeacher");
        dt = obj.GetTable("Usp_TTDeleteDistribution", hashtable);
        DwnTeacher.DataSource = dt;
        DwnTeacher.DataValueField = "ID";
        DwnTeacher.DataTextField = "TeacherName";
        DwnTeacher.DataBind();
        DwnTeacher.Items.Insert(0, new ListItem { Text = "-Select-", Value = "0" });
    }

}
