<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_StaffPunchDetails" MasterPageFile="~/AttendanceHome.master" Title="Daily Punch Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Daily Punch Details</h3>
        <div>
            <asp:RadioButton ID="rbDateWise" runat="server" GroupName="View" Text="Date wise" Checked="true" AutoPostBack="true" OnCheckedChanged="rbDateWise_CheckedChanged" />
            <asp:RadioButton ID="rbEmployeeWise" runat="server" GroupName="View" Text="Employee wise" AutoPostBack="true" OnCheckedChanged="rbEmployeeWise_CheckedChanged" />
        </div>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Department: <asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="lblEmployee" runat="server" Text="Employee:"></asp:Label>
            <asp:DropDownList ID="ddlEmployee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployee_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="lblDate" runat="server" Text="Date (dd/MM/yyyy):"></asp:Label>
            <asp:TextBox ID="txtDate" runat="server" AutoPostBack="true" OnTextChanged="txtDate_TextChanged"></asp:TextBox>
        </div>
        <div>
            <asp:RadioButton ID="rbAll" runat="server" GroupName="Punch" Text="All" Checked="true" AutoPostBack="true" OnCheckedChanged="rbAll_CheckedChanged" />
            <asp:RadioButton ID="rbBm" runat="server" GroupName="Punch" Text="Biometric" AutoPostBack="true" OnCheckedChanged="rbBm_CheckedChanged" />
            <asp:RadioButton ID="rbM" runat="server" GroupName="Punch" Text="Manual" AutoPostBack="true" OnCheckedChanged="rbM_CheckedChanged" />
            <asp:RadioButton ID="rbMa" runat="server" GroupName="Punch" Text="Missing / absent" AutoPostBack="true" OnCheckedChanged="rbMa_CheckedChanged" />
            Records: <asp:Label ID="lblRecordsR" runat="server"></asp:Label>
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:GridView ID="gridAttPunchDetail" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpID" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="Code" runat="server" Text="Code" OnClick="Code_Click"></asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpCode") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="Name" runat="server" Text="Name" OnClick="Name_Click"></asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="In (HH:mm)">
                    <ItemTemplate>
                        <asp:TextBox ID="txtPunchIn" runat="server" Text='<%# Eval("PunchIn") %>'></asp:TextBox>
                        <asp:Label ID="lblInSource" runat="server" Text='<%# Eval("InSource") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Out (HH:mm)">
                    <ItemTemplate>
                        <asp:TextBox ID="txtPunchOut" runat="server" Text='<%# Eval("PunchOut") %>'></asp:TextBox>
                        <asp:Label ID="lblOutSource" runat="server" Text='<%# Eval("OutSource") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="gvGridViweEmployeeWise" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" Visible="false" OnRowDataBound="gvGridViweEmployeeWise_RowDataBound1">
            <Columns>
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Date">
                    <ItemTemplate><asp:Label ID="lblDates" runat="server" Text='<%# Eval("AttendanceDate") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="DayName" HeaderText="Day" />
                <asp:TemplateField HeaderText="Shift">
                    <ItemTemplate><asp:DropDownList ID="ddlShiftID" runat="server"></asp:DropDownList></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="In (HH:mm)">
                    <ItemTemplate>
                        <asp:TextBox ID="txtPunchIn" runat="server" Text='<%# Eval("PunchIn") %>'></asp:TextBox>
                        <%# Eval("InSource") %>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Out (HH:mm)">
                    <ItemTemplate>
                        <asp:TextBox ID="txtPunchOut" runat="server" Text='<%# Eval("PunchOut") %>'></asp:TextBox>
                        <%# Eval("OutSource") %>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
        </div>
    </div>
</asp:Content>
