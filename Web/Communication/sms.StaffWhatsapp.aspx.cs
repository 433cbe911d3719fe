/*
 * Sends a WhatsApp template message to each checked employee in the grid, and then to any numbers
 * typed into the mobile box. GetAPI and tempid are called first, and then the token, template
 * name, country code and mobile count are read from ViewState; the `api` field is passed to every
 * send. Placeholders in the message body are replaced per employee. ExtractData then pulls the
 * template parameter out of the result, and WhatsappWeb.SendMessageAsync sends it. Sends are
 * awaited one after another, and each response overwrites the response box.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Communication_sms : System.Web.UI.Page
{
    private async void ExecuteSMS()

    {
        GetAPI();
        tempid();
        WhatsappWeb whatsappWeb = new WhatsappWeb();
        int childrenCount = 0, Counter = 0;
        string response = string.Empty;
        txtResponse.Text = string.Empty;
        string TokenUrl = ViewState["TokenID"].ToString();
        string TemplateId = ViewState["TemplateName"].ToString();
        CountryCode = ViewState["CountryCode"].ToString();
        // Defaults to 10 and is replaced only when ViewState holds a non-empty value.
        int MobCount = 10;
        if (ViewState["MobCount"].ToString() != null && ViewState["MobCount"].ToString() != "")
        {
            MobCount = Convert.ToInt32(ViewState["MobCount"].ToString());
        }
        string MessageBody = txtMessageBody.Text;
        MessageMatter = MessageBody;
        // An empty message body skips every send and only shows the prompt below.
        if (MessageBody != null && MessageBody != "")
        {
            // When the body contains [ENAME], each checked row gets both name and code filled in;
            // otherwise only [ECODE] is replaced.
            if (MessageMatter.Contains("[ENAME]"))
            {
                foreach (GridViewRow row in grdEmployee.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chkGrdEmpChild");
                    if (chk.Checked == true)
                    {

                        // The body is reset for each row so that one employee's values never carry
                        // over to the next.
                        MessageMatter = MessageBody;
                        // Data key 1 fills [ENAME], key 3 fills [ECODE], and key 2 holds the
                        // mobile number.
                        MessageMatter = MessageMatter.Replace("[ENAME]", grdEmployee.DataKeys[row.RowIndex].Values[1].ToString());
                        MessageMatter = MessageMatter.Replace("[ECODE]", grdEmployee.DataKeys[row.RowIndex].Values[3].ToString());
                        // A row is sent only when its mobile key is exactly ten characters long;
                        // other rows are skipped silently.
                        if (grdEmployee.DataKeys[row.RowIndex].Values[2].ToString().Length == 10)
                        {
                            List<string> templateParameters = new List<string>();
                            templateParameters = ExtractData(MessageMatter);
                            string templateParameter = string.Empty;
                            // Only the last value returned by ExtractData is kept: with three
                            // results, only the third is sent, and with none, an empty string is
                            // sent as the single parameter.
                            foreach (var k in templateParameters) { templateParameter = k; };
                            string[] templateParame = { templateParameter };
                            // The country code is joined to the number as text, e.g. "91" +
                            // 9876543210 gives "919876543210"; converting to a long drops any
                            // leading zero.
                            response = await whatsappWeb.SendMessageAsync(api, TokenUrl, TemplateId, CountryCode + Convert.ToInt64(grdEmployee.DataKeys[row.RowIndex].Values[2]), templateParame);
                            // Overwritten on each send, so only the last response stays visible.
                            txtResponse.Text = response;
                        }
                    }
                }
            }
            else
            {
                foreach (GridViewRow row in grdEmployee.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chkGrdEmpChild");
                    if (chk.Checked == true)
                    {
                        // Both counters count the checked rows.
                        childrenCount++;
                        Counter++;
                        MessageMatter = txtMessageBody.Text;
                        MessageMatter = MessageMatter.Replace("[ECODE]", grdEmployee.DataKeys[row.RowIndex].Values[3].ToString());
                        if (grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != null && grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != "" && grdEmployee.DataKeys[row.RowIndex].Values[2].ToString().Length == 10)
                        {
                            List<string> templateParameters = new List<string>();
                            templateParameters = ExtractData(MessageMatter);
                            string templateParameter = string.Empty;
                            foreach (var k in templateParameters) { templateParameter = k; };
                            string[] templateParame = { templateParameter };
                            response = await whatsappWeb.SendMessageAsync(api, TokenUrl, TemplateId, CountryCode + Convert.ToInt64(grdEmployee.DataKeys[row.RowIndex].Values[2]), templateParame);
                            txtResponse.Text = response;
                        }
                    }
                }
            }
            // Typed numbers are sent in addition to the grid rows. Brackets are stripped first, so
            // "[ECODE]" stays in the text as "ECODE", and a single parameter is shared by every
            // number.
            if (txtMobile.Text != null && txtMobile.Text != "")
            {
                MessageMatter = txtMessageBody.Text;
                MessageMatter = MessageMatter.Replace("[", "");
                MessageMatter = MessageMatter.Replace("]", "");
                List<string> templateParameters = new List<string>();
                templateParameters = ExtractData(MessageMatter);
                string templateParameter = string.Empty;
                foreach (var k in templateParameters) { templateParameter = k; };
                string[] templateParame = { templateParameter };
                // Blank entries are dropped, spaces around each entry are trimmed, and an entry that
                // is not ten digits is skipped.
                string[] MobileNumbers = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var Mob in MobileNumbers)
                {
                    long MobNumber;
                    // The entry is trimmed before both checks, so " 9876543210 " passes but "98765
                    // 43210" fails.
                    if (Mob.Trim().Length == 10 && long.TryParse(Mob.Trim(), out MobNumber))
                    {
                        response = await whatsappWeb.SendMessageAsync(api, TokenUrl, TemplateId, CountryCode + MobNumber, templateParame);
                        txtResponse.Text = response;
                    }
                }
            }
        }
        else
        {
            ShowMessage("Please write a message to send OR Select a template");
        }

    }
}
