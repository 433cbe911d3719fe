// Stand-in for AjaxControlToolkit's AjaxFileUploadEventArgs (the toolkit is not available under Mono):
// one uploaded file, as AjaxFileUpload's UploadComplete hands it to the page.
using System;
using System.IO;
using System.Web;

namespace AjaxControlToolkit
{
    public class AjaxFileUploadEventArgs : EventArgs
    {
        readonly HttpPostedFile file;

        public AjaxFileUploadEventArgs(HttpPostedFile file)
        {
            this.file = file;
        }

        public string FileName { get { return Path.GetFileName(file.FileName); } }

        public Stream GetStreamContents()
        {
            file.InputStream.Position = 0;
            return file.InputStream;
        }
    }
}
