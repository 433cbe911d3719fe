// Stands in for WhatsappWeb, the WhatsApp template-message client the pages call (not shipped with the
// project). It posts the template message to the gateway URL the caller passes (the one configured in the
// database) and returns the gateway's reply; nothing is sent when no gateway URL is configured.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

public class WhatsappWeb
{
    static readonly HttpClient http = new HttpClient();

    /// <summary>Sends template <paramref name="templateName"/> to <paramref name="mobile"/> with the body
    /// values <paramref name="parameters"/>, authorised by <paramref name="token"/>; returns the reply text.</summary>
    public async Task<string> SendMessageAsync(string url, string token, string templateName, string mobile, string[] parameters)
    {
        if (string.IsNullOrEmpty(url))
            return string.Empty;

        var values = new List<object>();
        foreach (string p in parameters ?? new string[0])
            values.Add(new Dictionary<string, object> { { "type", "text" }, { "text", p } });

        var message = new Dictionary<string, object>
        {
            { "token", token },
            { "phone", mobile },
            { "template_name", templateName },
            { "template_language", "en" },
            { "components", new object[] { new Dictionary<string, object> { { "type", "body" }, { "parameters", values } } } }
        };
        string json = new JavaScriptSerializer().Serialize(message);

        using (var response = await http.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")))
        {
            return await response.Content.ReadAsStringAsync();
        }
    }
}
