//------------------------------------------------------------------------------
// Control fields of Student_UploadPic (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_UploadPic {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::WebFormsStandIn.FileUpload FileUpload1;
    protected global::WebFormsStandIn.FileUpload FileUpload2;
    protected global::WebFormsStandIn.FileUpload FileUpload3;
    protected global::WebFormsStandIn.FileUpload FileUpload4;
    protected global::WebFormsStandIn.FileUpload FileUpload5;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.RadioButton rbadmissiono;
}
