<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_Substitute" MasterPageFile="~/TimeTable.master" Title="Substitute" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Teachers Away</h3>
    <table>
        <tr>
            <td>Date</td>
            <td><asp:TextBox ID="TxtDate" runat="server" Width="90px"></asp:TextBox>
                <asp:ImageButton ID="btnlDate" runat="server" ImageUrl="~/images/search.svg" AlternateText="Calendar" OnClick="btnlDate_Click" CausesValidation="false" />
                <asp:Calendar ID="Calendar1" runat="server" Visible="false" OnSelectionChanged="Calendar1_SelectionChanged"></asp:Calendar></td>
        </tr>
        <tr>
            <td>Teacher</td>
            <td><asp:DropDownList ID="DwnTeacher" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td>Away as</td>
            <td><asp:RadioButton ID="RbFree" runat="server" GroupName="AbsentType" Text="AB" Checked="true" />
                <asp:RadioButton ID="RbOD" runat="server" GroupName="AbsentType" Text="OD" />
                <asp:RadioButton ID="RbOW" runat="server" GroupName="AbsentType" Text="OW" /></td>
        </tr>
        <tr>
            <td>Periods</td>
            <td><asp:RadioButton ID="RadioButtonFullDay" runat="server" GroupName="DayPart" Text="Full day" AutoPostBack="true" OnCheckedChanged="RadioButtonFullDay_CheckedChanged" />
                <asp:RadioButton ID="RadioButton1stHD" runat="server" GroupName="DayPart" Text="1st half" AutoPostBack="true" OnCheckedChanged="RadioButton1stHD_CheckedChanged" />
                <asp:RadioButton ID="RadioButton2ndHD" runat="server" GroupName="DayPart" Text="2nd half" AutoPostBack="true" OnCheckedChanged="RadioButton2ndHD_CheckedChanged" />
                <asp:CheckBoxList ID="ChklistType" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem>P0</asp:ListItem>
                    <asp:ListItem>P1</asp:ListItem>
                    <asp:ListItem>P2</asp:ListItem>
                    <asp:ListItem>P3</asp:ListItem>
                    <asp:ListItem>P4</asp:ListItem>
                    <asp:ListItem>P5</asp:ListItem>
                    <asp:ListItem>P6</asp:ListItem>
                    <asp:ListItem>P7</asp:ListItem>
                    <asp:ListItem>P8</asp:ListItem>
                    <asp:ListItem>P9</asp:ListItem>
                </asp:CheckBoxList></td>
        </tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></td></tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowDeleting="GridView1_RowDeleting" OnRowEditing="GridView1_RowEditing" EmptyDataText="No teacher away">
        <Columns>
            <asp:CommandField ShowDeleteButton="true" />
            <asp:BoundField DataField="TeacherCode" HeaderText="Code" />
            <asp:BoundField DataField="TeacherName" HeaderText="Teacher" />
            <asp:BoundField DataField="AbsentDate" HeaderText="Date" />
            <asp:BoundField DataField="AbsentType" HeaderText="Away as" />
            <asp:BoundField DataField="Type" HeaderText="Periods" />
        </Columns>
    </asp:GridView>

    <h3>Substitutes</h3>
    <table>
        <tr>
            <td>Date</td>
            <td><asp:TextBox ID="txtSubstituteDate" runat="server" Width="90px"></asp:TextBox>
                <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/search.svg" AlternateText="Calendar" OnClick="ImageButton1_Click" CausesValidation="false" />
                <asp:Calendar ID="Calendar2" runat="server" Visible="false" OnSelectionChanged="Calendar2_SelectionChanged"></asp:Calendar></td>
        </tr>
        <tr>
            <td>List</td>
            <td><asp:RadioButton ID="rbtntype1" runat="server" GroupName="SubList" Text="By period" Checked="true" />
                <asp:RadioButton ID="rbtntype2" runat="server" GroupName="SubList" Text="By substitute" /></td>
        </tr>
        <tr><td></td><td>
            <asp:Button ID="btnGenerate" runat="server" Text="Generate" OnClick="btnGenerate_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            Substitutions: <asp:Label ID="lbGenerateSatus" runat="server"></asp:Label></td></tr>
    </table>
    <asp:GridView ID="GdvSubstitute" runat="server" AutoGenerateColumns="true" EmptyDataText="No substitutes"></asp:GridView>
</asp:Content>
