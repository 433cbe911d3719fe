using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

public class Inventory_DueAdvance : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// ScriptManager1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    /// <summary>
    /// UpdateProgress2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    
    /// <summary>
    /// lblPageName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblPageName;
    
    /// <summary>
    /// lblID control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblID;
    
    /// <summary>
    /// txtSearch control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    
    /// <summary>
    /// ImgSearch control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton ImgSearch;
    
    /// <summary>
    /// rbDueAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbDueAmount;
    
    /// <summary>
    /// rbAdvAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbAdvAmount;
    
    /// <summary>
    /// lblErrorMsg control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    
    /// <summary>
    /// grdDueAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView grdDueAmount;
    
    /// <summary>
    /// grdAdvAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView grdAdvAmount;
    
    /// <summary>
    /// lblRecordCount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    
    /// <summary>
    /// imgPrev control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton imgPrev;
    
    /// <summary>
    /// imgNext control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton imgNext;
    
    /// <summary>
    /// txtPageNo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    
    /// <summary>
    /// btnGo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnGo;
    
    /// <summary>
    /// AllContent control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    
    /// <summary>
    /// lblContentMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    
    /// <summary>
    /// imgClose control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton imgClose;
    
    /// <summary>
    /// lblName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblName;
    
    /// <summary>
    /// txtName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtName;
    
    /// <summary>
    /// lblBillNo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblBillNo;
    
    /// <summary>
    /// txtBillNo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtBillNo;
    
    /// <summary>
    /// lblSaleDate control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblSaleDate;
    
    /// <summary>
    /// txtSaleDate control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtSaleDate;
    
    /// <summary>
    /// lblSaleAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblSaleAmount;
    
    /// <summary>
    /// txtSaleAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtSaleAmount;
    
    /// <summary>
    /// lblDueAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblDueAmount;
    
    /// <summary>
    /// txtDueAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtDueAmount;
    
    /// <summary>
    /// lblAdvAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblAdvAmount;
    
    /// <summary>
    /// txtAdvAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtAdvAmount;
    
    /// <summary>
    /// lblPaidAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblPaidAmount;
    
    /// <summary>
    /// txtPaidAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtPaidAmount;
    
    /// <summary>
    /// lblAdvPaidAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblAdvPaidAmount;
    
    /// <summary>
    /// txtAdvPaidAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtAdvPaidAmount;
    
    /// <summary>
    /// lblAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblAmount;
    
    /// <summary>
    /// txtAmount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtAmount;
    
    /// <summary>
    /// lblMsg control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>
    /// btnSave control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    /// btnReset control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnReset;
    
    /// <summary>
    /// light control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    
    /// <summary>
    /// fade control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    
    /// <summary>
    /// UpdatePanel1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected new global::System.Web.HttpApplication ApplicationInstance {
        get {
            return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
        if (!IsPostBack) {
            this.ViewState["PageNumber"] = 1;
            DueAmountGridBind();
            AllContent.Visible = false;

            if (Session["UserType"].ToString().ToUpper() == "ADMIN") // Admin
            {
                AllContent.Visible = true;
                this.ViewState["UADD"] = "True";
            }
            else if (Session["UserType"].ToString().ToUpper() == "USER") // CompanyUser
            {
                CheckPermission();
                if (this.ViewState["UVIEW"].ToString().ToUpper() == "TRUE") {
                    AllContent.Visible = true;
                }
            }
        }

    }
    public void CheckPermission() {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

        DataTable dtb2 = new DataTable();
        System.Collections.Hashtable htb2 = new System.Collections.Hashtable();
        htb2.Add("Identity", "CheckPermission");
        htb2.Add("Username", Session["Username"]);
        htb2.Add("Password", Session["Password"]);
        htb2.Add("Menuname", "InventoryDueAdvance");
        dtb2 = ws.GetTable("USP_login", htb2);
        if (dtb2.Rows.Count > 0) {

            this.ViewState["UADD"] = dtb2.Rows[0]["UADD"].ToString();
            this.ViewState["UDELETE"] = dtb2.Rows[0]["UDELETE"].ToString();
            this.ViewState["UEDIT"] = dtb2.Rows[0]["UEDIT"].ToString();
            this.ViewState["UPRINT"] = dtb2.Rows[0]["UPRINT"].ToString();
            this.ViewState["UVIEW"] = dtb2.Rows[0]["UVIEW"].ToString();
        }
        else {
            this.ViewState["UADD"] = "False";
            this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False";
            this.ViewState["UPRINT"] = "False";
            this.ViewState["UVIEW"] = "False";
        }
        ws = null;
        htb2 = null;
        dtb2 = null;
    }
    public void DueAmountGridBind() {
        try {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridDueAmount");           
            ht.Add("FY", Session["FY"].ToString());
            if (txtSearch.Text != "" && txtSearch.Text != null) {
                ht.Add("Search", txtSearch.Text.Trim());
            }
            else {
                ht.Add("search", txtSearch.Text.Trim());
            }
            if (txtPageNo.Text != null && txtPageNo.Text != "" && txtPageNo.Text != string.Empty && txtPageNo.Text != "0") {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
                
            }
            else {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dt = ws.GetTable("USP_stkSale", ht);
            if (dt.Rows.Count > 0) {
                grdDueAmount.DataSource = dt;
                grdDueAmount.DataBind();
                lblRecordCount.Text = dt.Rows[0]["Count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["Count"].ToString();
                
            }
            else {
                grdDueAmount.DataSource = null;
                grdDueAmount.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = "0";
            }
            ws = null;
            dt = null;
            ht = null;
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e) {
        try {
            lblErrorMsg.Text = string.Empty;
            lblErrorMsg.Style.Add("Display", "None");
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1) {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) - 1);
                if (rbDueAmount.Checked) {
                    DueAmountGridBind();
                }
                else {
                    AdvAmountGridBind();
                }
            }
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e) {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");

        try {
            txtPageNo.Text = string.Empty;
            double recordsPerPage = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10) {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                if (rbDueAmount.Checked) {
                    DueAmountGridBind();
                }
                else {
                    AdvAmountGridBind();
                }
            }
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void btnGo_Click(object sender, EventArgs e) {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        try {
            if (txtPageNo.Text != "" && txtPageNo.Text != null && txtPageNo.Text != "0" && txtPageNo.Text != string.Empty) {
                double pages = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text)) {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    if (rbDueAmount.Checked) {
                        DueAmountGridBind();
                    }
                    else {
                        AdvAmountGridBind();
                    }
                }
            }
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e) {
        this.ViewState["PageNumber"] = 1;
        if (rbDueAmount.Checked) {
            DueAmountGridBind();
        }
        else {
            AdvAmountGridBind();
        }
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
    }
    protected void rbDueAmount_CheckedChanged(object sender, EventArgs e) {
        DueAmountGridBind();
        grdDueAmount.Visible = true;
        grdAdvAmount.Visible = false;
        txtSearch.Text = string.Empty;
       txtAdvAmount.Text= "0";
    }
    protected void rbAdvAmount_CheckedChanged(object sender, EventArgs e) {
        AdvAmountGridBind();
        grdDueAmount.Visible = false;
        grdAdvAmount.Visible = true;
        txtSearch.Text = string.Empty;
        txtDueAmount.Text= "0";
    }
    public void AdvAmountGridBind() {
        try {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridAdvAmount");
            ht.Add("FY", Session["FY"]);
            if (txtSearch.Text != "" && txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "0") {
                ht.Add("Search", txtSearch.Text.Trim());
            }
            else {
                ht.Add("Search", txtSearch.Text.Trim());
            }
            if (txtPageNo.Text != null && txtPageNo.Text != "" && txtPageNo.Text != string.Empty && txtPageNo.Text != "0") {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
                
            }
            else {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dt = ws.GetTable("USP_stkSale", ht);
            if (dt.Rows.Count > 0) {
                grdAdvAmount.DataSource = dt;
                grdAdvAmount.DataBind();
                lblRecordCount.Text = dt.Rows[0]["Count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["Count"].ToString();
            }
            else {
                grdAdvAmount.DataSource = null;
                grdAdvAmount.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = "0";
            }
            ws = null;
            dt = null;
            ht = null;
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void grdDueAmount_RowCommand(object sender, GridViewCommandEventArgs e) {
        if (e.CommandName == "Edits") {
            try {
                lblMsg.Style.Add("display", "none");
                lblDueAmount.Visible = true;
                lblPaidAmount.Visible = true;
                txtPaidAmount.Visible = true;
                txtDueAmount.Visible = true;
                lblAdvAmount.Visible = false;
                txtAdvAmount.Visible = false;
                lblAdvPaidAmount.Visible = false;
                txtAdvPaidAmount.Visible = false;

                txtPaidAmount.Text = "0";
                txtAmount.Text = "0";
                string Id = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                Session["DueID"] = Id;
                DueAmountDetail(Convert.ToInt32(Id));
            }
            catch (Exception ex) {
                Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }

        else if (e.CommandName == "Deletes") {
            try {
                string id = e.CommandArgument.ToString();
                Session["DueDID"] = id;
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                System.Collections.Hashtable htb4 = new System.Collections.Hashtable();
                htb4.Add("Identity", "InvDueDelete");
                htb4.Add("ID", Session["DueDID"]);
                int vl;
                vl = ws.GetExecuteQuery("USP_stkSale", htb4);
                if (vl > 0) {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Data Deleted Successfully!!..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                ws = null;           
                htb4 = null;
                DueAmountGridBind();
            }
            catch (Exception ex) {
                Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }

    }
    protected void DueAmountDetail(int id) {
        try {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
           System.Collections.Hashtable ht = new System.Collections.Hashtable();          
            DataTable dt = new DataTable();
            ht.Add("Identity", "ShowDueAmount");
            ht.Add("ID",Session["DueID"]);
            ht.Add("FY", Session["FY"]);
            dt = ws.GetTable("USP_stkSale", ht);
            if (dt.Rows.Count > 0)
            {
                txtName.Text = dt.Rows[0]["PersonName"].ToString();
                txtBillNo.Text = dt.Rows[0]["SaleBillNo"].ToString();
                txtSaleDate.Text = dt.Rows[0]["SaleDate"].ToString();
                txtSaleAmount.Text = dt.Rows[0]["SaleAmount"].ToString();               
                txtDueAmount.Text = dt.Rows[0]["DueAmount"].ToString();
            }           
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e) {
        try {
            light.Style.Add("display", "none");
            fade.Style.Add("display", "none");
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
    protected void btnSave_Click(object sender, EventArgs e) {
        if (txtDueAmount.Visible) {
            try {
                 WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                 System.Collections.Hashtable ht;
                int vl;               
                ht = new System.Collections.Hashtable();
                ht.Add("Identity", "ReceiveInvDueAmount");
                ht.Add("DueAmount", txtAmount.Text.Trim());
                ht.Add("ID", Session["DueID"]);
                vl = ws.GetExecuteQuery("USP_stkSale", ht);
                if (vl > 0) {
                    lblMsg.Style.Add("display", "Block");
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Recieved!!..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                DueAmountGridBind();            
                ws = null;
                ht = null;
            }
            catch (Exception ex) {
                Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }
        else {
            try {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                System.Collections.Hashtable ht;
                int vl;               
                ht = new System.Collections.Hashtable();
                ht.Add("Identity", "PayAdvAmount");
                ht.Add("AdvAmount", txtAmount.Text.Trim());
                ht.Add("ID", Session["AdvId"]);
                vl = ws.GetExecuteQuery("USP_stkSale", ht);
                if (vl > 0) {
                    lblMsg.Style.Add("display", "Block");
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Paid Successfully!!..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                ht = null;
                ws = null;
                AdvAmountGridBind();
            }
            catch (Exception ex) {
                Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }

    }
    protected void grdAdvAmount_RowCommand(object sender, GridViewCommandEventArgs e) {
        if (e.CommandName == "Edits") {
            lblMsg.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblDueAmount.Visible = false;
            txtDueAmount.Visible = false;
            lblPaidAmount.Visible = false;
            txtPaidAmount.Visible = false;
            lblAdvAmount.Visible = true;
            txtAdvAmount.Visible = true;
            lblAdvPaidAmount.Visible = true;
            txtAdvPaidAmount.Visible = true;
            txtAdvAmount.Text = "0";
            txtAdvPaidAmount.Text = "0";
            string Id = e.CommandArgument.ToString();
            Session["AdvId"] = Id;
            AdvanceAmountDetails(Convert.ToInt32(Id));
        }
        else if (e.CommandName == "Deletes") {
            try {
                string id = e.CommandArgument.ToString();
                System.Collections.Hashtable ht;
                int vl;
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                ht = new System.Collections.Hashtable();
                ht.Add("ID", id);
                ht.Add("Identity", "IndAdvDelete");
                vl = ws.GetExecuteQuery("USP_stkSale", ht);
                if (vl > 0) {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Data Deleted Successfully!!..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                ws = null;
                ht = null;
                AdvAmountGridBind();
            }
            catch (Exception ex) {
                Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }
    }
    protected void AdvanceAmountDetails(int Id) {
        try {
            txtAmount.Text = "0";
            txtPaidAmount.Text = "0";
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "ShowAdvAmount");
            ht.Add("ID",Session["AdvId"]);
            ht.Add("FY", Session["FY"]);
            dt = ws.GetTable("USP_stkSale", ht);
            if (dt.Rows.Count > 0)
            {
                txtName.Text = dt.Rows[0]["PersonName"].ToString();
                txtBillNo.Text = dt.Rows[0]["SaleBillNo"].ToString();
                txtSaleDate.Text = dt.Rows[0]["SaleDate"].ToString();
                txtSaleAmount.Text = dt.Rows[0]["SaleAmount"].ToString();
                txtAdvAmount.Text = dt.Rows[0]["AdvAmount"].ToString();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex) {
            Response.Write("<script>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
        }
    }
}
