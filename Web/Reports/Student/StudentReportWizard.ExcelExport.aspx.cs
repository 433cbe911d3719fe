/*
 * Exports the rows chosen on the report wizard to an Excel workbook and sends it to the browser as
 * an attachment. The export button's handler first checks a print flag in view state and the
 * session's user type. It then builds a parameter table for one stored procedure, called through
 * the web service client. For the selected list it writes a title row, a header row from the
 * checked grid fields and one row per returned record, through Excel automation. It saves the
 * sheet under a per-request file name, passes it to Download, which streams it and ends the
 * response, and deletes the file afterwards; ShowMessage reports outcomes as a browser alert,
 * except a failed print-flag check, which writes to a label.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls.Expressions;

using WebService;
using System.IO;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using CheckBox = System.Web.UI.WebControls.CheckBox;
using Label = System.Web.UI.WebControls.Label;

public partial class Reports_Student_StudentReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Handles the export button. The selected text of ddlSelectFields picks one of three branches:
    /// "EmployeeList", "StudentList", or any other text, which takes the registration/admission
    /// path. Every branch calls USP_mstExcelExport with "Identity" set to GetRegistrationData and
    /// "SelectFields" set to that text, then lays out the sheet the same way: title in row 1,
    /// headers in row 3, records from row 4 on.
    /// </summary>
    protected void btnExcelExport_Click(object sender, EventArgs e)
    {
        // The flag is compared as the string "True", so it must be in view state before this
        // postback; a missing entry throws here, outside any try.
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            // Only ADMIN and USER, compared after upper-casing, may export; every other user type
            // gets an alert and the handler returns.
            if (Session["UserType"].ToString().ToUpper() == "ADMIN" || Session["UserType"].ToString().ToUpper() == "USER")
            {
                if (ddlSelectFields.SelectedItem.Text == "EmployeeList")
                {
                    try
                    {


                        SmsServicesClient smsServices = new SmsServicesClient();


                        Hashtable httbl = new Hashtable();
                        DataTable dt = new DataTable();
                        httbl.Add("Identity", "GetRegistrationData");
                        httbl.Add("BranchID", ddlBranch.SelectedValue);
                        httbl.Add("SelectFields", ddlSelectFields.SelectedItem.Text);
                        httbl.Add("FY", Session["FY"]);
                        // This branch sends the current values of the page's Cancel, Leaving and
                        // Dropout members without setting them from the check boxes, unlike the
                        // other two branches.
                        httbl.Add("Cancel", Cancel);
                        httbl.Add("Leaving", Leaving);
                        httbl.Add("Dropout", Dropout);
                        dt = smsServices.GetTable("USP_mstExcelExport", httbl);

                        // With no rows, no file or Excel instance is created and the user gets "No
                        // data found."
                        if (dt.Rows.Count > 0)
                        {

                            // The employee export writes to a file name unique to this request in
                            // this folder, so concurrent exports do not share one file.
                            string serverpath = Server.MapPath("exportedfiles\\");
                            // Guid format "N" gives 32 hex digits with no hyphens, so the name is
                            // EmployeeList_ followed by 32 characters and .xlsx.
                            string exportFile = "EmployeeList_" + Guid.NewGuid().ToString("N") + ".xlsx";
                            if (!Directory.Exists(serverpath))
                                Directory.CreateDirectory(serverpath);


                            if (ddlSelectFields.SelectedItem.Text == "EmployeeList")
                            {
                                // Any file already at this path is deleted before SaveAs,
                                // because it would make SaveAs prompt or fail on the server.
                                if (File.Exists(serverpath + exportFile))
                                    File.Delete(serverpath + exportFile);
                            }

                            // Starts Excel through COM interop on the server, adds a workbook and
                            // takes its sheet named "Sheet1" as the target for every write below.
                            Application ExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                            ExcelApp.Workbooks.Add("");
                            Worksheet ExcelWorkSheet = null; ;

                            ExcelWorkSheet = (Worksheet)ExcelApp.Workbooks.Application.Sheets["Sheet1"];

                            // Row 4 is the first record row; headers go to StartrowIndex - 1,
                            // which is row 3, so row 2 stays empty between title and table.
                            int StartrowIndex = 4;
                            if (ddlSelectFields.SelectedItem.Text == "EmployeeList")
                            {
                                // The title takes Branch from the first returned row and the year
                                // from Session["FY"]; the other branches take the year from the FY
                                // column of that row instead.
                                ExcelWorkSheet.Cells[1, 1] = "    " + dt.Rows[0]["Branch"].ToString() + "  :  Employee List(" + Session["FY"] + ")";
                            }


                            // Font settings apply to all of row 1, and A1:N1 are merged so the
                            // title spans 14 columns whatever the number of exported fields.
                            Microsoft.Office.Interop.Excel.Range Head1 = ExcelWorkSheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                            Head1.EntireRow.Font.Name = "Cambria";
                            Head1.EntireRow.Font.Bold = true;
                            Head1.EntireRow.Font.Size = 18;
                            ExcelWorkSheet.Range["A1", "N1"].MergeCells = true;


                            // ParentColumn counts header columns from 1 (column A) and advances
                            // only for grid rows that are checked and have a lblFieldName_InGrid
                            // label.
                            int ParentColumn = 1;


                            // Example: with grid rows Name, Class and Phone and only Name and
                            // Phone checked, the headers land in A3 and B3.
                            foreach (GridViewRow dgitems in grdFields.Rows)
                            {

                                CheckBox chkfield = (CheckBox)dgitems.FindControl("chkFieldsChild");
                                if (chkfield.Checked)
                                {
                                    if ((Label)dgitems.FindControl("lblFieldName_InGrid") != null)
                                    {
                                        Label lblcolname_InGrid = (Label)dgitems.FindControl("lblFieldName_InGrid");

                                        ExcelWorkSheet.Cells[StartrowIndex - 1, ParentColumn] = lblcolname_InGrid.Text;
                                        ParentColumn = ParentColumn + 1;

                                    }
                                }
                            }

                            // For each record r, ChildColumn restarts at 1 and the grid is walked
                            // in the same order as the header loop, so column n holds the nth
                            // checked field. Headers come from lblFieldName_InGrid but values from
                            // lblAliasName_InGrid, so columns line up only while each checked row
                            // has both labels or neither.
                            for (int r = 0; r <= dt.Rows.Count - 1; r++)
                            {
                                int ChildColumn = 1;


                                foreach (GridViewRow dgitems in grdFields.Rows)
                                {

                                    CheckBox chkfield = (CheckBox)dgitems.FindControl("chkFieldsChild");
                                    if (chkfield.Checked)
                                    {
                                        if ((Label)dgitems.FindControl("lblAliasName_InGrid") != null)
                                        {
                                            Label lblcolname_InGrid = (Label)dgitems.FindControl("lblAliasName_InGrid");

                                            // The alias label's text is used as a column name of
                                            // dt, so it must match a column the procedure returns;
                                            // otherwise the DataRow indexer throws and the outer
                                            // catch shows its message.
                                            ExcelWorkSheet.Cells[StartrowIndex, ChildColumn] = dt.Rows[r][lblcolname_InGrid.Text];

                                            ChildColumn = ChildColumn + 1;
                                        }
                                    }
                                    else
                                    {
                                        ShowMessage("Please Select atleast one fields..!");
                                    }
                                }
                                // Record r ends up in row 4 + r; for example, 3 records fill rows
                                // 4 to 6.
                                StartrowIndex = StartrowIndex + 1;
                            }

                            // The List3 style is applied with cell A4, the first record cell, as
                            // its anchor on the active sheet.
                            Microsoft.Office.Interop.Excel.Range Head = ExcelApp.ActiveCell.Worksheet.Cells[4, 1] as Microsoft.Office.Interop.Excel.Range;

                            Head.AutoFormat(Microsoft.Office.Interop.Excel.XlRangeAutoFormat.xlRangeAutoFormatList3, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing);


                            if (ddlSelectFields.SelectedItem.Text == "EmployeeList")
                            {
                                // The sheet is saved to the unique path before the workbooks are
                                // closed; the existence check below depends on this save having
                                // produced the file.
                                ExcelWorkSheet.SaveAs(serverpath + exportFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            }
                            // Closing the workbooks and quitting ends the automation session; the
                            // null assignments only drop this method's references.
                            ExcelApp.Workbooks.Close();
                            ExcelApp.Quit();
                            ExcelApp = null;
                            ExcelWorkSheet = null;
                            if (ddlSelectFields.SelectedItem.Text == "EmployeeList")
                            {
                                // Download ends the response, so the delete sits in finally and
                                // still runs when Response.End aborts the request; the file was
                                // read into memory by then, so deleting it does not cut the
                                // transfer.
                                if ((Directory.Exists(serverpath)) && (File.Exists(serverpath + exportFile)))
                                {
                                    try
                                    {
                                        // The browser sees the fixed name EmployeeList.xlsx while
                                        // the server file carries the GUID; the relative path is
                                        // mapped by Download against the same request, so it
                                        // points into serverpath.
                                        Download("EmployeeList.xlsx", "exportedfiles/" + exportFile);
                                    }
                                    finally
                                    {
                                        File.Delete(serverpath + exportFile);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ShowMessage("No data found.");
                        }
                        smsServices = null;
                        httbl = null;
                        dt = null;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in this branch, including an unknown column or an Excel
                        // automation error, is shown as an alert with the exception's message.
                        ShowMessage(ex.Message);
                    }
                }
                else if (ddlSelectFields.SelectedItem.Text == "StudentList")
                {
                    try
                    {
                        // Each check box becomes the string "1" when checked and "0" when not;
                        // these strings are sent as the Cancel, Dropout and Leaving parameters.
                        if (chkCancel.Checked)
                        {
                            Cancel = "1";
                        }
                        else
                        {
                            Cancel = "0";
                        }


                        if (chkDropout.Checked)
                        {
                            Dropout = "1";
                        }
                        else
                        {
                            Dropout = "0";
                        }

                        if (chkLeaving.Checked)
                        {
                            Leaving = "1";
                        }
                        else
                        {
                            Leaving = "0";
                        }


                        // These calls come before the test below, which reads IsCheckedClassesVal
                        // and IsCheckedSectionVal.
                        IsSelectedClassBind();
                        IsSelectedSectionBind();

                        // The student list needs both a class value and a section value; if either
                        // is empty, nothing is queried and the user is asked to select both.
                        if ((IsCheckedClassesVal != "") && (IsCheckedSectionVal != ""))
                        {

                            SmsServicesClient smsServices = new SmsServicesClient();


                            Hashtable httbl = new Hashtable();
                            DataTable dt = new DataTable();
                            httbl.Add("Identity", "GetRegistrationData");
                            httbl.Add("BranchID", ddlBranch.SelectedValue);
                            httbl.Add("SelectFields", ddlSelectFields.SelectedItem.Text);
                            httbl.Add("FY", Session["FY"]);
                            // Beyond the parameters the employee branch sends, this branch adds
                            // ClassID and SectionID with the values as left by the bind calls.
                            httbl.Add("ClassID", IsCheckedClassesVal);
                            httbl.Add("SectionID", IsCheckedSectionVal);
                            httbl.Add("Cancel", Cancel);
                            httbl.Add("Leaving", Leaving);
                            httbl.Add("Dropout", Dropout);
                            dt = smsServices.GetTable("USP_mstExcelExport", httbl);

                            if (dt.Rows.Count > 0)
                            {

                                string serverpath = Server.MapPath("exportedfiles\\");
                                string exportFile = "StudentList_" + Guid.NewGuid().ToString("N") + ".xlsx";
                                if (!Directory.Exists(serverpath))
                                    Directory.CreateDirectory(serverpath);


                                if (ddlSelectFields.SelectedItem.Text == "StudentList")
                                {
                                    if (File.Exists(serverpath + exportFile))
                                        File.Delete(serverpath + exportFile);
                                }

                                Application ExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                                ExcelApp.Workbooks.Add("");
                                Worksheet ExcelWorkSheet = null; ;

                                ExcelWorkSheet = (Worksheet)ExcelApp.Workbooks.Application.Sheets["Sheet1"];

                                int StartrowIndex = 4;
                                if (ddlSelectFields.SelectedItem.Text == "StudentList")
                                {
                                    // Both Branch and FY come from the first returned row, so the
                                    // title relies on the procedure returning those two columns.
                                    ExcelWorkSheet.Cells[1, 1] = "    " + dt.Rows[0]["Branch"] + "  :  Student List(" + dt.Rows[0]["FY"] + ")";
                                }


                                Microsoft.Office.Interop.Excel.Range Head1 = ExcelWorkSheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                                Head1.EntireRow.Font.Name = "Cambria";
                                Head1.EntireRow.Font.Bold = true;
                                Head1.EntireRow.Font.Size = 18;

                                ExcelWorkSheet.Range["A1", "N1"].MergeCells = true;

                                // Header and data writes for the student list each have their own
                                // try; a header failure is logged and the export goes ahead, while
                                // a data failure is logged and rethrown.
                                try
                                {
                                    int ParentColumn = 1;

                                    foreach (GridViewRow dgitems in grdFields.Rows)
                                    {

                                        CheckBox chkfield = (CheckBox)dgitems.FindControl("chkFieldsChild");
                                        if (chkfield.Checked)
                                        {
                                            if ((Label)dgitems.FindControl("lblFieldName_InGrid") != null)
                                            {
                                                Label lblcolname_InGrid = (Label)dgitems.FindControl("lblFieldName_InGrid");

                                                ExcelWorkSheet.Cells[StartrowIndex - 1, ParentColumn] = lblcolname_InGrid.Text;
                                                ParentColumn = ParentColumn + 1;

                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // With file information requested, frame 0 is where the
                                    // exception was thrown; the first log entry records its type,
                                    // line and column joined by "~" (line and column read 0 when
                                    // no symbol file is present), and the second holds the full
                                    // exception text.
                                    var st = new System.Diagnostics.StackTrace(ex, true);
                                    WriteOnlineLog("Error On Export Lits " + st.GetFrame(0).GetMethod().ReflectedType.FullName + "~" + st.GetFrame(0).GetFileLineNumber() + "~" + st.GetFrame(0).GetFileColumnNumber());
                                    WriteOnlineLog("Error On Export Lits " + ex.ToString());
                                }

                                try
                                {
                                    for (int r = 0; r <= dt.Rows.Count - 1; r++)
                                    {
                                        int ChildColumn = 1;


                                        foreach (GridViewRow dgitems in grdFields.Rows)
                                        {

                                            CheckBox chkfield = (CheckBox)dgitems.FindControl("chkFieldsChild");
                                            if (chkfield.Checked)
                                            {
                                                if ((Label)dgitems.FindControl("lblAliasName_InGrid") != null)
                                                {
                                                    Label lblcolname_InGrid = (Label)dgitems.FindControl("lblAliasName_InGrid");

                                                    ExcelWorkSheet.Cells[StartrowIndex, ChildColumn] = dt.Rows[r][lblcolname_InGrid.Text];

                                                    ChildColumn = ChildColumn + 1;
                                                }
                                            }
                                            else
                                            {
                                                ShowMessage("Please Select atleast one fields..!");
                                            }
                                        }
                                        StartrowIndex = StartrowIndex + 1;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    var st = new System.Diagnostics.StackTrace(ex, true);
                                    WriteOnlineLog("Error On Export Lits " + st.GetFrame(0).GetMethod().ReflectedType.FullName + "~" + st.GetFrame(0).GetFileLineNumber() + "~" + st.GetFrame(0).GetFileColumnNumber());
                                    WriteOnlineLog("Error On Export Lits " + ex.ToString());
                                    // The bare throw keeps the original stack trace; the outer
                                    // catch turns it into an alert, and the save and download
                                    // below are skipped.
                                    throw;
                                }

                                // Unlike the other two branches, the student sheet is saved
                                // without an AutoFormat pass.
                                if (ddlSelectFields.SelectedItem.Text == "StudentList")
                                {
                                    ExcelWorkSheet.SaveAs(serverpath + exportFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                }

                                ExcelApp.Workbooks.Close();
                                ExcelApp.Quit();
                                ExcelApp = null;
                                ExcelWorkSheet = null;
                                if (ddlSelectFields.SelectedItem.Text == "StudentList")
                                {
                                    if ((Directory.Exists(serverpath)) && (File.Exists(serverpath + exportFile)))
                                    {
                                        try
                                        {
                                            // The browser receives the fixed name
                                            // StudentList.xlsx; the GUID file is deleted in
                                            // finally as in the employee branch.
                                            Download("StudentList.xlsx", "exportedfiles/" + exportFile);
                                        }
                                        finally
                                        {
                                            File.Delete(serverpath + exportFile);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ShowMessage("No data found.");
                            }
                            smsServices = null;
                            httbl = null;
                            dt = null;
                        }
                        else
                        {
                            ShowMessage("Select atleast one class and section..!");
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        // In this branch the mapping is the reverse of the student list: a checked
                        // box sends "0" and an unchecked one sends "1".
                        if (chkCancel.Checked)
                        {
                            Cancel = "0";
                        }
                        else
                        {
                            Cancel = "1";
                        }


                        if (chkDropout.Checked)
                        {
                            Dropout = "0";
                        }
                        else
                        {
                            Dropout = "1";
                        }


                        if (chkLeaving.Checked)
                        {
                            Leaving = "0";
                        }
                        else
                        {
                            Leaving = "1";
                        }

                        IsSelectedClassBind();
                        IsSelectedSectionBind();
                        // The third bind call is made for IsCheckedSectionClassWiseVal, which
                        // serves as the fallback for SectionID below.
                        IsSelectedSectionClassConditionBind();

                        // Only a class selection is required here; sections are optional because
                        // of the fallback that follows.
                        if ((IsCheckedClassesVal != ""))
                        {
                            SmsServicesClient smsServices = new SmsServicesClient();
                            Hashtable httbl = new Hashtable();
                            DataTable dt = new DataTable();

                            string classes = string.Empty;
                            // Sections picked explicitly are sent as SectionID; when none were
                            // picked, the class-wise value is sent instead, so SectionID is filled
                            // even with an empty section choice.
                            if (IsCheckedSectionVal != "")
                            {
                                classes = IsCheckedSectionVal;
                            }
                            else
                            {
                                classes = IsCheckedSectionClassWiseVal;
                            }

                            httbl.Add("Identity", "GetRegistrationData");
                            httbl.Add("BranchID", ddlBranch.SelectedValue);
                            httbl.Add("SelectFields", ddlSelectFields.SelectedItem.Text);
                            httbl.Add("FY", Session["FY"]);
                            httbl.Add("ClassID", IsCheckedClassesVal);
                            httbl.Add("SectionID", classes);
                            httbl.Add("Cancel", Cancel);
                            httbl.Add("Leaving", Leaving);
                            httbl.Add("Dropout", Dropout);
                            dt = smsServices.GetTable("USP_mstExcelExport", httbl);

                            if (dt.Rows.Count > 0)
                            {

                                string serverpath = Server.MapPath("exportedfiles\\");
                                // The temporary name uses the selection text as its prefix, for
                                // example Admission_ followed by 32 hex digits and .xlsx.
                                string exportFile = ddlSelectFields.SelectedItem.Text + "_" + Guid.NewGuid().ToString("N") + ".xlsx";
                                if (!Directory.Exists(serverpath))

                                    Directory.CreateDirectory(serverpath);
                                // Title, save and download happen only for "Registration" and
                                // "Admission". Any other selection text still fills the sheet,
                                // leaves A1 untitled, closes the workbook without saving and sends
                                // nothing.
                                if (ddlSelectFields.SelectedItem.Text == "Registration")
                                {
                                    if (File.Exists(serverpath + exportFile))
                                        File.Delete(serverpath + exportFile);
                                }
                                if (ddlSelectFields.SelectedItem.Text == "Admission")
                                {
                                    if (File.Exists(serverpath + exportFile))
                                        File.Delete(serverpath + exportFile);
                                }

                                Application ExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                                ExcelApp.Workbooks.Add("");
                                Worksheet ExcelWorkSheet = null; ;

                                ExcelWorkSheet = (Worksheet)ExcelApp.Workbooks.Application.Sheets["Sheet1"];

                                int StartrowIndex = 4;

                                //Heading
                                if (ddlSelectFields.SelectedItem.Text == "Registration")
                                {
                                    // As in the student branch, Branch and FY come from the first
                                    // returned row.
                                    ExcelWorkSheet.Cells[1, 1] = "    " + dt.Rows[0]["Branch"] + "  :  Registration Details(" + dt.Rows[0]["FY"] + ")";
                                }
                                if (ddlSelectFields.SelectedItem.Text == "Admission")
                                {
                                    ExcelWorkSheet.Cells[1, 1] = "    " + dt.Rows[0]["Branch"] + "  :  Admission Details(" + dt.Rows[0]["FY"] + ")";
                                }

                                Microsoft.Office.Interop.Excel.Range Head1 = ExcelWorkSheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                                Head1.EntireRow.Font.Name = "Cambria";
                                Head1.EntireRow.Font.Bold = true;
                                Head1.EntireRow.Font.Size = 18;
                                ExcelWorkSheet.Range["A1", "N1"].MergeCells = true;


                                // Header and record loops follow the same pattern as the employee
                                // branch: headers from lblFieldName_InGrid in row 3, values looked
                                // up by lblAliasName_InGrid text from row 4.
                                int ParentColumn = 1;

                                foreach (GridViewRow dgitems in grdFields.Rows)
                                {
                                    CheckBox chkfield = (CheckBox)dgitems.FindControl("chkFieldsChild");
                                    if (chkfield.Checked)
                                    {
                                        if ((Label)dgitems.FindControl("lblFieldName_InGrid") != null)
                                        {
                                            Label lblcolname_InGrid = (Label)dgitems.FindControl("lblFieldName_InGrid");

                                            ExcelWorkSheet.Cells[StartrowIndex - 1, ParentColumn] = lblcolname_InGrid.Text;
                                            ParentColumn = ParentColumn + 1;

                                        }
                                    }
                                }

                                for (int r = 0; r <= dt.Rows.Count - 1; r++)
                                {
                                    int ChildColumn = 1;

                                    foreach (GridViewRow dgitems in grdFields.Rows)
                                    {
                                        CheckBox chkfield = (CheckBox)dgitems.FindControl("chkFieldsChild");
                                        if (chkfield.Checked)
                                        {
                                            if ((Label)dgitems.FindControl("lblAliasName_InGrid") != null)
                                            {
                                                Label lblcolname_InGrid = (Label)dgitems.FindControl("lblAliasName_InGrid");

                                                ExcelWorkSheet.Cells[StartrowIndex, ChildColumn] = dt.Rows[r][lblcolname_InGrid.Text];

                                                ChildColumn = ChildColumn + 1;
                                            }
                                        }
                                        else
                                        {
                                            ShowMessage("Please Select atleast one fields..!");
                                        }
                                    }
                                    StartrowIndex = StartrowIndex + 1;
                                }


                                // As in the employee branch, cell A4 anchors the List3 AutoFormat.
                                Microsoft.Office.Interop.Excel.Range Head = ExcelApp.ActiveCell.Worksheet.Cells[4, 1] as Microsoft.Office.Interop.Excel.Range;

                                Head.AutoFormat(Microsoft.Office.Interop.Excel.XlRangeAutoFormat.xlRangeAutoFormatList3, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                                if (ddlSelectFields.SelectedItem.Text == "Registration")
                                {
                                    ExcelWorkSheet.SaveAs(serverpath + exportFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                }
                                if (ddlSelectFields.SelectedItem.Text == "Admission")
                                {
                                    ExcelWorkSheet.SaveAs(serverpath + exportFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                }

                                ExcelApp.Workbooks.Close();
                                ExcelApp.Quit();
                                ExcelApp = null;
                                ExcelWorkSheet = null;
                                if (ddlSelectFields.SelectedItem.Text == "Registration")
                                {
                                    if ((Directory.Exists(serverpath)) && (File.Exists(serverpath + exportFile)))
                                    {
                                        try
                                        {
                                            // The registration export reaches the browser as
                                            // RegistrationDetails.xlsx; finally removes the GUID
                                            // file even though Download ends the response.
                                            Download("RegistrationDetails.xlsx", "exportedfiles/" + exportFile);
                                        }
                                        finally
                                        {
                                            File.Delete(serverpath + exportFile);
                                        }
                                    }
                                }
                                if (ddlSelectFields.SelectedItem.Text == "Admission")
                                {
                                    if ((Directory.Exists(serverpath)) && (File.Exists(serverpath + exportFile)))
                                    {
                                        try
                                        {
                                            // The admission export reaches the browser as
                                            // AdmissionDetails.xlsx, with the same delete in
                                            // finally.
                                            Download("AdmissionDetails.xlsx", "exportedfiles/" + exportFile);
                                        }
                                        finally
                                        {
                                            File.Delete(serverpath + exportFile);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ShowMessage("No data found.");
                            }
                            smsServices = null;
                            httbl = null;
                            dt = null;
                        }
                        else
                        {
                            // With no class checked, nothing is queried and the user gets this
                            // prompt.
                            ShowMessage("Select atleast Class..!");
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                }
            }
            else
            {
                ShowMessage("Permission Denied...");
                return;
            }
        }
        else
        {
            // When the print flag is not "True", the message goes to lblMsg in red rather than to
            // an alert.
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// Sends a server file as an attachment named sFileName. sFilePath is mapped with
    /// Server.MapPath, so a relative path resolves against the folder of the current request.
    /// WriteFile is told to read the whole file into memory, and Response.End then flushes and
    /// stops the request by throwing ThreadAbortException. Code after the call in the caller's try
    /// does not run, only finally blocks, which is where the callers delete the file.
    /// </summary>
    public static void Download(string sFileName, string sFilePath)
    {
        HttpContext.Current.Response.ContentType = "APPLICATION/OCTET-STREAM";
        String Header = "Attachment; Filename=" + sFileName;
        HttpContext.Current.Response.AppendHeader("Content-Disposition", Header);
        System.IO.FileInfo Dfile = new System.IO.FileInfo(HttpContext.Current.Server.MapPath(sFilePath));
        HttpContext.Current.Response.WriteFile(Dfile.FullName, true);
        HttpContext.Current.Response.End();

    }
    /// <summary>
    /// Rebinds through BindClass and BindEmpName whenever the branch drop-down changes, in that
    /// order.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        BindEmpName();
    }

    /// <summary>
    /// Shows msg as a JavaScript alert when the page renders. JavaScriptStringEncode escapes
    /// quotes, backslashes and line breaks so the text stays inside the single-quoted literal. The
    /// type and key "Confirmation" are fixed, so within one request only the first script
    /// registered under them is kept, and later calls, such as repeats from the record loops, add
    /// nothing; the final true wraps the code in script tags.
    /// </summary>
    public void ShowMessage(string msg)
    {
        String abc = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", abc, true);
    }

}
