/*
 * Builds and sends notifications to students or staff by SMS, WhatsApp or a mobile app. The
 * category list ddlSelect and its sub-filter ddlRoute pick recipients. btnGo_Click then branches
 * on the selected text to loaders, which pass a Hashtable of parameters to a web service and bind
 * the returned rows to one grid while hiding the others. btnSend_Click calls GetAPI, reads API,
 * permission and activity values from ViewState, and chooses a sender by recipient type, send mode
 * and the template IDs that tempid stored. Upload_Click puts an attachment on an FTP folder under
 * a random prefix and keeps its URL in hidden fields, which the SMS, WhatsApp and Both send paths
 * clear afterwards.
 */
using System;
using System.Data;
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Net;
using System.Web.Services;
using System.Collections.Generic;
public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// These public fields start empty, but the methods here keep template values in ViewState
    /// entries with the same names instead.
    /// </summary>
    public string peid = string.Empty;
    public string templateid = string.Empty;
    public string TemplateName = string.Empty;
    #region Student
    /// <summary>
    /// Sets up the sub-filter and the grids when the recipient category changes. It also clears the
    /// old response text and sets the count to 0, so figures from the last category do not stay on
    /// screen. Branches match on the item's display text, so a renamed list item falls through to
    /// the final else. No branch loads recipients; each one binds its grids to null, and loading
    /// waits for btnGo_Click.
    /// </summary>
    protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtResponse.Text = "";
        lblRecordCount.Text = "0";
        // These four categories all fill ddlRoute through BindRoute.
        if (this.ddlSelect.SelectedItem.Text == "Route" || this.ddlSelect.SelectedItem.Text == "Club" || this.ddlSelect.SelectedItem.Text == "House" || this.ddlSelect.SelectedItem.Text == "Transport Students")
        {
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.ddlRoute.Enabled = true;
            this.BindRoute();
            // Binding null clears rows left over from the previous category.
            this.grdData.DataSource = null;
            this.grdData.DataBind();
        }
        else if (ddlSelect.SelectedItem.Text == "Area")
        {
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.ddlRoute.Enabled = true;
            this.BindArea();
            this.grdData.DataSource = null;
            this.grdData.DataBind();
        }
        else if (this.ddlSelect.SelectedItem.Text == "AppNotInstall")
        {
            ddlRoute.Enabled = true;
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.grdDataDefaulter.Visible = false;
            this.grdData.Visible = true;
            this.grdData.DataSource = null;
            this.grdData.DataBind();
            GridView2.Visible = false;
            this.grdData.Visible = false;
            this.GridView1.Visible = true;
            ddlRoute.Items.Clear();
            ddlRoute.Items.Add("Father");
            ddlRoute.Items.Add("Mother");
            ddlRoute.Enabled = true;
            GridView1.DataSource = null;
            GridView1.DataBind();
        }
        else if (this.ddlSelect.SelectedItem.Text == "Caste")
        {
            ddlRoute.Enabled = true;
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.grdDataDefaulter.Visible = false;
            this.grdData.Visible = true;
            this.grdData.DataSource = null;
            this.grdData.DataBind();
            BindCaste();
        }
        else if (this.ddlSelect.SelectedItem.Text == "Concession Category")
        {
            ddlRoute.Enabled = true;
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.grdDataDefaulter.Visible = false;
            this.grdData.Visible = true;
            grdData.DataSource = null;
            grdData.DataBind();
            BindConcession();
        }
        else if (this.ddlSelect.SelectedItem.Text == "Gender")
        {
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.grdDataDefaulter.Visible = false;
            this.grdData.Visible = true;
            this.grdData.DataSource = null;
            this.grdData.DataBind();
            BindGender();
        }
        else if (ddlSelect.SelectedItem.Text == "Blood group")
        {
            this.ddlRoute.Enabled = true;
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.grdDataDefaulter.Visible = false;
            this.grdData.Visible = true;
            this.grdData.DataSource = null;
            this.grdData.DataBind();
            BindBloodGroup();
        }
        else if (ddlSelect.SelectedItem.Text == "Stream")
        {
            this.ddlRoute.Enabled = true;
            this.GridView1.Visible = false;
            this.GridView2.Visible = false;
            this.grdDataDefaulter.Visible = false;
            this.grdData.Visible = true;
            this.grdData.DataSource = null;
            this.grdData.DataBind();
            BindStream();
        }
        else
        {
            // Any other category has no sub-filter. The ddlRoute selection is cleared with index
            // -1, the list is disabled, and both the normal grid and the defaulter grid are
            // emptied.
            this.ddlRoute.SelectedIndex = -1;
            this.ddlRoute.Enabled = false;
            this.GridView2.Visible = false;
            this.GridView1.Visible = false;
            this.grdDataDefaulter.DataSource = null;
            this.grdDataDefaulter.DataBind();
            this.grdData.DataSource = null;
            this.grdData.DataBind();
        }
    }
    /// <summary>
    /// Switches the form to student mode. It enables the category selector, Go, the class and
    /// section grids and chkMTM, and disables and clears the staff selector. No grid is rebound
    /// here; grdEmployee is only hidden, so its rows stay until the staff view is used again.
    /// </summary>
    protected void rbStudent_CheckedChanged(object sender, EventArgs e)
    {
        this.grdEmployee.Visible = false;
        this.ddlSelect.Enabled = true;
        this.btnGo.Enabled = true;
        this.btnGo.Enabled = true;
        this.ddlStaff.Enabled = false;
        this.ddldept.Enabled = false;
        this.ddlStaff.SelectedIndex = -1;
        chkMTM.Enabled = true;
        chkMTM.Visible = true;
        this.grdClass.Enabled = true;
        this.grdSection.Enabled = true;
    }
    /// <summary>
    /// Switches to staff mode. It clears the student category, loads employees through BindEmp and
    /// shows grdEmployee, then disables the student-only controls and empties GridView1 and the
    /// defaulter grid. chkMTM is unchecked as well as hidden, so a checked state cannot carry into
    /// a staff send.
    /// </summary>
    protected void rbStaff_CheckedChanged(object sender, EventArgs e)
    {
        this.ddlSelect.SelectedIndex = -1;
        BindEmp();
        this.grdEmployee.Visible = true;
        this.grdData.Visible = false;
        this.ddlSelect.Enabled = false;
        this.btnGo.Enabled = true;
        this.btnGo.Enabled = true;
        this.ddlStaff.Enabled = true;
        this.ddldept.Enabled = true;
        this.chkMTM.Enabled = false;
        this.chkMTM.Checked = false;
        this.chkMTM.Visible = false;
        this.GridView1.Visible = false;
        this.GridView1.DataSource = null;
        this.GridView1.DataBind();
        this.ddlRoute.Enabled = false;
        this.grdDataDefaulter.Visible = false;
        this.grdDataDefaulter.DataSource = null;
        this.grdDataDefaulter.DataBind();
        this.grdClass.Enabled = false;
        this.grdSection.Enabled = false;
    }
    #region GO
    /// <summary>
    /// Loads recipients for the selected category. Most checks are separate if statements rather
    /// than one chain, so a category that matches more than one block runs each of them in order,
    /// and the last loader to bind a grid decides what is shown. Any exception from a loader is
    /// caught below and shown as a message, which leaves the grids as the last finished step set
    /// them.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            txtResponse.Text = "";
            #region Student
            // All, PTM and Holiday share the GetALL loader. The admission-category filter is reset
            // and locked, because only the Admission Category branch uses it.
            if (ddlSelect.SelectedItem.Text == "All" || ddlSelect.SelectedItem.Text == "PTM" || ddlSelect.SelectedItem.Text == "Holiday")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetALL();
            }
            if (ddlSelect.SelectedItem.Text == "Absent Student")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetAbsentStudent();
            }
            // Response.Redirect with one argument ends the current request, so the later checks
            // are not reached for Homework.
            if (ddlSelect.SelectedItem.Text == "Homework")
            {
                Response.Redirect("~/SchoolOnline/Assignment.aspx");
            }
            if (ddlSelect.SelectedItem.Text == "Late Student")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetLateStudent();
            }
            if (ddlSelect.SelectedItem.Text == "Dropout")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdData.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                GetDropout();
            }
            if (ddlSelect.SelectedItem.Text == "Leaving")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdData.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                GetLeaving();
            }
            // Present Student and Admission Category form an if / else-if pair. Only the Admission
            // Category branch enables ddlAdmissionCategory, and it sets the index to -1 before
            // loading. Later choices in that list reload through
            // ddlAdmissionCategory_SelectedIndexChanged.
            if (ddlSelect.SelectedItem.Text == "Present Student")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetPresentStudent();
            }
            else if (ddlSelect.SelectedItem.Text == "Admission Category")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = true;
                this.ddlRoute.Enabled = false;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetAdmissionCategory();
            }
            if (ddlSelect.SelectedItem.Text == "Birthday")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                // Birthday loads only when txtFromDate has text. Otherwise a prompt is shown and
                // GetBirthday is not called.
                if (txtFromDate.Text != null && txtFromDate.Text != "")
                {
                    GetBirthday();
                }
                else
                {
                    ShowMessage("Select a date first.");
                }
            }
            // Defaulter rows go to grdDataDefaulter, which is made visible while grdData is
            // emptied and hidden. Transport Defaulter below makes the same switch.
            if (ddlSelect.SelectedItem.Text == "Defaulter")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdData.Visible = false;
                this.grdDataDefaulter.Visible = true;
                this.GridView1.Visible = false;
                GetDefaulter();
            }
            if (ddlSelect.SelectedItem.Text == "Transport Students")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = true;
                this.grdDataDefaulter.DataSource = null;
                this.grdDataDefaulter.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetTransportStudents();
            }
            if (ddlSelect.SelectedItem.Text == "Club")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetClub();
            }
            if (ddlSelect.SelectedItem.Text == "House")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetHouse();
            }
            if (ddlSelect.SelectedItem.Text == "Area")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                GridView1.Visible = false;
                GridView2.Visible = false;
                GetArea();
            }
            if (ddlSelect.SelectedItem.Text == "Transport Defaulter")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = true;
                this.grdData.Visible = false;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetTransportDefaulter();
            }
            if (ddlSelect.SelectedItem.Text == "New Admission")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                BindNewAdmissionStudents();
            }
            // New Registration is the only category shown in GridView2; the other three grids are
            // hidden.
            if (ddlSelect.SelectedItem.Text == "New Registration")
            {
                ddlAdmissionCategory.SelectedIndex = -1;
                this.ddlAdmissionCategory.Enabled = false;
                this.ddlRoute.Enabled = false;
                this.GridView1.Visible = false;
                this.grdData.Visible = false;
                this.grdDataDefaulter.Visible = false;
                this.GridView2.Visible = true;
                this.GridView2.DataSource = null;
                this.GridView2.DataBind();
                BindNewRegistrationStudents();
            }
            if (this.ddlSelect.SelectedItem.Text == "Caste")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetCaste();
            }
            if (this.ddlSelect.SelectedItem.Text == "Concession Category")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetClub();
            }
            if (this.ddlSelect.SelectedItem.Text == "Gender")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetGender();
            }
            if (this.ddlSelect.SelectedItem.Text == "Stream")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                GetStream();
            }
            if (ddlSelect.SelectedItem.Text == "Blood group")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                GridView1.Visible = false;
                GridView2.Visible = false;
                GetBloodGroup();
            }
            if (ddlSelect.SelectedItem.Text == "Transport Students")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                GridView1.Visible = false;
                GridView2.Visible = false;
                GetTransportStudents();
            }
            // AppNotInstall resets no grids here. Choosing this category in
            // ddlSelect_SelectedIndexChanged already made GridView1 the visible grid.
            if (ddlSelect.SelectedItem.Text == "AppNotInstall")
            {
                AppNotInstallStudent();
            }
            if (ddlSelect.SelectedItem.Text == "Stream")
            {
                ddlAdmissionCategory.Enabled = false;
                ddlRoute.Enabled = true;
                grdData.DataSource = null;
                grdData.DataBind();
                grdDataDefaulter.Visible = false;
                grdData.Visible = true;
                GridView1.Visible = false;
                GridView2.Visible = false;
                GetStream();
            }
            else if (ddlSelect.SelectedItem.Text == "Concession Category")
            {
                ddlRoute.Enabled = true;
                this.GridView1.Visible = false;
                this.GridView2.Visible = false;
                this.grdDataDefaulter.Visible = false;
                this.grdData.Visible = true;
                this.grdData.DataSource = null;
                this.grdData.DataBind();
                GetConcession();
            }
           // Staff mode is checked at the end for every category, so BindEmp reloads employees
           // whenever rbStaff is checked.
           if (rbStaff.Checked == true)
            {
                BindEmp();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region GO ROUTE
    /// <summary>
    /// Left empty: changing the sub-filter does not reload anything, and the new value is only used
    /// when Go is pressed.
    /// </summary>
    protected void ddlRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    #endregion
    /// <summary>
    /// Reloads the admission-category recipients each time the choice changes, after clearing the
    /// previous response text.
    /// </summary>
    protected void ddlAdmissionCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtResponse.Text = "";
        GetAdmissionCategory();
    }
    #endregion
    #region Send Notification
    /// <summary>
    /// Sends the composed message. After GetAPI, the WhatsApp branch copies the WhatsappAPI entry
    /// into API and clears peid and templateid; the other branch copies API into WhatsappAPI.
    /// Either way both entries and api end up holding the same string. Sending then needs UADD and
    /// Active to pass. If a ViewState entry is missing, ToString on null throws, and the catch
    /// writes the message into txtResponse.
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        try
        {
            GetAPI();
            if (rbwhatsapp.Checked)
            {
                // api is assigned twice; the second assignment, from the API entry, is the value
                // that remains.
                ViewState["API"] = ViewState["WhatsappAPI"].ToString();
                api = ViewState["WhatsappAPI"].ToString();
                api = ViewState["API"].ToString();
                ViewState["peid"] = "";
                ViewState["templateid"] = "";
            }
            else
            {
                ViewState["WhatsappAPI"] = ViewState["API"].ToString();
                api = ViewState["WhatsappAPI"].ToString();
                api = ViewState["API"].ToString();
            }
            // Only the exact text True passes, which is how a bool prints. Any other value,
            // including False, gives Permission Denied.
            if (ViewState["UADD"].ToString() == "True")
            {
                // Active is upper-cased before the check, so yes, Yes and YES all pass.
                if (ViewState["Active"].ToString().ToUpper() == "YES")
                {
                    if (rbBoth.Checked || rbSms.Checked||rbwhatsapp.Checked)
                    {
                        if (rbwhatsapp.Checked)
                        {
                            // For WhatsApp, peid and templateid are set to a single dot after
                            // being cleared above. With Student chosen and Both not checked, the
                            // student branch below then sees non-empty values and uses the
                            // DLT-template sender.
                            ViewState["templateid"] = ".";
                            ViewState["peid"] = ".";
                        }
                        // Staff recipients come first: if rbStaff is checked, the student branches
                        // are skipped whatever the mode.
                        if (this.rbStaff.Checked)
                        {
                            #region Employee
                            SendMessageEmployee();
                            #endregion
                        }
                        else if (rbBoth.Checked && rbStudent.Checked)
                        {
                            GetMacAddress();
                            GetIPAddress();
                            SendMessageStudent();
                            SaveHomework();
                        }
                        else if (rbStudent.Checked)
                        {
                            #region Student
                            // sentWithoutTemplate stops the second block from sending again after
                            // the plain sender has run. For example, empty peid and templateid
                            // give one plain send and set the flag. A peid taken from a chosen
                            // template skips the first block and sends through the template
                            // sender.
                            bool sentWithoutTemplate = false;
                            if (ViewState["peid"].ToString() == "" || ViewState["peid"].ToString() == null)
                            {
                                if (ViewState["templateid"] == "" || ViewState["templateid"].ToString() == null)
                                {
                                    GetMacAddress();
                                    GetIPAddress();
                                    SendMessageStudent();
                                    sentWithoutTemplate = true;
                                }
                            }
                            if (!sentWithoutTemplate && (ViewState["peid"].ToString() != "" || ViewState["peid"].ToString() != null))
                            {
                                if (ViewState["templateid"].ToString() != "" || ViewState["templateid"].ToString() != null)
                                {
                                    GetMacAddress();
                                    GetIPAddress();
                                    SendMessageStudentForDLTTemplates();
                                } 
                            }
                                #endregion
                        }
                        // Attachment state is cleared after any send in SMS, Both or WhatsApp
                        // mode, so the next message starts without the uploaded file. The app-only
                        // path below keeps these values.
                        ImgUrl.Value = string.Empty;
                        PdfUrl.Value = string.Empty;
                        lblAttachment.Text = "";
                    }
                    else if (rbApp.Checked)
                    {
                        // App mode only calls SaveHomework; no API sender runs.
                        SaveHomework();
                    }
                    else
                    {
                        ShowMessage("Please Select Sms Send Mode MobileApp/Text Sms/Whatsapp");
                    }
                }
                else
                {
                    ShowMessage("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.");
                }
            }
            else
            {
                ShowMessage("Permission Denied...");
            }
        }
        catch (Exception ex)
        {
            txtResponse.Text = ex.Message;
        }
    }
    #endregion
    #region SELECT BRANCH CHANGED
    /// <summary>
    /// Calls GetAPI for the new branch first, then reloads employees or classes. In staff mode this
    /// handler disables Go, while rbStaff_CheckedChanged enables it.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetAPI();
        if (this.rbStaff.Checked)
        {
            BindEmp();
            this.grdEmployee.Visible = true;
            this.grdData.Visible = false;
            this.ddlSelect.Enabled = false;
            this.btnGo.Enabled = false;
            this.btnGo.Enabled = false;
        }
        else
        {
            BindClass();
        }
    }
    #endregion
    #region GET DropOut Student
    /// <summary>
    /// Loads dropout students for the selected branch, classes and sections. SelectedClasses and
    /// SelectedSection are called before CheckedClasses and CheckedSection are added to the table.
    /// The service runs USP_masterBindData with Identity GetDataForSMS, Flag Dropout and the
    /// session FY.
    /// </summary>
    private void GetDropout()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            Hashtable htIn = new Hashtable();
            DataSet ds = new DataSet();
            htIn.Add("Identity", "GetDataForSMS");
            htIn.Add("Flag", "Dropout");
            htIn.Add("FY", Session["FY"]);
            htIn.Add("BranchID", ddlBranch.SelectedValue);
            htIn.Add("ClassID", CheckedClasses);
            htIn.Add("SectionID", CheckedSection);
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            ds = db.GetDataset("USP_masterBindData", htIn);
            // A result with at least one table is bound even if that table has no rows, and the
            // count then shows 0. Only a result with no tables triggers No Record Found.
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
            db = null;
            htIn = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion
    #region GET Leaving Student
    /// <summary>
    /// Same steps as GetDropout with Flag Leaving. Both bind grdData and take lblRecordCount from
    /// the first table's row count.
    /// </summary>
    private void GetLeaving()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            Hashtable htIn = new Hashtable();
            DataSet ds = new DataSet();
            htIn.Add("Identity", "GetDataForSMS");
            htIn.Add("Flag", "Leaving");
            htIn.Add("FY", Session["FY"]);
            htIn.Add("BranchID", ddlBranch.SelectedValue);
            htIn.Add("ClassID", CheckedClasses);
            htIn.Add("SectionID", CheckedSection);
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            ds = db.GetDataset("USP_masterBindData", htIn);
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
            db = null;
            htIn = null;
            ds = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion
    #region ddl Template selected Index changed
    /// <summary>
    /// Reloads the message body and template IDs each time a different template is picked.
    /// </summary>
    protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
    {
        tempid();
    }
    #endregion
    #region tempid
    /// <summary>
    /// Looks up the template chosen in ddlTemplate, using its value as ShortCode. It copies
    /// MessageMatter into the message box and keeps peid, templateid and TemplateName in ViewState
    /// for btnSend_Click. When no row comes back nothing changes, so values from an earlier
    /// template stay in ViewState.
    /// </summary>
    public void tempid()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            DataTable dt = new DataTable();
            htIn.Add("Identity", "GetTemplate");
            htIn.Add("ShortCode", ddlTemplate.SelectedValue);
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            dt = db.GetTable("USP_mstMessageTemplate", htIn);
            if (dt.Rows.Count > 0)
            {
                txtMessageBody.Text = dt.Rows[0]["MessageMatter"].ToString();
                ViewState["peid"] = dt.Rows[0]["peid"].ToString();
                ViewState["templateid"] = dt.Rows[0]["templateid"].ToString();
                ViewState["TemplateName"] = dt.Rows[0]["TemplateName"].ToString();
            }
            db = null;
            htIn = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion

    #region FTP Upload Function
    /// <summary>
    /// Uploads the chosen file and records where it went. FTPUpload returns the folder-relative
    /// path, and its extension decides which hidden field gets the full URL. A .pdf in any letter
    /// case fills PdfUrl and clears ImgUrl; anything else fills ImgUrl and clears PdfUrl, so only
    /// one attachment URL is set at a time. For example, a path ending in Report.PDF fills PdfUrl.
    /// With no file only the labels are cleared; the hidden fields keep their values.
    /// </summary>
    protected void Upload_Click(object sender, EventArgs e)
    {

        if (FileUpload1.HasFile)
        {
            string Imgurl = string.Empty;
            Imgurl = FTPUpload("Document");

            // Attachments
            lblAttachment.Text = Path.GetFileName(Imgurl) + " uploaded successfully";
            // The relative path is kept in lblAttachmentVal, and the label above shows only the
            // file name part.
            lblAttachmentVal.Text = Imgurl;
            // Get the Extention for Pdf and Imges
            FileInfo info = new FileInfo(Imgurl);
            // FileInfo is used only to read the extension from the path string; Extension includes
            // the leading dot, such as .pdf.
            string extn = info.Extension;

            // Imges Extention .png .jpeg .jpg.
            if (string.Equals(extn, ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                ImgUrl.Value = string.Empty;
                PdfUrl.Value = "https://files.example" + Imgurl;
            }
            else
            {
                PdfUrl.Value = string.Empty;
                ImgUrl.Value = "https://files.example" + Imgurl;
            }

        }
        else
        {
            // Attachments
            lblAttachment.Text = "";
            lblAttachmentVal.Text = "";
        }
    }


    /// <summary>
    /// Builds the target address by joining, with nothing in between, the FtpUrl setting, the
    /// FtpFolderWhatsapp setting, a 50-character random prefix and the file name with spaces
    /// removed. The settings must therefore carry their own slashes. For example, a folder /docs/
    /// and an upload named My File.pdf return /docs/ followed by the prefix and MyFile.pdf. The
    /// returned value leaves out the server part.
    /// </summary>
    protected string FTPUpload(string Phototype)
    {
        string ftpServerIP = ConfigurationManager.AppSettings["FtpUrl"];
        string ftpUserName = ConfigurationManager.AppSettings["FtpUser"];
        string ftpPassword = ConfigurationManager.AppSettings["FtpPass"];

        string ftpURI = ConfigurationManager.AppSettings["FtpFolderWhatsapp"];

        string ftpSer = ftpServerIP;
        string ftpFol = ftpURI;

        // With 62 possible characters at each of 50 positions, two uploads of the same file name
        // are very unlikely to get the same path and overwrite each other.
        string RandonString = GetRandomAlphanumericString(50);

        string msg = string.Empty;
        Stream File;

        // Path.GetFileName strips any folder part that a browser sends along with the file name.
        msg = Path.GetFileName(FileUpload1.FileName);
        File = FileUpload1.PostedFile.InputStream;
        // FileBytes gives the whole upload in memory; its length sets ContentLength, and the same
        // array is passed to CopyStream as the buffer.
        byte[] filelenght = FileUpload1.FileBytes;
        msg = msg.Replace(" ", "");

        try
        {
            FtpWebRequest reqFTP;

            reqFTP = (FtpWebRequest)FtpWebRequest.Create(ftpSer + "" + ftpFol + "" + RandonString + "" + msg);
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
            reqFTP.Credentials = new NetworkCredential(ftpUserName, ftpPassword);
            reqFTP.ContentLength = filelenght.Length;
            reqFTP.UsePassive = true;
            reqFTP.UseBinary = true;
            reqFTP.ServicePoint.ConnectionLimit = filelenght.Length;
            reqFTP.EnableSsl = false;

            // The request stream is disposed before GetResponse, which finishes the upload and
            // returns the server's reply. The reply is closed at once, because only a failure
            // matters here.
            using (Stream strm = reqFTP.GetRequestStream())
            {
                // Copy the File
                CopyStream(File, strm, filelenght);
            }
            {
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                response.Close();
            }

            return ftpFol + RandonString + msg;

        }
        catch (WebException ex)
        {
            // The FTP server's status description becomes the message callers see. This relies on
            // ex.Response being an FtpWebResponse.
            throw new Exception((ex.Response as FtpWebResponse).StatusDescription);
        }
    }

    /// <summary>
    /// Rewinds input and copies it in chunks the size of the given array, using that array itself
    /// as the buffer, so its contents are overwritten as the copy goes. Setting Position needs a
    /// seekable stream; a stream that cannot seek throws NotSupportedException.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        input.Position = 0;
        // This Method Copy the Files from source to Destination.
        byte[] buffer = filelenght;
        int bytesRead;
        // Read returns 0 only at end of stream, which ends the loop. A shorter read writes only
        // the bytes actually read.
        while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, bytesRead);
        }
    }
    /// <summary>
    /// Produces length characters drawn from the 26 upper-case letters, 26 lower-case letters and
    /// 10 digits.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        return GetRandomString(length, alphanumericCharacters);
    }

    /// <summary>
    /// Takes 8 cryptographically random bytes for each output character and maps each 64-bit value
    /// into the character set with a modulo. With 64-bit values and a small set, the modulo bias is
    /// negligible. Duplicates are removed first, so a repeated character gets no extra weight. For
    /// example, with the 62 alphanumerics a value of 125 gives index 1, which is B.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // The cap keeps length * 8 inside int range. int.MaxValue / 8 is 268,435,455, and times 8
        // that is 2,147,483,640.
        if (length > int.MaxValue / 8) // 250 million chars ought to be enough for anybody
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Distinct keeps first-seen order, so indexes follow the order of the supplied set.
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        var bytes = new byte[length * 8];
        var result = new char[length];
        // The generator is disposed as soon as the byte array is filled.
        using (var cryptoProvider = new RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }
        for (int i = 0; i < length; i++)
        {
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    #endregion
    

    /// <summary>
    /// Second send handler: sets api from the API entry in ViewState, then runs ExecuteSMS for
    /// staff or m_chkLive_CheckedChanged for students. It does not call GetAPI, so the API entry
    /// must already exist from an earlier request. If it is missing, ToString on null throws, and
    /// this handler has no catch.
    /// </summary>
    protected async void btnSend2_Click(object sender, EventArgs e)
    {
        // whatsapp
        WhatsappWeb objWhatsappWeb = new WhatsappWeb();

        api = ViewState["API"].ToString();

        if (rbStaff.Checked == true)
        {
            ExecuteSMS();

        }
        else if (rbStudent.Checked == true)
        {

            m_chkLive_CheckedChanged();

        }

    }
    #endregion
    #region Employee


    /// <summary>
    /// Returns the text inside each pair of curly braces, in order; for example, Dear {Name}, fee
    /// {Amount} gives Name and Amount. The lazy .*? stops at the first closing brace, so {a}{b}
    /// gives two items and {x{y}} gives x{y. Dot does not match a newline, so a placeholder split
    /// across lines is not found. Empty braces add an empty string, and a null input makes Matches
    /// throw ArgumentNullException.
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        // Define a regular expression pattern to match the data enclosed in curly braces
        string pattern = @"\{(.*?)\}";

        // Create a List to store the extracted data
        List<string> dataList = new List<string>();

        // Create a Regex object
        Regex regex = new Regex(pattern);

        // Find matches in the input string
        MatchCollection matches = regex.Matches(input);

        // Iterate over the matches and add the extracted data to the list
        foreach (Match match in matches)
        {
            // Group 1 is the captured text without the braces.
            dataList.Add(match.Groups[1].Value);
        }

        return dataList;
    }

    #endregion


}
