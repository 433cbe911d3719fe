/*
 * Loads one admission record into the student admission form. It sends named parameters to the
 * "USP_tblAdmission" procedure through the web service's GetDataset and copies the multi-table
 * DataSet it returns into page controls by table position. Table 0 holds the main student row and
 * the current-session placement, and table 2 holds the admitted-session placement. Tables 5 to 9
 * hold qualifications, tables 10 to 19 hold uploaded documents, and tables 21 and 22 hold
 * transport. Several Bind helpers run between choosing a parent dropdown and choosing its child,
 * so the order of statements matters. The financial-year values decide which placement controls
 * are editable and whether saving is offered.
 */
using System;
using System.Collections;
using System.Data;
using WebService;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Net;
using System.Net.Mail;
using System.Web.Services;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Fills every section of the form for the admission identified by AID and returns nothing.
    /// Results go into controls; on failure the exception message goes to lblMessage. Whenever
    /// table 0 has a row, the code indexes tables up to 21 without a count check, and table 22 in
    /// the School and Private transport branches, so the procedure must return that many tables in
    /// that case.
    /// </summary>
    private void GetData(int AID)
    {
        try
        {
            // The search message is hidden before the lookup, so it stays hidden whether or not a
            // record comes back.
            lblSearchMeassage.Style.Add("display", "none");
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            // Parameters are matched to the procedure by name, so the key strings must keep their
            // exact spelling.
            Hashtable HtProcedureParam = new Hashtable();
            DataSet ds = new DataSet();
            HtProcedureParam.Add("ID", AID);
            HtProcedureParam.Add("Identity", "GetData");
            // The branch sent is the one picked in the search dropdown, not the record's own
            // branch; the record's branch is read back into ddlBranchID below. FY is taken from
            // the session as an object, and Hashtable accepts a null value, so a missing session
            // entry is passed on as null.
            HtProcedureParam.Add("BranchID", ddlSerachBranch.SelectedValue);
            HtProcedureParam.Add("FY", Session["FY"]);
            // Every later read takes a table from this result by index, so adding or reordering
            // result sets in the procedure shifts each index below.
            ds = objService.GetDataset("USP_tblAdmission", HtProcedureParam);
            // With no row in table 0, nothing on the form is set or cleared; only the search
            // message was hidden.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The private-driver list is filled first whatever the transport mode is; the
                // Private branch fills it again before choosing a driver.
                BindPvtDriver();

                // Values are copied as strings, and a DBNull column turns into an empty string
                // through ToString, so a missing date or number shows as a blank box.
                txtAdmissionNo.Text = ds.Tables[0].Rows[0]["AdmissionNo"].ToString();
                txtDate.Text = ds.Tables[0].Rows[0]["AdmissionDate"].ToString();
                txtDOJ.Text = ds.Tables[0].Rows[0]["DOJ"].ToString();

                // In ASP.NET, setting SelectedValue to a value missing from a filled dropdown
                // throws, which jumps to the catch and stops the rest of the fill. So each stored
                // ID assigned this way must exist in that control's bound items.
                ddlBranchID.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();

                ddlFather.SelectedValue = ds.Tables[0].Rows[0]["Fsalute"].ToString();
                txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();


                txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();

                ddlMother.SelectedValue = ds.Tables[0].Rows[0]["Msalute"].ToString();
                txtMotherName.Text = ds.Tables[0].Rows[0]["MotherName"].ToString();
                txtFatherMobNo.Text = ds.Tables[0].Rows[0]["FMobileNo"].ToString();

                txtHeight.Text = ds.Tables[0].Rows[0]["Height"].ToString();
                txtWeight.Text = ds.Tables[0].Rows[0]["Weight"].ToString();

                // The three tests are independent and each can only check one radio. If Gender
                // matches none of "Male", "Female" or "Tran", no radio is touched and the earlier
                // checked state remains.
                if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Male")
                {
                    rbMale.Checked = true;
                }
                if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Female")
                {
                    rbFemale.Checked = true;
                }
                if (ds.Tables[0].Rows[0]["Gender"].ToString() == "Tran")
                {
                    rbothr.Checked = true;
                }

                // Each photo URL is applied only when the column is not DBNull. Otherwise the
                // image keeps the URL it already had, which may belong to a record loaded earlier.
                if (ds.Tables[0].Rows[0]["SPhotoURl"] != System.DBNull.Value)
                {
                    imgStudent.ImageUrl = ds.Tables[0].Rows[0]["SPhotoURl"].ToString();
                }

                if (ds.Tables[0].Rows[0]["FPhotoURl"] != System.DBNull.Value)
                {
                    imgFather.ImageUrl = ds.Tables[0].Rows[0]["FPhotoURl"].ToString();
                }

                if (ds.Tables[0].Rows[0]["MPhotoURl"] != System.DBNull.Value)
                {
                    imgMother.ImageUrl = ds.Tables[0].Rows[0]["MPhotoURl"].ToString();
                }

                if (ds.Tables[0].Rows[0]["GPhotoURl"] != System.DBNull.Value)
                {
                    imgGaurdian.ImageUrl = ds.Tables[0].Rows[0]["GPhotoURl"].ToString();
                }

                ddlAdmissionCategory.SelectedValue = ds.Tables[0].Rows[0]["AdmissionCategoryID"].ToString();
                txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                // The date of birth in words goes into a hidden field, so it travels with the page
                // without being shown.
                hfDOBInWords.Value = ds.Tables[0].Rows[0]["DOBinWords"].ToString();
                // The age is shown exactly as stored; it is not worked out from the date of birth
                // here.
                txtAge.Text = ds.Tables[0].Rows[0]["AgeYYMMDD"].ToString();

                // Admission type is matched on each item's display Text, not its Value; the first
                // match wins, and with no match the current selection stays.
                for (int i = 0; i < ddlAdmissionType.Items.Count; i++)
                {
                    if (ddlAdmissionType.Items[i].Text == ds.Tables[0].Rows[0]["AdmissionType"].ToString())
                    {
                        ddlAdmissionType.SelectedIndex = i;
                        break;
                    }
                }

                // Tables 5 to 9 share one column layout, one qualification level each. Each table
                // fills its own group of boxes from its first row only and is skipped when empty,
                // leaving those boxes as they were. The Country column goes into that level's
                // address box.
                if (ds.Tables[5].Rows.Count > 0)
                {
                    txt10thSchool.Text = ds.Tables[5].Rows[0]["School"].ToString();
                    txt10address.Text = ds.Tables[5].Rows[0]["Country"].ToString();
                    txt10thBoard.Text = ds.Tables[5].Rows[0]["Board"].ToString();
                    txt10thRollNo.Text = ds.Tables[5].Rows[0]["Rollno"].ToString();
                    txt10thYearOfPass.Text = ds.Tables[5].Rows[0]["YearOfPassing"].ToString();
                    // The marking scheme is selected only for a non-empty value. A DBNull scheme
                    // becomes "" and leaves the dropdown alone instead of trying to select a
                    // missing item.
                    if (ds.Tables[5].Rows[0]["MarkingScheme"].ToString() != "" && ds.Tables[5].Rows[0]["MarkingScheme"].ToString() != null)
                    {
                        ddl10thMarkingScheme.SelectedValue = ds.Tables[5].Rows[0]["MarkingScheme"].ToString();
                    }
                    txt10thTotalMarks.Text = ds.Tables[5].Rows[0]["TotalMarks"].ToString();
                    txt10thMarksObtained.Text = ds.Tables[5].Rows[0]["MarksObtained"].ToString();
                    txt10thPercentageCGPA.Text = ds.Tables[5].Rows[0]["ObtainPerCgpa"].ToString();
                    txt10thDegree.Text = ds.Tables[5].Rows[0]["Degree"].ToString();
                }

                if (ds.Tables[6].Rows.Count > 0)
                {
                    txt12thSchool.Text = ds.Tables[6].Rows[0]["School"].ToString();
                    txt12address.Text = ds.Tables[6].Rows[0]["Country"].ToString();
                    txt12thBoard.Text = ds.Tables[6].Rows[0]["Board"].ToString();
                    txt12thRollNo.Text = ds.Tables[6].Rows[0]["Rollno"].ToString();
                    txt12thYearOfP.Text = ds.Tables[6].Rows[0]["YearOfPassing"].ToString();
                    if (ds.Tables[6].Rows[0]["MarkingScheme"].ToString() != "" && ds.Tables[6].Rows[0]["MarkingScheme"].ToString() != null)
                    {
                        ddl12thMarkingScheme.SelectedValue = ds.Tables[6].Rows[0]["MarkingScheme"].ToString();
                    }
                    txt12thTotalMarks.Text = ds.Tables[6].Rows[0]["TotalMarks"].ToString();
                    txt12thMarksObtain.Text = ds.Tables[6].Rows[0]["MarksObtained"].ToString();
                    txt12thCGPA.Text = ds.Tables[6].Rows[0]["ObtainPerCgpa"].ToString();
                    txt12thDegree.Text = ds.Tables[6].Rows[0]["Degree"].ToString();
                }

                if (ds.Tables[7].Rows.Count > 0)
                {
                    txtDiploma.Text = ds.Tables[7].Rows[0]["School"].ToString();
                    txtdaddress.Text = ds.Tables[7].Rows[0]["Country"].ToString();
                    txtDplboard.Text = ds.Tables[7].Rows[0]["Board"].ToString();
                    txtDplRollN.Text = ds.Tables[7].Rows[0]["Rollno"].ToString();
                    txtDplYop.Text = ds.Tables[7].Rows[0]["YearOfPassing"].ToString();
                    if (ds.Tables[7].Rows[0]["MarkingScheme"].ToString() != "" && ds.Tables[7].Rows[0]["MarkingScheme"].ToString() != null)
                    {
                        ddlDplMarkingScheme.SelectedValue = ds.Tables[7].Rows[0]["MarkingScheme"].ToString();
                    }
                    txtDplTotalM.Text = ds.Tables[7].Rows[0]["TotalMarks"].ToString();
                    txtDplMarksOb.Text = ds.Tables[7].Rows[0]["MarksObtained"].ToString();
                    txtDplCgpa.Text = ds.Tables[7].Rows[0]["ObtainPerCgpa"].ToString();
                    txtDplDegree.Text = ds.Tables[7].Rows[0]["Degree"].ToString();
                    txtDplDegree.Text = ds.Tables[7].Rows[0]["Degree"].ToString();
                }

                if (ds.Tables[8].Rows.Count > 0)
                {
                    txtGRCollege.Text = ds.Tables[8].Rows[0]["School"].ToString();
                    txtgaddress.Text = ds.Tables[8].Rows[0]["Country"].ToString();
                    txtGrBoard.Text = ds.Tables[8].Rows[0]["Board"].ToString();
                    txtGRRollN.Text = ds.Tables[8].Rows[0]["Rollno"].ToString();
                    txtGRYearop.Text = ds.Tables[8].Rows[0]["YearOfPassing"].ToString();
                    if (ds.Tables[8].Rows[0]["MarkingScheme"].ToString() != "" && ds.Tables[8].Rows[0]["MarkingScheme"].ToString() != null)
                    {
                        ddlGrMarkingScheme.SelectedValue = ds.Tables[8].Rows[0]["MarkingScheme"].ToString();
                    }
                    txtGRTotalM.Text = ds.Tables[8].Rows[0]["TotalMarks"].ToString();
                    txtGRMarksObt.Text = ds.Tables[8].Rows[0]["MarksObtained"].ToString();
                    txtGrCGPA.Text = ds.Tables[8].Rows[0]["ObtainPerCgpa"].ToString();
                    txtGRDegree.Text = ds.Tables[8].Rows[0]["Degree"].ToString();
                }

                if (ds.Tables[9].Rows.Count > 0)
                {

                    txtOTSchool.Text = ds.Tables[9].Rows[0]["School"].ToString();
                    txtotaddress.Text = ds.Tables[9].Rows[0]["Country"].ToString();
                    txtOTBoard.Text = ds.Tables[9].Rows[0]["Board"].ToString();
                    txtOTRollN.Text = ds.Tables[9].Rows[0]["Rollno"].ToString();
                    txtOTYearOP.Text = ds.Tables[9].Rows[0]["YearOfPassing"].ToString();
                    if (ds.Tables[9].Rows[0]["MarkingScheme"].ToString() != "" && ds.Tables[9].Rows[0]["MarkingScheme"].ToString() != null)
                    {
                        ddlOTMarkingScheme.SelectedValue = ds.Tables[9].Rows[0]["MarkingScheme"].ToString();
                    }
                    txtOTTotalMarks.Text = ds.Tables[9].Rows[0]["TotalMarks"].ToString();
                    txtOTMarksObt.Text = ds.Tables[9].Rows[0]["MarksObtained"].ToString();
                    txtOTCGPA.Text = ds.Tables[9].Rows[0]["ObtainPerCgpa"].ToString();
                    txtOTDegree.Text = ds.Tables[9].Rows[0]["Degree"].ToString();
                }

                // Tables 10 to 19 each describe one uploaded document, and only the first row is
                // used. When a row exists, the view link points at its DPhoto path, that
                // document's upload control is hidden, and the view and edit links are shown. When
                // none exists, only the view and edit links are hidden; the upload control's
                // visibility is not changed.
                if (ds.Tables[10].Rows.Count > 0)
                {
                    viewSign.NavigateUrl = ds.Tables[10].Rows[0]["DPhoto"].ToString();
                    file_Doc1.Visible = false;
                    viewSign.Visible = true;
                    editSign.Visible = true;
                }
                else
                {
                    viewSign.Visible = false;
                    editSign.Visible = false;

                }

                if (ds.Tables[11].Rows.Count > 0)
                {
                    viewTenMark.NavigateUrl = ds.Tables[11].Rows[0]["DPhoto"].ToString();
                    file_Doc2.Visible = false;
                    viewTenMark.Visible = true;
                    editTenMark.Visible = true;
                }
                else
                {
                    viewTenMark.Visible = false;
                    editTenMark.Visible = false;

                }
                if (ds.Tables[12].Rows.Count > 0)
                {
                    viewTwel.NavigateUrl = ds.Tables[12].Rows[0]["DPhoto"].ToString();
                    file_Doc3.Visible = false;
                    viewTwel.Visible = true;
                    editTwel.Visible = true;
                }
                else
                {
                    viewTwel.Visible = false;
                    editTwel.Visible = false;

                }
                if (ds.Tables[13].Rows.Count > 0)
                {
                    viewDiploma.NavigateUrl = ds.Tables[13].Rows[0]["DPhoto"].ToString();
                    file_Doc4.Visible = false;
                    viewDiploma.Visible = true;
                    editDiploma.Visible = true;
                }
                else
                {
                    viewDiploma.Visible = false;
                    editDiploma.Visible = false;

                }
                if (ds.Tables[14].Rows.Count > 0)
                {
                    viewGrad.NavigateUrl = ds.Tables[14].Rows[0]["DPhoto"].ToString();
                    file_Doc5.Visible = false;
                    viewGrad.Visible = true;
                    editGrad.Visible = true;
                }
                else
                {
                    viewGrad.Visible = false;
                    editGrad.Visible = false;

                }
                if (ds.Tables[15].Rows.Count > 0)
                {
                    viewMC.NavigateUrl = ds.Tables[15].Rows[0]["DPhoto"].ToString();
                    file_Doc6.Visible = false;
                    viewMC.Visible = true;
                    editMC.Visible = true;
                }
                else
                {
                    viewMC.Visible = false;
                    editMC.Visible = false;

                }
                if (ds.Tables[16].Rows.Count > 0)
                {
                    viewCC.NavigateUrl = ds.Tables[16].Rows[0]["DPhoto"].ToString();
                    file_Doc7.Visible = false;
                    viewCC.Visible = true;
                    editCC.Visible = true;
                }
                else
                {
                    viewCC.Visible = false;
                    editCC.Visible = false;

                }
                if (ds.Tables[17].Rows.Count > 0)
                {
                    viewAadhaar.NavigateUrl = ds.Tables[17].Rows[0]["DPhoto"].ToString();
                    file_Doc8.Visible = false;
                    viewAadhaar.Visible = true;
                    editAadhaar.Visible = true;
                }
                else
                {
                    viewAadhaar.Visible = false;
                    editAadhaar.Visible = false;

                }

                if (ds.Tables[18].Rows.Count > 0)
                {
                    viewaddressproof1.NavigateUrl = ds.Tables[18].Rows[0]["DPhoto"].ToString();
                    file_Doc9.Visible = false;
                    viewaddressproof1.Visible = true;
                    editaddressproof1.Visible = true;
                }
                else
                {
                    viewaddressproof1.Visible = false;
                    editaddressproof1.Visible = false;

                }
                if (ds.Tables[19].Rows.Count > 0)
                {
                    viewaddressproof2.NavigateUrl = ds.Tables[19].Rows[0]["DPhoto"].ToString();
                    file_Doc10.Visible = false;
                    viewaddressproof2.Visible = true;
                    editaddressproof2.Visible = true;
                }
                else
                {
                    viewaddressproof2.Visible = false;
                    editaddressproof2.Visible = false;

                }



                // Unprefixed address columns fill the present-address controls, and the P-prefixed
                // columns fill the permanent-address controls.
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



                ddlMinorityID.SelectedValue = ds.Tables[0].Rows[0]["SMinority"].ToString();

                // LivingwithID is applied only when non-empty, so a blank column never tries to
                // select an empty value.
                if (ds.Tables[0].Rows[0]["LivingwithID"].ToString() != null && ds.Tables[0].Rows[0]["LivingwithID"].ToString() != "")
                {
                    ddlLivingWith.SelectedValue = ds.Tables[0].Rows[0]["LivingwithID"].ToString();
                }
                txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                txtSMSALERT.Text = ds.Tables[0].Rows[0]["SMSALERT"].ToString();

                ddlCommunityID.SelectedValue = ds.Tables[0].Rows[0]["CommunityID"].ToString();
                ddlReligionID.SelectedValue = ds.Tables[0].Rows[0]["ReligionID"].ToString();
                ddlBloodGroupID.SelectedValue = ds.Tables[0].Rows[0]["BloodGroupID"].ToString();
                ddlResultID.SelectedValue = ds.Tables[0].Rows[0]["PassFail"].ToString();
                ddlLanguageID.SelectedValue = ds.Tables[0].Rows[0]["LanguageID"].ToString();
                ddlNationalityID.SelectedValue = ds.Tables[0].Rows[0]["NationalityID"].ToString();
                ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["CategoryID"].ToString();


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
                txtSEmailAddress.Text = ds.Tables[0].Rows[0]["SEmailAddress"].ToString();
                txtMobileNo.Text = ds.Tables[0].Rows[0]["MMobileNo"].ToString();
                txtStudentMobNo.Text = ds.Tables[0].Rows[0]["SMobileNo"].ToString();

                txtMOfficalAddress.Text = ds.Tables[0].Rows[0]["MOfficialAdd"].ToString();
                txtMIncome.Text = ds.Tables[0].Rows[0]["MAnnualIncome"].ToString();
                txtSRNo.Text = ds.Tables[0].Rows[0]["SSrno"].ToString();
                txtAdhaStNo.Text = ds.Tables[0].Rows[0]["SAadharNo"].ToString();
                txtAdharFathNo.Text = ds.Tables[0].Rows[0]["FAadharNo"].ToString();
                txtAdharMothNo.Text = ds.Tables[0].Rows[0]["MAadharNo"].ToString();
                txtUDISE.Text = ds.Tables[0].Rows[0]["UDISE"].ToString();
                txtApaarID.Text = ds.Tables[0].Rows[0]["ApaarID"].ToString();

                // PAreaID is applied to the drop area only when AreaID is non-empty. A record with
                // a drop area but no present area leaves ddlDropArea unchanged here.
                if (ds.Tables[0].Rows[0]["AreaID"].ToString() != "")
                {
                    ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["AreaID"].ToString();
                    ddlDropArea.SelectedValue = ds.Tables[0].Rows[0]["PAreaID"].ToString();
                }
                // A bit column's ToString gives "True" or "False", and DBNull gives "", which
                // falls into the else branch. So a missing flag unchecks the box.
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

                // The two guardians' names, mobile numbers and addresses are copied as plain text
                // with no checks.
                txtG1Name.Text = ds.Tables[0].Rows[0]["G1Name"].ToString();
                txtG2Name.Text = ds.Tables[0].Rows[0]["G2Name"].ToString();
                txtG1MobNo.Text = ds.Tables[0].Rows[0]["G1MobNo"].ToString();
                txtG2MobNo.Text = ds.Tables[0].Rows[0]["G2MobNo"].ToString();
                txtG1Address.Text = ds.Tables[0].Rows[0]["G1Address"].ToString();
                txtG2Address.Text = ds.Tables[0].Rows[0]["G2Address"].ToString();

                // This first match uses Text from table 0. The School and Private branches below
                // then also assign SelectedValue, which replaces this choice.
                for (int i = 0; i < ddlTransportMode.Items.Count; i++)
                {
                    if (ddlTransportMode.Items[i].Text == ds.Tables[0].Rows[0]["TransportMode"].ToString())
                    {
                        ddlTransportMode.SelectedIndex = i;
                        break;
                    }
                }

                // The branch is chosen from TransportMode in table 21, not table 0, and table 21
                // must have a row because its first row is read without a count check. "School"
                // sets up school pick and drop. "Private" shows the private-driver list. Any other
                // value, including "" from DBNull, disables the route controls and clears them.
                if (ds.Tables[21].Rows[0]["TransportMode"].ToString() == "School")
                {
                    // In School mode the private-driver dropdown is hidden, yet a PrivateDriverID
                    // is still selected into it further down.
                    ddlPvtdriver.Visible = false;
                    lblDriverType.Text = "Drop Driver";
                    Label19.Visible = true;
                    BindSchDriver();
                    for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                    {
                        // In School mode the pick/drop type is matched by Text from table 21,
                        // while the Private branch reads it from table 0.
                        if (ddlPickDrop.Items[i].Text == ds.Tables[21].Rows[0]["TransportType"].ToString())
                        {
                            ddlPickDrop.SelectedIndex = i;
                            break;
                        }
                    }

                    ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["AreaID"].ToString();
                    // Each stand is chosen before BindPickRoute or BindDropRoute runs, and its
                    // route is chosen only after that call. Moving these lines would apply the
                    // route ID before the route list is filled.
                    ddlPickStand.SelectedValue = ds.Tables[21].Rows[0]["PickStandID"].ToString();
                    BindPickRoute();
                    ddlPickRoute.SelectedValue = ds.Tables[21].Rows[0]["PickRouteID"].ToString();
                    ddlDropStand.SelectedValue = ds.Tables[21].Rows[0]["DropStandID"].ToString();
                    BindDropRoute();
                    ddlDropRoute.SelectedValue = ds.Tables[21].Rows[0]["DropRouteID"].ToString();

                    // Driver names and times come from the first row of table 22, which must exist
                    // whenever this branch runs.
                    lblPickDriver.Text = ds.Tables[22].Rows[0]["PickDriver"].ToString();
                    lblDropDriver.Text = ds.Tables[22].Rows[0]["DropDriver"].ToString();
                    ddlPvtdriver.SelectedValue = ds.Tables[21].Rows[0]["PrivateDriverID"].ToString();

                    txtPickTime.Text = ds.Tables[22].Rows[0]["ArrivalTime"].ToString();
                    txtDropTime.Text = ds.Tables[22].Rows[0]["DropTime"].ToString();
                    string str = ds.Tables[0].Rows[0]["TransportMonthID"].ToString();
                    // The month grid is rebound from table 3, so its rows and checkboxes are
                    // rebuilt on each load.
                    grdMonthName.DataSource = ds.Tables[3];
                    grdMonthName.DataBind();
                    ddlTransportMode.SelectedValue = ds.Tables[21].Rows[0]["TransportMode"].ToString();

                    // All transport controls are enabled and the time labels shown again, undoing
                    // what the last branch turns off when an earlier record had no transport.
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
                else if (ds.Tables[21].Rows[0]["TransportMode"].ToString() == "Private")
                {
                    ddlPvtdriver.Visible = true;
                    lblDriverType.Text = "Pvt Driver";
                    // The private-driver list is bound again just before its value is chosen
                    // below.
                    BindPvtDriver();
                    for (int i = 0; i < ddlPickDrop.Items.Count; i++)
                    {
                        if (ddlPickDrop.Items[i].Text == ds.Tables[0].Rows[0]["TransportType"].ToString())
                        {
                            ddlPickDrop.SelectedIndex = i;
                            break;
                        }
                    }

                    // Unlike School mode, routes are selected here without rebuilding the route
                    // lists, and the drop area comes from PAreaID in table 0.
                    ddlPresentarea.SelectedValue = ds.Tables[0].Rows[0]["AreaID"].ToString();
                    ddlPickRoute.SelectedValue = ds.Tables[21].Rows[0]["PickRouteID"].ToString();
                    ddlPickStand.SelectedValue = ds.Tables[21].Rows[0]["PickStandID"].ToString();
                    ddlDropRoute.SelectedValue = ds.Tables[21].Rows[0]["DropRouteID"].ToString();
                    ddlDropStand.SelectedValue = ds.Tables[21].Rows[0]["DropStandID"].ToString();
                    ddlDropArea.SelectedValue = ds.Tables[0].Rows[0]["PAreaID"].ToString();
                    ddlPvtdriver.SelectedValue = ds.Tables[21].Rows[0]["PrivateDriverID"].ToString();
                    txtPickTime.Text = ds.Tables[22].Rows[0]["ArrivalTime"].ToString();
                    txtDropTime.Text = ds.Tables[22].Rows[0]["DropTime"].ToString();
                    string str = ds.Tables[21].Rows[0]["TransportMonthID"].ToString();

                    grdMonthName.DataSource = ds.Tables[3];
                    grdMonthName.DataBind();
                    // In this branch the transport mode value is taken from table 0 rather than
                    // table 21.
                    ddlTransportMode.SelectedValue = ds.Tables[0].Rows[0]["TransportMode"].ToString();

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
                    grdMonthName.Enabled = true;
                }
                else if (ds.Tables[21].Rows[0]["TransportMode"].ToString() != "School" && ds.Tables[21].Rows[0]["TransportMode"].ToString() != "Private")
                {

                    // For any other mode, the route, stand, pick/drop and driver controls are
                    // disabled, while both area dropdowns stay enabled. The time labels are
                    // hidden, but the time boxes stay visible.
                    ddlPickRoute.Enabled = false;
                    ddlPickStand.Enabled = false;

                    ddlDropRoute.Enabled = false;
                    ddlDropStand.Enabled = false;
                    ddlPickDrop.Enabled = false;
                    ddlPresentarea.Enabled = true;
                    ddlPvtdriver.Enabled = false;
                    ddlDropArea.Enabled = true;
                    grdMonthName.Enabled = false;
                    lblPickTime.Visible = false;
                    txtPickTime.Visible = true;
                    lblDropTime.Visible = false;
                    txtDropTime.Visible = true;
                    // A SelectedIndex of -1 clears each dropdown's selection, so no route, stand
                    // or driver from an earlier record stays chosen.
                    ddlPickStand.SelectedIndex = -1;
                    ddlPickRoute.SelectedIndex = -1;
                    ddlDropRoute.SelectedIndex = -1;
                    ddlDropStand.SelectedIndex = -1;
                    ddlPvtdriver.SelectedIndex = -1;
                    // Every month checkbox in the grid's rows is cleared; the null check skips
                    // rows that lack chkMonthChild.
                    foreach (GridViewRow row in grdMonthName.Rows)
                    {
                        CheckBox cb = (CheckBox)row.FindControl("chkMonthChild");
                        if (cb != null)
                        {
                            cb.Checked = false;
                        }
                    }
                    // The select-all checkbox sits in the header row; this step needs the grid to
                    // have a header row that holds chkMonthParent.
                    CheckBox chkIncharge_Header = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
                    if (chkIncharge_Header.Checked == true)
                    {
                        chkIncharge_Header.Checked = false;
                    }
                }


                // The document list and the disability grid are bound from tables 1 and 4
                // whichever transport branch ran.
                grdDocumentList.DataSource = ds.Tables[1];
                grdDocumentList.DataBind();

                GrdViewDisablity.DataSource = ds.Tables[4];
                GrdViewDisablity.DataBind();

                // Transfer case is matched on display Text; the first matching item wins, and with
                // no match the selection stays.
                for (int i = 0; i < ddlTransferCase.Items.Count; i++)
                {
                    if (ddlTransferCase.Items[i].Text == ds.Tables[0].Rows[0]["TransferCase"].ToString())
                    {
                        ddlTransferCase.SelectedIndex = i;
                        break;
                    }
                }
                // CasteID is skipped for "" and for "0", so a zero ID leaves the caste dropdown on
                // its current item instead of seeking an item with value "0".
                if (ds.Tables[0].Rows[0]["CasteID"].ToString() != null && ds.Tables[0].Rows[0]["CasteID"].ToString() != "" && ds.Tables[0].Rows[0]["CasteID"].ToString() != "0")
                {
                    ddlCaste.SelectedValue = ds.Tables[0].Rows[0]["CasteID"].ToString();
                }
                // Each remaining optional field is set only when non-empty, so a blank column
                // leaves whatever that control already held rather than overwriting it with "".
                if (ds.Tables[0].Rows[0]["OnlyChild"].ToString() != null && ds.Tables[0].Rows[0]["OnlyChild"].ToString() != "")
                {
                    ddlOnlyChild.SelectedValue = ds.Tables[0].Rows[0]["OnlyChild"].ToString();
                }
                if (ds.Tables[0].Rows[0]["OnlyGirlChild"].ToString() != null && ds.Tables[0].Rows[0]["OnlyGirlChild"].ToString() != "")
                {
                    ddlOnlyGirlChild.SelectedValue = ds.Tables[0].Rows[0]["OnlyGirlChild"].ToString();
                }
                if (ds.Tables[0].Rows[0]["StudPreSchoolName"].ToString() != null && ds.Tables[0].Rows[0]["StudPreSchoolName"].ToString() != "")
                {
                    txtStudPreSchoolName.Text = ds.Tables[0].Rows[0]["StudPreSchoolName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["StudPreSchoolAddress"].ToString() != null && ds.Tables[0].Rows[0]["StudPreSchoolAddress"].ToString() != "")
                {
                    txtStudPreSchoolAddress.Text = ds.Tables[0].Rows[0]["StudPreSchoolAddress"].ToString();
                }
                if (ds.Tables[0].Rows[0]["StudPreSchoolClass"].ToString() != null && ds.Tables[0].Rows[0]["StudPreSchoolClass"].ToString() != "")
                {
                    txtStudPreSchoolClass.Text = ds.Tables[0].Rows[0]["StudPreSchoolClass"].ToString();
                }
                if (ds.Tables[0].Rows[0]["StudPreSchoolPercent"].ToString() != null && ds.Tables[0].Rows[0]["StudPreSchoolPercent"].ToString() != "")
                {
                    txtStudPreSchoolPercent.Text = ds.Tables[0].Rows[0]["StudPreSchoolPercent"].ToString();
                }
                if (ds.Tables[0].Rows[0]["StudPreSchoolTCdate"].ToString() != null && ds.Tables[0].Rows[0]["StudPreSchoolTCdate"].ToString() != "")
                {
                    txtStudPreSchoolTCdate.Text = ds.Tables[0].Rows[0]["StudPreSchoolTCdate"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Attendance"].ToString() != null && ds.Tables[0].Rows[0]["Attendance"].ToString() != "")
                {
                    txtAttendance.Text = ds.Tables[0].Rows[0]["Attendance"].ToString();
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
                if (ds.Tables[0].Rows[0]["ExtraActivity"].ToString() != null && ds.Tables[0].Rows[0]["ExtraActivity"].ToString() != "")
                {
                    txtExtraActivity.Text = ds.Tables[0].Rows[0]["ExtraActivity"].ToString();
                }
                // AppActive is compared with the string "1"; any other value, including an empty
                // one, unchecks the box.
                if (ds.Tables[0].Rows[0]["AppActive"].ToString() == "1")
                {
                    chkActive.Checked = true;
                }
                else
                {
                    chkActive.Checked = false;
                }

                // Table 2 describes the placement in the admitted session. Its FY is shown here,
                // and the label text is passed to BindAdmidClassfeegroupid below.
                lblAdmitSession.Text = ds.Tables[2].Rows[0]["FY"].ToString();

                // The program is chosen before BindClssAdmitClassGroup runs, and the class only
                // after it, so the class ID meets the list as that call leaves it.
                ddlProgram.SelectedValue = ds.Tables[2].Rows[0]["ClassGroupid"].ToString();
                BindClssAdmitClassGroup();
                ddlClass.SelectedValue = ds.Tables[2].Rows[0]["ClassID"].ToString();
                ddlSmester.SelectedValue = ds.Tables[2].Rows[0]["CurSemesterid"].ToString();
                // ddlSmester takes CurSemesterid from table 2, while ddlCurSemester takes
                // AdmitSemesterid from table 0.
                ddlCurSemester.SelectedValue = ds.Tables[0].Rows[0]["AdmitSemesterid"].ToString();
                string SmsFY_From_AdmitDate = ds.Tables[2].Rows[0]["FY"].ToString();
                ddlSection.SelectedValue = ds.Tables[2].Rows[0]["SectionID"].ToString();
                ddlStream.SelectedValue = ds.Tables[2].Rows[0]["StreamID"].ToString();
                txtRollNo.Text = ds.Tables[2].Rows[0]["RollNo"].ToString();
                ddlConcession.SelectedValue = ds.Tables[2].Rows[0]["ConcessionID"].ToString();
                // The admitted-session fee-group list is bound for the session shown in
                // lblAdmitSession before the fee group is chosen.
                BindAdmidClassfeegroupid(lblAdmitSession.Text);
                ddlFeeGroup.SelectedValue = ds.Tables[2].Rows[0]["FeeGroupID"].ToString();
                ddlHouseID.SelectedValue = ds.Tables[2].Rows[0]["HouseID"].ToString();
                ddlClubID.SelectedValue = ds.Tables[2].Rows[0]["ClubID"].ToString();
                txtFeeNo.Text = ds.Tables[2].Rows[0]["FeeNo"].ToString();

                // Table 0's FY is the current session, and its placement columns fill the
                // Cur-prefixed controls.
                lblCurSession.Text = ds.Tables[0].Rows[0]["FY"].ToString();
                string FY = ds.Tables[0].Rows[0]["FY"].ToString();
                ddlCurProgram.SelectedValue = ds.Tables[0].Rows[0]["AdmitClassGroupID"].ToString();
                // Both current-side bind calls run after the current program is chosen and before
                // the class and fee group are chosen.
                BindCurrentClassfeegroupid(FY);

                BindClassCurClassGroup();
                ddlCurClass.SelectedValue = ds.Tables[0].Rows[0]["AdmitClassID"].ToString();
                ddlCurSec.SelectedValue = ds.Tables[0].Rows[0]["AdmitSectionID"].ToString();
                ddlCurStream.SelectedValue = ds.Tables[0].Rows[0]["StreamID"].ToString();
                txtCurRollNo.Text = ds.Tables[0].Rows[0]["RollNo"].ToString();
                ddlCurConcession.SelectedValue = ds.Tables[0].Rows[0]["ConcessionID"].ToString();
                ddlCurFeeGroup.SelectedValue = ds.Tables[0].Rows[0]["FeeGroupID"].ToString();
                ddlCurHouseID.SelectedValue = ds.Tables[0].Rows[0]["HouseID"].ToString();
                ddlCurClubID.SelectedValue = ds.Tables[0].Rows[0]["ClubID"].ToString();
                txtCurFeeNo.Text = ds.Tables[0].Rows[0]["FeeNo"].ToString();


                // Convert.ToBoolean accepts "True" or "False" in any letter case. A DBNull column
                // becomes "" and throws FormatException, which ends the fill in the catch.
                Boolean DropOut = Convert.ToBoolean(ds.Tables[0].Rows[0]["DropOut"].ToString());
                Boolean Leaving = Convert.ToBoolean(ds.Tables[0].Rows[0]["Leaving"].ToString());
                Boolean Cancel = Convert.ToBoolean(ds.Tables[0].Rows[0]["Cancel"].ToString());
                // When more than one flag is set, later tests overwrite the label, so Cancel
                // outranks Leaving and Leaving outranks DropOut. For example, with DropOut and
                // Cancel both true, the label ends as "CANCEL".
                if (DropOut == true || Leaving == true || Cancel == true)
                {
                    if (DropOut == true)
                    {
                        lblStudentStatus.Text = "DROP-OUT";
                    }
                    if (Leaving == true)
                    {
                        lblStudentStatus.Text = "LEAVING";
                    }
                    if (Cancel == true)
                    {
                        lblStudentStatus.Text = "CANCEL";
                    }
                }
                else
                {
                    lblStudentStatus.Text = "STUDYING";
                }
                // Equal FY values in tables 2 and 0 mean the record is still in its admission
                // session. Then the admitted-side controls are editable and the current-side ones
                // locked; otherwise it is the reverse, with ddlSmester following the admitted
                // side.
                if (ds.Tables[2].Rows[0]["FY"].ToString() == ds.Tables[0].Rows[0]["FY"].ToString())
                {
                    ddlCurProgram.Enabled = false;
                    ddlSmester.Enabled = true;

                    ddlCurSemester.Enabled = false;
                    ddlProgram.Enabled = true;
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
                    ddlCurProgram.Enabled = true;
                    ddlSmester.Enabled = false;
                    ddlCurSemester.Enabled = true;
                    ddlProgram.Enabled = false;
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
                // Saving is offered, as "Update", only when the record's FY equals the session FY.
                // Only the session value is trimmed, so the stored FY must match it exactly;
                // otherwise the button is hidden.
                string AdmissionFY = ds.Tables[0].Rows[0]["FY"].ToString();
                string SFY = Session["FY"].ToString().Trim();
                if (AdmissionFY == SFY)
                {
                    btnSave.Text = "Update";
                    btnSave.Visible = true;
                }
                else
                {
                    btnSave.Visible = false;
                }
                // The certificate helpers run last, and only when a record was found, after all
                // other controls are set.
                CheckCertificate();
                GridCertificate();
            }

            // The locals are cleared only on the success path; the catch skips these lines.
            objService = null;
            HtProcedureParam = null;
            ds = null;
        }
        catch (Exception ex)
        {
            // Only the message is shown. Controls set before the failure keep their new values, so
            // the form can be left partly filled.
            lblMessage.Text = ex.Message;
        }
    }

}
