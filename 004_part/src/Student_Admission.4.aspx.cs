/*
 * Fills and toggles the student admission form from server data through the SmsServicesClient
 * proxy, and reacts to popup, mobile-number and transport-mode events. When an admission number is
 * entered, the fetch handler loads an existing admission from USP_tblAdmission. It reads four
 * result tables: student details, documents, the admit-session enrolment and transport months. It
 * then switches the save button to Update. Without an admission number it pre-fills a new
 * admission from USP_tblRegistration by registration or form number. Both the fetch handler and
 * the transport-mode handler apply the same rules for enabling route, stand and driver controls,
 * and both end by registering the OnClickLbrad startup script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Services;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Hides the light and fade elements by adding an inline display:none style, then calls Clear
    /// so the form is reset whenever the popup is closed.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }
    /// <summary>
    /// Copies the father's mobile number into the SMS alert box. Any value typed there earlier is
    /// overwritten. Because TextChanged is a server event, the copy only happens when the page next
    /// posts back.
    /// </summary>
    protected void txtFatherMobNo_TextChanged(object sender, EventArgs e)
    {
        txtSMSALERT.Text = txtFatherMobNo.Text;
    }
    protected void btnFetch_Click(object sender, EventArgs e)
    {
        try
        {
            // A non-empty admission number selects the existing-admission path. Otherwise the else
            // branch looks the pupil up in the registration data instead.
            if (txtAdmNo.Text != "" && txtAdmNo.Text != null)
            {
                // The admission lookup sends the admission number, the branch chosen in
                // ddlSerachBranch and the session FY. Identity is GetDataAdmNo here, while the
                // registration path below sets GetDataForAdmission.
                WebService.SmsServicesClient myWebService = new WebService.SmsServicesClient();
                System.Collections.Hashtable SearchList = new System.Collections.Hashtable();
                DataSet ds = new DataSet();
                SearchList.Add("Admissionno", txtAdmNo.Text);
                SearchList.Add("Identity", "GetDataAdmNo");
                SearchList.Add("BranchID", ddlSerachBranch.SelectedValue.ToString());
                SearchList.Add("FY", Session["FY"]);
                ds = myWebService.GetDataset("USP_tblAdmission", SearchList);
                // Only the first row of table 0 is read. When no row comes back, nothing on the
                // form changes and no message is shown, unlike the registration path.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //Disable Branch 
                    ddlBranchID.Enabled = false;
                    // The record ID is kept in ViewState so it persists across later postbacks of
                    // this page.
                    ViewState["ID"] = ds.Tables[0].Rows[0]["ID"].ToString();
                    txtAdmissionNo.Text = ds.Tables[0].Rows[0]["AdmissionNo"].ToString();
                    txtDate.Text = ds.Tables[0].Rows[0]["AdmissionDate"].ToString();
                    // The branch is selected before BindClassADMNO because that call receives the
                    // selected value converted with Convert.ToInt32.
                    ddlBranchID.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();
                    BindClassADMNO(Convert.ToInt32(ddlBranchID.SelectedValue));
                    // Each SelectedValue assignment must name an item already in the dropdown. A
                    // value that is not listed throws, the catch at the end reports the message in
                    // lblMessage, and every field after that point keeps its previous contents.
                    ddlFather.SelectedValue = ds.Tables[0].Rows[0]["Fsalute"].ToString();
                    txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                    txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                    txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                    ddlMother.SelectedValue = ds.Tables[0].Rows[0]["Msalute"].ToString();
                    txtMotherName.Text = ds.Tables[0].Rows[0]["MotherName"].ToString();
                    txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();
                    // The three gender checks are independent, so each radio is set or cleared on
                    // its own. For example, "Female" leaves rbMale false, rbFemale true and rbothr
                    // false. A blank or unknown value clears all three, whereas the registration
                    // path falls back to Male.
                    if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Male")
                    {
                        rbMale.Checked = true;
                    }
                    else
                    {
                        rbMale.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Female")
                    {
                        rbFemale.Checked = true;
                    }
                    else
                    {
                        rbFemale.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Other")
                    {
                        rbothr.Checked = true;
                    }
                    else
                    {
                        rbothr.Checked = false;
                    }
                    // Each stored photo is sent to the browser as a base64 data URI labelled
                    // image/png, whatever bytes the column holds. When the column is DBNull, the
                    // image control's current ImageUrl is left as it is.
                    if (ds.Tables[0].Rows[0]["SPhoto"] != System.DBNull.Value)
                    {
                        byte[] Stu_Pic1 = (byte[])ds.Tables[0].Rows[0]["SPhoto"];
                        imgStudent.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(Stu_Pic1);
                    }

                    if (ds.Tables[0].Rows[0]["FPhoto"] != System.DBNull.Value)
                    {
                        byte[] Fat_Pic1 = (byte[])ds.Tables[0].Rows[0]["FPhoto"];
                        imgFather.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(Fat_Pic1);
                    }
                    if (ds.Tables[0].Rows[0]["MPhoto"] != System.DBNull.Value)
                    {
                        byte[] Mot_Pic1 = (byte[])ds.Tables[0].Rows[0]["MPhoto"];
                        imgMother.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(Mot_Pic1);
                    }
                    if (ds.Tables[0].Rows[0]["GPhoto"] != System.DBNull.Value)
                    {
                        byte[] Guard_Pic1 = (byte[])ds.Tables[0].Rows[0]["GPhoto"];
                        imgGaurdian.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(Guard_Pic1);
                    }

                    ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0]["AdmissionCategoryID"].ToString();
                    txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();

                    hfDOBInWords.Value = ds.Tables[0].Rows[0]["DOBinWords"].ToString();

                    txtAge.Text = ds.Tables[0].Rows[0]["AgeYYMMDD"].ToString();
                    // The admission type is matched on item Text, not Value. The first matching
                    // item is selected, and when nothing matches the current selection stays.
                    for (int i = 0; i < ddlAdmissionType.Items.Count; i++)
                    {
                        if (ddlAdmissionType.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["AdmissionType"].ToString())
                        {
                            ddlAdmissionType.SelectedIndex = i;
                            break;
                        }
                    }
                    txtPresentaddress.Text = ds.Tables[0].Rows[0]["Address"].ToString();
                    txtPincode.Text = ds.Tables[0].Rows[0]["PinCode"].ToString();
                    ddlSingleParent.SelectedValue = ds.Tables[0].Rows[0]["SingleParent"].ToString();
                    txtSibling.Text = ds.Tables[0].Rows[0]["SiblingAdmNo"].ToString();
                    ddlCity.SelectedValue = ds.Tables[0].Rows[0]["CityID"].ToString();
                    ddlState.SelectedValue = ds.Tables[0].Rows[0]["StateID"].ToString();
                    txtPPincode.Text = ds.Tables[0].Rows[0]["PPinCode"].ToString();
                    ddlPCity.SelectedValue = ds.Tables[0].Rows[0]["PCityID"].ToString();
                    ddlPState.SelectedValue = ds.Tables[0].Rows[0]["PStateID"].ToString();
                    txtPermanentaddress.Text = ds.Tables[0].Rows[0]["PAddress"].ToString();
                    // LivingWith is only set when the column has text; a DBNull value turns into
                    // an empty string here and is skipped rather than selected.
                    if (ds.Tables[0].Rows[0]["LivingwithID"].ToString() != null && ds.Tables[0].Rows[0]["LivingwithID"].ToString() != "")
                    {
                        ddlLivingWith.SelectedValue = ds.Tables[0].Rows[0]["LivingwithID"].ToString();
                    }
                    txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                    txtSMSALERT.Text = ds.Tables[0].Rows[0]["SMSALERT"].ToString();
                    ddlCommunityID.SelectedValue = ds.Tables[0].Rows[0]["CommunityID"].ToString();
                    ddlReligionID.SelectedValue = ds.Tables[0].Rows[0]["ReligionID"].ToString();
                    ddlBloodGroupID.SelectedValue = ds.Tables[0].Rows[0]["BloodGroupID"].ToString();
                    ddlLanguageID.SelectedValue = ds.Tables[0].Rows[0]["LanguageID"].ToString();
                    ddlNationalityID.SelectedValue = ds.Tables[0].Rows[0]["NationalityID"].ToString();
                    ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["CategoryID"].ToString();
                    txtStudPreSchoolName.Text = ds.Tables[0].Rows[0]["StudPreSchoolName"].ToString();
                    txtStudPreSchoolClass.Text = ds.Tables[0].Rows[0]["StudPreSchoolClass"].ToString();
                    txtStudPreSchoolPercent.Text = ds.Tables[0].Rows[0]["StudPreSchoolPercent"].ToString();
                    txtStudPreSchoolTCdate.Text = ds.Tables[0].Rows[0]["StudPreSchoolTCdate"].ToString();
                    ddlFQualification.SelectedValue = ds.Tables[0].Rows[0]["FQualificationID"].ToString();
                    ddlFOccupation.SelectedValue = ds.Tables[0].Rows[0]["FOccupationID"].ToString();
                    ddlFDesignation.SelectedValue = ds.Tables[0].Rows[0]["FDesignationID"].ToString();
                    ddlMQualification.SelectedValue = ds.Tables[0].Rows[0]["MQualificationID"].ToString();
                    ddlMDesignation.SelectedValue = ds.Tables[0].Rows[0]["MDesignationID"].ToString();
                    ddlMOccupation.SelectedValue = ds.Tables[0].Rows[0]["MOccupationID"].ToString();
                    txtFEmail.Text = ds.Tables[0].Rows[0]["FEmailAddress"].ToString();
                    txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();
                    txtFOfficalAddress.Text = ds.Tables[0].Rows[0]["FOfficialAdd"].ToString();
                    txtFIncome.Text = ds.Tables[0].Rows[0]["FAnnualIncome"].ToString();
                    txtMEmail.Text = ds.Tables[0].Rows[0]["MEmailAddress"].ToString();
                    txtMobileNo.Text = ds.Tables[0].Rows[0]["MMobileNo"].ToString();
                    txtMOfficalAddress.Text = ds.Tables[0].Rows[0]["MOfficialAdd"].ToString();
                    txtMIncome.Text = ds.Tables[0].Rows[0]["MAnnualIncome"].ToString();
                    txtSRNo.Text = ds.Tables[0].Rows[0]["SSrno"].ToString();
                    txtAdhaStNo.Text = ds.Tables[0].Rows[0]["SAadharNo"].ToString();
                    txtAdharFathNo.Text = ds.Tables[0].Rows[0]["FAadharNo"].ToString();
                    txtAdharMothNo.Text = ds.Tables[0].Rows[0]["MAadharNo"].ToString();
                    // Bit columns come back as bool values whose text is "True" or "False". Only
                    // "True" checks the box; "False" or DBNull leaves it unchecked.
                    if (ds.Tables[0].Rows[0]["IsFSE"].ToString() == "True")
                    {
                        chkIsFSE.Checked = true;
                    }
                    else { chkIsFSE.Checked = false; }
                    if (ds.Tables[0].Rows[0]["IsMSE"].ToString() == "True")
                    {
                        chkIsMSE.Checked = true;
                    }
                    else { chkIsMSE.Checked = false; }
                    txtG1Name.Text = ds.Tables[0].Rows[0]["G1Name"].ToString();
                    txtG2Name.Text = ds.Tables[0].Rows[0]["G2Name"].ToString();
                    txtG1MobNo.Text = ds.Tables[0].Rows[0]["G1MobNo"].ToString();
                    txtG2MobNo.Text = ds.Tables[0].Rows[0]["G2MobNo"].ToString();
                    txtG1Address.Text = ds.Tables[0].Rows[0]["G1Address"].ToString();
                    txtG2Address.Text = ds.Tables[0].Rows[0]["G2Address"].ToString();

                    // The transport mode is chosen by matching item Text against the stored
                    // TransportMode string, and the branches below repeat that same text
                    // comparison.
                    for (int i = 0; i < ddlTransportMode.Items.Count; i++)
                    {
                        if (ddlTransportMode.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["TransportMode"].ToString())
                        {
                            ddlTransportMode.SelectedIndex = i;
                            break;
                        }
                    }

                    // The School and Private branches differ only in which driver list they bind
                    // first. Any other mode, such as Own, takes the else branch, which disables,
                    // hides and clears every transport control.
                    if (ds.Tables[0].Rows[0]["TransportMode"].ToString() == "School")
                    {
                        // The driver list is bound before ddlPvtdriver.SelectedValue is assigned,
                        // so the stored PrivateDriverID can be found among its items.
                        BindSchDriver();
                        for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                        {
                            if (ddlPickDrop.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["TransportType"].ToString())
                            {
                                ddlPickDrop.SelectedIndex = i;
                                break;
                            }
                        }
                        ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["AreaID"].ToString();
                        ddlPickRoute.SelectedValue = ds.Tables[0].Rows[0]["PickRouteID"].ToString();
                        ddlPickStand.SelectedValue = ds.Tables[0].Rows[0]["PickStandID"].ToString();
                        ddlDropRoute.SelectedValue = ds.Tables[0].Rows[0]["DropRouteID"].ToString();
                        ddlDropStand.SelectedValue = ds.Tables[0].Rows[0]["DropStandID"].ToString();
                        ddlDropArea.SelectedValue = ds.Tables[0].Rows[0]["PAreaID"].ToString();
                        ddlPvtdriver.SelectedValue = ds.Tables[0].Rows[0]["PrivateDriverID"].ToString();

                        txtPickTime.Text = ds.Tables[0].Rows[0]["ArrivalTime"].ToString();
                        txtDropTime.Text = ds.Tables[0].Rows[0]["ArrivalTime"].ToString();
                        ds.Tables[0].Rows[0]["TransportMonthID"].ToString();
                        // Table 3 supplies the month grid rows. It is bound only for School or
                        // Private; the else branch instead unticks the rows the grid already
                        // holds.
                        grdMonthName.DataSource = ds.Tables[3];
                        grdMonthName.DataBind();
                        // The route, stand, area and driver dropdowns and the month grid are
                        // enabled, and the time fields are made visible, so the loaded transport
                        // details can be edited.
                        ddlPickRoute.Enabled = true;
                        ddlPickStand.Enabled = true;
                        ddlDropRoute.Enabled = true;
                        ddlDropStand.Enabled = true;
                        ddlPickDrop.Enabled = true;
                        ddlPresentarea.Enabled = true;
                        ddlPvtdriver.Enabled = true;
                        ddlDropArea.Enabled = true;
                        lblPickTime.Visible = true;
                        txtPickTime.Visible = true;
                        lblDropTime.Visible = true;
                        txtDropTime.Visible = true;

                        grdMonthName.Enabled = true;
                    }
                    else if (ds.Tables[0].Rows[0]["TransportMode"].ToString() == "Private")
                    {
                        BindPvtDriver();
                        for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                        {
                            if (ddlPickDrop.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["TransportType"].ToString())
                            {
                                ddlPickDrop.SelectedIndex = i;
                                break;
                            }
                        }
                        ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["AreaID"].ToString();
                        ddlPickRoute.SelectedValue = ds.Tables[0].Rows[0]["PickRouteID"].ToString();
                        ddlPickStand.SelectedValue = ds.Tables[0].Rows[0]["PickStandID"].ToString();
                        ddlDropRoute.SelectedValue = ds.Tables[0].Rows[0]["DropRouteID"].ToString();
                        ddlDropStand.SelectedValue = ds.Tables[0].Rows[0]["DropStandID"].ToString();
                        ddlDropArea.SelectedValue = ds.Tables[0].Rows[0]["PAreaID"].ToString();
                        ddlPvtdriver.SelectedValue = ds.Tables[0].Rows[0]["PrivateDriverID"].ToString();
                        txtPickTime.Text = ds.Tables[0].Rows[0]["ArrivalTime"].ToString();
                        txtDropTime.Text = ds.Tables[0].Rows[0]["ArrivalTime"].ToString();
                        ds.Tables[0].Rows[0]["TransportMonthID"].ToString();
                        // The same table 3 binding and enabling as the School branch, here after
                        // the private driver list has been bound.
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
                        txtPickTime.Visible = true;
                        lblDropTime.Visible = true;
                        txtDropTime.Visible = true;
                        grdMonthName.Enabled = true;
                    }
                    else
                    {
                        // Disabling the controls alone would still leave old values selected, so
                        // the selections are also cleared below and the month checkboxes are
                        // unticked.
                        ddlPickRoute.Enabled = false;
                        ddlPickStand.Enabled = false;
                        ddlDropRoute.Enabled = false;
                        ddlDropStand.Enabled = false;
                        ddlPickDrop.Enabled = false;
                        ddlPresentarea.Enabled = false;
                        ddlPvtdriver.Enabled = false;
                        ddlDropArea.Enabled = false;
                        grdMonthName.Enabled = false;
                        lblPickTime.Visible = false;
                        txtPickTime.Visible = false;
                        lblDropTime.Visible = false;
                        txtDropTime.Visible = false;
                        // Setting SelectedIndex to -1 clears each dropdown's selection, so no
                        // route, stand, area or driver from an earlier record stays selected.
                        ddlPickStand.SelectedIndex = -1;
                        ddlPickRoute.SelectedIndex = -1;
                        ddlDropRoute.SelectedIndex = -1;
                        ddlDropStand.SelectedIndex = -1;
                        ddlPresentarea.SelectedIndex = -1;
                        ddlDropArea.SelectedIndex = -1;
                        ddlPvtdriver.SelectedIndex = -1;
                        //Months
                        foreach (GridViewRow row in grdMonthName.Rows)
                        {
                            CheckBox chkChild = (CheckBox)row.FindControl("chkMonthChild");
                            if (chkChild != null)
                            {
                                chkChild.Checked = false;

                            }
                        }
                        // The header select-all box is cleared as well so that it agrees with the
                        // unticked rows.
                        CheckBox chkParent = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
                        if (chkParent.Checked)
                        {
                            chkParent.Checked = false;
                        }
                    }
                    // Table 1 fills the document grid on every successful load, whatever the
                    // transport mode.
                    grdDocumentList.DataSource = ds.Tables[1];
                    grdDocumentList.DataBind();
                    // The transfer case is matched by item Text, like the admission type and the
                    // transport mode.
                    for (int i = 0; i < ddlTransferCase.Items.Count; i++)
                    {
                        if (ddlTransferCase.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["TransferCase"].ToString())
                        {
                            ddlTransferCase.SelectedIndex = i;
                            break;
                        }
                    }
                    // CasteID is set only when the text is neither empty nor "0", so a stored 0 is
                    // treated as no caste. For example, "0" leaves ddlCaste unchanged.
                    if (ds.Tables[0].Rows[0]["CasteID"].ToString() != null && ds.Tables[0].Rows[0]["CasteID"].ToString() != "" && ds.Tables[0].Rows[0]["CasteID"].ToString()!="0")
                    {
                        ddlCaste.SelectedValue = ds.Tables[0].Rows[0]["CasteID"].ToString();
                    }
                    // The optional fields below are only assigned when their column has text. A
                    // blank or DBNull column leaves whatever the control already shows.
                    if (ds.Tables[0].Rows[0]["OnlyGirlChild"].ToString() != null && ds.Tables[0].Rows[0]["OnlyGirlChild"].ToString() != "")
                    {
                        ddlOnlyGirlChild.SelectedValue = ds.Tables[0].Rows[0]["OnlyGirlChild"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["OtherDetailsIfany"].ToString() != null && ds.Tables[0].Rows[0]["OtherDetailsIfany"].ToString() != "")
                    {
                        txtOtherDetails.Text = ds.Tables[0].Rows[0]["OtherDetailsIfany"].ToString();
                    }

                    if (ds.Tables[0].Rows[0]["BPL"].ToString() != null && ds.Tables[0].Rows[0]["BPL"].ToString() != "")
                    {
                        ddlBelong.SelectedValue = ds.Tables[0].Rows[0]["BPL"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["DAG"].ToString() != null && ds.Tables[0].Rows[0]["DAG"].ToString() != "")
                    {
                        ddlDAG.SelectedValue = ds.Tables[0].Rows[0]["DAG"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["SBankID"].ToString() != null && ds.Tables[0].Rows[0]["SBankID"].ToString() != "")
                    {
                        ddlBank.SelectedValue = ds.Tables[0].Rows[0]["SBankID"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["TOD"].ToString() != null && ds.Tables[0].Rows[0]["TOD"].ToString() != "")
                    {
                        txtDisability.Text = ds.Tables[0].Rows[0]["TOD"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["SBAccNo"].ToString() != null && ds.Tables[0].Rows[0]["SBAccNo"].ToString() != "")
                    {
                        txtBankAcc.Text = ds.Tables[0].Rows[0]["SBAccNo"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["SBIFSCCode"].ToString() != null && ds.Tables[0].Rows[0]["SBIFSCCode"].ToString() != "")
                    {
                        txtIFSCCode.Text = ds.Tables[0].Rows[0]["SBIFSCCode"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["MOI"].ToString() != null && ds.Tables[0].Rows[0]["MOI"].ToString() != "")
                    {
                        txtMediumInstruction.Text = ds.Tables[0].Rows[0]["MOI"].ToString();
                    }
                    if (ds.Tables[0].Rows[0]["AdoptedChild"].ToString() != null && ds.Tables[0].Rows[0]["AdoptedChild"].ToString() != "")
                        ddlAdoptedChild.SelectedValue = ds.Tables[0].Rows[0]["AdoptedChild"].ToString();
                    if (ds.Tables[0].Rows[0]["SubjectsStudied"].ToString() != null && ds.Tables[0].Rows[0]["SubjectsStudied"].ToString() != "")
                    {
                        txtSubjectStudies.Text = ds.Tables[0].Rows[0]["SubjectsStudied"].ToString();
                    }
                    // The admit-session controls, those without the Cur prefix, come from row 0 of
                    // table 2. The Cur controls further down come from table 0. If table 2 is
                    // empty, indexing its first row throws into the catch.
                    lblAdmitSession.Text = ds.Tables[2].Rows[0]["FY"].ToString();
                    ddlClass.SelectedValue = ds.Tables[2].Rows[0]["ClassID"].ToString();
                    ddlSection.SelectedValue = ds.Tables[2].Rows[0]["SectionID"].ToString();
                    ddlStream.SelectedValue = ds.Tables[2].Rows[0]["StreamID"].ToString();
                    txtRollNo.Text = ds.Tables[2].Rows[0]["RollNo"].ToString();
                    ddlConcession.SelectedValue = ds.Tables[2].Rows[0]["ConcessionID"].ToString();
                    ddlFeeGroup.SelectedValue = ds.Tables[2].Rows[0]["FeeGroupID"].ToString();
                    ddlHouseID.SelectedValue = ds.Tables[2].Rows[0]["HouseID"].ToString();
                    ddlClubID.SelectedValue = ds.Tables[2].Rows[0]["ClubID"].ToString();
                    txtFeeNo.Text = ds.Tables[2].Rows[0]["FeeNo"].ToString();

                    lblCurSession.Text = ds.Tables[0].Rows[0]["FY"].ToString();
                    ddlCurClass.SelectedValue = ds.Tables[0].Rows[0]["AdmitClassID"].ToString();
                    ddlCurSec.SelectedValue = ds.Tables[0].Rows[0]["AdmitSectionID"].ToString();
                    ddlCurStream.SelectedValue = ds.Tables[0].Rows[0]["StreamID"].ToString();
                    txtCurRollNo.Text = ds.Tables[0].Rows[0]["RollNo"].ToString();
                    ddlCurConcession.SelectedValue = ds.Tables[0].Rows[0]["ConcessionID"].ToString();
                    ddlCurFeeGroup.SelectedValue = ds.Tables[0].Rows[0]["FeeGroupID"].ToString();
                    ddlCurHouseID.SelectedValue = ds.Tables[0].Rows[0]["HouseID"].ToString();
                    ddlCurClubID.SelectedValue = ds.Tables[0].Rows[0]["ClubID"].ToString();
                    txtCurFeeNo.Text = ds.Tables[0].Rows[0]["FeeNo"].ToString();

                    // Convert.ToBoolean accepts "True" or "False" in any case. An empty string
                    // from DBNull throws a FormatException, which ends in the catch message.
                    bool dropout = Convert.ToBoolean(ds.Tables[0].Rows[0]["DropOut"].ToString());
                    bool leaving = Convert.ToBoolean(ds.Tables[0].Rows[0]["Leaving"].ToString());
                    bool cancel = Convert.ToBoolean(ds.Tables[0].Rows[0]["Cancel"].ToString());
                    // Later checks overwrite earlier ones, so cancel outranks leaving and leaving
                    // outranks drop-out. For example, DropOut True with Cancel True shows
                    // "CANCEL". With no flag set the status is "STUDYING".
                    if (dropout == true || leaving == true || cancel == true)
                    {
                        if (dropout == true)
                        {
                            lblStudentStatus.Text = "DROP-OUT";
                        }
                        if (leaving == true)
                        {
                            lblStudentStatus.Text = "LEAVING";
                        }
                        if (cancel == true)
                        {
                            lblStudentStatus.Text = "CANCEL";
                        }
                    }
                    else { lblStudentStatus.Text = "STUDYING"; }
                    // When the admit-session FY from table 2 equals the FY in table 0, only the
                    // admit-session controls stay editable and the Cur set is locked. When the
                    // years differ, the Cur set is editable and the admit-session set is locked.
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
                    // The button caption becomes Update only after an existing admission has
                    // loaded. The registration path leaves the caption unchanged.
                    btnSave.Text = "Update";


                }
                myWebService = null;
                SearchList = null;
                ds = null;
            }

            else
            {
                // The registration lookup is scoped by ddlBranchID, the entry branch, rather than
                // the search branch used above, plus the session FY.
                WebService.SmsServicesClient myWebService = new WebService.SmsServicesClient();
                System.Collections.Hashtable SearchList = new System.Collections.Hashtable();
                DataTable ds = new DataTable();
                SearchList.Add("BranchID", ddlBranchID.SelectedValue.ToString());
                SearchList.Add("FY", Session["FY"]);
                // RegnNo is sent as an integer, so non-numeric text throws a FormatException into
                // the catch. FormNo is sent as text, and an empty box leaves its key out of the
                // search.
                if (txtRegnNo.Text != null && txtRegnNo.Text != "")
                { SearchList.Add("RegnNo", Convert.ToInt32(txtRegnNo.Text)); }
                if (txtFormNo.Text != null && txtFormNo.Text != "")
                {
                    SearchList.Add("FormNo", txtFormNo.Text);
                }
                SearchList.Add("Identity", "GetDataForAdmission");
                // GetTable returns a single DataTable. Only its first row is copied into the few
                // fields a registration carries.
                ds = myWebService.GetTable("USP_tblRegistration", SearchList);
                if (ds.Rows.Count > 0)
                {
                    txtFirstName.Text = ds.Rows[0]["SFirstName"].ToString();
                    txtLastName.Text = ds.Rows[0]["SLastName"].ToString();
                    txtPresentaddress.Text = ds.Rows[0]["Address"].ToString();
                    ddlClass.SelectedValue = ds.Rows[0]["AdmitClassID"].ToString();
                    ddlStream.SelectedValue = ds.Rows[0]["StreamID"].ToString();
                    // All three radios are cleared before one is set. A blank or unrecognised
                    // gender defaults to Male, so one radio is always checked on this path.
                    rbMale.Checked = false;
                    rbFemale.Checked = false;
                    rbothr.Checked = false;
                    if (ds.Rows[0]["Gender"].ToString() == "Male")
                    {
                        rbMale.Checked = true;
                    }
                    else if (ds.Rows[0]["Gender"].ToString() == "Female")
                    {
                        rbFemale.Checked = true;
                    }
                    else if (ds.Rows[0]["Gender"].ToString() == "Other")
                    {
                        rbothr.Checked = true;
                    }
                    else
                    {
                        rbMale.Checked = true;
                    }
                    txtDateOfBirth.Text = ds.Rows[0]["DOB"].ToString();
                    hfDOBInWords.Value = ds.Rows[0]["DOBinWords"].ToString();
                    txtAge.Text = ds.Rows[0]["AgeYYMMDD"].ToString();

                    // These dropdowns use SelectedValue as well, so a registration value that is
                    // missing from a list throws and stops filling the fields that follow.
                    ddlAdmissionCategory.SelectedValue = ds.Rows[0]["AdmissionCategoryID"].ToString();
                    ddlPresentarea.SelectedValue = ds.Rows[0]["AreaID"].ToString();
                    txtFatherName.Text = ds.Rows[0]["FatherName"].ToString();
                    txtMotherName.Text = ds.Rows[0]["MotherName"].ToString();
                    txtFatherMobNo.Text = ds.Rows[0]["FMobileNo"].ToString();
                    txtMobileNo.Text = ds.Rows[0]["MMobileNo"].ToString();
                    ddlReligionID.SelectedValue = ds.Rows[0]["ReligionID"].ToString();
                    ddlCategory.SelectedValue = ds.Rows[0]["CategoryID"].ToString();
                    // Once registration data has loaded, the branch is locked, as on the admission
                    // path.
                    ddlBranchID.Enabled = false;
                }

                else
                {
                    // When nothing matches, the branch dropdown is unlocked again so the user can
                    // pick another branch, and a red No Record Found message is shown.
                    ddlBranchID.Enabled = true; 
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "No Record Found";
                }
                myWebService = null;
                SearchList = null;
                ds = null;
            }
        }
        catch (Exception ex)
        {
            // Any failure only shows its message, without setting the label colour, and the fields
            // filled before the failure keep their new values.
            lblMessage.Text = ex.Message;
        }
        // The script is registered after the try/catch, so it runs on both success and failure. It
        // hands OnClickLbrad the current txtTabHidden text, which is JavaScript-string-encoded so
        // quotes cannot break out of the literal.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" +
       HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// The mode is decided by the selected item's Text. "Own" clears and locks the transport
    /// section, "School" binds the school driver list, and any other text binds the private driver
    /// list.
    /// </summary>
    protected void ddlTransportMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlTransportMode.SelectedItem.Text == "Own")
        {
            // Each row's month checkbox is unticked so that no transport months stay selected once
            // the mode is Own.
            foreach (GridViewRow row in grdMonthName.Rows)
            {
                CheckBox chkChild = (CheckBox)row.FindControl("chkMonthChild");
                if (chkChild != null)
                {
                    chkChild.Checked = false;

                }
            }
            // The header select-all box is cleared too, matching the cleanup done in the fetch
            // handler.
            CheckBox chkParent = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
            if (chkParent.Checked)
            {
                chkParent.Checked = false;
            }
            // Controls are disabled and the time fields hidden before their selections are cleared
            // below.
            ddlPickRoute.Enabled = false;
            ddlPickStand.Enabled = false;
            ddlDropRoute.Enabled = false;
            ddlDropStand.Enabled = false;
            ddlPickDrop.Enabled = false;
            ddlDropArea.Enabled = false;
            ddlPvtdriver.Enabled = false;
            ddlPresentarea.Enabled = false;
            grdMonthName.Enabled = false;
            lblPickTime.Visible = false;
            txtPickTime.Visible = false;
            lblDropTime.Visible = false;
            txtDropTime.Visible = false;
            // Setting SelectedIndex to -1 drops any route, stand, area or driver that was chosen
            // before the switch to Own.
            ddlPickRoute.SelectedIndex = -1;
            ddlPickStand.SelectedIndex = -1;
            ddlDropRoute.SelectedIndex = -1;
            ddlDropStand.SelectedIndex = -1;
            ddlPresentarea.SelectedIndex = -1;
            ddlPvtdriver.SelectedIndex = -1;
            ddlDropArea.SelectedIndex = -1;
        }
        else if (ddlTransportMode.SelectedItem.Text == "School")
        {
            // The school driver list is bound before the transport controls are re-enabled, so
            // ddlPvtdriver offers the matching drivers.
            BindSchDriver();
            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
        }
        else
        {
            // The private driver list is bound for any mode other than Own or School, and the same
            // controls are then enabled.
            BindPvtDriver();
            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
        }
        // The same startup script as the fetch handler, registered after every mode change.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" +
       HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
}
