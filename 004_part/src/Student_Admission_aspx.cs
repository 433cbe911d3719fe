/*
 * Code-behind for a student admission page. GetData asks the USP_tblAdmission procedure, through
 * the SmsServicesClient web service, for one admission record and fills every form control from
 * the returned tables. Delete sends the same procedure a delete request. btnAddNew_Click and
 * btnReset_Click prepare the form for a new entry: both call Clear before FillAdmissionNo, so the
 * fresh admission number is not blanked by the reset. Calls to the procedure share the session's
 * financial year from Session["FY"], and Delete and btnAddNew_Click read the ViewState values
 * TableName and UADD.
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
using System.Drawing;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Fills the form for admission AID from four tables: table 0 is the current-year record, table
    /// 1 the document list, table 2 the admission-year record, and table 3 the transport months. If
    /// table 0 is empty, the form stays as it was and the button keeps its caption. Any exception,
    /// such as an empty table 2 or a list value that does not match, ends in the catch and is shown
    /// in lblMessage. Controls filled before the failure keep their new values.
    /// </summary>
    void GetData(int AID)
    {
        try
        {
            // Parameters travel as a Hashtable of name/value pairs. The "Identity" entry picks the
            // action inside the shared procedure: "GetData" here, "Delete" in Delete.
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataSet ds = new DataSet();
            objHashTable.Add("ID", AID);
            objHashTable.Add("Identity", "GetData");
            // The search branch, not the edit form's branch, scopes the lookup. The edit form's
            // branch is instead set from the returned row below.
            objHashTable.Add("BranchID", ddlSerachBranch.SelectedValue.ToString());
            objHashTable.Add("FY", Session["FY"]);
            ds = objService.GetDataset("USP_tblAdmission", objHashTable);
            // Only the first row is read. If the procedure returned several, the extra rows are
            // ignored.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtAdmissionNo.Text = ds.Tables[0].Rows[0]["AdmissionNo"].ToString();
                txtDate.Text = ds.Tables[0].Rows[0]["AdmissionDate"].ToString();
                ddlBranchID.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();
                ddlFather.SelectedValue = ds.Tables[0].Rows[0]["Fsalute"].ToString();
                txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                ddlMother.SelectedValue = ds.Tables[0].Rows[0]["Msalute"].ToString();
                txtMotherName.Text = ds.Tables[0].Rows[0]["MotherName"].ToString();
                txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();

                // The three radio buttons are set one by one against the exact strings "Male",
                // "Female" and "Other". Any other stored value, including an empty one, leaves all
                // three unchecked.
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
                // Photos come back as byte arrays and are embedded inline as base64 data URIs
                // labelled image/png. A null column skips the assignment, so the image control
                // keeps whatever URL it already had.
                if (ds.Tables[0].Rows[0]["SPhoto"] != DBNull.Value)
                {
                    byte[] img = (byte[])ds.Tables[0].Rows[0]["SPhoto"];
                    imgStudent.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(img);
                }
                if (ds.Tables[0].Rows[0]["FPhoto"] != DBNull.Value)
                {
                    byte[] img = (byte[])ds.Tables[0].Rows[0]["FPhoto"];
                    imgFather.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(img);
                }
                if (ds.Tables[0].Rows[0]["MPhoto"] != DBNull.Value)
                {
                    byte[] img = (byte[])ds.Tables[0].Rows[0]["MPhoto"];
                    imgMother.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(img);
                }
                if (ds.Tables[0].Rows[0]["GPhoto"] != DBNull.Value)
                {
                    byte[] img = (byte[])ds.Tables[0].Rows[0]["GPhoto"];
                    imgGaurdian.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(img);
                }
                ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0]["AdmissionCategoryID"].ToString();
                txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                hfDOBInWords.Value = ds.Tables[0].Rows[0]["DOBinWords"].ToString();
                txtAge.Text = ds.Tables[0].Rows[0]["AgeYYMMDD"].ToString();
                // Admission type is matched on the item's display text, not its value, because the
                // row stores the text. If no item matches, the previous selection stays.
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
                // DBNull.ToString() yields an empty string, so a missing LivingwithID skips the
                // assignment. Setting SelectedValue to a value absent from a filled DropDownList
                // throws, so this guard avoids that path.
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
                // The flag column is compared with the string "True", which is how a boolean
                // column prints. Null or any other text leaves the box unchecked.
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
                txtG1Name.Text = ds.Tables[0].Rows[0]["G1Name"].ToString();
                txtG2Name.Text = ds.Tables[0].Rows[0]["G2Name"].ToString();
                txtG1MobNo.Text = ds.Tables[0].Rows[0]["G1MobNo"].ToString();
                txtG2MobNo.Text = ds.Tables[0].Rows[0]["G2MobNo"].ToString();
                txtG1Address.Text = ds.Tables[0].Rows[0]["G1Address"].ToString();
                txtG2Address.Text = ds.Tables[0].Rows[0]["G2Address"].ToString();
                // Transport mode is matched by display text, like admission type. The result of
                // that match is not what drives the branches below; they compare the raw column
                // value with "School" and "Private".
                for (int i =0; i < ddlTransportMode.Items.Count; i++)
                {
                    if (ddlTransportMode.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["TransportMode"].ToString())
                    {
                        ddlTransportMode.SelectedIndex = i;
                        break;
                    }
                }
                // For school transport, the school driver list is bound first so that the
                // PrivateDriverID set below can be found in ddlPvtdriver. The transport controls
                // are then enabled and the month grid is rebound from table 3.
                if (ds.Tables[0].Rows[0]["TransportMode"].ToString()== "School" )
                {
                    BindSchDriver();
                    // The pick/drop kind is matched by display text against TransportType. With no
                    // match, the selection is left as it was.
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
                    string mID = ds.Tables[0].Rows[0]["TransportMonthID"].ToString();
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
                    string mID = ds.Tables[0].Rows[0]["TransportMonthID"].ToString();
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
                    ddlPickStand.SelectedIndex = -1;
                    ddlPickRoute.SelectedIndex = -1;
                    ddlDropRoute.SelectedIndex = -1;
                    ddlDropStand.SelectedIndex = -1;
                    ddlPresentarea.SelectedIndex = -1;
                    ddlDropArea.SelectedIndex = -1;
                    ddlPvtdriver.SelectedIndex = -1;

                    // The month grid is not rebound here, so the rows it already shows are
                    // unchecked one by one. A row without chkMonthChild is skipped.
                    foreach (GridViewRow row in grdMonthName.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkMonthChild");
                        if (chk != null) { chk.Checked = false; }
                    }

                    // The header's select-all box is cleared as well, so it does not show as
                    // checked over unchecked rows.
                    CheckBox chkRow = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
                    if (chkRow.Checked) { chkRow.Checked = false; }
                }
                // Table 1 holds the student's document list, bound whatever the transport mode.
                grdDocumentList.DataSource = ds.Tables[1];
                grdDocumentList.DataBind();
                // Transfer case is selected by matching display text. If nothing matches, the
                // selection stays.
                for (int i = 0; i < ddlTransferCase.Items.Count; i++)
                {
                    if (ddlTransferCase.Items[i].Text.ToString() == ds.Tables[0].Rows[0]["TransferCase"].ToString())
                    {
                        ddlTransferCase.SelectedIndex = i;
                        break;
                    }
                }
                // "0" is excluded as well as empty, so a stored zero caste ID leaves the caste
                // list untouched.
                if (ds.Tables[0].Rows[0]["CasteID"].ToString() != null && ds.Tables[0].Rows[0]["CasteID"].ToString() != "" && ds.Tables[0].Rows[0]["CasteID"].ToString() != "0")
                {
                    ddlCaste.SelectedValue = ds.Tables[0].Rows[0]["CasteID"].ToString();
                }
                // Each optional column below is applied only when it is non-empty. A blank column
                // keeps whatever the control already holds instead of clearing it.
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
                {
                    ddlAdoptedChild.SelectedValue = ds.Tables[0].Rows[0]["AdoptedChild"].ToString();
                }
                if (ds.Tables[0].Rows[0]["SubjectsStudied"].ToString() != null && ds.Tables[0].Rows[0]["SubjectsStudied"].ToString() != "")
                {
                    txtSubjectStudies.Text = ds.Tables[0].Rows[0]["SubjectsStudied"].ToString();
                }

                // Table 2 describes the admission year: its class, section, roll and fee settings
                // fill the admission-session controls. Its first row is read without a row count
                // check.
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

                // Table 0 supplies the current-session copy of the same settings for the "Cur"
                // controls.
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

                // Convert.ToBoolean accepts "True"/"False" in any case. An empty or other string
                // throws FormatException, which lands in the catch and stops filling here.
                Boolean drop = Convert.ToBoolean(ds.Tables[0].Rows[0]["DropOut"].ToString());
                Boolean level = Convert.ToBoolean(ds.Tables[0].Rows[0]["Leaving"].ToString());
                Boolean cance = Convert.ToBoolean(ds.Tables[0].Rows[0]["Cancel"].ToString());

                // If more than one status flag is set, the later assignment wins, so CANCEL beats
                // LEAVING and LEAVING beats DROP-OUT. With no flag set, the status is STUDYING.
                if (drop == true || level == true || cance == true)
                {
                    if (drop == true)
                    {
                        lblStudentStatus.Text = "DROP-OUT";
                    }
                    if (level == true)
                    {
                        lblStudentStatus.Text = "LEAVING";
                    }
                    if (cance == true)
                    {
                        lblStudentStatus.Text = "CANCEL";
                    }
                }
                else
                {
                    lblStudentStatus.Text = "STUDYING";
                }
                // When the admission year equals the current year, only the admission-session
                // controls are editable. Otherwise only the current-session ones are, and the
                // admission-year values are shown read-only.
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
                // The "Update" caption marks edit mode. btnAddNew_Click and btnReset_Click set it
                // back to "Save".
                btnSave.Text = "Update";
            }
            objService = null;
            objHashTable = null;
            ds = null;
        }
        catch (Exception ex)
        {
            // The error text goes to the form label, so the user sees it inside the edit panel.
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Asks USP_tblAdmission to delete admission AID for the session year. The outcome is reported
    /// through lblSearchMeassage, which a client script hides after 3000 ms.
    /// </summary>
    void Delete(int AID) 
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            objHashTable.Add("Identity", "Delete");
            objHashTable.Add("FY", Session["FY"]);
            // PageName is sent only for the two known ViewState values. A missing TableName throws
            // on ToString() and is reported by the catch below.
            if (ViewState["TableName"].ToString() == "Student") { objHashTable.Add("PageName", "Student"); }
            else if (ViewState["TableName"].ToString() == "Admission") { objHashTable.Add("PageName", "Admission"); }
            objHashTable.Add("ID", AID);
            // The returned count decides the message. Above zero means deleted, and the main grid
            // is rebound. Zero means the record is in use by attendance or fee, and the grid is
            // left unchanged. A negative count shows nothing.
            int i = objService.GetExecuteQuery("USP_tblAdmission", objHashTable);
            if (i > 0)
            {
                lblSearchMeassage.ForeColor = System.Drawing.Color.Green;
                lblSearchMeassage.Text = "Record Deleted Successfully";
                // The startup script runs after the page loads in the browser and hides the label
                // by its rendered ClientID after 3000 ms. Each of the three registrations uses the
                // key "script", and only one of them is reached per call.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);
                BindMainGrid();
            }
            else if (i == 0)
            {
                lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
                lblSearchMeassage.Text = "Record already used in Attendance/Fee.";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);
            }
            objService = null;
            objHashTable = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;
            ScriptManager.RegisterStartupScript(this, this.GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);
        }
    }
    /// <summary>
    /// Rebinding filters the student list for the newly chosen class.
    /// </summary>
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSectionWise();
    }
    /// <summary>
    /// Opens the entry panel for a new admission only when ViewState["UADD"] is the string "True".
    /// Otherwise it shows "Permission Denied..." in red and changes nothing else.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            // Setting display:block on the light and fade elements shows the panel and its
            // backdrop.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblSearchMeassage.Text = string.Empty;
            lblMessage.Text = string.Empty;
            // Clear must run before FillAdmissionNo, because Clear blanks posted text boxes and
            // would wipe the newly filled number.
            Clear();
            FillAdmissionNo();
            // Convert.ToInt32 throws if the branch list has no numeric selected value. This
            // handler has no catch.
            BindClass(Convert.ToInt32(ddlBranchID.SelectedValue));
            btnSave.Text = "Save";
            // A new record has only an admission year, so the current-session controls stay
            // disabled.
            ddlCurClass.Enabled = false;
            ddlCurSec.Enabled = false;
            ddlCurStream.Enabled = false;
            txtCurRollNo.Enabled = false;
            ddlCurConcession.Enabled = false;
            ddlCurFeeGroup.Enabled = false;
            ddlCurHouseID.Enabled = false;
            ddlCurClubID.Enabled = false;
            txtCurFeeNo.Enabled = false;

            // Each of the four photos goes back to the placeholder image so no earlier record's
            // photo remains.
            imgFather.ImageUrl = "../img/upload-image.jpg";
            imgMother.ImageUrl = "../img/upload-image.jpg";
            imgGaurdian.ImageUrl = "../img/upload-image.jpg";
            imgStudent.ImageUrl = "../img/upload-image.jpg";
        }
        else
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = "Permission Denied...";
        }
    }
    /// <summary>
    /// Copies the present address, city, state and pincode into the permanent-address fields. Empty
    /// text and index-0 selections are not copied, so existing permanent values survive.
    /// </summary>
    protected void btnCopyaddress_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPresentaddress.Text != null && txtPresentaddress.Text != "" && txtPresentaddress.Text != string.Empty)
            {
                txtPermanentaddress.Text = txtPresentaddress.Text.ToString();
            }
            // Index 0 counts as no choice. The copy happens only if the permanent city list
            // contains an item with the same display text.
            if (ddlCity.SelectedIndex > 0)
            {
                for(int i = 0; i < ddlPCity.Items.Count; i++)
                {
                    if(ddlPCity.Items[i].Text.ToString() ==ddlCity.SelectedItem.Text.ToString())
                    {
                        ddlPCity.SelectedIndex = ddlCity.SelectedIndex;
                        break;
                    }
                }
            }
            // State is copied under the same rule as city: it is skipped on index 0 and needs a
            // text match in ddlPState.
            if (ddlState.SelectedIndex > 0)
            {
                for (int i = 0; i < ddlPState.Items.Count; i++)
                {
                    if (ddlPState.Items[i].Text.ToString() == ddlState.SelectedItem.Text.ToString())
                    {
                        ddlPState.SelectedIndex = ddlState.SelectedIndex;
                        break;
                    }
                }
            }
            if (txtPincode.Text != null && txtPincode.Text != "" && txtPincode.Text != string.Empty)
            {
                txtPPincode.Text = txtPincode.Text.ToString();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fires when the birth date text changes and asks USP_DOB_InWords, with the session year and
    /// the trimmed date, for two derived values. An empty date does nothing. An empty result table
    /// leaves both target fields unchanged.
    /// </summary>
    protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
            {
                WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dtFeeDetails = new DataTable();
                ht.Add("FY", Session["FY"]);
                ht.Add("DBODate", txtDateOfBirth.Text.Trim());
                dtFeeDetails = objservice.GetTable("USP_DOB_InWords", ht);
                if (dtFeeDetails.Rows.Count > 0)
                {
                    // Column "age" goes to the hidden field and column "DOBW" to the age text box,
                    // exactly as the procedure names them.
                    hfDOBInWords.Value = dtFeeDetails.Rows[0]["age"].ToString();
                    txtAge.Text = dtFeeDetails.Rows[0]["DOBW"].ToString();
                }
                objservice = null;
                ht = null;
                dtFeeDetails = null;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets the form to a blank new entry, refills the admission number and restores placeholder
    /// photos. It then asks the browser to reopen the tab named in txtTabHidden.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblSearchMeassage.Text = string.Empty;
        FillAdmissionNo();

        imgFather.ImageUrl = "../img/upload-image.jpg";
        imgMother.ImageUrl = "../img/upload-image.jpg";
        imgGaurdian.ImageUrl = "../img/upload-image.jpg";
        imgStudent.ImageUrl = "../img/upload-image.jpg";
        // The tab value is encoded for a JavaScript string literal, so quotes or backslashes in it
        // cannot end the quoted argument passed to OnClickLbrad.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text.ToString()) + "');", true);
    }
    /// <summary>
    /// Resets the entry form. Text boxes are emptied and lists deselected, but only for controls
    /// whose names appear in the posted form. Fixed defaults are then applied and the transport
    /// section is disabled.
    /// </summary>
    private void Clear()
    {
        txtAge.Text = string.Empty;
        chkIsFSE.Checked = false;
        chkIsMSE.Checked = false;

        Control c;
        // Only posted fields are visited. Browsers do not submit disabled controls, so a disabled
        // box or list keeps its value. A posted key that finds no control gives null, which fails
        // both type tests and is skipped.
        foreach (string ctl in Request.Form)
        {
            c = Page.FindControl(ctl);
            if (c is TextBox)
            {
                TextBox txt = (TextBox)c;
                txt.Text = string.Empty;
            }
            else if (c is DropDownList)
            {
                DropDownList ddl = (DropDownList)c;
                ddl.SelectedIndex = -1;
            }
        }
        // The admission date defaults to today in day/month/year order.
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        // FindByText returns null when the text is missing, which would throw here. Clear has no
        // catch of its own, so the caller's handling applies.
        ddlFather.Items.FindByText("Mr.").Selected = true;
        ddlMother.Items.FindByText("Mrs.").Selected = true;
        ddlStream.Items.FindByText("NA").Selected = true;
        ddlConcession.Items.FindByText("NA").Selected = true;
        // Male is the default gender, and the other two radios are unchecked explicitly.
        rbMale.Checked = true;
        rbFemale.Checked = false;
        rbothr.Checked = false;
        ddlBranchID.Enabled = true;
        // The month grid is rebound before it is disabled, so a new entry starts from a freshly
        // bound month list.
        BindMonth();
        // The transport controls start disabled and the time fields hidden, matching GetData's
        // state for a record with no transport mode.
        ddlPickRoute.Enabled = false;
        ddlPickStand.Enabled = false;
        ddlDropRoute.Enabled = false;
        ddlDropStand.Enabled = false;
        ddlPickDrop.Enabled = false;
        ddlPresentarea.Enabled = false;
        ddlPvtdriver.Enabled = false;
        ddlDropArea.Enabled = false;
        lblPickTime.Visible = false;
        txtPickTime.Visible = false;
        lblDropTime.Visible = false;
        txtDropTime.Visible = false;
        grdMonthName.Enabled = false;
        // The result-history grid is hidden and the student-history grid shown, and the drop-out
        // message is cleared.
        GrdResultHistory.Visible = false;
        grdStudentHistory.Visible = true;
        lblShowDropOutMsg.Text = string.Empty;
    }
}
