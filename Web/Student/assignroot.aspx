<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_assignroot" MasterPageFile="~/Transport.master" Title="Assign Route" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Assign Route</h3>
    <p>Routes are given to students on <a runat="server" href="~/Student/TransportStudent.aspx">Transport Student</a> and their staff on <a runat="server" href="~/Student/AssignRoute.aspx">Route Staff</a>.</p>
    <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Assign Route</h4>
        <p>Choose <a runat="server" href="~/Student/TransportStudent.aspx">Transport Student</a> to give a student a route.</p>
    </div>
</asp:Content>
