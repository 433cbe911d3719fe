/*
 * Responds to postbacks on a student admission page. The two radio handlers rebind the history
 * grid that matches the selected search type, then queue a client script carrying the hidden tab
 * value. The print button redirects to a report viewer for the entered admission number, and the
 * normal radio handler rebinds the main grid.
 */
using AjaxControlToolkit;
using CrystalWizards.BLL;
using EntityLayer;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class Student_Admission : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void rbMarks_CheckedChanged(object sender, EventArgs e)
    {
        // When the dropdown holds any other value, neither grid is rebound, but the startup script
        // below still runs.
        if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUMMARY")
        {
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUBJECT")
        {
            BindSubjectResultHistory();
        }
        // The hidden tab text is escaped so that quotes in it cannot break the single-quoted
        // script argument.
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    protected void rbGrade_CheckedChanged(object sender, EventArgs e)
    {
        if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUMMARY")
        {
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUBJECT")
        {
            BindSubjectResultHistory();
        }
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    protected void btnPrintInfo_Click(object sender, EventArgs e)
    {
        // A blank or whitespace-only admission number makes the click do nothing.
        if (txtAdmissionNo.Text.ToString().Trim() != "" && txtAdmissionNo.Text.ToString().Trim() != null)
        {
            string hostUrl = HttpContext.Current.Request.Url.Authority;
            // Passing false keeps the current request from being aborted at once.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmissionInfo&BranchID=" + ddlBranchID.SelectedValue.ToString() + "&StuAdmnNo=" + txtAdmissionNo.Text.ToString().Trim(), false);
        }
    }

    protected void rbNormal_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
}
