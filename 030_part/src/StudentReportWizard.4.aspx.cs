using System;
using System.Data;
using System.Web.UI;
using WebService;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using System.Web;

public partial class Reports_Student_StudentReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// These three strings start empty on every request, because Web Forms builds a new page
    /// instance per request; none of their values survive a postback.
    /// </summary>
    string IsCheckedClassesVal = string.Empty, IsCheckedSectionVal = string.Empty, IsCheckedSectionClassWiseVal = string.Empty;

    /// <summary>
    /// Class-section report: needs a date range and a branch. Every other filter is hidden, and the
    /// registration option is unchecked.
    /// </summary>
    protected void rbclassSec_CheckedChanged(object sender, System.EventArgs e)
    {
        rbWOFY.Visible = false;
        rbOFY.Visible = false;
        lblWOFY.Visible = false;
        lblOFY.Visible = false;
        lblCriteria1.Visible = false;
        ddlCriteria1.Visible = false;
        lblFilter1.Visible = false;
        ddlFilter1.Visible = false;
        lblFromDate.Visible = true;
        txtFromDate.Visible = true;
        lblToDate.Visible = true;
        txtToDate.Visible = true;
        rbDropout.Visible = false;
        rbLeaving.Visible = false;
        rbCancel.Visible = false;
        rbFront.Visible = false;
        rbBack.Visible = false;
        lblAdmissionNo.Visible = false;
        txtAdmissionNo.Visible = false;
        lblEmp.Visible = false;
        ddlEmployee.Visible = false;
        ddlBranch.Visible = true;
        lblBranch.Visible = true;
        rbListOne.Visible = false;
        rbListTwo.Visible = false;
        chkCancel.Visible = false;
        chkDropout.Visible = false;
        chkLeaving.Visible = false;
        chkNormal.Visible = false;
        lblchkFromdate.Visible = false;
        chkFromdate.Visible = false;
        chkissueDatewise.Visible = false;
        chkLeavingDatewise.Visible = false;
        rbReg.Checked = false;

    }
    
    /// <summary>
    /// An unselected class group ("0") lists every class through BindClass; any other value lists
    /// only that group's classes for the selected branch.
    /// </summary>
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ddlClassGroup.SelectedValue.ToString() == "0")
            {
                BindClass();

            }
            else
            {
                SmsServicesClient objDb = new SmsServicesClient();
                Hashtable htIn = new Hashtable();
                DataTable dtBindClass = new DataTable();
                // Usp_MasterBindData serves several lookups, and the "Identity" key picks which
                // one runs. The branch and group values are sent as strings taken from the
                // drop-downs.
                htIn.Add("Identity", "mstBindClassGroupWise");
                htIn.Add("BranchID", ddlBranch.SelectedValue.ToString());
                htIn.Add("ClassGroupID", ddlClassGroup.SelectedValue.ToString());

                dtBindClass = objDb.GetTable("Usp_MasterBindData", htIn);
                grdClass.DataSource = dtBindClass;
                grdClass.DataBind();
                objDb = null;
                htIn = null;
                dtBindClass = null;

            }
        }
        catch (Exception ex)
        {
            // Any failure, including a service call error, is reported to the user as its message,
            // and the grid keeps whatever it showed before.
            ShowMessage(ex.Message);
        }
    }

            /// <summary>
            /// Subject-wise attendance: a date range, a single admission number, a branch and a
            /// subject. The date label is reset to "From Date" because the expired-certificate
            /// option renames it.
            /// </summary>
            protected void rbSubjectWiseAtt_CheckedChanged(object sender, System.EventArgs e)
            {
                rbWOFY.Visible = false;
                lblFromDate.Text = "From Date";
                rbOFY.Visible = false;
                lblWOFY.Visible = false;
                lblOFY.Visible = false;
                lblFromDate.Visible = true;
                txtFromDate.Visible = true;
                lblToDate.Visible = true;
                txtToDate.Visible = true;
                lblAdmissionNo.Visible = true;
                txtAdmissionNo.Visible = true;
                lblEmp.Visible = false;
                ddlEmployee.Visible = false;
                lblCriteria1.Visible = false;
                ddlCriteria1.Visible = false;
                lblFilter1.Visible = false;
                ddlFilter1.Visible = false;
                rbDropout.Visible = false;
                rbLeaving.Visible = false;
                rbCancel.Visible = false;
                rbFront.Visible = false;
                rbBack.Visible = false;
                lblToAdmissionNo.Visible = false;
                txtToAdmissionNo.Visible = false;
                rbListOne.Visible = false;
                rbListTwo.Visible = false;
                ddlEmployee.Visible = false;
                ddlBranch.Visible = true;
                lblBranch.Visible = true;
                lblchkFromdate.Visible = false;
                chkFromdate.Visible = false;
                chkNormal.Visible = false;
                chkDropout.Visible = false;
                chkLeaving.Visible = false;
                chkissueDatewise.Visible = false;
                chkLeavingDatewise.Visible = false;
                ddlSubjects.Visible = true;
                lblSubject.Visible = true;

            }
    /// <summary>
    /// Stores the service base address in ApiBaseUrl. When the lookup returns no rows, ApiBaseUrl
    /// is set to empty.
    /// </summary>
    private void GetBaseUrl()
    {
        try
        {
            SmsServicesClient objDb = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbase = new DataTable();
            htIn.Add("Identity", "GetBaseUrl");

            // USP_login is dispatched on "Identity" in the same way as the other procedures; the
            // address is read only from the first row.
            dtbase = objDb.GetTable("USP_login", htIn);

            if (dtbase.Rows.Count > 0)
            {
                ApiBaseUrl = dtbase.Rows[0]["ApiBaseUrl"].ToString();
            }
            else
            {
                ApiBaseUrl = string.Empty;
            }


            objDb = null;
            htIn = null;
            dtbase = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Expired-certificate report: uses only the first date field, relabelled as a cutoff, along
    /// with a branch. The end date and admission numbers are hidden.
    /// </summary>
    protected void rbExpiredCertificate_CheckedChanged(object sender, System.EventArgs e)
    {
        rbWOFY.Visible = false;
        rbOFY.Visible = false;
        lblWOFY.Visible = false;
        lblOFY.Visible = false;
        lblCriteria1.Visible = false;
        ddlCriteria1.Visible = false;
        lblFilter1.Visible = false;
        ddlFilter1.Visible = false;
        lblFromDate.Visible = true;
        txtFromDate.Visible = true;
        lblToDate.Visible = false;
        txtToDate.Visible = false;
        rbDropout.Visible = false;
        rbLeaving.Visible = false;
        rbCancel.Visible = false;
        rbFront.Visible = false;
        rbBack.Visible = false;
        // This label text remains until another handler resets it. The class-section handler does
        // not reset it, so it can keep showing this text.
        lblFromDate.Text = "Expired Till Date";
        lblAdmissionNo.Visible = false;
        txtAdmissionNo.Visible = false;
        lblToAdmissionNo.Visible = false;
        txtToAdmissionNo.Visible = false;
        lblEmp.Visible = false;
        ddlEmployee.Visible = false;
        ddlBranch.Visible = true;
        rbListOne.Visible = false;
        rbListTwo.Visible = false;
        lblBranch.Visible = true;
        chkCancel.Visible = false;
        chkNormal.Visible = false;
        chkLeaving.Visible = false;
        chkDropout.Visible = false;
        lblchkFromdate.Visible = false;
        chkFromdate.Visible = false;
        chkissueDatewise.Visible = false;
        chkLeavingDatewise.Visible = false;

    }
}
