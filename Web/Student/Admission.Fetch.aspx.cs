/*
 * Fills the student admission form when the fetch button is clicked, from one of two lookups
 * through SmsServicesClient.GetDataset. A non-empty admission number loads a saved admission from
 * USP_tblAdmission, filtered by the search branch and the session's FY. That result uses four
 * tables: the main record, the document list, the admitted-session placement and the transport
 * months. Otherwise the registration number, if given, loads a registration from
 * USP_tblRegistrationOnline to prefill a new admission. Besides the controls, the page keeps
 * ViewState["ID"] and the save button caption, and any exception ends the handler and puts its
 * message into lblMessage.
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

using System.Web.Configuration;
using System.Data.OleDb;
using System.Data.SqlClient;
using WebService;

public partial class Student_Admission : System.Web.UI.Page
{
    protected void BtnFetch_Click(object sender, EventArgs e)
    {
        // Both message labels are hidden with an inline display:none at the start of each click.
        // Later code shows lblMessage again by removing that style (see 652 and 664), so a message
        // from an earlier postback does not linger.
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            // A non-empty admission number picks the saved-admission lookup and nothing else; the
            // registration number is read only in the else branch. So when both boxes are filled,
            // txtRegnNo is ignored.
            if ((txtAdmNo.Text != "") && (txtAdmNo.Text != null))
            {
                // Each lookup builds a new client and a Hashtable of named parameters, and
                // GetDataset returns a DataSet. All four keys are always sent here, and FY comes
                // straight from Session, so its value depends on what set that session entry
                // earlier.
                SmsServicesClient db = new SmsServicesClient();

                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();

                ht.Add("Admissionno", txtAdmNo.Text);
                ht.Add("Identity", "GetDataAdmNo");
                ht.Add("BranchID", ddlSerachBranch.SelectedValue);
                ht.Add("FY", Session["FY"]);
                ds = db.GetDataset("USP_tblAdmission", ht);

                // With zero rows in the first table, none of the fields below are touched, btnSave
                // keeps its caption and no message is shown; the form stays as it was.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The branch dropdown is locked once a saved admission is loaded, so the
                    // branch stays the one stored on the record.
                    ddlBranchID.Enabled = false;
                    // The record's ID is kept in ViewState as a string, so it stays with this page
                    // across its postbacks after this handler returns.
                    ViewState["ID"] = ds.Tables[0].Rows[0][("ID")].ToString();

                    txtAdmissionNo.Text = ds.Tables[0].Rows[0][("AdmissionNo")].ToString();
                    txtDate.Text = ds.Tables[0].Rows[0][("AdmissionDate")].ToString();
                    txtDOJ.Text = ds.Tables[0].Rows[0][("DOJ")].ToString();
                    // The branch is selected first because the next call reads it back from
                    // ddlBranchID.SelectedValue. BindClassADMNO therefore runs for the record's
                    // branch, and it runs before the class dropdowns are set at 437 and 452. If
                    // BranchID is not among the dropdown's items, SelectedValue throws and the
                    // catch block shows the message.
                    ddlBranchID.SelectedValue = ds.Tables[0].Rows[0][("BranchID")].ToString();
                    BindClassADMNO(Convert.ToInt32(ddlBranchID.SelectedValue));
                    ddlFather.SelectedValue = ds.Tables[0].Rows[0][("Fsalute")].ToString();
                    txtFatherName.Text = ds.Tables[0].Rows[0][("FatherName")].ToString();
                    txtFirstName.Text = ds.Tables[0].Rows[0][("SFirstName")].ToString();
                    txtLastName.Text = ds.Tables[0].Rows[0][("SLastName")].ToString();


                    ddlMother.SelectedValue = ds.Tables[0].Rows[0][("Msalute")].ToString();
                    txtMotherName.Text = ds.Tables[0].Rows[0][("MotherName")].ToString();
                    txtFatherMobNo.Text = ds.Tables[0].Rows[0][("FMobileNo")].ToString();

                    // The three gender checks compare exact strings, so a value matching none of
                    // them leaves every radio button as it already was. None of them is unchecked
                    // here.
                    if (ds.Tables[0].Rows[0][("Gender")].ToString() == "Male")
                        rbMale.Checked = true;
                    if (ds.Tables[0].Rows[0][("Gender")].ToString() == "Female")
                        rbFemale.Checked = true;
                    if (ds.Tables[0].Rows[0][("Gender")].ToString() == "Tran")
                        rbothr.Checked = true;


                    // A non-null photo column is read as a byte array and embedded as a base64
                    // data URI. The URI is always labelled image/png, whatever bytes were stored;
                    // for example, 3 stored bytes become 4 base64 characters. A DBNull column
                    // shows the placeholder upload image instead.
                    if (ds.Tables[0].Rows[0]["SPhoto"] != DBNull.Value)
                    {
                        byte[] photo = (byte[])ds.Tables[0].Rows[0]["SPhoto"];
                        imgStudent.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(photo);
                    }
                    else
                    {
                        imgStudent.ImageUrl = "../img/upload-image.jpg";
                    }

                    if (ds.Tables[0].Rows[0]["FPhoto"] != DBNull.Value)
                    {
                        byte[] photo = (byte[])ds.Tables[0].Rows[0]["FPhoto"];
                        imgFather.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(photo);
                    }
                    else
                    {
                        imgFather.ImageUrl = "../img/upload-image.jpg";
                    }

                    if (ds.Tables[0].Rows[0]["MPhoto"] != DBNull.Value)
                    {
                        byte[] photo = (byte[])ds.Tables[0].Rows[0]["MPhoto"];
                        imgMother.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(photo);
                    }
                    else
                    {
                        imgMother.ImageUrl = "../img/upload-image.jpg";
                    }

                    if (ds.Tables[0].Rows[0]["GPhoto"] != DBNull.Value)
                    {
                        byte[] photo = (byte[])ds.Tables[0].Rows[0]["GPhoto"];
                        imgGaurdian.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(photo);
                    }
                    else
                    {
                        imgGaurdian.ImageUrl = "../img/upload-image.jpg";
                    }

                    // Each DropDownList SelectedValue assignment must match an existing item
                    // value, or ASP.NET throws ArgumentOutOfRangeException. A DBNull column turns
                    // into "" through ToString. Any throw jumps to the catch, and the controls
                    // already filled above keep their new values.
                    ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0][("AdmissionCategoryID")].ToString();

                    txtDateOfBirth.Text = ds.Tables[0].Rows[0][("DOB")].ToString();

                    hfDOBInWords.Value = ds.Tables[0].Rows[0][("DOBinWords")].ToString();

                    txtAge.Text = ds.Tables[0].Rows[0][("AgeYYMMDD")].ToString();

                    // The type is first selected by value. The loop then looks for an item whose
                    // visible text equals the same stored string and, when one matches, selects
                    // that item instead. The first matching index wins.
                    ddlAdmissionType.SelectedValue = ds.Tables[0].Rows[0][("AdmissionType")].ToString();

                    for (int i = 0; i < ddlAdmissionType.Items.Count; i++)
                    {
                        if (ddlAdmissionType.Items[i].Text == ds.Tables[0].Rows[0][("AdmissionType")].ToString())
                        {
                            ddlAdmissionType.SelectedIndex = i;
                            break;
                        }
                    }
                    txtPresentaddress.Text = ds.Tables[0].Rows[0][("Address")].ToString();
                    txtPincode.Text = ds.Tables[0].Rows[0][("PinCode")].ToString();
                    ddlSingleParent.SelectedValue = ds.Tables[0].Rows[0][("SingleParent")].ToString();
                    txtSibling.Text = ds.Tables[0].Rows[0][("SiblingAdmNo")].ToString();
                    ddlCity.SelectedValue = ds.Tables[0].Rows[0][("CityID")].ToString();
                    ddlState.SelectedValue = ds.Tables[0].Rows[0][("StateID")].ToString();
                    txtPPincode.Text = ds.Tables[0].Rows[0][("PPinCode")].ToString();
                    ddlPCity.SelectedValue = ds.Tables[0].Rows[0][("PCityID")].ToString();
                    ddlPState.SelectedValue = ds.Tables[0].Rows[0][("PStateID")].ToString();
                    txtPermanentaddress.Text = ds.Tables[0].Rows[0][("PAddress")].ToString();

                    // The living-with dropdown is set only when the column's text is non-empty, so
                    // a DBNull or empty column leaves the current selection in place instead of
                    // throwing.
                    if ((ds.Tables[0].Rows[0][("LivingwithID")].ToString() != null) && (ds.Tables[0].Rows[0][("LivingwithID")].ToString() != ""))
                    {
                            ddlLivingWith.SelectedValue = ds.Tables[0].Rows[0][("LivingwithID")].ToString();
                    }

                    txtContactNo.Text = ds.Tables[0].Rows[0][("ContactNo")].ToString();
                    txtSMSALERT.Text = ds.Tables[0].Rows[0][("SMSALERT")].ToString();
                    ddlCommunityID.SelectedValue = ds.Tables[0].Rows[0][("CommunityID")].ToString();
                    ddlReligionID.SelectedValue = ds.Tables[0].Rows[0][("ReligionID")].ToString();
                    ddlBloodGroupID.SelectedValue = ds.Tables[0].Rows[0][("BloodGroupID")].ToString();
                    ddlLanguageID.SelectedValue = ds.Tables[0].Rows[0][("LanguageID")].ToString();
                    ddlNationalityID.SelectedValue = ds.Tables[0].Rows[0][("NationalityID")].ToString();
                    ddlCategory.SelectedValue = ds.Tables[0].Rows[0][("CategoryID")].ToString();
                    txtStudPreSchoolName.Text = ds.Tables[0].Rows[0][("StudPreSchoolName")].ToString();
                    txtStudPreSchoolClass.Text = ds.Tables[0].Rows[0][("StudPreSchoolClass")].ToString();
                    txtStudPreSchoolAddress.Text = ds.Tables[0].Rows[0][("StudPreSchoolAddress")].ToString();
                    txtAttendance.Text = ds.Tables[0].Rows[0][("Attendance")].ToString();
                    txtStudPreSchoolPercent.Text = ds.Tables[0].Rows[0][("StudPreSchoolPercent")].ToString();
                    txtStudPreSchoolTCdate.Text = ds.Tables[0].Rows[0][("StudPreSchoolTCdate")].ToString();
                    ddlFQualification.SelectedValue = ds.Tables[0].Rows[0][("FQualificationID")].ToString();
                    ddlFOccupation.SelectedValue = ds.Tables[0].Rows[0][("FOccupationID")].ToString();
                    ddlFDesignation.SelectedValue = ds.Tables[0].Rows[0][("FDesignationID")].ToString();
                    ddlMQualification.SelectedValue = ds.Tables[0].Rows[0][("MQualificationID")].ToString();
                    ddlMDesignation.SelectedValue = ds.Tables[0].Rows[0][("MDesignationID")].ToString();
                    ddlMOccupation.SelectedValue = ds.Tables[0].Rows[0][("MOccupationID")].ToString();
                    txtFEmail.Text = ds.Tables[0].Rows[0][("FEmailAddress")].ToString();
                    txtFatherMobNo.Text = ds.Tables[0].Rows[0][("FMobileNo")].ToString();
                    txtFOfficalAddress.Text = ds.Tables[0].Rows[0][("FOfficialAdd")].ToString();
                    txtFIncome.Text = ds.Tables[0].Rows[0][("FAnnualIncome")].ToString();
                    txtMEmail.Text = ds.Tables[0].Rows[0][("MEmailAddress")].ToString();
                    txtSEmailAddress.Text = ds.Tables[0].Rows[0][("SEmailAddress")].ToString();
                    txtMobileNo.Text = ds.Tables[0].Rows[0][("MMobileNo")].ToString();
                    txtStudentMobNo.Text = ds.Tables[0].Rows[0][("SMobileNo")].ToString();
                    txtMOfficalAddress.Text = ds.Tables[0].Rows[0][("MOfficialAdd")].ToString();
                    txtMIncome.Text = ds.Tables[0].Rows[0][("MAnnualIncome")].ToString();
                    txtSRNo.Text = ds.Tables[0].Rows[0][("SSrno")].ToString();
                    txtAdhaStNo.Text = ds.Tables[0].Rows[0][("SAadharNo")].ToString();
                    txtAdharFathNo.Text = ds.Tables[0].Rows[0][("FAadharNo")].ToString();
                    txtAdharMothNo.Text = ds.Tables[0].Rows[0][("MAadharNo")].ToString();

                    // A bit column's ToString gives "True" or "False", so only "True" checks the
                    // box. DBNull gives "", and that or any other text unchecks it. The same rule
                    // is used for IsMSE below.
                    if (ds.Tables[0].Rows[0]["IsFSE"].ToString() == "True")
                    {
                        chkIsFSE.Checked = true;
                    }
                    else
                    {
                        chkIsFSE.Checked = false;
                    }

                    if (ds.Tables[0].Rows[0]["IsMSE"].ToString() == "True")
                    {
                        chkIsMSE.Checked = true;
                    }
                    else
                    {
                        chkIsMSE.Checked = false;
                    }

                    txtG1Name.Text = ds.Tables[0].Rows[0][("G1Name")].ToString();
                    txtG2Name.Text = ds.Tables[0].Rows[0][("G2Name")].ToString();
                    txtG1MobNo.Text = ds.Tables[0].Rows[0][("G1MobNo")].ToString();
                    txtG2MobNo.Text = ds.Tables[0].Rows[0][("G2MobNo")].ToString();
                    txtG1Address.Text = ds.Tables[0].Rows[0][("G1Address")].ToString();
                    txtG2Address.Text = ds.Tables[0].Rows[0][("G2Address")].ToString();

                    // The transport mode is matched by item text, not value. If no item's text
                    // equals the stored string, SelectedIndex is left unchanged.
                    for (int i = 0; i < ddlTransportMode.Items.Count; i++)
                    {
                        if (ddlTransportMode.Items[i].Text == ds.Tables[0].Rows[0][("TransportMode")].ToString())
                        {
                            ddlTransportMode.SelectedIndex = i;
                            break;
                        }
                    }

                    // "School" and "Private" take the same steps except for the driver list that
                    // is bound first. Any other mode, including an empty value, goes to the else
                    // branch at 301, which disables and clears the transport fields.
                    if (ds.Tables[0].Rows[0][("TransportMode")].ToString() == "School")
                    {
                        // BindSchDriver runs before the pick/drop and driver selections below, so
                        // those selections are made against the list it binds.
                        BindSchDriver();

                        // The pick/drop type is matched by text. The first item whose text equals
                        // TransportType is selected, and with no match the index stays as it was.
                        for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                        {
                            if (ddlPickDrop.Items[i].Text == ds.Tables[0].Rows[0][("TransportType")].ToString())
                            {
                                ddlPickDrop.SelectedIndex = i;
                                break;
                            }
                        }

                        // These route, stand, area and driver selections use SelectedValue, so a
                        // stored ID missing from its dropdown throws. Every column must exist in
                        // the first result table.
                        ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0][("AreaID")].ToString();
                        ddlPickRoute.SelectedValue = ds.Tables[0].Rows[0][("PickRouteID")].ToString();
                        ddlPickStand.SelectedValue = ds.Tables[0].Rows[0][("PickStandID")].ToString();
                        ddlDropRoute.SelectedValue = ds.Tables[0].Rows[0][("DropRouteID")].ToString();
                        ddlDropStand.SelectedValue = ds.Tables[0].Rows[0][("DropStandID")].ToString();
                        ddlDropArea.SelectedValue = ds.Tables[0].Rows[0][("PAreaID")].ToString();
                        ddlPvtdriver.SelectedValue = ds.Tables[0].Rows[0][("PrivateDriverID")].ToString();
                        txtPickTime.Text = ds.Tables[0].Rows[0][("ArrivalTime")].ToString();
                        txtDropTime.Text = ds.Tables[0].Rows[0][("DropTime")].ToString();
                        ds.Tables[0].Rows[0][("TransportMonthID")].ToString();

                        // The month grid binds the fourth result table (index 3). Only these two
                        // transport branches read it, so in them the DataSet must hold at least
                        // four tables, or the index throws.
                        grdMonthName.DataSource = ds.Tables[3];
                        grdMonthName.DataBind();

                        // With a school or private mode, all route, stand, area and driver
                        // controls are enabled, the time labels are shown, and the month grid is
                        // turned on for editing.
                        ddlPickRoute.Enabled = true;
                        ddlPickStand.Enabled = true;

                        ddlDropRoute.Enabled = true;
                        ddlDropStand.Enabled = true;

                        ddlPickDrop.Enabled = true;
                        ddlPresentarea.Enabled = true;
                        ddlPvtdriver.Enabled = true;
                        ddlDropArea.Enabled = true;

                        lblPickTime.Visible = true;

                        lblDropTime.Visible = true;

                        grdMonthName.Enabled = true;
                    }
                    else if (ds.Tables[0].Rows[0][("TransportMode")].ToString() == "Private")
                    {

                        // BindPvtDriver replaces the school-driver binding for the private mode.
                        // Everything after it in this branch matches the school branch.
                        BindPvtDriver();

                        for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                        {
                            if (ddlPickDrop.Items[i].Text == ds.Tables[0].Rows[0][("TransportType")].ToString())
                            {
                                ddlPickDrop.SelectedIndex = i;
                                break;
                            }
                        }

                        ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0][("AreaID")].ToString();
                        ddlPickRoute.SelectedValue = ds.Tables[0].Rows[0][("PickRouteID")].ToString();
                        ddlPickStand.SelectedValue = ds.Tables[0].Rows[0][("PickStandID")].ToString();
                        ddlDropRoute.SelectedValue = ds.Tables[0].Rows[0][("DropRouteID")].ToString();
                        ddlDropStand.SelectedValue = ds.Tables[0].Rows[0][("DropStandID")].ToString();
                        ddlDropArea.SelectedValue = ds.Tables[0].Rows[0][("PAreaID")].ToString();
                        ddlPvtdriver.SelectedValue = ds.Tables[0].Rows[0][("PrivateDriverID")].ToString();
                        txtPickTime.Text = ds.Tables[0].Rows[0][("ArrivalTime")].ToString();
                        txtDropTime.Text = ds.Tables[0].Rows[0][("DropTime")].ToString();
                        ds.Tables[0].Rows[0][("TransportMonthID")].ToString();

                        grdMonthName.DataSource = ds.Tables[3];
                        grdMonthName.DataBind();

                        ddlPickRoute.Enabled = true;
                        ddlPickStand.Enabled = true;

                        ddlDropRoute.Enabled = true;
                        ddlDropStand.Enabled = true;

                        ddlPickDrop.Enabled = true;
                        ddlPresentarea.Enabled = true;
                        ddlPvtdriver.Enabled = true;
                        ddlDropArea.Enabled = true;

                        lblPickTime.Visible = true;

                        lblDropTime.Visible = true;

                        grdMonthName.Enabled = true;

                    }
                    else
                    {
                        // With no recognised mode, the pick/drop controls are disabled, but
                        // ddlDropArea is set to enabled. The time labels are hidden while the two
                        // time text boxes are made visible.
                        ddlPickRoute.Enabled = false;
                        ddlPickStand.Enabled = false;

                        ddlDropRoute.Enabled = false;
                        ddlDropStand.Enabled = false;

                        ddlPickDrop.Enabled = false;
                        ddlPresentarea.Enabled = false;
                        ddlPvtdriver.Enabled = false;
                        ddlDropArea.Enabled = true;

                        grdMonthName.Enabled = false;

                        lblPickTime.Visible = false;
                        txtPickTime.Visible = true;

                        lblDropTime.Visible = false;
                        txtDropTime.Visible = true;

                        // SelectedIndex = -1 clears the selection on each route, stand and driver
                        // dropdown, so no earlier choice remains when the form is later saved.
                        ddlPickStand.SelectedIndex = -1;
                        ddlPickRoute.SelectedIndex = -1;
                        ddlDropRoute.SelectedIndex = -1;
                        ddlDropStand.SelectedIndex = -1;
                        ddlPvtdriver.SelectedIndex = -1;

                        // Every month row's child checkbox is cleared. The null check skips rows
                        // where FindControl returns no control named chkMonthChild.
                        foreach (GridViewRow gvrow in grdMonthName.Rows)
                        {
                            CheckBox chk = (CheckBox)gvrow.FindControl("chkMonthChild");
                            if (chk != null)
                            {
                                chk.Checked = false;
                            }
                        }
                        // The header "select all" box is unchecked only if it is checked. The cast
                        // and the Checked read rely on the grid's header row holding a control
                        // named chkMonthParent.
                        CheckBox chkall = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
                        if (chkall.Checked)
                        {
                            chkall.Checked = false;
                        }

                    }

                    // The document grid binds the second result table (index 1) in every
                    // admission-path fetch, whatever the transport mode.
                    grdDocumentList.DataSource = ds.Tables[1];
                    grdDocumentList.DataBind();

                    // Transfer case is picked by item text. A stored value that matches no item's
                    // text leaves the current selection alone.
                    for (int i = 0; i < ddlTransferCase.Items.Count; i++)
                    {
                        if (ddlTransferCase.Items[i].Text == ds.Tables[0].Rows[0][("TransferCase")].ToString())
                        {
                            ddlTransferCase.SelectedIndex = i;
                            break;
                        }
                    }

                    // Caste is skipped for an empty value and also for "0". Either way the
                    // dropdown keeps its current choice instead of being set to a zero ID.
                    if ((ds.Tables[0].Rows[0][("CasteID")].ToString() != null) && (ds.Tables[0].Rows[0][("CasteID")].ToString() != "") && (ds.Tables[0].Rows[0][("CasteID")].ToString() != "0"))
                    {
                        ddlCaste.SelectedValue = ds.Tables[0].Rows[0][("CasteID")].ToString();
                    }

                    // From here each optional column is applied only when its text is non-empty.
                    // DBNull gives "" through ToString, so a null column keeps the control's
                    // existing value rather than clearing it or throwing on SelectedValue.
                    if ((ds.Tables[0].Rows[0][("OnlyChild")].ToString() != null) && (ds.Tables[0].Rows[0][("OnlyChild")].ToString() != ""))
                    {
                        ddlOnlyChild.SelectedValue = ds.Tables[0].Rows[0][("OnlyChild")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("OnlyGirlChild")].ToString() != null) && (ds.Tables[0].Rows[0][("OnlyGirlChild")].ToString() != ""))
                    {
                        ddlOnlyGirlChild.SelectedValue = ds.Tables[0].Rows[0][("OnlyGirlChild")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("OtherDetailsIfany")].ToString() != null) && (ds.Tables[0].Rows[0][("OtherDetailsIfany")].ToString() != ""))
                    {
                        txtOtherDetails.Text = ds.Tables[0].Rows[0][("OtherDetailsIfany")].ToString();
                    }

                    // The pre-school percent was already written unconditionally at 152. This
                    // guarded write puts back the same value whenever it is non-empty.
                    if ((ds.Tables[0].Rows[0][("StudPreSchoolPercent")].ToString() != null) && (ds.Tables[0].Rows[0][("StudPreSchoolPercent")].ToString() != ""))
                    {
                        txtStudPreSchoolPercent.Text = ds.Tables[0].Rows[0][("StudPreSchoolPercent")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("BPL")].ToString() != null) && (ds.Tables[0].Rows[0][("BPL")].ToString() != ""))
                    {
                        ddlBelong.SelectedValue = ds.Tables[0].Rows[0][("BPL")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("DAG")].ToString() != null) && (ds.Tables[0].Rows[0][("DAG")].ToString() != ""))
                    {
                        ddlDAG.SelectedValue = ds.Tables[0].Rows[0][("DAG")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("SBankID")].ToString() != null) && (ds.Tables[0].Rows[0][("SBankID")].ToString() != ""))
                    {
                        ddlBank.SelectedValue = ds.Tables[0].Rows[0][("SBankID")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("TOD")].ToString() != null) && (ds.Tables[0].Rows[0][("TOD")].ToString() != ""))
                    {
                        txtDisability.Text = ds.Tables[0].Rows[0][("TOD")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("SBAccNo")].ToString() != null) && (ds.Tables[0].Rows[0][("SBAccNo")].ToString() != ""))
                    {
                        txtBankAcc.Text = ds.Tables[0].Rows[0][("SBAccNo")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("SBIFSCCode")].ToString() != null) && (ds.Tables[0].Rows[0][("SBIFSCCode")].ToString() != ""))
                    {
                        txtIFSCCode.Text = ds.Tables[0].Rows[0][("SBIFSCCode")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("MOI")].ToString() != null) && (ds.Tables[0].Rows[0][("MOI")].ToString() != ""))
                    {
                        txtMediumInstruction.Text = ds.Tables[0].Rows[0][("MOI")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("AdoptedChild")].ToString() != null) && (ds.Tables[0].Rows[0][("AdoptedChild")].ToString() != ""))
                    {
                        ddlAdoptedChild.SelectedValue = ds.Tables[0].Rows[0][("AdoptedChild")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("AdoptedChild")].ToString() != null) && (ds.Tables[0].Rows[0][("AdoptedChild")].ToString() != ""))
                    {
                        ddlAdoptedChild.SelectedValue = ds.Tables[0].Rows[0][("AdoptedChild")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("SubjectsStudied")].ToString() != null) && (ds.Tables[0].Rows[0][("SubjectsStudied")].ToString() != ""))
                    {
                        txtSubjectStudies.Text = ds.Tables[0].Rows[0][("SubjectsStudied")].ToString();
                    }

                    if ((ds.Tables[0].Rows[0][("ExtraActivity")].ToString() != null) && (ds.Tables[0].Rows[0][("ExtraActivity")].ToString() != ""))
                    {
                        txtExtraActivity.Text = ds.Tables[0].Rows[0][("ExtraActivity")].ToString();
                    }

                    // The admitted-session block reads the third result table (index 2) and
                    // requires it to have at least one row. It fills the plain-named class,
                    // section, roll and fee controls, while the "Cur" controls below take their
                    // values from the main record.
                    lblAdmitSession.Text = ds.Tables[2].Rows[0]["FY"].ToString();

                    // The class group is selected before the class, section and stream. All of
                    // these run after BindClassADMNO at 47, so the class dropdown has already been
                    // bound for the branch.
                    ddlCurProgram.SelectedValue = ds.Tables[2].Rows[0][("ClassGroupid")].ToString();
                    ddlClass.SelectedValue = ds.Tables[2].Rows[0][("ClassID")].ToString();
                    ddlSection.SelectedValue = ds.Tables[2].Rows[0][("SectionID")].ToString();
                    ddlStream.SelectedValue = ds.Tables[2].Rows[0][("StreamID")].ToString();
                    txtRollNo.Text = ds.Tables[2].Rows[0][("RollNo")].ToString();
                    ddlConcession.SelectedValue = ds.Tables[2].Rows[0][("ConcessionID")].ToString();
                    ddlFeeGroup.SelectedValue = ds.Tables[2].Rows[0][("FeeGroupID")].ToString();
                    ddlHouseID.SelectedValue = ds.Tables[2].Rows[0][("HouseID")].ToString();
                    ddlClubID.SelectedValue = ds.Tables[2].Rows[0][("ClubID")].ToString();
                    txtFeeNo.Text = ds.Tables[2].Rows[0][("FeeNo")].ToString();

                    // CURRENT SESSION

                    lblCurSession.Text = ds.Tables[0].Rows[0]["FY"].ToString();

                    // In the first result table the admit group, class and section come from the
                    // Admit* columns, but stream, roll, concession, fee group, house, club and fee
                    // number come from the same-named columns that table 2 supplies for the other
                    // block.
                    ddlProgram.SelectedValue = ds.Tables[0].Rows[0][("AdmitClassGroupID")].ToString();
                    ddlCurClass.SelectedValue = ds.Tables[0].Rows[0][("AdmitClassID")].ToString();
                    ddlCurSec.SelectedValue = ds.Tables[0].Rows[0][("AdmitSectionID")].ToString();
                    ddlCurStream.SelectedValue = ds.Tables[0].Rows[0][("StreamID")].ToString();
                    txtCurRollNo.Text = ds.Tables[0].Rows[0][("RollNo")].ToString();
                    ddlCurConcession.SelectedValue = ds.Tables[0].Rows[0][("ConcessionID")].ToString();
                    ddlCurFeeGroup.SelectedValue = ds.Tables[0].Rows[0][("FeeGroupID")].ToString();
                    ddlCurHouseID.SelectedValue = ds.Tables[0].Rows[0][("HouseID")].ToString();
                    ddlCurClubID.SelectedValue = ds.Tables[0].Rows[0][("ClubID")].ToString();
                    txtCurFeeNo.Text = ds.Tables[0].Rows[0][("FeeNo")].ToString();

                    // BindResultHistory runs after both placement blocks are filled and takes no
                    // arguments.
                    BindResultHistory();

                    // Each status column is turned to text and parsed by Convert.ToBoolean, which
                    // accepts "True" or "False" in any letter case. A DBNull column becomes "",
                    // fails to parse with a FormatException, and ends in the catch block.
                    bool boolDropOut = Convert.ToBoolean(ds.Tables[0].Rows[0]["DropOut"].ToString());
                    bool boolLeaving = Convert.ToBoolean(ds.Tables[0].Rows[0]["Leaving"].ToString());
                    bool boolCancel = Convert.ToBoolean(ds.Tables[0].Rows[0]["Cancel"].ToString());

                    // When several flags are true, the later checks overwrite the label. CANCEL
                    // beats LEAVING, which beats DROP-OUT; for example, DropOut and Cancel both
                    // true shows CANCEL. Only all three false shows STUDYING.
                    if ((boolDropOut == true) || (boolLeaving == true) || (boolCancel == true))
                    {
                        if (boolDropOut == true)
                        {
                            lblStudentStatus.Text = "DROP-OUT";

                        }

                        if (boolLeaving == true)
                        {
                            lblStudentStatus.Text = "LEAVING";

                        }

                        if (boolCancel == true)
                        {
                            lblStudentStatus.Text = "CANCEL";

                        }
                    }
                    else
                    {
                        lblStudentStatus.Text = "STUDYING";

                    }


                    // The two sessions are compared as FY strings. When they are equal, the "Cur"
                    // controls are disabled and the admitted-session controls enabled; when they
                    // differ, the reverse. Exactly one of the two placement groups can be edited
                    // after each fetch.
                    if (ds.Tables[2].Rows[0]["FY"].ToString() == ds.Tables[0].Rows[0]["FY"].ToString())
                    {
                        ddlCurClass.Enabled = false;
                        ddlCurSec.Enabled = false;
                        ddlCurStream.Enabled = false;
                        txtCurRollNo.Enabled = false;
                        ddlCurConcession.Enabled = false;
                        ddlCurFeeGroup.Enabled = false;
                        ddlCurHouseID.Enabled = false;
                        ddlCurClubID.Enabled = false;
                        txtCurFeeNo.Enabled = false;

                        ddlClass.Enabled = true;
                        ddlSection.Enabled = true;
                        ddlStream.Enabled = true;
                        txtRollNo.Enabled = true;
                        ddlConcession.Enabled = true;
                        ddlFeeGroup.Enabled = true;
                        ddlHouseID.Enabled = true;
                        ddlClubID.Enabled = true;
                        txtFeeNo.Enabled = true;

                    }
                    else
                    {
                        ddlCurClass.Enabled = true;
                        ddlCurSec.Enabled = true;
                        ddlCurStream.Enabled = true;
                        txtCurRollNo.Enabled = true;
                        ddlCurConcession.Enabled = true;
                        ddlCurFeeGroup.Enabled = true;
                        ddlCurHouseID.Enabled = true;
                        ddlCurClubID.Enabled = true;
                        txtCurFeeNo.Enabled = true;

                        ddlClass.Enabled = false;
                        ddlSection.Enabled = false;
                        ddlStream.Enabled = false;
                        txtRollNo.Enabled = false;
                        ddlConcession.Enabled = false;
                        ddlFeeGroup.Enabled = false;
                        ddlHouseID.Enabled = false;
                        ddlClubID.Enabled = false;
                        txtFeeNo.Enabled = false;
                    }

                    // The save button reads "Update" only after a saved admission has been loaded.
                    // The registration path below leaves its caption unchanged.
                    btnSave.Text = "Update";
                }

                // The local references are cleared before leaving the branch.
                db = null;
                ht = null;
                ds = null;
            }
            else
            {
                SmsServicesClient db = new SmsServicesClient();

                Hashtable ht = new Hashtable();
                DataSet ds = new DataSet();

                // FY is always sent, while RegNo is added only when the box has text. With an
                // empty box the request carries only FY and the Identity value.
                ht.Add("FY", Session["FY"]);
                if ((txtRegnNo.Text != null) && (txtRegnNo.Text != ""))
                    ht.Add("RegNo", txtRegnNo.Text);

                ht.Add("Identity", "GetDataForAdmission");
                ds = db.GetDataset("USP_tblRegistrationOnline", ht);
                // The first row of the first table prefills the form. Unlike the admission path,
                // ViewState["ID"], the photos and the document grid are not touched here.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                    txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                    txtPresentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                    txtPresentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                    lblAdmitSession.Text = ds.Tables[0].Rows[0]["FY"].ToString();

                    // This stream dropdown sits in the admitted-session block, and it is set here
                    // before the branch and class lists are rebound.
                    ddlStream.SelectedValue = ds.Tables[0].Rows[0]["StreamID"].ToString();

                    // The branch is selected, then read again from the raw column with
                    // Convert.ToInt32. A DBNull BranchID there throws InvalidCastException, which
                    // the catch reports.
                    ddlBranchID.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();
                    int BranchID = Convert.ToInt32(ds.Tables[0].Rows[0][("BranchID")]);
                    // BindClass runs with that branch before the class and section selections
                    // below, so those values are matched against the list it binds.
                    BindClass(BranchID);

                    ddlClass.SelectedValue = ds.Tables[0].Rows[0]["AdmitClassID"].ToString();
                    ddlSection.SelectedValue = ds.Tables[0].Rows[0]["AdmitSectionID"].ToString();

                    // Here the male and female radio buttons uncheck each other explicitly. The
                    // "Tran" case only checks its own button and leaves the other two as they
                    // were.
                    if (ds.Tables[0].Rows[0][("Gender")].ToString() == "Male")
                    {
                        rbMale.Checked = true;
                        rbFemale.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0][("Gender")].ToString() == "Female")
                    {
                        rbFemale.Checked = true;
                        rbMale.Checked = false;
                    }

                    if (ds.Tables[0].Rows[0][("Gender")].ToString() == "Tran")
                        rbothr.Checked = true;

                    txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                    txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                    txtMotherName.Text = ds.Tables[0].Rows[0]["MotherName"].ToString();
                    txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();
                    txtMobileNo.Text = ds.Tables[0].Rows[0]["MMobileNo"].ToString();
                    ddlReligionID.SelectedValue = ds.Tables[0].Rows[0]["ReligionID"].ToString();
                    ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["CategoryID"].ToString();
                    txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                    txtPresentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                    txtPincode.Text = ds.Tables[0].Rows[0]["PinCode"].ToString();
                    ddlSingleParent.SelectedValue = ds.Tables[0].Rows[0]["SingleParent"].ToString();
                    // Several controls take a column other than their own name suggests. The
                    // student mobile number and the SMS alert box both get ContactNo, and the
                    // permanent address, city and state repeat the present ones. Later writes
                    // overwrite earlier ones, so txtFatherMobNo ends with the SMSALERT value
                    // rather than FMobileNo from 595.
                    txtStudentMobNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                    ddlCity.SelectedValue = ds.Tables[0].Rows[0]["CityID"].ToString();
                    ddlState.SelectedValue = ds.Tables[0].Rows[0]["StateID"].ToString();
                    ddlPCity.SelectedValue = ds.Tables[0].Rows[0]["CityID"].ToString();
                    ddlPState.SelectedValue = ds.Tables[0].Rows[0]["StateID"].ToString();
                    txtPermanentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                    txtPPincode.Text = ds.Tables[0].Rows[0]["PPin"].ToString();
                    ddlReligionID.SelectedValue = ds.Tables[0].Rows[0]["ReligionID"].ToString();
                    ddlBloodGroupID.SelectedValue = ds.Tables[0].Rows[0]["BloodGroupID"].ToString();
                    ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["CategoryID"].ToString();
                    ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0]["AdmissioncategoryID"].ToString();
                    txtFEmail.Text = ds.Tables[0].Rows[0]["FEmailAddress"].ToString();
                    txtFatherMobNo.Text = ds.Tables[0].Rows[0]["SMSALERT"].ToString();
                    txtSMSALERT.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                    txtMEmail.Text = ds.Tables[0].Rows[0]["MEmailAddress"].ToString();
                    txtMobileNo.Text = ds.Tables[0].Rows[0]["MMobileNo"].ToString();
                    txtAdhaStNo.Text = ds.Tables[0].Rows[0]["SAadharNo"].ToString();
                    txtSEmailAddress.Text = ds.Tables[0].Rows[0]["SEmailAddreses"].ToString();
                    ddlFOccupation.SelectedValue = ds.Tables[0].Rows[0]["FOccupation"].ToString();
                    ddlFDesignation.SelectedValue = ds.Tables[0].Rows[0]["FDesignation"].ToString();
                    ddlMOccupation.SelectedValue = ds.Tables[0].Rows[0]["MOccupation"].ToString();
                    ddlMDesignation.SelectedValue = ds.Tables[0].Rows[0]["MDesignation"].ToString();
                    ddlProgram.SelectedValue = ds.Tables[0].Rows[0]["Classgroupid"].ToString();
                    // Transport mode and area are set by value here, with no month grid or route
                    // binding. The enable/disable switching of the admission path is not applied
                    // to these controls.
                    ddlTransportMode.SelectedValue = ds.Tables[0].Rows[0]["TransportMode"].ToString();
                    ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["TransportArea"].ToString();

                    // The employee flags come from the ISFatherEmployee and ISMotherEmployee
                    // columns. As at 175, only the text "True" checks each box.
                    if (ds.Tables[0].Rows[0]["ISFatherEmployee"].ToString() == "True")
                    {
                        chkIsFSE.Checked = true;
                    }
                    else
                    {
                        chkIsFSE.Checked = false;
                    }

                    if (ds.Tables[0].Rows[0]["ISMotherEmployee"].ToString() == "True")
                    {
                        chkIsMSE.Checked = true;
                    }
                    else
                    {
                        chkIsMSE.Checked = false;
                    }

                }
                else
                {
                    // With no registration row, the branch dropdown is unlocked again and
                    // lblMessage gets a ready-made HTML popup. Removing the display style added at
                    // 21 makes it visible.
                    ddlBranchID.Enabled = true;
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>No Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    lblMessage.Style.Remove("display");

                }

                db = null;
                ht = null;
                ds = null;
            }
        }
        catch (Exception ex)
        {
            // Any exception from the service call, a missing table or column, a failed
            // SelectedValue or a parse failure stops the handler. Only ex.Message is shown, and
            // the controls filled before the failure keep their new values.
            lblMessage.Text = ex.Message;
            lblMessage.Style.Remove("display");
        }
    }

}
