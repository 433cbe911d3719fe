<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_NewF" Title="Book Titles" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Book Titles</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <a runat="server" href="~/LibraryDashboard.aspx">Library</a>
            <h3>Book Titles</h3>
            Title: <asp:DropDownList ID="DDLTitle" runat="server"></asp:DropDownList>
        </div>
    </form>
    <script type="text/javascript">
        // Fills DDLTitle from the page method BindDatatoDropdown (ID, FullName of each title).
        (function () {
            var xhr = new XMLHttpRequest();
            xhr.open('POST', 'NewF.aspx/BindDatatoDropdown', true);
            xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            xhr.onload = function () {
                if (xhr.status !== 200) return;
                var list = JSON.parse(xhr.responseText).d || [];
                var ddl = document.getElementById('<%= DDLTitle.ClientID %>');
                for (var i = 0; i < list.length; i++) {
                    var o = document.createElement('option');
                    o.value = list[i].ID;
                    o.text = list[i].FullName;
                    ddl.appendChild(o);
                }
            };
            xhr.send('{}');
        })();
    </script>
</body>
</html>
