using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class TimeTable_ClassGroup
{
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblClassGroup;
    protected Label lblGroup;
    protected TextBox txtGroup;
    protected Label lblOrder;
    protected TextBox txtOrder;
    protected Label lblMsg;
    protected Label lblID;
    protected Button btnSave;
    protected Button btnReset;
    protected GridView grdMainQuick;
    protected Label lblRecordCount;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel;
}
