<%@ Page Title="" Language="C#" MasterPageFile="~/xiSAMSAccounts.master" AutoEventWireup="true" CodeFile="changestuphoto.aspx.cs" Inherits="Student_changestuphoto" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
</asp:Content>
