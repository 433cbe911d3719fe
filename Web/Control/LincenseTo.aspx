<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_LincenseTo" MasterPageFile="~/All.master" Title="Licence To" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Licence To</h3>
        <table>
            <tr>
                <td>School name</td>
                <td><asp:TextBox ID="txtLicenceTo" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Address</td>
                <td><asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Contact no.</td>
                <td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>E-mail</td>
                <td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Website</td>
                <td><asp:TextBox ID="txtWebsite" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Logo</td>
                <td>
                    <asp:FileUpload ID="FileUpload1" runat="server" />
                    <asp:Image ID="imgBranchLogo" runat="server" Height="60px" AlternateText="Logo" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnnotice" runat="server" Text="Notice Board" OnClick="btnnotice_Click" CausesValidation="false" />
            <asp:Button ID="btnassgn" runat="server" Text="Assignment" OnClick="btnassgn_Click" CausesValidation="false" />
            <asp:Button ID="btnClientInfo" runat="server" Text="Client Info" OnClick="btnClientInfo_Click" CausesValidation="false" />
            <asp:Button ID="btnFeePayMode" runat="server" Text="Fee Pay Mode" OnClick="btnFeePayMode_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
    </div>
</asp:Content>
