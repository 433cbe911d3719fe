<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_SubjectDistribution" MasterPageFile="~/TimeTable.master" Title="Subject Distribution" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Subject Distribution</h3>
    <table>
        <tr>
            <td>
                <asp:DropDownList ID="ddlClass1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass1_SelectedIndexChanged"></asp:DropDownList>
                <asp:DropDownList ID="DwnSection1" runat="server"></asp:DropDownList>
                <asp:Button ID="btnGo1" runat="server" Text="Go" OnClick="btnGo1_Click" />
                <asp:Label ID="lblSbDiPrtOne" runat="server"></asp:Label>
                <asp:GridView ID="grdSbDiPrtOne" runat="server" AutoGenerateColumns="true" EmptyDataText="No subjects"></asp:GridView>
            </td>
            <td>
                <asp:DropDownList ID="ddlClass2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass2_SelectedIndexChanged"></asp:DropDownList>
                <asp:DropDownList ID="DwnSection2" runat="server"></asp:DropDownList>
                <asp:Button ID="btnGo2" runat="server" Text="Go" OnClick="btnGo2_Click" />
                <asp:Label ID="lblSbDiPrtTwo" runat="server"></asp:Label>
                <asp:GridView ID="grdSbDiPrtTwo" runat="server" AutoGenerateColumns="true" EmptyDataText="No subjects"></asp:GridView>
            </td>
        </tr>
        <tr>
            <td>
                <asp:DropDownList ID="ddlClass3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass3_SelectedIndexChanged"></asp:DropDownList>
                <asp:DropDownList ID="DwnSection3" runat="server"></asp:DropDownList>
                <asp:Button ID="btnGo3" runat="server" Text="Go" OnClick="btnGo3_Click" />
                <asp:Label ID="lblSbDiPrtThree" runat="server"></asp:Label>
                <asp:GridView ID="grdSbDiPrtThree" runat="server" AutoGenerateColumns="true" EmptyDataText="No subjects"></asp:GridView>
            </td>
            <td>
                <asp:DropDownList ID="ddlClass4" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass4_SelectedIndexChanged"></asp:DropDownList>
                <asp:DropDownList ID="DwnSection4" runat="server"></asp:DropDownList>
                <asp:Button ID="btnGo4" runat="server" Text="Go" OnClick="btnGo4_Click" />
                <asp:Label ID="lblSbDiPrtFour" runat="server"></asp:Label>
                <asp:GridView ID="GridView4" runat="server" AutoGenerateColumns="true" EmptyDataText="No subjects"></asp:GridView>
            </td>
        </tr>
    </table>
</asp:Content>
