/*
 * Lists test questions in a paged, filterable grid and drives a popup form for adding or editing
 * one question, for a logged-in user. All data comes through the web service client's GetTable,
 * which takes a stored procedure name and a Hashtable of parameters whose "Identity" entry picks
 * the operation. Page_Load settles permissions once per visit into ViewState flags (UADD, UDELETE,
 * UEDIT, UPRINT, UVIEW), and later handlers compare these flags to the exact string "True". Paging
 * state is also kept in ViewState: PageNumber is the current page and CountRecord is the total
 * match count returned with each grid load, and the pager buttons use both.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

public partial class SchoolOnline_TitleQuestion : System.Web.UI.Page
{
    System.Globalization.CultureInfo cinfo = new System.Globalization.CultureInfo("hi-IN");
    /// <summary>
    /// Runs only for a logged-in session; anyone without Session["UserID"] is sent to the login
    /// page and the response ends there. Session["UserType"] must be set whenever UserID is,
    /// because it is read with ToString.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // Permissions, dropdowns and the first grid page are set up on the first request only;
            // on postbacks they come back from ViewState and the controls' own state.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Admins get every permission without asking the server, while ordinary users get
                // the flags that CheckPermission loads.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindSubjectNew();
                    BindGridView();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // UVIEW is always set by CheckPermission, either from the server or as
                    // "False", so this read has a value.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindSubjectNew();
                        BindGridView();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
                // The option controls start hidden on first load; after that only
                // ddlQuesType_SelectedIndexChanged and ddlOptions_SelectedIndexChanged change
                // their visibility.
                ddlOptions.Visible = false;
                lblOption.Visible = false;
                lblCorrectAns.Visible = false;
                
            }
         

        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #region Method
    /// <summary>
    /// Fills the popup's exam-title list with the titles of one subject, with a "Select"/0 row
    /// inserted first. It has no try/catch, so a service failure reaches the caller
    /// (ddlSubject_SelectedIndexChanged or GetData).
    /// </summary>
    private void BindExamTitleSubjectWise(string subjectid)
    {
        WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
        Hashtable htCol = new Hashtable();
        DataTable dt = new DataTable();
        htCol.Add("Identity", "ExamTitle");
        htCol.Add("TableName", "ExamTitle");
        htCol.Add("SubjectID", subjectid.ToString());
        dt = objData.GetTable("Usp_MasterBindData", htCol);
        // The placeholder is added after the fetch, so the returned table must contain ExamTitle
        // and ID columns. The value "0" is the same no-choice marker the search code tests for.
        DataRow dr = dt.NewRow();
        dr["ExamTitle"] = "Select";
        dr["ID"] = "0";
        dt.Rows.InsertAt(dr, 0);

        ddlExamTitle.DataTextField = "ExamTitle";
        ddlExamTitle.DataValueField = "ID";
        ddlExamTitle.DataSource = dt;
        ddlExamTitle.DataBind();
        objData = null;
        htCol = null;
        dt = null;
    }

    /// <summary>
    /// Same lookup as BindExamTitleSubjectWise but with SubjectID "0" instead of a chosen subject;
    /// it is used when the add form opens. Errors show as a browser alert.
    /// </summary>
    private void BindExamTitle()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "ExamTitle");
            htCol.Add("TableName", "ExamTitle");
            htCol.Add("SubjectID", "0");
            dt = objData.GetTable("Usp_MasterBindData", htCol);
            DataRow dr = dt.NewRow();
            dr["ExamTitle"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlExamTitle.DataTextField = "ExamTitle";
            ddlExamTitle.DataValueField = "ID";
            ddlExamTitle.DataSource = dt;
            ddlExamTitle.DataBind();
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads every subject into the popup's ddlSubject with a leading "Select"/0 row.
    /// BindSubjectNew runs the same query for the search bar's list.
    /// </summary>
    private void BindSubject()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "BindSubjectTitle");
            dt = objData.GetTable("Usp_MasterBindData", htCol);
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "ID";
            ddlSubject.DataSource = dt;
            ddlSubject.DataBind();
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Asks USP_login for this user's rights on the "Master 1 &amp; 2" menu, using the user name
    /// and password held in the session. The first returned row's flag columns are copied as
    /// strings. A boolean column turns into "True"/"False", which is what the checks elsewhere
    /// compare against.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "CheckPermission");
            htCol.Add("UserName", Session["UserName"]);
            htCol.Add("Password", Session["Password"]);
            htCol.Add("MenuName", "Master 1 & 2");
            dt = objData.GetTable("USP_login", htCol);
            if (dt.Rows.Count > 0)
            {
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception exp)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = exp.Message;
        }
    }
    #endregion

    #region PageIndexChanged

    /// <summary>
    /// Goes back one page. txtPageNo is cleared first so BindGridView takes the page from
    /// ViewState, and page 1 is the lower limit.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridView();
            }

        }
        catch (Exception exp)
        {
            lblSearchMeassage.Text = exp.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Divides the total record count by the current page number and rounds up, then moves
            // on only if the result is above 10. For example, CountRecord 25 on page 2 gives 12.5,
            // rounded to 13, so the page becomes 3; CountRecord 20 on page 2 gives exactly 10 and
            // the page stays.
            double dCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(dCount);

            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridView();
            }
        }
        catch (Exception exp)
        {
            lblSearchMeassage.Text = exp.Message;
        }
    }
    /// <summary>
    /// Jumps to the page typed into txtPageNo. Text that is not a number makes Convert.ToInt32
    /// throw, and the catch shows that message in lblSearchMeassage.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {

                // The page count assumes 10 rows per page. For example, 35 records gives 3.5,
                // rounded to 4, so pages 1 to 4 are accepted, and 5 is ignored with no message.
                double dCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(dCount);

                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty; ;
                    // BindGridView also reads txtPageNo directly, so the typed page is used both
                    // here and as the procedure's PageNumber parameter.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridView();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception exp)
        {
            lblSearchMeassage.Text = exp.Message;
        }
    }
    #endregion

    #region Button
    /// <summary>
    /// Opens the popup in add mode if UADD is "True". Both dropdowns are reloaded each time, so the
    /// form starts with fresh lists and the "Save" caption.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            BindSubject();
            BindExamTitle();
            btnSave.Text = "Save";
            lblMsg.Text = string.Empty;
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region GridView
    /// <summary>
    /// Handles the Edites and Deletes commands, where CommandArgument carries the record ID. For
    /// Edites, the ID is kept in ViewState["ID"] so it outlives the postback, and the popup opens
    /// filled with that record.
    /// </summary>
    protected void grdQuestionList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            BindGridView();

        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                // For Deletes, the delete runs only if the UDELETE flag is "True"; otherwise a
                // permission-denied overlay is shown.
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }


    /// <summary>
    /// Fills the popup with one question's data, in a set order. The subject list is bound first so
    /// SelectedValue can match. The exam titles for that subject are then bound before the saved
    /// title is chosen, because a DropDownList throws when given a value it does not hold.
    /// </summary>
    private void GetData(int ID)
    {
        BindSubject();
        WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
        Hashtable htCol = new Hashtable();
        DataTable dt = new DataTable();
        htCol.Add("ID", ID);
        htCol.Add("Identity", "GetData");
        dt = objData.GetTable("USP_OnlineCreateTestQuestion", htCol);
        if (dt.Rows.Count > 0)
        {
            ddlSubject.SelectedValue = dt.Rows[0]["SubjectID"].ToString();
            BindExamTitleSubjectWise(ddlSubject.SelectedValue);
            ddlExamTitle.SelectedValue = dt.Rows[0]["ExamTitleID"].ToString();
            txtQuestionDesc.Text = dt.Rows[0]["QuestionDesc"].ToString();

            // The "Update" caption marks the form as editing an existing record; btnReset_Click
            // and btnAddNew_Click set it back to "Save".
            btnSave.Text = "Update";
        }
        objData = null;
        htCol = null;
        dt = null;

    }
    #endregion


    #region ImageClick
    /// <summary>
    /// Hides the popup (light) and its backdrop (fade) and clears any message left in lblMsg.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    #endregion
    #region Functions

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message cannot break out of the
    /// alert string. Scripts registered with the same type and key "Confirmation" in one request
    /// are added only once.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string sMsg = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sMsg, true);
    }

    #endregion
    /// <summary>
    /// Shows the option count, option grid and answer row for "Objective" and hides them for
    /// "Subjective". Any other value leaves visibility as it was.
    /// </summary>
    protected void ddlQuesType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlQuesType.Text == "Objective")
        {
            ddlOptions.Visible = true;
            lblOption.Visible = true;
            GrdOptions.Visible = true;
            trOptAns.Visible = true;
            lblCorrectAns.Visible = false;
        }
        if (ddlQuesType.Text == "Subjective")
        {
            ddlOptions.Visible = false;
            lblOption.Visible = false;
            GrdOptions.Visible = false;
            trOptAns.Visible = false;
            lblCorrectAns.Visible=false;
        }
    }
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindExamTitleSubjectWise(ddlSubject.SelectedValue);
    }
    protected void ddlExamTitle_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Builds one grid row per option, numbered from 1 in the single HeaderTt column. The count is
    /// taken from the selected value, for example a value of 3 gives rows "1", "2", "3". Index 0,
    /// the prompt, gives an empty grid.
    /// </summary>
    protected void ddlOptions_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblCorrectAns.Visible = true;
        DataTable dt = new DataTable();
        DataRow drWD = null;
        dt.Columns.Add("HeaderTt");
        int rowCount = 0;
        if (ddlOptions.SelectedIndex > 0)
        {
            rowCount = Convert.ToInt32(ddlOptions.SelectedValue);
        }
        for (int i = 0; i < rowCount; i++)
        {
            drWD = dt.NewRow();
            drWD[0] = (i+1).ToString();

            dt.Rows.Add(drWD);
        }
        GrdOptions.DataSource = dt;
        GrdOptions.DataBind();
        // The answer radio buttons are chosen by the list position, not the value: index 1 shows
        // two buttons, index 2 shows three and index 3 shows all four. Any later index hides all
        // of them.
        if (ddlOptions.SelectedIndex > 0)
        {
            trOptAns.Visible = true;
            if (ddlOptions.SelectedIndex == 1)
            {
                rbtnOpt1.Visible = true;
                rbtnOpt2.Visible = true;
                rbtnOpt3.Visible = false;
                rbtnOpt4.Visible = false;
            }
            else if (ddlOptions.SelectedIndex == 2)
            {
                rbtnOpt1.Visible = true;
                rbtnOpt2.Visible = true;
                rbtnOpt3.Visible = true;
                rbtnOpt4.Visible = false;
            }
            else if (ddlOptions.SelectedIndex == 3)
            {
                rbtnOpt1.Visible = true;
                rbtnOpt2.Visible = true;
                rbtnOpt3.Visible = true;
                rbtnOpt4.Visible = true;
            }
            else
            {
                rbtnOpt1.Visible = false;
                rbtnOpt2.Visible = false;
                rbtnOpt3.Visible = false;
                rbtnOpt4.Visible = false;
            }
           
        }
        else
        {
            trOptAns.Visible = false;
        }


    }

    #region BindGribView
    /// <summary>
    /// Loads one page of questions with the current search filters. Placeholders become empty
    /// strings: subject "0" and type "Select" mean no filter. The type filter sends the item's
    /// display text rather than its value.
    /// </summary>
    private void BindGridView()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "GridBind");
            htCol.Add("SubjectID", ddlSubjectsearch.SelectedValue != "0" ? ddlSubjectsearch.SelectedValue : string.Empty);
            htCol.Add("QuesType", ddlTypeSearch.SelectedValue != "Select" ? ddlTypeSearch.SelectedItem.Text : string.Empty);
            htCol.Add("ExamTitle", txtTitle.Text.Trim());
            // A page number typed into txtPageNo takes priority over ViewState["PageNumber"]. This
            // is how btnGo_Click's jump reaches the procedure.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htCol.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htCol.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = objData.GetTable("USP_OnlineCreateTestQuestion", htCol);
            if (dt.Rows.Count > 0)
            {
                grdCreateQuestion.DataSource = dt;
                grdCreateQuestion.DataBind();
                // Each returned row carries the total match count in its "count" column. The first
                // row's value is shown and stored in CountRecord, which imgNext_Click and
                // btnGo_Click use for their limits.
                lblContentMessage.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so the grid clears, and the count is set to 0 so
                // the pager stops moving.
                grdCreateQuestion.DataSource = dt;
                grdCreateQuestion.DataBind();
                lblContentMessage.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception exp)
        {
            lblMsg.Text = exp.Message;
        }
    }
    #endregion

    #region GridView
    /// <summary>
    /// Handles row commands from the main grid; CommandArgument holds the record ID. Edites stores
    /// the ID and fills the popup through GetData, then rebinds the grid with the current filters
    /// and page. Deletes is checked against the UDELETE flag.
    /// </summary>
    protected void grdCreateQuestion_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Edites")
        {
            lblMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            BindGridView();

        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {

       
    }
    private void Delete(int ID)
    {
    }
    #endregion
    /// <summary>
    /// Clears the form and returns it to add mode by setting the caption back to "Save". The
    /// dropdown selections are left as they are.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblSearchMeassage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #region Reset
    /// <summary>
    /// Clears only the question text and marks and hides both message labels. Callers set the
    /// button caption themselves.
    /// </summary>
    private void Reset()
    {
       
        txtQuestionDesc.Text = string.Empty;
        txtMarks.Text = string.Empty;
        lblSearchMeassage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    /// <summary>
    /// Fills the search bar's subject list with a leading "Select"/0 row; BindGridView and the
    /// search handlers treat "0" as no subject filter.
    /// </summary>
    private void BindSubjectNew()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "BindSubjectTitle");
            dt = objData.GetTable("Usp_MasterBindData", htCol);
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlSubjectsearch.DataTextField = "SubjectName";
            ddlSubjectsearch.DataValueField = "ID";
            ddlSubjectsearch.DataSource = dt;
            ddlSubjectsearch.DataBind();
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Changing the subject filter sends the search back to page 1 and clears txtPageNo, so the
    /// page taken below always comes from ViewState, which is 1. Only the subject is sent; the type
    /// and title filters are not included here.
    /// </summary>
    protected void ddlSubjectsearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        try
        {
            string subjectsearch = string.Empty;

            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htCol.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htCol.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (ddlSubjectsearch.SelectedValue != "0")
            {
                subjectsearch = ddlSubjectsearch.SelectedValue;
            }
            htCol.Add("SubjectID", subjectsearch);
            dt = objData.GetTable("USP_OnlineCreateTestQuestion", htCol);
            if (dt.Rows.Count > 0)
            {
                grdCreateQuestion.DataSource = dt;
                grdCreateQuestion.DataBind();
                lblContentMessage.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdCreateQuestion.DataSource = dt;
                grdCreateQuestion.DataBind();
                lblContentMessage.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception exp)
        {
            lblSearchMeassage.Text = exp.Message;
        }
    }
    /// <summary>
    /// Runs a new search with all three filters from page 1. Placeholder selections and a blank
    /// title become empty strings, which the procedure receives as no filter.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        try
        {
            string subjectsearch = string.Empty;
            string type = string.Empty;
            string title = string.Empty;
            if (ddlSubjectsearch.SelectedValue != "0")
            {
                subjectsearch = ddlSubjectsearch.SelectedValue;
            }
            if (ddlTypeSearch.SelectedValue != "Select")
            {
                type = ddlTypeSearch.SelectedItem.Text;
            }
            if (txtTitle.Text.Trim() != "")
            {
                title = txtTitle.Text.Trim();
            }

            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable htCol = new Hashtable();
            DataTable dt = new DataTable();
            htCol.Add("Identity", "GridBind");
            htCol.Add("SubjectID", subjectsearch);
            htCol.Add("QuesType", type);
            htCol.Add("ExamTitle", title);

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htCol.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htCol.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The result handling matches BindGridView's: the grid is rebound, and the first row's
            // count, or 0 for no rows, updates both the label and CountRecord.
            dt = objData.GetTable("USP_OnlineCreateTestQuestion", htCol);
            if (dt.Rows.Count > 0)
            {
                grdCreateQuestion.DataSource = dt;
                grdCreateQuestion.DataBind();
                lblContentMessage.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdCreateQuestion.DataSource = dt;
                grdCreateQuestion.DataBind();
                lblContentMessage.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objData = null;
            htCol = null;
            dt = null;
        }
        catch (Exception exp)
        {
            lblSearchMeassage.Text = exp.Message;
        }
    }
}
