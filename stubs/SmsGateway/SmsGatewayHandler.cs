// Stand-in for the HTTP SMS/WhatsApp gateway the school enters on Masters/SMS_API.aspx (the URL, e.g.
// http://gateway/api?user=..&mobile=[mob]&msg=[msg], is read from the database and called with
// HttpWebRequest/HttpClient), which cannot be reached from here. Point the setting at this machine,
// e.g. http://127.0.0.1:18080/sms-gateway.axd?mobile=[mob]&msg=[msg]; the handler is registered in
// Web/web.config (system.web/httpHandlers). Each request is appended to Web/App_Data/sms-sent.log (time,
// method, query string, body) and answered as a gateway would: an id per accepted message, or an error
// (HTTP 400) when the request names no mobile number or carries no message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;

namespace SmsGateway
{
    public class SmsGatewayHandler : IHttpHandler
    {
        static readonly object logLock = new object();
        static readonly string[] MobileKeys = { "mobile", "mobiles", "mob", "mobileno", "number", "numbers", "to", "phone", "dest" };
        static readonly string[] MessageKeys = { "msg", "message", "text", "sms", "body", "template_name" };

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            lock (logLock)
            {
                string path = context.Server.MapPath("~/App_Data/sms-sent.log");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + request.HttpMethod + "\t"
                    + request.Url.Query.TrimStart('?') + "\t" + body.Replace("\r", " ").Replace("\n", " ") + Environment.NewLine, new UTF8Encoding(false));
            }

            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in request.QueryString.AllKeys)
                if (key != null) values[key] = request.QueryString[key];
            if (request.ContentType != null && request.ContentType.StartsWith("application/json", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    object json = new JavaScriptSerializer().DeserializeObject(body);
                    IDictionary<string, object> top = json as IDictionary<string, object>;
                    if (top != null)
                        foreach (KeyValuePair<string, object> pair in top)
                            values[pair.Key] = pair.Value is string || pair.Value is ValueType ? Convert.ToString(pair.Value) : new JavaScriptSerializer().Serialize(pair.Value);
                }
                catch (ArgumentException) { }
            }
            else
            {
                foreach (string key in request.Form.AllKeys)
                    if (key != null) values[key] = request.Form[key];
            }

            string mobiles = Find(values, MobileKeys);
            string message = Find(values, MessageKeys);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            context.Response.ContentType = "application/json";
            if (string.IsNullOrEmpty(mobiles) || string.IsNullOrEmpty(message))
            {
                context.Response.StatusCode = 400;
                context.Response.Write(serializer.Serialize(new Dictionary<string, object>
                {
                    { "status", "error" },
                    { "message", string.IsNullOrEmpty(mobiles) ? "No mobile number given" : "No message given" }
                }));
                return;
            }

            List<object> sent = new List<object>();
            // No message is delivered anywhere. Each number is only answered with a fresh message
            // id. A number that fails the pattern of an optional plus and 10 to 15 digits is
            // marked "invalid number" but still gets an id.
            foreach (string mobile in mobiles.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                sent.Add(new Dictionary<string, object>
                {
                    { "mobile", mobile },
                    { "status", Regex.IsMatch(mobile, @"^\+?\d{10,15}$") ? "submitted" : "invalid number" },
                    { "message_id", Guid.NewGuid().ToString("N") }
                });
            }
            context.Response.Write(serializer.Serialize(new Dictionary<string, object>
            {
                { "status", "success" },
                { "length", message.Length },
                { "messages", sent }
            }));
        }

        static string Find(Dictionary<string, string> values, string[] keys)
        {
            foreach (string key in keys)
                if (values.ContainsKey(key) && !string.IsNullOrEmpty(values[key]))
                    return values[key];
            return null;
        }
    }
}
