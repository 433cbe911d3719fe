<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_FeeConcession" MasterPageFile="~/All.master" Title="Fee Concession" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Fee Concession"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            <asp:RadioButton ID="rbcommon" runat="server" GroupName="ConcessionType" Checked="true" AutoPostBack="true" OnCheckedChanged="rbcommon_CheckedChanged" />
            <asp:Label ID="lblcommon" runat="server" Text="Common"></asp:Label>
            <asp:RadioButton ID="rbindividual" runat="server" GroupName="ConcessionType" AutoPostBack="true" OnCheckedChanged="rbindividual_CheckedChanged" />
            <asp:Label ID="lblindividual" runat="server" Text="Student"></asp:Label>
            Category: <asp:DropDownList ID="ddlSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:TextBox ID="txtSearchStudentName" runat="server" placeholder="Admission No."></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </div>
        <asp:Panel ID="panelShowFee" runat="server">
            <asp:GridView ID="grdshowConcessionFee" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No concessions" OnRowCommand="grdshowConcessionFee_RowCommand">
                <Columns>
                    <asp:BoundField DataField="Branch" HeaderText="Branch" />
                    <asp:BoundField DataField="ConcCategory" HeaderText="Category" />
                    <asp:BoundField DataField="FeeHeaderName" HeaderText="Fee Head" />
                    <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                    <asp:BoundField DataField="Class" HeaderText="Class" />
                    <asp:BoundField DataField="Section" HeaderText="Section" />
                    <asp:BoundField DataField="ConcessionAmount" HeaderText="Amount" />
                    <asp:BoundField DataField="ConcessionPercent" HeaderText="Percent" />
                    <asp:TemplateField HeaderText="Edit">
                        <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Delete">
                        <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this concession?');">Delete</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </asp:Panel>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
        </div>
    </div>
    <div id="light" runat="server" style="display: none; border: 1px solid #999; padding: 10px; background: #fff;">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <asp:Panel ID="Panel1" runat="server">
            <div>
                <asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label>
                <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lblConcession" runat="server" Text="Category"></asp:Label>
                <asp:DropDownList ID="ddlConcession" runat="server"></asp:DropDownList>
                <asp:Label ID="lblHeader" runat="server" Text="Fee Head"></asp:Label>
                <asp:DropDownList ID="ddlHeader" runat="server"></asp:DropDownList>
            </div>
            <div>
                <asp:Label ID="lblAmountType" runat="server" Text="Type"></asp:Label>
                <asp:DropDownList ID="ddlAmountType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAmountType_SelectedIndexChanged">
                    <asp:ListItem Value="1" Text="Amount"></asp:ListItem>
                    <asp:ListItem Value="2" Text="Percent"></asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblAmount" runat="server" Text="Amount"></asp:Label>
                <asp:TextBox ID="txtAmount" runat="server" Width="80px"></asp:TextBox>
            </div>
            <div>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
            </div>
            <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        </asp:Panel>
    </div>
    <div id="DivStudent" runat="server" style="display: none; border: 1px solid #999; padding: 10px; background: #fff;">
        <asp:ImageButton ID="ImageBtnClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImageBtnClose1_Click" />
        <div>
            <asp:Label ID="lblBranch1" runat="server" Text="Branch"></asp:Label>
            <asp:DropDownList ID="ddlBranch1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch1_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="lblAdmissionNo" runat="server" Text="Admission No."></asp:Label>
            <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearchOneAdmission" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="imgbtnSearchOneAdmission_Click" />
            <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" />
            <span style="display: none;"><asp:Label ID="lbladmissionID" runat="server"></asp:Label><asp:Label ID="lblfeegrouid" runat="server"></asp:Label></span>
        </div>
        <div>
            <asp:Label ID="lblFirstName" runat="server" Text="Name"></asp:Label>
            <asp:Label ID="lblXA" runat="server" Text="Class"></asp:Label>
            <asp:Label ID="lblSec" runat="server" Text="Sec"></asp:Label>
        </div>
        <div>
            <asp:Label ID="Label7" runat="server" Text="Category"></asp:Label>
            <asp:DropDownList ID="ddlConcession1" runat="server"></asp:DropDownList>
            <asp:Label ID="lblamt" runat="server" Text="Amount"></asp:Label>
            <asp:DropDownList ID="ddlAmt" runat="server">
                <asp:ListItem Value="1" Text="Amount"></asp:ListItem>
                <asp:ListItem Value="2" Text="Percent"></asp:ListItem>
            </asp:DropDownList>
        </div>
        <asp:GridView ID="Gridviewmonth" runat="server" AutoGenerateColumns="false" EmptyDataText="No fee heads">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="ChkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Fee Head">
                    <ItemTemplate>
                        <span style="display: none;"><asp:Label ID="lblheaderID1" runat="server" Text='<%# Eval("FeeHeaderID") %>'></asp:Label></span>
                        <%# Eval("FeeHeaderName") %>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Concession">
                    <ItemTemplate><asp:TextBox ID="txtAmount" runat="server" Width="80px" Text='<%# Eval("Concession") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Label ID="Label11" runat="server" Text="Tick the heads to save"></asp:Label>
            <asp:Button ID="btnSaveStudent" runat="server" Text="Save" OnClick="btnSaveStudent_Click" />
            <asp:Button ID="btnReset1" runat="server" Text="Reset" OnClick="btnReset1_Click" />
        </div>
    </div>
    <div id="Div1" runat="server" style="display: none; border: 1px solid #999; padding: 10px; background: #fff;">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" />
        Admission No. / Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / Father's Name: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate>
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
    <div id="fade" runat="server" style="display: none;"></div>
</asp:Content>
