/*
 * Lets the holder of the session's AdmissionID replace up to ten admission documents and reserve
 * library books or list the books issued to them. Each document handler uploads the chosen file
 * through FTPUpload, stores the returned path through a matching UpdateDocNPath call to
 * USP_Parent, and then calls Bindimages, which re-reads every document at once and sets which view
 * links, upload controls and edit buttons are visible. The library part writes and reads through
 * USP_libMstBook and USP_libTblBookIssue, with two radio-button handlers switching between the
 * reserved-book grid and the issued-book grid. Every stored-procedure call is keyed by
 * Session["AdmissionID"], and ViewState carries the selected row ID, the delete permission flag
 * and the issued-book count across postbacks.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Collections;
using System.Web;
using WebService;

public partial class parent_student : System.Web.UI.Page
{
    CultureInfo cinfo = new System.Globalization.CultureInfo("hi-IN");  //gets the Culture Info for the Hindi-India translation
    string TList = string.Empty;
    private DataTable dt2 = new DataTable();
    #region Global_Variables

    string Branchtype = string.Empty;

    #endregion

    /// <summary>
    /// Replaces the 10th-mark-sheet document (Doc2); the same upload-then-update pattern repeats
    /// for Doc3 through Doc10 below. With no file chosen, nothing is uploaded or stored and the
    /// page redraws with the upload control and button shown.
    /// </summary>
    protected void editTenMark_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc2;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            // FTPUpload runs first and its return value becomes the stored path. The
            // Session["AdmissionID"].ToString() argument is evaluated only after the upload, so a
            // missing session value throws a NullReferenceException after the file has already
            // been sent.
            filename = FTPUpload("Doc2");
            UpdateDoc2Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        // These visibility settings are only the fallback state; Bindimages runs afterwards and
        // hides the upload control again when a Doc2 row exists, so with no file chosen the
        // upload control and button are shown again after it.
        file_Doc2.Visible = true;
        viewTenMark.Visible = false;
        editTenMark.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc2.Visible = true;
            editTenMark.Visible = true;
        }

        // Every upload handler registers this script with the same type and the key "function".
        // ScriptManager emits a startup script only once per type and key in a response, and it
        // runs on the client after the page loads.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Writes the new Doc2 location through USP_Parent with Identity "UpdateDocument". Only the
    /// hashtable key changes across the UpdateDocNPath methods ("D2url" here, up to "D10url"), so
    /// that key picks which document slot the procedure updates. AdmissionID is read from the
    /// session.
    /// </summary>
    private void UpdateDoc2Path(string admissionID, string D2url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D2url", D2url);
        // Convert.ToInt32 turns a null result into 0. The message is shown only for a positive
        // value, so a zero or negative result leaves the page with no confirmation at all.
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }
    }

    /// <summary>
    /// Same upload, store and redraw flow as editTenMark_Click, but for Doc3. Bindimages takes this
    /// document's state from result table 2.
    /// </summary>
    protected void editTwel_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc3;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc3");
            UpdateDoc3Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc3.Visible = true;
        viewTwel.Visible = false;
        editTwel.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc3.Visible = true;
            editTwel.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }


    /// <summary>
    /// Stores the Doc3 path under the "D3url" key. Success is judged the same way as in
    /// UpdateDoc2Path.
    /// </summary>
    private void UpdateDoc3Path(string admissionID, string D3url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();

        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D3url", D3url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }


    /// <summary>
    /// Same flow for Doc4. Bindimages reads its row from result table 3, so a stored Diploma path
    /// shows viewDiploma and hides file_Doc4.
    /// </summary>
    protected void editDiploma_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc4;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc4");
            UpdateDoc4Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc4.Visible = true;
        viewDiploma.Visible = false;
        editDiploma.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc4.Visible = true;
            editDiploma.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc4 path under the "D4url" key through the shared "UpdateDocument" identity.
    /// </summary>
    private void UpdateDoc4Path(string admissionID, string D4url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D4url", D4url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }
  


    /// <summary>
    /// Same flow for Doc5, whose row Bindimages reads from result table 4.
    /// </summary>
    protected void editGrad_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc5;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc5");
            UpdateDoc5Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc5.Visible = true;
        viewGrad.Visible = false;
        editGrad.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc5.Visible = true;
            editGrad.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc5 path under the "D5url" key.
    /// </summary>
    private void UpdateDoc5Path(string admissionID, string D5url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D5url", D5url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }
 

    /// <summary>
    /// Same flow for Doc6, whose row Bindimages reads from result table 5.
    /// </summary>
    protected void editMC_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc6;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc6");
            UpdateDoc6Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc6.Visible = true;
        viewMC.Visible = false;
        editMC.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc6.Visible = true;
            editMC.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc6 path under the "D6url" key.
    /// </summary>
    private void UpdateDoc6Path(string admissionID, string D6url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D6url", D6url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }
 

    /// <summary>
    /// Same flow for Doc7, whose row Bindimages reads from result table 6.
    /// </summary>
    protected void editCC_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc7;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc7");
            UpdateDoc7Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc7.Visible = true;
        viewCC.Visible = false;
        editCC.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc7.Visible = true;
            editCC.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc7 path under the "D7url" key.
    /// </summary>
    private void UpdateDoc7Path(string admissionID, string D7url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D7url", D7url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }


    /// <summary>
    /// Same flow for Doc8, whose row Bindimages reads from result table 7.
    /// </summary>
    protected void editAadhaar_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc8;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc8");
            UpdateDoc8Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc8.Visible = true;
        viewAadhaar.Visible = false;
        editAadhaar.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc8.Visible = true;
            editAadhaar.Visible = true;
        }
      
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc8 path under the "D8url" key.
    /// </summary>
    private void UpdateDoc8Path(string admissionID, string D8url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D8url", D8url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }
    /// <summary>
    /// Same flow for Doc9, whose row Bindimages reads from result table 8.
    /// </summary>
    protected void editaddressproof1_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc9;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc9");
            UpdateDoc9Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc9.Visible = true;
        viewaddressproof1.Visible = false;
        editaddressproof1.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc9.Visible = true;
            editaddressproof1.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc9 path under the "D9url" key.
    /// </summary>
    private void UpdateDoc9Path(string admissionID, string D9url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D9url", D9url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }

    /// <summary>
    /// Same flow for Doc10, whose row Bindimages reads from result table 9, the last one it reads.
    /// </summary>
    protected void editaddressproof2_Click(object sender, EventArgs e)
    {
        FileUpload fileupload = file_Doc10;
        string filename = null;
        if (fileupload.HasFile && fileupload.PostedFile != null)
        {
            filename = FTPUpload("Doc10");
            UpdateDoc10Path(Session["AdmissionID"].ToString(), filename);
        }
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc10.Visible = true;
        viewaddressproof2.Visible = false;
        editaddressproof2.Visible = false;
        Bindimages();
        if (filename == null)
        {
            file_Doc10.Visible = true;
            editaddressproof2.Visible = true;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Stores the Doc10 path under the "D10url" key.
    /// </summary>
    private void UpdateDoc10Path(string admissionID, string D10url)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt1 = new DataTable();
        ht.Add("Identity", "UpdateDocument");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        ht.Add("D10url", D10url);
        int i = Convert.ToInt32(obj.GetExecuteQuery("USP_Parent", ht));
        if (i > 0)
        {
            ShowMessage("Submit Successfully.");
        }

    }

    /// <summary>
    /// Fetches every document for the session's AdmissionID in one USP_Parent call with Identity
    /// "image" and reads ten result tables by position. Table k holds the entry for Doc(k+1): table
    /// 0 drives viewSign and file_Doc1, table 1 drives viewTenMark and file_Doc2, and so on up to
    /// table 9 for viewaddressproof2 and file_Doc10. A result with fewer than ten tables makes the
    /// Tables indexer throw.
    /// </summary>
    private void Bindimages()
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet dt = new DataSet();
        ht.Add("Identity", "image");
        ht.Add("AdmissionID", Session["AdmissionID"]);
        dt = obj.GetDataset("USP_Parent", ht);
        if (dt.Tables[0].Rows.Count > 0)
        {
            // Only the first row's DPhoto value becomes the link target, so any further rows in
            // the same table are ignored.
            viewSign.NavigateUrl = dt.Tables[0].Rows[0]["DPhoto"].ToString();
            file_Doc1.Visible = false;
            viewSign.Visible = true;
            editSign.Visible = false;

        }
        else
        {
            // With no row, only the link is hidden. file_Doc1 and editSign keep the visibility
            // they already had, which is why the callers set the upload controls before calling
            // here.
            viewSign.Visible = false;

        }
        if (dt.Tables[1].Rows.Count > 0)
        {
            // Example: after editTenMark_Click stores a path, table 1 returns one row. viewTenMark
            // then points at its DPhoto and becomes visible, while file_Doc2 and editTenMark are
            // hidden.
            viewTenMark.NavigateUrl = dt.Tables[1].Rows[0]["DPhoto"].ToString();
            file_Doc2.Visible = false;
            viewTenMark.Visible = true;
            editTenMark.Visible = false;
        }
        else
        {
            viewTenMark.Visible = false;
        }
        if (dt.Tables[2].Rows.Count > 0)
        {
            viewTwel.NavigateUrl = dt.Tables[2].Rows[0]["DPhoto"].ToString();
            file_Doc3.Visible = false;
            viewTwel.Visible = true;
            editTwel.Visible = false;
        }
        else
        {
            viewTwel.Visible = false;
        }
        if (dt.Tables[3].Rows.Count > 0)
        {
            viewDiploma.NavigateUrl = dt.Tables[3].Rows[0]["DPhoto"].ToString();
            file_Doc4.Visible = false;
            viewDiploma.Visible = true;
            editDiploma.Visible = false;
        }
        else
        {
            viewDiploma.Visible = false;
        }
        if (dt.Tables[4].Rows.Count > 0)
        {
            viewGrad.NavigateUrl = dt.Tables[4].Rows[0]["DPhoto"].ToString();
            file_Doc5.Visible = false;
            viewGrad.Visible = true;
            editGrad.Visible = false;
        }
        else
        {
            viewGrad.Visible = false;
        }
        if (dt.Tables[5].Rows.Count > 0)
        {
            viewMC.NavigateUrl = dt.Tables[5].Rows[0]["DPhoto"].ToString();
            file_Doc6.Visible = false;
            viewMC.Visible = true;
            editMC.Visible = false;
        }
        else
        {
            viewMC.Visible = false;
        }
        if (dt.Tables[6].Rows.Count > 0)
        {
            viewCC.NavigateUrl = dt.Tables[6].Rows[0]["DPhoto"].ToString();
            file_Doc7.Visible = false;
            viewCC.Visible = true;
            editCC.Visible = false;
        }
        else
        {
            viewCC.Visible = false;
        }
        if (dt.Tables[7].Rows.Count > 0)
        {
            viewAadhaar.NavigateUrl = dt.Tables[7].Rows[0]["DPhoto"].ToString();
            file_Doc8.Visible = false;
            viewAadhaar.Visible = true;
            editAadhaar.Visible = false;
        }
        else
        {
            viewAadhaar.Visible = false;
        }
        if (dt.Tables[8].Rows.Count > 0)
        {
            viewaddressproof1.NavigateUrl = dt.Tables[8].Rows[0]["DPhoto"].ToString();
            file_Doc9.Visible = false;
            viewaddressproof1.Visible = true;
            editaddressproof1.Visible = false;
        }
        else
        {
            viewaddressproof1.Visible = false;
        }
        // Table 9 is the highest index read. A procedure change that reorders its result sets
        // would silently attach links to the wrong documents.
        if (dt.Tables[9].Rows.Count > 0)
        {
            viewaddressproof2.NavigateUrl = dt.Tables[9].Rows[0]["DPhoto"].ToString();
            file_Doc10.Visible = false;
            viewaddressproof2.Visible = true;
            editaddressproof2.Visible = false;
        }
        else
        {
            viewaddressproof2.Visible = false;
        }
    }

    /// <summary>
    /// Redirects only when AdmissionNo is present and non-empty. Otherwise the click does nothing
    /// and the page simply re-renders.
    /// </summary>
    protected void Feedbackform_Click(object sender, EventArgs e)
    {
        if (Session["AdmissionNo"] != null && Session["AdmissionNo"].ToString() != "")
        {
            Response.Redirect(@"/Parent/feedbackform.aspx");
        }
    }

    /// <summary>
    /// Handles two command names from the grid's row buttons. CommandArgument carries the row
    /// identifier in both cases.
    /// </summary>
    protected void grdAddBook_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblMessage.Style.Add("display", "none");
            String ID = e.CommandArgument.ToString();
            // The selected ID is kept in ViewState so that a later postback from the popup opened
            // here can still know which row was chosen.
            ViewState["ID"] = ID;
            // Div2 and fade are shown by setting CSS display to block rather than through Visible,
            // so they stay rendered and only the style decides whether they appear.
            Div2.Style.Add("display", "block");
            fade.Style.Add("display", "block");

        }
        if (e.CommandName == "Deletes")
        {
            // ViewState["UDELETE"] must have been set earlier in the page's life; if it is absent,
            // ToString throws. The check compares strings, so only the exact text "True" passes.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                String ID = e.CommandArgument.ToString();
            }
            else
            {
                // The denial is delivered as popup markup written into lblMessage rather than as
                // plain text.
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }


    /// <summary>
    /// lblMessage is made visible first, so whichever popup markup the branches below write into it
    /// is displayed.
    /// </summary>
    protected void btnReserve_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            // The reservation runs only while the button text is "Reserve". Any other text makes
            // the click a no-op apart from showing lblMessage.
            if (btnReserve.Text == "Reserve")
            {
                SmsServicesClient st = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "Reserve");
                ht.Add("BookTitle", txtBookname.Text.Trim());
                ht.Add("AuthorName", txtAuthor.Text.Trim());
                ht.Add("PublisherName", txtPublisher.Text.Trim());
                ht.Add("AdmissionID", Session["AdmissionID"]);
                // Title, author and publisher are trimmed before being sent, so entries differing
                // only by surrounding spaces reach the procedure as the same values.
                int val = Convert.ToInt32(st.GetExecuteQuery("USP_libMstBook", ht));
                if (val > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // The reserved-book grid is re-queried after a save so the new reservation
                    // appears without another request.
                    GridViewBookReserved();
                }
                else
                {
                    // Any non-positive result from USP_libMstBook is reported as an existing
                    // reservation. No other cause is distinguished.
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Book Already Reserved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                st = null;ht = null;
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the service call or the conversion end here, and their message text
            // is shown in red in the same label.
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    protected void ddlSemeter_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindSubject();
    }

    /// <summary>
    /// Loads the reservations for the session's AdmissionID from USP_libMstBook with Identity
    /// "GridViewBookReserved".
    /// </summary>
    private void GridViewBookReserved()
    {
        // Any exception is caught and ignored, so a failed call leaves the grid showing whatever
        // it was last bound to.
        try
        {
            SmsServicesClient st = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("AdmissionID", Session["AdmissionID"]);
            ht.Add("Identity", "GridViewBookReserved");

            dt = st.GetTable("USP_libMstBook", ht);
            if (dt.Rows.Count > 0)
            {
                GridViewBookReserve.DataSource = dt;
                GridViewBookReserve.DataBind();
            }
            else
            {
                // Binding a null source with no rows clears the grid, so rows from an earlier bind
                // do not linger.
                GridViewBookReserve.DataSource = null;
                GridViewBookReserve.DataBind();
            }
            st = null; ht = null;dt = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shows the reserved-book grid and hides the issued-book grid, re-querying reservations on
    /// every switch. The message labels are hidden so old popups do not reappear.
    /// </summary>
    protected void rbAll_CheckedChanged(object sender, EventArgs e)
    {
        
        GridViewBookReserved();
        Gridstudentissue.Visible = false;
        GridViewBookReserve.Visible = true;
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// The counterpart of rbAll_CheckedChanged: it re-queries and shows the issued-book grid and
    /// hides the reservation grid.
    /// </summary>
    protected void rbAvail_CheckedChanged(object sender, EventArgs e)
    {
        BindGridEmpStudentIssuedBook();
        Gridstudentissue.Visible = true;
        GridViewBookReserve.Visible = false;
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Lists books issued to the session's AdmissionID through USP_libTblBookIssue, passing IssueTo
    /// "Student" to select student issues.
    /// </summary>
    private void BindGridEmpStudentIssuedBook()
    {
        try
        {
            SmsServicesClient st = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindGridEmpStudentIssuedBook");
            ht.Add("AdmissionIDEmpID", Session["AdmissionID"]);
            ht.Add("IssueTo", "Student");
            dt = st.GetTable("USP_libTblBookIssue", ht);
            
            if (dt.Rows.Count > 0)
            {
                Gridstudentissue.DataSource = dt;
                Gridstudentissue.DataBind();
                // The total comes from the first row's "count" column, so the procedure returns
                // the count on each row. For example, three issued books give three rows each
                // carrying 3, and the label shows 3.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                // The count is kept in ViewState so later postbacks can read it without calling
                // the service again.
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Unlike GridViewBookReserved, the empty table itself is bound here, and the count
                // is forced to 0 in both the label and ViewState.
                Gridstudentissue.DataSource = dt;
                Gridstudentissue.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            st = null; ht = null; dt = null;
        }
        catch (Exception ex)
        {
            // Failures are reported in lblShowMsg rather than lblMessage, so they do not appear in
            // the popup area.
            lblShowMsg.Text = ex.Message;
        }
    }
}
