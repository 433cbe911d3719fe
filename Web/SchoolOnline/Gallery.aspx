<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchoolOnline_Gallery" MasterPageFile="~/All.master" Title="Gallery" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 3%; left: 10%; width: 80%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .disabledImageButton { opacity: .4; }
        .scroll { max-height: 200px; overflow: auto; display: inline-block; vertical-align: top; margin-right: 12px; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblPageName" runat="server" Text="Gallery"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Gallery</h3>
        Title <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
        <asp:Label ID="Label1" runat="server" Text="Date"></asp:Label>
        <asp:TextBox ID="txtDateSelect" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox>
        <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDateSelect" Format="dd/MM/yyyy" />
        <asp:DropDownList ID="ddlAssignment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssignment_SelectedIndexChanged"></asp:DropDownList>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
        <asp:GridView ID="grdAssignment" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdAssignment_RowCommand" OnRowDataBound="grdAssignment_RowDataBound" EmptyDataText="No gallery entries">
            <Columns>
                <asp:BoundField DataField="Date" HeaderText="Date" />
                <asp:BoundField DataField="Subject" HeaderText="Subject" />
                <asp:BoundField DataField="HomeWork" HeaderText="Title" />
                <asp:BoundField DataField="Pictures" HeaderText="Pictures" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgbtnView1" runat="server" ImageUrl="~/images/search.svg" AlternateText="View" CommandName="VIEW1" CommandArgument='<%# Eval("ID") %>' />
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this gallery entry?');">Delete</asp:LinkButton>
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
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <h4>Gallery / Message</h4>
        <div>
            Branch <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Type <asp:DropDownList ID="ddlSelect" runat="server"></asp:DropDownList>
            <asp:RadioButton ID="rbApp" runat="server" GroupName="SendBy" Text="App" Checked="true" />
            <asp:RadioButton ID="rbSms" runat="server" GroupName="SendBy" Text="SMS" />
            <asp:RadioButton ID="rbBoth" runat="server" GroupName="SendBy" Text="Both" />
            Date <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
        </div>
        <div>
            <asp:RadioButton ID="rbStudent" runat="server" GroupName="SendTo" Text="Students" Checked="true" />
            <asp:RadioButton ID="rbStaff" runat="server" GroupName="SendTo" Text="Staff" />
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
            <asp:GridView ID="grdData" runat="server" AutoGenerateColumns="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section,FatherName" EmptyDataText="No students">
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
                    <asp:BoundField DataField="EmpFullName" HeaderText="Staff" />
                </Columns>
            </asp:GridView>
        </div>
        <div id="div4" runat="server">
            <asp:Label ID="lblType" runat="server" Text="Title"></asp:Label>
            <asp:TextBox ID="txttype" runat="server"></asp:TextBox>
            <br />
            Message <asp:TextBox ID="txtMessageBody" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox>
            <br />
            Attachment <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="Upload" runat="server" Text="Upload" OnClick="Upload_Click" />
            <asp:FileUpload ID="ImgUpload" runat="server" Visible="false" />
            <asp:Label ID="lblAttachment" runat="server"></asp:Label>
            <asp:Label ID="lblAttachmentVal" runat="server" Style="display: none"></asp:Label>
            <asp:Button ID="Button2" runat="server" Text="Save to Classes" OnClick="Button3_Click" />
            <br />
            <asp:Label ID="Label2" runat="server" Text="Pictures"></asp:Label>
            <ajaxToolkit:AjaxFileUpload ID="AjaxFileUpload1" runat="server" OnUploadComplete="AjaxFileUpload1_UploadComplete" />
            <asp:Label ID="Label5" runat="server" Text="Video"></asp:Label>
            <ajaxToolkit:AjaxFileUpload ID="AjaxFileUpload2" runat="server" OnUploadComplete="AjaxFileUpload2_UploadComplete" />
            <asp:Button ID="Btngallrysave" runat="server" Text="Save Gallery" OnClick="Btngallrysave_Click" />
            <asp:Image ID="NormalImage" runat="server" Visible="false" />
        </div>
        <div>
            <asp:Label ID="Label3" runat="server" Text="SMS"></asp:Label>
            <asp:Label ID="Label4" runat="server"></asp:Label>
            <asp:Label ID="lblMobile" runat="server" Text="Other mobile nos."></asp:Label>
            <asp:TextBox ID="txtMobile" runat="server"></asp:TextBox>
            <asp:Label ID="Label10" runat="server" Text="Characters"></asp:Label>
            <asp:TextBox ID="txtCountCharacter" runat="server" Width="50px"></asp:TextBox>
            <asp:Label ID="Label9" runat="server" Text="Messages"></asp:Label>
            <asp:TextBox ID="txtMessageCount" runat="server" Width="50px"></asp:TextBox>
            <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" />
            <asp:HiddenField ID="hdnPath" runat="server" />
        </div>
        <div id="Div1" runat="server">
            <asp:TextBox ID="txtResponse" runat="server" TextMode="MultiLine" ReadOnly="true" Columns="60"></asp:TextBox>
        </div>
    </div>
    <div id="pnlImage" runat="server" class="white_content">
        <asp:Label ID="Label11" runat="server" Text="Picture"></asp:Label>
        <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose1_Click" />
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <br />
        <asp:ImageButton ID="Img1" runat="server" Visible="false" />
        <a id="lnkResume" runat="server">Download</a>
    </div>
    <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
</asp:Content>
