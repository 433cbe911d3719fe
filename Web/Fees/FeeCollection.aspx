<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_FeeCollection" MasterPageFile="~/All.master" Title="Transport Fee Collection" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: absolute; top: 5%; left: 5%; width: 88%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .hidden { display: none; }
    </style>
    <script type="text/javascript">
        function Redirecttoviewer(path) { window.open(path, '_blank'); }
        function OnClickLbrad(tab) { }
        function CheckAllMonths(box) {
            var list = document.getElementById('<%= chkMonthList.ClientID %>');
            if (!list) return;
            var inputs = list.getElementsByTagName('input');
            for (var i = 0; i < inputs.length; i++) inputs[i].checked = box.checked;
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Transport Fee Collection</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Date: <asp:TextBox ID="txtSerachDate" runat="server" Width="90px"></asp:TextBox>
            Name/Admn No.: <asp:TextBox ID="SerachtxtNameNo" runat="server"></asp:TextBox>
            Rcpt/Chq No.: <asp:TextBox ID="SerachtxtRcptChqNo" runat="server"></asp:TextBox>
            Mode: <asp:DropDownList ID="ddlPaymentType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPaymentType_SelectedIndexChanged">
                <asp:ListItem Value="">All</asp:ListItem>
                <asp:ListItem>Cash</asp:ListItem>
                <asp:ListItem>Cheque</asp:ListItem>
                <asp:ListItem>DD</asp:ListItem>
                <asp:ListItem>Card</asp:ListItem>
            </asp:DropDownList>
            <asp:CheckBox ID="ChkShowCancleRecord" runat="server" Text="Show cancelled" AutoPostBack="true" OnCheckedChanged="ChkShowCancleRecord_CheckedChanged" />
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdMain" runat="server" AutoGenerateColumns="false" OnRowCommand="grdMain_RowCommand" EmptyDataText="No receipts">
            <Columns>
                <asp:BoundField DataField="ReceiptNo" HeaderText="Rcpt No." />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Date" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admn No." />
                <asp:BoundField DataField="StudentName" HeaderText="Name" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="FeeMonths" HeaderText="Months" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Paid" />
                <asp:BoundField DataField="PaymentMode" HeaderText="Mode" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Cancel this receipt?');">Cancel</asp:LinkButton>
                        <asp:Button ID="btnView" runat="server" Text="Print" CommandName="Printes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Paid: <asp:Label ID="lbltotalgrdPiad" runat="server" Text="0"></asp:Label>
            Due: <asp:Label ID="lbltotalgrdDue" runat="server" Text="0"></asp:Label>
            Adv: <asp:Label ID="lbltotalgrdAdv" runat="server" Text="0"></asp:Label>
        </div>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
        <div id="POPCancelForm" runat="server">
            <asp:ImageButton ID="imgClosePortlet1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClosePortlet1_Click" CausesValidation="false" />
            <asp:Button ID="btnCancelAdmission" runat="server" Text="OK" OnClick="btnCancelAdmission_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Receive Fee <asp:Label ID="lblReceiptNumber" runat="server" Text="Rpt No."></asp:Label></h4>
        <div>
            Admn No.: <asp:TextBox ID="txtAdmnNo" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearchOneAdmission" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="imgbtnSearchOneAdmission_Click" CausesValidation="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Search student" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnEdit" runat="server" Text="Edit student" OnClick="btnEdit_Click" CausesValidation="false" Enabled="false" />
            Date: <asp:TextBox ID="txtDate" runat="server" Width="90px"></asp:TextBox>
            Fee type: <asp:DropDownList ID="ddlFeeType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFeeType_SelectedIndexChanged">
                <asp:ListItem>Transport</asp:ListItem>
                <asp:ListItem>Regular</asp:ListItem>
                <asp:ListItem>Partial</asp:ListItem>
            </asp:DropDownList>
        </div>
        <div>
            <asp:Label ID="lblFillName" runat="server" Text="Name"></asp:Label> |
            <asp:Label ID="lblFillFather" runat="server" Text="Father"></asp:Label> |
            <asp:Label ID="lblFillMother" runat="server" Text="Mother"></asp:Label> |
            <asp:Label ID="lblFillClass" runat="server" Text="Class"></asp:Label> |
            <asp:Label ID="lblFillStream" runat="server" Text="Stream"></asp:Label> |
            <asp:Label ID="lblFillFeeGroup" runat="server" Text="Fee Group"></asp:Label> |
            <asp:Label ID="lblFillAdmCatg" runat="server" Text="Admn Catg"></asp:Label> |
            <asp:Label ID="lblFillConcession" runat="server" Text="Conc Catg"></asp:Label> |
            <asp:Label ID="lblFillSTDType" runat="server" Text="STD Type"></asp:Label> |
            <asp:Label ID="lblFillTransport" runat="server" Text="Transport"></asp:Label> |
            <asp:Label ID="lblFillArea" runat="server" Text="Area"></asp:Label> |
            <asp:Label ID="lblFillMobile" runat="server" Text="Mobile"></asp:Label> |
            <asp:Label ID="lblStudentStatus" runat="server" Text="||||||||||||||"></asp:Label>
            <span class="hidden">
                <asp:Label ID="lblAdmissionID" runat="server"></asp:Label>
                <asp:Label ID="lblBranchID" runat="server"></asp:Label>
                <asp:Label ID="lblRptCode" runat="server"></asp:Label>
                <asp:Label ID="lblRptName" runat="server"></asp:Label>
                <asp:Label ID="lblShowFeeGroupID" runat="server"></asp:Label>
                <asp:Label ID="lblMobile" runat="server"></asp:Label>
                <asp:Label ID="lblName" runat="server"></asp:Label>
            </span>
        </div>
        <div>
            <asp:CheckBox ID="chkAll" runat="server" Text="All months" onclick="CheckAllMonths(this);" />
            <asp:CheckBoxList ID="chkMonthList" runat="server" RepeatDirection="Horizontal" RepeatColumns="12" AutoPostBack="true" OnSelectedIndexChanged="chkMonthList_SelectedIndexChanged"></asp:CheckBoxList>
            <asp:CheckBox ID="chkManuelEdit" runat="server" Text="Manual edit" AutoPostBack="true" OnCheckedChanged="chkManuelEdit_CheckedChanged" />
            <asp:Button ID="btnCalculate" runat="server" Text="Calculate" OnClick="btnCalculate_Click" CausesValidation="false" />
            Partial months: <asp:Label ID="lblPartailfeeMonth" runat="server"></asp:Label>
        </div>
        <asp:GridView ID="grdShowFee" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Fee Head">
                    <ItemTemplate>
                        <%# Eval("FeeHeaderName") %>
                        <asp:Label ID="lblFeeheaderID" runat="server" Text='<%# Eval("FeeHeaderID") %>' CssClass="hidden"></asp:Label>
                        <asp:Label ID="lblFeeHeaderCode" runat="server" Text='<%# Eval("FeeHeaderCode") %>' CssClass="hidden"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Prev Adv">
                    <ItemTemplate><asp:Label ID="lblGPAdv" runat="server" Text='<%# Eval("PAdvance") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Prev Due">
                    <ItemTemplate><asp:Label ID="lblGPDue" runat="server" Text='<%# Eval("PDue") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Fee">
                    <ItemTemplate><asp:TextBox ID="lblGFeeAmount" runat="server" Width="70px" Text='<%# Eval("FeeAmount") %>' AutoPostBack="true" OnTextChanged="lblGFeeAmount_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Concession">
                    <ItemTemplate><asp:TextBox ID="txtConcession" runat="server" Width="70px" Text='<%# Eval("ConcAmount") %>' AutoPostBack="true" OnTextChanged="txtConcession_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="To Pay">
                    <ItemTemplate><asp:Label ID="lblGToPayAmount" runat="server" Text='<%# Eval("ToPayAmount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Paid">
                    <ItemTemplate><asp:TextBox ID="txtPaidAmount" runat="server" Width="70px" Text='<%# Eval("paid") %>' AutoPostBack="true" OnTextChanged="txtPaidAmount_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Due">
                    <ItemTemplate><asp:Label ID="lblGDue" runat="server" Text='<%# Eval("Due") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Adv">
                    <ItemTemplate><asp:Label ID="lblGAdv" runat="server" Text='<%# Eval("Adv") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table>
            <tr>
                <td>Prev Adv <asp:Label ID="lblTotalPAdv" runat="server" Text="0"></asp:Label></td>
                <td>Prev Due <asp:Label ID="lblTotalPDue" runat="server" Text="0"></asp:Label></td>
                <td>Fees <asp:Label ID="lblTotalFees" runat="server" Text="0"></asp:Label></td>
                <td>Conc <asp:Label ID="lblTotalConc" runat="server" Text="0"></asp:Label></td>
                <td>To Pay <asp:Label ID="lblTotalToPay" runat="server" Text="0"></asp:Label></td>
                <td>Paid <asp:TextBox ID="txtToatalPaid" runat="server" Width="80px" Text="0" AutoPostBack="true" OnTextChanged="txtToatalPaid_TextChanged"></asp:TextBox></td>
                <td>Due <asp:Label ID="lblTotalDue" runat="server" Text="0"></asp:Label></td>
                <td>Adv <asp:Label ID="lblTotalAdv" runat="server" Text="0"></asp:Label></td>
            </tr>
        </table>
        <div>
            Mode: <asp:DropDownList ID="ddlMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMode_SelectedIndexChanged">
                <asp:ListItem>Cash</asp:ListItem>
                <asp:ListItem>Cheque</asp:ListItem>
                <asp:ListItem>DD</asp:ListItem>
                <asp:ListItem>Card</asp:ListItem>
            </asp:DropDownList>
            Chq/DD No.: <asp:TextBox ID="txtCheque" runat="server" Enabled="false"></asp:TextBox>
            Date: <asp:TextBox ID="txtChqDDDate" runat="server" Width="90px" Enabled="false"></asp:TextBox>
            Bank: <asp:DropDownList ID="ddlBank" runat="server" Enabled="false"></asp:DropDownList>
            Bank branch: <asp:TextBox ID="txtBranch" runat="server" Enabled="false"></asp:TextBox>
        </div>
        <div>
            Remarks: <asp:TextBox ID="txtFeeRemarks" runat="server" Width="300px"></asp:TextBox>
        </div>
        <div>
            <asp:Button ID="btnReceive" runat="server" Text="Receive" OnClick="btnReceive_Click" />
            <asp:Button ID="btnReceiveAndPrint" runat="server" Text="Receive &amp; Print" OnClick="btnReceiveAndPrint_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print Receipt" OnClick="btnPrint_Click" CausesValidation="false" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <h4>Last receipts</h4>
        <asp:GridView ID="grdShowLastFeeDetail" runat="server" AutoGenerateColumns="false" EmptyDataText="No receipts">
            <Columns>
                <asp:BoundField DataField="ReceiptNo" HeaderText="Rcpt No." />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Date" />
                <asp:BoundField DataField="FeeMonths" HeaderText="Months" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Paid" />
                <asp:BoundField DataField="DueAmount" HeaderText="Due" />
                <asp:BoundField DataField="AdvAmount" HeaderText="Adv" />
            </Columns>
        </asp:GridView>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Find student</h4>
        Admn No./Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Father/Mobile: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Pick">
                    <ItemTemplate>
                        <asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" />
                        <asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Name" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Sec" />
                <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
            </Columns>
        </asp:GridView>
    </div>

    <div id="StudentEdit" runat="server" class="white_content">
        <asp:ImageButton ID="imgStudEditClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgStudEditClose_Click" CausesValidation="false" />
        <h4>Edit student</h4>
        <asp:TextBox ID="txtTabHidden" runat="server" CssClass="hidden"></asp:TextBox>
        <asp:HiddenField ID="hfDOBInWords" runat="server" />
        <table>
            <tr>
                <td>Branch</td><td><asp:DropDownList ID="ddlBranchIDs" runat="server"></asp:DropDownList></td>
                <td>Admn No.</td><td><asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox></td>
                <td>Admn Date</td><td><asp:TextBox ID="txtAdmDates" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>First name</td><td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td>
                <td>Last name</td><td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td>
                <td>Gender</td><td><asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Text="Male" Checked="true" /> <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" Text="Female" /></td>
            </tr>
            <tr>
                <td>Father</td><td><asp:DropDownList ID="ddlFather" runat="server"><asp:ListItem Value="0">Mr.</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox></td>
                <td>Mother</td><td><asp:DropDownList ID="ddlMother" runat="server"><asp:ListItem Value="0">Mrs.</asp:ListItem></asp:DropDownList> <asp:TextBox ID="txtMotherName" runat="server"></asp:TextBox></td>
                <td>Mobile</td><td><asp:TextBox ID="txtFatherMobNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Date of birth</td><td><asp:TextBox ID="txtDateOfBirth" runat="server" AutoPostBack="true" OnTextChanged="txtDateOfBirth_TextChanged"></asp:TextBox></td>
                <td>Age</td><td><asp:TextBox ID="txtAge" runat="server"></asp:TextBox></td>
                <td>Admn category</td><td><asp:DropDownList ID="ddlAdmissionCategory" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Class</td><td><asp:DropDownList ID="ddlClasses" runat="server"></asp:DropDownList></td>
                <td>Section</td><td><asp:DropDownList ID="ddlSections" runat="server"></asp:DropDownList></td>
                <td>Stream</td><td><asp:DropDownList ID="ddlStream" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Roll no.</td><td><asp:TextBox ID="txtRollNo" runat="server"></asp:TextBox></td>
                <td>Concession</td><td><asp:DropDownList ID="ddlCons" runat="server"></asp:DropDownList></td>
                <td>Fee group</td><td><asp:DropDownList ID="ddlFeeGrp" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
                <td>Religion</td><td><asp:DropDownList ID="ddlReligionID" runat="server"></asp:DropDownList></td>
                <td>Aadhaar</td><td><asp:TextBox ID="txtAdhaStNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Address</td><td colspan="5"><asp:TextBox ID="txtPresentaddress" runat="server" Width="400px"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Transport</td>
                <td><asp:DropDownList ID="ddlTransportMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTransportMode_SelectedIndexChanged">
                    <asp:ListItem>Own</asp:ListItem>
                    <asp:ListItem>School</asp:ListItem>
                    <asp:ListItem>Private</asp:ListItem>
                </asp:DropDownList></td>
                <td>Pick/Drop</td>
                <td><asp:DropDownList ID="ddlPickDrop" runat="server">
                    <asp:ListItem>Both</asp:ListItem>
                    <asp:ListItem>Pick</asp:ListItem>
                    <asp:ListItem>Drop</asp:ListItem>
                </asp:DropDownList></td>
                <td>Driver</td><td><asp:DropDownList ID="ddlPvtdriver" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Pick area</td><td><asp:DropDownList ID="ddlPresentarea" runat="server"></asp:DropDownList></td>
                <td>Pick route</td><td><asp:DropDownList ID="ddlPickRoute" runat="server"></asp:DropDownList></td>
                <td>Pick stand</td><td><asp:DropDownList ID="ddlPickStand" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Drop area</td><td><asp:DropDownList ID="ddlDropArea" runat="server"></asp:DropDownList></td>
                <td>Drop route</td><td><asp:DropDownList ID="ddlDropRoute" runat="server"></asp:DropDownList></td>
                <td>Drop stand</td><td><asp:DropDownList ID="ddlDropStand" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPickTime" runat="server" Text="Pick time"></asp:Label></td><td><asp:TextBox ID="txtPickTime" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblDropTime" runat="server" Text="Drop time"></asp:Label></td><td><asp:TextBox ID="txtDropTime" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:GridView ID="grdMonthName" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkMonthParent" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkMonthChild" runat="server" Checked='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("Selected") && Convert.ToInt32(Eval("Selected")) == 1 %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MonthName" HeaderText="Transport month" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnEditUpdate" runat="server" Text="Update" OnClick="btnEditUpdate_Click" CausesValidation="false" />
        <asp:Label ID="lblstumsg" runat="server"></asp:Label>
    </div>
</asp:Content>
