<%@ Page Language="C#" AutoEventWireup="true" Async="true" Inherits="Fees_FeeRefund" MasterPageFile="~/All.master" Title="Fee Refund" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 3%; left: 5%; width: 90%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function OnClickLbrad(tab) { }
        function Redirecttoviewer(url) { window.open(url, '_blank'); }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Fee Refund</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Date: <asp:TextBox ID="txtSerachDate" runat="server" Width="90px"></asp:TextBox>
            Mode: <asp:DropDownList ID="ddlPaymentType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlPaymentType_SelectedIndexChanged"></asp:DropDownList>
            Admission No. / Name: <asp:TextBox ID="SerachtxtNameNo" runat="server"></asp:TextBox>
            Refund / Cheque No.: <asp:TextBox ID="SerachtxtRcptChqNo" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:CheckBox ID="chkShowCancleRecord" runat="server" Text="Refresh" AutoPostBack="true" OnCheckedChanged="ChkShowCancleRecord_CheckedChanged" />
            <asp:Button ID="btnAddNew" runat="server" Text="New Refund" OnClick="BtnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdMain" runat="server" AutoGenerateColumns="false" OnRowCommand="GrdMain_RowCommand" OnRowDataBound="GrdMain_RowDataBound" EmptyDataText="No refunds">
            <Columns>
                <asp:BoundField DataField="ReceiptNo" HeaderText="Refund No." />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Date" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="PaymentMode" HeaderText="Mode" />
                <asp:BoundField DataField="ChequeNo" HeaderText="Cheque No." />
                <asp:BoundField DataField="PayableAmount" HeaderText="Paid Fees" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Refunded" />
                <asp:BoundField DataField="AnyFeeRemarks" HeaderText="Reason" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:ImageButton ID="ImgbtnEdit" runat="server" ImageUrl="~/images/search.svg" AlternateText="View" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Cancel</asp:LinkButton>
                        <asp:Button ID="btnPrintRow" runat="server" Text="Print" CommandName="Printes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Paid fees: <asp:Label ID="lbltotalPaid" runat="server" Text="0"></asp:Label>
            Refunded: <asp:Label ID="lbltotalRef" runat="server" Text="0"></asp:Label>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="ImgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="ImgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="ImgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="ImgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="BtnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="ImgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgClose_Click" CausesValidation="false" />
        <h4>Fee Refund <asp:Label ID="lblReceiptNumber" runat="server" Text="Rpt No."></asp:Label></h4>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <asp:Label ID="lblAdmnNo" runat="server"></asp:Label>
        <div>
            Admission No.: <asp:TextBox ID="txtAdmnNo" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgbtnSearchOneAdmission" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="ImgbtnSearchOneAdmission_Click" CausesValidation="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="BtnSearch_Click" CausesValidation="false" />
            Date: <asp:TextBox ID="txtDate" runat="server" Width="90px"></asp:TextBox>
            <asp:TextBox ID="txtTabHidden" runat="server" style="display:none"></asp:TextBox>
        </div>
        <table>
            <tr>
                <td><asp:Label ID="lblFillName" runat="server" Text="Name"></asp:Label></td>
                <td><asp:Label ID="lblFillFather" runat="server" Text="Father"></asp:Label></td>
                <td><asp:Label ID="lblFillMother" runat="server" Text="Mother"></asp:Label></td>
                <td><asp:Label ID="lblFillClass" runat="server" Text="Class"></asp:Label></td>
                <td><asp:Label ID="lblFillStream" runat="server" Text="Stream"></asp:Label></td>
                <td><asp:Label ID="lblFillMobile" runat="server" Text="Mobile"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFillFeeGroup" runat="server" Text="Fee Group"></asp:Label></td>
                <td><asp:Label ID="lblFillAdmCatg" runat="server" Text="Admn Catg"></asp:Label></td>
                <td><asp:Label ID="lblFillConcession" runat="server" Text="Conc Catg"></asp:Label></td>
                <td><asp:Label ID="lblFillSTDType" runat="server" Text="STD Type"></asp:Label></td>
                <td><asp:Label ID="lblFillTransport" runat="server" Text="Transport"></asp:Label></td>
                <td><asp:Label ID="lblFillArea" runat="server" Text="Area"></asp:Label></td>
            </tr>
            <tr>
                <td>SR No. <asp:Label ID="lblProc" runat="server"></asp:Label></td>
                <td>Sibling <asp:Label ID="Siblingvalue" runat="server" Text="-"></asp:Label></td>
                <td><asp:Label ID="lblStudentStatus" runat="server" Text="||||||||||||||"></asp:Label></td>
                <td colspan="3">
                    <asp:Label ID="lblAdmissionID" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblBranchID" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblTokenID" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblRptCode" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblRptName" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblShowFeeGroupID" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblName" runat="server" style="display:none"></asp:Label>
                    <asp:Label ID="lblPartailfeeMonth" runat="server"></asp:Label>
                </td>
            </tr>
        </table>
        <asp:CheckBox ID="chkManuelEdit" runat="server" Text="Manual edit" AutoPostBack="true" OnCheckedChanged="ChkManuelEdit_CheckedChanged" />
        <asp:GridView ID="grdShowFee" runat="server" AutoGenerateColumns="false" EmptyDataText="No fee paid">
            <Columns>
                <asp:TemplateField HeaderText="Fee Head">
                    <ItemTemplate>
                        <asp:Label ID="lblFeeHeaderName" runat="server" Text='<%# Eval("FeeHeaderName") %>'></asp:Label>
                        <asp:Label ID="lblFeeheaderID" runat="server" Text='<%# Eval("FeeHeaderID") %>' style="display:none"></asp:Label>
                        <asp:Label ID="lblFeeHeaderCode" runat="server" Text='<%# Eval("FeeHeaderCode") %>' style="display:none"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Prev. Due">
                    <ItemTemplate><asp:Label ID="lblGPDue" runat="server" Text='<%# Eval("PDue") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Prev. Adv.">
                    <ItemTemplate><asp:Label ID="lblGPAdv" runat="server" Text='<%# Eval("PAdvance") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Fee Paid">
                    <ItemTemplate><asp:TextBox ID="lblGFeeAmount" runat="server" Width="80px" Text='<%# Eval("FeeAmount") %>' AutoPostBack="true" OnTextChanged="LblGFeeAmount_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Concession">
                    <ItemTemplate><asp:TextBox ID="txtConcession" runat="server" Width="60px" Text='<%# Eval("ConcAmount") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="To Pay">
                    <ItemTemplate><asp:Label ID="lblGToPayAmount" runat="server" Text='<%# Eval("ToPayAmount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Refund">
                    <ItemTemplate><asp:TextBox ID="txtPaidAmount" runat="server" Width="80px" Text='<%# Eval("paid") %>' AutoPostBack="true" OnTextChanged="TxtPaidAmount_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Due">
                    <ItemTemplate><asp:Label ID="lblGDue" runat="server" Text='<%# Eval("Due") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Adv.">
                    <ItemTemplate><asp:Label ID="lblGAdv" runat="server" Text='<%# Eval("Adv") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Total paid: <asp:Label ID="lblTotalFees" runat="server" Text="0"></asp:Label>
            Total refund: <asp:TextBox ID="txtToatalPaid" runat="server" Width="80px" Text="0"></asp:TextBox>
        </div>
        <table>
            <tr>
                <td>Mode</td>
                <td><asp:DropDownList ID="ddlMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlMode_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Chq/DD No.</td>
                <td><asp:TextBox ID="txtCheque" runat="server" Enabled="false"></asp:TextBox></td>
                <td>Date</td>
                <td><asp:TextBox ID="txtChqDDDate" runat="server" Width="90px" Enabled="false"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Bank</td>
                <td><asp:DropDownList ID="ddlBank" runat="server" Enabled="false"></asp:DropDownList></td>
                <td>Bank branch</td>
                <td><asp:TextBox ID="txtBranch" runat="server" Enabled="false"></asp:TextBox></td>
                <td>Reason</td>
                <td><asp:TextBox ID="txtFeeRemarks" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnReceive" runat="server" Text="Refund" OnClick="BtnReceive_Click" />
        <asp:Button ID="btnReceiveAndPrint" runat="server" Text="Refund &amp; Print" OnClick="BtnReceiveAndPrint_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="BtnPrint_Click" CausesValidation="false" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
        <asp:Label ID="lblSms" runat="server"></asp:Label>
        <h4>Receipts of the year</h4>
        <asp:GridView ID="grdShowLastFeeDetail" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="ReceiptNo" HeaderText="Receipt No." />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Date" />
                <asp:BoundField DataField="FeeType" HeaderText="Type" />
                <asp:BoundField DataField="FeeMonths" HeaderText="Months" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Amount" />
                <asp:BoundField DataField="PaymentMode" HeaderText="Mode" />
            </Columns>
        </asp:GridView>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search Student</h4>
        Admission No. / Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / Father: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="ImgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="Chk_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Admission No.">
                    <ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>

    <div id="POPCancelForm" runat="server" class="white_content">
        <asp:ImageButton ID="ImgClosePortlet1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgClosePortlet1_Click" CausesValidation="false" />
        <h4>Cancel Refund</h4>
        Reason: <asp:TextBox ID="TxtCancelRemarks" runat="server"></asp:TextBox>
        <asp:Label ID="lbladmissioniid" runat="server" style="display:none"></asp:Label>
        <asp:Button ID="btnCancelAdmission" runat="server" Text="Cancel Refund" OnClick="BtnCancelAdmission_Click" CausesValidation="false" />
    </div>

    <div id="StudentEdit" runat="server" class="white_content">
        <asp:ImageButton ID="ImgStudEditClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgStudEditClose_Click" CausesValidation="false" />
        <h4>Edit Student</h4>
        <asp:Label ID="lblstumsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Branch</td><td><asp:DropDownList ID="ddlBranchIDs" runat="server"></asp:DropDownList></td>
                <td>Admission No.</td><td><asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox></td>
                <td>Admission date</td><td><asp:TextBox ID="txtAdmDates" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>First name</td><td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td>
                <td>Last name</td><td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td>
                <td>Gender</td>
                <td>
                    <asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Text="Male" />
                    <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" Text="Female" />
                </td>
            </tr>
            <tr>
                <td>Father</td><td><asp:DropDownList ID="ddlFather" runat="server"></asp:DropDownList> <asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox></td>
                <td>Mother</td><td><asp:DropDownList ID="ddlMother" runat="server"></asp:DropDownList> <asp:TextBox ID="txtMotherName" runat="server"></asp:TextBox></td>
                <td>Father's mobile</td><td><asp:TextBox ID="txtFatherMobNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Class</td><td><asp:DropDownList ID="ddlClasses" runat="server"></asp:DropDownList></td>
                <td>Section</td><td><asp:DropDownList ID="ddlSections" runat="server"></asp:DropDownList></td>
                <td>Roll no.</td><td><asp:TextBox ID="txtRollNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Stream</td><td><asp:DropDownList ID="ddlStream" runat="server"></asp:DropDownList></td>
                <td>Admission category</td><td><asp:DropDownList ID="ddlAdmissionCategory" runat="server"></asp:DropDownList></td>
                <td>Birth date</td><td><asp:TextBox ID="txtDateOfBirth" runat="server"></asp:TextBox> <asp:TextBox ID="txtAge" runat="server"></asp:TextBox><asp:HiddenField ID="hfDOBInWords" runat="server" /></td>
            </tr>
            <tr>
                <td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
                <td>Religion</td><td><asp:DropDownList ID="ddlReligionID" runat="server"></asp:DropDownList></td>
                <td>Aadhar no.</td><td><asp:TextBox ID="txtAdhaStNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Concession</td><td><asp:DropDownList ID="ddlCons" runat="server"></asp:DropDownList></td>
                <td>Fee group</td><td><asp:DropDownList ID="ddlFeeGrp" runat="server"></asp:DropDownList></td>
                <td>Address</td><td><asp:TextBox ID="txtPresentaddress" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Transport</td>
                <td>
                    <asp:DropDownList ID="ddlTransportMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlTransportMode_SelectedIndexChanged">
                        <asp:ListItem>Own</asp:ListItem>
                        <asp:ListItem>School</asp:ListItem>
                        <asp:ListItem>Private</asp:ListItem>
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddlPickDrop" runat="server">
                        <asp:ListItem>Both</asp:ListItem>
                        <asp:ListItem>Pick</asp:ListItem>
                        <asp:ListItem>Drop</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td>Pick route / stand</td><td><asp:DropDownList ID="ddlPickRoute" runat="server"></asp:DropDownList> <asp:DropDownList ID="ddlPickStand" runat="server"></asp:DropDownList></td>
                <td>Drop route / stand</td><td><asp:DropDownList ID="ddlDropRoute" runat="server"></asp:DropDownList> <asp:DropDownList ID="ddlDropStand" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Private driver</td><td><asp:DropDownList ID="ddlPvtdriver" runat="server"></asp:DropDownList></td>
                <td>Area</td><td><asp:DropDownList ID="ddlPresentarea" runat="server"></asp:DropDownList></td>
                <td>Drop area</td><td><asp:DropDownList ID="ddlDropArea" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPickTime" runat="server" Text="Pick time"></asp:Label></td><td><asp:TextBox ID="txtPickTime" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblDropTime" runat="server" Text="Drop time"></asp:Label></td><td><asp:TextBox ID="txtDropTime" runat="server"></asp:TextBox></td>
                <td></td><td></td>
            </tr>
        </table>
        <asp:GridView ID="grdMonthName" runat="server" AutoGenerateColumns="false" DataKeyNames="MonthID">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkMonthParent" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkMonthChild" runat="server" Text='<%# Eval("MonthName") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnEditUpdate" runat="server" Text="Update" OnClick="BtnEditUpdate_Click" />
    </div>
</asp:Content>
