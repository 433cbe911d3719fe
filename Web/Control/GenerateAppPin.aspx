<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_GenerateAppPin" MasterPageFile="~/All.master" Title="Generate Student App PIN" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Generate Student App PIN"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Admission no. / name: <asp:TextBox ID="txtSearchAdmissionNo" runat="server"></asp:TextBox>
            Parent name: <asp:TextBox ID="txtSearchFatherName" runat="server"></asp:TextBox>
            Mobile: <asp:TextBox ID="txtSearchMobileNo" runat="server"></asp:TextBox>
        </div>
        <div>
            Class: <asp:DropDownList ID="ddlClassSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassSearch_SelectedIndexChanged"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlSectionSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSectionSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            Parent: <asp:DropDownList ID="ddlParent" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlParent_SelectedIndexChanged">
                <asp:ListItem Text="Father" Value="Father"></asp:ListItem>
                <asp:ListItem Text="Mother" Value="Mother"></asp:ListItem>
            </asp:DropDownList>
        </div>
        <div>
            <asp:RadioButton ID="rbNotInstall" runat="server" GroupName="Install" Checked="true" AutoPostBack="true" OnCheckedChanged="rbNotInstall_CheckedChanged" />
            <asp:Label ID="lblNotInstall" runat="server" Text="App not installed"></asp:Label>
            <asp:RadioButton ID="rbInstall" runat="server" GroupName="Install" AutoPostBack="true" OnCheckedChanged="rbInstall_CheckedChanged" />
            <asp:Label ID="lblInstall" runat="server" Text="App installed"></asp:Label>
            <asp:Button ID="btngenerateAll" runat="server" Text="Generate All" OnClick="btngenerateAll_Click" CausesValidation="false" OnClientClick="return confirm('Generate a PIN for every parent without one?');" />
        </div>
        <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
        <asp:GridView ID="grdGenerateAppPin" runat="server" AutoGenerateColumns="false" OnRowCommand="grdGenerateAppPin_RowCommand" OnRowDataBound="grdGenerateAppPin_RowDataBound" OnSelectedIndexChanged="grdGenerateAppPin_SelectedIndexChanged" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="ParentName" HeaderText="Parent" />
                <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
                <asp:BoundField DataField="AppStatus" HeaderText="App" />
                <asp:BoundField DataField="PIN" HeaderText="PIN" />
                <asp:TemplateField HeaderText="Generate">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgbtnView1" runat="server" ImageUrl="~/images/next.svg" AlternateText="Generate PIN" ToolTip="Generate PIN" CommandName="VIEW" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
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
