#pragma warning disable 1591

public partial class Payroll_mstPayHead {
    
    /// <summary>
    /// ScriptManager1 control.
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;

    /// <summary>
    /// UpdateProgress2 control.
    /// </summary>
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;

    /// <summary>
    /// lblPageName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblPageName;

    /// <summary>
    /// TxtSearch control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtSearch;

    /// <summary>
    /// BtnGO control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton BtnGO;

    /// <summary>
    /// lblErrormsg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblErrormsg;

    /// <summary>
    /// btnAddnew control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnAddnew;

    /// <summary>
    /// GridView1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView GridView1;

    /// <summary>
    /// lblRecordCount control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblRecordCount;

    /// <summary>
    /// btnPrev control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton btnPrev;

    /// <summary>
    /// btnNext control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton btnNext;

    /// <summary>
    /// txtPageNo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;

    /// <summary>
    /// btnSearchGo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnSearchGo;

    /// <summary>
    /// panelShowLateFee control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel panelShowLateFee;

    /// <summary>
    /// AllContent control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;

    /// <summary>
    /// lblContentMessage control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblContentMessage;

    /// <summary>
    /// imgClose control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton imgClose;

    /// <summary>
    /// Lblcode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lblcode;

    /// <summary>
    /// TxtCode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtCode;

    /// <summary>
    /// Lbldescription control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lbldescription;

    /// <summary>
    /// Txtdescription control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtdescription;

    /// <summary>
    /// Lbltype control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lbltype;

    /// <summary>
    /// DDLType control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DDLType;

    /// <summary>
    /// Label1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label1;

    /// <summary>
    /// ddlPayHeadType control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlPayHeadType;

    /// <summary>
    /// lblEquation control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEquation;

    /// <summary>
    /// txtforequation control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtforequation;

    /// <summary>
    /// TxtPayEquation control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtPayEquation;

    /// <summary>
    /// btnEquation control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnEquation;

    /// <summary>
    /// Lblpresencedependent control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lblpresencedependent;

    /// <summary>
    /// DDLPresencedependent control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DDLPresencedependent;

    /// <summary>
    /// Lbltaxable control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lbltaxable;

    /// <summary>
    /// DDLtaxable control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DDLtaxable;

    /// <summary>
    /// Label3 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label3;

    /// <summary>
    /// ddlSlab control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlSlab;

    /// <summary>
    /// lblShowonpayslip control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblShowonpayslip;

    /// <summary>
    /// DDLShowonpayslip control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DDLShowonpayslip;

    /// <summary>
    /// Lblpoip control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lblpoip;

    /// <summary>
    /// TxtPOIP control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtPOIP;

    /// <summary>
    /// Label2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label2;

    /// <summary>
    /// ddlInclude control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlInclude;

    /// <summary>
    /// Lblmessage control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Lblmessage;

    /// <summary>
    /// Btnsave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Btnsave;

    /// <summary>
    /// Btnreset control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Btnreset;

    /// <summary>
    /// light control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;

    /// <summary>
    /// fade control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;

    /// <summary>
    /// UpdatePanel1 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    /// <summary>
    /// TxtServerFormula control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtServerFormula;

    /// <summary>
    /// Gview control.
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView Gview;

    /// <summary>
    /// txtTabHidden control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtTabHidden;

    /// <summary>
    /// UpdatePanel2 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    /// <summary>
    /// Profile property.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}
#pragma warning restore 1591
