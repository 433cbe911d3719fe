<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_CustomAllocation" MasterPageFile="~/TimeTable.master" Title="Custom Allocation" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        table.tt { border-collapse: collapse; margin: 6px 0; }
        table.tt td, table.tt th { border: 1px solid #999; padding: 3px 6px; min-width: 70px; font-size: 12px; }
        table.tt td.noclass { background: orange; }
        table.tt td.slot { cursor: pointer; }
        .dist { margin: 2px; }
        .dist.on { background: #9c6; }
    </style>
    <script type="text/javascript">
        // The page's methods (TimeTable_CustomAllocation's WebMethods) called as ASP.NET AJAX page methods: JSON in, { d: result } out.
        var ttGroup = '';
        var ttDays = ['Mon', 'Tue', 'Wed', 'Thu', 'Fri', 'Sat', 'Sun'];
        function ttCall(method, args, done) {
            var x = new XMLHttpRequest();
            x.open('POST', 'CustomAllocation.aspx/' + method, true);
            x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            x.onload = function () { if (x.status == 200) done(JSON.parse(x.responseText).d); else ttMsg('Error: ' + x.status); };
            x.send(JSON.stringify(args));
        }
        function ttMsg(t) { document.getElementById('ttMessage').innerHTML = t; }
        function ttTeacher() { return document.getElementById('<%= DwnTeacher.ClientID %>').value; }
        function ttType() { return ttGroup.split('-')[0]; }
        function ttCells(rows, get) {
            var h = '<tr><th>Period</th>';
            for (var d = 0; d < 7; d++) h += '<th>' + ttDays[d] + '</th>';
            h += '</tr>';
            for (var p = 0; p < 10; p++) {
                h += '<tr><th>P' + p + '</th>';
                for (var d = 0; d < 7; d++) {
                    var v = get(rows, ttDays[d], p) || '';
                    h += '<td id="' + ttDays[d] + '-P' + p + '" class="slot' + (v == 'NoClass' ? ' noclass' : '') + '">' + v + '</td>';
                }
                h += '</tr>';
            }
            return h;
        }
        function ttFromModels(rows, day, p) { for (var i = 0; i < rows.length; i++) if (rows[i].Period == 'P' + p) return rows[i][day]; return ''; }
        function ttFromTables(rows, day, p) { for (var i = 0; i < rows.length; i++) if (rows[i].hasOwnProperty(day + '-P' + p)) return rows[i][day + '-P' + p]; return ''; }
        function ttShowTeacherGrid(html) {
            var t = document.getElementById('ttTeacherGrid');
            t.innerHTML = html;
            var cells = t.getElementsByTagName('td');
            for (var i = 0; i < cells.length; i++) {
                cells[i].onclick = function () { ttDrop(this.id); };
                cells[i].oncontextmenu = function () { if (confirm('Free ' + this.id + '?')) ttFree(this.id); return false; };
            }
        }
        function ttShowDists(list) {
            var h = '';
            for (var i = 0; i < list.length; i++) {
                var g = list[i];
                h += '<button type="button" class="dist' + (g.GroupID == ttGroup ? ' on' : '') + '" onclick="ttPick(\'' + g.GroupID + '\')">'
                    + g.subcode + (g.PTeachers ? ' + ' + g.PTeachers : '') + ' : ' + g.periodAllotted + '/' + g.Period + ' (left ' + g.RemainingPeriod + ')</button>';
            }
            document.getElementById('ttDists').innerHTML = h;
        }
        function ttLoad() {
            ttGroup = '';
            if (ttTeacher() == '0') return;
            ttCall('JsoncallTeacherDistribution', { TeacherID: ttTeacher(), TeacherType: '' }, function (r) {
                ttShowTeacherGrid(ttCells(r[0], ttFromTables));
                ttShowDists(r[1]);
                ttMsg('Work load: ' + r[3] + ' allotted of ' + r[5] + ', left ' + r[4]);
            });
        }
        function ttPick(gid) {
            ttGroup = gid;
            ttLoadDistsOnly();
            ttCall('ClickSubject', { GID: gid }, function (rows) { document.getElementById('ttGroupGrid').innerHTML = ttCells(rows, ttFromModels); });
        }
        function ttLoadDistsOnly() {
            ttCall('JsoncallTeacherDistribution', { TeacherID: ttTeacher(), TeacherType: '' }, function (r) { ttShowDists(r[1]); });
        }
        function ttDrop(cell) {
            if (ttGroup == '') { ttMsg('Pick a distribution first.'); return; }
            ttCall('CallJsons', { TeacherID: ttTeacher(), TeacherType: ttType(), GID: ttGroup, DayPeriods: cell }, function (r) {
                ttShowTeacherGrid(ttCells(r[1], ttFromModels));
                ttShowDists(r[2]);
                ttMsg(r[0] == 'DuplicateRecord' ? cell + ' is not free.' : (r[3] == 'NoPeriod' ? 'No period left for this distribution.' : cell + ' allotted.')
                    + ' Work load: ' + r[4] + ' allotted of ' + r[5]);
                ttCall('ClickSubject', { GID: ttGroup }, function (rows) { document.getElementById('ttGroupGrid').innerHTML = ttCells(rows, ttFromModels); });
            });
        }
        function ttFree(cell) {
            ttCall('MenuAction', { TeacherID: ttTeacher(), TeacherType: ttType() || 'I', DayPeriods: cell, MenuAction: 'Delete' }, function () { var g = ttGroup; ttLoad(); if (g) ttPick(g); });
        }
        function ttClasses() {
            var pairs = [['<%= DwnClass1.ClientID %>', '<%= DwnSection1.ClientID %>', 'ttClass1'], ['<%= DwnClass2.ClientID %>', '<%= DwnSection2.ClientID %>', 'ttClass2']];
            pairs.forEach(function (p) {
                ttCall('ClassChange', { ClassID: parseInt(document.getElementById(p[0]).value || '0'), SectionID: parseInt(document.getElementById(p[1]).value || '0') },
                    function (rows) { document.getElementById(p[2]).innerHTML = ttCells(rows, ttFromModels); });
            });
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Custom Allocation</h3>
    <p>Pick a teacher, then one of the teacher's distributions, then click a day-period of the teacher's week to allot it
        (right-click a day-period to free it).</p>
    <div>
        Teacher <asp:DropDownList ID="DwnTeacher" runat="server" onchange="ttLoad();"></asp:DropDownList>
        <span id="ttMessage"></span>
    </div>
    <div id="ttDists"></div>
    <table class="tt" id="ttTeacherGrid"></table>
    <h4>The distribution's classes</h4>
    <table class="tt" id="ttGroupGrid"></table>
    <h4>Classes</h4>
    <div>
        <asp:DropDownList ID="DwnClass1" runat="server"></asp:DropDownList>
        <asp:DropDownList ID="DwnSection1" runat="server"></asp:DropDownList>
        <asp:DropDownList ID="DwnClass2" runat="server"></asp:DropDownList>
        <asp:DropDownList ID="DwnSection2" runat="server"></asp:DropDownList>
        <asp:Button ID="btnGo2" runat="server" Text="Show" OnClick="btnGo2_Click" OnClientClick="return ttClasses();" />
    </div>
    <table class="tt" id="ttClass1"></table>
    <table class="tt" id="ttClass2"></table>
</asp:Content>
