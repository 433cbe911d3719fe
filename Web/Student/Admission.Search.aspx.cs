/*
 * Code-behind for an admission search page: searching rebinds the main grid, and grid row commands
 * either open a popup to edit the chosen record or delete it. Edit and delete depend on state kept
 * in ViewState across postbacks, such as TableName, which picks the action buttons, and the
 * UDELETE permission flag. GetAPIEmail separately loads messaging settings from the web service
 * into ViewState.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Student_Admission : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    private void GetAPIEmail()
    {
        try
        {
            // Set to NO before the service call, so if the call throws or returns no rows,
            // SendEmail stays NO and the other keys stay unset.
            ViewState["SendEmail"] = "NO";
            WebService.SmsServicesClient Sc = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "GetAPIEmail");
            // The Identity entry is the only parameter sent to the stored procedure, and only the
            // first returned row is read.
            dt = Sc.GetTable("USP_mstMessageTemplate", hst);
            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                ViewState["SendEmail"] = dt.Rows[0]["SendEmail"].ToString();
                ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
            }
            Sc = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void BtnSearch_Click(object sender, EventArgs e)
    {
        BindMainGrid();
    }

    protected void GrdMainQuick_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            string recordId = e.CommandArgument.ToString();
            ViewState["ID"] = recordId;
            // Showing both elements opens the edit popup and its backdrop. The branch is copied
            // from the search filter and locked further down.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            ddlBranchID.SelectedValue = ddlSerachBranch.SelectedValue;
            // All four image boxes are reset to the placeholder before the record is loaded.
            imgFather.ImageUrl = "../img/upload-image.jpg";
            imgMother.ImageUrl = "../img/upload-image.jpg";
            imgGaurdian.ImageUrl = "../img/upload-image.jpg";
            imgStudent.ImageUrl = "../img/upload-image.jpg";
            GetData(Convert.ToInt32(recordId));
            BindStudentHistory();
            ddlBranchID.Enabled = false;
            lblMessage.Style.Add("display", "none");
            // Button visibility depends on the source table and the checked filter. The second
            // check in each branch overrides the first. For example, a Student row with rbLeaving
            // checked first shows Dropout, then hides Dropout, Cancel and Re-admit.
            if (ViewState["TableName"].ToString() == "Student")
            {
                if (rbDropout.Checked == true) { btnDropout.Visible = false; btnCancel.Visible = false; btnReAdmit.Visible = true; }
                else { btnDropout.Visible = true; btnReAdmit.Visible = false; }
                if (rbLeaving.Checked == true) { btnDropout.Visible = false; btnCancel.Visible = false; btnReAdmit.Visible = false; }
            }
            else if (ViewState["TableName"].ToString() == "Admission")
            {
                if (rbCancel.Checked == true) { btnDropout.Visible = false; btnCancel.Visible = false; btnReAdmit.Visible = true; }
                else { btnCancel.Visible = true; btnReAdmit.Visible = false; }
                if (rbAll.Checked == true) { btnDropout.Visible = false; btnCancel.Visible = false; btnReAdmit.Visible = false; }
            }
            // For the College institute type, both fee group lists are read-only.
            if (lblInstututeType.Value.ToString() == "College")
            {
                ddlCurFeeGroup.Enabled = false; ddlFeeGroup.Enabled = false;
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            // Deleting runs only when UDELETE in ViewState is the string True. Otherwise a
            // permission-denied overlay is shown.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string recordId = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(recordId));
            }
            else
            {
                lblSearchMeassage.Style.Add("display", "block");
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
    }
}
