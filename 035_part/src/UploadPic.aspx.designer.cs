//------------------------------------------------------------------------------
// Control fields of Student_UploadPic (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_UploadPic {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload2;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload3;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload4;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload5;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.RadioButton rbadmissiono;
}
