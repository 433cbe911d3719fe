/*
 * Builds gateway request URLs from a template held in ViewState and sends each one as a blocking
 * HttpWebRequest GET. The template comes from key WhatsappAPI when rbwhatsapp is checked and from
 * key API otherwise, and its [mob], [msg], [pdf] and [img] tokens are filled in before sending.
 * Recipients are the parents of the ticked rows in the visible student grid, plus a number typed
 * in txtMobile. The fields api and MessageMatter serve as shared scratch space: each ticked row
 * and each manual send reloads api from ViewState and rebuilds MessageMatter from txtMessageBody
 * before substituting into them. CountryCode is another field, not set here, that is joined in
 * front of numbers as text. The local response holds the latest HttpWebResponse and k records
 * whether one is still unread, so the shared block at the end can show its body; the grids and
 * modes differ in which of SaveAllSMS, SaveAbsentSMS, SaveWebSMS and SaveHomework they call.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASP;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Drawing.Imaging;
using System.Windows;

public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// Sends the message in the text box to the parents of the ticked pupils in the first visible
    /// grid, and to the manual number if one is typed. If the text contains [SNAME], each pupil
    /// gets one request with a personalised text. Otherwise numbers are joined into batches of size
    /// MobCount. Only the reply to the last request is shown.
    /// </summary>
    private void SendMessageStudent()
        {
            // Every request below uses the blocking GetResponse, so the page request waits for
            // each gateway call in turn. In the [SNAME] mode, where each ticked row is its own
            // request, the total wait grows with the number of ticked rows.
            try
            {
                // k becomes 1 only after a GetResponse call returns. It decides below whether a
                // reply can be read into txtResponse.
                int k = 0;
                // count is the batch size and is read only by the batch-mode tests; the [SNAME]
                // mode loads it but never uses it.
                int count = 0;
                // Declared outside every branch so the shared block after them can read whichever
                // request ran last, no matter which grid, mode or manual path made it.
                HttpWebResponse response = null;
                // Cleared before anything else so that a run which sends nothing does not leave
                // the reply text from a previous postback in the box.
                txtResponse.Text = string.Empty;
                // ViewState key MobCount must be present here, because a missing key throws and
                // the catch below shows only the exception message. An empty value leaves count at
                // 0.
                if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
                {
                    // A value such as "50" makes count 50. A non-numeric value throws
                    // FormatException before any request is made, and the catch shows that
                    // message. A negative value acts like 0 in the batch test, because cnt is at
                    // least 1 when it is compared.
                    count = Convert.ToInt32(this.ViewState["MobCount"].ToString());
                }
                // val keeps the untouched text for the whole run. The Contains tests below check
                // val, not MessageMatter, so they judge the original text for every row even after
                // MessageMatter has been substituted.
                string val = txtMessageBody.Text;
                // Only null and empty are rejected. Text made of spaces alone passes this test and
                // is sent.
                if (val != null && val != "")
                {
                    // The presence of [SNAME] picks the mode. With it, every pupil gets a separate
                    // request with a personalised text. Without it, numbers are gathered into
                    // comma-joined batches that share one text.
                    if (val.Contains("[SNAME]"))
                    {
                        // The grids are tried in this order and only the first visible one is sent
                        // to. If both grdData and GridView2 are visible, GridView2 is skipped in
                        // this mode.
                        if (grdData.Visible == true)
                        {
                            // GridView.Rows holds only the rows of the page being shown, so when
                            // the grid pages, ticked pupils on other pages are not reached.
                            foreach (GridViewRow row in grdData.Rows)
                            {
                                // The cast expects the template column to hold a CheckBox with
                                // this id. If FindControl returns null, reading Checked throws
                                // NullReferenceException, and the catch ends the run.
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGrdDataChild");
                                if (chkStudent.Checked == true)
                                {
                                    // The URL template is reloaded from ViewState for every row,
                                    // because the Replace calls below consume its placeholders. A
                                    // reused string would keep the previous pupil's number and
                                    // text.
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        // If the template lacks [mob], [msg], [pdf] or [img], that
                                        // token is simply not filled, because Replace leaves the
                                        // string unchanged when the token is absent.
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        // The SMS template is used whenever rbwhatsapp is not
                                        // checked, which also covers the case where no radio
                                        // button in the group is checked.
                                        api = this.ViewState["API"].ToString();
                                    }
                                    // The text is rebuilt from the text box for every pupil, so
                                    // the names substituted for one pupil never carry over to the
                                    // next.
                                    MessageMatter = txtMessageBody.Text;

                                    // The DataKeys positions are read as follows: 0 is the first
                                    // mobile, 1 the second mobile, 2 the name, 3 the admission
                                    // number, 5 the class and 6 the section. Every grid here
                                    // relies on this same order.
                                    MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[row.RowIndex].Values[2].ToString());
                                    // Contains and Replace both compare ordinally and
                                    // case-sensitively. A lower-case "[class]" is therefore left
                                    // as typed, and because UrlEncode turns brackets into %5b and
                                    // %5d, it reaches the gateway as %5bclass%5d.
                                    if (val.Contains("[CLASS]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[row.RowIndex].Values[5].ToString());
                                    }
                                    if (val.Contains("[CSEC]"))
                                    {
                                        // [CSEC] becomes the class and section joined by a hyphen.
                                        // For example, class 7 and section B give "7-B".
                                        MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[row.RowIndex].Values[6].ToString());
                                    }
                                    // The Contains tests only save work. Replace on a token that
                                    // is absent would leave the text unchanged anyway.
                                    if (val.Contains("[ADMNO]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[row.RowIndex].Values[3].ToString());
                                    }
                                    if (val.Contains("[DATED]"))
                                    {
                                        // [DATED] takes txtFromDate.Text exactly as it stands, so
                                        // the date appears in whatever format the box holds. An
                                        // empty box removes the placeholder and puts nothing in
                                        // its place.
                                        MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                    }
                                    // With chkMTM ticked, both parent numbers are used when each
                                    // has exactly 10 characters. Otherwise the single 10-character
                                    // one is used. If neither has 10 characters, [mob] stays in
                                    // the URL and the bracket strip below leaves the bare word
                                    // "mob".
                                    if (chkMTM.Checked == true)
                                    {
                                        // Length counts the characters of ToString(). A DBNull
                                        // value gives an empty string and fails the test. A
                                        // ten-character value with a space or a letter passes,
                                        // then throws in Convert.ToInt64 and ends the run through
                                        // the catch.
                                        if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            // Only the first number gets CountryCode in front of
                                            // it. Convert.ToInt64 drops leading zeros, so
                                            // "0123456789" becomes 123456789. The second number is
                                            // passed as stored.
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[0]) + "," + grdData.DataKeys[row.RowIndex].Values[1].ToString());
                                        }
                                        else if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            // For example, CountryCode "91" and first mobile
                                            // "9876543210" give "919876543210". CountryCode is
                                            // joined as text, so whatever characters it holds
                                            // appear in the URL unchanged.
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[0]));
                                        }
                                        else if (grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            // The second mobile is sent alone, with CountryCode in
                                            // front, because the first failed the ten-character
                                            // test.
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[1]));
                                        }
                                    }
                                    else
                                    {
                                        // Without chkMTM only the first mobile is used, and only
                                        // when it has exactly 10 characters.
                                        if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            // When this test fails, nothing below skips the row.
                                            // The request still goes out and the logs are still
                                            // written, with the bare word in place of a number.
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[0]));
                                        }
                                    }

                                    // Only the message text is URL-encoded. The PDF and image
                                    // values go into the URL as they are, so any URL-special
                                    // characters they contain reach the gateway unchanged.
                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    // PdfUrl and ImgUrl are page controls whose Value is pasted
                                    // in. An empty Value removes the token from the URL.
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                    // Removing every bracket after the known substitutions turns
                                    // any placeholder still present into its bare name. For
                                    // example, "[mob]" left unreplaced becomes "mob".
                                    api = api.Replace("[", "");
                                    // Brackets typed in the message survive this strip, because
                                    // UrlEncode has already turned them into %5b and %5d. Brackets
                                    // inside the PDF or image values are not encoded, so they are
                                    // removed here.
                                    api = api.Replace("]", "");

                                    StringBuilder FullString = new StringBuilder();
                                    FullString.AppendFormat(api);

                                    // Both ServicePointManager settings are process-wide and apply
                                    // to every later request in the application, not just this
                                    // one.
                                    ServicePointManager.Expect100Continue = true;
                                    // Setting the protocol to TLS 1.2 is needed when the gateway
                                    // URL uses HTTPS with a server that refuses older protocols.
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                    // This is a plain GET with all data in the query string. A
                                    // non-success status from the gateway makes GetResponse throw,
                                    // which stops the loop, and pupils after this one get nothing.
                                    HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                    // Each new response replaces the one before, which is
                                    // closed first. Only the last is read at the end.
                                    if (response != null) response.Close();
                                    // The request uses the library defaults for method and
                                    // timeout. A gateway that does not answer within the default
                                    // timeout throws WebException, which ends the run like any
                                    // other failure.
                                    response = (HttpWebResponse)myReq.GetResponse();
                                    // k is set only after a request succeeds. When no request was
                                    // made it stays 0, so the shared reading block never touches a
                                    // null response.
                                    k = 1;

                                    // The logging calls run only after GetResponse has returned,
                                    // so a pupil whose request threw is not recorded. All three
                                    // log writes are keyed by the admission number in Values[3].
                                    SaveAllSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[row.RowIndex].Values[0].ToString());
                                    // SaveAllSMS and SaveAbsentSMS receive the plain text and the
                                    // first mobile as stored in Values[0]. This holds even when
                                    // chkMTM caused the request to go to the second mobile or to
                                    // both.
                                    SaveAbsentSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[row.RowIndex].Values[0].ToString());
                                    // The web log stores the URL-encoded text, while the other two
                                    // logs store the plain text.
                                    SaveWebSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                }
                            }
                        }
                        else if (GridView2.Visible == true)
                        {
                            // Reached only when grdData is hidden. Apart from the grid and the
                            // checkbox id, the steps match the grdData loop above, so a change to
                            // one loop needs the same change in its copies.
                            foreach (GridViewRow row in GridView2.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGridView2Child");
                                if (chkStudent.Checked == true)
                                {
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    MessageMatter = txtMessageBody.Text;

                                    // GridView2 must expose its DataKeys in the same order as
                                    // grdData, or the wrong field fills each placeholder. An index
                                    // beyond the number of key names throws
                                    // ArgumentOutOfRangeException, which ends the run.
                                    MessageMatter = MessageMatter.Replace("[SNAME]", GridView2.DataKeys[row.RowIndex].Values[2].ToString());
                                    if (val.Contains("[CLASS]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CLASS]", GridView2.DataKeys[row.RowIndex].Values[5].ToString());
                                    }
                                    if (val.Contains("[CSEC]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CSEC]", GridView2.DataKeys[row.RowIndex].Values[5].ToString() + "-" + GridView2.DataKeys[row.RowIndex].Values[6].ToString());
                                    }
                                    if (val.Contains("[ADMNO]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[ADMNO]", GridView2.DataKeys[row.RowIndex].Values[3].ToString());
                                    }
                                    if (val.Contains("[DATED]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                    }
                                    // chkMTM works as in the grdData loop. Both numbers, the first
                                    // only or the second only are sent, depending on which have
                                    // ten characters.
                                    if (chkMTM.Checked == true)
                                    {
                                        if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[0]) + "," + GridView2.DataKeys[row.RowIndex].Values[1].ToString());
                                        }
                                        else if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[0]));
                                        }
                                        else if (GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[1]));
                                        }
                                    }
                                    else
                                    {
                                        if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[0]));
                                        }
                                    }

                                    // The text is encoded just before insertion. Spaces become "+"
                                    // and other reserved characters become %xx escapes, so the
                                    // query string stays in one piece.
                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");

                                    StringBuilder FullString = new StringBuilder();
                                    FullString.AppendFormat(api);

                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                    HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)myReq.GetResponse();
                                    k = 1;
                                    // The GridView2 logs mirror the grdData ones: three writes
                                    // after a successful send, each keyed by Values[3].
                                    SaveAllSMS(GridView2.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, GridView2.DataKeys[row.RowIndex].Values[0].ToString());
                                    SaveAbsentSMS(GridView2.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, GridView2.DataKeys[row.RowIndex].Values[0].ToString());
                                    SaveWebSMS(GridView2.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                }
                            }
                        }
                        else if (GridView1.Visible == true)
                        {
                            // Checked only when grdData and GridView2 are both hidden. In this
                            // mode GridView1 comes after GridView2, while the batch mode below
                            // tests GridView1 before GridView2.
                            foreach (GridViewRow row in GridView1.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGridView1Child");
                                if (chkStudent.Checked == true)
                                {
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    MessageMatter = txtMessageBody.Text;

                                    // As in the other grids, Values[2] fills [SNAME] and
                                    // Values[3], Values[5] and Values[6] fill the other tokens.
                                    MessageMatter = MessageMatter.Replace("[SNAME]", GridView1.DataKeys[row.RowIndex].Values[2].ToString());
                                    if (val.Contains("[CLASS]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CLASS]", GridView1.DataKeys[row.RowIndex].Values[5].ToString());
                                    }
                                    if (val.Contains("[CSEC]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CSEC]", GridView1.DataKeys[row.RowIndex].Values[5].ToString() + "-" + GridView1.DataKeys[row.RowIndex].Values[6].ToString());
                                    }
                                    if (val.Contains("[ADMNO]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[ADMNO]", GridView1.DataKeys[row.RowIndex].Values[3].ToString());
                                    }
                                    if (val.Contains("[DATED]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                    }
                                    // chkMTM selection is the same three-way choice as in the
                                    // other grids, with CountryCode in front of the first number
                                    // only.
                                    if (chkMTM.Checked == true)
                                    {
                                        if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView1.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[row.RowIndex].Values[0]) + "," + GridView1.DataKeys[row.RowIndex].Values[1].ToString());
                                        }
                                        else if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView1.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[row.RowIndex].Values[0]));
                                        }
                                        else if (GridView1.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[row.RowIndex].Values[1]));
                                        }
                                    }
                                    else
                                    {
                                        if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(GridView1.DataKeys[row.RowIndex].Values[0]));
                                        }
                                    }

                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");

                                    StringBuilder FullString = new StringBuilder();
                                    FullString.AppendFormat(api);

                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                    HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)myReq.GetResponse();
                                    k = 1;
                                    SaveAllSMS(GridView1.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, GridView1.DataKeys[row.RowIndex].Values[0].ToString());
                                    SaveAbsentSMS(GridView1.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, GridView1.DataKeys[row.RowIndex].Values[0].ToString());
                                    SaveWebSMS(GridView1.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                }
                            }
                        }
                        else if (grdDataDefaulter.Visible == true)
                        {
                            // Reached only when grdData, GridView2 and GridView1 are all hidden.
                            // This is the only grid in this mode that fills [TFEE] and [FMONTH].
                            foreach (GridViewRow row in grdDataDefaulter.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                                if (chkStudent.Checked == true)
                                {
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    MessageMatter = txtMessageBody.Text;

                                    MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[row.RowIndex].Values[2].ToString());
                                    if (val.Contains("[CLASS]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString());
                                    }
                                    if (val.Contains("[CSEC]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[row.RowIndex].Values[6].ToString());
                                    }
                                    if (val.Contains("[ADMNO]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString());
                                    }
                                    // [TFEE] and [FMONTH] are filled only for the defaulter grid,
                                    // from DataKeys positions 7 and 8 of that grid.
                                    if (val.Contains("[TFEE]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[row.RowIndex].Values[7].ToString());
                                    }
                                    if (val.Contains("[FMONTH]"))
                                    {
                                        // A null database field gives DBNull, whose ToString is
                                        // empty, so the placeholder vanishes with nothing in its
                                        // place.
                                        MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[row.RowIndex].Values[8].ToString());
                                    }
                                    if (val.Contains("[DATED]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                    }

                                    // As in the other grids, CountryCode goes in front of the
                                    // first number.
                                    if (chkMTM.Checked == true)
                                    {
                                        if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[0]) + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString());
                                        }
                                        else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                        {
                                            // The explicit ToString gives the same text as the
                                            // implicit conversion used in the other grids.
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[0]).ToString());
                                        }
                                        else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[1]).ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[0]).ToString());
                                        }
                                    }

                                    // From here on the defaulter steps match the other grids,
                                    // except that logging comes before the request.
                                    api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                                    api = api.Replace("[", "");
                                    api = api.Replace("]", "");
                                    
                                    // For defaulters the logs are written before the request is
                                    // made, so an entry exists even if the send then throws.
                                    // SaveAbsentSMS is not called for this grid.
                                    SaveAllSMS(grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                                    SaveWebSMS(grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));

                                    StringBuilder FullString = new StringBuilder();
                                    FullString.AppendFormat(api);
                                    
                                    string trims = api;
                                    trims = trims.Replace("[", " ");
                                    api = trims;
                                    trims = api.Replace("]", " ");
                                    api = trims;

                                    ServicePointManager.Expect100Continue = true;
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                    HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                    if (response != null) response.Close();
                                    response = (HttpWebResponse)myReq.GetResponse();
                                    k = 1;
                                }
                            }
                        }

                        // A typed manual number is sent in addition to any grid rows. It receives
                        // the raw text with no pupil placeholders replaced.
                        if (txtMobile.Text != null && txtMobile.Text != "")
                        {
                            // The manual number uses the template the radio button picks, and it
                            // takes a single number. Commas are not split here, so a typed list
                            // fails the length test below and the URL goes out with the bare word
                            // "mob".
                            if (rbwhatsapp.Checked == true)
                            {
                                api = this.ViewState["WhatsappAPI"].ToString();
                            }
                            else
                            {
                                api = this.ViewState["API"].ToString();
                            }
                            MessageMatter = txtMessageBody.Text;
                            // [mob] is filled only for a manual number of exactly 10 characters.
                            if (txtMobile.Text.Length == 10)
                            {
                                // Convert.ToInt64 accepts digits with an optional sign and
                                // surrounding spaces. A ten-character value such as "98765 4321"
                                // throws here and ends the run through the catch.
                                api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text));
                            }
                            // The manual text is sent as typed, so placeholders such as [SNAME]
                            // reach the URL as %5bSNAME%5d. The bracket strip that follows does
                            // not touch them.
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");

                            StringBuilder FullString = new StringBuilder();
                            FullString.AppendFormat(api);

                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)myReq.GetResponse();
                            // No log method is called for the manual number in this mode, unlike
                            // the grid rows above.
                            k = 1;

                        }

                    }
                    else
                    {
                        // In batch mode, cnt counts rows since the last flush and is compared with
                        // MobCount. Batch collects numbers with a trailing comma. Nums holds the
                        // current row's numbers and is reset only when a batch is sent.
                        int cnt = 0;
                        // num counts ticked rows since the last send, as cnt does. The final flush
                        // after each loop uses num together with Batch to decide whether anything
                        // is left.
                        int num = 0;
                        // All three strings start null. String concatenation treats null as empty,
                        // so the first append turns Batch into "n1,".
                        string Nums = null;
                        string Batch = null;
                        string Final = null;

                        // In batch mode the grids are tried in the order grdData, GridView1,
                        // grdDataDefaulter, and GridView2 is tested separately further down. This
                        // order differs from the [SNAME] mode above.
                        if (grdData.Visible == true)
                        {
                            foreach (GridViewRow row in grdData.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGrdDataChild");
                                if (chkStudent.Checked == true)
                                {
                                    // cnt and num go up for every ticked row, even one with no
                                    // usable number. Such rows therefore still count toward the
                                    // batch size.
                                    cnt = cnt + 1;
                                    num = num + 1;
                                    Nums = null;
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    MessageMatter = txtMessageBody.Text;

                                    MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[row.RowIndex].Values[2].ToString());
                                    if (val.Contains("[CLASS]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[row.RowIndex].Values[5].ToString());
                                    }
                                    if (val.Contains("[CSEC]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[row.RowIndex].Values[6].ToString());
                                    }
                                    if (val.Contains("[ADMNO]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[row.RowIndex].Values[3].ToString());
                                    }
                                    if (val.Contains("[DATED]"))
                                    {
                                        MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                                    }

                                    if (chkMTM.Checked == true)
                                    {
                                        // When the second mobile is empty, only the first one is
                                        // used, and only if it has 10 characters.
                                        if (grdData.DataKeys[row.RowIndex].Values[1].ToString() != null && grdData.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                        {
                                            // In this branch the numbers are appended as stored,
                                            // without Convert.ToInt64. Leading zeros are kept, and
                                            // a ten-character value that is not all digits is
                                            // passed on instead of throwing.
                                            if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                            {
                                                // For example, CountryCode "91" with mobiles
                                                // "9876543210" and "9876543211" gives Nums
                                                // "919876543210,9876543211". Only the first number
                                                // carries the prefix.
                                                Nums = CountryCode + grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[row.RowIndex].Values[1].ToString();
                                            }
                                            else if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                            {
                                                Nums = CountryCode + grdData.DataKeys[row.RowIndex].Values[0].ToString();
                                            }
                                            else if (grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                            {
                                                Nums = CountryCode + grdData.DataKeys[row.RowIndex].Values[1].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // When the second mobile is empty, the first goes
                                            // through Convert.ToInt64, unlike the branch above.
                                            // Leading zeros are dropped, and a value that is not
                                            // all digits throws.
                                            if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                            {
                                                Nums = CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[0]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            Nums = CountryCode + Convert.ToInt64(grdData.DataKeys[row.RowIndex].Values[0]);
                                        }
                                    }
                                    // Nums is cleared at the top of each row, so a row without a
                                    // usable number adds nothing and is not logged.
                                    if (Nums != null)
                                    {
                                        // SaveAllSMS receives Nums, which already carries
                                        // CountryCode and may hold two comma-joined numbers. The
                                        // [SNAME] mode logs Values[0] as stored instead.
                                        SaveAllSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, Nums);
                                        SaveWebSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        // Numbers build up as "n1,n2,...," and the trailing comma
                                        // is trimmed when the batch is sent.
                                        Batch = Batch + Nums + ",";
                                    }

                                    // A batch is sent once cnt reaches MobCount. With count 50,
                                    // rows 1 to 50 go in one request. With count 0 or 1, every row
                                    // is sent at once.
                                    if (cnt >= count && Batch !=null)
                                    {
                                        Final = Batch;
                                        // TrimEnd removes every trailing comma. "n1,n2," becomes
                                        // "n1,n2".
                                        Final = Final.TrimEnd(new char[] { ',' });
                                        // The trimmed batch is put into the URL as it is, for
                                        // example "9876543210,9876543211".
                                        api = api.Replace("[mob]", Final);
                                        // A batch carries one text, taken from the last row added.
                                        // Any pupil placeholders in it were filled for that row
                                        // only.
                                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        // api was reloaded from ViewState at the top of this row,
                                        // so [mob] and [msg] are still present to receive the
                                        // batch.
                                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                                        api = api.Replace("[", "");
                                        api = api.Replace("]", "");

                                        StringBuilder FullString = new StringBuilder();
                                        FullString.AppendFormat(api);

                                        ServicePointManager.Expect100Continue = true;
                                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                        HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                        if (response != null) response.Close();
                                        response = (HttpWebResponse)myReq.GetResponse();
                                        // The counters and buffers are reset after every send, so
                                        // the next batch starts empty.
                                        cnt = 0;
                                        num = 0;
                                        Nums = null;
                                        Batch = null;
                                        Final = null;
                                        k = 1;
                                    }
                                }
                            }
                            // This flushes the remaining rows that did not fill a whole batch. For
                            // example, 120 ticked rows with MobCount 50 give two full batches here
                            // and a last batch of 20.
                            if (num > 0 && Batch != null)
                            {
                                // If the last ticked row completed a full batch, num and Batch
                                // were reset, so nothing is sent twice. For example, 100 rows with
                                // MobCount 50 send twice inside the loop and never reach this
                                // block. If num is above 0 but Batch is null, the rows since the
                                // last send had no usable number, and nothing is sent.
                                Final = Batch;
                                Final = Final.TrimEnd(new char[] { ',' });
                                // api here is the template loaded on the last ticked row. It is
                                // still unfilled, because no send has happened since that row.
                                api = api.Replace("[mob]", Final);
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");

                                StringBuilder FullString = new StringBuilder();
                                FullString.AppendFormat(api);

                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                response = (HttpWebResponse)myReq.GetResponse();
                                // SaveHomework runs only after a batch has been sent, not after
                                // each row.
                                SaveHomework();
                                cnt = 0;
                                num = 0;
                                Nums = null;
                                Batch = null;
                                Final = null;
                                // k marks that this flushed response is still unread, so the
                                // shared block at the end shows its body.
                                k = 1;
                            }
                        }
                        else if (GridView1.Visible == true)
                        {
                            // Reached when grdData is hidden. In this grid the text is not
                            // personalised, and only the first mobile is ever used.
                            foreach (GridViewRow row in GridView1.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGridView1Child");
                                if (chkStudent.Checked == true)
                                {
                                    cnt = cnt + 1;
                                    num = num + 1;
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    // Here MessageMatter is not substituted at all. Tokens such as
                                    // [CLASS], [ADMNO] or [DATED] in the typed text reach the
                                    // gateway URL-encoded as %5bCLASS%5d and similar.
                                    MessageMatter = txtMessageBody.Text;
                                    // GridView1 in batch mode uses only the first mobile and
                                    // ignores chkMTM.
                                    if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        Nums = CountryCode + Convert.ToInt64(GridView1.DataKeys[row.RowIndex].Values[0]);
                                        // Logging happens as each number is added, before any
                                        // request. A batch that then fails to send still leaves
                                        // log entries for its rows.
                                        SaveAllSMS(GridView1.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, Nums);
                                        SaveWebSMS(GridView1.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        Batch = Batch + Nums + ",";
                                    }
                                    if (cnt >= count && Batch != null)
                                    {
                                        Final = Batch;
                                        Final = Final.TrimEnd(new char[] { ',' });
                                        api = api.Replace("[mob]", Final);
                                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                                        api = api.Replace("[", "");
                                        api = api.Replace("]", "");

                                        StringBuilder FullString = new StringBuilder();
                                        FullString.AppendFormat(api);

                                        ServicePointManager.Expect100Continue = true;
                                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                        HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                        if (response != null) response.Close();
                                        response = (HttpWebResponse)myReq.GetResponse();
                                        cnt = 0;
                                        num = 0;
                                        Nums = null;
                                        Batch = null;
                                        Final = null;
                                        k = 1;
                                        // In the GridView1 loop, SaveHomework follows each full
                                        // batch but not the final partial flush below.
                                        SaveHomework();
                                    }
                                }
                            }
                            // This flush handles the last partial batch of GridView1, with the
                            // same rules as the grdData flush above.
                            if (num > 0 && Batch != null)
                            {
                                Final = Batch;
                                Final = Final.TrimEnd(new char[] { ',' });
                                api = api.Replace("[mob]", Final);
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");

                                StringBuilder FullString = new StringBuilder();
                                FullString.AppendFormat(api);

                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                response = (HttpWebResponse)myReq.GetResponse();
                                cnt = 0;
                                num = 0;
                                Nums = null;
                                Batch = null;
                                Final = null;
                                k = 1;
                            }
                        }
                        else if (grdDataDefaulter.Visible == true)
                        {
                            // Reached only when grdData and GridView1 are hidden. The number
                            // selection below matches the grdData batch loop.
                            foreach (GridViewRow row in grdDataDefaulter.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                                if (chkStudent.Checked == true)
                                {
                                    cnt = cnt + 1;
                                    num = num + 1;
                                    Nums = null;
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    // In batch mode the defaulter text is not personalised, so
                                    // [TFEE], [FMONTH] and the pupil tokens stay as typed and
                                    // reach the gateway URL-encoded.
                                    MessageMatter = txtMessageBody.Text;

                                    if (chkMTM.Checked == true)
                                    {
                                        if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                        {
                                            if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                            {
                                                // As in grdData, both numbers are appended as
                                                // stored, and only the first carries CountryCode.
                                                Nums = CountryCode + grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString();
                                            }
                                            else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                            {
                                                Nums = CountryCode + grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                                            }
                                            else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                            {
                                                Nums = CountryCode + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString();
                                            }
                                        }
                                        else
                                        {
                                            if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                            {
                                                // Only this path and the one below convert through
                                                // Convert.ToInt64. The two-number path above keeps
                                                // the stored text.
                                                Nums = CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[0]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            Nums = CountryCode + Convert.ToInt64(grdDataDefaulter.DataKeys[row.RowIndex].Values[0]);
                                        }
                                    }
                                    if (Nums != null)
                                    {
                                        // Defaulter rows in batch mode write only the web log,
                                        // keyed by admission number.
                                        SaveWebSMS(grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        Batch = Batch + Nums + ",";
                                    }
                                    // A full batch of defaulters is sent without calling
                                    // SaveHomework. Only the final partial flush below calls it.
                                    if (cnt >= count && Batch != null)
                                    {
                                        Final = Batch;
                                        Final = Final.TrimEnd(new char[] { ',' });
                                        api = api.Replace("[mob]", Final);
                                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                                        api = api.Replace("[", "");
                                        api = api.Replace("]", "");

                                        StringBuilder FullString = new StringBuilder();
                                        FullString.AppendFormat(api);

                                        ServicePointManager.Expect100Continue = true;
                                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                        HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                        if (response != null) response.Close();
                                        response = (HttpWebResponse)myReq.GetResponse();
                                        cnt = 0;
                                        num = 0;
                                        Nums = null;
                                        Batch = null;
                                        Final = null;
                                        k = 1;
                                    }
                                }
                            }
                            // This sends whatever defaulter numbers remain after the last full
                            // batch.
                            if (num > 0 && Batch != null)
                            {
                                Final = Batch;
                                Final = Final.TrimEnd(new char[] { ',' });
                                api = api.Replace("[mob]", Final);
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");

                                StringBuilder FullString = new StringBuilder();
                                FullString.AppendFormat(api);

                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                response = (HttpWebResponse)myReq.GetResponse();
                                cnt = 0;
                                num = 0;
                                Nums = null;
                                Batch = null;
                                Final = null;
                                k = 1;
                                // SaveHomework runs after the defaulter flush, and only when that
                                // flush actually sent something.
                                SaveHomework();
                            }
                        }

                        // This is a separate if, not an else-if. GridView2 is therefore also sent
                        // to when one of the grids above was visible and handled first.
                        if (GridView2.Visible == true)
                        {
                            // cnt, num and Batch are shared with the branch above. A flush there
                            // resets them, but ticked rows without numbers at the end of that grid
                            // still count toward the first GridView2 batch. Two partial batches
                            // can therefore go out, one per grid.
                            foreach (GridViewRow row in GridView2.Rows)
                            {
                                CheckBox chkStudent = (CheckBox)row.FindControl("chkGridView2Child");
                                if (chkStudent.Checked == true)
                                {
                                    cnt = cnt + 1;
                                    num = num + 1;
                                    Nums = null;
                                    if (rbwhatsapp.Checked == true)
                                    {
                                        api = this.ViewState["WhatsappAPI"].ToString();
                                    }
                                    else
                                    {
                                        api = this.ViewState["API"].ToString();
                                    }
                                    // As in GridView1 and the defaulter grid, the batch text here
                                    // is the typed text with no substitution.
                                    MessageMatter = txtMessageBody.Text;
                                    if (chkMTM.Checked == true)
                                    {
                                        if (GridView2.DataKeys[row.RowIndex].Values[1].ToString() != null && GridView2.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                        {
                                            if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                            {
                                                Nums = CountryCode + GridView2.DataKeys[row.RowIndex].Values[0].ToString() + "," + GridView2.DataKeys[row.RowIndex].Values[1].ToString();
                                            }
                                            else if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                            {
                                                Nums = CountryCode + GridView2.DataKeys[row.RowIndex].Values[0].ToString();
                                            }
                                            else if (GridView2.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                            {
                                                Nums = CountryCode + GridView2.DataKeys[row.RowIndex].Values[1].ToString();
                                            }
                                        }
                                        else
                                        {
                                            if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                            {
                                                Nums = CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[0]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (GridView2.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                        {
                                            Nums = CountryCode + Convert.ToInt64(GridView2.DataKeys[row.RowIndex].Values[0]);
                                        }
                                    }
                                    if (Nums != null)
                                    {
                                        // Both logs are written as each number is added, before
                                        // any request. The order of the two calls is the reverse
                                        // of grdData's.
                                        SaveWebSMS(GridView2.DataKeys[row.RowIndex].Values[3].ToString(), System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        SaveAllSMS(GridView2.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, Nums);
                                        Batch = Batch + Nums + ",";
                                    }
                                    if (cnt >= count && Batch != null)
                                    {
                                        Final = Batch;
                                        Final = Final.TrimEnd(new char[] { ',' });
                                        api = api.Replace("[mob]", Final);
                                        api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                                        api = api.Replace("[", "");
                                        api = api.Replace("]", "");

                                        StringBuilder FullString = new StringBuilder();
                                        FullString.AppendFormat(api);

                                        ServicePointManager.Expect100Continue = true;
                                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                        HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                        if (response != null) response.Close();
                                        response = (HttpWebResponse)myReq.GetResponse();
                                        cnt = 0;
                                        num = 0;
                                        Nums = null;
                                        Batch = null;
                                        Final = null;
                                        k = 1;
                                        SaveHomework();
                                    }
                                }
                            }
                            // The GridView2 flush calls SaveHomework before resetting the
                            // counters, and the full-batch path above calls it too.
                            if (num > 0 && Batch != null)
                            {
                                Final = Batch;
                                Final = Final.TrimEnd(new char[] { ',' });
                                api = api.Replace("[mob]", Final);
                                api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                                api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                                api = api.Replace("[img]", ImgUrl.Value.ToString());
                                api = api.Replace("[", "");
                                api = api.Replace("]", "");

                                StringBuilder FullString = new StringBuilder();
                                FullString.AppendFormat(api);

                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                                if (response != null) response.Close();
                                response = (HttpWebResponse)myReq.GetResponse();
                                SaveHomework();
                                cnt = 0;
                                num = 0;
                                Nums = null;
                                Batch = null;
                                Final = null;
                                k = 1;
                            }
                        }
                        else if (txtMobile.Text != null && txtMobile.Text != "" && this.ddlTemplate.SelectedValue == "True")
                        {
                            // This branch runs only when GridView2 is hidden, a number is typed
                            // and the selected value of ddlTemplate is the text "True".
                            if (rbwhatsapp.Checked == true)
                            {
                                api = this.ViewState["WhatsappAPI"].ToString();
                            }
                            else
                            {
                                api = this.ViewState["API"].ToString();
                            }

                            // api is reassigned from the SMS key here, after the radio-button
                            // choice above.
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            // There is no length check here. A typed list such as
                            // "9876543210,9876543211" throws FormatException in Convert.ToInt64
                            // and ends the run through the catch.
                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text));
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");
                            StringBuilder FullString = new StringBuilder();
                            FullString.AppendFormat(api);

                            string trims = api;
                            trims = trims.Replace("[", " ");
                            api = trims;
                            trims = api.Replace("]", " ");
                            api = trims;

                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)myReq.GetResponse();
                            k = 1;

                            // The Content-Length header is read but not used. The body is what
                            // goes into txtResponse.
                            string headers = response.GetResponseHeader("Content-Length");
                            // The reader decodes the body with the StreamReader default encoding,
                            // which is UTF-8 unless a byte-order mark says otherwise.
                            StreamReader newStreamReader = new StreamReader(response.GetResponseStream());
                            txtResponse.Text = "Response : " + newStreamReader.ReadToEnd().Trim();
                            response.Close();
                            // k goes back to 0 because this response has been read and closed
                            // already. The shared block at the end therefore skips it instead of
                            // reading it a second time.
                            k = 0;
                        }

                        // A typed number is sent here whenever it is non-empty, unless the template
                        // branch above sent it. Any 10-digit format is not checked before
                        // Convert.ToInt64.
                        if (txtMobile.Text != null && txtMobile.Text != "" && (GridView2.Visible == true || this.ddlTemplate.SelectedValue != "True"))
                        {
                            // Unlike the template branch, this path keeps the template the radio
                            // button picked.
                            if (rbwhatsapp.Checked == true)
                            {
                                api = this.ViewState["WhatsappAPI"].ToString();
                            }
                            else
                            {
                                api = this.ViewState["API"].ToString();
                            }
                            MessageMatter = txtMessageBody.Text;
                            // For example, CountryCode "91" and a typed "09876543210" give
                            // "919876543210", since Convert.ToInt64 drops the leading zero
                            // whatever the length.
                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text));
                            api = api.Replace("[msg]", System.Web.HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");
                            StringBuilder FullString = new StringBuilder();
                            FullString.AppendFormat(api);

                            string trims = api;
                            trims = trims.Replace("[", " ");
                            api = trims;
                            trims = api.Replace("]", " ");
                            api = trims;

                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(api);
                            if (response != null) response.Close();
                            response = (HttpWebResponse)myReq.GetResponse();
                            // k marks the manual reply as unread, so the shared block below shows
                            // it in place of any grid reply.
                            k = 1;

                        }

                    }


                    // Only the last response is read. Earlier responses from the same run are not
                    // shown.
                    if (k == 1)
                    {
                        string headers = response.GetResponseHeader("Content-Length");
                        // The body is read once, to its end. The reply is not checked or parsed,
                        // and it is shown as the gateway sent it.
                        StreamReader newStreamReader = new StreamReader(response.GetResponseStream());

                        // Trim removes whitespace and line breaks at both ends of the reply before
                        // the fixed prefix is added.
                        txtResponse.Text = "Response : " + newStreamReader.ReadToEnd().Trim();
                        // Closing the response releases the connection back to the pool for later
                        // requests.
                        response.Close();
                    }
                    // k is reset so that a later call starts without a leftover success flag.
                    k = 0;

                }
                else
                {
                    // This message is shown when the message text is empty, and nothing is sent.
                    ShowMessage("Please write a message to send OR Select a template");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad number format, a missing ViewState key or a gateway
                // error, ends the run here. Requests already made before the failure stay sent,
                // and only the exception message is shown.
                txtResponse.Text = ex.Message;
            }
        }

}
