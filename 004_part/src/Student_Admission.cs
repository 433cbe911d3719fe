/*
 * Fills the admission page's dropdown lists and two grids with lookup rows fetched through
 * WebService.SmsServicesClient. Each Bind method builds a Hashtable of keyed arguments, passes it
 * with a name string to GetTable, and binds the returned DataTable. For a dropdown, the method
 * first inserts a "Select" row with ID 0 at the top, and it often binds one table to a pair of
 * lists such as present and permanent city. No state is shared between methods: each makes its own
 * client, table and row. Errors are caught and their message is shown, in lblSearchMeassage or
 * through ShowMessage. Call order matters only where two methods fill the same control:
 * ddlSectionSearch, and ddlPvtdriver.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class Student_Admission : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Loads the full section list once and binds it to ddlSection, ddlSectionSearch and ddlCurSec,
    /// so all three get the same items with "Select" (value "0") first. BindClassSectionWise later
    /// replaces the items of ddlSectionSearch, so if both run, the one called last decides what
    /// that search list holds.
    /// </summary>
    private void BindClassSection() {
        try {
            // A new client, Hashtable and table are made on every call, so binders do not depend
            // on each other and can run in any order, apart from the shared controls noted on each
            // method.
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            // "Identity" picks the kind of lookup and "TableName" picks which master list is
            // returned; this mstBindDD pair recurs in most binders below with only the table name
            // changed.
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Section");
            // If the call returns null, or a table without FullName and ID columns, the NewRow or
            // column assignment below throws. The catch then shows the message, and none of the
            // three lists is rebound.
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // InsertAt with index 0 puts the placeholder ahead of every service row. Index 0 and a
            // value of "0" therefore always mean no real section is chosen, whatever the service
            // sends back, and an empty result still leaves one item.
            dt.Rows.InsertAt(dr, 0);
            this.ddlSection.DataSource = dt;
            this.ddlSection.DataTextField = "FullName";
            this.ddlSection.DataValueField = "ID";
            this.ddlSection.DataBind();
            // One DataTable serves as source for three lists. DataBind copies its rows into each
            // list's own items, so later setting dt to null does not empty any list.
            this.ddlSectionSearch.DataSource = dt;
            this.ddlSectionSearch.DataTextField = "FullName";
            this.ddlSectionSearch.DataValueField = "ID";
            this.ddlSectionSearch.DataBind();
            this.ddlCurSec.DataSource = dt;
            this.ddlCurSec.DataTextField = "FullName";
            this.ddlCurSec.DataValueField = "ID";
            this.ddlCurSec.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            // Only the message text is kept and nothing is rethrown, so the page goes on rendering
            // with these lists left as they were before the call.
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Replaces the items in ddlSectionSearch with only the sections for the class chosen in
    /// ddlClassSearch and the session's FY value. The text comes from a Section column instead of
    /// FullName, so this lookup returns a different shape from the mstBindDD calls.
    /// </summary>
    private void BindClassSectionWise() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "SectionClassWise");
            // The class id is sent as the list's SelectedValue string, unchanged. If the class
            // placeholder is selected, that string is whatever value the placeholder carries.
            ht.Add("ClassID", this.ddlClassSearch.SelectedValue);
            // Hashtable.Add accepts a null value, so a missing Session["FY"] is sent as null
            // rather than failing at this line.
            ht.Add("FY", Session["FY"]);
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            // The placeholder has to be written into Section because that is this result's text
            // field. A result without that column makes this line throw into the catch, and
            // ddlSectionSearch keeps its previous items.
            dr["Section"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlSectionSearch.DataSource = dt;
            this.ddlSectionSearch.DataTextField = "Section";
            this.ddlSectionSearch.DataValueField = "ID";
            this.ddlSectionSearch.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlAdmissionCategory with admission categories. The placeholder ID here is the integer
    /// 0 where some binders use the string "0"; either way the list item's value renders as "0".
    /// </summary>
    private void BindAdmissionCategory() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "AdmissionCategory");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            // The stored value goes through the ID column's own type, so an int 0 or a string "0"
            // both end up as the same cell value when the column is numeric.
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlAdmissionCategory.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlAdmissionCategory.DataTextField = "FullName";
            this.ddlAdmissionCategory.DataValueField = "ID";
            this.ddlAdmissionCategory.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one salute list to both ddlFather and ddlMother. Both lists start with "Select" at
    /// value "0", followed by the returned rows in the service's order.
    /// </summary>
    private void BindSalute() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Salute");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            // Father and mother lists are bound from the same table in sequence. Each DataBind
            // reads the full table, placeholder included, so the two lists end up identical.
            this.ddlFather.DataSource = dt;
            this.ddlFather.DataTextField = "FullName";
            this.ddlFather.DataValueField = "ID";
            this.ddlFather.DataBind();
            this.ddlMother.DataSource = dt;
            this.ddlMother.DataTextField = "FullName";
            this.ddlMother.DataValueField = "ID";
            this.ddlMother.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlFeeGroup and ddlCurFeeGroup. Unlike the other mstBindDD calls, this one also sends
    /// Session["FY"], so the fee groups offered can differ with that session value.
    /// </summary>
    private void BindFeeGroup() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            // A missing session value is added as null; Hashtable.Add does not throw on null
            // values, only on null or duplicate keys.
            ht.Add("FY", Session["FY"]);
            ht.Add("TableName", "FeeGroup");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlFeeGroup.DataSource = dt;
            this.ddlFeeGroup.DataTextField = "FullName";
            this.ddlFeeGroup.DataValueField = "ID";
            this.ddlFeeGroup.DataBind();
            this.ddlCurFeeGroup.DataSource = dt;
            this.ddlCurFeeGroup.DataTextField = "FullName";
            this.ddlCurFeeGroup.DataValueField = "ID";
            this.ddlCurFeeGroup.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds the stream list to ddlStream and ddlCurStream, with the usual "Select" row at value
    /// "0" first in each.
    /// </summary>
    private void BindStream() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Stream");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlStream.DataSource = dt;
            this.ddlStream.DataTextField = "FullName";
            this.ddlStream.DataValueField = "ID";
            this.ddlStream.DataBind();
            this.ddlCurStream.DataSource = dt;
            this.ddlCurStream.DataTextField = "FullName";
            this.ddlCurStream.DataValueField = "ID";
            this.ddlCurStream.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one city table to ddlCity and ddlPCity, so both city lists share the same items and
    /// the same placeholder.
    /// </summary>
    private void BindCity() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "City");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlCity.DataSource = dt;
            this.ddlCity.DataTextField = "FullName";
            this.ddlCity.DataValueField = "ID";
            this.ddlCity.DataBind();
            this.ddlPCity.DataSource = dt;
            this.ddlPCity.DataTextField = "FullName";
            this.ddlPCity.DataValueField = "ID";
            this.ddlPCity.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one state table to ddlState and ddlPState, keeping the two state lists identical,
    /// "Select" first.
    /// </summary>
    private void BindState() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "State");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlState.DataSource = dt;
            this.ddlState.DataTextField = "FullName";
            this.ddlState.DataValueField = "ID";
            this.ddlState.DataBind();
            this.ddlPState.DataSource = dt;
            this.ddlPState.DataTextField = "FullName";
            this.ddlPState.DataValueField = "ID";
            this.ddlPState.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlConcession and ddlCurConcession from the ConcCategory lookup. The placeholder ID is
    /// the integer 0.
    /// </summary>
    private void BindConcession() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "ConcCategory");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlConcession.DataSource = dt;
            this.ddlConcession.DataTextField = "FullName";
            this.ddlConcession.DataValueField = "ID";
            this.ddlConcession.DataBind();
            this.ddlCurConcession.DataSource = dt;
            this.ddlCurConcession.DataTextField = "FullName";
            this.ddlCurConcession.DataValueField = "ID";
            this.ddlCurConcession.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlCommunityID from the Community lookup, with "Select" (value 0) at index 0.
    /// </summary>
    private void BindCommunity() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Community");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCommunityID.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlCommunityID.DataTextField = "FullName";
            this.ddlCommunityID.DataValueField = "ID";
            this.ddlCommunityID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Asks for the mstBindAdmissionDocument lookup and binds the result straight to
    /// grdDocumentList. No placeholder row is added, so the grid shows exactly the returned rows,
    /// and an empty table gives a grid with no data rows.
    /// </summary>
    private void BindDocument() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            // This Identity is the only one in this class paired with the AdmissionDocument table
            // name, and its rows go to a grid, not a dropdown.
            ht.Add("Identity", "mstBindAdmissionDocument");
            ht.Add("TableName", "AdmissionDocument");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            this.grdDocumentList.DataSource = dt;
            this.grdDocumentList.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlReligionID from the Religion lookup, placeholder first at value 0.
    /// </summary>
    private void BindReligion() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Religion");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlReligionID.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlReligionID.DataTextField = "FullName";
            this.ddlReligionID.DataValueField = "ID";
            this.ddlReligionID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlBloodGroupID from the BloodGroup lookup, placeholder first at value 0.
    /// </summary>
    private void BindBloodGroup() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "BloodGroup");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlBloodGroupID.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlBloodGroupID.DataTextField = "FullName";
            this.ddlBloodGroupID.DataValueField = "ID";
            this.ddlBloodGroupID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one qualification table to the father and mother qualification lists.
    /// </summary>
    private void BindQualification() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Qualification");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            // Both DataSource properties are set before either DataBind. Each bind reads the table
            // as it stands, with the placeholder already inserted, so both lists get the same
            // items.
            this.ddlFQualification.DataSource = dt;
            this.ddlMQualification.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlFQualification.DataTextField = "FullName";
            this.ddlFQualification.DataValueField = "ID";
            this.ddlFQualification.DataBind();
            this.ddlMQualification.DataTextField = "FullName";
            this.ddlMQualification.DataValueField = "ID";
            this.ddlMQualification.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one occupation table to the father and mother occupation lists. The table name is sent
    /// in lower case, exactly as written.
    /// </summary>
    private void BindOccupation() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "occupation");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlFOccupation.DataSource = dt;
            this.ddlMOccupation.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlFOccupation.DataTextField = "FullName";
            this.ddlFOccupation.DataValueField = "ID";
            this.ddlFOccupation.DataBind();
            this.ddlMOccupation.DataTextField = "FullName";
            this.ddlMOccupation.DataValueField = "ID";
            this.ddlMOccupation.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one designation table to ddlFDesignation and ddlMDesignation, each starting with
    /// "Select" at value 0.
    /// </summary>
    private void BindDesignation() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Designation");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlFDesignation.DataSource = dt;
            this.ddlMDesignation.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlFDesignation.DataTextField = "FullName";
            this.ddlFDesignation.DataValueField = "ID";
            this.ddlFDesignation.DataBind();
            this.ddlMDesignation.DataTextField = "FullName";
            this.ddlMDesignation.DataValueField = "ID";
            this.ddlMDesignation.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlNationalityID from the Nationality lookup, with the placeholder first.
    /// </summary>
    private void BindNationality() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Nationality");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlNationalityID.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlNationalityID.DataTextField = "FullName";
            this.ddlNationalityID.DataValueField = "ID";
            this.ddlNationalityID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlCategory from the Category lookup. This list is separate from ddlAdmissionCategory,
    /// which BindAdmissionCategory fills from AdmissionCategory.
    /// </summary>
    private void BindCategory() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Category");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCategory.DataSource = dt;
            int a = dt.Rows.Count;
            this.ddlCategory.DataTextField = "FullName";
            this.ddlCategory.DataValueField = "ID";
            this.ddlCategory.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlLanguageID from the Language lookup, with the placeholder first at value 0.
    /// </summary>
    private void BindLanguage() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Language");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlLanguageID.DataSource = dt;
            this.ddlLanguageID.DataTextField = "FullName";
            this.ddlLanguageID.DataValueField = "ID";
            this.ddlLanguageID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Uses the mstbindarea Identity with no TableName key and takes display text from AreaName.
    /// One area table fills the present, permanent and drop area lists.
    /// </summary>
    private void BindPresentArea() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstbindarea");
            // The name string here is spelled USP_masterBindData and is passed through to GetTable
            // exactly as written.
            dt = sc.GetTable("USP_masterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            // The placeholder goes into AreaName because that is this result's text field. A
            // result without AreaName or ID throws here, and all three area lists keep their
            // previous items.
            dr["AreaName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlPresentarea.DataSource = dt;
            this.ddlPresentarea.DataTextField = "AreaName";
            this.ddlPresentarea.DataValueField = "ID";
            this.ddlPresentarea.DataBind();
            // The three area lists are bound one after another from the same rows, so all three
            // show the same areas in the same order.
            this.ddlPermanentArea.DataSource = dt;
            this.ddlPermanentArea.DataTextField = "AreaName";
            this.ddlPermanentArea.DataValueField = "ID";
            this.ddlPermanentArea.DataBind();
            this.ddlDropArea.DataSource = dt;
            this.ddlDropArea.DataTextField = "AreaName";
            this.ddlDropArea.DataValueField = "ID";
            this.ddlDropArea.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlPvtdriver from the USP_mstDriver call with the BindPvtDriver Identity, using
    /// EmpName as text. Errors go through ShowMessage instead of lblSearchMeassage.
    /// </summary>
    private void BindPvtDriver() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "BindPvtDriver");
            dt = sc.GetTable("USP_mstDriver", ht);
            System.Data.DataRow dr = dt.NewRow();
            // The placeholder uses EmpName, the text column of this result, and ID 0 as in the
            // other binders.
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlPvtdriver.DataSource = dt;
            this.ddlPvtdriver.DataTextField = "EmpName";
            this.ddlPvtdriver.DataValueField = "ID";
            this.ddlPvtdriver.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.ShowMessage(e.Message);
        }
    }
    
    /// <summary>
    /// Builds a driver list from the BindSchDriver Identity but binds it to the same ddlPvtdriver
    /// list as BindPvtDriver. Whichever of the two runs later decides the items that list shows.
    /// </summary>
    private void BindSchDriver() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "BindSchDriver");
            dt = sc.GetTable("USP_mstDriver", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlPvtdriver.DataSource = dt;
            this.ddlPvtdriver.DataTextField = "EmpName";
            this.ddlPvtdriver.DataValueField = "ID";
            this.ddlPvtdriver.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            // As in BindPvtDriver, failures are reported through ShowMessage, not written into
            // lblSearchMeassage.
            this.ShowMessage(e.Message);
        }
    }
    
    /// <summary>
    /// Binds one house table to ddlHouseID and ddlCurHouseID, with "Select" at value 0 first in
    /// both.
    /// </summary>
    private void BindHouse() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "House");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlHouseID.DataSource = dt;
            this.ddlHouseID.DataTextField = "FullName";
            this.ddlHouseID.DataValueField = "ID";
            this.ddlHouseID.DataBind();
            this.ddlCurHouseID.DataSource = dt;
            this.ddlCurHouseID.DataTextField = "FullName";
            this.ddlCurHouseID.DataValueField = "ID";
            this.ddlCurHouseID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one club table to ddlClubID and ddlCurClubID, with the placeholder first in both.
    /// </summary>
    private void BindClub() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Club");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlClubID.DataSource = dt;
            this.ddlClubID.DataTextField = "FullName";
            this.ddlClubID.DataValueField = "ID";
            this.ddlClubID.DataBind();
            this.ddlCurClubID.DataSource = dt;
            this.ddlCurClubID.DataTextField = "FullName";
            this.ddlCurClubID.DataValueField = "ID";
            this.ddlCurClubID.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds one route table to the pick and drop route lists, so both offer the same routes with
    /// "Select" first.
    /// </summary>
    private void BindRoute() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Route");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlPickRoute.DataSource = dt;
            this.ddlPickRoute.DataTextField = "FullName";
            this.ddlPickRoute.DataValueField = "ID";
            this.ddlPickRoute.DataBind();
            this.ddlDropRoute.DataSource = dt;
            this.ddlDropRoute.DataTextField = "FullName";
            this.ddlDropRoute.DataValueField = "ID";
            this.ddlDropRoute.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlCaste from the Caste lookup, with the placeholder first at value 0.
    /// </summary>
    private void BindCaste() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Caste");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCaste.DataSource = dt;
            this.ddlCaste.DataTextField = "FullName";
            this.ddlCaste.DataValueField = "ID";
            this.ddlCaste.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills the pick and drop stand lists from the Busstop lookup. One table serves both, and
    /// value 0 marks no stand chosen.
    /// </summary>
    private void BindStandRoute() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Busstop");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlPickStand.DataSource = dt;
            this.ddlPickStand.DataTextField = "FullName";
            this.ddlPickStand.DataValueField = "ID";
            this.ddlPickStand.DataBind();
            this.ddlDropStand.DataSource = dt;
            this.ddlDropStand.DataTextField = "FullName";
            this.ddlDropStand.DataValueField = "ID";
            this.ddlDropStand.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Binds the mstBindMonth lookup straight to grdMonthName. No placeholder row is inserted into
    /// the table, so the grid holds only the returned rows.
    /// </summary>
    private void BindMonth() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindMonth");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            // NewRow only creates a detached row. Without Rows.InsertAt it does not join the
            // table, so it does not reach the grid.
            System.Data.DataRow dr = dt.NewRow();
            this.grdMonthName.DataSource = dt;
            this.grdMonthName.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
    
    /// <summary>
    /// Fills ddlLivingWith from the LivingWith lookup, with "Select" at value 0 ahead of the
    /// returned rows.
    /// </summary>
    private void BindLivingWith() {
        try {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "LivingWith");
            dt = sc.GetTable("Usp_MasterBindData", ht);
            System.Data.DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlLivingWith.DataSource = dt;
            this.ddlLivingWith.DataTextField = "FullName";
            this.ddlLivingWith.DataValueField = "ID";
            this.ddlLivingWith.DataBind();
            sc = null;
            ht = null;
            dt = null;
        }
        catch (Exception e) {
            this.lblSearchMeassage.Text = e.Message;
        }
    }
}
