// Stand-in for AjaxControlToolkit (not available under Mono): a validator callout extender that
// renders nothing, so the validator it extends shows its own message in place.
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ValidatorCalloutExtender : WebControl
    {
        public string TargetControlID { get; set; }

        protected override void Render(System.Web.UI.HtmlTextWriter writer) { }
    }
}
