/*
 * Sends a template message through WhatsappWeb.SendMessageAsync to the checked rows of whichever
 * of four grids (grdData, GridView2, GridView1, grdDataDefaulter) are visible, and then to the
 * comma-separated numbers typed into txtMobile. The token, template name and country code are read
 * from ViewState, so earlier page code must have stored them before this runs. For each grid
 * recipient, placeholders in the body are filled from that row's DataKeys values. ExtractData then
 * reduces the filled text to one template parameter, and the message goes to a 10-character number
 * taken from DataKeys slot 0 or 1. Sends are awaited one after another, and each response
 * overwrites txtResponse. Any exception stops the remaining sends and shows its message instead.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
public partial class Communication_sms : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Declared async void with no parameters, so a caller can neither await it nor observe its
    /// exceptions. The try/catch around the whole body is what turns every failure into text in
    /// txtResponse.
    /// </summary>
    private async void m_chkLive_CheckedChanged()
    {
        try
        {
            // This single WhatsappWeb instance is reused for every send made during this call.
            WhatsappWeb ws = new WhatsappWeb();

            string MessageBody = txtMessageBody.Text;
            // Calling ToString on a missing ViewState entry throws NullReferenceException. These
            // reads come before any send, so in that case nothing is sent and the catch shows the
            // error.
            string tokenid = ViewState["TokenID"].ToString();
            string templateName = ViewState["TemplateName"].ToString();
            // CountryCode is a field rather than a local. It is prefixed to each number by plain
            // string concatenation, so "44" and "7123456789" give "447123456789".
            CountryCode = ViewState["CountryCode"].ToString();
            string response = string.Empty;
            // An empty body skips everything below, including the numbers in txtMobile.
            if (MessageBody != null && MessageBody != "")
            {
                // The four grid blocks run in this order, each only when its grid is Visible.
                // Nothing removes duplicates, so a number found in several visible grids or in
                // txtMobile is sent to once for each appearance.
                if (grdData.Visible == true)
                {
                    foreach (GridViewRow row in grdData.Rows)
                    {
                        // The cast assumes each row holds a chkGrdDataChild control. If
                        // FindControl returns null, reading Checked throws and the catch ends the
                        // whole run.
                        CheckBox chkRow = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chkRow.Checked)
                        {
                            // templateid is copied into a field only in this grid's loop, and none
                            // of the sends below take it as an argument.
                            templateid = ViewState["templateid"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            // [SNAME] is replaced in every case from slot 2, where slots follow
                            // the grid's DataKeyNames order. The other tokens are tested against
                            // the untouched MessageBody; each Replace changes only its own token,
                            // so this gives the same result as testing MessageMatter.
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                // In this grid [CLASS] takes slot 5, which is also the first half
                                // of [CSEC]. GridView2 takes [CLASS] from slot 4 instead.
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[row.RowIndex].Values[5].ToString());

                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                // [CSEC] joins slots 5 and 6 with a hyphen, so values "8" and "B"
                                // give "8-B".
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[row.RowIndex].Values[6].ToString());

                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                // [DATED] inserts the raw txtFromDate text, with no date parsing
                                // or formatting.
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);

                            }
                            // Whatever ExtractData returns, only its last item survives the loop
                            // below. If it yields nothing, templateParameter stays empty and a
                            // one-element array holding "" is still sent.
                            var templateParameters = ExtractData(MessageMatter);
                            string templateParameter = string.Empty;
                            foreach (var _templateParameter in templateParameters)
                            {
                                templateParameter = _templateParameter.ToString();
                            }
                            // SendMessageAsync therefore always receives exactly one template
                            // parameter per recipient.
                            string[] templateParame = { templateParameter };
                            // With chkMTM checked, the number is chosen by the lengths of slots 0
                            // and 1, and each value's ToString is appended as it is, with no
                            // numeric conversion.
                            if (chkMTM.Checked)
                            {
                                // If both slots hold 10 characters, slot 1 wins. If only one does,
                                // that one is used. A row where neither has 10 characters gets no
                                // message at all. For example, slot 0 "9876543210" with slot 1
                                // "98765" sends to slot 0.
                                if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + grdData.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    // Each send overwrites txtResponse, so after the loop it shows
                                    // only the last response.
                                    txtResponse.Text = response;
                                }
                                else if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + grdData.DataKeys[row.RowIndex].Values[0].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + grdData.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                            else
                            {
                                // Without chkMTM only slot 0 is considered, and slot 1 is never
                                // used.
                                if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    // Convert.ToInt64 turns the value into a number before
                                    // concatenation. A value of "0123456789" is appended as
                                    // 123456789, and a 10-character value containing non-digits
                                    // throws FormatException, which ends the run before any later
                                    // recipient.
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[0]), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                        }

                    }
                }
                // GridView2 follows the same flow as grdData but adds [REGNO] and reads [CLASS]
                // from slot 4.
                if (GridView2.Visible == true)
                {
                    foreach (GridViewRow row in GridView2.Rows)
                    {
                        // This grid's row checkbox has the ID chkGridView2Child; an unchecked row
                        // is skipped without any send.
                        CheckBox chkRow = (CheckBox)row.FindControl("chkGridView2Child");
                        if (chkRow.Checked)
                        {
                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", GridView2.DataKeys[row.RowIndex].Values[2].ToString());
                            // [REGNO] and [ADMNO] both read slot 3 in this grid, so the two tokens
                            // produce the same text.
                            if (MessageBody.Contains("[REGNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[REGNO]", GridView2.DataKeys[row.RowIndex].Values[3].ToString());

                            }
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", GridView2.DataKeys[row.RowIndex].Values[4].ToString());

                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                // [CSEC] here joins slots 5 and 6, while [CLASS] reads slot 4.
                                // This differs from grdData, where [CLASS] and the start of [CSEC]
                                // share slot 5.
                                MessageMatter = MessageMatter.Replace("[CSEC]", GridView2.DataKeys[row.RowIndex].Values[5].ToString() + "-" + GridView2.DataKeys[row.RowIndex].Values[6].ToString());

                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", GridView2.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);

                            }
                            // The same last-item rule applies here: an empty ExtractData result
                            // still sends one empty parameter.
                            var templateParameters = ExtractData(MessageMatter);
                            string templateParameter = string.Empty;
                            foreach (var _templateParameter in templateParameters)
                            {
                                templateParameter = _templateParameter;
                            }
                            string[] templateParame = { templateParameter };
                            if (chkMTM.Checked)
                            {
                                // The choice between slots 0 and 1 works exactly as in grdData,
                                // with slot 1 preferred when both hold 10 characters.
                                if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + GridView2.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + GridView2.DataKeys[row.RowIndex].Values[0].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + GridView2.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                            else
                            {
                                if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    // Same numeric conversion as in grdData: leading zeros drop,
                                    // and non-digit text throws and stops every later send.
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[0]), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                        }
                    }
                }
                // GridView1 uses the same slot mapping as grdData: [CLASS] from slot 5, [CSEC]
                // from slots 5 and 6, [ADMNO] from slot 3.
                if (GridView1.Visible == true)
                {
                    foreach (GridViewRow row in GridView1.Rows)
                    {
                        // The row checkbox ID here is chkGridView1Child; a row lacking it makes
                        // the cast yield null and the next line throw.
                        CheckBox chkRow = (CheckBox)row.FindControl("chkGridView1Child");
                        if (chkRow.Checked)
                        {
                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", GridView1.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", GridView1.DataKeys[row.RowIndex].Values[5].ToString());

                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", GridView1.DataKeys[row.RowIndex].Values[5].ToString() + "-" + GridView1.DataKeys[row.RowIndex].Values[6].ToString());

                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", GridView1.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);

                            }
                            var templateParameters = ExtractData(MessageMatter);
                            string templateParameter = string.Empty;
                            foreach (var _templateParameter in templateParameters)
                            {
                                templateParameter = _templateParameter;
                            }
                            string[] templateParame = { templateParameter };
                            // The number choice under chkMTM repeats the grdData rules, so a row
                            // with neither slot at 10 characters is silently skipped.
                            if (chkMTM.Checked)
                            {
                                if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView1.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + GridView1.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView1.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + GridView1.DataKeys[row.RowIndex].Values[0].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (GridView1.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + GridView1.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                            else
                            {
                                if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + Convert.ToInt64(GridView1.DataKeys[row.RowIndex].Values[0]), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                        }
                    }
                }
                // The defaulter grid adds two tokens on top of the common ones: [TFEE] from slot 7
                // and [FMONTH] from slot 8, each inserted as its ToString text.
                if (grdDataDefaulter.Visible == true)
                {
                    foreach (GridViewRow row in grdDataDefaulter.Rows)
                    {
                        // The row checkbox ID here is chkGrdDataDefaulterChild.
                        CheckBox chkRow = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chkRow.Checked)
                        {
                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString());

                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[row.RowIndex].Values[6].ToString());

                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[TFEE]"))
                            {
                                MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[row.RowIndex].Values[7].ToString());
                            }
                            if (MessageBody.Contains("[FMONTH]"))
                            {
                                MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[row.RowIndex].Values[8].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);

                            }
                            // The parameter is extracted only after all seven tokens have been
                            // replaced, so any fee values end up in the text ExtractData sees.
                            var templateParameters = ExtractData(MessageMatter);
                            string templateParameter = string.Empty;
                            foreach (var _templateParameter in templateParameters)
                            {
                                templateParameter = _templateParameter;
                            }
                            string[] templateParame = { templateParameter };
                            // The slot 0 and slot 1 rules match the other grids.
                            if (chkMTM.Checked)
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                                else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString(), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                            else
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[0]), templateParame);
                                    txtResponse.Text = response;
                                }
                            }
                        }
                    }
                }
                // Manual numbers are handled after all grids, whether or not any grid is visible.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    // No placeholders are replaced here because there is no row data, so
                    // ExtractData sees the raw body text, tokens included.
                    MessageMatter = txtMessageBody.Text;
                    var templateParameters = ExtractData(MessageMatter);
                    string templateParameter = string.Empty;
                    foreach (var _templateParameter in templateParameters)
                    {
                        templateParameter = _templateParameter;
                    }
                    string[] templateParame = { templateParameter };
                    // Only commas separate the numbers. RemoveEmptyEntries drops empty entries
                    // such as the one between ",,", and spaces around each entry are trimmed.
                    string[] txtMobileNumber = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string mobileNumber in txtMobileNumber)
                    {
                        // Trim applies only to the length test, and Convert.ToInt64 also accepts
                        // surrounding whitespace. So " 9876543210" passes both checks, while
                        // "98765 43210" trims to 11 characters and is skipped.
                        if (mobileNumber.Trim().Length == 10)
                        {
                            // A 10-character entry containing letters passes the length test but
                            // makes Convert.ToInt64 throw, which ends the run with that message in
                            // txtResponse.
                            response = await ws.SendMessageAsync(api, tokenid, templateName, CountryCode + Convert.ToInt64(mobileNumber), templateParame);
                            txtResponse.Text = response;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {

            // Only the message text is shown. Sends completed before the failure stay sent, and
            // the last successful response in txtResponse is replaced.
            txtResponse.Text = ex.Message;
        }
    }
}
