<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_mstPayHead" MasterPageFile="~/PayrollHome.master" Title="Pay Head" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 85%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdateProgress ID="UpdateProgress2" runat="server">
        <ProgressTemplate>Please wait...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Pay Head"></asp:Label></h3>
        <asp:Panel ID="panelShowLateFee" runat="server">
            <div>
                <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
                Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
                <asp:ImageButton ID="BtnGO" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="BtnGO_Click" CausesValidation="false" />
            </div>
            <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand" EmptyDataText="No records">
                <Columns>
                    <asp:BoundField DataField="PayCode" HeaderText="Code" />
                    <asp:BoundField DataField="PayDesc" HeaderText="Description" />
                    <asp:BoundField DataField="PayType" HeaderText="Type" />
                    <asp:BoundField DataField="HeadType" HeaderText="Fixed/Variable" />
                    <asp:BoundField DataField="PresenceDependent" HeaderText="Presence dependent" />
                    <asp:BoundField DataField="IsSlab" HeaderText="Slab" />
                    <asp:BoundField DataField="PrintOrderInPaySlip" HeaderText="Print order" />
                    <asp:TemplateField HeaderText="Action">
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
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
                <asp:Button ID="btnSearchGo" runat="server" Text="Go" OnClick="btnSearchGo_Click" CausesValidation="false" />
            </div>
        </asp:Panel>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Pay Head</h4>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <table>
                    <tr>
                        <td><asp:Label ID="Lblcode" runat="server" Text="Code"></asp:Label></td>
                        <td><asp:TextBox ID="TxtCode" runat="server" MaxLength="50"></asp:TextBox></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Lbldescription" runat="server" Text="Description"></asp:Label></td>
                        <td><asp:TextBox ID="Txtdescription" runat="server" MaxLength="200"></asp:TextBox></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Lbltype" runat="server" Text="Type"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="DDLType" runat="server">
                                <asp:ListItem Value="Select">Select</asp:ListItem>
                                <asp:ListItem Value="Earning">Earning</asp:ListItem>
                                <asp:ListItem Value="Deduction">Deduction</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Label1" runat="server" Text="Fixed / Variable"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="ddlPayHeadType" runat="server">
                                <asp:ListItem Value="F">Fixed</asp:ListItem>
                                <asp:ListItem Value="V">Variable</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblEquation" runat="server" Text="Equation"></asp:Label></td>
                        <td>
                            <asp:TextBox ID="TxtPayEquation" runat="server"></asp:TextBox>
                            <asp:TextBox ID="txtforequation" runat="server" Style="display: none"></asp:TextBox>
                            <asp:Button ID="btnEquation" runat="server" Text="Calculator" OnClick="Btncalci_Click" CausesValidation="false" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Lblpresencedependent" runat="server" Text="Presence dependent"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="DDLPresencedependent" runat="server">
                                <asp:ListItem Value="Select">Select</asp:ListItem>
                                <asp:ListItem Value="Yes" Selected="True">Yes</asp:ListItem>
                                <asp:ListItem Value="No">No</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Lbltaxable" runat="server" Text="Taxable"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="DDLtaxable" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Label3" runat="server" Text="Slab"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="ddlSlab" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblShowonpayslip" runat="server" Text="Show on pay slip"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="DDLShowonpayslip" runat="server">
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                                <asp:ListItem Value="No">No</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Lblpoip" runat="server" Text="Print order in pay slip"></asp:Label></td>
                        <td><asp:TextBox ID="TxtPOIP" runat="server" Width="60px"></asp:TextBox></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Label2" runat="server" Text="Include"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="ddlInclude" runat="server">
                                <asp:ListItem Value="True">Yes</asp:ListItem>
                                <asp:ListItem Value="False">No</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                </table>
                <asp:Label ID="Lblmessage" runat="server"></asp:Label>
                <div>
                    <asp:Button ID="Btnsave" runat="server" Text="Save" OnClick="Btnsave_Click" />
                    <asp:Button ID="Btnreset" runat="server" Text="Reset" OnClick="Btnreset_Click" CausesValidation="false" />
                </div>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:TextBox ID="TxtServerFormula" runat="server" Style="display: none"></asp:TextBox>
                <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
                <h5>Pay heads an equation can use</h5>
                <asp:GridView ID="Gview" runat="server" AutoGenerateColumns="false" EmptyDataText="No pay heads">
                    <Columns>
                        <asp:BoundField DataField="ID" HeaderText="ID" />
                        <asp:BoundField DataField="PayCode" HeaderText="Code" />
                        <asp:BoundField DataField="PayDesc" HeaderText="Description" />
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
</asp:Content>
