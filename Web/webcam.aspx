<%@ Page Language="C#" AutoEventWireup="true" Inherits="webcam" MasterPageFile="~/All.master" Title="Webcam" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Webcam</h3>
    <video id="video" width="320" height="240" autoplay="autoplay"></video>
    <canvas id="canvas" width="320" height="240" style="display: none;"></canvas>
    <p>The picture the camera last sent.</p>
    <asp:Image ID="imgCapture" runat="server" Width="320px" AlternateText="Captured picture" />
    <asp:Button ID="btnCapture" runat="server" Text="Capture" OnClientClick="return capture();" />
    <script type="text/javascript">
        // The camera's picture goes to the page as hex text (the Capture button's postback, sent in the background);
        // the page keeps its address, which GetCapturedImage gives back to show it.
        var video = document.getElementById('video');
        if (navigator.mediaDevices && navigator.mediaDevices.getUserMedia) {
            navigator.mediaDevices.getUserMedia({ video: true }).then(function (stream) { video.srcObject = stream; });
        }
        function capture() {
            var canvas = document.getElementById('canvas');
            canvas.getContext('2d').drawImage(video, 0, 0, canvas.width, canvas.height);
            canvas.toBlob(function (blob) {
                blob.arrayBuffer().then(function (buffer) {
                    var bytes = new Uint8Array(buffer), hex = '';
                    for (var i = 0; i < bytes.length; i++) hex += ('0' + bytes[i].toString(16)).slice(-2);
                    var form = new FormData(document.forms[0]);
                    form.append('hex', hex);
                    form.append('<%= btnCapture.UniqueID %>', 'Capture');
                    return fetch(location.href, { method: 'POST', body: form });
                }).then(function () {
                    return fetch('webcam.aspx/GetCapturedImage', { method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: '{}' });
                }).then(function (answer) { return answer.json(); }).then(function (answer) {
                    document.getElementById('<%= imgCapture.ClientID %>').src = answer.d;
                });
            }, 'image/png');
            return false;
        }
    </script>
</asp:Content>
