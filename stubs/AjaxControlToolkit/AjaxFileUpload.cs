// Stand-in for AjaxControlToolkit's AjaxFileUpload (the toolkit is not available under Mono): renders a file
// input that takes several files. The files go up either with the page's next postback, or, as the real
// control's upload requests do, in a POST to the page's own address with ?contextKey=<ContextKey>&controlID=<ID>
// (the files in the multipart body; that request ends once they are handed over). Each file raises
// UploadComplete while the page loads, before the postback's button click.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class AjaxFileUpload : WebControl
    {
        public const string ContextKey = "{DA8BEDC8-B952-4d5d-8CC2-59FE922E2923}";

        public event EventHandler<AjaxFileUploadEventArgs> UploadComplete;

        HttpPostedFile current;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HttpRequest request = Page.Request;
            bool uploadRequest = request.QueryString["contextKey"] == ContextKey
                && (request.QueryString["controlID"] == ID || request.QueryString["controlID"] == ClientID);
            if (!uploadRequest && !Page.IsPostBack)
            {
                return;
            }
            for (int i = 0; i < request.Files.Count; i++)
            {
                HttpPostedFile file = request.Files[i];
                if (file.ContentLength == 0 || (!uploadRequest && request.Files.AllKeys[i] != UniqueID))
                {
                    continue;
                }
                current = file;
                if (UploadComplete != null)
                {
                    UploadComplete(this, new AjaxFileUploadEventArgs(file));
                }
                current = null;
            }
            if (uploadRequest)
            {
                Page.Response.Write("uploaded");
                Page.Response.End();
            }
        }

        // Saves the file whose UploadComplete is being raised.
        public void SaveAs(string fileName)
        {
            current.SaveAs(fileName);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page.Form != null)
            {
                Page.Form.Enctype = "multipart/form-data";
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute("multiple", "multiple");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
