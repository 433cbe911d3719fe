/*
 * Shows a parent the feedback questions for a chosen feedback group and saves the answers. On
 * first load it fills the group, subject and teacher drop-downs and three grids (descriptive,
 * rating, yes/no) through the web service client. Each call passes an "Identity" key that picks
 * the branch of USP_FeedBacks to run. Changing the group rebinds all three grids, and it shows the
 * subject and teacher lists only when the group's text contains "faculty". Saving collects one row
 * per question from the three grids into a DataTable and sends it, along with session and
 * drop-down values, to USP_FeedBacks over MySqlConnector through FeeGetExecuteQuery. The session
 * must hold AdmissionNo, AdmissionID, SemesterID and FY for the loaders and the save to work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySqlConnector;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Parent_Default : System.Web.UI.Page
{
    #region [Global Variables]
    /// <summary>
    /// Filled by GetInstututionType with the BranchType value returned for the current branch.
    /// </summary>
    string Branchtype = string.Empty;
    private object _cmd;
    MySqlConnection _con;
    /// <summary>
    /// _cmdd, _conn and result are working state for FeeGetExecuteQuery. Because they are fields
    /// and not locals, each call overwrites them, and that method's finally block closes the
    /// connection, disposes the command and clears result.
    /// </summary>
    MySqlCommand _cmdd;
    MySqlConnection _conn;
    DataTable result;
    #endregion [Global Variables]

    #region [PageLoad]
    /// <summary>
    /// A missing or empty AdmissionNo in session sends the user to the parent login page. Any
    /// exception thrown while binding on first load does the same, so a failed lookup also looks
    /// like a logout. Passing false to Redirect lets the page lifecycle finish instead of ending
    /// the response with a thread abort.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["AdmissionNo"] != null && Session["AdmissionNo"].ToString() != "")
            {
                // Binding only on the first request keeps the user's selections and typed answers,
                // which postbacks restore from view state.
                if (!IsPostBack)
                {
                    // Session["firstname"].ToString() throws when the key is absent, which lands
                    // in the catch and redirects. Convert.ToString turns a missing BranchName into
                    // an empty string instead.
                    lblStudentName.Text = Session["firstname"].ToString();
                    lblSchoolName.Text = Convert.ToString(Session["BranchName"]);

                    // BindFeedGroup must run before the three grid loaders, because they pass
                    // ddlFeedGroup.SelectedValue as GroupID. On first load that value is the "0"
                    // placeholder, or an empty string when no groups came back.
                    BindFeedGroup();

                    GenerateForm("Descriptive");
                    GenerateForm("Rating");
                    GenerateForm("OptionSelect");

                    bindSubject();
                    // Teachers are first loaded with SubjectID 0, before any subject is chosen;
                    // choosing the subject placeholder later reloads the same list.
                    bindTeacher(0);
                    // Each loader writes ViewState["CountRecord"], so with this order the value
                    // from the yes/no grid is the one that remains.
                    Descriptive();
                    Rate();
                    YesNO();
                    GetInstututionType();
                    // Both lists start hidden; ddlFeedGroup_SelectedIndexChanged shows them for
                    // faculty groups. GetInstututionType separately toggles the surrounding
                    // divSubjectTeahcer panel.
                    ddlSubject.Visible = false;
                    ddlTeacher.Visible = false;
                }
            }
            else
            {
                Response.Redirect("../Parent/Login.aspx", false);
            }
        }
        catch
        {
            Response.Redirect("../Parent/Login.aspx", false);
        }
    }
    #endregion [PageLoad]

    #region [FeedbackManageForm]
    /// <summary>
    /// Builds the control for one feedback type: a 4-row by 40-column multi-line text box, five
    /// radio buttons in group "Rating" labelled 1 to 5, or a drop-down with Yes (value "1") and NO
    /// (value "2"). A type string that matches none of the three does nothing.
    /// </summary>
    private void GenerateForm(string feedbackType)
    {
        if (feedbackType == "Descriptive")
        {
            TextBox txtBox = new TextBox();
            txtBox.ID = "txtDescription";
            txtBox.TextMode = TextBoxMode.MultiLine;
            txtBox.Rows = 4;
            txtBox.Columns = 40;
        }
        else if (feedbackType == "Rating")
        {
            for (int i = 1; i <= 5; i++)
            {
                RadioButton radioBtn = new RadioButton();
                radioBtn.ID = "rbtnRating" + i;
                radioBtn.GroupName = "Rating";
                radioBtn.Text = i.ToString();
            }
        }
        else if (feedbackType == "OptionSelect")
        {
            DropDownList dropdown = new DropDownList();
            dropdown.ID = "ddlOptions";
            dropdown.Items.Add(new ListItem("Yes", "1"));
            dropdown.Items.Add(new ListItem("NO", "2"));
        }
    }
    #endregion [FeedbackManageForm]

    #region [SubmitButtonClickMethods]
    /// <summary>
    /// Acts only when the button text is "Save". It builds one DataTable with a row for each
    /// question from the three grids, then calls USP_FeedBacks with Identity InsertFeedBackAns. Any
    /// exception ends the handler and shows its message in lblMsg.
    /// </summary>
    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnsubmit.Text.Trim() == "Save")
            {
                WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
                System.Collections.Hashtable _hashtable1;
                _hashtable1 = new System.Collections.Hashtable();
                System.Data.DataTable dttbl;
                dttbl = new System.Data.DataTable();
                // The table name and the three column names form the row shape that the stored
                // procedure receives as JSON. QuestionID and AdmidEmpID are int columns, so the
                // strings assigned below are converted on assignment, and a non-numeric value
                // throws into the catch.
                dttbl.TableName = "UDTAble_Feedbackdetails";
                dttbl.Columns.Add("QuestionID", typeof(int));
                dttbl.Columns.Add("FeedBack", typeof(string));
                dttbl.Columns.Add("AdmidEmpID", typeof(int));

                //To Declare All the Variables to be Used
                HiddenField hdnQesID;
                TextBox txtDes;
                string strQesID, strDescription;
                // Descriptive grid: a row is skipped when either its QesId hidden field or its
                // txtDescription box is missing. An empty answer still produces a row with an
                // empty FeedBack.
                foreach (GridViewRow row in grdEventShow.Rows)
                {
                    hdnQesID = (HiddenField)row.FindControl("QesId");
                    txtDes = (TextBox)row.FindControl("txtDescription");

                    if (hdnQesID != null && txtDes != null)
                    {
                        strQesID = hdnQesID.Value.ToString();
                        strDescription = txtDes.Text;
                        var newRow = dttbl.NewRow();
                        newRow["QuestionID"] = strQesID;
                        newRow["FeedBack"] = strDescription;
                        newRow["AdmidEmpID"] = Session["AdmissionID"].ToString();
                        dttbl.Rows.Add(newRow);
                    }
                }

                // Loop through the rating GridView (grdEventShow1) rows
                HiddenField hdnRadioButton;
                RadioButton rdoBtn1, rdoBtn2, rdoBtn3, rdoBtn4, rdoBtn5;
                string strRadioQesID, strRadSelRdoBtnText;
                foreach (GridViewRow row in grdEventShow1.Rows)
                {
                    // Rating grid: only the QuesRadiobutton field is required. The buttons are
                    // tested in order 1 to 5 and the first checked one wins; with none checked,
                    // FeedBack is stored as an empty string. Example: Radiobutton3 checked with
                    // text "3" gives FeedBack "3".
                    hdnRadioButton = (HiddenField)row.FindControl("QuesRadiobutton");
                    rdoBtn1 = (RadioButton)row.FindControl("Radiobutton1");
                    rdoBtn2 = (RadioButton)row.FindControl("Radiobutton2");
                    rdoBtn3 = (RadioButton)row.FindControl("Radiobutton3");
                    rdoBtn4 = (RadioButton)row.FindControl("Radiobutton4");
                    rdoBtn5 = (RadioButton)row.FindControl("Radiobutton5");

                    if (hdnRadioButton != null)
                    {
                        strRadioQesID = hdnRadioButton.Value.ToString();
                        strRadSelRdoBtnText = string.Empty;

                        // Check which RadioButton is selected and assign its text to strRadSelRdoBtnText
                        if (rdoBtn1 != null && rdoBtn1.Checked)
                        {
                            strRadSelRdoBtnText = rdoBtn1.Text;
                        }
                        else if (rdoBtn2 != null && rdoBtn2.Checked)
                        {
                            strRadSelRdoBtnText = rdoBtn2.Text;
                        }
                        else if (rdoBtn3 != null && rdoBtn3.Checked)
                        {
                            strRadSelRdoBtnText = rdoBtn3.Text;
                        }
                        else if (rdoBtn4 != null && rdoBtn4.Checked)
                        {
                            strRadSelRdoBtnText = rdoBtn4.Text;
                        }
                        else if (rdoBtn5 != null && rdoBtn5.Checked)
                        {
                            strRadSelRdoBtnText = rdoBtn5.Text;
                        }

                        //Add a new row to dttbl
                        var newRow = dttbl.NewRow();
                        newRow["QuestionID"] = strRadioQesID;
                        newRow["FeedBack"] = strRadSelRdoBtnText;
                        newRow["AdmidEmpID"] = Session["AdmissionID"].ToString();
                        dttbl.Rows.Add(newRow);
                    }
                }

                // Loop through the yes/no GridView (grdEventShow2) rows
                HiddenField hdnQuesYesNo;
                RadioButton rdEventShowrdyes, rdEventShowrdno;
                TextBox txtYesNoDes;
                string strYesQesID, strYesNo, strFullYesdes;
                foreach (GridViewRow row in grdEventShow2.Rows)
                {
                    hdnQuesYesNo = (HiddenField)row.FindControl("QuesYesNo");
                    rdEventShowrdyes = (RadioButton)row.FindControl("rdEventShowrdyes");
                    rdEventShowrdno = (RadioButton)row.FindControl("rdEventShowrdno");
                    txtYesNoDes = (TextBox)row.FindControl("txtDes");
                    if (hdnQuesYesNo != null)
                    {
                        strYesQesID = hdnQuesYesNo.Value.ToString();
                        strYesNo = string.Empty;

                        // Determine which RadioButton is selected
                        if (rdEventShowrdyes != null && rdEventShowrdyes.Checked)
                        {
                            strYesNo = rdEventShowrdyes.Text;
                        }
                        else if (rdEventShowrdno != null && rdEventShowrdno.Checked)
                        {
                            strYesNo = rdEventShowrdno.Text;
                        }
                        // Joins the choice and the comment. "Yes" plus "late bus" gives "Yes, late
                        // bus". "Yes" with an empty comment gives "Yes, ", which trims to "Yes,"
                        // and then loses the comma to become "Yes". No choice and no comment gives
                        // ", ", which becomes "". No choice with comment "x" stays ", x".
                        strFullYesdes = strYesNo + ", " + txtYesNoDes.Text;
                        if (strFullYesdes.Trim().EndsWith(","))
                        {
                            // Remove works on the trimmed string, so trailing spaces are dropped
                            // as well as the comma.
                            strFullYesdes = strFullYesdes.Trim().Remove(strFullYesdes.Trim().Length - 1);
                        }
                        //Add a new row to dttbl
                        var newRow = dttbl.NewRow();
                        newRow["QuestionID"] = strYesQesID;
                        newRow["FeedBack"] = strFullYesdes;
                        newRow["AdmidEmpID"] = Session["AdmissionID"].ToString();
                        dttbl.Rows.Add(newRow);
                    }
                }

                // The hashtable keys become the stored procedure's parameter names in
                // FeeGetExecuteQuery.
                _hashtable1.Add("UserID", Session["AdmissionID"]);
                _hashtable1.Add("SemesterID", Session["SemesterID"].ToString());
                // TeacherID and SubjectID are sent even when their lists are hidden. After a
                // non-faculty group resets them, each DropDownList reports its first item, the "0"
                // placeholder, so 0 is sent for both.
                _hashtable1.Add("TeacherID", ddlTeacher.SelectedValue);
                _hashtable1.Add("SubjectID", ddlSubject.SelectedValue);
                _hashtable1.Add("GroupID", ddlFeedGroup.SelectedValue);
                _hashtable1.Add("UserType", "P");
                // The DataTable itself is stored as the value; FeeGetExecuteQuery converts it to
                // JSON before binding it.
                _hashtable1.Add("UDT_FeedbackDetails", dttbl);
                _hashtable1.Add("Identity", "InsertFeedBackAns");
                // The procedure's reply is expected to carry the text for the user in a "msg"
                // column of its first row.
                DataTable cc = FeeGetExecuteQuery("USP_FeedBacks", _hashtable1);
                {
                    // When a reply row exists, the message is shown in lblMsg and also raised as a
                    // browser alert, after which the browser navigates to
                    // /Parent/feedbackform.aspx.
                    if (cc.Rows.Count > 0)
                    {
                        lblMsg.Text = cc.Rows[0]["msg"].ToString();

                        // Alert and redirect on the client side
                        string msg = Server.HtmlEncode(cc.Rows[0]["msg"].ToString());
                        string script = "<script type='text/javascript'>" +
                                        "alert('" + msg + "'); " +
                                        "window.location.href = '/Parent/feedbackform.aspx';" +
                                        "</script>";
                        // Both branches register under the key "AlertRedirect", and ClientScript
                        // emits only one startup script per type and key in a response.
                        ClientScript.RegisterStartupScript(this.GetType(), "AlertRedirect", script);
                    }
                    else
                    {
                        lblMsg.Text = cc.Rows[0]["msg"].ToString();
                        string msg = Server.HtmlEncode(cc.Rows[0]["msg"].ToString());
                        string script = "<script type='text/javascript'>" +
                                        "alert('" + msg + "');" +
                                        "</script>";
                        ClientScript.RegisterStartupScript(this.GetType(), "AlertRedirect", script);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Runs the stored procedure named by qry, adding each hashtable entry as a parameter named by
    /// its key. It fills a new DataTable and sets that table's TableName to its row count as text,
    /// so 3 rows gives "3". Each call opens its own connection from "myConnectionString". On any
    /// exception it returns the result field: null if the failure came before that field was
    /// assigned, otherwise the table as far as it had been filled.
    /// </summary>
    public DataTable FeeGetExecuteQuery(string qry, System.Collections.Hashtable values)
    {
        try
        {
            string conn = System.Configuration.ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;
            _conn = new MySqlConnection(conn);

            System.Collections.ICollection keyColl;
            keyColl = values.Keys;
            _cmdd = new MySqlCommand(qry, _conn);
            _conn.Open();
            _cmdd.CommandType = CommandType.StoredProcedure;
            // The timeout is in seconds, so 14000 allows close to four hours for the procedure.
            _cmdd.CommandTimeout = 14000;
            foreach (string key in keyColl)
            {
                // A table-valued parameter goes to MariaDB as a JSON array of its rows (read with JSON_TABLE).
                _cmdd.Parameters.AddWithValue(key, values[key] is DataTable ? BusinessLayer.BusinessImplementation.SmsBusiness.TableAsJson((DataTable)values[key]) : values[key]);
            }
            BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(_cmdd);
            MySqlDataAdapter dataAdapter = new MySqlDataAdapter(_cmdd);
            result = new DataTable();
            dataAdapter.Fill(result);
            _conn.Close();
            int i;
            i = result.Rows.Count;
            result.TableName = i.ToString();
            return result;
        }
        catch
        {
            return result;
        }
        finally
        {
            // The finally block runs after the return value has been captured, so clearing result
            // does not affect the caller. It only makes the next call start from null.
            _conn.Close();
            _cmdd.Dispose();
            result = null;
        }
    }
    #endregion [SubmitButtonClickMethods]

    #region [Get All Ans Feedback Tickets]
    /// <summary>
    /// Loads the descriptive questions for the selected group (Identity "Descriptive") into
    /// grdEventShow, and hides the grid when none come back. The first row's "count" goes into
    /// ViewState["CountRecord"], which Rate and YesNO also write, so the loader called last decides
    /// its value. Exceptions are swallowed and leave the grid as it was.
    /// </summary>
    private void Descriptive()
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "Descriptive");
            _hashtable1.Add("GroupID", ddlFeedGroup.SelectedValue);
            dttbl = _branchFascade.GetTable("USP_FeedBacks", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                grdEventShow.DataSource = dttbl;
                grdEventShow.DataBind();
                ViewState["CountRecord"] = dttbl.Rows[0]["count"];
                grdEventShow.Visible = true;
            }
            else
            {
                grdEventShow.DataSource = dttbl;
                grdEventShow.DataBind();
                ViewState["CountRecord"] = 0;
                grdEventShow.Visible = false;
            }
            _branchFascade = null;
            _hashtable1 = null;
            dttbl = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Same pattern as Descriptive but with Identity "Rate", bound to grdEventShow1.
    /// SubmitButton_Click reads that grid's rows through the QuesRadiobutton field and the
    /// Radiobutton1 to Radiobutton5 controls.
    /// </summary>
    private void Rate()
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "Rate");
            _hashtable1.Add("GroupID", ddlFeedGroup.SelectedValue);
            dttbl = _branchFascade.GetTable("USP_FeedBacks", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                grdEventShow1.DataSource = dttbl;
                grdEventShow1.DataBind();
                ViewState["CountRecord"] = dttbl.Rows[0]["count"];
                grdEventShow1.Visible = true;
            }
            else
            {
                grdEventShow1.DataSource = dttbl;
                grdEventShow1.DataBind();
                ViewState["CountRecord"] = 0;
                grdEventShow1.Visible = false;
            }
            _branchFascade = null;
            _hashtable1 = null;
            dttbl = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Same pattern with Identity "YesNo", bound to grdEventShow2. The save reads its QuesYesNo
    /// field, its two radio buttons and its txtDes box.
    /// </summary>
    private void YesNO()
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "YesNo");
            _hashtable1.Add("GroupID", ddlFeedGroup.SelectedValue);
            dttbl = _branchFascade.GetTable("USP_FeedBacks", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                grdEventShow2.DataSource = dttbl;
                grdEventShow2.DataBind();
                ViewState["CountRecord"] = dttbl.Rows[0]["count"];
                grdEventShow2.Visible = true;
            }
            else
            {
                grdEventShow2.DataSource = dttbl;
                grdEventShow2.DataBind();
                ViewState["CountRecord"] = 0;
                grdEventShow2.Visible = false;
            }
            _branchFascade = null;
            _hashtable1 = null;
            dttbl = null;
        }
        catch (Exception ex)
        {
        }
    }
    #endregion End Get All Ans Feedback Tickets

    #region [DropdownBinding]
    /// <summary>
    /// Loads the teachers for the session's FY, AdmissionID and SemesterID and the given subject.
    /// In both branches it puts "--Select Teacher--" with ID "0" at index 0. The returned table
    /// must carry Name and ID columns even when it is empty; otherwise filling the placeholder
    /// throws, the exception is swallowed and the list keeps its old items.
    /// </summary>
    private void bindTeacher(int SubjectID)
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "bindFeedbackTeacher");
            _hashtable1.Add("FY", Session["FY"]);
            _hashtable1.Add("AID", Session["AdmissionID"]);
            _hashtable1.Add("SemesterID", Session["SemesterID"]);
            _hashtable1.Add("SubjectID", SubjectID);
            dttbl = _branchFascade.GetTable("USP_FeedBacks", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                System.Data.DataRow row;
                row = dttbl.NewRow();
                row["Name"] = "--Select Teacher--";
                row["ID"] = "0";
                dttbl.Rows.InsertAt(row, 0);
                ddlTeacher.DataSource = dttbl;
                ddlTeacher.DataTextField = "Name";
                ddlTeacher.DataValueField = "ID";
                ddlTeacher.DataBind();
            }
            else
            {
                System.Data.DataRow row;
                row = dttbl.NewRow();
                row["Name"] = "--Select Teacher--";
                row["ID"] = "0";
                dttbl.Rows.InsertAt(row, 0);
                ddlTeacher.DataSource = dttbl;
                ddlTeacher.DataTextField = "Name";
                ddlTeacher.DataValueField = "ID";
                ddlTeacher.DataBind();
            }
            _branchFascade = null;
            _hashtable1 = null;
            dttbl = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Fills the group list, with "--Select Type--" and ID "0" first. When no groups come back,
    /// DataSource is set to null, so the placeholder row is built but never shown and the list
    /// binds with no items.
    /// </summary>
    private void BindFeedGroup()
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "BindFeedBackGroup");
            dttbl = _branchFascade.GetTable("USP_FeedBacks", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                System.Data.DataRow row;
                row = dttbl.NewRow();
                row["FullName"] = "--Select Type--";
                row["ID"] = "0";
                dttbl.Rows.InsertAt(row, 0);
                ddlFeedGroup.DataSource = dttbl;
                ddlFeedGroup.DataTextField = "FullName";
                ddlFeedGroup.DataValueField = "ID";
                ddlFeedGroup.DataBind();
            }
            else
            {
                System.Data.DataRow row;
                row = dttbl.NewRow();
                row["FullName"] = "--Select Type--";
                row["ID"] = "0";
                dttbl.Rows.InsertAt(row, 0);
                ddlFeedGroup.DataSource = null;
                ddlFeedGroup.DataTextField = "FullName";
                ddlFeedGroup.DataValueField = "ID";
                ddlFeedGroup.DataBind();
            }
            _branchFascade = null;
            _hashtable1 = null;
            dttbl = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Fills the subject list for the session's FY, SemesterID and AdmissionID, placing "--Select
    /// Subject--" with ID "0" first whether or not rows came back. A missing SemesterID makes
    /// ToString throw, and the empty catch then leaves the list unbound.
    /// </summary>
    private void bindSubject()
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "bindSubject");
            _hashtable1.Add("FY", Session["FY"]);
            _hashtable1.Add("SemesterID", Session["SemesterID"].ToString());
            _hashtable1.Add("AID", Session["AdmissionID"]);
            dttbl = _branchFascade.GetTable("USP_FeedBacks", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                System.Data.DataRow row;
                row = dttbl.NewRow();
                row["SubjectName"] = "--Select Subject--";
                row["ID"] = "0";
                dttbl.Rows.InsertAt(row, 0);
                ddlSubject.DataSource = dttbl;
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "ID";
                ddlSubject.DataBind();
            }
            else
            {
                System.Data.DataRow row;
                row = dttbl.NewRow();
                row["SubjectName"] = "--Select Subject--";
                row["ID"] = "0";
                dttbl.Rows.InsertAt(row, 0);
                ddlSubject.DataSource = dttbl;
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "ID";
                ddlSubject.DataBind();
            }
            _branchFascade = null;
            _hashtable1 = null;
            dttbl = null;
        }
        catch (Exception ex)
        {
        }
    }
    #endregion [DropdownBinding]

    #region [Events]
    /// <summary>
    /// Reloads teachers for the chosen subject; picking the placeholder reloads them with SubjectID
    /// 0.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        int TID = Convert.ToInt32(ddlSubject.SelectedValue);
        bindTeacher(TID);
    }
    /// <summary>
    /// Reads BranchType from the first row returned by USP_masterBindData (Identity GetBranchType)
    /// and copies it into hdnBranchType for the page. "School" hides the subject and teacher panel,
    /// "College" shows it, and any other value leaves the panel as the markup set it. This method
    /// has no try block, so a failure rises to Page_Load's catch and redirects to login.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
        System.Collections.Hashtable _hashtable1;
        _hashtable1 = new System.Collections.Hashtable();
        System.Data.DataTable dttbl;
        dttbl = new System.Data.DataTable();
        _hashtable1.Add("Identity", "GetBranchType");
        dttbl = _branchFascade.GetTable("USP_masterBindData", _hashtable1);
        if (dttbl.Rows.Count > 0)
        {
            Branchtype = dttbl.Rows[0]["BranchType"].ToString();
            hdnBranchType.Value = dttbl.Rows[0]["BranchType"].ToString();
            if (dttbl.Rows[0]["BranchType"].ToString() == "School")
            {
                divSubjectTeahcer.Visible = false;
            }
            else if (dttbl.Rows[0]["BranchType"].ToString() == "College")
            {
                divSubjectTeahcer.Visible = true;
            }
        }
    }
    /// <summary>
    /// Reloads the three grids for the new group. With this order, the Descriptive loader's count
    /// is the one left in CountRecord.
    /// </summary>
    protected void ddlFeedGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        Rate();
        YesNO();
        Descriptive();

        // Check if the selected text contains "Faculty"
        if (ddlFeedGroup.SelectedItem.Text.ToUpper().Contains("FACULTY"))
        {
            ddlSubject.Visible = true;
            ddlTeacher.Visible = true;
        }
        else
        {
            // Hide and reset the subject and teacher dropdowns
            ddlSubject.Visible = false;
            ddlTeacher.Visible = false;
            // Setting SelectedIndex to -1 clears the choice, so each DropDownList then reports its
            // first item, the "0" placeholder.
            ddlSubject.SelectedIndex = -1;
            ddlTeacher.SelectedIndex = -1;
        }
    }
    #endregion [Events]
}
