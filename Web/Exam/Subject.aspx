<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_Subject" MasterPageFile="~/ResultHome.master" Title="Subject" EnableEventValidation="false" %>
<%-- Exam_Subject's markup on the result master: its own page frame, header images and
     outside style sheets left to the master; the Edit/Delete columns carry the subject's ID, which the code reads. --%>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
        <style type="text/css">
            .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
            .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        </style>
        <style type="text/css">
            .overlay1 {
                position:fixed;
                left:0;
                top:0;
                width:100%;
                height:100%;
                background:rgba(0,0,0,.8);
            }
            @keyframes slideInFromTop {
                0% {
                    -webkit-transform: translateY(-70%);
                    transform: translateY(-70%);
                }
            }
            @keyframes slideInFromTop1 {
                0% {
                    -webkit-transform: translateY(-100%);
                    transform: translateY(-100%);
                }
            }

            @keyframes slideInFromTop5 {
                0% {
                    -webkit-transform: translateY(320%);
                    transform: translateY(320%);
                }
            }

            .overlay1 .well {
                width: 320px;
                height: auto;
                position: absolute;
                top: 290px;
                left: 45%;
                margin-left: -150px;
                margin-top: -75px;
                padding: 10px;
                color:#FFFFFF;
                background: #04cc00;
                font-family:Verdana,Geneva,sans-serif;
                text-align:center;
                padding-top:50px;
                padding-bottom:30px;
                webkit-animation: 1s ease-out 0s 1 slideInFromTop;
                animation: 1s ease-out 0s 1 slideInFromTop;
                -moz-box-shadow: 10px 10px 50px #202020;
                -webkit-box-shadow: 10px 10px 50px #202020;
                box-shadow: 10px 10px 10px #4a660a;
                height:auto;
                min-height:150px;
            }

            .overlay1 #fadeandscale
            {
                background: #058507 !important;
                -moz-box-shadow: 10px 10px 50px #017102;
                -webkit-box-shadow: 10px 10px 50px #017102;
                box-shadow: 10px 10px 50px #017102;
            }

            .overlay1 #fadeandscale_Error
            {
                background: #c60000 !important;
                -moz-box-shadow: 10px 10px 50px #a50000;
                -webkit-box-shadow: 10px 10px 50px #a50000;
                box-shadow:10px 10px 50px #a50000;
                position: absolute;
            }

            .overlay1 #fadeandscale_Error1
            {
                background: #c60000 !important;
                -moz-box-shadow: 10px 10px 50px #a50000;
                -webkit-box-shadow: 10px 10px 50px #a50000;
                box-shadow:10px 10px 50px #a50000;
                position: absolute;
            }

            .overlay1 #fadeandscale_Error5
            {
                background: #c60000 !important;
                -moz-box-shadow: 10px 10px 50px #a50000;
                -webkit-box-shadow: 10px 10px 50px #a50000;
                box-shadow:10px 10px 50px #a50000;
                position: absolute;
                }

            .overlay1 #fadeandscale8
            {
                background: #058507 !important;
                -moz-box-shadow: 10px 10px 50px #017102;
                -webkit-box-shadow: 10px 10px 50px #017102;
                box-shadow:10px 10px 50px #017102;
                position: absolute;
                top:95px;
            }

            .overlay1 #fadeandscale4
            {
                background: #058507 !important;
                -moz-box-shadow: 10px 10px 50px #017102;
                -webkit-box-shadow: 10px 10px 50px #017102;
                box-shadow:10px 10px 50px #017102;
                position: relative;
                top:95px;
            }

            .overlay1 #fadeandscale_Error5
            {
                background: #c60000 !important;
                -moz-box-shadow: 10px 10px 50px #a50000;
                -webkit-box-shadow: 10px 10px 50px #a50000;
                box-shadow:10px 10px 50px #a50000;
                position: relative;
                top:95px;
            }

            .overlay1 #fadeandscale5
            {
                background: #058507 !important;
                -moz-box-shadow: 10px 10px 50px #017102;
                -webkit-box-shadow: 10px 10px 50px #017102;
                box-shadow:10px 10px 50px #017102;
                position: relative;
                top:95px;
            }

            .fasched {
                background-color:#c60f13 !important;
                border-color:#bb0b0e !important;
                -webkit-transition: all .3s ease-out;
                -moz-transition: all .3s ease-out;
                -o-transition: all .3s ease-out;
                transition: all .3s ease-out;
                cursor: pointer;
            }

                .fasched:hover {
                    background-color:#BF150E !important;
                    border-color:#af0906 !important;
                    -webkit-transition: all .3s ease-out;
                    -moz-transition: all .3s ease-out;
                    -o-transition: all .3s ease-out;
                    transition: all .3s ease-out;
                    cursor: pointer;
                }

            .fasched1 {
                background-color:#58B947 !important;
                border-color:#4CAF50 !important;
                -webkit-transition: all .3s ease-out;
                -moz-transition: all .3s ease-out;
                -o-transition: all .3s ease-out;
                transition: all .3s ease-out;
                cursor: pointer;
            }

                .fasched1:hover {
                    background-color:#42b739 !important;
                    border-color:#39ab2f !important;
                    -webkit-transition: all .3s ease-out;
                    -moz-transition: all .3s ease-out;
                    -o-transition: all .3s ease-out;
                    transition: all .3s ease-out;
                    cursor: pointer;
                }

            /*Alart Box Button Close*/
            .popupclose {
                background-image:url(images/alert_close.png) !important;
                height: auto;
                min-height: 38px;
                text-align: center;
                -moz-border-radius: 10px;
                -webkit-border-radius: 10px;
                border-radius: 30px;
                border-width: 0px;
                border-color: transparent;
                border-style: initial;
                background-repeat: no-repeat;
                -webkit-transition: all .3s ease-out;
                -moz-transition: all .3s ease-out;
                -o-transition: all .3s ease-out;
                transition: all .3s ease-out;
                font-weight:initial;
                box-shadow: initial !important;
                position: absolute !important;
                top: -20px !important;
                right: -18px !important;
                font-size: 1px;
            }
                .popupclose:hover {
                    background-position:initial;
                    background-image:url(images/alert_close.png) !important;
                    border-width: 0px;
                    border-color: transparent;
                    border-style: initial;
                    background-repeat: no-repeat;
                    -webkit-transition: all .3s ease-out;
                    -moz-transition: all .3s ease-out;
                    -Close transition: all .3s ease-out;
                    transition: all .3s ease-out;
                    font-weight:initial;
                }

                /*Panel Confirm Box*/
                .cancel
                {
                    right:334px;
                    padding: 0px 10px;
                    background-color: #7a0e71;
                    background-repeat: no-repeat;
                    height: auto;
                    min-height: 38px;
                    text-align: center;
                    -moz-border-radius: 3px;
                    -webkit-border-radius: 3px;
                    border-radius: 30px !important;
                    box-shadow: 1px 2px 5px 0px #888888;
                }
        </style>
        <style type="text/css">
            .gridview-toppaging {
                padding-bottom:0px !important;
                background-position: 43px -10px;
                margin-top:-5px !important;
                position: absolute !important;
                border-bottom: 1px dashed #cfb53b;
                margin-left: -10px;
                left: 60px !important;
            }
            .gridview-toppaging1 {
                margin-top:0px !important;
            }

            .overlay{
                position: absolute;
                left: 50%;
                bottom: -30px;
                -webkit-transform: translate(-50%,-50%);
                width: 120% !important;
            }
            @media only screen and (max-width: 1024px) {
                .overlay{
                    position: absolute;
                    left: 50%;
                    bottom: -110px;
                    -webkit-transform: translate(-50%,-50%);
                    width: 155% !important;
                }
            }

            .row1 .pagination1
            {
                float:left !important;
                position: relative !important;
                display: inline-flex !important;
            }

            .row1 .pagination2
            {
                float:right !important;
                position: relative !important;
                display: inline-flex !important;
            }

            @media only screen and (max-width: 1024px) and (min-width: 320px) {
                .gridview-toppaging {
                    position:initial !important;
                }
                .gridview-toppaging1 {
                    position:initial !important;
                    margin-top:-8px !important;
                    margin-left:-7px !important;
                }
                .gridview-toppaging2 {
                    right:17px !important;
                    position:initial !important;
                    margin-top:-7px !important;
                }
                .gridview-toppaging3 {
                    position:initial !important;
                    margin-right:25px !important;
                }
                .fgttt{
                    margin-left:45% !important;
                }

                .row1 .pagination1
                {
                    float:left !important;
                    position: initial !important;
                    display: inline !important;
                }

                .row1 .pagination2
                {
                    float:left !important;
                    position: initial !important;
                    display: initial !important;
                }
            }
        </style>
        <style type="text/css">
            /* Loading spinner CSS */
            #updateProgressDiv
            {
                height: 99%;
                width: 100%;
                position: fixed;
                right: 0px;
                bottom: 0px;
                left: 0px;
                times: 0px;
                z-index: 999;
                background-image: url(images/spinnerwhite1.gif);
                background-repeat: no-repeat;
                background-position: center;
                background-attachment: fixed;
                background-color: rgba(0, 0, 0, 0.53);
                opacity: 1;
            }
            #updateProgressDiv2
            {
                display:block;
                position:absolute;
                z-index:0;
                top:400px;
                left:810px;
                height:67px;
                width:92px;
            }
            #DivSpinner
            {
                display:inline-table;
                float:left;
                height:25px;
                width:25px;
                background-image: url(images/spinner.png);
                background-repeat: no-repeat;
            }
            .flip-image {
                transform:rotate(450deg);
                -moz-transform:rotate(450deg); /* Firefox */
                -ms-transform:rotate(450deg); /* Internet Explorer */
                -o-transform:rotate(450deg); /* Opera */
                -webkit-transform:rotate(450deg); /* Safari and Chrome */
            }
            .pagination2 a {
                background: #ECECEC !important;
                box-shadow: 0px 0px 5px 1px #d4b000 !important;
            }
                .pagination2 a:hover, .pagination a:active {
                    background: #c60f13 !important;
                    color:#ECECEC !important;
                    -moz-box-shadow: 0 0 5px 1px #c60f13 !important;
                    -webkit-box-shadow: 0 0 5px 1px #c60f13 !important;
                    box-shadow: 10px 10px 50px #000 !important;
                }
        </style>
        <link rel="stylesheet" type="text/css" href="style/themes/default/easyui.css"/>
        <link rel="stylesheet" type="text/css" href="style/themes/icon.css"/>

        <%--Menu CSS--%>
        <style type="text/css">
            #menu, #menu ul
            {
                list-style: none !important;
                margin: 0 !important;
                padding: 0 !important;
                border:0px !important;
                border-width:0px !important;
                border-collapse: collapse !important;
                border-spacing: 0;
                width:100% !important;
                position: sticky !important;
                position:-webkit-sticky !important;
                position: -moz-sticky !important;
                position: -ms-sticky !important;
                position: -o-sticky !important;
                border:0px !important;
                position:relative;
                table-layout: fixed;
            }
            #menu li
            {
                float: left !important;
                vertical-align: top;
                padding: 0px 2px 0 2px;
                display: inline-table;
                text-align: center;
                height: 77px !important; /*Menu Scaling*/
                border:1px !important;
                border-style:solid !important;
                border-right-color:#470a67 !important;
                border-bottom-color:#470a67 !important;
                border-top-color:#470a67 !important;
                border-left-color:#470a67 !important;
                text-align: center !important;
                background: #7a0e71 !important;
                width:120px !important; /*Menu Scaling*/
            }
            #menu li a
            {
                height: 77px !important; /*Menu Scaling*/
                text-align: center !important;
                background: #7a0e71 !important;
                color:#000066 !important;
            }
            #menu li a:hover {
                background: #a51298 !important;
                text-align: center !important;
                height: 77px !important; /*Menu Scaling*/
            }
            #menu li img {
                margin-top: 10px;
                padding-bottom: 3px;
                height:50px !important; /*Menu Scaling*/
                width:50px !important; /*Menu Scaling*/
            }
            #menu li span {
                color:#000 !important;
                border-bottom: 1px solid #470a67 !important;
                padding-bottom: 0px;
                display : block;
                text-align: center;
            }
            #menu li a {
                display: block;
                text-decoration: none;
                padding: 10px 0px;
                border:none;
            }
        </style>

        <%--Menu CSS New--%>
        <style type="text/css">
            #menu1, #menu1 ul
            {
                list-style: none !important;
                margin: 0 !important;
                padding: 0 !important;
                border:0px !important;
                border-width:0px !important;
                border-collapse: collapse !important;
                border-spacing: 0;
                width:100% !important;
                position: sticky !important;
                position:-webkit-sticky !important;
                position: -moz-sticky !important;
                position: -ms-sticky !important;
                position: -o-sticky !important;
                border:0px !important;
                position:relative;
            }
            #menu1 li
            {
                float: left !important;
                vertical-align: top;
                padding: 0px 2px 0 2px;
                display: inline-table;
                text-align: center;
                height: 33px !important; /*Menu Scaling*/
                border:1px !important;
                border-style:solid !important;
                border-right-color:#9b773b !important;
                border-bottom-color:#9b773b !important;
                border-top-color:#9b773b !important;
                border-left-color:#9b773b !important;
                text-align: center !important;
                background: #d1ae5c !important;
                width:120px !important; /*Menu Scaling*/
            }
            #menu1 li a
            {
                height: 33px !important; /*Menu Scaling*/
                text-align: center !important;
                background: #d1ae5c !important;
                color:#000066 !important;
            }
            #menu1 li a:hover {
                background: #e6cb96 !important;
                text-align: center !important;
                height: 33px !important; /*Menu Scaling*/
            }
            #menu1 li img {
                padding-top:2px !important;
                height:25px !important; /*Menu Scaling*/
                width:25px !important; /*Menu Scaling*/
            }
            #menu1 li span {
                color:#000 !important;
                padding-top:5px !important;
                padding-bottom: 5px;
                display : inline;
                text-align: center;
                font-wight:bold !important;
                color:black !important;
                font-size:13px !important;
            }
            #menu1 li a {
                display: inline;
                text-decoration: none;
                padding: 0px 0px;
                border:none;
           </style>
        <script type="text/javascript">
            document.getElementById('lblReg').innerHTML = "";
        </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
            <div align="center" id="AllContent" runat="server" visible="false" >
            <table align="center" width="100%" class="bottumPadding">
                <tr>
                        <td class="auto-style1">
                        <table style="font-weight:300;font-family:Verdana,Geneva,sans-serif;vertical-align:central;height:35px !important;background:linear-gradient(to left, #7c1070 0%, #933385 49%, #000 100%); padding-top:13px;padding-bottom:13px;vertical-align:central;border-bottom:4px solid #000;"  width="100%">
                                <tr>
                                <td width="41%">
                                <asp:Label ID="lblPageName" runat="server" Text="Subject" CssClass="label bold" ForeColor="White" Font-Bold="True" Font-Names="Verdana" Font-Size="17px"></asp:Label></td>
                                <td>
                                <asp:DropDownList ID="ddlSubIndicator" CssClass="txtbox" style="width:150px" runat="server" Height="20px" OnSelectedIndexChanged="ddlSubIndicator_SelectedIndexChanged" AutoPostBack="True">
                                    <asp:ListItem Value="1">SUBJECT</asp:ListItem>
                                    <asp:ListItem Value="2">INDICATOR</asp:ListItem>
                                </asp:DropDownList>
                                </td>
                        
                                <td>
                                    <asp:DropDownList ID="ddlSearchGroup" CssClass="txtbox" style="width:150px" runat="server" Height="20px" OnSelectedIndexChanged="ddlSearchGroup_SelectedIndexChanged" AutoPostBack="True">
                                </asp:DropDownList>
                                </td>
                        
                                <td> &nbsp;
                                <asp:TextBox ID="txtSearchSubjectName" CssClass="txtbox" style="width:140px" runat="server" AutoPostBack="True"></asp:TextBox>
                                <asp:ImageButton ID="btnSearch" runat="server" Height="33px" ImageUrl="~/images/find_icon.png" Width="36px" ToolTip="Search" OnClick="btnSearch_Click" CausesValidation="False" />
                                </td>
                                <td align="right">
                                    <asp:Label ID="lblMessage" runat="server" Font-Bold="True" Font-Names="Verdana" Font-Size="11px" ForeColor="#003366" style="font-weight: 800"></asp:Label>
                                </td>
                                <td align="right">
                                <asp:Button ID="btnADD" runat="server" CssClass="fasched1" Text="Add New" Width="60px" OnClick="btnADD_Click" CausesValidation="false" Height="30px"/>
                                </td>
                                </tr>
                            </table>
                </td>
                </tr>
                </table>
                <table align="center" id="tblMain" width="100%">
                    <tr>
                        <td>
                           <asp:GridView ID="grdSubject" runat="server"  AutoGenerateColumns="False" 
                                ShowHeaderWhenEmpty="True"  HeaderStyle-Font-Bold="true" HeaderStyle-Font-Size="13px"  HeaderStyle-Font-Names="Verdana, Geneva, sans-serif"  
                                HeaderStyle-BorderStyle="Solid" HeaderStyle-BorderWidth="2px" HeaderStyle-HorizontalAlign="Center"  HeaderStyle-Height="25px" 
                                HeaderStyle-BorderColor="#A08F55" HeaderStyle-BackColor="#d9c161" 
                                RowStyle-BackColor="#F0F8FF" 
                                RowStyle-BorderStyle="None" RowStyle-Height="30px"  RowStyle-HorizontalAlign="Center"  
                                RowStyle-Font-Size="12px" Width="100%" RowStyle-Font-Names="Verdana, Geneva, sans-serif" 
                                RowStyle-ForeColor="Black"  RowStyle-CssClass="Slctd" RowStyle-BorderColor="Black" 
                                AlternatingRowStyle-BackColor="#E3FAE4" 
                                AlternatingRowStyle-ForeColor="#16092c" AlternatingRowStyle-BorderStyle="None" 
                                AlternatingRowStyle-HorizontalAlign="Center" AlternatingRowStyle-Font-Size="12px" 
                                AlternatingRowStyle-Height="25px" AlternatingRowStyle-Font-Names="Verdana, Geneva, sans-serif" 
                                 AlternatingRowStyle-BorderColor="Black" OnRowCommand="grdSubject_RowCommand" 
                                GridLines="None" AlternatingRowStyle-BorderWidth="4px">
                               <Columns>
                               <asp:TemplateField HeaderText="Sl.No">
                                   <ItemTemplate>
                                       <asp:Label ID="lblSerialNo" runat="server" Text='<%# Container.DataItemIndex +1 %>' 
                                           CssClass="FormFields" Width="30px"></asp:Label>
                                   </ItemTemplate>
                                   <HeaderStyle Width="40px" />
                                   <ItemStyle HorizontalAlign="Center" Font-Names="Verdana,Geneva,sans-serif" 
                                       Font-Size="12px" ForeColor="#003d3d" />
                               </asp:TemplateField>
                                <asp:BoundField DataField="Group" HeaderText="Group" 
                                ReadOnly="true" HeaderStyle-HorizontalAlign="Left" ItemStyle-HorizontalAlign="Left" ItemStyle-Width="300px" 
                                HeaderStyle-Width="307px" >

