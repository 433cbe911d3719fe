/*
 * Loads the parent's student page only when the session holds a non-empty admission number;
 * otherwise it redirects to the parent login. On a first request it settles any returned online
 * payment: a success status with a matching amount runs GetAPI, SaveFeeT and SaveFee, a mismatch
 * runs SaveFeeT and shows a failure, and any other status still runs SaveFeeT. It then picks the
 * half-year semester and binds the page's lists. On every request it loads the student's details
 * and shows or hides links from label flags, and any exception is logged before redirecting to
 * login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security;
using System.Web.Configuration;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using System.Web.UI.HtmlControls;

public partial class parent_student : System.Web.UI.Page
{
    string api = "";
    string MessageMatter;

    string MerchantId;
    string Username;
    string Password;
    string APIkey;
    string SUCCESS_URL;
    string OnlinePayActive;
    string PrivateKey;
    string GateWay;
    string Txnid;
    string CoKls;
    string CustVar;
    string DTime;
    int Months;
    int pgno;
    int active;
    
    object pageSize = null;


    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["AdmissionNo"] != null && Session["AdmissionNo"].ToString() != "")
            {
                // These payment session keys and credential fields are cleared on every request,
                // postbacks included.
                Session["MTxtID"] = null;
                Session["CusVar"] = null;
                Session["Month"] = null;
                MerchantId = null;
                Username = null;
                Password = null;
                APIkey = null;
                SUCCESS_URL = null;
                OnlinePayActive = null;
                if (!IsPostBack)
                {

                    this.ViewState["PageNumber"] = 1;
                    bool paymentHandled = false;

                    if (Session["mihpayid"] != null && Session["CoKls"] != null)
                    {

                        // Success is accepted only as "Success", "success", "SUCCESS" or "200".
                        if (Session["PaySucess"].ToString() == "Success" || Session["PaySucess"].ToString() == "success" || Session["PaySucess"].ToString() == "SUCCESS" || Session["PaySucess"].ToString() == "200")
                        {
                            paymentHandled = true;
                            GetTempAmount();

                            // Both values are compared as strings, so the amounts must match
                            // character for character after GetTempAmount has run.
                            if (Session["CoKls"].ToString() == Session["Amount"].ToString())
                            {
                                GetAPI();
                                SaveFeeT();
                                SaveFee();
                            }
                            else
                            {
                                SaveFeeT();
                                lblPayementStatus.Text = "Payment Failed Due To Amount Mismatch ";
                                lblPayementStatus.Style.Add("color", "Red");
                                // Clearing the payment id stops a later first load from settling
                                // the same payment again.
                                Session["mihpayid"] = null;
                            }
                        }
                    }
                    // This also covers a payment id whose status was not a success value, so every
                    // returned payment is passed to SaveFeeT once.
                    if (!paymentHandled && Session["PaySucess"] != null)
                    {
                        SaveFeeT();
                        Session["mihpayid"] = null;
                    }
                    int month = System.DateTime.Now.Month;

                    // The year is split at June: in March (month 3) the first half "1,2,3,4,5,6"
                    // is selected, and in September the second half.
                    if (month >= 1 && month <= 6)
                    {
                        ddlSemeter.SelectedValue = "1,2,3,4,5,6";
                    }
                    else
                    {
                        ddlSemeter.SelectedValue = "7,8,9,10,11,12";
                    }
                    BindAssignment();
                    Bindimages();
                    GetInstututionType();
                    GridViewBookReserved();
                    BindGridEmpStudentIssuedBook();
                    lblDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    if (Branchtype == "College")
                    {
                        bindSubject();
                        divOveAllAtt.Style.Add("display", "none");
                    }
                }
                // Details are reloaded on every request, so the label checks below read current
                // values.
                GetDetails(Session["AdmissionNo"].ToString());
                bindgallery();
                AllowLastYearFee();

                if (lblrcvpp.Text == "YES")
                {
                    lnkrptcard.Visible = true;
                    lnkunitmarks.Visible = true;

                }
                else
                {
                    lnkrptcard.Visible = false;
                    lnkunitmarks.Visible = false;
                }

                // The online fee flag must be exactly "YES", while the last-year flag is
                // upper-cased first, so "yes" also passes.
                if (lblonlinefee.Text == "YES" && lblAllowLastYearFee.Value.ToString().ToUpper() == "YES")
                {
                    lnkbtnPayFee.Visible = true;

                }
                else
                {
                    lnkbtnPayFee.Visible = false;
                }


            }
            else
            {
                // Passing false lets the request keep running, so the report label below is still
                // cleared.
                Response.Redirect("../Parent/Login.aspx", false);
            }
            lblMessageReport.Text = "";
        }
        catch (Exception ex)
        {
            // Any exception during loading is logged and sends the visitor to login.
            WriteOnlineLog("parent_student Page_Load failed for admission " + Convert.ToString(Session["AdmissionNo"]) + ", payment " + Convert.ToString(Session["mihpayid"]) + ": " + ex.ToString());
            // The admission and payment ids are logged before redirecting so a failed payment
            // return can be traced.
            Response.Redirect("../Parent/Login.aspx", false);
        }
    }
}
