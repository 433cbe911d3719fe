// Stand-in for AjaxControlToolkit (not available under Mono): a calendar extender that renders
// nothing, so the text box it extends takes the date as typed.
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : WebControl
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; }
        public string PopupButtonID { get; set; }
        public System.DateTime? StartDate { get; set; }

        protected override void Render(System.Web.UI.HtmlTextWriter writer) { }
    }
}
