<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_SubjectIndicator" MasterPageFile="~/ResultHome.master" Title="Subject Indicator" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Subject Indicator</h3>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <div>
            <asp:DropDownList ID="DdlIndicatorGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlIndicatorGroup_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlSubName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubName_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdViewSubIndicator" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdViewSubIndicator_RowCommand" EmptyDataText="No indicators">
            <Columns>
                <asp:BoundField DataField="GroupName" HeaderText="Indicator group" />
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:BoundField DataField="Code" HeaderText="Code" />
                <asp:BoundField DataField="IndicatorDescription" HeaderText="Description" />
                <asp:BoundField DataField="Weightage" HeaderText="Weightage" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this indicator?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Subject indicator</h4>
        <asp:Label ID="lblID" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr>
                <td>Indicator group</td>
                <td><asp:DropDownList ID="ddlindgroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlindgroup_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Subject</td>
                <td><asp:DropDownList ID="ddlSubject" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Code</td>
                <td><asp:TextBox ID="txtIndicatorCode" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Description</td>
                <td><asp:TextBox ID="txtIndicatorDesc" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Weightage</td>
                <td><asp:TextBox ID="txtWeightage" runat="server" Text="0"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
