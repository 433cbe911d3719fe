<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchoolOnline_OnlineTestSetQuestion" MasterPageFile="~/All.master" Title="Online Tests" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function OnClickLbrad(tab) { }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Online Tests</h3>
        Title <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
        Date <asp:TextBox ID="txtDateSelect" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click1" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdEventShow_RowCommand" EmptyDataText="No online tests">
            <Columns>
                <asp:BoundField DataField="ExamTitle" HeaderText="Exam Title" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:BoundField DataField="TimeLimit" HeaderText="Minutes" />
                <asp:BoundField DataField="IsActive" HeaderText="Status" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this test?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblRecordCount" runat="server"></asp:Label>
        <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
        <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
        Page <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <h4>Online Test</h4>
        <table>
            <tr>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlclass" runat="server" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Section</td>
                <td><asp:DropDownList ID="ddlsection" runat="server" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Subject</td>
                <td><asp:DropDownList ID="ddlexamtitle" runat="server" OnSelectedIndexChanged="ddlexamtitle_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Exam Title</td>
                <td><asp:TextBox ID="txtExamTitle" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Total Minutes</td>
                <td><asp:TextBox ID="txtTotminute" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Status</td>
                <td>
                    <asp:DropDownList ID="ddlIsActive" runat="server">
                        <asp:ListItem Value="">Select</asp:ListItem>
                        <asp:ListItem Value="True">Active</asp:ListItem>
                        <asp:ListItem Value="False">Inactive</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Test Date</td>
                <td><asp:TextBox ID="txtDate" runat="server" ReadOnly="true"></asp:TextBox></td>
            </tr>
        </table>
        <asp:TextBox ID="txtEventTitle" runat="server" Style="display: none"></asp:TextBox>
        <asp:TextBox ID="txtEventTime" runat="server" Style="display: none"></asp:TextBox>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
    </div>
</asp:Content>
