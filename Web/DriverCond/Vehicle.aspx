<%@ Page Language="C#" AutoEventWireup="true" Inherits="DriverCond_Vehicle" MasterPageFile="~/Transport.master" Title="Vehicle" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 88%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblerrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Vehicle"></asp:Label></h3>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <asp:GridView ID="grdVehicle" runat="server" AutoGenerateColumns="false" OnRowCommand="grdVehicle_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="RegnNo" HeaderText="Regn No" />
                <asp:BoundField DataField="VehicleTypeName" HeaderText="Type" />
                <asp:BoundField DataField="Model" HeaderText="Model" />
                <asp:BoundField DataField="SeatingCapacity" HeaderText="Seats" />
                <asp:BoundField DataField="OwnerName" HeaderText="Owner" />
                <asp:BoundField DataField="OwnerContactNo" HeaderText="Owner Contact" />
                <asp:BoundField DataField="InsuranceTo" HeaderText="Insured Upto" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Vehicle</h4>
        <asp:Label ID="lblID" runat="server" Visible="false"></asp:Label>
        <table>
            <tr>
                <td><asp:Label ID="lblvehicleType" runat="server" Text="Vehicle Type"></asp:Label></td>
                <td>
                    <asp:RadioButton ID="rbVehicle" runat="server" GroupName="VehicleType" Checked="true" /><asp:Label ID="lblVehicle" runat="server" Text="School Vehicle"></asp:Label>
                    <asp:RadioButton ID="rbPrivateVehicle" runat="server" GroupName="VehicleType" /><asp:Label ID="lblPrivateVehicle" runat="server" Text="Private Vehicle"></asp:Label>
                </td>
            </tr>
            <tr><td><asp:Label ID="lblRegnNo" runat="server" Text="Regn No"></asp:Label></td><td><asp:TextBox ID="txtRegnNo" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td><asp:Label ID="lblRegnDate" runat="server" Text="Regn Date (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtRegnDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender" runat="server" TargetControlID="txtRegnDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblRegnUptoDate" runat="server" Text="Regn Upto (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtRegnUptoDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtRegnUptoDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr><td><asp:Label ID="lblRegnAuthority" runat="server" Text="Regn Authority"></asp:Label></td><td><asp:TextBox ID="txtRegnAuthority" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblModel" runat="server" Text="Model"></asp:Label></td><td><asp:TextBox ID="txtModel" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblSeatingCapacity" runat="server" Text="Seating Capacity"></asp:Label></td><td><asp:TextBox ID="txtSeatingCapacity" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblChasisNo" runat="server" Text="Chassis No"></asp:Label></td><td><asp:TextBox ID="txtChasisNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblEngineNo" runat="server" Text="Engine No"></asp:Label></td><td><asp:TextBox ID="txtEngineNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblColorName" runat="server" Text="Colour"></asp:Label></td><td><asp:TextBox ID="txtColorName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblMFGCoID" runat="server" Text="Manufacturer"></asp:Label></td><td><asp:TextBox ID="txtMFGCoID" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblMFGYear" runat="server" Text="Mfg Year"></asp:Label></td><td><asp:TextBox ID="txtMFGYear" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblVehicleClass" runat="server" Text="Vehicle Class"></asp:Label></td><td><asp:TextBox ID="txtVehicleClass" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td><asp:Label ID="lblInsuranceFrom" runat="server" Text="Insurance From (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtInsuranceFrom" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtInsuranceFrom" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblInsuranceTo" runat="server" Text="Insurance To (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtInsuranceTo" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtInsuranceTo" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr><td><asp:Label ID="lblName" runat="server" Text="Owner Name"></asp:Label></td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblFather" runat="server" Text="Owner's Father"></asp:Label></td><td><asp:TextBox ID="txtFather" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblOwnerContactNo" runat="server" Text="Owner Contact No"></asp:Label></td><td><asp:TextBox ID="txtOwnerContactNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblAddress" runat="server" Text="Owner Address"></asp:Label></td><td><asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblCity" runat="server" Text="City"></asp:Label></td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblState" runat="server" Text="State"></asp:Label></td><td><asp:DropDownList ID="ddlState" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblPineCode" runat="server" Text="Pin Code"></asp:Label></td><td><asp:TextBox ID="txtPineCode" runat="server"></asp:TextBox></td></tr>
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
