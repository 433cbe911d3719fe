<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchoolOnline_ViewAssignment" MasterPageFile="~/All.master" Title="View Assignments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <h3>View Assignments</h3>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <div>
        Type <asp:DropDownList ID="ddlAssignment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssignment_SelectedIndexChanged"></asp:DropDownList>
        <asp:Label ID="Label12" runat="server" Text="Date"></asp:Label>
        <asp:TextBox ID="txtDateSelect" runat="server"></asp:TextBox>
        <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDateSelect" Format="dd/MM/yyyy" />
        Title <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
    </div>
    <div id="grdass" runat="server">
        <asp:GridView ID="grdassigner" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdassigner_RowCommand" OnRowDataBound="grdassigner_RowDataBound" EmptyDataText="No assignments">
            <Columns>
                <asp:BoundField DataField="Date" HeaderText="Date" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="Type" HeaderText="Type" />
                <asp:BoundField DataField="Subject" HeaderText="Title" />
                <asp:BoundField DataField="HomeWork" HeaderText="Message" />
                <asp:BoundField DataField="Mode" HeaderText="Mode" />
                <asp:BoundField DataField="Submissiondate" HeaderText="Submit By" />
                <asp:BoundField DataField="Submited_status" HeaderText="Submissions" />
                <asp:TemplateField HeaderText="Attachment">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgbtnView1" runat="server" ImageUrl="~/images/search.svg" AlternateText="View" CommandName="VIEW1" CommandArgument='<%# Eval("ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Status">
                    <ItemTemplate>
                        <asp:Label ID="status" runat="server"></asp:Label>
                        <asp:LinkButton ID="btnUpload" runat="server" OnClick="btnUpload_Click">Upload</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    Records: <asp:Label ID="lblRecordCount" runat="server"></asp:Label>
    <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
    <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
    Page <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
    <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
</asp:Content>
