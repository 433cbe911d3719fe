<%@ Page Language="C#" AutoEventWireup="true" Inherits="DriverCond_DriverConductor" MasterPageFile="~/Transport.master" Title="Driver / Conductor" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 88%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function HideLabel() { }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblerrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Driver / Conductor</h3>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdCond_Driver" runat="server" AutoGenerateColumns="false" OnRowCommand="grdCond_Driver_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="EmpName" HeaderText="Name" />
                <asp:BoundField DataField="FatherName" HeaderText="Father's Name" />
                <asp:BoundField DataField="DriverTypeName" HeaderText="Type" />
                <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
                <asp:BoundField DataField="LicenceNo" HeaderText="Licence No" />
                <asp:BoundField DataField="Validity" HeaderText="Licence Valid Upto" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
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
        <h4>Driver / Conductor</h4>
        <asp:Label ID="lblID" runat="server" Visible="false"></asp:Label>
        <table>
            <tr>
                <td>Type</td>
                <td>
                    <asp:RadioButton ID="rbSdriver" runat="server" GroupName="DriverType" Text="School" Checked="true" />
                    <asp:RadioButton ID="rbPdriver" runat="server" GroupName="DriverType" Text="Private" />
                </td>
            </tr>
            <tr><td>Name</td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Father's Name</td><td><asp:TextBox ID="txtFather" runat="server"></asp:TextBox></td></tr>
            <tr><td>Blood Group</td><td><asp:DropDownList ID="ddlBloodGroup" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Mobile No</td><td><asp:TextBox ID="txtMobileNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Contact No</td><td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Date of Birth (dd/MM/yyyy)</td><td><asp:TextBox ID="txtDob" runat="server"></asp:TextBox></td></tr>
            <tr><td>Date of Joining (dd/MM/yyyy)</td><td><asp:TextBox ID="txtdoj" runat="server"></asp:TextBox></td></tr>
            <tr><td>Licence No</td><td><asp:TextBox ID="txtLicenceNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Issue Date (dd/MM/yyyy)</td><td><asp:TextBox ID="txtIssueDate" runat="server"></asp:TextBox></td></tr>
            <tr><td>Valid Upto (dd/MM/yyyy)</td><td><asp:TextBox ID="txtValidity" runat="server"></asp:TextBox></td></tr>
            <tr><td>Issuing Authority</td><td><asp:TextBox ID="txtIssuingAuthority" runat="server"></asp:TextBox></td></tr>
            <tr><td>PAN Card</td><td><asp:TextBox ID="txtPanCard" runat="server"></asp:TextBox></td></tr>
            <tr><td>Aadhaar Card</td><td><asp:TextBox ID="txtAdharCard" runat="server"></asp:TextBox></td></tr>
            <tr><td>Current Address</td><td><asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td>City</td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
            <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Pin Code</td><td><asp:TextBox ID="txtPineCode" runat="server"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:Button ID="btnCopyaddress" runat="server" Text="Same as current address" OnClick="btnCopyaddress_Click" CausesValidation="false" /></td></tr>
            <tr><td>Permanent Address</td><td><asp:TextBox ID="txtPerAddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td>City</td><td><asp:DropDownList ID="ddlPerCity" runat="server"></asp:DropDownList></td></tr>
            <tr><td>State</td><td><asp:DropDownList ID="ddlPerState" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Pin Code</td><td><asp:TextBox ID="txtPerPineCode" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td>Photo</td>
                <td>
                    <asp:Image ID="imgEmp" runat="server" Width="80px" AlternateText="Photo" />
                    <asp:FileUpload ID="file_upload" runat="server" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
    </div>
</asp:Content>
