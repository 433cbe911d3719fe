<%@ Page Language="C#" AutoEventWireup="true" Inherits="elsaTec_InventoryReportWizard" MasterPageFile="~/InventoryHome.master" Title="Inventory Report Wizard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdateProgress ID="UpdateProgress2" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Please wait...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
            <div id="AllContent" runat="server" visible="false">
                <h3><asp:Label ID="lblPageName" runat="server" Text="Inventory Report Wizard"></asp:Label></h3>
                <table>
                    <tr>
                        <td><asp:RadioButton ID="rbSaleList" runat="server" GroupName="Report" Checked="true" AutoPostBack="true" OnCheckedChanged="rbSaleList_CheckedChanged" /><asp:Label ID="lblSaleList" runat="server" AssociatedControlID="rbSaleList" Text="Sale List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbSaleListDetail" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbSaleListDetail_CheckedChanged" /><asp:Label ID="lblSaleListDetail" runat="server" AssociatedControlID="rbSaleListDetail" Text="Sale List Detail"></asp:Label></td>
                        <td><asp:RadioButton ID="rbSaleItemlist" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbSaleItemlist_CheckedChanged" /><asp:Label ID="lblsaleitemlist" runat="server" AssociatedControlID="rbSaleItemlist" Text="Sale Item List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbCncelList" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbCncelList_CheckedChanged" /><asp:Label ID="lblCancelList" runat="server" AssociatedControlID="rbCncelList" Text="Sale Cancel List"></asp:Label></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbItemList" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbItemList_CheckedChanged" /><asp:Label ID="lblItemList" runat="server" AssociatedControlID="rbItemList" Text="Item List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbPurchaseList" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbPurchaseList_CheckedChanged" /><asp:Label ID="lblPurchaseList" runat="server" AssociatedControlID="rbPurchaseList" Text="Purchase List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbCncelPurchase" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbCncelPurchase_CheckedChanged" /><asp:Label ID="lblCncelPurchase" runat="server" AssociatedControlID="rbCncelPurchase" Text="Purchase Cancel List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbReturnList" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbReturnList_CheckedChanged" /><asp:Label ID="lblReturnList" runat="server" AssociatedControlID="rbReturnList" Text="Return List"></asp:Label></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbReturnListDetail" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbReturnListDetail_CheckedChanged" /><asp:Label ID="lblReturnListDetail" runat="server" AssociatedControlID="rbReturnListDetail" Text="Return List Detail"></asp:Label></td>
                        <td><asp:RadioButton ID="rbScrap" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbScrap_CheckedChanged" /><asp:Label ID="lblScrap" runat="server" AssociatedControlID="rbScrap" Text="Scrap List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbDueList" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbDueList_CheckedChanged" /><asp:Label ID="lblDueList" runat="server" AssociatedControlID="rbDueList" Text="Due List"></asp:Label></td>
                        <td><asp:RadioButton ID="rbAdvList" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbDueList_CheckedChanged" /><asp:Label ID="lblAdvList" runat="server" AssociatedControlID="rbAdvList" Text="Advance List"></asp:Label></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbBooksetdatails" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbBooksetdatails_CheckedChanged" /><asp:Label ID="lblbooksetdatail" runat="server" AssociatedControlID="rbBooksetdatails" Text="Book Set Details"></asp:Label></td>
                    </tr>
                </table>
                <table>
                    <tr>
                        <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                        <td><asp:Label ID="lblSBranch" runat="server" Text="Sale Branch"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlSaleBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSaleBranch_SelectedIndexChanged"></asp:DropDownList></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblFromDate" runat="server" Text="From Date"></asp:Label></td>
                        <td>
                            <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                        </td>
                        <td><asp:Label ID="lblToDate" runat="server" Text="To Date"></asp:Label></td>
                        <td>
                            <asp:TextBox ID="txtToDate" runat="server"></asp:TextBox>
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblItemCate" runat="server" Text="Item Category"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlItemCate" runat="server"></asp:DropDownList></td>
                        <td><asp:Label ID="lblStatus" runat="server" Text="Status" Visible="false"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="ddlStatus" runat="server" Visible="false">
                                <asp:ListItem Value="All">All</asp:ListItem>
                                <asp:ListItem Value="Scrap">Scrap</asp:ListItem>
                                <asp:ListItem Value="Damaged">Damaged</asp:ListItem>
                                <asp:ListItem Value="Lost">Lost</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                </table>
                <table>
                    <tr>
                        <td style="vertical-align: top">
                            <asp:Label ID="lblclass" runat="server" Text="Class"></asp:Label>
                            <asp:GridView ID="grdClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                                <Columns>
                                    <asp:TemplateField HeaderText="Select">
                                        <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                                    </asp:TemplateField>
                                    <asp:BoundField DataField="Class" HeaderText="Class" />
                                </Columns>
                            </asp:GridView>
                        </td>
                        <td style="vertical-align: top">
                            <asp:Label ID="Label1" runat="server" Text="Section"></asp:Label>
                            <asp:GridView ID="grdSection" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                                <Columns>
                                    <asp:TemplateField HeaderText="Select">
                                        <ItemTemplate><asp:CheckBox ID="chkSectionChild" runat="server" /></ItemTemplate>
                                    </asp:TemplateField>
                                    <asp:BoundField DataField="Section" HeaderText="Section" />
                                </Columns>
                            </asp:GridView>
                        </td>
                    </tr>
                </table>
                <asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" />
                <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
                <asp:Label ID="lblMessage" runat="server"></asp:Label>
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
