/*
 * Queries the SMS web service for student lists matching one recipient filter and shows the result
 * on the page. Each method first runs SelectedClasses and SelectedSection. It then fills a
 * Hashtable with Identity "GetDataForSMS", a Flag naming the filter, the FY value from session,
 * the chosen branch, the checked classes and sections, and any filter-specific key. It passes that
 * table to GetDataset for "USP_masterBindData". The first table's row count goes to
 * lblRecordCount, and the rows are bound to grdData or grdDataDefaulter. The methods share only
 * page controls and session state, and every failure is reported through ShowMessage.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// Lists students for the "Present Student" flag on the date typed into txtFromDate; the text
    /// goes to the service as a string exactly as entered, with no parsing on this side.
    /// </summary>
    private void GetPresentStudent()
    {
        try
        {
            // These two calls run ahead of the reads of CheckedClasses and CheckedSection further
            // down, and every method in this file opens with the same pair.
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            // Keys must be unique, because Hashtable.Add throws ArgumentException on a repeated
            // key and the catch would then show that message. Null values are accepted, so an
            // absent Session["FY"] is sent as null rather than failing here.
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Present Student");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ht.Add("EnterDate", txtFromDate.Text);
            ds = objService.GetDataset("USP_masterBindData", ht);
            // Only the presence of a table is tested. A table with zero rows still takes this
            // branch, shows "0" and binds an empty grid, so "No Record Found !" appears only when
            // the service returns no tables at all. If ds came back null, reading Tables would
            // throw and the catch below would report it.
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                // With no DataMember set, the GridView binds the DataSet's first table, which is
                // the same table counted for lblRecordCount.
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            // Any exception, from the service call, a duplicate key or a null control selection,
            // ends up here. Binding happens after the call, so a failing request leaves the grid
            // showing its previous rows.
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the same query under the "Transport Students" flag and can narrow it to one route.
    /// </summary>
    private void GetTransportStudents()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Transport Students");
            // RouteID is sent only when ddlSelect reads "Transport Students" and a route past the
            // first entry is picked. For example, SelectedIndex 0 (the first item) or -1 (nothing
            // selected) leaves the key out, so the query runs without a route filter.
            if (ddlSelect.SelectedItem.Text == "Transport Students" && ddlRoute.SelectedIndex > 0)
            {
                ht.Add("RouteID", ddlRoute.SelectedValue);
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the same query under the "Admission Category" flag and can narrow it to one category.
    /// </summary>
    private void GetAdmissionCategory()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Admission Category");
            // This follows the same rule as the route filter: index 0 or -1 omits
            // AdmissionCategoryID, so every category within the chosen branch, classes and
            // sections is returned.
            if (ddlSelect.SelectedItem.Text == "Admission Category" && ddlAdmissionCategory.SelectedIndex > 0)
            {
                ht.Add("AdmissionCategoryID", ddlAdmissionCategory.SelectedValue);
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the "Birthday" flag with txtFromDate as EnterDate. Keys are inserted in a different
    /// order than in GetPresentStudent, which has no effect because a Hashtable is keyed and not
    /// ordered by insertion.
    /// </summary>
    private void GetBirthday()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Birthday");
            ht.Add("FY", Session["FY"]);
            ht.Add("EnterDate", txtFromDate.Text);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Lists fee defaulters. Unlike most of the other methods, it binds grdDataDefaulter, a
    /// separate grid, and passes Tables[0] itself rather than the DataSet.
    /// </summary>
    private void GetDefaulter()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Defaulter");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdDataDefaulter.DataSource = ds.Tables[0];
                grdDataDefaulter.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the "Club" flag. Whenever ddlSelect reads "Club", ddlRoute's current value is sent as
    /// RouteID with no index check, so the first entry's value is sent too when it is the one
    /// selected.
    /// </summary>
    private void GetClub()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Club");
            if (ddlSelect.SelectedItem.Text == "Club")
            {
                ht.Add("RouteID", ddlRoute.SelectedValue);
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds.Tables[0];
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                // On the no-table branch this method binds the empty DataSet rather than null,
                // which the other methods pass here.
                grdData.DataSource = ds;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the "House" flag and sends ddlRoute's value as RouteID when ddlSelect reads "House",
    /// with the same unconditional rule as GetClub.
    /// </summary>
    private void GetHouse()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "House");
            if (ddlSelect.SelectedItem.Text == "House")
            {
                ht.Add("RouteID", ddlRoute.SelectedValue);
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the area filter. The Flag sent to the service is the upper-case "AREA", while ddlSelect
    /// is compared against "Area"; these are two separate strings, one sent to the service and one
    /// matched against the dropdown.
    /// </summary>
    private void GetArea()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "AREA");
            if (ddlSelect.SelectedItem.Text == "Area")
            {
                ht.Add("RouteID", ddlRoute.SelectedValue);
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Runs the "Home Work" flag and sends ddlRoute's value as RouteID whenever ddlSelect reads
    /// "Home Work".
    /// </summary>
    private void GetHomeWork()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Home Work");
            if (ddlSelect.SelectedItem.Text == "Home Work")
            {
                ht.Add("RouteID", ddlRoute.SelectedValue);
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Builds exactly the keys and the "Defaulter" flag that GetDefaulter builds and binds
    /// grdDataDefaulter the same way, so for the same page state both methods send the same request
    /// and show the same rows.
    /// </summary>
    private void GetTransportDefaulter()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForSMS");
            ht.Add("Flag", "Defaulter");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ClassID", CheckedClasses);
            ht.Add("SectionID", CheckedSection);
            ds = objService.GetDataset("USP_masterBindData", ht);
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdDataDefaulter.DataSource = ds.Tables[0];
                grdDataDefaulter.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdDataDefaulter.DataSource = null;
                grdDataDefaulter.DataBind();
            }

            objService = null;
            ht = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
}
