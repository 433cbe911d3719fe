using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The members of Student_Admission that the other pieces call but that came with none of them: the page's first
/// request (rights, the page's mode, the lists, the grid), the rights check, the class lists of a branch (BindClass,
/// BindClassADMNO, BindCopyClass), the streams of a program (BindStreamGropBase) and the delete of an admission.
/// </summary>
public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// The first request of a signed-in user (Page_Load). ViewState["TableName"] is the page's mode: "Admission"
    /// (new admissions; cancel / readmit) or, with ?value=Student, "Student" (the students; drop-out / readmit).
    /// </summary>
    private void LoadAdmissionPage()
    {
        ViewState["PageNumber"] = 1;
        ViewState["RadioButton"] = "";
        ViewState["TableName"] = Request.QueryString["value"] == "Student" ? "Student" : "Admission";
        lblPageName.Text = ViewState["TableName"].ToString();
        if (Session["UserType"].ToString().ToUpper() == "ADMIN")
        {
            ViewState["UADD"] = "True";
            ViewState["UDELETE"] = "True";
            ViewState["UEDIT"] = "True";
            ViewState["UPRINT"] = "True";
            ViewState["UVIEW"] = "True";
        }
        else
        {
            CheckPermission();
        }
        if (ViewState["UVIEW"].ToString() == "True")
        {
            AllContent.Visible = true;
            GetInstututionType();
            BindBranch();
            BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
            BindMasterList("Salute", ddlFather, ddlMother);
            BindMasterList("AdmissionCategory", ddlAdmissionCategory);
            BindMasterList("State", ddlState, ddlPState);
            BindCCity();
            BindPCity();
            BindMasterList("ClassGroup", ddlProgram, ddlCurProgram);
            BindMasterList("Stream", ddlStream, ddlCurStream);
            BindMasterList("Section", ddlSection, ddlCurSec, ddlSectionSearch);
            BindMasterList("Semester", ddlSmester, ddlCurSemester);
            BindMasterList("ConcCategory", ddlConcession, ddlCurConcession);
            BindMasterList("Community", ddlCommunityID);
            BindMasterList("Religion", ddlReligionID);
            BindMasterList("BloodGroup", ddlBloodGroupID);
            BindMasterList("Qualification", ddlFQualification, ddlMQualification);
            BindMasterList("Occupation", ddlFOccupation, ddlMOccupation);
            BindMasterList("Bank", ddlBank);
            BindDesignation();
            BindNationality();
            BindCategory();
            BindLanguage();
            BindPresentArea();
            BindHouse();
            BindClub();
            BindCaste();
            BindStandRoute();
            BindPickRoute();
            BindDropRoute();
            BindSchDriver();
            BindMonth();
            BindLivingWith();
            lblAdmitSession.Text = Session["FY"].ToString();
            lblCurSession.Text = Session["FY"].ToString();
            BindAdmidClassfeegroupid(Session["FY"].ToString());
            BindCurrentClassfeegroupid(Session["FY"].ToString());
            BindMasterGrid("AdmissionDocument", grdDocumentList);
            BindMasterGrid("Disability", GrdViewDisablity);
            FillAdmissionNo();
            txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            txtDOJ.Text = DateTime.Now.ToString("dd/MM/yyyy");
            BindMainGrid();
        }
        else
        {
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>The user's rights on menu "Admission" (USP_login CheckPermission); no row: none.</summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Admission");
            dt = ws.GetTable("USP_login", ht);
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
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>The masters kept under TableName (Usp_MasterBindData mstBindDD), after a "Select" (0), in each list.</summary>
    private void BindMasterList(string TableName, params DropDownList[] lists)
    {
        BindSelectLists("mstBindDD", "TableName", TableName, "FullName", lblSearchMeassage, lists);
    }

    /// <summary>
    /// The rows of Usp_MasterBindData for Identity and its one value (Key), after a "Select" (0), in each list:
    /// TextField shown, ID the value. A failure's message goes to ErrorLabel.
    /// </summary>
    private void BindSelectLists(string Identity, string Key, object Value, string TextField, Label ErrorLabel, params DropDownList[] lists)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", Identity);
            ht.Add(Key, Value);
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr[TextField] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            foreach (DropDownList ddl in lists)
            {
                ddl.DataSource = dt;
                ddl.DataTextField = TextField;
                ddl.DataValueField = "ID";
                ddl.DataBind();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ErrorLabel.Text = ex.Message;
        }
    }

    /// <summary>The masters kept under TableName (documents, disabilities) as the rows of a check-box grid.</summary>
    private void BindMasterGrid(string TableName, GridView grid)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", TableName);
            DataTable dt = ws.GetTable("Usp_MasterBindData", ht);
            grid.DataSource = dt;
            grid.DataBind();
            ws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>The branch's classes (Usp_MasterBindData mstBindClass) in the search, admit and current class lists.</summary>
    private void BindClass(int BranchID)
    {
        BindSelectLists("mstBindClass", "BranchID", BranchID, "Class", lblSearchMeassage, ddlClassSearch, ddlClass, ddlCurClass);
    }

    /// <summary>The classes of the fetched admission's branch in the admit and current class lists.</summary>
    private void BindClassADMNO(int BranchID)
    {
        BindSelectLists("mstBindClass", "BranchID", BranchID, "Class", lblMessage, ddlClass, ddlCurClass);
    }

    /// <summary>The classes of the branch the student is copied to.</summary>
    private void BindCopyClass()
    {
        BindSelectLists("mstBindClass", "BranchID", ddlBranchNameCopyTo.SelectedValue, "Class", lblCopyMss, ddlCopyClass);
    }

    /// <summary>The streams (specializations; mstMasters 'Stream') in the admit stream list once a program is chosen.</summary>
    private void BindStreamGropBase()
    {
        BindSelectLists("mstBindDD", "TableName", "Stream", "FullName", lblMessage, ddlStream);
    }

    /// <summary>
    /// Deletes an admission (USP_tblAdmission Delete). A positive count means deleted, and the grid is rebound; zero
    /// means the admission is used by attendance or fees.
    /// </summary>
    private void Delete(int AID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("FY", Session["FY"]);
            if (ViewState["TableName"].ToString() == "Student") { ht.Add("PageName", "Student"); }
            else if (ViewState["TableName"].ToString() == "Admission") { ht.Add("PageName", "Admission"); }
            ht.Add("ID", AID);
            int i = ws.GetExecuteQuery("USP_tblAdmission", ht);
            lblSearchMeassage.Style.Add("display", "block");
            if (i > 0)
            {
                lblSearchMeassage.ForeColor = System.Drawing.Color.Green;
                lblSearchMeassage.Text = "Record Deleted Successfully";
                BindMainGrid();
            }
            else
            {
                lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
                lblSearchMeassage.Text = "Record already used in Attendance/Fee.";
            }
            ws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;
        }
    }
}
