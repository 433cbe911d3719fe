<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_EmployeeAppUser" MasterPageFile="~/All.master" Title="Staff App Users" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Staff App Users</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Employee code / name: <asp:TextBox ID="txtSearchEmployeeNo" runat="server"></asp:TextBox>
            Mobile: <asp:TextBox ID="txtSearchMobileNo" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:RadioButton ID="rbNotInstall" runat="server" GroupName="Install" Text="App not installed" Checked="true" AutoPostBack="true" OnCheckedChanged="rbNotInstall_CheckedChanged" />
            <asp:RadioButton ID="rbInstall" runat="server" GroupName="Install" Text="App installed" AutoPostBack="true" OnCheckedChanged="rbInstall_CheckedChanged" />
            <asp:Button ID="btngenerateAll" runat="server" Text="Generate All" OnClick="btngenerateAll_Click" CausesValidation="false" OnClientClick="return confirm('Generate PIN 1234 for every employee without one?');" />
        </div>
        <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
        <asp:GridView ID="grdGenerateAppPin" runat="server" AutoGenerateColumns="false" OnRowCommand="grdGenerateAppPin_RowCommand" OnRowDataBound="grdGenerateAppPin_RowDataBound" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="EmpCode" HeaderText="Emp Code" />
                <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                <asp:BoundField DataField="AppStatus" HeaderText="App" />
                <asp:TemplateField HeaderText="Mobile No">
                    <ItemTemplate>
                        <asp:TextBox ID="txtno" runat="server" Text='<%# Eval("MobileNo") %>' Width="110px"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="PIN">
                    <ItemTemplate>
                        <asp:TextBox ID="lblpassword" runat="server" Text='<%# Eval("PIN") %>' Width="60px"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgbtnView1" runat="server" ImageUrl="~/images/next.svg" AlternateText="Generate PIN" ToolTip="Generate PIN" CommandName="VIEW" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                        <asp:ImageButton ID="imgbtnupdate" runat="server" ImageUrl="~/images/search.svg" AlternateText="Update PIN" ToolTip="Update PIN" CommandName="update" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                        <asp:ImageButton ID="imgbtnDel" runat="server" ImageUrl="~/images/close.svg" AlternateText="Delete" ToolTip="Delete" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this app user?');" />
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
