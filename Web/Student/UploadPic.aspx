<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_UploadPic" MasterPageFile="~/All.master" Title="Upload Photos" %>
<%@ Register TagPrefix="sms" Namespace="WebFormsStandIn" Assembly="SchoolManagement" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Upload Photos</h3>
        <p>Each file is named after its student: the admission no. (or ID) and the picture's extension, e.g. 1024.jpg;
            documents as the admission no. (or ID), an underscore and anything, e.g. 1024_tc.jpg. At most 250 KB a file.</p>
        <div>
            Files are named by:
            <asp:RadioButton ID="rbadmissiono" runat="server" GroupName="UploadBy" Text="Admission No" Checked="true" />
            <asp:RadioButton ID="rbadmissionid" runat="server" GroupName="UploadBy" Text="Admission ID" />
        </div>
        <table>
            <tr><td>Students' photos</td><td><sms:FileUpload ID="FileUpload1" runat="server" AllowMultiple="true" /></td><td><asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" /></td></tr>
            <tr><td>Fathers' photos</td><td><sms:FileUpload ID="FileUpload2" runat="server" AllowMultiple="true" /></td><td><asp:Button ID="btnUploadFather" runat="server" Text="Upload" OnClick="btnUploadFather_Click" /></td></tr>
            <tr><td>Mothers' photos</td><td><sms:FileUpload ID="FileUpload3" runat="server" AllowMultiple="true" /></td><td><asp:Button ID="btnUploadMother" runat="server" Text="Upload" OnClick="btnUploadMother_Click" /></td></tr>
            <tr><td>Guardians' photos</td><td><sms:FileUpload ID="FileUpload4" runat="server" AllowMultiple="true" /></td><td><asp:Button ID="btnUploadGaurdian" runat="server" Text="Upload" OnClick="btnUploadGaurdian_Click" /></td></tr>
            <tr><td>Documents</td><td><sms:FileUpload ID="FileUpload5" runat="server" AllowMultiple="true" /></td><td><asp:Button ID="btnUploadDocuments" runat="server" Text="Upload" OnClick="btnUploadDocuments_Click" /></td></tr>
        </table>
    </div>
</asp:Content>
