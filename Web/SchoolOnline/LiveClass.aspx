<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchoolOnline_LiveClass" MasterPageFile="~/All.master" Title="Live Classes" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Live Classes</h3>
        Branch <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged1"></asp:DropDownList>
        Class <asp:DropDownList ID="ddlSearchClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchClass_SelectedIndexChanged"></asp:DropDownList>
        Date <asp:TextBox ID="txtDateSelect" runat="server" placeholder="yyyy-MM-dd"></asp:TextBox>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click1" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdEventShow_RowCommand" EmptyDataText="No live classes">
            <Columns>
                <asp:BoundField DataField="ClassSection" HeaderText="Class" />
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:BoundField DataField="QuickUrl" HeaderText="Class Title" />
                <asp:BoundField DataField="LinkTitle" HeaderText="Link" />
                <asp:BoundField DataField="FromDate" HeaderText="Date / Time" />
                <asp:BoundField DataField="Teacher" HeaderText="Teacher" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this live class?');">Delete</asp:LinkButton>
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
        <h4>Live Class</h4>
        <asp:HiddenField ID="HiddenID" runat="server" />
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Teacher</td>
                <td><asp:DropDownList ID="ddlTeacher" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Subject</td>
                <td><asp:TextBox ID="txtSubject" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Class Title</td>
                <td><asp:TextBox ID="txtClassTitle" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Link</td>
                <td><asp:TextBox ID="txtLink" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Date / Time</td>
                <td><asp:TextBox ID="txtDate" runat="server" placeholder="yyyy-MM-ddTHH:mm"></asp:TextBox></td>
            </tr>
        </table>
        <asp:GridView ID="GridClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ClassID,SectionID" OnRowDataBound="GridClass_RowDataBound" EmptyDataText="No classes">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkChild" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Class - Section">
                    <ItemTemplate>
                        <asp:TextBox ID="classsection" runat="server" ReadOnly="true" Text='<%# Eval("Class") + "-" + Eval("Section") %>'></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
