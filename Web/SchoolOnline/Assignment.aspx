<%@ Page Language="C#" AutoEventWireup="true" Inherits="Assignment" MasterPageFile="~/All.master" Title="Assignments" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .scroll { max-height: 200px; overflow: auto; display: inline-block; vertical-align: top; margin-right: 10px; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Assignments</h3>
        <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
        <div>
            Type <asp:DropDownList ID="ddlAssignment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssignment_SelectedIndexChanged"></asp:DropDownList>
            Date <asp:TextBox ID="txtDateSelect" runat="server"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtDateSelect" Format="dd/MM/yyyy" />
            Title <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </div>
        <asp:GridView ID="grdAssignment" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdAssignment_RowCommand" OnRowDataBound="grdAssignment_RowDataBound" EmptyDataText="No assignments">
            <Columns>
                <asp:BoundField DataField="Date" HeaderText="Date" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="Type" HeaderText="Type" />
                <asp:BoundField DataField="Subject" HeaderText="Title" />
                <asp:BoundField DataField="HomeWork" HeaderText="Message" />
                <asp:BoundField DataField="Mode" HeaderText="Mode" />
                <asp:BoundField DataField="MaxMarks" HeaderText="Max. Marks" />
                <asp:BoundField DataField="Submissiondate" HeaderText="Submit By" />
                <asp:BoundField DataField="Submissions" HeaderText="Submissions" />
                <asp:TemplateField HeaderText="Attachment">
                    <ItemTemplate>
                        <a id="lnkDownload1" runat="server" href='<%# Eval("Attachment") %>' target="_blank">Download</a>
                        <asp:ImageButton ID="imgbtnView" runat="server" ImageUrl="~/images/search.svg" AlternateText="View" CommandName="VIEW1" CommandArgument='<%# Eval("ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this assignment?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblRecordCount" runat="server"></asp:Label>
        <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
        <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
        Page <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="pnlImage" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose1_Click" />
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <asp:Image ID="Img1" runat="server" Visible="false" />
        <asp:LinkButton ID="lnkResume" runat="server" OnClick="lnkResume_Click">Open</asp:LinkButton>
    </div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <h4>New Assignment / Message</h4>
        <div>
            Branch <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Type <asp:DropDownList ID="ddlSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged"></asp:DropDownList>
            Teacher <asp:DropDownList ID="ddlTeacher" runat="server"></asp:DropDownList>
            Date <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
        </div>
        <div>
            <asp:RadioButton ID="rbApp" runat="server" GroupName="SendBy" Text="App" />
            <asp:RadioButton ID="rbSms" runat="server" GroupName="SendBy" Text="SMS" />
            <asp:RadioButton ID="rbBoth" runat="server" GroupName="SendBy" Text="Both" />
            <asp:CheckBox ID="chkMTM" runat="server" Text="Mother's mobile too" />
            <asp:Button ID="Button1" runat="server" Text="Show Students" OnClick="Button1_Click" />
        </div>
        <div class="scroll">
            <asp:GridView ID="grdClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No classes">
                <Columns>
                    <asp:TemplateField HeaderText="">
                        <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Class" HeaderText="Class" />
                </Columns>
            </asp:GridView>
        </div>
        <div class="scroll">
            <asp:GridView ID="grdSection" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No sections">
                <Columns>
                    <asp:TemplateField HeaderText="">
                        <ItemTemplate><asp:CheckBox ID="chkSectionChild" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="FullName" HeaderText="Section" />
                </Columns>
            </asp:GridView>
        </div>
        <div class="scroll">
            Students: <asp:Label ID="lblNewCount" runat="server"></asp:Label>
            <asp:GridView ID="grdData" runat="server" AutoGenerateColumns="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section" EmptyDataText="No students">
                <Columns>
                    <asp:TemplateField HeaderText="">
                        <ItemTemplate><asp:CheckBox ID="chkGrdDataChild" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No." />
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                    <asp:BoundField DataField="Class" HeaderText="Class" />
                    <asp:BoundField DataField="Section" HeaderText="Section" />
                    <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="grdDataDefaulter" runat="server" AutoGenerateColumns="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section,TFee,FMonth">
                <Columns>
                    <asp:TemplateField HeaderText="">
                        <ItemTemplate><asp:CheckBox ID="chkGrdDataDefaulterChild" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpMobileNo1,EmpFullName,ID,EmpCode">
                <Columns>
                    <asp:TemplateField HeaderText="">
                        <ItemTemplate><asp:CheckBox ID="chkGrdDataChild" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="EmpFullName" HeaderText="Staff" />
                </Columns>
            </asp:GridView>
        </div>
        <div>
            Subject <asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList>
            Title <asp:TextBox ID="txttype" runat="server"></asp:TextBox>
            <span id="divMode" runat="server">Mode
                <asp:DropDownList ID="ddlmode" runat="server">
                    <asp:ListItem Value="Offline">Offline</asp:ListItem>
                    <asp:ListItem Value="Online">Online</asp:ListItem>
                </asp:DropDownList>
                Max. Marks <asp:TextBox ID="txtmaxmarks" runat="server" Width="60px"></asp:TextBox>
            </span>
            <span id="divSubDate" runat="server">Submit by
                <asp:TextBox ID="txtSubmissionDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtSubmissionDate" Format="dd/MM/yyyy" />
            </span>
        </div>
        <div>
            Message <asp:TextBox ID="txtMessageBody" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox>
            Characters <asp:TextBox ID="txtCountCharacter" runat="server" Width="50px"></asp:TextBox>
        </div>
        <div>
            Attachment <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="Upload" runat="server" Text="Upload" OnClick="Upload_Click" />
            <asp:Label ID="lblAttachment" runat="server"></asp:Label>
            <asp:Label ID="lblAttachmentVal" runat="server" Style="display: none"></asp:Label>
        </div>
        <div>
            Other mobile nos. <asp:TextBox ID="txtMobile" runat="server"></asp:TextBox>
            <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" />
        </div>
        <asp:TextBox ID="txtResponse" runat="server" TextMode="MultiLine" Rows="2" Columns="60" ReadOnly="true"></asp:TextBox>
    </div>
</asp:Content>
