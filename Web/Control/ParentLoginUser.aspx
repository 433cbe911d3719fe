<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_ParentLoginUser" MasterPageFile="~/All.master" Title="Parent Portal Login ID" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Parent Portal Login ID"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Admission no. / name: <asp:TextBox ID="txtSearchAdmissionNo" runat="server"></asp:TextBox>
            Parent name: <asp:TextBox ID="txtSearchFatherName" runat="server"></asp:TextBox>
            Mobile: <asp:TextBox ID="txtSearchMobileNo" runat="server"></asp:TextBox>
        </div>
        <div>
            Class: <asp:DropDownList ID="ddlClassSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassSearch_SelectedIndexChanged"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlSectionSearch" runat="server"></asp:DropDownList>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
        <asp:GridView ID="grdGenerateAppPin" runat="server" AutoGenerateColumns="false" OnRowCommand="grdGenerateAppPin_RowCommand" OnRowDataBound="grdGenerateAppPin_RowDataBound" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No (Login ID)" />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
                <asp:TemplateField HeaderText="Password">
                    <ItemTemplate>
                        <asp:TextBox ID="ShowPassword" runat="server" TextMode="Password" Text='<%# Eval("SPassword") %>' Width="140px"></asp:TextBox>
                        <asp:CheckBox ID="Password" runat="server" Text="Show" AutoPostBack="true" OnCheckedChanged="Password_CheckedChanged" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Save">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgbtnView1" runat="server" ImageUrl="~/images/next.svg" AlternateText="Save Password" ToolTip="Save Password" CommandName="VIEW" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
