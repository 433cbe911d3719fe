/*
 * Reconfigures the student report wizard's filter area for the student history report. When the
 * radio button's checked state changes, the handler shows a date range, a branch selector and
 * three status checkboxes. It hides the controls used by other report choices, such as
 * admission-number fields, employee, criteria and filter lists, and several radio options.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Services;
using CustomDataClint;
using System.Web.Script.Services;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;

public partial class Reports_Student_StudentReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every CheckedChanged event without reading Checked, so the same layout is applied
    /// whether the change selected or cleared the button.
    /// </summary>
    protected void rbStdHistory_CheckedChanged(object sender, EventArgs e)
    {
        rbWOFY.Visible = false;
        // Resets the caption so the date field reads From Date whatever text it held before.
        lblFromDate.Text = "From Date";
        rbOFY.Visible = false;
        lblWOFY.Visible = false;
        lblOFY.Visible = false;
        lblFromDate.Visible = true;
        txtFromDate.Visible = true;
        lblToDate.Visible = true;
        txtToDate.Visible = true;
        lblAdmissionNo.Visible = false;
        txtAdmissionNo.Visible = false;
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
        // After this, the visible inputs for this report are branch, the two dates and the three
        // status checkboxes.
        ddlBranch.Visible = true;
        lblBranch.Visible = true;
        lblchkFromdate.Visible = false;
        chkFromdate.Visible = false;
        chkNormal.Visible = true;
        chkDropout.Visible = true;
        chkLeaving.Visible = true;
        chkissueDatewise.Visible = false;
        chkLeavingDatewise.Visible = false;
    }
}
