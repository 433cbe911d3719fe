<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_TransportStudent" MasterPageFile="~/Transport.master" Title="Transport Student" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 88%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .search_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; max-height: 80%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Transport Student</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlClassSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlSectionSearch" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="ddlRouteSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRouteSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlStandSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStandSearch_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Admission no / name: <asp:TextBox ID="txtSearchAdmissionNo" runat="server"></asp:TextBox>
            <asp:RadioButton ID="rbNormal" runat="server" GroupName="StudentStatus" Text="Current" Checked="true" AutoPostBack="true" OnCheckedChanged="rbNormal_CheckedChanged" />
            <asp:RadioButton ID="rbDropout" runat="server" GroupName="StudentStatus" Text="Dropout" AutoPostBack="true" OnCheckedChanged="rbDropout_CheckedChanged" />
            <asp:RadioButton ID="rbLeaving" runat="server" GroupName="StudentStatus" Text="Leaving" AutoPostBack="true" OnCheckedChanged="rbLeaving_CheckedChanged" />
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAssignTransport" runat="server" Text="Assign Transport" OnClick="btnAssignTransport_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdMainQuick" runat="server" AutoGenerateColumns="false" OnRowCommand="grdMainQuick_RowCommand" EmptyDataText="No students">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="TransportMode" HeaderText="Mode" />
                <asp:BoundField DataField="TransportType" HeaderText="Pick / Drop" />
                <asp:BoundField DataField="PickRoute" HeaderText="Pick Route" />
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="Pick_Stop" runat="server" OnClick="Pick_Stop_Click" CausesValidation="false">Pick Stop</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("PickStop") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="PickTime" HeaderText="Pick Time" />
                <asp:BoundField DataField="DropRoute" HeaderText="Drop Route" />
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="Drop_Stop" runat="server" OnClick="Drop_Stop_Click" CausesValidation="false">Drop Stop</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("DropStop") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="DropTime" HeaderText="Drop Time" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Remove this student from transport?');">Delete</asp:LinkButton>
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
        <h4>Student's Transport</h4>
        <table>
            <tr>
                <td>Admission No</td>
                <td>
                    <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="ImgAdmSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="ImgAdmSearch_Click" CausesValidation="false" />
                    <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td>Student</td>
                <td><asp:Label ID="lblStuName" runat="server" Text="Name"></asp:Label> | <asp:Label ID="lblStuClass" runat="server" Text="Class"></asp:Label> - <asp:Label ID="lblStuSection" runat="server" Text="Sec"></asp:Label></td>
            </tr>
            <tr>
                <td>Transport Mode</td>
                <td>
                    <asp:DropDownList ID="ddlTransportMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTransportMode_SelectedIndexChanged">
                        <asp:ListItem Value="School">School</asp:ListItem>
                        <asp:ListItem Value="Private">Private</asp:ListItem>
                        <asp:ListItem Value="Self">Self</asp:ListItem>
                    </asp:DropDownList>
                    <asp:Label ID="lblPvtdriver" runat="server" Text="Driver" Visible="false"></asp:Label>
                    <asp:DropDownList ID="ddlPvtdriver" runat="server" Visible="false"></asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Pick / Drop</td>
                <td>
                    <asp:DropDownList ID="ddlPickDrop" runat="server">
                        <asp:ListItem Value="BOTH">BOTH</asp:ListItem>
                        <asp:ListItem Value="PICK">PICK</asp:ListItem>
                        <asp:ListItem Value="DROP">DROP</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr><td>Pick Area</td><td><asp:DropDownList ID="ddlArea" runat="server"></asp:DropDownList></td></tr>
            <tr>
                <td>Pick Stand / Route</td>
                <td>
                    <asp:DropDownList ID="ddlPickStand" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPickStand_SelectedIndexChanged"></asp:DropDownList>
                    <asp:DropDownList ID="ddlPickRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPickRoute_SelectedIndexChanged"></asp:DropDownList>
                    Time: <asp:TextBox ID="txtPickTime" runat="server" Width="60px"></asp:TextBox>
                    Staff: <asp:TextBox ID="txtPickStaff" runat="server"></asp:TextBox>
                </td>
            </tr>
            <tr><td>Drop Area</td><td><asp:DropDownList ID="ddlDArea" runat="server"></asp:DropDownList></td></tr>
            <tr>
                <td>Drop Stand / Route</td>
                <td>
                    <asp:DropDownList ID="ddlDropStand" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDropStand_SelectedIndexChanged"></asp:DropDownList>
                    <asp:DropDownList ID="ddlDropRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDropRoute_SelectedIndexChanged"></asp:DropDownList>
                    Time: <asp:TextBox ID="txtDropTime" runat="server" Width="60px"></asp:TextBox>
                    Staff: <asp:TextBox ID="txtDropStaff" runat="server"></asp:TextBox>
                </td>
            </tr>
        </table>
        <asp:GridView ID="grdMonthName" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkMonthParent" runat="server" Text="All" onclick="var c=this.checked;var t=this;while(t.tagName!='TABLE')t=t.parentNode;var b=t.getElementsByTagName('input');for(var i=0;i<b.length;i++)if(b[i].type=='checkbox')b[i].checked=c;" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chkMonthChild" runat="server" Checked='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("Chk") && Convert.ToString(Eval("Chk")) == "1" %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MonthName" HeaderText="Month" />
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
    </div>

    <div id="Div1" runat="server" class="search_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search Student</h4>
        Admission no / name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / father's name: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Admission No">
                    <ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="FMobileNo" HeaderText="Mobile No" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
