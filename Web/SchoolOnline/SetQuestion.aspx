<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchoolOnline_SetQuestion" MasterPageFile="~/All.master" Title="Set Questions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function OnClickLbrad(tab) { }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblPageName" runat="server" Text="Set Questions"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
    <div id="AllContent" runat="server" visible="false">
        <h3>Online Test Questions</h3>
        <div>
            <asp:Label ID="lblSearch" runat="server" Text="Title"></asp:Label>
            <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
            <asp:Label ID="Label1" runat="server" Text="Date"></asp:Label>
            <asp:TextBox ID="txtDateSelect" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click1" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </div>
        <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdEventShow_RowCommand" EmptyDataText="">
            <Columns>
                <asp:BoundField DataField="EventDate" HeaderText="Date" />
                <asp:BoundField DataField="EventTitle" HeaderText="Title" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>'>Delete</asp:LinkButton>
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
        <h4>Question</h4>
        <asp:TextBox ID="txtEventTitle" runat="server" Visible="false"></asp:TextBox>
        <asp:TextBox ID="txtEventTime" runat="server" Visible="false"></asp:TextBox>
        <table>
            <tr><td>Class</td><td><asp:DropDownList ID="ddlclass" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Section</td><td><asp:DropDownList ID="ddlsection" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Subject</td><td><asp:DropDownList ID="ddlexamsubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlexamsubject_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Test</td><td><asp:DropDownList ID="ddlexamtitle" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Question</td><td><asp:TextBox ID="txtQsnDesc" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
            <tr><td>Type</td><td>
                <asp:DropDownList ID="ddlQuesType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlQuesType_SelectedIndexChanged">
                    <asp:ListItem Value="Select">Select</asp:ListItem>
                    <asp:ListItem Value="Objective">Objective</asp:ListItem>
                    <asp:ListItem Value="Subjective">Subjective</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="Lbloption" runat="server" Text="Options"></asp:Label>
                <asp:DropDownList ID="ddlOptions" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOptions_SelectedIndexChanged">
                    <asp:ListItem Value="0">Select</asp:ListItem>
                    <asp:ListItem Value="2">2</asp:ListItem>
                    <asp:ListItem Value="3">3</asp:ListItem>
                    <asp:ListItem Value="4">4</asp:ListItem>
                </asp:DropDownList>
            </td></tr>
            <tr><td></td><td>
                <asp:GridView ID="GrdOptions" runat="server" AutoGenerateColumns="false" ShowHeader="true">
                    <Columns>
                        <asp:BoundField DataField="HeaderTt" HeaderText="Option" />
                        <asp:TemplateField HeaderText="Text">
                            <ItemTemplate><asp:TextBox ID="txtText" runat="server" Width="300px"></asp:TextBox></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </td></tr>
            <tr id="trOptAns" runat="server" visible="false"><td><asp:Label ID="lblchooseans" runat="server" Text="Right answer"></asp:Label></td><td>
                <asp:RadioButton ID="rbtnOpt1" runat="server" GroupName="Answer" Text="1" />
                <asp:RadioButton ID="rbtnOpt2" runat="server" GroupName="Answer" Text="2" />
                <asp:RadioButton ID="rbtnOpt3" runat="server" GroupName="Answer" Text="3" />
                <asp:RadioButton ID="rbtnOpt4" runat="server" GroupName="Answer" Text="4" />
            </td></tr>
            <tr><td>Marks</td><td><asp:TextBox ID="txtMarks" runat="server" Width="60px"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </div>
</asp:Content>
