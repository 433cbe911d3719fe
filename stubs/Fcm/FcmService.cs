// Stand-in for the Firebase Cloud Messaging push service (an outside server not to be had here):
// each message is recorded as one line in App_Data/fcm-sent.log of the site and reported as sent.
// Callers read the answer either as success (bool) or as the service's reply (string).
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web.Hosting;

public class FcmService
{
    public Task<FcmResult> SendFcmNotificationAsync(string token, string title, string message)
    {
        string folder = Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory, "App_Data");
        Directory.CreateDirectory(folder);
        lock (typeof(FcmService))
        {
            File.AppendAllText(Path.Combine(folder, "fcm-sent.log"), DateTime.Now.ToString("s") + "\t" + token + "\t" + title + "\t" + message + Environment.NewLine);
        }
        return Task.FromResult(new FcmResult { Success = true, Reply = "sent" });
    }
}

public class FcmResult
{
    public bool Success;
    public string Reply;
    public static implicit operator bool(FcmResult r) { return r.Success; }
    public static implicit operator string(FcmResult r) { return r.Reply; }
}
