/*
 * Turns the wizard's filter choices into one report request when the preview button posts back.
 * After a print-permission check in ViewState, the handler sets status-flag strings from
 * checkboxes, calls IsSelectedClassBind and IsSelectedSectionBind to fill the checked class and
 * section values, and resolves three dropdowns. An else-if chain over report radio buttons then
 * builds a query string and redirects to the shared viewer page. Admission certificates are the
 * exception: they are fetched as a workbook from an API and streamed back. The status flags,
 * ReportType, ApiBaseUrl and the checked-list values are page members, not locals.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Web.Services;
using System.Web.Script.Serialization;
using AjaxControlToolkit;
using System.Net.Http;
using System.Net.Http.Headers;

public partial class Reports_Student_StudentReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Runs one report request. If the user holds print permission, it turns the page's filters
    /// into query values and either redirects to the shared report viewer or streams the
    /// admission-certificate spreadsheet. Only the first checked report radio button in the chain
    /// is acted on.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        // The print permission is read from ViewState as text and only the exact string "True"
        // lets a report open. A Boolean stored there renders as "True", so it passes. This key
        // must be written before any postback reaches this handler.
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            // Here a checked Cancel box gives "1", as the branches below map their boxes; Dropout and
            // Leaving take the reverse mapping, a checked box giving "0".
            if (chkCancel.Checked)
            {
                // Cancel is a page member rather than a local, so this value is still set when a
                // later branch reads it. The age-wise report is the only branch that sends it
                // without assigning it again.
                Cancel = "1";
            }
            else
            {
                // Example: with Cancel unticked, the age-wise URL carries "&Cancel=0" while its
                // other flags are set separately inside that branch.
                Cancel = "0";
            }
            // Most branches below assign Dropout and Leaving again with checked meaning "1". These
            // inverted values reach the viewer only from branches that do not reassign them.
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

            // Every branch below reads IsCheckedClassesVal and IsCheckedSectionVal, so these two
            // calls must stay ahead of all URL building.
            IsSelectedClassBind();
            // Both helpers leave a string in which "" means no box was checked. The certificate
            // export and the class-and-section list test for exactly that value before using it.
            IsSelectedSectionBind();

            // FilterCriteria1 and Filter1 start as null, but the if/else pairs below assign them
            // on every path, so neither reaches a URL as null.
            string FilterCriteria1 = null;
            string EmployeeID = null;
            string Filter1 = null;
            // Every report requested here is sent with Excel=FALSE.
            string Excel = "FALSE";

            // Index 0 is treated as the unselected placeholder, and an empty string is sent in its
            // place. Criteria1 carries the item's display text, while the employee and Filter1
            // carry the item's value.
            if (ddlCriteria1.SelectedIndex > 0)
            {
                // Example: an item shown as "A" with value "7" puts "A" into Criteria1, while the
                // same item in ddlFilter1 would put "7" into Filter1.
                FilterCriteria1 = ddlCriteria1.SelectedItem.Text;
            }
            else
            {
                // SelectedIndex is -1 when the list has no items, which also fails the test, so an
                // empty list sends an empty Criteria1 rather than throwing on a missing
                // SelectedItem.
                FilterCriteria1 = string.Empty;
            }

            if (ddlEmployee.SelectedIndex > 0)
            {
                EmployeeID = ddlEmployee.SelectedValue;
            }
            else
            {
                EmployeeID = string.Empty;
            }

            if (ddlFilter1.SelectedIndex > 0)
            {
                // Filter1 carries the value of the chosen item. The list-style reports below also
                // read this same list's display text into frname, using a different test.
                Filter1 = ddlFilter1.SelectedValue;
            }
            else
            {
                // As with the criteria list, index 0 or an empty list sends Filter1 as an empty
                // string, and the viewer receives "&Filter1=" with nothing after it.
                Filter1 = string.Empty;
            }

            // These three filters are resolved again with the same rules, so the result is the
            // same as above.
            if (ddlCriteria1.SelectedIndex > 0)
            {
                FilterCriteria1 = ddlCriteria1.SelectedItem.Text;
            }
            else
            {
                FilterCriteria1 = string.Empty;
            }

            if (ddlEmployee.SelectedIndex > 0)
            {
                EmployeeID = ddlEmployee.SelectedValue;
            }
            else
            {
                EmployeeID = string.Empty;
            }

            if (ddlFilter1.SelectedIndex > 0)
            {
                Filter1 = ddlFilter1.SelectedValue;
            }
            else
            {
                Filter1 = string.Empty;
            }

            // If no report button in this chain is checked, no branch runs, and the postback ends
            // with the page rendered again and no redirect, download or message.
            if (rbReg.Checked == true)
            {
                // Response.Redirect resolves the "~/" prefix against the application root, so the
                // viewer path stays valid when the site runs under a virtual directory.
                string uri = HttpContext.Current.Request.Url.Authority;
                // Passing false to Redirect leaves the request running instead of aborting the
                // thread. Because the branches form an else-if chain, no other report code runs
                // after this line. The date text boxes are copied into the URL exactly as typed.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RegistrationList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);

            }
            else if (rbCatCert.Checked == true)
            {

                // Admission certificates bypass the report viewer. The spreadsheet is fetched from
                // the API and written straight into this response.
                using (var client = new HttpClient())
                {
                    // A failure here, such as GetBaseUrl throwing, Session["FY"] being absent so
                    // that ToString is called on null, or the API being unreachable, is caught
                    // below and not reported. In those cases no file is sent.
                    try
                    {                        
                        // The export path and query are appended to ApiBaseUrl after this call, so
                        // the base it sets must end where a path can follow.
                        GetBaseUrl();

                        // The financial year comes from Session["FY"] and is always sent, as is
                        // the branch.
                        ApiBaseUrl = ApiBaseUrl + "ExportAdmCertificate/toExcel?FY=" + Session["FY"].ToString() + "&BranchID=" + ddlBranch.SelectedValue;

                        // Class and section are added only when something is checked. With branch
                        // 3 and classes "1,2" and nothing else selected, the URL ends
                        // "toExcel?FY=<fy>&BranchID=3&ClassID=1,2".
                        if (IsCheckedClassesVal != "")
                        {
                            // The class value is appended as it stands, so whatever separator the
                            // helper uses between checked IDs reaches the API unchanged.
                            ApiBaseUrl = ApiBaseUrl + "&ClassID=" + IsCheckedClassesVal;
                        }

                        if (IsCheckedSectionVal != "")
                        {
                            // Sections are optional on their own. With classes checked but no
                            // sections, the URL simply ends after ClassID, and with neither it
                            // ends after BranchID.
                            ApiBaseUrl = ApiBaseUrl + "&SectionID=" + IsCheckedSectionVal;
                        }

                        // This HttpClient is created with no BaseAddress, so GetAsync needs
                        // filepath to be an absolute URL. A relative ApiBaseUrl would throw and
                        // end up in the catch below.
                        string filepath = ApiBaseUrl;


                        // Blocks this request until the API answers and then, below, until the
                        // whole body has been read.
                        var result = client.GetAsync(filepath).Result;
                        // On a non-success status nothing is written. The handler falls through
                        // and the page renders as usual.
                        if (result.IsSuccessStatusCode)
                        {
                            // The whole workbook is read into memory before anything is written,
                            // so a failure while reading leaves the page output as it was.
                            var content = result.Content.ReadAsByteArrayAsync().Result;
                            // Every export downloads under this one fixed name, whatever branch,
                            // class or financial year was chosen.
                            string fileName = "AdmCertificateDetails.xlsx";
                            // The buffered page output is dropped so the browser receives only the
                            // workbook bytes under the attachment name.
                            Response.Clear();
                            // This is the standard MIME type for an .xlsx workbook, so the browser
                            // treats the bytes as a spreadsheet rather than as a page.
                            Response.ContentType =
                            "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                            // "attachment" asks the browser to save the file instead of showing
                            // it. The name has no spaces, so it needs no quoting in the header.
                            Response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
                            // The bytes go into the output buffer that was cleared just above, so
                            // the body holds the workbook and nothing else.
                            Response.BinaryWrite(content);
                            // Ends the response so no page markup follows the file.
                            // CompleteRequest then skips the remaining pipeline events for this
                            // request.
                            Response.End();
                            HttpContext.Current.ApplicationInstance.CompleteRequest();
                        }
                    }
                    catch (Exception)
                    {

                    }
                };
            }
            else if (rbRegSummary.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // The registration summary sends the same parameters as the registration list and
                // differs only in the value= report name.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RegistrationSummary&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbExpiredCertificate.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // Expired certificates use the same date, branch, class and section parameters as
                // the registration list, with no status flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ExpiredCertificate&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbRegPoints.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // The same parameter set is used again, and only the report name
                // RegistrationPoints changes.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RegistrationPoints&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbAdmEnquiry.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // Admission enquiries take the same dates, branch, class and section as the
                // registration reports above, again with no criteria or flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmEnquiry&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbAdmnRegister1.Checked == true)
            {
                // Inside this branch, checked means "1" for Normal, Dropout and Leaving. This
                // overrides the values set at the top for Dropout and Leaving.
                if (chkNormal.Checked)
                {
                    // Studying is set from the Normal checkbox and is sent under the name Normal.
                    // Example: Normal and Leaving ticked with Dropout empty gives Normal=1,
                    // Leaving=1 and Dropout=0.
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                // Both admission registers send Criteria1 as display text and Filter1 as a value,
                // so the viewer receives two different kinds of key.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmnRegister1&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Excel=" + Excel, false);
            }
            else if (rbAdmnRegister2.Checked == true)
            {
                // Register 2 builds the same set of values as register 1. Only the report name and
                // the order of the parameters in the URL differ.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmnRegister2&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Filter1=" + Filter1 + "&Excel=" + Excel, false);
            }
            else if (rbAdmnSummary.Checked == true)
            {
                // The admission summary computes the three flags like the registers. Its URL puts
                // BranchID, class and section ahead of the dates and still sends Criteria1.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                // The admission summary sends no Filter1.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmnSummary&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Criteria1=" + FilterCriteria1 + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Excel=" + Excel, false);
            }
            else if (rbDocNotSubmitted.Checked == true)
            {
                // Example: with only Normal ticked, the document report receives Normal=1,
                // Dropout=0 and Leaving=0.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                // The document reports carry no dates or criteria, only branch, class, section and
                // the three status flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=DocNotSubmitted&ClassID=" + IsCheckedClassesVal + "&BranchID=" + ddlBranch.SelectedValue + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbDocumentNotSubmit.Checked == true)
            {
                // This branch repeats the previous one exactly, except that it uses the report
                // name DocNotSubmittedCurrent.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=DocNotSubmittedCurrent&ClassID=" + IsCheckedClassesVal + "&BranchID=" + ddlBranch.SelectedValue + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbStudentList.Checked == true)
            {
                // Any state other than rbListOne checked gives "Two", including when neither list
                // option is checked.
                string LiType = null;
                if (rbListOne.Checked == true)
                {
                    LiType = "One";
                }
                else
                {
                    LiType = "Two";
                }

                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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



                // frname and Filter1 use different tests: Filter1 checks the index and frname
                // checks the value. Example: a placeholder at index 0 with value "-1" gives an
                // empty Filter1 but an frname equal to the placeholder text.
                string frname;
                // frname is the display text of the Filter1 choice. It stays empty when the
                // selected value is null, empty or "0", so the viewer can show a filter caption
                // only when a real filter was picked.
                if (ddlFilter1.SelectedValue == null || ddlFilter1.SelectedValue == "" || ddlFilter1.SelectedValue == "0")
                {
                    frname = "";
                }
                else
                {
                    // A value that passes the test means the list has a selected item, so
                    // SelectedItem is not null here.
                    frname = ddlFilter1.SelectedItem.Text;
                }
                string uri = HttpContext.Current.Request.Url.Authority;
                // List is sent only by this branch and the next two, the house-wise and attendance
                // lists, which build their values the same way.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + frname + "&Excel=" + Excel + "&List=" + LiType, false);
            }
            else if (rbHouseWise.Checked == true)
            {
                // The house-wise list builds exactly the same values as the student list, with
                // only the report name changed.
                string LiType = null;
                if (rbListOne.Checked == true)
                {
                    LiType = "One";
                }
                else
                {
                    LiType = "Two";
                }
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string frname;
                if (ddlFilter1.SelectedValue == null || ddlFilter1.SelectedValue == "" || ddlFilter1.SelectedValue == "0")
                {
                    frname = "";
                }
                else
                {
                    frname = ddlFilter1.SelectedItem.Text;
                }
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=HouseWiseList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + frname + "&Excel=" + Excel + "&List=" + LiType, false);
            }
            else if (rbMonthAtt.Checked == true)
            {
                // The monthly attendance branch also copies the student list's values and sends
                // them under the report name AttendanceSummary.
                string LiType = null;
                if (rbListOne.Checked == true)
                {
                    LiType = "One";
                }
                else
                {
                    LiType = "Two";
                }
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string frname;
                if (ddlFilter1.SelectedValue == null || ddlFilter1.SelectedValue == "" || ddlFilter1.SelectedValue == "0")
                {
                    frname = "";
                }
                else
                {
                    frname = ddlFilter1.SelectedItem.Text;
                }
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AttendanceSummary&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + frname + "&Excel=" + Excel + "&List=" + LiType, false);
            }
            else if (rbClassSecList.Checked == true)
            {
                // The class-and-section list sends frname like the student list, but no List value
                // and no choice between rbListOne and the other option.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string frname;
                if (ddlFilter1.SelectedValue == null || ddlFilter1.SelectedValue == "" || ddlFilter1.SelectedValue == "0")
                {
                    frname = "";
                }
                else
                {
                    frname = ddlFilter1.SelectedItem.Text;
                }

                // The class-and-section list opens only when at least one class and one section
                // are checked. Otherwise a message is shown and the page stays where it is.
                if(IsCheckedClassesVal.ToString() != "")
                {
                    // The class test runs first, so when both lists are empty only the class
                    // message is shown.
                    if (IsCheckedSectionVal.ToString() != "")
                    {
                        string uri = HttpContext.Current.Request.Url.Authority;
                        // Both checked values are non-empty on this path, so this report always
                        // reaches the viewer with a ClassID and a SectionID.
                        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ClassSecList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + frname + "&Filter1=" + Filter1 + "&Excel=" + Excel, false);

                    }
                    else
                    {
                        // ShowMessage is called here instead of a redirect, so the handler ends
                        // without leaving the page.
                        ShowMessage("Atlest one section must be selected out.!");
                    }
                }
                else
                {
                    ShowMessage("Atlest one Class must be selected out.!");
                }
            }
            else if (rbStdHistory.Checked == true)
            {
                // Student history sends the trimmed admission number in place of class, section
                // and criteria, together with the dates, branch and three flags.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                // The admission number is trimmed, so surrounding spaces typed by the user do not
                // reach the viewer.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentHistory&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbsmshistory.Checked == true || rbsmshistorySummary.Checked == true)
            {
                // Either SMS option enters this branch. The inner test then picks the summary
                // whenever its button is checked.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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

                // Both SMS reports share the status flags and differ only in the report name.
                if (rbsmshistorySummary.Checked == true)
                {
                    string uri = HttpContext.Current.Request.Url.Authority;
                    // The summary and the detailed SMS history send identical parameters, so a new
                    // filter has to be added to both redirects.
                    Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SmsHistorySummary&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
                }
                else
                {
                    string uri = HttpContext.Current.Request.Url.Authority;
                    Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SmsHistory&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
                }
            }
            else if (rbCancelList.Checked == true)
            {
                // DLC stays null unless rbDropout is checked. Concatenating null into the URL
                // yields an empty value, so "&DLC=&" is sent in that case.
                String DLC = null;
                // rbDropout is a separate control from rbDropoutList, and in this branch it alone
                // decides whether DLC carries "Cancel".
                if (rbDropout.Checked == true)
                {
                    DLC = "Cancel";
                }

                if (chkCancel.Checked == true)
                {
                    Cancel = "1";
                }
                else
                {
                    Cancel = "1";
                }

                // Type is "I" when the issue-date option is checked and "L" otherwise. The same
                // rule applies to the dropout and leaving lists below.
                if (chkissueDatewise.Checked == true)
                {
                    ReportType = "I";
                }
                else
                {
                    ReportType = "L";
                }
                string uri = HttpContext.Current.Request.Url.Authority;
                // The cancellation list sends no class or section, only branch, dates and its own
                // flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Cancel&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&DLC=" + DLC + "&Cancel=" + Cancel + "&Type=" + ReportType + "&Excel=" + Excel, false);

            }
            else if (rbDropoutList.Checked == true)
            {
                // The dropout list also uses rbDropout to decide DLC. It gives "Dropout" when that
                // button is checked and an empty DLC otherwise.
                String DLC = null;
                if (rbDropout.Checked == true)
                {
                    DLC = "Dropout";
                }

                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "1";
                }


                if (chkissueDatewise.Checked == true)
                {
                    ReportType = "I";
                }
                else
                {
                    ReportType = "L";
                }

                string uri = HttpContext.Current.Request.Url.Authority;
                // The dropout list adds class and section to the same set of values the
                // cancellation list sends.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Dropout&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&DLC=" + DLC + "&Dropout=" + Dropout + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Type=" + ReportType + "&Excel=" + Excel, false);

            }
            else if (rbLeavingList.Checked == true)
            {
                String DLC = null;
                if (rbLeavingList.Checked == true)
                {
                    DLC = "Leaving";
                }

                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "1";
                }
                if (chkissueDatewise.Checked == true)
                {
                    ReportType = "I";
                }
                else
                {
                    ReportType = "L";
                }

                // The leaving list sends the dropout list's parameters with Leaving in place of
                // Dropout, and adds OFY taken from rbOFY.
                string uri = HttpContext.Current.Request.Url.Authority;
                // rbOFY.Checked is a Boolean, so OFY arrives as "True" or "False", not as "1" or
                // "0".
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Leaving&BranchID=" + ddlBranch.SelectedValue + "&OFY=" + rbOFY.Checked + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&DLC=" + DLC + "&Leaving=" + Leaving + "&Type=" + ReportType + "&Excel=" + Excel, false);

            }
            else if (rbRepeaterList.Checked == true)
            {
                // The repeater list sends the criteria, the filter value and all three flags, but
                // no frname.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RepeaterList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbSibling.Checked == true)
            {
                // The sibling list mirrors the repeater list's parameters exactly under the name
                // SiblingList.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SiblingList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbStudentSummary.Checked == true)
            {
                // The student summary sends Criteria1 without Filter1 or frname, along with the
                // dates, class, section and flags.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentSummary&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbDisablity.Checked == true)
            {
                // The disability list sends the same values as the student summary under its own
                // report name.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentDisabilityList&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Excel=" + Excel, false);
            }
            else if (rbDisablitytype.Checked == true)
            {
                // The disability-type report repeats the disability list's values with the name
                // StudentDisabilityType.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentDisabilityType&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Excel=" + Excel, false);
            }
            else if (rbBirthDayList.Checked == true)
            {
                // The birthday list sends the dates, branch, class, section and flags, but no
                // criteria or filter.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BirthDayList&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbListForRemark.Checked == true)
            {
                // The remarks list sends frname and Filter1 like the student list, but has no List
                // value.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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


                string frname;
                if (ddlFilter1.SelectedValue == null || ddlFilter1.SelectedValue == "" || ddlFilter1.SelectedValue == "0")
                {
                    frname = "";
                }
                else
                {
                    frname = ddlFilter1.SelectedItem.Text;
                }
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ListForRemark&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + FilterCriteria1 + "&Filter1=" + Filter1 + "&Normal=" + Studying + "&Dropout=" + Dropout + "&frname=" + frname + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbStdNotPro.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // This report takes only branch, class and section, with no dates or status flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentNotPro&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbSICard.Checked == true)
            {
                // cardtype stays empty when neither face option is checked, and the viewer then
                // receives "SICardType=".
                string cardtype = string.Empty;

                // rbFront is tested first, so FRONT wins if both face buttons are checked
                // together.
                if (rbFront.Checked)
                    cardtype = "FRONT";
                else if (rbBack.Checked)
                    cardtype = "BACK";

                // ID cards send only the Normal flag. Dropout and leaving status are not passed
                // for this report.
                if (chkNormal.Checked)
                {
                    // Example: with Normal ticked the URL gets "&Normal=1", and no dropout or
                    // leaving value follows.
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }

                string uri = HttpContext.Current.Request.Url.Authority;
                // StuAdmnNo and StuToAdmnNo give a trimmed admission-number range, and either end
                // may be empty.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SICard&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&StuToAdmnNo=" + txtToAdmissionNo.Text.Trim() + "&SICardType=" + cardtype + "&Normal=" + Studying + "&Excel=" + Excel, false);
            }
            else if (rbSICardQR.Checked == true)
            {
                // The QR card branch builds the same values as the plain card branch and changes
                // only the report name, to SICardQR.
                string cardtype = string.Empty;

                if (rbFront.Checked)
                    cardtype = "FRONT";
                else if (rbBack.Checked)
                    cardtype = "BACK";

                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }

                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SICardQR&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&StuToAdmnNo=" + txtToAdmissionNo.Text.Trim() + "&SICardType=" + cardtype + "&Normal=" + Studying + "&Excel=" + Excel, false);
            }
            else if (rbSGatePass.Checked == true)
            {
                // The gate-pass list sends only the dates, branch, class and section.
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentGatePassList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbParentRequest.Checked == true)
            {
                // Parent requests use the same five filters as the gate-pass list.
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ParentRequest&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);

            }
            else if (rbParentComplaint.Checked == true)
            {
                // Parent complaints repeat the parent-request parameters under their own report
                // name.
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ParentComplaint&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);

            }
            else if (rbCSD.Checked == true)
            {
                // CSD sends branch, class, section and the three flags, with no dates or criteria.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=CSD&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbCharacterCertificate.Checked == true)
            {
                // The character certificate picks one student by trimmed admission number and
                // still sends all three status flags.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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

                string uri = HttpContext.Current.Request.Url.Authority;
                // RSN tells the viewer which certificate text to use: "CC" here and "BC" for the
                // bonafide and provisional certificates below.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=CharacterCertificate&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&RSN=CC&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);

            }
            else if (rbBonafideCertificate.Checked == true)
            {

                string uri = HttpContext.Current.Request.Url.Authority;
                // Bonafide and provisional certificates send no status flags, only branch and
                // admission number.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BonafideCertificate&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&RSN=BC&Excel=" + Excel, false);

            }
            else if (rbProvisionalCertificate.Checked == true)
            {
                // The provisional certificate sends exactly what the bonafide certificate sends,
                // RSN=BC included, under its own report name.
                string uri = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ProvisionalCertificate&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&RSN=BC&Excel=" + Excel, false);
            }
            else if (rbAgeClassWise.Checked == true)
            {
                // This report trims both date boxes, unlike most branches, which copy the text
                // with any spaces. It sends no class or section.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                // Cancel is sent from the top of the handler; it, Normal, Dropout and Leaving all give
                // "1" when checked.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AgeClassWise&BranchID=" + ddlBranch.SelectedValue + "&TD=" + txtToDate.Text.Trim() + "&FD=" + txtFromDate.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Cancel=" + Cancel + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbEnquiry.Checked == true)
            {
                // The enquiry dates are trimmed in the same way as in the age-wise report.
                if (chkNormal.Checked)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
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
                string uri = HttpContext.Current.Request.Url.Authority;
                // The enquiry report sends no branch, only dates and status flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Enquiry&TD=" + txtToDate.Text.Trim() + "&FD=" + txtFromDate.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
                
            }
            //------PTM Attendance Summary

            else if (rbPtmSummary.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // The PTM summary needs only branch and the date range.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PTMAttendanceSummary&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel, false);
            }
            else if (rbMailLabel.Checked == true)
            {
                string uri = HttpContext.Current.Request.Url.Authority;
                // Mail labels take no filters from this page.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=MailLabel&Excel=" + Excel, false);
            }
        }
        else
        {
            // Users without print permission get this message, and no redirect or download
            // happens.
            lblMsg.ForeColor = System.Drawing.Color.Red;
            // The colour is set first, so the denial shows in red on the page that renders after
            // this postback.
            lblMsg.Text = "Permission Denied...";
        }
    }
}