<HeaderStyle HorizontalAlign="Left" Width="307px"></HeaderStyle>

<ItemStyle Width="300px" HorizontalAlign="Left"></ItemStyle>
                                </asp:BoundField>
                                <asp:BoundField DataField="SubjectName" HeaderText="SubjectName" ReadOnly="true" HeaderStyle-HorizontalAlign="Left"  ItemStyle-HorizontalAlign="Left" />
                                <asp:BoundField DataField="OrderID" HeaderText="Order" ReadOnly="true" HeaderStyle-HorizontalAlign="Left" ItemStyle-HorizontalAlign="Left" />
                                <asp:BoundField DataField="Display" HeaderText="Display" ReadOnly="true" HeaderStyle-HorizontalAlign="Left"  ItemStyle-HorizontalAlign="Left" />
                                <asp:TemplateField HeaderText="Edit" HeaderStyle-HorizontalAlign="Center" ItemStyle-HorizontalAlign="Center">
                                    <ItemTemplate>
                                        <asp:ImageButton ID="imgEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' ImageUrl="~/images/edit_icon.png" AlternateText="Edit" CausesValidation="false" />
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField HeaderText="Delete" HeaderStyle-HorizontalAlign="Center" ItemStyle-HorizontalAlign="Center">
                                    <ItemTemplate>
                                        <asp:ImageButton ID="imgDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' ImageUrl="~/images/delete_icon.png" AlternateText="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this record?');" />
                                    </ItemTemplate>
                                </asp:TemplateField>
                               </Columns>
                               <EmptyDataTemplate>
			                    No Data Available..
		                        </EmptyDataTemplate>
                                <PagerStyle HorizontalAlign="Left" />
                           </asp:GridView>
                        </td>
                    </tr>
            </table>
             <div class="main123">
               <div class="content123" id="tblPaging" >
                <table id="paging" width="100%" border="0" cellspacing="0" cellpadding="0" style="color:#000;background:linear-gradient(to right, #7c1070 0%, #933385 49%, #000 100%);height:30px;border-collapse:collapse;font-family:Verdana,Geneva,sans-serif;font-size:12px;font-weight:normal;border-bottom:4px solid #000;">
                            <tr style="height:35px;">
                                <td width="50%">
                                <div class="left" style="float:left;">
                                    <span class="fasched" style="margin-left:5px;height:100%;color:#ecececec;background-image:none;">&nbsp;Total Records : <asp:Label ID="lblRecordCount" runat="server" 
                                        CssClass="FooterText" Width="60px"></asp:Label></span>
                                </div>
                                </td>
                                <td width="50%">
                                <div class="values" align="right"  style="float:right">
                                                <asp:ImageButton ImageUrl="~/images/previous.png" runat="server" AlternateText="Previous" 
                                                    ToolTip="Previous" ID="btnPrev" Height="25px" Width="30px" onclick="btnPrev_Click"/>
                                                &nbsp;<b style="color:white;font-weight:bolder;">Page</b>
                                                <asp:ImageButton ImageUrl="~/images/next.png" runat="server" AlternateText="Next" 
                                                    ToolTip="Next" ID="btnNext" Height="25px" Width="30px" style="height: 25px" 
                                                    onclick="btnNext_Click"/>
                                                &nbsp;<b style="color:white;font-weight:bolder;">Go To</b> &nbsp;<asp:TextBox ID="txtPageNo" runat="server" 
                                        Width="38px" Height="19px"></asp:TextBox> 
                                        <asp:Button ID="btnGrdGO" runat="server" CssClass="fasched" 
                                        Font-Bold="False" Font-Names="Verdana" Font-Size="12px" Height="25px" 
                                        Text="Go" Width="45px" onclick="btnGrdGO_Click"/>
                                </div>
                                </td>
                            </tr>
                        </table>
               </div>
               </div>
            </div>

                <div id="light" class="white_content" runat="server">
                <div class="evserGrid" style="width:100%;background:linear-gradient(to left, #7c1070 0%, #933385 49%, #000 100%); font-weight:300;font-family:Verdana,Geneva,sans-serif;vertical-align:central; padding-top:13px;padding-bottom:13px;vertical-align:central;border-bottom:4px solid #000;">
                                <div style="float:left;">
                                <span style="font-family:Verdana,Geneva,sans-serif;font-size: 17px;color:#ECECEC;text-align:left;font-weight:bolder;margin-left:10px;">
                                        Subject Add/Edit
                                    </span>
                                    </div>
                                    <div style="float:right;">
                                    <a href="#" style="cursor:pointer;">
                                    <img src="images/close_pop1.png" onclick = "document.getElementById('light').style.display='none';document.getElementById('fade').style.display='none';" 
                                            style="width:30px;height:25px; border:none;margin-right:10px;cursor:pointer;" alt="close" />
                                    </a>
                                    </div>
                                    </div>
                                <table cellpadding="3" align="center" cellspacing="3" width="100%" align="center">
                                <tr align="center">
                                <td>
										<asp:Label ID="lblContentMessage" runat="server"></asp:Label>
										<asp:ImageButton runat="server" id="imgClose" AlternateText="Close" src="images/close_pop1.png" onClick="imgClose_Click" ToolTip="Close" CausesValidation="False" class="close" alt="Close" /> 
                                                    <asp:HiddenField ID="HidSubid" runat="server"/>
                                                    <asp:HiddenField ID="Hyn" runat="server"/>
                                </td>
                            </tr>
                                <tr align="left">
                                <td width="20%">
                                    <asp:RadioButton ID="rbtSub" runat="server" Text="SUBJECT" CssClass="FormFields" GroupName="SubIndcGrp" Checked="True" OnCheckedChanged="rbtSub_CheckedChanged" AutoPostBack="True" />
                                              </td>
                                              <td width="40%">
                                                  <asp:Label ID="lblSub" runat="server" CssClass="FormFields"></asp:Label>

                                              </td>
                                              <td align="left" width="20%">
                                                  <asp:RadioButton ID="rbtInd" runat="server" Text="INDICATOR" CssClass="FormFields" GroupName="SubIndcGrp" OnCheckedChanged="rbtInd_CheckedChanged" AutoPostBack="True" />

                                              </td>
                                              <td width="20%">
                                                  <asp:Label ID="lblInd" runat="server" CssClass="FormFields"></asp:Label>

                                              </td>
                                </tr>
                            </table>
                            <table align="left" border="0" class="fieldFont" id="border1"  
                                bordercolor="#000000" cellpadding="0" 
                                cellspacing="0" width="533px" style="border:3px solid #000; text-align:left;border-radius: 10px;border-spacing: 0; -moz-border-radius: 10px; -webkit-border-radius: 10px;border-bottom: #000;text-align:left;background:#202020">
                                <tr>
                                    <td>
                                    </td>
                                </tr>
                                <table align="left" id="border" 
                                      style="text-align:left;width:100%;z-index: 0;background:linear-gradient(to bottom,#c4d0e3 0%,#c4d0e3 50%,#c4d0e3 100%);border-radius: 10px;border-spacing: 0; -moz-border-radius: 10px; -webkit-border-radius: 10px;padding-top:15px; ">
                                    <tr style="text-align:left;">
                                         <td align="left" style="height: 28px; width: 100px;">
                                              <asp:Label ID="lblGroup" runat="server" Text="Group" CssClass="FormFields" Font-Bold="True" Font-Names="Verdana, Geneva, sans-serif" Font-Strikeout="False" 
                                   Font-Size="12px" Width="100px" ></asp:Label></td>
                                          <td width="200px">
                                             <asp:DropDownList ID="ddlGroup" Width="213px" CssClass="txtbox" runat="server" Height="24px" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged" AutoPostBack="True">
                                                            </asp:DropDownList>
                                          </td>
                                          </tr>
                                    <tr align="left" style="font-weight: bold">
                                        <td colspan="3" height="3px">
                                        </td>
                                    </tr>
                                    <tr>
                                        <td align="left" style="width:100px;" height="30px">
                                              <asp:Label ID="lblName" runat="server" Text="Name" CssClass="FormFields" Font-Bold="True" Font-Names="Verdana, Geneva, sans-serif" Font-Size="12px" Width="100px" ></asp:Label></td>
                                          <td align="left">
                                              <asp:TextBox ID="txtName" runat="server" CssClass="txtbox" onkeyup="txtchange(this)" 
                                                  Height="20px" Width="205px"></asp:TextBox>
                                          </td>
                                        </tr>
                                         <tr style="font-weight: bold">
                                        <td align="left" style="width:100px;text-align:left"  height="30px"><asp:Label ID="lblID" runat="server" Text="ID" CssClass="FormFields" Visible="false" 
                                                   Font-Bold="True" Font-Names="Verdana, Geneva, sans-serif" Font-Size="12px" Width="100px" ></asp:Label>
                                              <asp:Label ID="lblCode" runat="server" Text="Report Name" CssClass="FormFields" Font-Bold="True" Font-Names="Verdana, Geneva, sans-serif" Font-Size="12px" Width="100px" ></asp:Label></td>
                                                    <td align="left">
                                                        <asp:TextBox ID="txtCode" runat="server" CssClass="txtbox" MaxLength="30" 
                                                            onkeyup="txtchange(this)" Width="205px" Height="20px"></asp:TextBox>
                                 
                                       </td>
                                            
                                       
                                         
                                       </tr>
                                     <tr align="left" style="font-weight: bold">
                                        <td colspan="3" height="3px">
                                        </td>
                                    </tr>
                                    <tr>
                                                    <td align="left" style="text-align:left" height="30px"><asp:Label ID="lblOrder" runat="server" Text="Order" CssClass="FormFields" 
                                                            Font-Bold="True" Font-Names="Verdana, Geneva, sans-serif" Font-Size="12px" Width="100px" ></asp:Label>
                                                         </td>
                                                         <td align="left">
                                                             <asp:TextBox ID="txtOrder" runat="server" CssClass="txtbox" onkeyup="txtchange(this)" 
                                                                 Width="205px" Height="20px"></asp:TextBox>

                                                         </td>
                            </tr>
                                    <tr align="left" style="font-weight: bold">
                                        <td colspan="3" height="3px">
                                        </td>
                                    </tr>
                                    <tr height="30px">
                                        <td align="left" style="text-align:left" >
                                            <asp:Label ID="lblDisplay" runat="server" Text="Display" CssClass="FormFields" Font-Bold="True" Font-Names="Verdana, Geneva, sans-serif" Font-Size="12px" Width="100px" ></asp:Label></td>
                                                <td align="left">
                                            <asp:DropDownList ID="ddlDisplay" Height="24px" runat="server" CssClass="txtbox" 
                                                Width="121px">
                                                <asp:ListItem>YES</asp:ListItem>
                                                <asp:ListItem>NO</asp:ListItem>
                                            </asp:DropDownList></td>
                                    </tr>
                                    <tr>
                                        <td colspan="3" align="center">
                                            <table width="100%" align="center" cellpadding="3" cellspacing="3">
                                                <tr>
                                                    <td align="center">
                                                        <asp:Label ID="lblMsg" runat="server" Text=""></asp:Label>
                                                        <asp:Label ID="lblShowMessage" runat="server" 
                                                            Font-Bold="True" ForeColor="#990000"></asp:Label>
                                                        <asp:Label ID="Label3" runat="server" Text=""></asp:Label>
                                                    </td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                         <tr height="30px" align="center">
                                        <td align="center" colspan="3">
                                            <asp:Button ID="btnSaveSubject" runat="server" 
                                                CssClass="fasched1" Font-Names="verdana" Font-Size="12px" 
                                                Text="Save" onclick="btnSaveSubject_Click"/>
                                            <asp:Button ID="btnResetSub" runat="server"  CssClass="fasched" 
                                                Font-Bold="True" Font-Names="verdana" Font-Size="12px" Height="25px" Width="75px" 
                                                onclick="btnResetSub_Click" Text="Reset"/>
                                        </td>
                                    </tr>
                                </table>
                                <tr>
                                <td>
                                </td>
                                </tr>
                            </table>
                        </div>
                <div id="fade" class="black_overlay" runat="server">
                </div>
             <asp:UpdatePanel ID="UpdatePanel" runat="server" UpdateMode="Conditional">
                <ContentTemplate>
                </ContentTemplate>
             </asp:UpdatePanel>
</asp:Content>
