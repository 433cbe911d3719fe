// Stands in for the members of ASP.NET 4.5's FileUpload that Mono's System.Web lacks (calling them there throws
// MissingMethodException): AllowMultiple, which lets the browser pick several files (rendered as "multiple"), and
// PostedFiles, every file posted under the control's name (Student_UploadPic). Pages use it with
// <%@ Register TagPrefix="sms" Namespace="WebFormsStandIn" Assembly="SchoolManagement" %> and <sms:FileUpload>.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace WebFormsStandIn
{
    public class FileUpload : System.Web.UI.WebControls.FileUpload
    {
        public bool AllowMultiple { get; set; }

        /// <summary>The files posted under this control's name, in the order posted (one empty file when the
        /// browser sent the field without a file, none when the field was not sent).</summary>
        public new IList<HttpPostedFile> PostedFiles
        {
            get
            {
                List<HttpPostedFile> files = new List<HttpPostedFile>();
                HttpFileCollection posted = Page == null ? null : Page.Request.Files;
                if (posted != null)
                {
                    for (int i = 0; i < posted.Count; i++)
                    {
                        if (posted.GetKey(i) == UniqueID)
                        {
                            files.Add(posted[i]);
                        }
                    }
                }
                return files.AsReadOnly();
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (AllowMultiple)
            {
                writer.AddAttribute("multiple", "multiple");
            }
            base.AddAttributesToRender(writer);
        }
    }
}
