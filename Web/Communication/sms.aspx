<%@ Page Language="C#" AutoEventWireup="true" Async="true" Inherits="Communication_sms" MasterPageFile="~/All.master" Title="Send SMS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:UpdateProgress ID="UpdateProgress2" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Please wait...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <Triggers>
            <asp:PostBackTrigger ControlID="Upload" />
        </Triggers>
        <ContentTemplate>
    <asp:HiddenField ID="ImgUrl" runat="server" />
    <asp:HiddenField ID="PdfUrl" runat="server" />
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Send SMS"></asp:Label></h3>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>
                    <asp:RadioButton ID="rbStudent" runat="server" GroupName="SendTo" Text="Student" Checked="true" AutoPostBack="true" OnCheckedChanged="rbStudent_CheckedChanged" />
                    <asp:RadioButton ID="rbStaff" runat="server" GroupName="SendTo" Text="Staff" AutoPostBack="true" OnCheckedChanged="rbStaff_CheckedChanged" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblSelect" runat="server" Text="Select"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged">
                        <asp:ListItem>All</asp:ListItem>
                        <asp:ListItem>PTM</asp:ListItem>
                        <asp:ListItem>Holiday</asp:ListItem>
                        <asp:ListItem>Absent Student</asp:ListItem>
                        <asp:ListItem>Present Student</asp:ListItem>
                        <asp:ListItem>Late Student</asp:ListItem>
                        <asp:ListItem>Homework</asp:ListItem>
                        <asp:ListItem>Birthday</asp:ListItem>
                        <asp:ListItem>Defaulter</asp:ListItem>
                        <asp:ListItem>Transport Defaulter</asp:ListItem>
                        <asp:ListItem>Transport Students</asp:ListItem>
                        <asp:ListItem>Route</asp:ListItem>
                        <asp:ListItem>Club</asp:ListItem>
                        <asp:ListItem>House</asp:ListItem>
                        <asp:ListItem>Area</asp:ListItem>
                        <asp:ListItem>Admission Category</asp:ListItem>
                        <asp:ListItem>New Admission</asp:ListItem>
                        <asp:ListItem>New Registration</asp:ListItem>
                        <asp:ListItem>Dropout</asp:ListItem>
                        <asp:ListItem>Leaving</asp:ListItem>
                        <asp:ListItem>Caste</asp:ListItem>
                        <asp:ListItem>Concession Category</asp:ListItem>
                        <asp:ListItem>Gender</asp:ListItem>
                        <asp:ListItem>Stream</asp:ListItem>
                        <asp:ListItem>Blood group</asp:ListItem>
                        <asp:ListItem>AppNotInstall</asp:ListItem>
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddlRoute" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="ddlRoute_SelectedIndexChanged"></asp:DropDownList>
                    <asp:DropDownList ID="ddlAdmissionCategory" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="ddlAdmissionCategory_SelectedIndexChanged"></asp:DropDownList>
                </td>
                <td>
                    <asp:DropDownList ID="ddlStaff" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStaff_SelectedIndexChanged">
                        <asp:ListItem>All</asp:ListItem>
                        <asp:ListItem>Teaching</asp:ListItem>
                        <asp:ListItem>Non Teaching</asp:ListItem>
                        <asp:ListItem>Birthday</asp:ListItem>
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddldept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddldept_SelectedIndexChanged"></asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDate" runat="server" Text="Date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                    <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
                </td>
                <td>
                    <asp:RadioButton ID="rbSms" runat="server" GroupName="Mode" Text="Text SMS" Checked="true" />
                    <asp:RadioButton ID="rbwhatsapp" runat="server" GroupName="Mode" Text="WhatsApp" />
                    <asp:RadioButton ID="rbApp" runat="server" GroupName="Mode" Text="Mobile App" />
                    <asp:RadioButton ID="rbBoth" runat="server" GroupName="Mode" Text="SMS and App" />
                    <asp:CheckBox ID="chkMTM" runat="server" Text="Send to mother's mobile too" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTemplate" runat="server" Text="Template"></asp:Label></td>
                <td colspan="2"><asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top">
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
                    <asp:GridView ID="grdSection" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkSectionChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="FullName" HeaderText="Section" />
                        </Columns>
                    </asp:GridView>
                </td>
                <td style="vertical-align: top">
                    Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
                    <asp:GridView ID="grdData" runat="server" AutoGenerateColumns="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section" EmptyDataText="No records">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkGrdDataChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No." />
                            <asp:BoundField DataField="StudentName" HeaderText="Student" />
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                            <asp:BoundField DataField="Section" HeaderText="Section" />
                            <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                            <asp:BoundField DataField="MMobileNo" HeaderText="Mother's Mobile" />
                        </Columns>
                    </asp:GridView>
                    <asp:GridView ID="grdDataDefaulter" runat="server" AutoGenerateColumns="false" Visible="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section,TFEE,FMONTH" EmptyDataText="No records">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkGrdDataDefaulterChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No." />
                            <asp:BoundField DataField="StudentName" HeaderText="Student" />
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                            <asp:BoundField DataField="Section" HeaderText="Section" />
                            <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                            <asp:BoundField DataField="TFEE" HeaderText="Due Fee" />
                            <asp:BoundField DataField="FMONTH" HeaderText="Up to Month" />
                        </Columns>
                    </asp:GridView>
                    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" Visible="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section" EmptyDataText="No records">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkGridView2Child" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="AdmissionNo" HeaderText="Reg. No." />
                            <asp:BoundField DataField="StudentName" HeaderText="Student" />
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                            <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                        </Columns>
                    </asp:GridView>
                    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Visible="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section" EmptyDataText="No records">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkGridView1Child" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No." />
                            <asp:BoundField DataField="StudentName" HeaderText="Student" />
                            <asp:BoundField DataField="FMobileNo" HeaderText="Father's Mobile" />
                            <asp:BoundField DataField="MMobileNo" HeaderText="Mother's Mobile" />
                        </Columns>
                    </asp:GridView>
                    <asp:GridView ID="grdEmployee" runat="server" AutoGenerateColumns="false" Visible="false" DataKeyNames="ID,EmpFullName,EmpMobileNo1,EmpCode" EmptyDataText="No records">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkGrdEmpChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                            <asp:BoundField DataField="EmpFullName" HeaderText="Name" />
                            <asp:BoundField DataField="EmpMobileNo1" HeaderText="Mobile" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <table>
            <tr>
                <td>Message</td>
                <td><asp:TextBox ID="txtMessageBody" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Attachment</td>
                <td>
                    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                        <ContentTemplate>
                            <asp:FileUpload ID="FileUpload1" runat="server" />
                            <asp:Button ID="Upload" runat="server" Text="Upload" OnClick="Upload_Click" CausesValidation="false" />
                            <asp:Label ID="lblAttachment" runat="server"></asp:Label>
                            <asp:Label ID="lblAttachmentVal" runat="server" Visible="false"></asp:Label>
                            <asp:Image ID="NormalImage" runat="server" Visible="false" />
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblMobile" runat="server" Text="Other Mobile"></asp:Label></td>
                <td><asp:TextBox ID="txtMobile" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label10" runat="server" Text="Characters"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtCountCharacter" runat="server" Width="60px" ReadOnly="true"></asp:TextBox>
                    <asp:Label ID="Label9" runat="server" Text="Messages"></asp:Label>
                    <asp:TextBox ID="txtMessageCount" runat="server" Width="60px" ReadOnly="true"></asp:TextBox>
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" CausesValidation="false" />
                    <asp:Button ID="btnSend2" runat="server" Text="Send WhatsApp" OnClick="btnSend2_Click" CausesValidation="false" Visible="false" />
                </td>
            </tr>
            <tr>
                <td>Response</td>
                <td><asp:TextBox ID="txtResponse" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td>
            </tr>
        </table>
    </div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
