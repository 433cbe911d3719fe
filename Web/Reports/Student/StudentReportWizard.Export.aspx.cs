/*
 * Handles the export button of the student report wizard. Once ViewState grants print rights, it
 * reads the wizard's radio buttons, checkboxes, drop-downs and text boxes and turns the chosen
 * report into a query string for ReportViewer.aspx, with Excel set to TRUE. Two radio-button
 * chains run one after the other. The first covers registration, certificate-expiry and enquiry
 * reports; the second covers the certificate-detail download and all the remaining reports. Most
 * branches redirect without ending the request. The certificate-detail branch instead fetches a
 * spreadsheet from a web API and writes it straight into the response as a download. The status
 * flags and the class and section selections are class members that this handler assigns or reads
 * while building each link.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.XPath;

public partial class Reports_Student_StudentReportWizard : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Produces either a viewer link or a file download for the checked report option. When
    /// ViewState UPRINT is not the string True, it only shows a red message. If no report radio
    /// button is checked, neither chain matches and the page completes as an ordinary postback with
    /// no redirect.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // ViewState must already hold UPRINT, because ToString is called on it directly. The
        // comparison is case-sensitive against True, so a stored bool true passes (its ToString
        // gives True), while a stored string "true" does not.
        if (ViewState["UPRINT"].ToString() == "True")
        {
            // These opening assignments map checked to 0 and unchecked to 1 for Cancel, Dropout
            // and Leaving. Every branch below that puts Dropout or Leaving into its URL first
            // reassigns it with the opposite mapping (checked gives 1). The values set here
            // therefore stay in effect only for branches that do not send them.
            if (chkCancel.Checked == true)
            {
                Cancel = "0";
            }
            else
            {
                Cancel = "1";
            }
            if (chkDropout.Checked == true)
            {
                Dropout = "0";
            }
            else
            {
                Dropout = "1";
            }
            if (chkLeaving.Checked == true)
            {
                Leaving = "0";
            }
            else
            {
                Leaving = "1";
            }
            // Runs before any link is built because the class- and section-filtered URLs below
            // read IsCheckedClassesVal and IsCheckedSectionVal, and this handler never assigns
            // those itself.
            IsSelectedClassBind();
            IsSelectedSectionBind();
            // Row1String will carry the criteria drop-down's display text and Row2String the
            // filter drop-down's value, not its text. Both fall back to empty, so an unused
            // criterion adds nothing after its key in the URL.
            string Row1String = null, Row2String = null;
            // Excel is always "TRUE", so every report link built here sends Excel=TRUE to the viewer.
            string Excel = "TRUE";
            // Index 0 is treated as no choice. For example, with the first item selected,
            // Row1String becomes empty and the link contains Criteria1= followed directly by the
            // next ampersand.
            if (ddlCriteria1.SelectedIndex > 0)
            {
                Row1String = ddlCriteria1.SelectedItem.Text;
            }
            else
            {
                Row1String = string.Empty;
            }
            if (ddlEmployee.SelectedIndex > 0)
            {
                string SCriteria2Value = ddlEmployee.SelectedValue;

            }
            else
            {
                string SCriteria2Value = string.Empty;

            }
            // SelectedValue is used here, while the Fname blocks further down use
            // SelectedItem.Text of the same drop-down. Filter1 and frname can therefore carry
            // different strings for one selection, such as a numeric value and its caption.
            if (ddlFilter1.SelectedIndex > 0)
            {
                Row2String = ddlFilter1.SelectedValue;
            }
            else
            {
                Row2String = string.Empty;
            }
            // First chain: these five reports send only the date range, branch, class and section.
            // Response.Redirect with false sets the redirect without ending the request, so
            // control falls through to the second chain below.
            if (rbReg.Checked == true)
            {
                string curPath = HttpContext.Current.Request.Url.Authority;
                // Passing false avoids the thread abort that ending the response would raise. The
                // page still finishes its life cycle, and the browser follows the Location header
                // afterwards.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RegistrationList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbExpiredCertificate.Checked == true)
            {
                string curPath = HttpContext.Current.Request.Url.Authority;
                // Same parameter set as the registration list; only the value name given to the
                // viewer differs.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ExpiredCertificate&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbRegSummary.Checked == true)
            {
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RegistrationSummary&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbRegPoints.Checked == true)
            {
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RegistrationPoints&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbAdmEnquiry.Checked == true)
            {
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmEnquiry&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            // The second chain starts with a plain if, not else if, so it is evaluated even after
            // a first-chain branch has set a redirect. Another redirect or download happens only
            // if one of these radio buttons is also checked.
            if (rbCatCert.Checked == true)
            {
                // Downloads the admission-certificate workbook from the web API instead of
                // redirecting to the viewer. The HttpClient is disposed when the using block ends.
                using (var httpClient = new HttpClient())
                {
                    try
                    {
                        // Must run before the URL is built, because the address starts with
                        // ApiBaseUrl, which is read on the very next line.
                        GetBaseUrl();
                        // The API is filtered by the session's FY value plus branch, class and
                        // section. Session FY must be present, because ToString is called on it
                        // directly.
                        string url = ApiBaseUrl + "ExportAdmCertificate/toExcel?FY=" + Session["FY"].ToString() + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal;
                        // .Result blocks the request thread until the API has answered; the body
                        // is read the same way below.
                        var response = httpClient.GetAsync(url).Result;
                        // Only a success status produces a download. Any other status writes
                        // nothing, and the page renders as a normal postback.
                        if (response.IsSuccessStatusCode)
                        {
                            byte[] fileBytes = response.Content.ReadAsByteArrayAsync().Result;
                            string fileName = "AdmCertificateDetails.xlsx";
                            // Clear discards any page output already buffered, so the workbook
                            // bytes form the whole response body.
                            Response.Clear();
                            // The Open XML spreadsheet content type matches the xlsx file name,
                            // and the attachment disposition makes the browser save the file
                            // rather than display it.
                            Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                            Response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
                            Response.BinaryWrite(fileBytes);
                            // End sends the buffered file to the client and stops further page
                            // processing, so no page markup is appended to the workbook.
                            Response.End();
                            HttpContext.Current.ApplicationInstance.CompleteRequest();
                           

                        }

                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else if (rbMonthAtt.Checked == true)
            {
                // LiType is One when rbListOne is checked and Two in every other case, including
                // when no list radio button is checked.
                string LiType = null;
                if (rbListOne.Checked == true)
                    LiType = "One";
                else
                    LiType = "Two";
                // Normal, Dropout and Leaving are rebuilt here with checked meaning 1. For
                // example, with only the Normal box checked, the link carries
                // Normal=1&Dropout=0&Leaving=0.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string Fname;
                // Fname is blank when the filter value is null, empty or 0; otherwise it takes the
                // item's display text. An item whose value is 0 therefore yields frname= with
                // nothing after it, even if its caption is not empty.
                if ((ddlFilter1.SelectedValue == null) || (ddlFilter1.SelectedValue == "") || (ddlFilter1.SelectedValue == "0"))
                {
                    Fname = "";
                }
                else
                {
                    Fname = ddlFilter1.SelectedItem.Text;
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                // Like the student and house-wise lists, this link carries both frname and List in
                // addition to the criteria, filter and status flags.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AttendanceSummary&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Filter1=" + Row2String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + Fname + "&Excel=" + Excel + "&List=" + LiType, false);
            }
            else if (rbAdmnRegister1.Checked == true)
            {
                // Uses the same flag mapping as above. The link adds Criteria1 and Filter1 but not
                // frname or List.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmnRegister1&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Filter1=" + Row2String + "&Excel=" + Excel, false);

            }
            else if (rbAdmnRegister2.Checked == true)
            {
                // Has the same parameters as AdmnRegister1; only the value name passed to the
                // viewer differs.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmnRegister2&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Filter1=" + Row2String + "&Excel=" + Excel, false);
            }
            else if (rbAdmnSummary.Checked == true)
            {
                // Sends Criteria1 but not Filter1, so the filter drop-down has no effect on this
                // report's link.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmnSummary&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Criteria1=" + Row1String + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Excel=" + Excel, false);
            }
            else if (rbDocNotSubmitted.Checked == true)
            {
                // Sends no dates, criteria or filter; the link carries only class, branch, section
                // and the three status flags.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=DocNotSubmitted&ClassID=" + IsCheckedClassesVal + "&BranchID=" + ddlBranch.SelectedValue + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbDocumentNotSubmit.Checked == true)
            {
                // Same parameters as the branch above, sent under the value name
                // DocNotSubmittedCurrent.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=DocNotSubmittedCurrent&ClassID=" + IsCheckedClassesVal + "&BranchID=" + ddlBranch.SelectedValue + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbStudentList.Checked == true)
            {
                // Builds the same list type, flags and Fname as the attendance branch and sends
                // the full set of filters.
                string LiType = null;
                if (rbListOne.Checked == true)
                    LiType = "One";
                else
                    LiType = "Two";
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string Fname;
                if ((ddlFilter1.SelectedValue == null) || (ddlFilter1.SelectedValue == "") || (ddlFilter1.SelectedValue == "0"))
                {
                    Fname = "";
                }
                else
                {
                    Fname = ddlFilter1.SelectedItem.Text;
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Filter1=" + Row2String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + Fname + "&Excel=" + Excel + "&List=" + LiType, false);
            }
            else if (rbHouseWise.Checked == true)
            {
                // Parameter for parameter the same as the student list; only the value name
                // differs.
                string LiType = null;
                if (rbListOne.Checked == true)
                    LiType = "One";
                else
                    LiType = "Two";
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string Fname;
                if ((ddlFilter1.SelectedValue == null) || (ddlFilter1.SelectedValue == "") || (ddlFilter1.SelectedValue == "0"))
                {
                    Fname = "";
                }
                else
                {
                    Fname = ddlFilter1.SelectedItem.Text;
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=HouseWiseList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Filter1=" + Row2String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + Fname + "&Excel=" + Excel + "&List=" + LiType, false);

            }
            else if (rbStdNotPro.Checked == true)
            {
                // Sends only branch, class and section; dates, criteria and status checkboxes are
                // not passed.
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentNotPro&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbClassSecList.Checked == true)
            {
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string Fname;
                if ((ddlFilter1.SelectedValue == null) || (ddlFilter1.SelectedValue == "") || (ddlFilter1.SelectedValue == "0"))
                {
                    Fname = "";
                }
                else
                {
                    Fname = ddlFilter1.SelectedItem.Text;
                }
                // Only this report checks its input: at least one class and one section must be
                // selected, otherwise ShowMessage runs and no redirect happens. Both values are
                // compared with empty after ToString.
                if (IsCheckedClassesVal.ToString() != "")
                {
                    if (IsCheckedSectionVal.ToString() != "")
                    {
                        string curPath = HttpContext.Current.Request.Url.Authority;
                        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ClassSecList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&frname=" + Fname + "&Filter1=" + Row2String + "&Excel=" + Excel, false);
                    }
                    else
                    {
                        // The section test sits inside the class test, so when both are missing
                        // only the class message is shown.
                        ShowMessage("Atlest one section must be selected out.!");
                    }
                }
                else
                {
                    ShowMessage("Atlest one Class must be selected out.!");
                }
            }
            else if (rbCancelList.Checked == true)
            {
                // DTipe stays null unless rbDropout is checked. A null concatenates as an empty
                // string, so the link then contains DLC=&Excel=TRUE.
                string DTipe = null;
                if (rbDropout.Checked == true)
                    DTipe = "Cancel";
                string curPath = HttpContext.Current.Request.Url.Authority;
                // The cancel list is filtered by branch and dates only; class, section and status
                // flags are not sent.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Cancel&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&DLC=" + DTipe + "&Excel=" + Excel, false);
            }
            else if (rbDropoutList.Checked == true)
            {
                // DTipe is Dropout only when rbDropout is checked. Only the Dropout flag is
                // rebuilt and sent here, not Normal or Leaving, although class and section are
                // included.
                string DTipe = null;
                if (rbDropout.Checked == true)
                {
                    DTipe = "Dropout";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Dropout&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&DLC=" + DTipe + "&Dropout=" + Dropout + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Excel=" + Excel, false);
            }
            else if (rbLeavingList.Checked == true)
            {
                // This branch is entered only when rbLeavingList is checked, so the inner test
                // always passes and DLC is always Leaving here.
                string DTipe = null;
                if (rbLeavingList.Checked == true)
                {
                    DTipe = "Leaving";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                // OFY is appended as a bool, which renders as True or False in the query string.
                // Class and section are not sent for this report.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Leaving&BranchID=" + ddlBranch.SelectedValue + "&OFY=" + rbOFY.Checked + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&DLC=" + DTipe + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbStdHistory.Checked == true)
            {
                // Filters by the trimmed admission number instead of class and section, together
                // with the dates and the three flags.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentHistory&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbRepeaterList.Checked == true)
            {
                // Sends the full criteria, filter and flag set but no frname or List.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RepeaterList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Filter1=" + Row2String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbSibling.Checked == true)
            {
                // Same parameter set as the repeater list under the value name SiblingList.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SiblingList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Filter1=" + Row2String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbStudentSummary.Checked == true)
            {
                // Sends Criteria1 but not Filter1, alongside dates, class, section and the flags.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentSummary&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbDisablity.Checked == true)
            {
                // Same parameters as the student summary, with the flags in a different order,
                // which does not change the values received.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentDisabilityList&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Normal=" + Studying + "&Leaving=" + Leaving + "&Dropout=" + Dropout + "&Excel=" + Excel, false);
            }
            else if (rbBirthDayList.Checked == true)
            {
                // Sends no criteria or filter; only dates, branch, class, section and the three
                // flags.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BirthDayList&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbListForRemark.Checked == true)
            {
                // Same full parameter set as the repeater and sibling lists under the value name
                // ListForRemark.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ListForRemark&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Criteria1=" + Row1String + "&Filter1=" + Row2String + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbSICard.Checked == true)
            {
                // SType is FRONT or BACK depending on the side radio buttons. It stays empty when
                // neither is checked, which gives SICardType= with no value.
                string SType = string.Empty;
                if (rbFront.Checked)
                    SType = "FRONT";
                else if (rbBack.Checked)
                    SType = "BACK";
                // Only the Normal flag is rebuilt for the SICard links; Dropout and Leaving are
                // not sent.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SICard&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&SICardType=" + SType + "&Normal=" + Studying + "&Excel=" + Excel, false);
            }
            else if (rbSICardQR.Checked == true)
            {
                // Adds StuToAdmnNo from the second admission box, so this variant takes a pair of
                // admission numbers as well as branch, class and section.
                string SType = string.Empty;
                if (rbFront.Checked)
                    SType = "FRONT";
                else if (rbBack.Checked)
                    SType = "BACK";
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SICardQR&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&StuToAdmnNo=" + txtToAdmissionNo.Text.Trim() + "&SICardType=" + SType + "&Normal=" + Studying + "&Excel=" + Excel, false);
            }
            else if (rbPtmSummary.Checked == true)
            {
                // Sends only branch and dates.
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PTMAttendanceSummary&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel, false);
            }
            else if (rbSGatePass.Checked == true)
            {
                // Sends only dates and branch, like the branch above.
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentGatePassList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Excel, false);
            }
            else if (rbCSD.Checked == true)
            {
                // Sends branch, class, section and the flags, but no dates.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=CSD&BranchID=" + ddlBranch.SelectedValue + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbCharacterCertificate.Checked == true)
            {
                // Filters by a single trimmed admission number and passes RSN=CC with the three
                // flags.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=CharacterCertificate&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&RSN=CC&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbBonafideCertificate.Checked == true)
            {
                // Sends no status flags; only branch, admission number and the RSN code.
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BonafideCertificate&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&RSN=BC&Excel=" + Excel, false);
            }
            else if (rbProvisionalCertificate.Checked == true)
            {
                // Same parameters as the bonafide link, including RSN=BC; only the value name
                // differs.
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ProvisionalCertificate&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&RSN=BC&Excel=" + Excel, false);
            }
            else if (rbAgeClassWise.Checked == true)
            {
                // The dates are trimmed here, unlike in most branches, and class and section are
                // not sent.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AgeClassWise&BranchID=" + ddlBranch.SelectedValue + "&FD=" + txtFromDate.Text.Trim() + "&TD=" + txtToDate.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbEnquiry.Checked == true)
            {
                // Sends no branch, class or section; the link carries only the trimmed dates and
                // the flags.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Enquiry&TD=" + txtToDate.Text.Trim() + "&FD=" + txtFromDate.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
            }
            else if (rbMailLabel.Checked == true)
            {
                // Sends no filters at all, only the report name and Excel.
                string curPath = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=MailLabel&Excel=" + Excel, false);
            }
            else if (rbsmshistory.Checked == true || rbsmshistorySummary.Checked == true)
            {
                // One branch serves both SMS radio buttons. The flags are rebuilt once, and then
                // the summary radio button decides which value name is sent.
                if (chkNormal.Checked == true)
                {
                    Studying = "1";
                }
                else
                {
                    Studying = "0";
                }
                if (chkDropout.Checked == true)
                {
                    Dropout = "1";
                }
                else
                {
                    Dropout = "0";
                }
                if (chkLeaving.Checked == true)
                {
                    Leaving = "1";
                }
                else
                {
                    Leaving = "0";
                }
                // The summary radio button is tested first, so if both were checked,
                // SmsHistorySummary would be sent.
                if (rbsmshistorySummary.Checked == true)
                {
                    string curPath = HttpContext.Current.Request.Url.Authority;
                    Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SmsHistorySummary&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
                }
                else
                {
                    string curPath = HttpContext.Current.Request.Url.Authority;
                    Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SmsHistory&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim() + "&Normal=" + Studying + "&Dropout=" + Dropout + "&Leaving=" + Leaving + "&Excel=" + Excel, false);
                }
            }
        }
        else
        {
            // Reached only when UPRINT is not True. No flags are touched, no link is built, and
            // the message label turns red.
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Text = "Permission Denied...";
        }
    }
}
