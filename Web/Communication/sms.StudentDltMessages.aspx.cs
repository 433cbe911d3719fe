/*
 * Sends a typed message to phone numbers by filling a gateway URL template kept in ViewState and
 * issuing an HTTP GET for it, either once per selected grid row with personalised text or once per
 * comma-joined batch of numbers. The method first picks the first visible result grid and walks
 * its checked rows. It takes values from each row's DataKeys to fill bracketed tokens in the
 * message, then fills the URL tokens [mob], [msg], [peid], [templateid], [pdf] and [img] before
 * sending. The members api, peid, templateid, MessageMatter and CountryCode are declared outside
 * this method and carry the working values between steps, so the ViewState entries must be set
 * before this runs. Only the reply to the last request sent is shown in txtResponse; any exception
 * stops the run and its message is shown there instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net;
using System.Text;
using BusLogic;
using Entity;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public partial class Communication_sms : System.Web.UI.Page
{

    /// <summary>
    /// Takes no arguments and returns nothing. Its inputs are the page controls: the message box,
    /// the four grids with their row checkboxes, rbwhatsapp, chkMTM, txtMobile, ddlTemplate and the
    /// hidden PdfUrl/ImgUrl fields. It also reads the ViewState entries MobCount, API, WhatsappAPI,
    /// peid and templateid. Whether the message contains [SNAME] chooses the mode: with it, every
    /// checked row gets its own request; without it, numbers are grouped into batches of MobCount
    /// rows.
    /// </summary>
    private void SendMessageStudentForDLTTemplates()
    {
        // One try block wraps all sending, so the first exception ends the whole run. That can be
        // a missing ViewState entry, a non-numeric phone value, a bad URL or a gateway error.
        // Requests already sent before it stay sent, and the save calls already made are not
        // undone.
        try
        {
            // i works as a flag. It is set to 1 after each request so the block at the end knows
            // an open response is waiting to be read, and it goes back to 0 once that response has
            // been read.
            int i = 0;
            // tickCount is the batch size for the bulk path. It stays 0 when MobCount is empty,
            // and with 0 every checked row meets count >= tickCount, so each number then goes out
            // in a request of its own.
            int tickCount = 0;

            // Only one response is kept at a time. Each send closes the previous response before
            // storing the new one, and the last one is read and closed at the end of the method.
            HttpWebResponse response = null;
            // Cleared first so that a reply from an earlier postback is not left on screen when
            // this run sends nothing or fails.
            txtResponse.Text = string.Empty;

            // If the MobCount entry is absent, calling ToString on the null entry throws and the
            // catch at the bottom shows that message. An empty string leaves tickCount at 0.
            if (ViewState["MobCount"].ToString() != null && ViewState["MobCount"].ToString() != "")
            {
                // Convert.ToInt32 throws FormatException for non-numeric text, which also ends in
                // the catch. For example, MobCount "50" makes each bulk request carry the numbers
                // of up to 50 checked rows.
                tickCount = Convert.ToInt32(ViewState["MobCount"].ToString());
            }

            // Body keeps the text as typed and is only used to test which tokens are present.
            // MessageMatter is rebuilt from txtMessageBody for every recipient, so replacements
            // never build up across rows.
            String Body = txtMessageBody.Text;

            // A null or empty body skips all sending and shows the prompt in the else branch
            // instead.
            if (Body != null && Body != "")
            {
                /*1st method according to segregating whether the data is present in student,absentstudent or defaulter list*/
                if (Body.Contains("[SNAME]"))
                {
                    // The grids are tested in a fixed order: grdData, GridView2, GridView1,
                    // grdDataDefaulter. Because of the else-if chain, only the first visible grid
                    // is processed, even when more than one is visible.
                    if (grdData.Visible == true)
                    {
                        #region For Custom Inner Messages - Grid Details
                        // Each checked row produces one gateway request with its own personalised
                        // text. Unchecked rows are skipped and make no request.
                        foreach (GridViewRow item in grdData.Rows)
                        {
                            // Every row must hold a checkbox with this ID, because its Checked
                            // value is read without a null check.
                            CheckBox Active = (CheckBox)item.FindControl("chkGrdDataChild");
                            if (Active.Checked == true)
                            {
                                // The template is loaded again from ViewState for each row,
                                // because the previous row's Replace calls have already used up
                                // its tokens. rbwhatsapp picks the WhatsappAPI template in place
                                // of API.
                                if (rbwhatsapp.Checked == true)
                                {
                                    api = ViewState["WhatsappAPI"].ToString();
                                }
                                else
                                {
                                    api = ViewState["API"].ToString();
                                }

                                // peid and templateid are stored in shared members and later
                                // placed into the URL as they are, without URL-encoding.
                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                // Starting each row from the textbox text keeps one row's name or
                                // class from leaking into the next row's message.
                                MessageMatter = txtMessageBody.Text;
                                // For grdData, values 0 and 1 are phone numbers, value 2 fills
                                // [SNAME] and value 3 fills [ADMNO] and is the key passed to the
                                // save calls. Values 5 and 6 give class and section. These indexes
                                // follow the order of the grid's DataKeyNames, so reordering those
                                // names breaks every lookup here.
                                MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[item.RowIndex].Values[2].ToString());
                                // Each replacement runs only when Body holds the token. Replace
                                // swaps every occurrence, so a token used twice in the text is
                                // filled in both places.
                                if (Body.Contains("[CLASS]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[item.RowIndex].Values[5].ToString());
                                }
                                if (Body.Contains("[CSEC]"))
                                {
                                    // [CSEC] becomes class and section joined by a hyphen. For
                                    // example, value 5 = "7" and value 6 = "B" give "7-B".
                                    MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[item.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[item.RowIndex].Values[6].ToString());
                                }
                                if (Body.Contains("[ADMNO]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[item.RowIndex].Values[3].ToString());
                                }
                                if (Body.Contains("[DATED]"))
                                {
                                    // [DATED] takes the date textbox text unchanged, in whatever
                                    // format it was typed.
                                    MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                }
                                // With chkMTM checked, a number is chosen from values 0 and 1. A
                                // value counts as usable only when its text is exactly 10
                                // characters long. If neither value qualifies, no branch matches
                                // and [mob] stays in the template.
                                if (chkMTM.Checked == true)
                                {
                                    // In this grid only value 0 is used when both numbers are 10
                                    // characters long. GridView2, GridView1 and grdDataDefaulter
                                    // send both numbers in this case.
                                    if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        // Passing through Convert.ToInt64 drops leading zeros and
                                        // throws on non-digit text. For example, "0123456789"
                                        // becomes 123456789, and CountryCode is placed directly in
                                        // front of it.
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[item.RowIndex].Values[0]));
                                    }
                                    else if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[item.RowIndex].Values[0]));
                                    }
                                    else if (grdData.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[item.RowIndex].Values[1]));
                                    }
                                }
                                else
                                {
                                    // Without chkMTM only value 0 is considered. If it is not 10
                                    // characters long, [mob] is left unfilled and the bracket
                                    // stripping below turns it into the plain word mob.
                                    if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[item.RowIndex].Values[0]));
                                    }
                                }
                                // The message is URL-encoded before it is inserted. Spaces become
                                // + and characters such as & and [ become %-escapes, so the text
                                // cannot split the query string and is not affected by the bracket
                                // stripping below.
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[peid]", peid);
                                api = api.Replace("[templateid]", templateid);
                                // [pdf] and [img] take the hidden-field values as they stand,
                                // without encoding. A link set on the client is therefore passed
                                // straight into the gateway URL.
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                             
                                // Removing the remaining brackets must come after every token
                                // replacement, because tokens are matched together with their
                                // brackets. Any token left unfilled becomes its bare name, so
                                // [mob] turns into mob and [templateid] into templateid.
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");
                                StringBuilder sbd = new StringBuilder();
                                sbd.AppendFormat(api);
                                // These ServicePointManager settings are process-wide statics.
                                // They therefore also apply to every other HttpWebRequest the
                                // application makes after this point.
                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                // WebRequest.Create builds a GET request for the filled URL. A URL
                                // that cannot be parsed throws UriFormatException here, which
                                // stops the loop.
                                HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                // Closing the earlier response frees its connection before the
                                // next request. Responses that are not closed keep their
                                // connections busy and can stall later requests to the same host.
                                if (response != null) response.Close();
                                // GetResponse throws WebException on network failure and on HTTP
                                // error statuses. That exception reaches the catch before the save
                                // calls below run, so a row whose send failed is not recorded.
                                response = (HttpWebResponse)requestd.GetResponse();
                                i = 1;
                                // The save calls run only after the gateway has replied. Each gets
                                // value 3 and the final personalised text, and the first two also
                                // get value 0, even when [mob] was filled from value 1.
                                SaveAllSMS(grdData.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveAbsentSMS(grdData.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveWebSMS(grdData.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                            }
                        }
                        #endregion For Custom Inner Messages - Grid Details
                    }
                    else if (GridView2.Visible == true)
                    {
                        #region For Custom Inner Messages - Grid Details
                        // GridView2 follows the same per-row flow with its own DataKeys layout.
                        // Value 3 fills both [REGNO] and [ADMNO], value 4 fills [CLASS], and
                        // values 5 and 6 form [CSEC].
                        foreach (GridViewRow item in GridView2.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGridView2Child");
                            if (Active.Checked == true)
                            {
                                if (rbwhatsapp.Checked == true)
                                {
                                    api = ViewState["WhatsappAPI"].ToString();
                                }
                                else
                                {
                                    api = ViewState["API"].ToString();
                                }
                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                MessageMatter = txtMessageBody.Text;
                                MessageMatter = MessageMatter.Replace("[SNAME]", GridView2.DataKeys[item.RowIndex].Values[2].ToString());
                                // [REGNO] is handled only for this grid. In the other grids the
                                // token stays in the message as typed and arrives URL-encoded.
                                if (Body.Contains("[REGNO]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[REGNO]", GridView2.DataKeys[item.RowIndex].Values[3].ToString());
                                }
                                if (Body.Contains("[CLASS]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CLASS]", GridView2.DataKeys[item.RowIndex].Values[4].ToString());
                                }
                                if (Body.Contains("[CSEC]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CSEC]", GridView2.DataKeys[item.RowIndex].Values[5].ToString() + "-" + GridView2.DataKeys[item.RowIndex].Values[6].ToString());
                                }
                                if (Body.Contains("[ADMNO]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[ADMNO]", GridView2.DataKeys[item.RowIndex].Values[3].ToString());
                                }
                                if (Body.Contains("[DATED]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                }
                                if (chkMTM.Checked == true)
                                {
                                    // When both numbers are 10 characters long, they go into one
                                    // [mob] value separated by a comma. CountryCode is placed only
                                    // in front of the first: "0123456789" and "9876543210" give
                                    // CountryCode + "123456789,9876543210".
                                    if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        // Value 1 is inserted as text rather than through
                                        // Convert.ToInt64, so any leading zeros it has are kept.
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[item.RowIndex].Values[0]) + "," + GridView2.DataKeys[item.RowIndex].Values[1].ToString());
                                    }
                                    else if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[item.RowIndex].Values[0]));
                                    }
                                    else if (GridView2.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[item.RowIndex].Values[1]));
                                    }
                                }
                                else
                                {
                                    if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[item.RowIndex].Values[0]));
                                    }
                                }
                                // URL filling, bracket stripping and sending from here on work the
                                // same way as in the grdData loop.
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[peid]", peid);
                                api = api.Replace("[templateid]", templateid);
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                             
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");
                                StringBuilder sbd = new StringBuilder();
                                sbd.AppendFormat(api);
                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                response = (HttpWebResponse)requestd.GetResponse();
                                i = 1;
                                // As in grdData, the three save calls run only after a successful
                                // reply. They receive value 3, the personalised text and value 0.
                                SaveAllSMS(GridView2.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, GridView2.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveAbsentSMS(GridView2.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, GridView2.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveWebSMS(GridView2.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                            }
                        }
                        #endregion For Custom Inner Messages - Grid Details
                    }
                    else if (GridView1.Visible == true)
                    {
                        #region For Custom Inner Messages - Grid Details
                        // GridView1 rows use the grdData layout: 2 is the name, 3 the admission
                        // key, 5 the class and 6 the section. Unlike grdData, both numbers are
                        // sent when both are 10 characters long.
                        foreach (GridViewRow item in GridView1.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGridView1Child");
                            if (Active.Checked == true)
                            {
                                if (rbwhatsapp.Checked == true)
                                {
                                    api = ViewState["WhatsappAPI"].ToString();
                                }
                                else
                                {
                                    api = ViewState["API"].ToString();
                                }

                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                MessageMatter = txtMessageBody.Text;
                                MessageMatter = MessageMatter.Replace("[SNAME]", GridView1.DataKeys[item.RowIndex].Values[2].ToString());

                                if (Body.Contains("[CLASS]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CLASS]", GridView1.DataKeys[item.RowIndex].Values[5].ToString());
                                }
                                if (Body.Contains("[CSEC]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CSEC]", GridView1.DataKeys[item.RowIndex].Values[5].ToString() + "-" + GridView1.DataKeys[item.RowIndex].Values[6].ToString());
                                }
                                if (Body.Contains("[ADMNO]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[ADMNO]", GridView1.DataKeys[item.RowIndex].Values[3].ToString());
                                }
                                if (Body.Contains("[DATED]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                }
                                if (chkMTM.Checked == true)
                                {
                                    if (GridView1.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && GridView1.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        // Both numbers go into one comma-separated [mob] value,
                                        // with CountryCode in front of the first only.
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[item.RowIndex].Values[0]) + "," + GridView1.DataKeys[item.RowIndex].Values[1].ToString());
                                    }
                                    else if (GridView1.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && GridView1.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[item.RowIndex].Values[0]));
                                    }
                                    else if (GridView1.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && GridView1.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[item.RowIndex].Values[1]));
                                    }

                                }
                                else
                                {
                                    // Without chkMTM this grid sends value 0 without CountryCode,
                                    // while the other grids put CountryCode in front of the
                                    // number.
                                    if (GridView1.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        api = api.Replace("[mob]", Convert.ToInt64(GridView1.DataKeys[item.RowIndex].Values[0]).ToString());
                                    }
                                }
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[peid]", peid);
                                api = api.Replace("[templateid]", templateid);
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                             
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");
                                StringBuilder sbd = new StringBuilder();
                                sbd.AppendFormat(api);

                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                // As elsewhere, a thrown WebException skips the save calls that
                                // follow, so only rows whose request succeeded are recorded.
                                response = (HttpWebResponse)requestd.GetResponse();
                                i = 1;
                                SaveAllSMS(GridView1.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, GridView1.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveAbsentSMS(GridView1.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, GridView1.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveWebSMS(GridView1.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                            }
                        }
                        #endregion For Custom Inner Messages - Grid Details

                    }
                    else if (grdDataDefaulter.Visible == true)
                    {
                        #region For Custom Inner Messages - Grid Details
                        // The defaulter grid fills two extra tokens: value 7 fills [TFEE] and
                        // value 8 fills [FMONTH]. The other tokens use the grdData layout.
                        foreach (GridViewRow item in grdDataDefaulter.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGrdDataDefaulterChild");
                            if (Active.Checked == true)
                            {
                                if (rbwhatsapp.Checked == true)
                                {
                                    api = ViewState["WhatsappAPI"].ToString();
                                }
                                else
                                {
                                    api = ViewState["API"].ToString();
                                }

                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                MessageMatter = txtMessageBody.Text;
                                MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[item.RowIndex].Values[2].ToString());

                                if (Body.Contains("[CLASS]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[item.RowIndex].Values[5].ToString());
                                }
                                if (Body.Contains("[CSEC]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[item.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[item.RowIndex].Values[6].ToString());
                                }
                                if (Body.Contains("[ADMNO]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[item.RowIndex].Values[3].ToString());
                                }
                                if (Body.Contains("[TFEE]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[item.RowIndex].Values[7].ToString());
                                }
                                if (Body.Contains("[FMONTH]"))
                                {
                                    // [FMONTH] is replaced with value 8 as text, in whatever form
                                    // the grid's data source provides it.
                                    MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[item.RowIndex].Values[8].ToString());
                                }
                                if (Body.Contains("[DATED]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                }

                                if (chkMTM.Checked == true)
                                {
                                    if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[item.RowIndex].Values[0]) + "," + grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString());
                                    }
                                    else if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[item.RowIndex].Values[0]));
                                    }
                                    else if (grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[item.RowIndex].Values[1]));
                                    }
                                }
                                else
                                {
                                    if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[item.RowIndex].Values[0]));
                                    }
                                }
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[peid]", peid);
                                api = api.Replace("[templateid]", templateid);
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                              
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");
                                // In this grid the save calls run before the request, so a row is
                                // recorded even if GetResponse then throws. SaveAbsentSMS is not
                                // called for this grid.
                                SaveAllSMS(grdDataDefaulter.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter, grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString());
                                SaveWebSMS(grdDataDefaulter.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                                StringBuilder sbd = new StringBuilder();
                                sbd.AppendFormat(api);

                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                // This response stays open until the next row's send closes it, or
                                // until the read at the end of the method.
                                response = (HttpWebResponse)requestd.GetResponse();
                                i = 1;
                            }
                        }
                        #endregion For Custom Inner Messages - Grid Details
                    }
                    #region For Custom Single Messages - Grid Details
                    // After the grid handled above, a number typed in txtMobile also gets the
                    // message. The text is sent without token filling, so a token such as [SNAME]
                    // reaches that phone as literal text.
                    if (txtMobile.Text != null && txtMobile.Text != "")
                    {
                        if (rbwhatsapp.Checked == true)
                        {
                            api = ViewState["WhatsappAPI"].ToString();
                        }
                        else
                        {
                            api = ViewState["API"].ToString();
                        }
                        // peid and templateid are reloaded here because the typed-number request
                        // does not rely on any value left by the grid loops.
                        peid = ViewState["peid"].ToString();
                        templateid = ViewState["templateid"].ToString();
                        MessageMatter = txtMessageBody.Text;
                        //Mobile Validation
                        if (txtMobile.Text.Length == 10)
                        {
                            // Only a 10-character entry is used. Otherwise [mob] ends up as the
                            // word mob after bracket stripping. No save call is made for this
                            // number.
                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text));
                        }
                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                        api = api.Replace("[peid]", peid);
                        api = api.Replace("[templateid]", templateid);
                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                     
                        api = api.Replace("[", "");
                        api = api.Replace("]", "");
                        StringBuilder sbd = new StringBuilder();
                        sbd.AppendFormat(api);
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                        HttpWebRequest requeste = (HttpWebRequest)WebRequest.Create(api);
                        if (response != null) response.Close();
                        // This response replaces any grid response, so when a number was typed,
                        // the reply shown at the end is the one for that number.
                        response = (HttpWebResponse)requeste.GetResponse();
                        i = 1;

                    }
                    #endregion For Custom Single Messages - Grid Details
                }
                else
                {
                    // Bulk path: the message has no [SNAME], so numbers are joined into a
                    // comma-separated list and one request carries the same text to a whole batch.
                    // count and countChecked count checked rows since the last send. mobileNumber
                    // collects numbers, each followed by a comma. All of these are reset only when
                    // a batch is sent, and every grid loop below shares them.
                    int count = 0;
                    int countChecked = 0;
                    string mobileNumber = null;
                    string mob = null;

                    // As in the personalised path, only the first visible grid among grdData,
                    // GridView1 and grdDataDefaulter is handled here. GridView2 is tested on its
                    // own further down.
                    if (grdData.Visible == true)
                    {
                        #region if grd visible
                        foreach (GridViewRow item in grdData.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGrdDataChild");
                            if (Active.Checked == true)
                            {
                                // count reaches tickCount after that many checked rows, whether or
                                // not each of those rows gave a usable number.
                                count++;
                                countChecked++;
                                // On the WhatsApp path, peid and templateid are not reloaded here.
                                // Their [peid] and [templateid] replacements therefore use
                                // whatever values those members already hold. The SMS path reloads
                                // both values and fills [pdf]/[img] early; these two are filled
                                // again at send time.
                                if (rbwhatsapp.Checked == true)
                                {
                                    api = ViewState["WhatsappAPI"].ToString();
                                }
                                else
                                {
                                    api = ViewState["API"].ToString();
                                    peid = ViewState["peid"].ToString();
                                    templateid = ViewState["templateid"].ToString();
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                }
                                // Tokens are still filled for each row, but only the text held
                                // when a batch is sent goes to all of its numbers. Per-row values
                                // such as the name therefore do not reach the other recipients in
                                // that batch.
                                MessageMatter = txtMessageBody.Text;
                                if (Body.Contains("[SNAME]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[item.RowIndex].Values[2].ToString());
                                }
                                if (Body.Contains("[CLASS]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[item.RowIndex].Values[5].ToString());
                                }
                                if (Body.Contains("[CSEC]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[item.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[item.RowIndex].Values[6].ToString());
                                }
                                if (Body.Contains("[ADMNO]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[item.RowIndex].Values[3].ToString());
                                }
                                if (Body.Contains("[DATED]"))
                                {
                                    MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                }
                                if (chkMTM.Checked == true)
                                {
                                    // With chkMTM, value 1 is first checked for being non-empty.
                                    // When both numbers are 10 characters long, this grid picks
                                    // value 1 alone, while the bulk loops for grdDataDefaulter and
                                    // GridView2 join both numbers.
                                    if (grdData.DataKeys[item.RowIndex].Values[1].ToString() != null && grdData.DataKeys[item.RowIndex].Values[1].ToString() != "")
                                    {
                                        if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            mob = CountryCode + grdData.DataKeys[item.RowIndex].Values[1].ToString();
                                        }
                                        else if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            mob = CountryCode + grdData.DataKeys[item.RowIndex].Values[0].ToString();
                                        }
                                        else if (grdData.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            mob = CountryCode + grdData.DataKeys[item.RowIndex].Values[1].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // When value 1 is empty, value 0 is used if it is 10
                                        // characters long. Convert.ToInt64 drops its leading
                                        // zeros.
                                        if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            mob = CountryCode + Convert.ToInt64(grdData.DataKeys[item.RowIndex].Values[0]);

                                        }
                                    }
                                }
                                else
                                {
                                    if (grdData.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        mob = CountryCode + Convert.ToInt64(grdData.DataKeys[item.RowIndex].Values[0]);
                                    }
                                }
                                // A row is saved with SaveWebSMS and its number appended only when
                                // mob holds a value. Rows without a usable number still advance
                                // count.
                                if (mob != null)
                                {
                                    SaveWebSMS(grdData.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                                    // A comma is appended after each number. After two rows,
                                    // mobileNumber holds "CCnumber1,CCnumber2," with CC standing
                                    // for CountryCode, and the trailing comma is trimmed before
                                    // sending.
                                    mobileNumber = mobileNumber + mob + ',';
                                }
                                // A batch goes out once count reaches tickCount. With tickCount 3
                                // and checked rows A to E that all have numbers, the request after
                                // C carries A,B,C and the counters reset; D and E are sent by the
                                // block after the loop. With tickCount 0 every row is sent alone.
                                if (count >= tickCount && mobileNumber != null)
                                {
                                    var strRemoveLastChar = mobileNumber;
                                    // TrimEnd removes all trailing commas, leaving the
                                    // comma-separated list the [mob] token expects.
                                    strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                                    var mobiles = strRemoveLastChar;
                                    // api was loaded from ViewState on this same row, so its [mob]
                                    // token is still unfilled and receives the whole list.
                                    api = api.Replace("[mob]", mobiles);

                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[peid]", peid);
                                    api = api.Replace("[templateid]", templateid);
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                 
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");
                                    StringBuilder sbd = new StringBuilder();
                                    sbd.AppendFormat(api);

                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                    HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)requestd.GetResponse();
                                    // Resetting here starts the next batch empty. Setting
                                    // countChecked to 0 also stops the block after the loop from
                                    // sending these numbers again.
                                    count = 0;
                                    countChecked = 0;
                                    mobileNumber = null;
                                    mob = null;
                                    i = 1;
                                    // SaveHomework is called once for each batch sent, and only
                                    // after the gateway has replied.
                                    SaveHomework();
                                }
                            }
                        }
                        // Sends the numbers of the last, partial batch. When the final checked row
                        // completed a batch, countChecked is already 0 and nothing is sent twice.
                        if (countChecked > 0 && mobileNumber != null)
                        {
                            var strRemoveLastChar = mobileNumber;
                            strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                            var mobiles = strRemoveLastChar;
                            // api still holds the template loaded for the last checked row, with
                            // [mob] unfilled, because no send has happened since that row.
                            api = api.Replace("[mob]", mobiles);
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[peid]", peid);
                            api = api.Replace("[templateid]", templateid);
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                         
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");
                            StringBuilder sbd = new StringBuilder();
                            sbd.AppendFormat(api);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                            HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)requestd.GetResponse();
                            // SaveHomework also follows the leftover send, so every batch of this
                            // grid, full or partial, leads to one call.
                            SaveHomework();
                            count = 0;
                            countChecked = 0;
                            mobileNumber = null;
                            mob = null;
                            i = 1;
                        }
                        #endregion if grd visible
                    }
                    else if (GridView1.Visible == true)
                    {
                        #region if grd visible
                        // GridView1 in bulk mode always uses the SMS template and fills no message
                        // tokens. It considers only value 0 and ignores chkMTM.
                        foreach (GridViewRow item in GridView1.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGridView1Child");
                            if (Active.Checked == true)
                            {
                                count++;
                                countChecked++;
                                api = ViewState["API"].ToString();
                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                MessageMatter = txtMessageBody.Text;

                                // mob, the save and the append all happen inside this check. A row
                                // without a 10-character value 0 adds nothing to the batch but
                                // still counts toward tickCount.
                                if (GridView1.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    mob = CountryCode + Convert.ToInt64(GridView1.DataKeys[item.RowIndex].Values[0]);
                                    SaveWebSMS(GridView1.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                                    mobileNumber = mobileNumber + mob + ',';
                                }
                                // The same batching rule as grdData applies. A full batch is sent
                                // when count reaches tickCount, and the counters are then reset.
                                if (count >= tickCount && mobileNumber != null)
                                {
                                    var strRemoveLastChar = mobileNumber;
                                    strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                                    var mobiles = strRemoveLastChar;
                                    api = api.Replace("[mob]", mobiles);
                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[peid]", peid);
                                    api = api.Replace("[templateid]", templateid);
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                 
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");
                                    StringBuilder sbd = new StringBuilder();
                                    sbd.AppendFormat(api);
                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                    HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)requestd.GetResponse();
                                    count = 0;
                                    countChecked = 0;
                                    mobileNumber = null;
                                    mob = null;
                                    i = 1;
                                    SaveHomework();
                                }
                            }
                        }
                        // Sends the leftover numbers of GridView1 after the loop and calls
                        // SaveHomework for them.
                        if (countChecked > 0 && mobileNumber != null)
                        {
                            var strRemoveLastChar = mobileNumber;
                            strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                            var mobiles = strRemoveLastChar;
                            api = api.Replace("[mob]", mobiles);
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[peid]", peid);
                            api = api.Replace("[templateid]", templateid);
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                         
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");
                            StringBuilder sbd = new StringBuilder();
                            sbd.AppendFormat(api);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                            HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)requestd.GetResponse();
                            SaveHomework();
                            count = 0;
                            countChecked = 0;
                            mobileNumber = null;
                            mob = null;
                            i = 1;
                        }
                        #endregion if grd visible
                    }
                    else if (grdDataDefaulter.Visible == true)
                    {
                        #region if grd visible
                        // The defaulter grid in bulk mode always uses the SMS template and fills
                        // no tokens. [TFEE] and [FMONTH] therefore reach recipients as typed text.
                        foreach (GridViewRow item in grdDataDefaulter.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGrdDataDefaulterChild");
                            if (Active.Checked == true)
                            {
                                count++;
                                countChecked++;
                                api = ViewState["API"].ToString();
                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                MessageMatter = txtMessageBody.Text;
                                if (chkMTM.Checked == true)
                                {
                                    if (grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString() != "")
                                    {
                                        if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            // Both numbers are joined into one mob value. One row
                                            // then adds two recipients to the batch but counts
                                            // only once toward tickCount.
                                            mob = CountryCode + grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString();
                                        }
                                        else if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            mob = CountryCode + grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString();
                                        }
                                        else if (grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            mob = CountryCode + grdDataDefaulter.DataKeys[item.RowIndex].Values[1].ToString();
                                        }

                                    }
                                    else
                                    {
                                        if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            mob = CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[item.RowIndex].Values[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    if (grdDataDefaulter.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        mob = CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[item.RowIndex].Values[0]);
                                        // In this grid SaveWebSMS is called only on the non-chkMTM
                                        // path, so rows sent with chkMTM checked are not saved
                                        // here.
                                        SaveWebSMS(grdDataDefaulter.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                                    }
                                }
                                if (mob != null)
                                {
                                    mobileNumber = mobileNumber + mob + ',';
                                }
                                if (count >= tickCount && mobileNumber != null)
                                {
                                    var strRemoveLastChar = mobileNumber;
                                    strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                                    var mobiles = strRemoveLastChar;
                                    api = api.Replace("[mob]", mobiles);
                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[peid]", peid);
                                    api = api.Replace("[templateid]", templateid);
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                 
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");
                                    StringBuilder sbd = new StringBuilder();
                                    sbd.AppendFormat(api);
                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                    HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)requestd.GetResponse();
                                    // The in-loop send calls SaveHomework, but the leftover send
                                    // after this loop does not.
                                    SaveHomework();
                                    count = 0;
                                    countChecked = 0;
                                    mobileNumber = null;
                                    mob = null;
                                    i = 1;
                                }
                            }
                        }
                        // Sends the final partial batch of the defaulter grid. This block makes no
                        // SaveHomework call.
                        if (countChecked > 0 && mobileNumber != null)
                        {
                            var strRemoveLastChar = mobileNumber;
                            strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                            var mobiles = strRemoveLastChar;
                            api = api.Replace("[mob]", mobiles);
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[peid]", peid);
                            api = api.Replace("[templateid]", templateid);
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                         
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");
                            StringBuilder sbd = new StringBuilder();
                            sbd.AppendFormat(api);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                            HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)requestd.GetResponse();
                            count = 0;
                            countChecked = 0;
                            mobileNumber = null;
                            mob = null;
                            i = 1;
                        }
                        #endregion if grd visible
                    }

                    // This is a separate if, not part of the chain above, so GridView2 is
                    // processed even after another grid was handled. It continues with the count
                    // and mobileNumber that grid left, which are reset only if that grid sent a
                    // batch.
                    if (GridView2.Visible == true)
                    {

                        #region if grd visible
                        foreach (GridViewRow item in GridView2.Rows)
                        {
                            CheckBox Active = (CheckBox)item.FindControl("chkGridView2Child");
                            if (Active.Checked == true)
                            {
                                // Same counting as the other loops: every checked row moves the
                                // counters forward, whether or not it has a usable number.
                                count = count + 1;
                                countChecked = countChecked + 1;
                                api = ViewState["API"].ToString();
                                peid = ViewState["peid"].ToString();
                                templateid = ViewState["templateid"].ToString();
                                MessageMatter = txtMessageBody.Text;

                                if (chkMTM.Checked == true)
                                {
                                    // The chkMTM selection matches the defaulter grid. Both
                                    // numbers are joined when both are 10 characters long,
                                    // otherwise the single 10-character one is used.
                                    if (GridView2.DataKeys[item.RowIndex].Values[1].ToString() != null && GridView2.DataKeys[item.RowIndex].Values[1].ToString() != "")
                                    {
                                        if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[item.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            mob = CountryCode + GridView2.DataKeys[item.RowIndex].Values[0].ToString() + "," + GridView2.DataKeys[item.RowIndex].Values[1].ToString();
                                        }
                                        else if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[item.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            mob = CountryCode + GridView2.DataKeys[item.RowIndex].Values[0].ToString();
                                        }
                                        else if (GridView2.DataKeys[item.RowIndex].Values[1].ToString().Length == 10 && GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            mob = CountryCode + GridView2.DataKeys[item.RowIndex].Values[1].ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            mob = CountryCode + Convert.ToInt64(GridView2.DataKeys[item.RowIndex].Values[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    if (GridView2.DataKeys[item.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        mob = CountryCode + Convert.ToInt64(GridView2.DataKeys[item.RowIndex].Values[0]);
                                    }
                                }
                                if (mob != null)
                                {
                                    // Each row that gives a number is saved with SaveWebSMS before
                                    // its number joins the batch.
                                    SaveWebSMS(GridView2.DataKeys[item.RowIndex].Values[3].ToString(), MessageMatter);
                                    mobileNumber = mobileNumber + mob + ',';
                                }
                                // GridView2 batches are sent like the others but never call
                                // SaveHomework.
                                if (count >= tickCount && mobileNumber != null)
                                {
                                    var strRemoveLastChar = mobileNumber;
                                    strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                                    var mobiles = strRemoveLastChar;
                                    api = api.Replace("[mob]", mobiles);
                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[peid]", peid);
                                    api = api.Replace("[templateid]", templateid);
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                 
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");
                                    StringBuilder sbd = new StringBuilder();
                                    sbd.AppendFormat(api);
                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                    HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)requestd.GetResponse();
                                    count = 0;
                                    countChecked = 0;
                                    mobileNumber = null;
                                    mob = null;
                                    i = 1;
                                }
                            }
                        }
                        // Sends the numbers left over after GridView2's loop, using the template
                        // loaded for its last checked row.
                        if (countChecked > 0 && mobileNumber != null)
                        {
                            var strRemoveLastChar = mobileNumber;
                            strRemoveLastChar = strRemoveLastChar.TrimEnd(',');
                            var mobiles = strRemoveLastChar;
                            api = api.Replace("[mob]", mobiles);
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[peid]", peid);
                            api = api.Replace("[templateid]", templateid);
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                         
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");
                            StringBuilder sbd = new StringBuilder();
                            sbd.AppendFormat(api);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                            HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)requestd.GetResponse();
                            count = 0;
                            countChecked = 0;
                            mobileNumber = null;
                            mob = null;
                            i = 1;
                        }
                        #endregion if grd visible
                    }
                    else if (txtMobile.Text != null && txtMobile.Text != "" && ddlTemplate.SelectedValue == "True")
                    {
                        #region for single message
                        api = ViewState["API"].ToString();
                        peid = ViewState["peid"].ToString();
                        templateid = ViewState["templateid"].ToString();
                        MessageMatter = txtMessageBody.Text;

                        // The typed number is not length-checked here. Convert.ToInt64 throws on
                        // non-digit text and drops leading zeros.
                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text));
                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                        api = api.Replace("[peid]", peid);
                        api = api.Replace("[templateid]", templateid);
                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                        // Unfilled tokens lose their brackets here, as in the grid loops, before
                        // the request is built.
                        api = api.Replace("[", "");
                        api = api.Replace("]", "");
                        string trims;
                        trims = api;
                        trims = trims.Replace("[", " ");
                        api = trims;
                        trims = api.Replace("]", " ");
                        api = trims;
                        StringBuilder sbd = new StringBuilder();
                        sbd.AppendFormat(api);
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                        HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                        if (response != null) response.Close();
                        response = (HttpWebResponse)requestd.GetResponse();
                        i = 1;
                        #endregion
                        // This branch reads and closes its own response at once and sets i back to
                        // 0. The shared read at the end then skips the response that has already
                        // been closed.
                        if (i == 1)
                        {
                            response.GetResponseHeader("Content-Length");
                            StreamReader sr1 = new StreamReader(response.GetResponseStream());
                            // The shown text is the reply body with surrounding whitespace
                            // trimmed, after the "Response : " prefix.
                            txtResponse.Text = "Response : " + sr1.ReadToEnd().Trim().Trim();
                            response.Close();
                            i = 0;
                        }
                        // SaveHomework runs once after the typed-number send, after its reply has
                        // been read.
                        SaveHomework();
                    }
                    // Covers a typed number when GridView2 is visible or ddlTemplate is not
                    // "True". Its request stays open for the shared read at the end of the method.
                    if (txtMobile.Text != null && txtMobile.Text != "" && (GridView2.Visible == true || ddlTemplate.SelectedValue != "True"))
                    {
                        api = ViewState["API"].ToString();
                        peid = ViewState["peid"].ToString();
                        templateid = ViewState["templateid"].ToString();
                        MessageMatter = txtMessageBody.Text;

                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text));
                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                        api = api.Replace("[peid]", peid);
                        api = api.Replace("[templateid]", templateid);
                        string trims;
                        trims = api;
                        // Here brackets become spaces instead of being removed, so an unfilled
                        // token such as [mob] turns into " mob " in the URL.
                        trims = trims.Replace("[", " ");
                        api = trims;
                        trims = api.Replace("]", " ");
                        api = trims;
                        StringBuilder sbd = new StringBuilder();
                        sbd.AppendFormat(api);
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                        HttpWebRequest requestd = (HttpWebRequest)WebRequest.Create(api);
                        if (response != null) response.Close();
                        // This response is not read here. It stays open so the read at the end of
                        // the method shows it.
                        response = (HttpWebResponse)requestd.GetResponse();
                        i = 1;
                        // SaveHomework is called after the gateway replies, so a failed request
                        // skips it.
                        SaveHomework();
                    }
                }
                // Reads the one response still open after every branch has run. When several
                // requests were sent, only the last reply is shown; after three batches,
                // txtResponse holds the third gateway reply.
                if (i == 1)
                {
                    response.GetResponseHeader("Content-Length");
                    System.IO.StreamReader sr1 = new System.IO.StreamReader(response.GetResponseStream());
                    // The reply body is shown with the "Response : " prefix and with surrounding
                    // whitespace trimmed.
                    txtResponse.Text = "Response : " + sr1.ReadToEnd().Trim();
                    // Closing here releases the last connection, so no response is left open when
                    // the method returns normally.
                    response.Close();
                }
                // Resetting the flag leaves i at 0 for the end of this call.
                i = 0;
            }
            else
            {
                // Nothing is sent and txtResponse stays empty; only this prompt is shown.
                ShowMessage("Please write a message to send OR Select a template");
            }
        }
        catch (Exception ex)
        {
            // The exception message replaces any reply text. Nothing is retried, and sends and
            // saves made before the failure remain in effect.
            txtResponse.Text = ex.Message;
        }


    }
}
