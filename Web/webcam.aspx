<%@ Page Language="C#" AutoEventWireup="true" Inherits="webcam" MasterPageFile="~/All.master" Title="Webcam" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Webcam</h3>
    <p>The picture the camera last sent.</p>
    <asp:Image ID="imgCapture" runat="server" Width="320px" AlternateText="Captured picture" />
    <asp:Button ID="btnCapture" runat="server" Text="Capture" />
</asp:Content>
