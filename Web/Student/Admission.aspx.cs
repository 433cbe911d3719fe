/*
 * Declares, as a partial page class, one field for each server control that the admission page's
 * markup uses, plus a Page_Load that runs on every request. Page_Load first empties HiddenField1.
 * On the first (non-postback) request it sends the browser to Login.aspx when Session lacks UserID
 * or FY, and otherwise calls LoadAdmissionPage. Postbacks skip both session checks and that call,
 * so later event handlers work on controls as restored from view state and the posted form. The
 * only state that is not a control is StuName, which, like every field here, lasts for a single
 * request.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Net.Mail;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// An ordinary instance field. ASP.NET builds a new page object for each request, so anything
    /// stored here is gone by the next postback unless it is also kept somewhere that survives,
    /// such as ViewState or Session.
    /// </summary>
    string StuName;
    /// <summary>
    /// Each protected field is bound by the page to the server control in the markup with the same
    /// ID. Renaming a field without changing that control's ID leaves the field null at runtime.
    /// </summary>
    protected ScriptManager ScriptManager1;
    /// <summary>
    /// An UpdateProgress shows its template only while a partial (asynchronous) postback is
    /// running. A full postback never displays it.
    /// </summary>
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    /// <summary>
    /// With event validation on, which is the ASP.NET default, each DropDownList here accepts on
    /// postback only values that were among the items rendered to the browser. An item added by
    /// client script makes the postback fail validation.
    /// </summary>
    protected DropDownList ddlSerachBranch;
    protected TextBox txtSearchAdmissionNo;
    protected TextBox txtSearchFatherName;
    protected TextBox txtSearchMobileNo;
    protected DropDownList ddlClassSearch;
    protected DropDownList ddlSectionSearch;
    protected ImageButton ImgSearch;
    /// <summary>
    /// Each RadioButton is its own control with its own Checked value. Buttons act as a single
    /// either-or choice only when the markup gives them the same GroupName, and code reading the
    /// choice still has to test each button's Checked in turn.
    /// </summary>
    protected RadioButton rbNormal;
    protected Label llNormal;
    protected RadioButton rbCancel;
    protected Label lblCancel;
    protected RadioButton rbDropout;
    protected Label lblDropout;
    protected RadioButton rbLeaving;
    protected Label lblLeaving;
    protected RadioButton rbAll;
    protected Label lblAll;
    protected Button btnAddNew;
    protected Label lblSearchMeassage;
    protected GridView grdMainQuick;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    /// <summary>
    /// Whatever is typed here reaches the server as a string, so any use of it as a number needs a
    /// parse that copes with blank or non-numeric text.
    /// </summary>
    protected TextBox txtPageNo;
    protected Button btnGo;
    /// <summary>
    /// An HtmlGenericControl whose Visible is false is not rendered at all. Neither it nor its
    /// children reach the browser, and client script cannot reveal it without another server round
    /// trip.
    /// </summary>
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblStudentStatus;
    protected Label lblBranchID;
    protected DropDownList ddlBranchID;
    protected Label lblAdmissionID;
    protected Label lblAdmissionNo;
    protected TextBox txtAdmissionNo;
    protected Label lblName;
    protected TextBox txtFirstName;
    protected Label lblLName;
    protected TextBox txtLastName;
    protected Label lblAdmissionDate;
    protected TextBox txtDate;
    /// <summary>
    /// A CalendarExtender attaches a date picker to the text box named in its own markup. Renaming
    /// txtDate means updating that extender's target as well.
    /// </summary>
    protected AjaxControlToolkit.CalendarExtender txtDate_CalendarExtender;
    protected Label lblDOJ;
    protected TextBox txtDOJ;
    /// <summary>
    /// Like txtDate_CalendarExtender, this extender's target is fixed in markup, so renaming txtDOJ
    /// needs the same markup change.
    /// </summary>
    protected AjaxControlToolkit.CalendarExtender txtDOJ_CalendarExtender;
    protected Label lblSRNo;
    protected TextBox txtSRNo;
    protected Label lblSex;
    /// <summary>
    /// rbMale, rbFemale and rbothr follow the same GroupName rule as rbNormal and its neighbours:
    /// each must be checked on its own when reading or setting the value.
    /// </summary>
    protected RadioButton rbMale;
    protected Label Label1;
    protected RadioButton rbFemale;
    protected Label Label2;
    protected RadioButton rbothr;
    protected Label Label3;
    protected Label lblDateOfBirth;
    protected TextBox txtDateOfBirth;
    protected AjaxControlToolkit.CalendarExtender txtDateOfBirth_CalendarExtender;
    /// <summary>
    /// Hidden fields round-trip their value through the form on each postback, unlike labels whose
    /// text is kept in view state.
    /// </summary>
    protected HiddenField hfDOBInWords;
    protected TextBox txtAge;
    protected Label lblReligionID;
    protected DropDownList ddlReligionID;
    protected Label lblFatherName;
    protected DropDownList ddlFather;
    protected TextBox txtFatherName;
    protected Label lblMotherName;
    protected DropDownList ddlMother;
    protected TextBox txtMotherName;
    protected Label lblFatherMobNo;
    protected TextBox txtFatherMobNo;
    protected Label lblMobileNo;
    protected TextBox txtMobileNo;
    protected Label lblContactNo;
    protected TextBox txtStudentMobNo;
    protected Label lblSMSALERT;
    protected TextBox txtSMSALERT;
    protected Label lblAdmissionCategory;
    protected DropDownList ddlAdmissionCategory;
    protected Label lblBloodGroupID;
    protected DropDownList ddlBloodGroupID;
    protected Label lblCategory;
    protected DropDownList ddlCategory;
    protected Label lblCaste;
    protected DropDownList ddlCaste;
    protected Label lblPresentaddress;
    protected TextBox txtPresentaddress;
    protected Label lblState;
    protected DropDownList ddlState;
    protected Label lblCity;
    protected DropDownList ddlCity;
    protected Label lblPincode;
    protected TextBox txtPincode;
    protected Button btnCopyaddress;
    protected Label lblPermanentaddress;
    protected TextBox txtPermanentaddress;
    protected Label lblPermanentArea;
    protected DropDownList ddlPermanentArea;
    protected Label lblPState;
    protected DropDownList ddlPState;
    protected Label lblPCity;
    protected DropDownList ddlPCity;
    protected Label lblPPincode;
    protected TextBox txtPPincode;
    protected Label lblAdmitSession;
    protected Label lblCurSession;
    protected Label lblProgram;
    protected DropDownList ddlProgram;
    protected Label lblStrim;
    protected DropDownList ddlStream;
    protected Label lblClass;
    protected DropDownList ddlClass;
    protected Label lblSection;
    protected DropDownList ddlSection;
    protected Label lblRollNo;
    protected TextBox txtRollNo;
    protected Label Label12;
    protected DropDownList ddlSmester;
    protected TextBox txtFeeNo;
    protected Label lblConcession;
    protected DropDownList ddlConcession;
    protected Label lblFeeGroup;
    protected DropDownList ddlFeeGroup;
    protected Label lblClubID;
    protected DropDownList ddlClubID;
    protected Label lblHouseID;
    protected DropDownList ddlHouseID;
    /// <summary>
    /// ddlCurProgram through ddlCurHouseID mirror ddlProgram through ddlHouseID, eleven controls
    /// each, in the same order. They are separate controls, so setting one set leaves the other
    /// untouched.
    /// </summary>
    protected DropDownList ddlCurProgram;
    protected DropDownList ddlCurStream;
    protected DropDownList ddlCurClass;
    protected DropDownList ddlCurSec;
    protected TextBox txtCurRollNo;
    protected DropDownList ddlCurSemester;
    protected TextBox txtCurFeeNo;
    protected DropDownList ddlCurConcession;
    protected DropDownList ddlCurFeeGroup;
    protected DropDownList ddlCurClubID;
    protected DropDownList ddlCurHouseID;
    protected GridView grdDocumentList;
    protected Label lblFQualification;
    protected DropDownList ddlFQualification;
    protected Label lblFOccupation;
    protected DropDownList ddlFOccupation;
    protected Label lblFDesignation;
    protected DropDownList ddlFDesignation;
    protected Label lblFEmail;
    protected TextBox txtFEmail;
    protected Label lblFOfficalAddress;
    protected TextBox txtFOfficalAddress;
    protected Label lblFIncome;
    protected TextBox txtFIncome;
    protected Label lblAdharFathNo;
    protected TextBox txtAdharFathNo;
    /// <summary>
    /// An unticked CheckBox sends nothing with the form, and ASP.NET reads that absence as Checked
    /// false. The same applies to chkIsMSE and chkActive.
    /// </summary>
    protected CheckBox chkIsFSE;
    protected Label lblMQualifaction;
    protected DropDownList ddlMQualification;
    protected Label lblMOccupation;
    protected DropDownList ddlMOccupation;
    protected Label lblMDesignation;
    protected DropDownList ddlMDesignation;
    protected Label lblMEmail;
    protected TextBox txtMEmail;
    protected Label lblMOfficalAddress;
    protected TextBox txtMOfficalAddress;
    protected Label lblMIncome;
    protected TextBox txtMIncome;
    protected Label lblAdharMothNo;
    protected TextBox txtAdharMothNo;
    protected CheckBox chkIsMSE;
    /// <summary>
    /// Each Image here is followed by a FileUpload: file_upload, FFile, MFile and GFile in turn.
    /// The Image only displays whatever its ImageUrl points to and never holds the chosen file
    /// itself.
    /// </summary>
    protected Image imgStudent;
    /// <summary>
    /// A FileUpload's file reaches the server only on a full postback. If this control sits inside
    /// UpdatePanel1, the control that submits it must force a full postback, for example through a
    /// PostBackTrigger, or HasFile comes back false.
    /// </summary>
    protected FileUpload file_upload;
    protected Image imgFather;
    protected FileUpload FFile;
    protected Image imgMother;
    protected FileUpload MFile;
    protected Image imgGaurdian;
    protected FileUpload GFile;
    protected Label lblName1;
    protected TextBox txtG1Name;
    protected Label lblName2;
    protected TextBox txtG2Name;
    protected Label lblG1Address;
    protected TextBox txtG1Address;
    protected Label lblG1MobNo;
    protected TextBox txtG1MobNo;
    protected Label lblG2MobNo;
    protected TextBox txtG2MobNo;
    protected Label lblG2Address;
    protected TextBox txtG2Address;
    protected TextBox txtOtherDetails;
    protected Label lblTransportMode;
    protected DropDownList ddlTransportMode;
    protected Label lblPresentarea;
    protected DropDownList ddlPresentarea;
    protected Label lblPickDrop;
    protected DropDownList ddlPickDrop;
    protected Label lblPickStand;
    protected DropDownList ddlPickStand;
    protected Label lblPickRoute;
    protected DropDownList ddlPickRoute;
    protected Label Label19;
    protected Label lblPickDriver;
    protected Label lblPickTime;
    /// <summary>
    /// This is a Label despite its txt prefix. It renders as plain text the user cannot edit, so
    /// its Text returns on postback only through view state, not from user input.
    /// </summary>
    protected Label txtPickTime;
    protected Label lblDropArea;
    protected DropDownList ddlDropArea;
    protected Label lblDropStand;
    protected DropDownList ddlDropStand;
    protected Label lblDropRoute;
    protected DropDownList ddlDropRoute;
    protected Label lblDriverType;
    protected Label lblDropDriver;
    protected DropDownList ddlPvtdriver;
    protected Label lblDropTime;
    /// <summary>
    /// Also a Label, like txtPickTime, so it carries no typed input.
    /// </summary>
    protected Label txtDropTime;
    protected GridView grdMonthName;
    protected DropDownList ddlStudentHistorySearch;
    /// <summary>
    /// rbMarks and rbGrade are two separate RadioButtons under the same GroupName rule as the
    /// others on this page.
    /// </summary>
    protected RadioButton rbMarks;
    protected Label lblMarks;
    protected RadioButton rbGrade;
    protected Label lblGrade;
    protected GridView grdStudentHistory;
    protected GridView GrdResultHistory;
    protected GridView grdFessHistory;
    protected GridView GridSibling;
    protected GridView grdAttendanceHistory;
    protected Label Label4;
    protected Label Label8;
    protected Label Label9;
    protected Label Label10;
    protected HtmlGenericControl abc;
    protected Label lblAdhaStNo;
    protected TextBox txtAdhaStNo;
    protected Label lblBelong;
    protected DropDownList ddlBelong;
    protected Label lblDAG;
    protected DropDownList ddlDAG;
    protected Label lblMinorityID;
    protected DropDownList ddlMinorityID;
    protected Label lblDisability;
    protected TextBox txtDisability;
    protected Label lblCommunityID;
    protected DropDownList ddlCommunityID;
    protected Label lblBankAcc;
    protected TextBox txtBankAcc;
    protected Label lblBank;
    protected DropDownList ddlBank;
    protected Label lblIFSCCode;
    protected TextBox txtIFSCCode;
    protected Label lblMediumInstruction;
    protected TextBox txtMediumInstruction;
    protected Label lblResultID;
    protected DropDownList ddlResultID;
    protected Label lblSEmailAddress;
    protected TextBox txtSEmailAddress;
    protected Label lblStudentMobNo;
    protected TextBox txtContactNo;
    protected Label lblHeight;
    protected TextBox txtHeight;
    protected Label lblWeight;
    protected TextBox txtWeight;
    protected Label lblActive;
    protected CheckBox chkActive;
    protected Label lblSingleParent;
    protected DropDownList ddlSingleParent;
    protected Label lblOnlyChild;
    protected DropDownList ddlOnlyChild;
    protected Label lblOnlyGirlChild;
    protected DropDownList ddlOnlyGirlChild;
    protected Label lblAdoptedChild;
    protected DropDownList ddlAdoptedChild;
    protected Label lblSibling;
    protected TextBox txtSibling;
    protected Label lblTransferCase;
    protected DropDownList ddlTransferCase;
    protected Label lblLivingWith;
    protected DropDownList ddlLivingWith;
    protected Label lblLanguageID;
    protected DropDownList ddlLanguageID;
    protected Label lblNationalityID;
    protected DropDownList ddlNationalityID;
    protected Label lblAdmission;
    protected DropDownList ddlAdmissionType;
    protected Label lblUDISE;
    protected TextBox txtUDISE;
    protected Label lblApaarID;
    protected TextBox txtApaarID;
    protected Label lblSubjectStudies;
    protected TextBox txtSubjectStudies;
    protected Label lblStudPreSchoolName;
    protected TextBox txtStudPreSchoolName;
    protected Label lblStudPreSchoolAddress;
    protected TextBox txtStudPreSchoolAddress;
    protected Label lblStudPreSchoolTCdate;
    protected TextBox txtStudPreSchoolTCdate;
    /// <summary>
    /// The target text box of this extender is named only in markup; the generic name does not say
    /// which box it is. Check the markup before renaming any date text box.
    /// </summary>
    protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected Label lblStudPreSchoolClass;
    protected TextBox txtStudPreSchoolClass;
    protected Label lblStudPreSchoolPercent;
    protected TextBox txtStudPreSchoolPercent;
    protected Label lblAttendence;
    protected TextBox txtAttendance;
    protected Label lblExtraActivity;
    protected TextBox txtExtraActivity;
    protected GridView GrdViewDisablity;
    protected Label Label28;
    protected DropDownList ddlAfter10th;
    protected Label Label27;
    protected DropDownList ddlResultStatus;
    /// <summary>
    /// Five blocks begin here, headed by label18, label5, label13, label6 and label11. Each holds
    /// ten controls in the same order: six TextBoxes, a marking-scheme DropDownList, then three
    /// more TextBoxes. Matching names differ between blocks (txt10thMarksObtained,
    /// txt12thMarksObtain, txtOTMarksObt, txtDplMarksOb, txtGRMarksObt), so code that treats the
    /// blocks alike must name each field as written. All marks and percentage values arrive as
    /// possibly blank strings.
    /// </summary>
    protected Label label18;
    protected TextBox txt10thSchool;
    protected TextBox txt10address;
    protected TextBox txt10thBoard;
    protected TextBox txt10thRollNo;
    protected TextBox txt10thDegree;
    protected TextBox txt10thYearOfPass;
    protected DropDownList ddl10thMarkingScheme;
    protected TextBox txt10thTotalMarks;
    protected TextBox txt10thMarksObtained;
    protected TextBox txt10thPercentageCGPA;
    protected Label label5;
    protected TextBox txt12thSchool;
    protected TextBox txt12address;
    protected TextBox txt12thBoard;
    protected TextBox txt12thRollNo;
    protected TextBox txt12thDegree;
    protected TextBox txt12thYearOfP;
    protected DropDownList ddl12thMarkingScheme;
    protected TextBox txt12thTotalMarks;
    protected TextBox txt12thMarksObtain;
    protected TextBox txt12thCGPA;
    protected Label label13;
    protected TextBox txtOTSchool;
    protected TextBox txtotaddress;
    protected TextBox txtOTBoard;
    protected TextBox txtOTRollN;
    protected TextBox txtOTDegree;
    protected TextBox txtOTYearOP;
    protected DropDownList ddlOTMarkingScheme;
    protected TextBox txtOTTotalMarks;
    protected TextBox txtOTMarksObt;
    protected TextBox txtOTCGPA;
    protected Label label6;
    protected TextBox txtDiploma;
    protected TextBox txtdaddress;
    protected TextBox txtDplboard;
    protected TextBox txtDplRollN;
    protected TextBox txtDplDegree;
    protected TextBox txtDplYop;
    protected DropDownList ddlDplMarkingScheme;
    protected TextBox txtDplTotalM;
    protected TextBox txtDplMarksOb;
    protected TextBox txtDplCgpa;
    protected Label label11;
    protected TextBox txtGRCollege;
    protected TextBox txtgaddress;
    protected TextBox txtGrBoard;
    protected TextBox txtGRRollN;
    protected TextBox txtGRDegree;
    protected TextBox txtGRYearop;
    protected DropDownList ddlGrMarkingScheme;
    protected TextBox txtGRTotalM;
    protected TextBox txtGRMarksObt;
    protected TextBox txtGrCGPA;
    protected HtmlGenericControl divAcademic;
    protected Label Label7;
    /// <summary>
    /// Ten slots follow, file_Doc1 to file_Doc10. Each declares a FileUpload, a HyperLink and a
    /// Button in that order, and only their placement and names tie the three together. The
    /// full-postback rule for file_upload applies to each FileUpload.
    /// </summary>
    protected FileUpload file_Doc1;
    /// <summary>
    /// A HyperLink with no NavigateUrl renders without an href, so it appears as text that goes
    /// nowhere when clicked.
    /// </summary>
    protected HyperLink viewSign;
    protected Button editSign;
    protected Label Label14;
    protected FileUpload file_Doc2;
    protected HyperLink viewTenMark;
    protected Button editTenMark;
    protected Label Label15;
    protected FileUpload file_Doc3;
    protected HyperLink viewTwel;
    protected Button editTwel;
    protected Label Label16;
    protected FileUpload file_Doc4;
    protected HyperLink viewDiploma;
    protected Button editDiploma;
    protected Label Label17;
    protected FileUpload file_Doc5;
    protected HyperLink viewGrad;
    protected Button editGrad;
    protected Label Label24;
    protected FileUpload file_Doc6;
    protected HyperLink viewMC;
    protected Button editMC;
    protected Label Label25;
    protected FileUpload file_Doc7;
    protected HyperLink viewCC;
    protected Button editCC;
    protected Label Label26;
    protected FileUpload file_Doc8;
    protected HyperLink viewAadhaar;
    protected Button editAadhaar;
    protected Label Label20;
    protected FileUpload file_Doc9;
    protected HyperLink viewaddressproof1;
    protected Button editaddressproof1;
    protected Label Label21;
    protected FileUpload file_Doc10;
    protected HyperLink viewaddressproof2;
    protected Button editaddressproof2;
    /// <summary>
    /// This is a HiddenField despite its lbl prefix, so it is read and written through Value rather
    /// than Text.
    /// </summary>
    protected HiddenField lblCertificateID;
    protected Label Label22;
    protected TextBox TxtCertificate;
    protected Label Label241;
    protected TextBox txtValidTill;
    protected Label Label23;
    protected TextBox txtIssueDate;
    /// <summary>
    /// CalendarExtender4 and CalendarExtender4s are distinct controls despite their near-identical
    /// names, and each names its own target in markup.
    /// </summary>
    protected AjaxControlToolkit.CalendarExtender CalendarExtender4;
    protected Label Label215;
    protected TextBox TxtRemarks;
    protected Label Label2d3;
    protected TextBox txtRecivedDate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender4s;
    protected Label lblAnnual;
    protected TextBox txtAnnualIncome;
    protected Label lblcount;
    protected DropDownList ddlCertificateCount;
    protected Label Label216;
    /// <summary>
    /// The full-postback rule given at file_upload also governs this upload.
    /// </summary>
    protected FileUpload UploadCertificate;
    protected Button btnSaveCertificate;
    protected GridView gridCertificate;
    protected Label lblMessage;
    protected TextBox txtRegnNo;
    protected TextBox txtFormNo;
    protected TextBox txtAdmNo;
    protected Button btnFetch;
    protected Button btnDocument;
    protected Button btnCopyTo;
    protected Button btnPrintInfo;
    protected Button btnPrintForm;
    protected Button btnPrintFormC;
    protected Button btnSave;
    protected Button btnReAdmit;
    protected Button btnDropout;
    protected Button btnCancel;
    protected Button btnReset;
    /// <summary>
    /// light, fade, POPDropOutForm, POPCancelForm, popCopyTo and popDocument are server-side
    /// containers, so the Visible rule noted at AllContent applies. Setting Visible false drops
    /// their inner controls from the output, while a CSS style only hides them in the browser.
    /// </summary>
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected ImageButton imgClosePortlet;
    protected Label lblDropoutDate;
    protected TextBox txtDropoutDate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
    protected Label lblShowDropOutMsg;
    protected Button btnDropoutAdmission;
    protected HtmlGenericControl POPDropOutForm;
    protected ImageButton imgClosePortlet1;
    protected Label lblCancelDate;
    protected TextBox txtCancelDate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender3;
    protected Label lblShowCancelMsg;
    protected Button btnCancelAdmission;
    protected HtmlGenericControl POPCancelForm;
    protected ImageButton imgCopyTo;
    protected Label lblBranchNameCopyTo;
    protected DropDownList ddlBranchNameCopyTo;
    protected Label lblCopyClass;
    protected DropDownList ddlCopyClass;
    protected Label lblAdmnNoCopyTo;
    protected TextBox txtAdmnNoCopyTo;
    protected Label lblCopyMss;
    protected Button btnCopySave;
    protected HtmlGenericControl popCopyTo;
    protected ImageButton ImageButton1;
    protected Repeater Repeaterimages;
    protected HtmlGenericControl popDocument;
    /// <summary>
    /// The browser sends this value back with the form, but Page_Load empties it before any control
    /// event handler runs. Handlers therefore never see the posted value, only what is set during
    /// the same request.
    /// </summary>
    protected HiddenField HiddenField1;
    /// <summary>
    /// Also a HiddenField with a label-style name; use Value, not Text.
    /// </summary>
    protected HiddenField lblIsCRequired;
    /// <summary>
    /// A HiddenField, like lblIsCRequired above; its value travels with the form on each postback.
    /// </summary>
    protected HiddenField lblValidfor;
    /// <summary>
    /// Controls inside this UpdatePanel can refresh by partial postback. Page_Load still runs in
    /// full for those requests, so the clearing of HiddenField1 and the IsPostBack test apply to
    /// them too.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    /// <summary>
    /// Holds text in a TextBox that posts back with the form, so its value is kept across
    /// postbacks.
    /// </summary>
    protected TextBox txtTabHidden;
    /// <summary>
    /// A HiddenField; read and write it through Value.
    /// </summary>
    protected HiddenField lblInstututeType;

    /// <summary>
    /// Runs on every request, including postbacks. Only the first, non-postback request checks the
    /// session; postbacks from this page's controls do not repeat these checks here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Cleared before the postback test, so a value set on one request never carries into the
        // next. Any script or handler that reads it sees it empty unless this request set it
        // again.
        HiddenField1.Value = string.Empty;
        // Both session checks sit inside this branch. Moving them out would apply them to every
        // postback as well.
        if (!IsPostBack)
        {
            // The body is empty on purpose, so only the missing-key case acts. Presence of the key
            // is all that is tested; its stored value is never read. The sign-in keeps the signed-in
            // user under "UserID".
            if (Session["UserID"] != null)
            {

            }
            else
            {
                // The path is relative to this page's folder, so it reaches Login.aspx one level
                // above Pages. Response.Redirect with only a URL ends the response here, so when
                // this runs the FY check below is never reached.
                Response.Redirect("../Login.aspx");
            }
            // Checked separately from UserID, so a signed-in session with no year chosen at sign-in
            // (Session["FY"], which every piece of this page reads) is also sent to sign in. With
            // both keys present the page's first request is loaded.
            if (Session["FY"] == null)
            {
                // Like the UserID redirect, this ends the response by throwing
                // ThreadAbortException, so LoadAdmissionPage runs only when both keys exist.
                Response.Redirect("../Login.aspx");
            }
            // Runs once per visit, not on postbacks. Anything it binds to the controls must
            // survive through view state for later postbacks and their handlers to see it.
            LoadAdmissionPage();
        }
    }
}
